using System;
using System.Windows.Forms;
using HolyskyComm.tool;

namespace MemberRiskClient
{
    /// <summary>
    /// 添加或编辑服务的链接: 名称、地址、别名、端口、安全端口
    /// </summary>
    public class ServiceLinkSetForm : HSVistaForm, IFormSetting
    {
        public delegate void ApplicationData(bool isnew);
        public event ApplicationData m_AppEvent;

        private System.Windows.Forms.Label l_name;
        private System.Windows.Forms.TextBox tb_name;
        private System.Windows.Forms.Label l_url;
        private System.Windows.Forms.TextBox tb_url;
        private System.Windows.Forms.Label l_urlalias;
        private System.Windows.Forms.TextBox tb_urlalias;
        private System.Windows.Forms.Label l_port;
        private System.Windows.Forms.NumericUpDown nud_port;
        private System.Windows.Forms.Label l_safeport;
        private System.Windows.Forms.NumericUpDown nud_safeport;
        private System.Windows.Forms.Button b_save;
        private System.Windows.Forms.Button b_cancle;

        private long m_lServiceId = -1;
        private long m_lLinkId = -1;

        /// <summary>
        /// 链接所属服务编号
        /// </summary>
        public long ServiceId
        {
            set { m_lServiceId = value; }
        }

        /// <summary>
        /// 要编辑的链接编号; 不设置时添加新链接
        /// </summary>
        public long LinkId
        {
            set { m_lLinkId = value; }
        }

        public ServiceLinkSetForm()
        {
            InitializeComponent();
        }

        private void ServiceLinkSetForm_Load(object sender, EventArgs e)
        {
            SetLanguage();
            SetFormStyle();
            MyServiceLink oLink = GetLink();
            if (oLink != null)
            {
                tb_name.Text = oLink.m_szName;
                tb_url.Text = oLink.m_szUrl;
                tb_urlalias.Text = oLink.m_szUrlAlia;
                nud_port.Value = Math.Max(0, oLink.m_iPort);
                nud_safeport.Value = Math.Max(0, oLink.m_iSafePort);
            }
        }

        /// <summary>
        /// 正在编辑的链接; 添加时为 null
        /// </summary>
        private MyServiceLink GetLink()
        {
            MyService oService;
            MyServiceLink oLink = null;
            if (GlobalInfo.g_dirServices.TryGetValue(m_lServiceId, out oService))
            {
                oService.m_dirLinks.TryGetValue(m_lLinkId, out oLink);
            }
            return oLink;
        }

        #region IFormSetting 成员
        public void SetLanguage()
        {
        }

        public void SetFormStyle()
        {
            this.SetMinMaxHide();
            this.Icon = Program.g_Picture.GetIcon("mainicon");
            this.VistaBackColor = GlobalInfo.g_cVistaFormColor;
        }
        #endregion

        private void b_save_Click(object sender, EventArgs e)
        {
            if (tb_name.Text.Trim().Length == 0)
            {
                HSMessageBox.Instance().ShowDialog("请输入链接名称!");
                tb_name.Focus();
                return;
            }
            if (tb_url.Text.Trim().Length == 0)
            {
                HSMessageBox.Instance().ShowDialog("请输入链接地址!");
                tb_url.Focus();
                return;
            }

            MyServiceLink oLink = GetLink();
            bool bIsNew = oLink == null;
            if (bIsNew)
            {
                oLink = new MyServiceLink();
                oLink.m_lId = 0;
                MyService oService;
                if (GlobalInfo.g_dirServices.TryGetValue(m_lServiceId, out oService))
                {
                    foreach (long lId in oService.m_dirLinks.Keys)
                    {
                        oLink.m_lId = Math.Max(oLink.m_lId, lId + 1);
                    }
                }
            }
            oLink.m_szName = tb_name.Text.Trim();
            oLink.m_szUrl = tb_url.Text.Trim();
            oLink.m_szUrlAlia = tb_urlalias.Text.Trim();
            oLink.m_iPort = (int)nud_port.Value;
            oLink.m_iSafePort = (int)nud_safeport.Value;

            string szServiceId = m_lServiceId.ToString();
            bool bSuccess = bIsNew ? MyServiceXml.Instance().AddLink(szServiceId, oLink) : MyServiceXml.Instance().UpdateLinkInfo(szServiceId, oLink);
            if (bSuccess && m_AppEvent != null)
            {
                m_AppEvent(bIsNew);
            }
            this.Close();
        }

        private void b_cancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label NewLabel(string name, string text, int y)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Location = new System.Drawing.Point(20, y + 3);
            label.Name = name;
            label.Size = new System.Drawing.Size(70, 20);
            label.Text = text;
            return label;
        }

        private void InitializeComponent()
        {
            this.l_name = NewLabel("l_name", "链接名称:", 20);
            this.l_url = NewLabel("l_url", "链接地址:", 50);
            this.l_urlalias = NewLabel("l_urlalias", "地址别名:", 80);
            this.l_port = NewLabel("l_port", "端  口:", 110);
            this.l_safeport = NewLabel("l_safeport", "安全端口:", 140);
            this.tb_name = new System.Windows.Forms.TextBox();
            this.tb_url = new System.Windows.Forms.TextBox();
            this.tb_urlalias = new System.Windows.Forms.TextBox();
            this.nud_port = new System.Windows.Forms.NumericUpDown();
            this.nud_safeport = new System.Windows.Forms.NumericUpDown();
            this.b_save = new System.Windows.Forms.Button();
            this.b_cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tb_name, tb_url, tb_urlalias
            // 
            this.tb_name.Location = new System.Drawing.Point(95, 20);
            this.tb_name.Name = "tb_name";
            this.tb_name.Size = new System.Drawing.Size(160, 21);
            this.tb_name.TabIndex = 0;
            this.tb_url.Location = new System.Drawing.Point(95, 50);
            this.tb_url.Name = "tb_url";
            this.tb_url.Size = new System.Drawing.Size(160, 21);
            this.tb_url.TabIndex = 1;
            this.tb_urlalias.Location = new System.Drawing.Point(95, 80);
            this.tb_urlalias.Name = "tb_urlalias";
            this.tb_urlalias.Size = new System.Drawing.Size(160, 21);
            this.tb_urlalias.TabIndex = 2;
            // 
            // nud_port, nud_safeport
            // 
            this.nud_port.Location = new System.Drawing.Point(95, 110);
            this.nud_port.Maximum = 65535;
            this.nud_port.Name = "nud_port";
            this.nud_port.Size = new System.Drawing.Size(160, 21);
            this.nud_port.TabIndex = 3;
            this.nud_port.Value = 8080;
            this.nud_safeport.Location = new System.Drawing.Point(95, 140);
            this.nud_safeport.Maximum = 65535;
            this.nud_safeport.Name = "nud_safeport";
            this.nud_safeport.Size = new System.Drawing.Size(160, 21);
            this.nud_safeport.TabIndex = 4;
            this.nud_safeport.Value = 8443;
            // 
            // b_save
            // 
            this.b_save.Location = new System.Drawing.Point(60, 180);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(75, 26);
            this.b_save.TabIndex = 5;
            this.b_save.Text = "确认";
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_cancle
            // 
            this.b_cancle.Location = new System.Drawing.Point(150, 180);
            this.b_cancle.Name = "b_cancle";
            this.b_cancle.Size = new System.Drawing.Size(75, 26);
            this.b_cancle.TabIndex = 6;
            this.b_cancle.Text = "关闭";
            this.b_cancle.Click += new System.EventHandler(this.b_cancle_Click);
            // 
            // ServiceLinkSetForm
            // 
            this.ClientSize = new System.Drawing.Size(280, 225);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.l_name, this.tb_name, this.l_url, this.tb_url, this.l_urlalias, this.tb_urlalias,
                this.l_port, this.nud_port, this.l_safeport, this.nud_safeport, this.b_save, this.b_cancle });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ServiceLinkSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "链接";
            this.Load += new System.EventHandler(this.ServiceLinkSetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

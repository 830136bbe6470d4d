using System;
using System.Windows.Forms;
using HolyskyComm.tool;

namespace MemberRiskClient
{
    /// <summary>
    /// 添加或编辑服务: 名称与运行模式(普通/安全)
    /// </summary>
    public class ServiceNameForm : HSVistaForm, IFormSetting
    {
        public delegate void ApplicationData(bool isnew);
        public event ApplicationData m_AppEvent;

        private System.Windows.Forms.Label l_name;
        private System.Windows.Forms.TextBox tb_name;
        private System.Windows.Forms.Label l_runmode;
        private System.Windows.Forms.ComboBox cb_runmode;
        private System.Windows.Forms.Button b_save;
        private System.Windows.Forms.Button b_cancle;

        private long m_lServiceId = -1;

        /// <summary>
        /// 要编辑的服务编号; 不设置时添加新服务
        /// </summary>
        public long ServiceId
        {
            set { m_lServiceId = value; }
        }

        public ServiceNameForm()
        {
            InitializeComponent();
        }

        private void ServiceNameForm_Load(object sender, EventArgs e)
        {
            SetLanguage();
            SetFormStyle();
            cb_runmode.SelectedIndex = 0;
            if (GlobalInfo.g_dirServices.ContainsKey(m_lServiceId))
            {
                MyService oService = GlobalInfo.g_dirServices[m_lServiceId];
                tb_name.Text = oService.m_szName;
                cb_runmode.SelectedIndex = (int)oService.m_enRunModeType;
            }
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
                HSMessageBox.Instance().ShowDialog("请输入服务名称!");
                tb_name.Focus();
                return;
            }

            bool bIsNew = !GlobalInfo.g_dirServices.ContainsKey(m_lServiceId);
            MyService oService = new MyService();
            if (bIsNew)
            {
                oService.m_lId = 0;
                foreach (long lId in GlobalInfo.g_dirServices.Keys)
                {
                    oService.m_lId = Math.Max(oService.m_lId, lId + 1);
                }
            }
            else
            {
                oService = GlobalInfo.g_dirServices[m_lServiceId];
            }
            oService.m_szName = tb_name.Text.Trim();
            oService.m_enRunModeType = (enServiceRunMode)cb_runmode.SelectedIndex;

            bool bSuccess = bIsNew ? MyServiceXml.Instance().AddService(oService) : MyServiceXml.Instance().UpdateServiceInfo(oService);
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
        private void InitializeComponent()
        {
            this.l_name = new System.Windows.Forms.Label();
            this.tb_name = new System.Windows.Forms.TextBox();
            this.l_runmode = new System.Windows.Forms.Label();
            this.cb_runmode = new System.Windows.Forms.ComboBox();
            this.b_save = new System.Windows.Forms.Button();
            this.b_cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l_name
            // 
            this.l_name.Location = new System.Drawing.Point(20, 23);
            this.l_name.Name = "l_name";
            this.l_name.Size = new System.Drawing.Size(70, 20);
            this.l_name.Text = "服务名称:";
            // 
            // tb_name
            // 
            this.tb_name.Location = new System.Drawing.Point(95, 20);
            this.tb_name.Name = "tb_name";
            this.tb_name.Size = new System.Drawing.Size(160, 21);
            this.tb_name.TabIndex = 0;
            // 
            // l_runmode
            // 
            this.l_runmode.Location = new System.Drawing.Point(20, 58);
            this.l_runmode.Name = "l_runmode";
            this.l_runmode.Size = new System.Drawing.Size(70, 20);
            this.l_runmode.Text = "运行模式:";
            // 
            // cb_runmode
            // 
            this.cb_runmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_runmode.Items.AddRange(new object[] { "普通模式", "安全模式" });
            this.cb_runmode.Location = new System.Drawing.Point(95, 55);
            this.cb_runmode.Name = "cb_runmode";
            this.cb_runmode.Size = new System.Drawing.Size(160, 20);
            this.cb_runmode.TabIndex = 1;
            // 
            // b_save
            // 
            this.b_save.Location = new System.Drawing.Point(60, 95);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(75, 26);
            this.b_save.TabIndex = 2;
            this.b_save.Text = "确认";
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_cancle
            // 
            this.b_cancle.Location = new System.Drawing.Point(150, 95);
            this.b_cancle.Name = "b_cancle";
            this.b_cancle.Size = new System.Drawing.Size(75, 26);
            this.b_cancle.TabIndex = 3;
            this.b_cancle.Text = "关闭";
            this.b_cancle.Click += new System.EventHandler(this.b_cancle_Click);
            // 
            // ServiceNameForm
            // 
            this.ClientSize = new System.Drawing.Size(280, 140);
            this.Controls.Add(this.l_name);
            this.Controls.Add(this.tb_name);
            this.Controls.Add(this.l_runmode);
            this.Controls.Add(this.cb_runmode);
            this.Controls.Add(this.b_save);
            this.Controls.Add(this.b_cancle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ServiceNameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "服务";
            this.Load += new System.EventHandler(this.ServiceNameForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

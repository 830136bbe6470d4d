using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;

namespace MemberRiskClient
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public class LoginForm : HSVistaForm, IFormSetting, IMessageDeal
    {
        #region ===========外部dll引用==================
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref CopyDataStruct lParam);
        #endregion

        #region 控件
        private System.Windows.Forms.Label l_account;
        private System.Windows.Forms.ComboBox cb_account;
        private System.Windows.Forms.Label l_password;
        private System.Windows.Forms.TextBox tb_password;
        private System.Windows.Forms.CheckBox ckb_savepassword;
        private System.Windows.Forms.Label l_service;
        private System.Windows.Forms.ComboBox cb_service;
        private System.Windows.Forms.Button b_login;
        private System.Windows.Forms.Button b_cancel;
        private System.Windows.Forms.Button b_netset;
        #endregion

        private HSMessageClient m_oMessageClient = new HSMessageClient();
        private string m_szIdentity = string.Empty;

        /// <summary>
        /// 所选服务下记住的帐户
        /// </summary>
        private List<AccountLocalSystemInfo> m_listAccount = new List<AccountLocalSystemInfo>();

        /// <summary>
        /// 服务列表, 与 cb_service 的项一一对应
        /// </summary>
        private List<MyService> m_listService = new List<MyService>();

        public LoginForm()
        {
            InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            try
            {
                m_szIdentity = this.ToString() + "_" + this.Handle.ToString();
                m_oMessageClient.Identity = m_szIdentity;
                m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(Message_MessageReceived);
                m_oMessageClient.Connect(HSMessageServer.ServerSite);

                SetFormStyle();
                SetLanguage();
                InitServices();
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_oMessageClient.Dispose();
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

        #region 服务与帐户
        /// <summary>
        /// 列出服务, 选中的服务排在最前
        /// </summary>
        private void InitServices()
        {
            m_listService.Clear();
            foreach (MyService oService in GlobalInfo.g_dirServices.Values)
            {
                if (oService.m_bSelect)
                    m_listService.Insert(0, oService);
                else
                    m_listService.Add(oService);
            }
            cb_service.Items.Clear();
            foreach (MyService oService in m_listService)
            {
                cb_service.Items.Add(oService.m_szName);
            }
            if (cb_service.Items.Count > 0)
            {
                cb_service.SelectedIndex = 0;
            }
            else
            {
                InitAccounts();
            }
        }

        /// <summary>
        /// 记住的帐户文件: userconfig\服务名_服务编号\users.xml
        /// </summary>
        private string GetUserFilePath(MyService oService)
        {
            return string.Format(@"{0}\userconfig\{1}_{2}\users.xml", GlobalInfo.g_szDomainPath, oService.m_szName, oService.m_lId);
        }

        /// <summary>
        /// 列出所选服务下记住的帐户, 上次选中的排在最前
        /// </summary>
        private void InitAccounts()
        {
            m_listAccount.Clear();
            MyService oService = SelectedService();
            if (oService != null)
            {
                foreach (AccountLocalSystemInfo oAccount in UserSystemInfoXml.Instance().LoadUserSystemInfo(GetUserFilePath(oService)))
                {
                    if (oAccount.m_bSelect)
                        m_listAccount.Insert(0, oAccount);
                    else
                        m_listAccount.Add(oAccount);
                }
            }

            cb_account.Items.Clear();
            foreach (AccountLocalSystemInfo oAccount in m_listAccount)
            {
                cb_account.Items.Add(oAccount.m_szAccount);
            }
            if (cb_account.Items.Count > 0)
            {
                cb_account.SelectedIndex = 0;
            }
            else
            {
                cb_account.Text = string.Empty;
                tb_password.Text = string.Empty;
                ckb_savepassword.Checked = false;
            }
        }

        private MyService SelectedService()
        {
            return cb_service.SelectedIndex >= 0 ? m_listService[cb_service.SelectedIndex] : null;
        }

        private void cb_service_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitAccounts();
        }

        /// <summary>
        /// 选择帐户时填入其保存的密码
        /// </summary>
        private void cb_account_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_account.SelectedIndex >= 0 && cb_account.SelectedIndex < m_listAccount.Count)
            {
                AccountLocalSystemInfo oAccount = m_listAccount[cb_account.SelectedIndex];
                ckb_savepassword.Checked = oAccount.m_bIsSavePassWord;
                tb_password.Text = oAccount.m_bIsSavePassWord ? oAccount.m_szPassWord : string.Empty;
            }
        }

        /// <summary>
        /// 网络设置: 对话框里点选的服务与链路即时保存, 所以无论确认还是关闭, 返回后都重新加载服务
        /// </summary>
        private void b_netset_Click(object sender, EventArgs e)
        {
            ServiceSetForm form = new ServiceSetForm();
            form.ShowDialog(this);
            MyServiceXml.Instance().LoadSeverce();
            InitServices();
        }
        #endregion

        #region 登录
        private void b_login_Click(object sender, EventArgs e)
        {
            string szAccount = cb_account.Text.Trim();
            string szPassWord = tb_password.Text.Trim();
            if (szAccount.Length == 0)
            {
                HSMessageBox.Instance().ShowDialog("请输入账号!");
                cb_account.Focus();
                return;
            }
            if (szPassWord.Length == 0)
            {
                HSMessageBox.Instance().ShowDialog("请输入密码!");
                tb_password.Focus();
                return;
            }
            if (IsLoginElsewhere(szAccount))
            {
                HSMessageBox.Instance().ShowDialog("该账号已在本机登录!");
                return;
            }

            GlobalInfo.g_oCurSelService = SelectedService();
            GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount = szAccount;
            GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientPassWord = HSMD5.Instance().GetMD5(string.Format("{0}_{1}", szAccount, szPassWord), 3);

            HSMessageStruct newMessage = new HSMessageStruct();
            newMessage.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LoginReq, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
            newMessage.Sender = m_szIdentity;
            newMessage.Receiver = Program.g_BizComm.ServiceIdentity;

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(MyKeys.LoginInfo_req_account, szAccount);
            dic.Add(MyKeys.LoginInfo_req_password, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientPassWord);
            dic.Add(MyKeys.LoginInfo_req_accounttype, "admin");
            dic.Add(MyKeys.LoginInfo_req_verifycodeid, string.Empty);
            dic.Add(MyKeys.LoginInfo_req_verifycode, string.Empty);
            dic.Add(MyKeys.LoginInfo_req_logintime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            dic.Add(MyKeys.LoginInfo_req_sourcetype, 9);
            dic.Add(MyKeys.LoginInfo_req_version, CheckUpdate.Instance().GetVersion());
            newMessage.Content = dic;

            m_oMessageClient.Notify(newMessage.Receiver, newMessage.oMessageDocument);
            b_login.Enabled = false;
        }

        /// <summary>
        /// 问本程序的其他实例是否已登录此帐户 (WM_COPYDATA, 内容 "程序路径_帐户", 回答1表示已登录)
        /// </summary>
        private bool IsLoginElsewhere(string szAccount)
        {
            try
            {
                Process current = Process.GetCurrentProcess();
                foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                {
                    if (process.Id == current.Id || process.MainWindowHandle == IntPtr.Zero)
                        continue;

                    string szContent = string.Format("{0}_{1}", Application.ExecutablePath, szAccount);
                    CopyDataStruct cds = new CopyDataStruct();
                    cds.m_szContent = szContent;
                    cds.cbData = System.Text.Encoding.Default.GetBytes(szContent).Length + 1;
                    if (SendMessage(process.MainWindowHandle, MyNativeMethods.WM_COPYDATA, 0, ref cds) == (IntPtr)1)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            return false;
        }
        #endregion

        #region IMessageDeal 成员
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HSMessageStruct newMessage = (HSMessageStruct)e.Message.Annex;
                GlobalInfo.Del_MessageResponse del = new GlobalInfo.Del_MessageResponse(this.MsgResponse);
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(del, new object[] { newMessage });
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 登录应答: MyCache 已填好 g_oLoginInfo
        /// </summary>
        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                if (msg.MsgId != (int)MsgId.MsgId_LoginReq)
                    return;

                b_login.Enabled = true;
                if (msg.MsgType != enHSMessageType.Response)
                {
                    ErrMsg errmsg = msg.Content as ErrMsg;
                    HSMessageBox.Instance().ShowDialog("登录失败!" + (errmsg != null ? errmsg.FormatErrMessage : string.Empty));
                    return;
                }

                SaveAccount();
                if (!CheckClientUpdate())
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                GlobalInfo.g_oLoginInfo.m_bIsLogin = true;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 保存登录帐户, 勾选记住密码时连同密码
        /// </summary>
        private void SaveAccount()
        {
            AccountLocalSystemInfo oAccount = m_listAccount.Find(a => a.m_szAccount == GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount);
            if (oAccount == null)
            {
                oAccount = new AccountLocalSystemInfo();
                oAccount.m_szAccount = GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount;
            }
            oAccount.m_lId = GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lUid;
            oAccount.m_bSelect = true;
            oAccount.m_bIsSavePassWord = ckb_savepassword.Checked;
            oAccount.m_szPassWord = ckb_savepassword.Checked ? tb_password.Text.Trim() : string.Empty;
            oAccount.m_iPassWordLengh = oAccount.m_szPassWord.Length;

            UserSystemInfoXml.Instance().UpdateUserSystemInfo(GetUserFilePath(GlobalInfo.g_oCurSelService), oAccount);
            GlobalInfo.g_oAccountLocalSystemInfo = oAccount;
        }

        /// <summary>
        /// 更新标志 0:必须更新 1:建议更新 时检查升级. 返回 false 表示去升级, 不再登录
        /// </summary>
        private bool CheckClientUpdate()
        {
            int iUpdateFlag = GlobalInfo.g_oLoginInfo.m_iUpdateFlag;
            if (iUpdateFlag != 0 && iUpdateFlag != 1)
                return true;

            CheckUpdateResult result = CheckUpdate.Instance().CheckIsUpdate(GlobalInfo.g_oLoginInfo.m_szUpdateUrl);
            if (result.m_enCheckUpdateResult != enCheckUpdateResult.Update)
            {
                HSMessageBox.Instance().ShowDialog(result.m_szResultMsg);
                return true;
            }

            if (iUpdateFlag == 1
                && HSMessageBox.Instance().ShowDialog(result.m_szResultMsg + ", 是否现在升级?") != DialogResult.OK)
            {
                return true;
            }

            HSMessageBox.Instance().ShowDialog(result.m_szResultMsg);
            try
            {
                Process.Start(GlobalInfo.g_szDomainPath + "AutoUpdate.exe");
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            return false;
        }
        #endregion

        private void b_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.l_account = new System.Windows.Forms.Label();
            this.cb_account = new System.Windows.Forms.ComboBox();
            this.l_password = new System.Windows.Forms.Label();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.ckb_savepassword = new System.Windows.Forms.CheckBox();
            this.l_service = new System.Windows.Forms.Label();
            this.cb_service = new System.Windows.Forms.ComboBox();
            this.b_login = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            this.b_netset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l_account
            // 
            this.l_account.Location = new System.Drawing.Point(30, 28);
            this.l_account.Name = "l_account";
            this.l_account.Size = new System.Drawing.Size(60, 20);
            this.l_account.Text = "账  号:";
            // 
            // cb_account
            // 
            this.cb_account.Location = new System.Drawing.Point(95, 25);
            this.cb_account.Name = "cb_account";
            this.cb_account.Size = new System.Drawing.Size(200, 20);
            this.cb_account.TabIndex = 0;
            this.cb_account.SelectedIndexChanged += new System.EventHandler(this.cb_account_SelectedIndexChanged);
            // 
            // l_password
            // 
            this.l_password.Location = new System.Drawing.Point(30, 63);
            this.l_password.Name = "l_password";
            this.l_password.Size = new System.Drawing.Size(60, 20);
            this.l_password.Text = "密  码:";
            // 
            // tb_password
            // 
            this.tb_password.Location = new System.Drawing.Point(95, 60);
            this.tb_password.Name = "tb_password";
            this.tb_password.PasswordChar = '*';
            this.tb_password.Size = new System.Drawing.Size(200, 21);
            this.tb_password.TabIndex = 1;
            // 
            // ckb_savepassword
            // 
            this.ckb_savepassword.Location = new System.Drawing.Point(95, 90);
            this.ckb_savepassword.Name = "ckb_savepassword";
            this.ckb_savepassword.Size = new System.Drawing.Size(120, 20);
            this.ckb_savepassword.TabIndex = 2;
            this.ckb_savepassword.Text = "记住密码";
            // 
            // l_service
            // 
            this.l_service.Location = new System.Drawing.Point(30, 123);
            this.l_service.Name = "l_service";
            this.l_service.Size = new System.Drawing.Size(60, 20);
            this.l_service.Text = "服  务:";
            // 
            // cb_service
            // 
            this.cb_service.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_service.Location = new System.Drawing.Point(95, 120);
            this.cb_service.Name = "cb_service";
            this.cb_service.Size = new System.Drawing.Size(200, 20);
            this.cb_service.TabIndex = 3;
            this.cb_service.SelectedIndexChanged += new System.EventHandler(this.cb_service_SelectedIndexChanged);
            // 
            // b_login
            // 
            this.b_login.Location = new System.Drawing.Point(30, 165);
            this.b_login.Name = "b_login";
            this.b_login.Size = new System.Drawing.Size(80, 28);
            this.b_login.TabIndex = 4;
            this.b_login.Text = "登录";
            this.b_login.Click += new System.EventHandler(this.b_login_Click);
            // 
            // b_cancel
            // 
            this.b_cancel.Location = new System.Drawing.Point(123, 165);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(80, 28);
            this.b_cancel.TabIndex = 5;
            this.b_cancel.Text = "取消";
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_netset
            // 
            this.b_netset.Location = new System.Drawing.Point(216, 165);
            this.b_netset.Name = "b_netset";
            this.b_netset.Size = new System.Drawing.Size(80, 28);
            this.b_netset.TabIndex = 6;
            this.b_netset.Text = "网络设置";
            this.b_netset.Click += new System.EventHandler(this.b_netset_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.b_login;
            this.ClientSize = new System.Drawing.Size(330, 215);
            this.Controls.Add(this.l_account);
            this.Controls.Add(this.cb_account);
            this.Controls.Add(this.l_password);
            this.Controls.Add(this.tb_password);
            this.Controls.Add(this.ckb_savepassword);
            this.Controls.Add(this.l_service);
            this.Controls.Add(this.cb_service);
            this.Controls.Add(this.b_login);
            this.Controls.Add(this.b_cancel);
            this.Controls.Add(this.b_netset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

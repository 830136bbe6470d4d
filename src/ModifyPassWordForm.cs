/*
 * Lets a logged-in user change their password through a form that fades in on load. On load it
 * connects its own message client, named after the form and its window handle, to the message
 * server. Submitting validates the new password and sends a request with message id 12203 that
 * carries hashes of the old and new passwords. The reply arrives on the client's event and is
 * marshalled onto the UI thread into MsgResponse. MsgResponse re-enables the submit button, then
 * either closes the form on success or shows the returned error. The sender identity is only set
 * in the Load handler, so the form must load before a request is sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;


namespace MemberRiskClient
{
    public class ModifyPassWordForm : System.Windows.Forms.Form,IFormSetting
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel p_main;
        private System.Windows.Forms.Label l_oldpassword;
        private System.Windows.Forms.Label l_re_newpassword;
        private System.Windows.Forms.Label l_newpassword;
        private System.Windows.Forms.TextBox tb_re_new_pw;
        private System.Windows.Forms.TextBox tb_new_pw;
        private System.Windows.Forms.TextBox tb_old_pw;
        private System.Windows.Forms.Button b_cancle;
        private System.Windows.Forms.Button b_submit;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label l_line_2;
        /// <summary>
        /// Message client owned by this form alone; it is connected in the Load handler and carries
        /// both the outgoing request and the incoming reply.
        /// </summary>
        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Empty until the Load handler fills it; the same value is given to the message client as
        /// its identity and stamped as Sender on outgoing requests.
        /// </summary>
        private string m_szIdentity = "";
        public ModifyPassWordForm()
        {
            InitializeComponent();
        }
        private void ModifyPassWordForm_Load(object sender, EventArgs e)
        {
            // The window handle makes the identity differ between instances of this form that are
            // open at the same time.
            m_szIdentity += this.ToString() + "_" + this.Handle.ToString();
            m_oMessageClient.Identity = m_szIdentity;
            m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(Message_MessageReceived);
            // The reply handler is attached before connecting.
            m_oMessageClient.Connect(HSMessageServer.ServerSite);

            SetFormStyle();
            SetLanguage();
            // Starts fully transparent; timer_Tick fades the form in, with its first step after
            // 100 ms.
            this.Opacity = 0;
            timer.Interval = 100;
            timer.Start();
        }
        private void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // If the annex is not an HSMessageStruct, the cast throws, and the exception is
                // caught and logged below.
                HSMessageStruct newMessage = (HolyskyComm.library.HSMessageStruct)e.Message.Annex;
                GlobalInfo.Del_MessageResponse del = new GlobalInfo.Del_MessageResponse(this.MsgResponse);
                // BeginInvoke needs a window handle, so a message that arrives before the handle
                // exists or after it is destroyed is dropped. Otherwise MsgResponse is queued on
                // the UI thread without blocking the client's thread.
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
        private void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                // Only replies carrying the request id sent by b_submit_Click are handled; every
                // other message is ignored.
                if (msg.MsgId == 12203)
                {
                    // Re-enabled on success and failure alike, undoing the disable done right
                    // after sending.
                    b_submit.Enabled = true;

                    if (msg.MsgType == enHSMessageType.Response)
                    {
                        HSMessageBox.Instance().ShowDialog("修改成功!");
                        this.Close();
                    }
                    else
                    {
                        // 如出错此处可获取异常信息
                        ErrMsg errmsg = msg.Content as ErrMsg;
                        // If the failure content is not an ErrMsg, nothing is shown, and the user
                        // can only submit again.
                        if (errmsg != null)
                            HSMessageBox.Instance().ShowDialog(errmsg.FormatErrMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        private void tb_old_pw_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Shared by all three password boxes. It accepts letters, digits, Unicode punctuation
            // and backspace (char 8). Any other key, such as a space, '+' or '$' (symbols, not
            // punctuation), is swallowed by setting Handled.
            if (!char.IsLetterOrDigit(e.KeyChar) && !char.IsPunctuation(e.KeyChar) && (e.KeyChar != Convert.ToChar(8)))
            {
                e.Handled = true;
            }
        }
        private void ModifyPassWordForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form sees Esc (char 27) and closes whichever control has
            // focus.
            if (e.KeyChar == Convert.ToChar(27))
            {
                this.Close();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Trace: the first tick jumps opacity from 0 to 0.5 and shortens the interval to 10
            // ms. Later ticks add 0.1 (0.6, 0.7 and so on) until the value is no longer below 1.
            // At that point the else branch pins it to exactly 1 and stops the timer.
            if (this.Opacity < 0.5)
            {
                this.Opacity += 0.5;
                timer.Interval = 10;
                return;
            }
            if (this.Opacity < 1)
            {
                this.Opacity += 0.1;
            }
            else
            {
                this.Opacity = 1;
                timer.Stop();
                timer.Interval = 1000;
            }
        }
        //提交修改密码申请
        private void b_submit_Click(object sender, EventArgs e)
        {
            // The boxes have MaxLength 16, so a new password that passes this check is 6 to 16
            // characters long.
            if (tb_new_pw.Text.Length < 6)
            {
                HSMessageBox.Instance().ShowDialog("新密码位数不得小于六位!");

                tb_new_pw.Focus();
                return;
            }

            // Compared exactly and case-sensitively, before any trimming.
            if (!tb_new_pw.Text.Equals(tb_re_new_pw.Text))
            {
                HSMessageBox.Instance().ShowDialog("两次新密码不一致!");

                tb_re_new_pw.Focus();
                return;
            }

            //新建消息结构
            HSMessageStruct newMessage = new HSMessageStruct();

            // The sign joins the GlobalInfo format with id 12203 (the id MsgResponse matches), the
            // Request type and the global message counter.
            newMessage.Sign = String.Format(GlobalInfo.g_MsgFormat, 12203, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
            newMessage.Sender = m_szIdentity;
            // 指定发送者
            newMessage.Receiver = Program.g_BizComm.ServiceIdentity;

            // 对新建的文档添加节点   
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(MyKeys.ModifyPassWord_type, "1");
            // Neither password is sent as typed. Each is trimmed, prefixed with the account and an
            // underscore, and hashed by HSMD5 with argument 3. For account A and password abc123,
            // the hashed text is A_abc123.
            dic.Add(MyKeys.ModifyPassWord_old_pw, HolyskyComm.library.HSMD5.Instance().GetMD5(string.Format("{0}_{1}", GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount, tb_old_pw.Text.Trim()), 3));
            dic.Add(MyKeys.ModifyPassWord_new_pw, HolyskyComm.library.HSMD5.Instance().GetMD5(string.Format("{0}_{1}", GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount, tb_new_pw.Text.Trim()), 3));  
            newMessage.Content = dic;

            //发送消息
            m_oMessageClient.Notify(newMessage.Receiver, newMessage.oMessageDocument);
            // Stays disabled until MsgResponse receives the 12203 reply, so a second request is
            // not sent while the first is pending.
            b_submit.Enabled = false;
        }
        public void SetLanguage()
        {
        }
        public void SetFormStyle()
        {
            this.Icon = Program.g_Picture.GetIcon("mainicon");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// All three password boxes are wired to the same KeyPress filter. The cancel button gets
        /// DialogResult.Cancel, which closes the form when it is shown modally. Minimum and maximum
        /// size are equal, so the window cannot be resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.p_main = new System.Windows.Forms.Panel();
            this.l_line_2 = new System.Windows.Forms.Label();
            this.tb_re_new_pw = new System.Windows.Forms.TextBox();
            this.tb_new_pw = new System.Windows.Forms.TextBox();
            this.tb_old_pw = new System.Windows.Forms.TextBox();
            this.l_oldpassword = new System.Windows.Forms.Label();
            this.l_re_newpassword = new System.Windows.Forms.Label();
            this.b_cancle = new System.Windows.Forms.Button();
            this.l_newpassword = new System.Windows.Forms.Label();
            this.b_submit = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.p_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_main
            // 
            this.p_main.BackColor = System.Drawing.Color.WhiteSmoke;
            this.p_main.Controls.Add(this.l_line_2);
            this.p_main.Controls.Add(this.tb_re_new_pw);
            this.p_main.Controls.Add(this.tb_new_pw);
            this.p_main.Controls.Add(this.tb_old_pw);
            this.p_main.Controls.Add(this.l_oldpassword);
            this.p_main.Controls.Add(this.l_re_newpassword);
            this.p_main.Controls.Add(this.b_cancle);
            this.p_main.Controls.Add(this.l_newpassword);
            this.p_main.Controls.Add(this.b_submit);
            this.p_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_main.Location = new System.Drawing.Point(0, 0);
            this.p_main.Name = "p_main";
            this.p_main.Size = new System.Drawing.Size(347, 234);
            this.p_main.TabIndex = 3;
            // 
            // l_line_2
            // 
            this.l_line_2.BackColor = System.Drawing.Color.DimGray;
            this.l_line_2.Location = new System.Drawing.Point(19, 144);
            this.l_line_2.Name = "l_line_2";
            this.l_line_2.Size = new System.Drawing.Size(300, 1);
            this.l_line_2.TabIndex = 11;
            // 
            // tb_re_new_pw
            // 
            this.tb_re_new_pw.Location = new System.Drawing.Point(112, 109);
            this.tb_re_new_pw.MaxLength = 16;
            this.tb_re_new_pw.Name = "tb_re_new_pw";
            this.tb_re_new_pw.PasswordChar = '*';
            this.tb_re_new_pw.Size = new System.Drawing.Size(130, 21);
            this.tb_re_new_pw.TabIndex = 3;
            this.tb_re_new_pw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_old_pw_KeyPress);
            // 
            // tb_new_pw
            // 
            this.tb_new_pw.Location = new System.Drawing.Point(112, 63);
            this.tb_new_pw.MaxLength = 16;
            this.tb_new_pw.Name = "tb_new_pw";
            this.tb_new_pw.PasswordChar = '*';
            this.tb_new_pw.Size = new System.Drawing.Size(130, 21);
            this.tb_new_pw.TabIndex = 2;
            this.tb_new_pw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_old_pw_KeyPress);
            // 
            // tb_old_pw
            // 
            this.tb_old_pw.Location = new System.Drawing.Point(112, 20);
            this.tb_old_pw.MaxLength = 16;
            this.tb_old_pw.Name = "tb_old_pw";
            this.tb_old_pw.PasswordChar = '*';
            this.tb_old_pw.Size = new System.Drawing.Size(130, 21);
            this.tb_old_pw.TabIndex = 1;
            this.tb_old_pw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_old_pw_KeyPress);
            // 
            // l_oldpassword
            // 
            this.l_oldpassword.AutoSize = true;
            this.l_oldpassword.ForeColor = System.Drawing.Color.DimGray;
            this.l_oldpassword.Location = new System.Drawing.Point(68, 23);
            this.l_oldpassword.Name = "l_oldpassword";
            this.l_oldpassword.Size = new System.Drawing.Size(41, 12);
            this.l_oldpassword.TabIndex = 0;
            this.l_oldpassword.Text = "旧密码";
            // 
            // l_re_newpassword
            // 
            this.l_re_newpassword.AutoSize = true;
            this.l_re_newpassword.ForeColor = System.Drawing.Color.DimGray;
            this.l_re_newpassword.Location = new System.Drawing.Point(44, 112);
            this.l_re_newpassword.Name = "l_re_newpassword";
            this.l_re_newpassword.Size = new System.Drawing.Size(65, 12);
            this.l_re_newpassword.TabIndex = 2;
            this.l_re_newpassword.Text = "确认新密码";
            // 
            // b_cancle
            // 
            this.b_cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancle.Location = new System.Drawing.Point(188, 182);
            this.b_cancle.Name = "b_cancle";
            this.b_cancle.Size = new System.Drawing.Size(70, 27);
            this.b_cancle.TabIndex = 5;
            this.b_cancle.Text = "取消";
            this.b_cancle.UseVisualStyleBackColor = true;
            // 
            // l_newpassword
            // 
            this.l_newpassword.AutoSize = true;
            this.l_newpassword.ForeColor = System.Drawing.Color.DimGray;
            this.l_newpassword.Location = new System.Drawing.Point(68, 66);
            this.l_newpassword.Name = "l_newpassword";
            this.l_newpassword.Size = new System.Drawing.Size(41, 12);
            this.l_newpassword.TabIndex = 1;
            this.l_newpassword.Text = "新密码";
            // 
            // b_submit
            // 
            this.b_submit.Location = new System.Drawing.Point(85, 182);
            this.b_submit.Name = "b_submit";
            this.b_submit.Size = new System.Drawing.Size(70, 27);
            this.b_submit.TabIndex = 4;
            this.b_submit.Text = "提交";
            this.b_submit.UseVisualStyleBackColor = true;
            this.b_submit.Click += new System.EventHandler(this.b_submit_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // ModifyPassWordForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(347, 234);
            this.Controls.Add(this.p_main);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(363, 272);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(363, 272);
            this.Name = "ModifyPassWordForm";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.Load += new System.EventHandler(this.ModifyPassWordForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifyPassWordForm_KeyPress);
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 提示框: 显示文本和 [确认]/[取消] 两个按钮, 返回 DialogResult.OK / Cancel。
    /// </summary>
    public class HSMessageBox
    {
        #region 单例
        private static readonly HSMessageBox m_oInstance = new HSMessageBox();

        private HSMessageBox()
        {
        }

        /// <summary>
        /// 取得实例
        /// </summary>
        public static HSMessageBox Instance()
        {
            return m_oInstance;
        }
        #endregion

        #region 全局样式
        private static Color m_cGlobleBackColor = Color.Empty;
        private static Icon m_iconGlobleFormIcon = null;

        /// <summary>
        /// 所有提示框的背景色 (Color.Empty 为默认)
        /// </summary>
        public static Color GlobleBackColor
        {
            get { return m_cGlobleBackColor; }
            set { m_cGlobleBackColor = value; }
        }

        /// <summary>
        /// 所有提示框的图标 (null 为不显示)
        /// </summary>
        public static Icon GlobleFormIcon
        {
            get { return m_iconGlobleFormIcon; }
            set { m_iconGlobleFormIcon = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 模态显示提示框
        /// </summary>
        public DialogResult ShowDialog(string szText)
        {
            return ShowDialog(szText, 0);
        }

        /// <summary>
        /// 模态显示提示框, iSeconds 秒后自动按 [确认] (iSeconds 不大于 0 时不计时)
        /// </summary>
        public DialogResult ShowDialog(string szText, int iSeconds)
        {
            using (HSMessageBoxForm oForm = new HSMessageBoxForm(szText, iSeconds))
            {
                return oForm.ShowDialog();
            }
        }
        #endregion
    }

    /// <summary>
    /// 提示框窗体
    /// </summary>
    internal class HSMessageBoxForm : Form
    {
        #region 字段
        private const string m_szOkText = "确认";
        private readonly Label l_text;
        private readonly Button b_ok;
        private readonly Button b_cancel;
        private readonly Timer m_oTimer;
        private int m_iRemainSeconds;
        #endregion

        public HSMessageBoxForm(string szText, int iSeconds)
        {
            m_iRemainSeconds = iSeconds;

            this.Text = "提示";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            if (HSMessageBox.GlobleBackColor != Color.Empty)
            {
                this.BackColor = HSMessageBox.GlobleBackColor;
            }
            if (HSMessageBox.GlobleFormIcon != null)
            {
                this.Icon = HSMessageBox.GlobleFormIcon;
            }
            else
            {
                this.ShowIcon = false;
            }

            l_text = new Label();
            l_text.AutoSize = true;
            l_text.MaximumSize = new Size(360, 0);
            l_text.Location = new Point(20, 20);
            l_text.Text = szText ?? string.Empty;

            b_ok = new Button();
            b_ok.Size = new Size(80, 26);
            b_ok.DialogResult = DialogResult.OK;
            b_ok.Text = m_szOkText;

            b_cancel = new Button();
            b_cancel.Size = new Size(80, 26);
            b_cancel.DialogResult = DialogResult.Cancel;
            b_cancel.Text = "取消";

            this.Controls.Add(l_text);
            this.Controls.Add(b_ok);
            this.Controls.Add(b_cancel);
            this.AcceptButton = b_ok;
            this.CancelButton = b_cancel;

            // 按文本大小排版, 按钮在右下
            Size oTextSize = l_text.PreferredSize;
            int iWidth = Math.Max(oTextSize.Width + 40, 260);
            int iButtonTop = Math.Max(oTextSize.Height, 20) + 40;
            this.ClientSize = new Size(iWidth, iButtonTop + b_ok.Height + 14);
            b_cancel.Location = new Point(iWidth - b_cancel.Width - 14, iButtonTop);
            b_ok.Location = new Point(b_cancel.Left - b_ok.Width - 10, iButtonTop);

            m_oTimer = new Timer();
            m_oTimer.Interval = 1000;
            m_oTimer.Tick += new EventHandler(this.Timer_Tick);
            if (m_iRemainSeconds > 0)
            {
                b_ok.Text = string.Format("{0}({1})", m_szOkText, m_iRemainSeconds);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            b_ok.Focus();
            if (m_iRemainSeconds > 0)
            {
                m_oTimer.Start();
            }
        }

        /// <summary>
        /// 倒计时, 到时按 [确认]
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            m_iRemainSeconds--;
            if (m_iRemainSeconds <= 0)
            {
                m_oTimer.Stop();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                b_ok.Text = string.Format("{0}({1})", m_szOkText, m_iRemainSeconds);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_oTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

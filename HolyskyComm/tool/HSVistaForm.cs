using System.Drawing;
using System.Windows.Forms;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 程序窗体的基类
    /// </summary>
    public class HSVistaForm : Form
    {
        #region 属性
        /// <summary>
        /// 窗体背景色
        /// </summary>
        public Color VistaBackColor
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 隐藏最小化和最大化按钮
        /// </summary>
        public void SetMinMaxHide()
        {
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }
        #endregion
    }
}

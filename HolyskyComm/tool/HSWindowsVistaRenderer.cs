using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 工具条绘制: 背景为由浅到 cBackColor 的竖直渐变
    /// </summary>
    public class HSWindowsVistaRenderer : ToolStripProfessionalRenderer
    {
        #region 字段
        private readonly bool m_bDrawBorder;
        private readonly Color m_cBackColor;
        #endregion

        /// <summary>
        /// bDrawBorder: 是否在工具条底边画一条线; cBackColor: 渐变的底色
        /// </summary>
        public HSWindowsVistaRenderer(bool bDrawBorder, Color cBackColor)
        {
            m_bDrawBorder = bDrawBorder;
            m_cBackColor = cBackColor;
        }

        #region 绘制
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Rectangle rect = e.AffectedBounds;
            if (e.ToolStrip is ToolStripDropDown || rect.Width <= 0 || rect.Height <= 0)
            {
                base.OnRenderToolStripBackground(e);
                return;
            }
            using (LinearGradientBrush oBrush = new LinearGradientBrush(rect, ControlPaint.LightLight(m_cBackColor),
                m_cBackColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(oBrush, rect);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ToolStripDropDown)
            {
                base.OnRenderToolStripBorder(e);
                return;
            }
            if (m_bDrawBorder)
            {
                Rectangle rect = e.AffectedBounds;
                using (Pen oPen = new Pen(ControlPaint.Dark(m_cBackColor)))
                {
                    e.Graphics.DrawLine(oPen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                }
            }
        }
        #endregion
    }
}

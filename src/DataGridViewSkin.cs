using System.Drawing;

namespace MemberRiskClient
{
    /// <summary>
    /// Colour settings applied to DataGridView controls.
    /// </summary>
    public class DataGridViewSkin
    {
        /// <summary>
        /// dataGridview背景色
        /// </summary>
        public Color m_cBackgroundColor = Color.White;
        /// <summary>
        /// 隔行变色
        /// </summary>
        public Color m_cAlternatingRowsBackColor = Color.White;
        /// <summary>
        /// 网格颜色
        /// </summary>
        public Color m_cGridColor = Color.Silver;
        /// <summary>
        /// 行背景色
        /// </summary>
        public Color m_cRowsDefaultBackColor = Color.White;
        /// <summary>
        /// 选择行背景色
        /// </summary>
        public Color m_cSelectionRowsBackColor = SystemColors.GradientActiveCaption;
        /// <summary>
        /// 选择行前景色
        /// </summary>
        public Color m_cSelectionRowsForeColor = Color.Black;
    }
}

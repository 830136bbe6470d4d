using System;
using System.Drawing;
using System.Windows.Forms;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 列选择: 点击表格左上角的表头格, 弹出各列的勾选列表, 勾选即显示, 不勾即隐藏。
    /// 用 MouseClick 加 HitTest 判断左上角: Mono 的 DataGridView 点这一格时不触发 CellMouseClick。
    /// </summary>
    public class HSDataGridViewColumnSelector
    {
        #region 字段
        private readonly DataGridView m_oGridView;
        private readonly CheckedListBox m_oCheckedList;
        private readonly ToolStripControlHost m_oHost;
        private readonly ToolStripDropDown m_oPopup;
        private bool m_bIsFilling = false;
        private readonly System.Collections.Generic.List<DataGridViewColumn> m_lstColumn = new System.Collections.Generic.List<DataGridViewColumn>();
        #endregion

        public HSDataGridViewColumnSelector(DataGridView oGridView)
            : this(oGridView, 0)
        {
        }

        /// <summary>
        /// iReserve: 保留参数, 不影响行为
        /// </summary>
        public HSDataGridViewColumnSelector(DataGridView oGridView, int iReserve)
        {
            if (oGridView == null)
            {
                throw new ArgumentNullException("oGridView");
            }
            m_oGridView = oGridView;

            m_oCheckedList = new CheckedListBox();
            m_oCheckedList.CheckOnClick = true;
            m_oCheckedList.BorderStyle = BorderStyle.None;
            m_oCheckedList.IntegralHeight = false;
            m_oCheckedList.ItemCheck += new ItemCheckEventHandler(this.CheckedList_ItemCheck);

            m_oHost = new ToolStripControlHost(m_oCheckedList);
            m_oHost.Padding = Padding.Empty;
            m_oHost.Margin = Padding.Empty;
            m_oHost.AutoSize = false;
            m_oHost.ControlAlign = ContentAlignment.TopLeft;

            m_oPopup = new ToolStripDropDown();
            m_oPopup.Padding = Padding.Empty;
            m_oPopup.Items.Add(m_oHost);

            m_oGridView.MouseClick += new MouseEventHandler(this.GridView_MouseClick);
        }

        #region 事件处理
        private void GridView_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo oHit = m_oGridView.HitTest(e.X, e.Y);
            // 行标题隐藏时没有左上角格, 布局图标画在第一列的列标题上: 那里的行标题宽度内同样算左上角
            bool bCorner = oHit.Type == DataGridViewHitTestType.TopLeftHeader
                || (!m_oGridView.RowHeadersVisible && oHit.Type == DataGridViewHitTestType.ColumnHeader && e.X < m_oGridView.RowHeadersWidth);
            if (!bCorner)
            {
                return;
            }
            m_bIsFilling = true;
            try
            {
                m_oCheckedList.Items.Clear();
                m_lstColumn.Clear();
                foreach (DataGridViewColumn col in m_oGridView.Columns)
                {
                    // 窗体把 Tag 设为 0 的列(编号、标志等)不供选择
                    if (object.Equals(col.Tag, 0))
                    {
                        continue;
                    }
                    string szName = string.IsNullOrEmpty(col.HeaderText) ? col.Name : col.HeaderText;
                    m_oCheckedList.Items.Add(szName, col.Visible);
                    m_lstColumn.Add(col);
                }
            }
            finally
            {
                m_bIsFilling = false;
            }

            // 用表格的字体, 否则列表随弹出框换字体, 行高与下面算的不符
            m_oCheckedList.Font = m_oGridView.Font;
            int iHeight = Math.Min(m_oCheckedList.Items.Count * m_oCheckedList.ItemHeight + 6, 400);
            m_oCheckedList.Size = new Size(180, Math.Max(iHeight, 20));
            m_oHost.Size = m_oCheckedList.Size;
            m_oPopup.Show(m_oGridView.PointToScreen(new Point(e.X, e.Y)));
        }

        private void CheckedList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_bIsFilling || e.Index < 0 || e.Index >= m_lstColumn.Count)
            {
                return;
            }
            try
            {
                m_lstColumn[e.Index].Visible = e.NewValue == CheckState.Checked;
            }
            catch (InvalidOperationException)
            {
                // 当前格所在的列有时不能隐藏, 保持原样
                e.NewValue = e.CurrentValue;
            }
        }
        #endregion
    }
}

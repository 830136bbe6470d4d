using System;
using System.Drawing;
using System.Windows.Forms;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 分页工具条: [首页][上一页][下一页][末页] 和 "第 x / y 页, 共 n 条"。
    /// 页码从 1 起; CurPage = 0 表示还没有数据, 此时按钮都不可用。
    /// 用户翻页时先更新 CurPage, 再以新页码 (从 1 起) 触发 PageChangeEvent。
    /// </summary>
    public class HSViewTool : UserControl
    {
        #region 委托与事件
        /// <summary>
        /// 翻页委托, page 为新页码 (从 1 起)
        /// </summary>
        public delegate void PageChange(int page);

        /// <summary>
        /// 用户翻页时触发
        /// </summary>
        public event PageChange PageChangeEvent;
        #endregion

        #region 字段
        private int m_iCurPage = 0;
        private int m_iMaxPage = 0;
        private int m_iPageRecordCount = 50;
        private int m_iRecordTotalCount = 0;
        private int m_iOperateRight = 0;

        private readonly Label l_info;
        private readonly Button b_first;
        private readonly Button b_prev;
        private readonly Button b_next;
        private readonly Button b_last;
        #endregion

        public HSViewTool()
        {
            l_info = new Label();
            l_info.Dock = DockStyle.Fill;
            l_info.TextAlign = ContentAlignment.MiddleLeft;
            l_info.Padding = new Padding(6, 0, 0, 0);

            b_first = CreateButton("首页");
            b_prev = CreateButton("上一页");
            b_next = CreateButton("下一页");
            b_last = CreateButton("末页");
            b_first.Click += delegate { ChangePage(1); };
            b_prev.Click += delegate { ChangePage(m_iCurPage - 1); };
            b_next.Click += delegate { ChangePage(m_iCurPage + 1); };
            b_last.Click += delegate { ChangePage(m_iMaxPage); };

            // 停靠按索引从大到小排: 末页在最右, 标签占剩下的左边
            this.Controls.AddRange(new Control[] { l_info, b_first, b_prev, b_next, b_last });
            this.Size = new Size(600, 23);
            RefreshView();
        }

        #region 属性
        /// <summary>
        /// 当前页 (从 1 起, 0 为无数据)
        /// </summary>
        public int CurPage
        {
            get { return m_iCurPage; }
            set
            {
                m_iCurPage = value;
                RefreshView();
            }
        }

        /// <summary>
        /// 总页数。设置 RecordTotalCount 或 PageRecordCount 时按两者重算。
        /// </summary>
        public int MaxPage
        {
            get { return m_iMaxPage; }
            set
            {
                m_iMaxPage = value;
                RefreshView();
            }
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageRecordCount
        {
            get { return m_iPageRecordCount; }
            set
            {
                m_iPageRecordCount = value;
                CountMaxPage();
            }
        }

        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordTotalCount
        {
            get { return m_iRecordTotalCount; }
            set
            {
                m_iRecordTotalCount = value;
                CountMaxPage();
            }
        }

        /// <summary>
        /// 操作权限 (保存, 不影响显示)
        /// </summary>
        public int OperateRight
        {
            get { return m_iOperateRight; }
            set { m_iOperateRight = value; }
        }
        #endregion

        #region 方法
        private static Button CreateButton(string szText)
        {
            Button b = new Button();
            b.Text = szText;
            b.Dock = DockStyle.Right;
            b.Width = 64;
            b.FlatStyle = FlatStyle.Flat;
            b.FlatAppearance.BorderSize = 0;
            return b;
        }

        private void CountMaxPage()
        {
            if (m_iPageRecordCount > 0 && m_iRecordTotalCount > 0)
            {
                m_iMaxPage = (m_iRecordTotalCount + m_iPageRecordCount - 1) / m_iPageRecordCount;
            }
            else
            {
                m_iMaxPage = 0;
            }
            RefreshView();
        }

        /// <summary>
        /// 用户翻到 iPage 页
        /// </summary>
        private void ChangePage(int iPage)
        {
            if (iPage < 1 || iPage > m_iMaxPage || iPage == m_iCurPage)
            {
                return;
            }
            this.CurPage = iPage;
            PageChange handler = PageChangeEvent;
            if (handler != null)
            {
                handler(iPage);
            }
        }

        private void RefreshView()
        {
            bool bHasData = m_iCurPage >= 1;
            b_first.Enabled = bHasData && m_iCurPage > 1;
            b_prev.Enabled = bHasData && m_iCurPage > 1;
            b_next.Enabled = bHasData && m_iCurPage < m_iMaxPage;
            b_last.Enabled = bHasData && m_iCurPage < m_iMaxPage;
            l_info.Text = string.Format("第 {0} / {1} 页, 共 {2} 条", m_iCurPage, m_iMaxPage, m_iRecordTotalCount);
        }
        #endregion
    }
}

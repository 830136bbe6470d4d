/*
 * Renders one contract's quote card as an owner-drawn control and turns clicks on it into order
 * requests. A host calls InitContractInfo first; it creates the HSDrawChartContact that later
 * quote updates, repaints and mouse handlers work through. UpdateQuotePrice, UpdateQuotePVPrice
 * and InitTickQuotes put new data into that drawer's ContractInfo and then repaint. Painting draws
 * into an off-screen bitmap and copies it onto the control, and a flag drops any paint request
 * that arrives while one is running. Left clicks and context-menu items ask the drawer what price
 * area lies under the cursor and raise SubmitOrderEvent with the side, price and quantity it
 * reports.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Drawing2D;

namespace MemberRiskClient
{
    public partial class ChartContractCard : UserControl
    {
        /// <summary>
        /// Created in the constructor and filled with fonts from the global settings in the Load
        /// handler; the ColorTable setter can replace it as a whole.
        /// </summary>
        private ChartContractCardColorTable m_colorTable;
        /// <summary>
        /// The contract handed to InitContractInfo; InitTickQuotes uses its id to find history, and
        /// the left-click handler checks it before building an order.
        /// </summary>
        private ContractInfo m_oContractInfo;
        /// <summary>
        /// Set while ContractInfo_Paint is drawing, so a paint request raised during a draw returns
        /// at once instead of nesting.
        /// </summary>
        private bool m_IsPaint = false;
        /// <summary>
        /// Stays null until InitContractInfo runs, and each call to InitContractInfo replaces it,
        /// so any state the drawer held is rebuilt around the new contract.
        /// </summary>
        private HSDrawChartContact m_oDrawChartContact;

        #region 属性
        /// <summary>
        /// The display flags in this region only store a value; setting one does not repaint the
        /// card.
        /// </summary>
        private bool m_showBorder = true;
        /// <summary>
        /// 是否显示边框
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true), Description("是否显示边框")]
        public bool ShowBorder
        {
            get { return m_showBorder; }
            set { m_showBorder = value; }
        }

        private bool m_showTopLine = true;
        /// <summary>
        /// 是否显示最上面横线
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true), Description("是否显示最上面横线")]
        public bool ShowTopLine
        {
            get { return m_showTopLine; }
            set { m_showTopLine = value; }
        }

        /// <summary>
        /// 颜色表
        /// </summary>
        public ChartContractCardColorTable ColorTable
        {
            get { return m_colorTable; }
            set { m_colorTable = value; }
        }
        #endregion

        #region 公共信息
        /// <summary>
        /// 当前鼠标点击的坐标
        /// </summary>
        private Point m_oMouseClickPoint = new Point();
        /// <summary>
        /// 右边菜单（用来屏蔽右键菜单）
        /// </summary>
        public bool m_bIsShowRightMenu = true;

        /// <summary>
        /// 是否显示右键菜单
        /// </summary>
        [Browsable(true)]
        public bool IsShowRightMenu
        {
            get { return m_bIsShowRightMenu; }
            set { m_bIsShowRightMenu = value; }
        }
        
        private bool m_bIsShowContractName = true;
        /// <summary>
        /// 显示商品信息行（最上面）
        /// </summary>
        [Browsable(true)]
        public bool IsShowContractName
        {
            get { return m_bIsShowContractName; }
            set { m_bIsShowContractName = value; }
        }

        private bool m_bIsShowOrderPrice = true;
        /// <summary>
        /// 显示行情挂单情况（第1行）
        /// </summary>
        [Browsable(true)]
        public bool IsShowOrderPrice
        {
            get { return m_bIsShowOrderPrice; }
            set { m_bIsShowOrderPrice = value; }
        }

        private bool m_bIsShowContractPrice = true;
        /// <summary>
        /// 显示行情信息（第2行，最新，涨跌，开盘，最高）
        /// </summary>
        [Browsable(true)]
        public bool IsShowContractPrice
        {
            get { return m_bIsShowContractPrice; }
            set { m_bIsShowContractPrice = value; }
        }

        private bool m_bIsShowPriceDetatil = true;
        /// <summary>
        /// 显示行情详细信息
        /// </summary>
        [Browsable(true)]
        public bool IsShowPriceDetatil
        {
            get { return m_bIsShowPriceDetatil; }
            set { m_bIsShowPriceDetatil = value; }
        }
        
        /// <summary>
        /// 显示买价
        /// </summary>
        private bool m_bIsShowBuyPrice = true;

        /// <summary>
        /// 显示买价
        /// </summary>
        [Browsable(true)]
        public bool IsShowBuyPrice
        {
            get { return m_bIsShowBuyPrice; }
            set { m_bIsShowBuyPrice = value; }
        }
        /// <summary>
        /// 显示卖价
        /// </summary>
        private bool m_bIsShowSellPrice = true;

        /// <summary>
        /// 显示卖价
        /// </summary>
        [Browsable(true)]
        public bool IsShowSellPrice
        {
            get { return m_bIsShowSellPrice; }
            set { m_bIsShowSellPrice = value; }
        }
        #endregion

       
        /// <summary>
        /// The color table is created after InitializeComponent, so a host's designer code can
        /// still swap it through ColorTable once the control exists.
        /// </summary>
        public  ChartContractCard()
        {
            InitializeComponent();

            m_colorTable = new ChartContractCardColorTable();
        }

        /// <summary>
        /// Both the card and the new drawer point at the same ContractInfo, so the updates below,
        /// which write through the drawer, also change the object the caller passed in.
        /// </summary>
        public void InitContractInfo(ContractInfo oContractInfo)
        {
            m_oContractInfo = oContractInfo;

            m_oDrawChartContact = new HSDrawChartContact(this);

            m_oDrawChartContact.m_oContractInfo = m_oContractInfo;

            //强行刷新
            ContractInfo_Paint();
        }

        /// <summary>
        /// 接收行情
        /// </summary>
        /// <param name="quote"></param>
        public void UpdateQuotePrice(Quote quote)
        {
            // This relies on InitContractInfo having run, since it reads the contract id through
            // m_oDrawChartContact; a quote for any other id is ignored.
            if (quote != null && quote.id == m_oDrawChartContact.m_oContractInfo.m_lId)
            {
                m_oDrawChartContact.m_oContractInfo.QuoteInfo = quote;

                // Each quote is reduced to one tick with its minute-level time, latest price,
                // volume and type; for example a quote time of 09:05:30 is stored as "09:05".
                TickQuote oTickQuote = new TickQuote();
                oTickQuote.id = quote.id;
                oTickQuote.m_szDateTime = Convert.ToDateTime(quote.qt).ToString("HH:mm");
                oTickQuote.m_dbNew = quote.n;
                oTickQuote.m_dbVolume = quote.cv;
                oTickQuote.m_iType = quote.type;

                //修改列
                m_oDrawChartContact.m_oContractInfo.TickPriceList.AddLock(oTickQuote);
                // A repaint follows each accepted quote, so the chart tracks every tick pushed to
                // it.
                ContractInfo_Paint();
            }
        }

        /// <summary>
        /// 接收行情盘口数据
        /// </summary>
        /// <param name="quote"></param>
        public void UpdateQuotePVPrice(QuotePV quote)
        {
            // Order-book data matches on the ctid field, not id as trade quotes do; only the
            // latest snapshot is kept and no tick is added.
            if (quote != null && quote.ctid == m_oDrawChartContact.m_oContractInfo.m_lId)
            {
                m_oDrawChartContact.m_oContractInfo.QuotePVInfo = quote;
               
                //强行刷新
                ContractInfo_Paint();
            }
        }

        /// <summary>
        /// 初始化分时数据
        /// </summary>
        public void InitTickQuotes()
        {
            // History is looked up in the shared m_dirHisQuote by contract id; when there is none
            // the tick list keeps its current content and only the repaint below runs.
            if (m_oContractInfo != null && GlobalInfo.m_dirHisQuote.ContainsKey(m_oContractInfo.m_lId))
            {
                // The tick list is emptied before the rebuild so loading the same history twice
                // does not append duplicate ticks.
                m_oDrawChartContact.m_oContractInfo.TickPriceList.ClearLock();
                // Iterates over a copy taken under the list's lock, so the loop is not disturbed
                // by the shared list changing meanwhile.
                HisQuoteArrayList oHisQuoteList = GlobalInfo.m_dirHisQuote[m_oContractInfo.m_lId].CopyLock();

                foreach (Quote oQoute in oHisQuoteList)
                {
                    TickQuote oTickQuote = new TickQuote();
                    oTickQuote.id = oQoute.id;
                    oTickQuote.m_szDateTime = Convert.ToDateTime(oQoute.qt).ToString("HH:mm");
                    oTickQuote.m_dbNew = oQoute.n;
                    oTickQuote.m_dbVolume = oQoute.cv;
                    oTickQuote.m_iType = oQoute.type;

                    m_oDrawChartContact.m_oContractInfo.TickPriceList.AddLock(oTickQuote);
                }
            }

            //强行刷新
            ContractInfo_Paint();
        }

        /// <summary>
        /// Renders the whole card into a bitmap the size of the client area, then draws that bitmap
        /// onto the control in one call, so the visible card changes in a single step.
        /// </summary>
        private void ContractInfo_Paint()
        {
            // Checked before the try, so a call dropped here does not clear the flag of the draw
            // in progress in the finally below.
            if (m_IsPaint || m_oDrawChartContact == null)
            {
                return;
            }

            try
            {
                // The flag is cleared in finally, so an exception from the drawer, which is only
                // logged, does not leave later repaints blocked.
                m_IsPaint = true;

                Cursor = Cursors.Default;

                Rectangle rect = new Rectangle();
                rect.Width = ClientRectangle.Width;
                rect.Height = ClientRectangle.Height;

                // A minimized or collapsed control has a zero dimension, and a Bitmap cannot be
                // created with zero width or height, so nothing is drawn then.
                if (rect.Width > 0 && rect.Height > 0)
                {
                    using (Bitmap bmp = new Bitmap(rect.Width, rect.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(bmp))
                        {
                            graphics.Clear(Color.FromArgb(20, 20, 20));
                            graphics.SmoothingMode = SmoothingMode.HighQuality;

                            // The cursor position is converted to client coordinates and passed to
                            // the drawer, which is why the mouse-move handler repaints on each
                            // move.
                            m_oDrawChartContact.DrawQH(graphics, rect, PointToClient(MousePosition));

                            graphics.Dispose();

                        }


                        // The bitmap is copied through a Graphics from CreateGraphics rather than
                        // the Paint event's Graphics, and it is shifted by AutoScrollPosition so
                        // the image stays aligned with scrolled content.
                        using (Graphics graphics = this.CreateGraphics())
                        {
                            Point oPoint = AutoScrollPosition;

                            graphics.TranslateTransform(oPoint.X, oPoint.Y);

                            graphics.DrawImage(bmp, 0, 0);

                            graphics.Dispose();
                        }

                
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            finally
            {
                m_IsPaint = false;
            }
        }

        /// <summary>
        /// Skipped in design mode, where no drawer exists and global settings are not loaded.
        /// </summary>
        private void ChartContractCard_Paint(object sender, PaintEventArgs e)
        {
            if (!this.DesignMode)
            {
                ContractInfo_Paint();
            }
        }

        private void ChartContractCard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// A left click becomes an order only when the drawer reports a price area under the
        /// cursor; it fills side, price and quantity, and the order type stays limit open.
        /// </summary>
        private void ChartContractCard_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left && m_oContractInfo != null)
                {
                    OrderSubmitInfo oOrderSubmitInfo = new OrderSubmitInfo();
                    oOrderSubmitInfo.m_lContractId = m_oContractInfo.m_lId;
                    //默认限价开仓
                    oOrderSubmitInfo.m_enEditOrderType = enEditOrderType.Limit_Open;

                    //获取鼠标所在的价格类型（买开，卖开，买平，卖平）
                    if (m_oDrawChartContact.GetOrderSubmitInfo(e.Location, out oOrderSubmitInfo.m_iBuyOrSellType, out oOrderSubmitInfo.m_dbSumitPrice,out oOrderSubmitInfo.m_dbSumitQty))
                    {
                        // The event is raised only when something is subscribed, so a click with
                        // no listener does nothing.
                        if (SubmitOrderEvent != null)
                        {
                            SubmitOrderEvent(oOrderSubmitInfo);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Uses the point saved on mouse-down rather than the menu's own position, because the menu
        /// item is clicked away from the price area that opened the menu.
        /// </summary>
        private void menu_view_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                OrderSubmitInfo oOrderSubmitInfo = new OrderSubmitInfo();
                oOrderSubmitInfo.m_lContractId = m_oContractInfo.m_lId;

                if (m_oDrawChartContact.GetOrderSubmitInfo(m_oMouseClickPoint, out oOrderSubmitInfo.m_iBuyOrSellType, out oOrderSubmitInfo.m_dbSumitPrice, out oOrderSubmitInfo.m_dbSumitQty))
                {
                    // Menu items are told apart by Name; an item with any other name leaves
                    // m_enEditOrderType as a new OrderSubmitInfo sets it.
                    if (e.ClickedItem.Name.Equals("menuitem_sj_open"))
                    {
                        oOrderSubmitInfo.m_enEditOrderType = enEditOrderType.Limit_Open;
                    }
                    else if (e.ClickedItem.Name.Equals("menuitem_sj_close"))
                    {
                        oOrderSubmitInfo.m_enEditOrderType = enEditOrderType.Limit_Close;
                    }

                    if (SubmitOrderEvent != null)
                    {
                        SubmitOrderEvent(oOrderSubmitInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Decides on each press whether a context menu may appear: only a right press over an
        /// order area keeps menu_view attached, so right-clicking empty parts of the card shows no
        /// menu.
        /// </summary>
        private void ChartContractCard_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_bIsShowRightMenu && m_oDrawChartContact != null)
                {
                    // Saved for every button while the menu is enabled, so menu_view_ItemClicked
                    // can later use the point of the right press that opened the menu.
                    m_oMouseClickPoint = new System.Drawing.Point(e.X, e.Y);

                    if (m_bIsShowRightMenu && e.Button == MouseButtons.Right)
                    {
                        OrderSubmitInfo oOrderSubmitInfo = new OrderSubmitInfo();
                        if (m_oDrawChartContact.GetOrderSubmitInfo(m_oMouseClickPoint, out oOrderSubmitInfo.m_iBuyOrSellType,out oOrderSubmitInfo.m_dbSumitPrice,out oOrderSubmitInfo.m_dbSumitQty))
                        {
                            this.ContextMenuStrip = this.menu_view;
                        }
                        else
                        {
                            this.ContextMenuStrip = null;
                        }
                    }
                }
                else
                {
                    // Disabling the right menu, or pressing before InitContractInfo, detaches the
                    // menu completely.
                    this.ContextMenuStrip = null;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Redraws the whole card on every mouse move so hover effects follow the cursor.
        /// </summary>
        private void ChartContractCard_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.DesignMode)
            {
                ContractInfo_Paint();
            }
        }

        private void ChartContractCard_SizeChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                ContractInfo_Paint();
            }
        }

        public delegate void Del_SubmitOrder(OrderSubmitInfo e);

        /// <summary>
        /// 下单事件
        /// </summary>
        public event Del_SubmitOrder SubmitOrderEvent;

        /// <summary>
        /// Fonts follow the global default grid cell font: for a 9 pt cell font the title uses 12
        /// pt and the other text 10 pt.
        /// </summary>
        private void ChartContractCard_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                m_colorTable.FontFamily = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont.FontFamily;
                m_colorTable.Title_FontSize = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont.Size + 3;
                m_colorTable.CommonFontSize = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont.Size + 1;
            }
        }
    }

    /// <summary>
    /// 需要自己管理此对象的内存管理
    /// </summary>
    public class ChartContractCardColorTable
    {
        /// <summary>
        /// Defaults here match the values ChartContractForm's designer code writes back, so a table
        /// created by either path draws the same.
        /// </summary>
        private Color m_borderColor = Color.FromArgb(176, 0, 0);
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; }
        }
        private float m_borderWidth = 1;
        /// <summary>
        /// 边框宽度,一般是1
        /// </summary>
        public float BorderWidth
        {
            get { return m_borderWidth; }
            set { m_borderWidth = value; }
        }
        private Color m_titleColor = Color.FromArgb(240, 248, 136);
        /// <summary>
        /// 标题颜色
        /// </summary>
        public Color TitleColor
        {
            get { return m_titleColor; }
            set { m_titleColor = value; }
        }

        private FontFamily m_FontFamily = SystemFonts.DefaultFont.FontFamily;
        /// <summary>
        /// 其他的字体
        /// </summary>
        public FontFamily FontFamily
        {
            get { return m_FontFamily; }
            set { m_FontFamily = value; }
        }
        private float m_Title_FontSize = 11;
        /// <summary>
        /// 标题字体大小
        /// </summary>
        public float Title_FontSize
        {
            get { return m_Title_FontSize; }
            set { m_Title_FontSize = value; }
        }
        private float m_CommonFontSize = 10;
        /// <summary>
        /// 其他字体大小
        /// </summary>
        public float CommonFontSize
        {
            get { return m_CommonFontSize; }
            set { m_CommonFontSize = value; }
        }

        private Color m_UpColor = Color.FromArgb(255, 50, 50);
        /// <summary>
        /// 合约列表：上涨颜色
        /// </summary>
        public Color UpColor
        {
            get { return m_UpColor; }
            set { m_UpColor = value; }
        }
        private Color m_DownColor = Color.FromArgb(0, 230, 0);
        /// <summary>
        /// 合约列表：下跌颜色
        /// </summary>
        public Color DownColor
        {
            get { return m_DownColor; }
            set { m_DownColor = value; }
        }
        private Color m_CommonColor = Color.FromArgb(192, 192, 192);
        /// <summary>
        /// 合约列表：正常颜色
        /// </summary>
        public Color CommonColor
        {
            get { return m_CommonColor; }
            set { m_CommonColor = value; }
        }

        private Color m_QquantityColor = Color.FromArgb(240, 248, 138);
        /// <summary>
        /// 数量颜色
        /// </summary>
        public Color QquantityColor
        {
            get { return m_QquantityColor; }
            set { m_QquantityColor = value; }
        }
        /// <summary>
        /// 标题字体类
        /// </summary>
        public Font TitleFont
        {
            // Each read builds a new bold Font, so callers own the returned Font and should
            // dispose it after use.
            get { return new Font(m_FontFamily, m_Title_FontSize, FontStyle.Bold); }
        }
        /// <summary>
        /// 合约列表字体类
        /// </summary>
        public Font CommonFont
        {
            get { return new Font(m_FontFamily, m_CommonFontSize, FontStyle.Bold); }
        }

        /// <summary>
        /// Row height in pixels, 22 unless a host sets it.
        /// </summary>
        private int m_RowHeight = 22;
        /// <summary>
        /// 行高度
        /// </summary>
        public int RowHeight
        {
            get { return m_RowHeight; }
            set { m_RowHeight = value; }
        }
    }
}

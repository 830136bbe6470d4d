/*
 * Paints a contract card into a given rectangle and maps later clicks back to order-book levels.
 * DrawQH records the mouse position and clears the level rectangles, then draws the outer border
 * lines and, in order, an optional title row, the sell and buy levels, five rows of paired price
 * fields and a tick list above a footer row, each part switched on by a flag of the
 * ChartContractCard. Every row helper takes the running Y offset and returns it advanced by the
 * height it used, so the parts stack top to bottom. The level rows store their rectangles while
 * they draw, and GetOrderSubmitInfo reads them to turn a click into side, price and quantity, so
 * it finds nothing before the first draw.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MemberRiskClient
{
    /// <summary>
    /// 合约信息卡片
    /// </summary>
    class HSDrawChartContact
    {
        /// <summary>
        /// Taken from the card at construction; it supplies every colour, font, border width and
        /// the starting row height used below.
        /// </summary>
        private ChartContractCardColorTable m_colorTable;
        private ChartContractCard m_ChartContractCard;
        public ChartContractCardColorTable ColorTable { get { return m_colorTable; } set { m_colorTable = value; } }
        public int RowHeight { get { return m_iRowHeight; } set { m_iRowHeight = value; } }
        public int ColWidth { get { return m_iColWidth; } set { m_iColWidth = value; } }
        /// <summary>
        /// The contract whose name, levels, prices and ticks are drawn; every up or down colour is
        /// decided against its m_dbYesReckonPrice.
        /// </summary>
        public ContractInfo m_oContractInfo = new ContractInfo();
        /// <summary>
        /// Starts at 23 but the constructor replaces it with the colour table's RowHeight, so only
        /// the RowHeight setter changes it afterwards.
        /// </summary>
        int m_iRowHeight = 23;
        /// <summary>
        /// Recomputed as a third of the drawing width on each DrawContractInfo, so a value set
        /// through ColWidth lasts only until the next draw.
        /// </summary>
        int m_iColWidth = 60;
        /// <summary>
        /// Level labels: keys 10 down to 1 are the sell side, -1 down to -10 the buy side, and
        /// there is no level 0.
        /// </summary>
        Dictionary<int, string> m_dirPriceName = new Dictionary<int, string>();
        /// <summary>
        /// Mouse position of the current draw; the level rows test it to draw hover effects.
        /// </summary>
        Point m_oMousePosition = new Point();
        /// <summary>
        /// Rectangle of each level row drawn in the last pass, keyed by level number;
        /// GetOrderSubmitInfo hit-tests against it.
        /// </summary>
        Dictionary<int, Rectangle> m_dirFilePriceRectangle = new Dictionary<int, Rectangle>();

        /// <summary>
        /// The card must be non-null and carry a colour table, since both are read here before any
        /// drawing.
        /// </summary>
        public HSDrawChartContact(ChartContractCard chart)
        {
            this.m_colorTable = chart.ColorTable;
            this.m_ChartContractCard = chart;
            this.m_iRowHeight = chart.ColorTable.RowHeight;
            this.InitPriceName();
        }
        /// <summary>
        /// Fills the label table once per instance; levels past ten or zero have no entry, and
        /// DrawOrderPrice then falls back to a placeholder label.
        /// </summary>
        private void InitPriceName()
        {
            m_dirPriceName.Add(10, "卖十");
            m_dirPriceName.Add(9, "卖九");
            m_dirPriceName.Add(8, "卖八");
            m_dirPriceName.Add(7, "卖七");
            m_dirPriceName.Add(6, "卖六");
            m_dirPriceName.Add(5, "卖五");
            m_dirPriceName.Add(4, "卖四");
            m_dirPriceName.Add(3, "卖三");
            m_dirPriceName.Add(2, "卖二");
            m_dirPriceName.Add(1, "卖一");
            m_dirPriceName.Add(-1, "买一");
            m_dirPriceName.Add(-2, "买二");
            m_dirPriceName.Add(-3, "买三");
            m_dirPriceName.Add(-4, "买四");
            m_dirPriceName.Add(-5, "买五");
            m_dirPriceName.Add(-6, "买六");
            m_dirPriceName.Add(-7, "买七");
            m_dirPriceName.Add(-8, "买八");
            m_dirPriceName.Add(-9, "买九");
            m_dirPriceName.Add(-10, "买十");
        }

        /// <summary>
        /// Drawing errors are swallowed so that a failed paint cannot break the control.
        /// m_oMousePosition must be set before drawing, because each row checks it for hover.
        /// The level rectangles are emptied first, so a click maps only to a level drawn now.
        /// </summary>
        public void DrawQH(Graphics g, Rectangle rect, Point mouseposition)
        {
            try
            {
                m_oMousePosition = mouseposition;
                m_dirFilePriceRectangle.Clear();
                DrawBorder(g, rect);
                DrawContractInfo(g, rect);
            }
            catch { }
        }
        /// <summary>
        /// Draws only the bottom and right edges (when ShowBorder) and a top edge (when
        /// ShowTopLine); no left edge is ever drawn.
        /// </summary>
        private void DrawBorder(Graphics g, Rectangle rect)
        {
            int iInterval = 1;
            // The inset rectangle is based at (1,1), not at rect's origin; for a 200 by 400 area
            // the right line runs at x=199 and the bottom line at y=399.
            Rectangle oRectangle = new Rectangle(iInterval, iInterval, rect.Width - 2 * iInterval, rect.Height - 2 * iInterval);
            using (SolidBrush oBrush = new SolidBrush(this.m_colorTable.BorderColor))
            using (Pen oPen = new Pen(oBrush, this.m_colorTable.BorderWidth))
            {
                if (m_ChartContractCard.ShowBorder)
                {
                    g.DrawLine(oPen, oRectangle.X, oRectangle.Y + oRectangle.Height, oRectangle.X + oRectangle.Width, oRectangle.Y + oRectangle.Height);
                    g.DrawLine(oPen, oRectangle.X + oRectangle.Width, oRectangle.Y, oRectangle.X + oRectangle.Width, oRectangle.Y + oRectangle.Height);
                }
                if (m_ChartContractCard.ShowTopLine)
                {
                    g.DrawLine(oPen, rect.X, rect.Y, rect.X + rect.Width, rect.Y);
                }
            }
        }

        /// <summary>
        /// iHeightCount is the Y offset from rect.Y reached so far; each section starts there and
        /// moves it down, and the tick list gets what is left. Any exception ends the drawing
        /// quietly.
        /// </summary>
        private void DrawContractInfo(Graphics g, Rectangle rect)
        {
            int iHeightCount;
            try
            {
                using (SolidBrush oBrush = new SolidBrush(Color.Blue))
                {
                    // For a 200 pixel wide card each of the three level columns is 66 pixels, and
                    // the 2 leftover pixels stay empty.
                    this.m_iColWidth = rect.Width / 3;
                    iHeightCount = 0;
                    // The colour table makes a new font on each read, so each is read once a draw
                    // and released after it.
                    using (StringFormat oFormat = new StringFormat())
                    using (Font oTitleFont = this.m_colorTable.TitleFont)
                    using (Font oCommonFont = this.ColorTable.CommonFont)
                    {
                        if (m_ChartContractCard.IsShowContractName)
                        {
                            oFormat.LineAlignment = StringAlignment.Far;
                            oFormat.FormatFlags = StringFormatFlags.NoWrap;
                            // The title row is one and a half rows high, truncated to whole
                            // pixels: with a row height of 23 it is 34 pixels.
                            Rectangle oRectangle = new Rectangle(new Point(rect.X, rect.Y + (m_iRowHeight * iHeightCount)), new Size(rect.Width, (int)(m_iRowHeight * 1.5)));
                            oBrush.Color = this.m_colorTable.TitleColor;
                            oFormat.Alignment = StringAlignment.Center;
                            oFormat.LineAlignment = StringAlignment.Center;
                            g.DrawString(this.m_oContractInfo.m_szName, oTitleFont, oBrush, oRectangle, oFormat);
                            DrawBorderLine(g, oRectangle.X, oRectangle.Y + oRectangle.Height, oRectangle.X + oRectangle.Width, oRectangle.Y + oRectangle.Height);
                            iHeightCount = iHeightCount + (int)(m_iRowHeight * 1.5);
                        }
                        if (m_ChartContractCard.IsShowOrderPrice)
                        {
                            // The same StringFormat is shared by all the rows below, so this
                            // bottom alignment of text holds for them, and each helper sets its
                            // own horizontal alignment before each string.
                            oFormat.LineAlignment = StringAlignment.Far;
                            if (m_ChartContractCard.IsShowSellPrice)
                            {
                                // Sell levels run from the deepest down to level 1, so with five
                                // levels the rows read 5,4,3,2,1, a line, then the buy rows -1 to
                                // -5 and another line: ten rows in all.
                                for (int i = this.m_oContractInfo.m_iPriceFileNumber; i > 0; i--)
                                {
                                    iHeightCount = this.DrawOrderPrice(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, i);
                                }
                                DrawBorderLine(g, rect.X, rect.Y + iHeightCount, rect.X + rect.Width, rect.Y + iHeightCount);
                            }
                            if (m_ChartContractCard.IsShowBuyPrice)
                            {
                                // Buy levels go from -1 outwards until their absolute value passes
                                // the contract's level count; a count of zero draws no rows but
                                // still draws the separator line.
                                for (int i = -1; Math.Abs(i) <= this.m_oContractInfo.m_iPriceFileNumber; i--)
                                {
                                    iHeightCount = this.DrawOrderPrice(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, i);
                                }
                                DrawBorderLine(g, rect.X, rect.Y + iHeightCount, rect.X + rect.Width, rect.Y + iHeightCount);
                            }
                        }
                        if (m_ChartContractCard.IsShowContractPrice)
                        {
                            // Each call draws one row of two label and value pairs and returns the
                            // next Y. Only the last row draws a bottom line. The rows with the
                            // change value and the change percent are coloured by their sign.
                            iHeightCount = this.DrawContractPrice_Other(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, "最新", m_oContractInfo.GetCurLastPrice_sz(), "昨收", m_oContractInfo.GetZuoShouPrice_sz(), false,false);
                            iHeightCount = this.DrawContractPrice_Other(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, "涨跌", m_oContractInfo.GetChangeValue(), "昨结", m_oContractInfo.GetZuoJiePrice_sz(), false, true);
                            iHeightCount = this.DrawContractPrice_Other(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, "幅度", m_oContractInfo.GetChangePercent(), "开盘", m_oContractInfo.GetOpenPrice_sz(), false, true);
                            iHeightCount = this.DrawContractPrice_Other(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, "最高", m_oContractInfo.GetCurHighPrice_sz(), "最低", m_oContractInfo.GetCurLowPrice_sz(), false, false);
                            iHeightCount = this.DrawContractPrice_Other(g, rect, oBrush, oFormat, oCommonFont, iHeightCount, "成交量", m_oContractInfo.GetVolume(), "持货量", m_oContractInfo.GetHoldVolume(), true, false);
                        }
                        // Gets the offset reached after the sections above, which decides how many
                        // tick rows still fit.
                        if (m_ChartContractCard.IsShowPriceDetatil)
                        {
                            DrawPriceDetail(g, rect, oBrush, oFormat, oCommonFont, iHeightCount);
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// One line in the colour table's border colour and width; the pen is released after it.
        /// </summary>
        private void DrawBorderLine(Graphics g, int x1, int y1, int x2, int y2)
        {
            using (Pen oPen = new Pen(this.m_colorTable.BorderColor, this.m_colorTable.BorderWidth))
            {
                g.DrawLine(oPen, x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// Draws one order-book row in three equal columns: the level label left-aligned after a 10
        /// pixel margin, the price centred, and the quantity right-aligned with a 10 pixel right
        /// margin. Returns iHeightY plus one row height.
        /// </summary>
        private int DrawOrderPrice(Graphics g, Rectangle rect, SolidBrush oBrush, StringFormat szFormat, Font oFont, int iHeightY, int filenumber)
        {
            // The rectangle of each row is stored by level so that a later click can be mapped
            // back to a level. DrawQH empties the dictionary before each draw.
            Rectangle oRectangle = new Rectangle(new Point(rect.X, rect.Y + iHeightY), new Size(rect.Width, m_iRowHeight));
            // Updating an existing key instead of calling Add keeps a level that is drawn twice
            // without a clear from throwing.
            if (m_dirFilePriceRectangle.ContainsKey(filenumber))
            {
                m_dirFilePriceRectangle[filenumber] = oRectangle;
            }
            else
            {
                m_dirFilePriceRectangle.Add(filenumber, oRectangle);
            }
            oBrush.Color = this.ColorTable.CommonColor;
            szFormat.Alignment = StringAlignment.Near;
            string sz_PriceName = "未知";
            if (m_dirPriceName.ContainsKey(filenumber))
            {
                sz_PriceName = m_dirPriceName[filenumber];
            }
            g.DrawString(sz_PriceName, oFont, oBrush, new Rectangle(oRectangle.X + 10, oRectangle.Y, m_iColWidth - 10, m_iRowHeight), szFormat);
            // The price starts in the up colour and keeps it when the text does not parse or the
            // reckon price is not above zero; otherwise a price equal to or above the previous-day
            // reckon price is up and a lower one is down.
            oBrush.Color = this.ColorTable.UpColor;
            string sz_sellprice = this.m_oContractInfo.GetCurSellBuyBuyFile_Price(filenumber);
            decimal dbPrice = 0;
            if (decimal.TryParse(sz_sellprice, out dbPrice) && this.m_oContractInfo.m_dbYesReckonPrice > 0)
            {
                if (dbPrice >= this.m_oContractInfo.m_dbYesReckonPrice)
                {
                    oBrush.Color = this.ColorTable.UpColor;
                }
                else
                {
                    oBrush.Color = this.ColorTable.DownColor;
                }
            }
            szFormat.Alignment = StringAlignment.Center;
            Rectangle oPriceRect = new Rectangle(oRectangle.X + m_iColWidth, oRectangle.Y, m_iColWidth, m_iRowHeight);
            // Hover over the price cell draws it one point larger, bold and underlined, and sets
            // the card's cursor to a hand.
            if (oPriceRect.Contains(m_oMousePosition))
            {
                using (Font oHoverFont = new Font(oFont.FontFamily, oFont.Size + 1, FontStyle.Underline | FontStyle.Bold))
                    g.DrawString(sz_sellprice, oHoverFont, oBrush, oPriceRect, szFormat);
                if (m_ChartContractCard != null)
                {
                    m_ChartContractCard.Cursor = Cursors.Hand;
                }
            }
            else
            {
                g.DrawString(sz_sellprice, oFont, oBrush, oPriceRect, szFormat);
            }
            oBrush.Color = this.ColorTable.QquantityColor;
            szFormat.Alignment = StringAlignment.Far;
            g.DrawString(this.m_oContractInfo.GetCurSellBuyBuyFile_Qty(filenumber), oFont, oBrush, new Rectangle(oRectangle.X + m_iColWidth * 2, oRectangle.Y, m_iColWidth - 10, m_iRowHeight), szFormat);
            // The whole row is inset by 10 pixels at the sides and 2 at top and bottom for the
            // hover test; when the mouse is inside, a line is drawn along the row's bottom edge.
            Rectangle oLineRect = new Rectangle(oRectangle.X + 10, oRectangle.Y + 2, oRectangle.Width - 20, oRectangle.Height - 4);
            if (oLineRect.Contains(m_oMousePosition))
            {
                using (Pen oPen = new Pen(this.ColorTable.CommonColor))
                    g.DrawLine(oPen, new Point(oRectangle.X + 1, oRectangle.Y + m_iRowHeight - 1), new Point(oRectangle.X + oRectangle.Width - 2, oRectangle.Y + m_iRowHeight - 1));
            }
            return iHeightY + m_iRowHeight;
        }

        /// <summary>
        /// Draws a footer row at the bottom of the area with a one-eighth-width header cell and a
        /// divider, then the latest ticks of this contract from iHeightY downwards, but only when
        /// at least one row fits above the footer.
        /// </summary>
        private void DrawPriceDetail(Graphics g, Rectangle rect, SolidBrush oBrush, StringFormat szFormat, Font oFont, int iHeightY)
        {
            int iWith = rect.Width / 8;
            if (iHeightY + m_iRowHeight < rect.Height)
            {
                // The footer's Y is rect.Height minus one row, measured from zero rather than from
                // rect.Y.
                Rectangle oRectangle = new Rectangle(new Point(rect.X, rect.Height-m_iRowHeight), new Size(rect.Width, m_iRowHeight));
                DrawBorderLine(g, oRectangle.X, oRectangle.Y, oRectangle.X + oRectangle.Width, oRectangle.Y);

                oBrush.Color = this.m_colorTable.BorderColor;
                szFormat.Alignment = StringAlignment.Center;
                g.DrawString("笔", oFont, oBrush, new Rectangle(oRectangle.X, oRectangle.Y, iWith, m_iRowHeight), szFormat);
                DrawBorderLine(g, oRectangle.X + iWith, oRectangle.Y, oRectangle.X + iWith, oRectangle.Y + m_iRowHeight);

                // Works on the copy returned by CopyLock, so the loop reads a fixed list while the
                // shared one may be changed by other code.
                TickQuoteArrayList oTickList = m_oContractInfo.TickPriceList.CopyLock();
                // Number of tick rows that fit between the current offset and the footer; with a
                // height of 400, row height 23 and offset 300 this is (400-23-300)/23 = 3.
                int icount = (rect.Height - m_iRowHeight - iHeightY)/m_iRowHeight;
                if (oTickList != null && oTickList.Count > 0)
                {
                    // Starts that many entries from the end so the newest ticks are shown, oldest
                    // at the top; with 10 ticks and room for 3 it draws indices 7, 8 and 9.
                    for (int i = Math.Max(0, oTickList.Count - icount); i < oTickList.Count; i++)
                    {
                        TickQuote oTick = (TickQuote)oTickList[i];
                        // Ticks of other contracts are skipped without taking a row, so fewer rows
                        // than icount may be drawn.
                        if (oTick.id == m_oContractInfo.m_lId)
                        {
                            iHeightY = DrawPriceDetail_PriceVolume(g, rect, oBrush, szFormat, oFont, iHeightY, oTick,false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws one tick in four equal columns: time, price, volume and type. Returns the offset
        /// advanced by one row, with a bottom line only when bLine is set.
        /// </summary>
        private int DrawPriceDetail_PriceVolume(Graphics g, Rectangle rect, SolidBrush oBrush, StringFormat szFormat, Font oFont, int iHeightCount, TickQuote tq,bool bLine)
        {
            int iWith = rect.Width / 4;
            Rectangle oRectangle = new Rectangle(new Point(rect.X, rect.Y + iHeightCount), new Size(rect.Width, m_iRowHeight));
            oBrush.Color = this.ColorTable.CommonColor;
            szFormat.Alignment = StringAlignment.Near;
            g.DrawString(tq.m_szDateTime, oFont, oBrush, new Rectangle(oRectangle.X + 10, oRectangle.Y, iWith - 10, m_iRowHeight), szFormat);
            oBrush.Color = this.ColorTable.UpColor;
            // A price of zero or below, or a reckon price of zero or below, leaves the price in
            // the up colour.
            if (tq.m_dbNew > 0 && this.m_oContractInfo.m_dbYesReckonPrice > 0)
            {
                if (tq.m_dbNew >= this.m_oContractInfo.m_dbYesReckonPrice)
                {
                    oBrush.Color = this.ColorTable.UpColor;
                }
                else
                {
                    oBrush.Color = this.ColorTable.DownColor;
                }
            }
            szFormat.Alignment = StringAlignment.Center;
            g.DrawString(this.m_oContractInfo.FormatPrice(tq.m_dbNew), oFont, oBrush, new Rectangle(oRectangle.X + iWith, oRectangle.Y, iWith, m_iRowHeight), szFormat);

            oBrush.Color = this.ColorTable.UpColor;
            szFormat.Alignment = StringAlignment.Far;
            // Volume and type text share one colour: the down colour for type codes above 5, the
            // up colour otherwise.
            if(tq.m_iType>5)
            {
                oBrush.Color = this.ColorTable.DownColor;
            }
            g.DrawString(this.m_oContractInfo.FormatQty(tq.m_dbVolume), oFont, oBrush, new Rectangle(oRectangle.X + iWith*2, oRectangle.Y, iWith, m_iRowHeight), szFormat);
            string sz_type = tq.m_iType.ToString();
            // Type codes without an entry in GlobalInfo.dir_QuoteType are shown as their number.
            if (GlobalInfo.dir_QuoteType.ContainsKey(tq.m_iType))
            {
                sz_type = GlobalInfo.dir_QuoteType[tq.m_iType];
            }
            g.DrawString(sz_type, oFont, oBrush, new Rectangle(oRectangle.X + iWith * 3, oRectangle.Y, iWith - 10, m_iRowHeight), szFormat);
            if (bLine)
            {
                DrawBorderLine(g, oRectangle.X, oRectangle.Y + oRectangle.Height, oRectangle.X + oRectangle.Width, oRectangle.Y + oRectangle.Height);
            }
            iHeightCount = iHeightCount + m_iRowHeight;
            return iHeightCount;
        }

        /// <summary>
        /// Draws one row of two label and value pairs across six equal columns and returns the
        /// offset advanced by one row. For a 300 pixel width each column is 50: left label from 10,
        /// left value right-aligned over 50 to 150, right label from 160, right value right-aligned
        /// over 200 to 300.
        /// </summary>
        private int DrawContractPrice_Other(Graphics g, Rectangle rect, SolidBrush oBrush, StringFormat szFormat, Font oFont, int iHeightCount, string szLeftLabel, string szLeftValue, string szRightLabel, string szRightValue, bool bLine,bool isupdoweVlalue)
        {
            int iWith = rect.Width/6;
            Rectangle oRectangle = new Rectangle(new Point(rect.X, rect.Y + iHeightCount), new Size(rect.Width, m_iRowHeight));
            oBrush.Color = this.ColorTable.CommonColor;
            szFormat.Alignment = StringAlignment.Near;
            g.DrawString(szLeftLabel, oFont, oBrush, new Rectangle(oRectangle.X + 10, oRectangle.Y, iWith, m_iRowHeight), szFormat);
            // The left value starts in the down colour and the right value in the up colour; each
            // keeps that default when its text does not parse or the reckon price is not above
            // zero.
            oBrush.Color = this.ColorTable.DownColor;
            decimal dbValue = 0;
            if (decimal.TryParse(szLeftValue, out dbValue) && this.m_oContractInfo.m_dbYesReckonPrice > 0)
            {
                // The change rows (isupdoweVlalue) count as up when their value is zero or more.
                // The other rows compare their value with the previous-day reckon price.
                if (dbValue >= this.m_oContractInfo.m_dbYesReckonPrice||(isupdoweVlalue&&dbValue>=0))
                {
                    oBrush.Color = this.ColorTable.UpColor;
                }
                else
                {
                    oBrush.Color = this.ColorTable.DownColor;
                }
            }
            szFormat.Alignment = StringAlignment.Far;
            g.DrawString(szLeftValue, oFont, oBrush, new Rectangle(oRectangle.X + iWith, oRectangle.Y, iWith * 2, m_iRowHeight), szFormat);
            oBrush.Color = this.ColorTable.CommonColor;
            szFormat.Alignment = StringAlignment.Near;
            g.DrawString(szRightLabel, oFont, oBrush, new Rectangle(oRectangle.X + iWith * 3 + 10, oRectangle.Y, iWith, m_iRowHeight), szFormat);
            oBrush.Color = this.ColorTable.UpColor;
            if (decimal.TryParse(szRightValue, out dbValue) && this.m_oContractInfo.m_dbYesReckonPrice > 0)
            {
                if (dbValue >= this.m_oContractInfo.m_dbYesReckonPrice)
                {
                    oBrush.Color = this.ColorTable.UpColor;
                }
                else
                {
                    oBrush.Color = this.ColorTable.DownColor;
                }
            }
            szFormat.Alignment = StringAlignment.Far;
            g.DrawString(szRightValue, oFont, oBrush, new Rectangle(oRectangle.X + iWith * 4, oRectangle.Y, iWith * 2, m_iRowHeight), szFormat);
            if (bLine)
            {
                DrawBorderLine(g, oRectangle.X, oRectangle.Y + oRectangle.Height, oRectangle.X + oRectangle.Width, oRectangle.Y + oRectangle.Height);
            }
            iHeightCount = iHeightCount + m_iRowHeight;
            return iHeightCount;
        }

        /// <summary>
        /// Hit-tests a point against the level rows of the last draw and, on the first row that
        /// contains it, returns that level's side, price and quantity with true; otherwise false
        /// with the defaults below.
        /// </summary>
        public bool GetOrderSubmitInfo(Point point, out int bstype, out decimal dbprice, out decimal dbqty)
        {
            bool bIsGet = false;
            // Side is 2 unless the hit level is negative (a buy-side row), which gives 1; price
            // and quantity stay 0 when no row is hit.
            bstype = 2;
            dbprice = 0;
            dbqty = 0;
            try
            {
                foreach (int filenumber in m_dirFilePriceRectangle.Keys)
                {
                    if (m_dirFilePriceRectangle[filenumber].Contains(point))
                    {
                        if (filenumber < 0)
                        {
                            bstype = 1;
                        }
                        string sz_price = this.m_oContractInfo.GetCurSellBuyBuyFile_Price(filenumber);
                        // A hit level whose price or quantity text does not parse gives -1 for
                        // that value, while the method still returns true.
                        if (!decimal.TryParse(sz_price, out dbprice))
                            dbprice = -1;

                        string sz_qty = this.m_oContractInfo.GetCurSellBuyBuyFile_Qty(filenumber);
                        if (!decimal.TryParse(sz_qty, out dbqty))
                            dbqty = -1;
                        bIsGet = true;
                        break;
                    }
                }
            }
            catch { }
            return bIsGet;
        }
    }
}

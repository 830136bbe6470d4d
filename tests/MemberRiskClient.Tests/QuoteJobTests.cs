/*
 * Drives the main window's quote board and quote card, and a few docked views, through the
 * Harness. Prices move when an admin "quote" message is sent to the shared server; the tests then
 * poll the grid or card until the pushed value shows. Each test that trades puts the seeded last
 * price back in a finally block, so later tests start from the same quotes. Input is simulated by
 * invoking protected On… methods through reflection, and private fields are read the same way, so
 * the helpers at the end depend on the member names of the forms under test. Grid reads must run
 * on the UI thread, which Cell, RightClick and Field do by wrapping their work in Harness.Ui.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HolyskyComm.library;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J07 quote board, J08 its refresh, J09 the quote card, J30 dock views, J31 column choice:
    /// the main window's own QuoteListForm and ChartContractForm on the shared stand-in, with
    /// prices moved through its operator side.
    /// </summary>
    public class QuoteJobTests
    {
        /// <summary>
        /// Up colour for prices above yesterday's settlement. It is compared through ToArgb,
        /// because Color equality also compares names and a FromArgb colour never equals a named
        /// one.
        /// </summary>
        private static readonly Color m_cUp = Color.FromArgb(255, 50, 50);
        /// <summary>
        /// The seeded last prices (stubs/server/data.json); a test that trades puts them back.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<long, decimal> m_dirSeeded = new System.Collections.Generic.Dictionary<long, decimal> { { 1001, 5812M }, { 1002, 68510M }, { 1003, 127.15M }, { 1004, 2446M } };

        #region J07 报价牌
        [Fact]
        public void QuoteBoard_PushedQuotes_MoveTheRowItsArrowAndItsColours()
        {
            MainForm oMain = Harness.MainWindow();
            QuoteListForm oBoard = Board(oMain);
            DataGridView view = Grid(oBoard);
            Harness.Ui(() => oBoard.Activate());

            try
            {
                // The first trade of a contract also fetches its open and settlement prices (10110),
                // and their rebuild sets the flag back to level; the moves below come after it.
                Trade(1001, 5830);
                // Waiting for both the last price and the settlement 5780 means the
                // open/settlement fetch has landed before the flag is checked; otherwise its
                // rebuild could reset the flag between the checks below.
                Assert.True(Harness.WaitUntil(() => Cell(view, 1001, MyKeys.Contract_quote_lastprice) == "5830" && Cell(view, 1001, MyKeys.Contract_quote_yesterdayreckon) == "5780"), "the pushed price did not reach the board");

                Trade(1001, 5825);
                Assert.True(Harness.WaitUntil(() => Cell(view, 1001, MyKeys.Contract_quote_lastprice) == "5825"));
                // The flag holds the change from the previous last price: 5830 to 5825 gives -5.
                Assert.Equal(-5M, decimal.Parse(Cell(view, 1001, MyKeys.Contract_quote_flag)));
                Trade(1001, 5840);
                Assert.True(Harness.WaitUntil(() => Cell(view, 1001, MyKeys.Contract_quote_lastprice) == "5840"));
                // From 5825 to 5840 the flag becomes +15, so both a fall and a rise are covered.
                Assert.Equal(15M, decimal.Parse(Cell(view, 1001, MyKeys.Contract_quote_flag)));

                // The depth push follows the trade: sell and buy sit above the settlement 5780, so red.
                Assert.True(Harness.WaitUntil(() => decimal.Parse(Cell(view, 1001, MyKeys.Contract_quote_buyprice)) == 5840M));
                // A repaint makes the grid format its cells, which is where the arrow cell's Tag
                // is compared with the flag below.
                Harness.Ui(() => view.Refresh());
                Assert.True(Harness.WaitUntil(() => Equals(Row(view, 1001).Cells[MyKeys.Contract_fluctuat].Tag, Row(view, 1001).Cells[MyKeys.Contract_quote_flag].Value)), "the arrow was not set from the flag");
                // The sell price 5840 is above the settlement 5780, so its cell's fore colour must
                // be the up red.
                Assert.Equal(m_cUp.ToArgb(), Harness.Ui(() => Row(view, 1001).Cells[MyKeys.Contract_quote_sellprice].Style.ForeColor.ToArgb()));
                Assert.NotNull(Harness.Ui(() => Row(view, 1001).Cells[MyKeys.Contract_fluctuat].Value));
            }
            finally
            {
                // Restores 1001 to its seeded 5812 even when an assertion failed, because the
                // server's quotes are shared by every test.
                Trade(1001, m_dirSeeded[1001]);
            }
        }

        /// <summary>
        /// Price cells against yesterday's settlement: above red, below lime, equal silver, no
        /// price Gainsboro, drawn so on the very first paint of a fresh row.
        /// </summary>
        [Theory]
        [InlineData("sell", "5790", 255, 50, 50)]
        [InlineData("buy", "5770", 0, 255, 0)]
        [InlineData("high", "5780", 192, 192, 192)]
        [InlineData("open", "--", 220, 220, 220)]
        public void QuoteBoard_PriceCell_IsColouredAgainstYesterdaysSettlement(string szColumn, string szPrice, int r, int g, int b)
        {
            // Only makes sure the application is up; the board under test is a new, undocked
            // QuoteListForm.
            Harness.MainWindow();
            Color cExpected = Color.FromArgb(r, g, b);
            QuoteListForm oBoard = Harness.Ui(delegate
            {
                QuoteListForm form = new QuoteListForm();
                // A manual position and a fixed 1000x300 size keep the tested column on screen. A
                // cell that is not displayed gets an empty rectangle, and the Clone below cannot
                // use one.
                form.StartPosition = FormStartPosition.Manual;
                form.Size = new Size(1000, 300);
                form.Show();
                return form;
            });
            try
            {
                DataGridView view = Grid(oBoard);
                Bitmap bmp = Harness.Ui(delegate
                {
                    // Row 0 of the fresh grid: the settlement is set first so the price written
                    // next is compared against 5780.
                    view[MyKeys.Contract_quote_yesterdayreckon, 0].Value = "5780";
                    // For example "5790" is above 5780 (red), "5770" below (lime), "5780" equal
                    // (silver), and "--" means no price (Gainsboro).
                    view[szColumn, 0].Value = szPrice;
                    Rectangle rect = view.GetCellDisplayRectangle(view.Columns[szColumn].Index, 0, false);
                    Bitmap full = new Bitmap(view.Width, view.Height);
                    // The whole grid is drawn, and only this cell's rectangle is cut out, so
                    // HasPixel searches just the price cell.
                    view.DrawToBitmap(full, new Rectangle(0, 0, view.Width, view.Height));
                    return full.Clone(rect, full.PixelFormat);
                });
                // Checks the style colour and, on the next line, that the drawn pixels really use
                // it.
                Assert.Equal(cExpected.ToArgb(), Harness.Ui(() => view[szColumn, 0].Style.ForeColor.ToArgb()));
                Assert.True(HasPixel(bmp, cExpected), "the price was not drawn in its colour");
            }
            finally
            {
                // This extra board is closed so it does not stay open for later tests.
                Harness.Ui(() => oBoard.Close());
            }
        }

        [Fact]
        public void QuoteBoard_WhenIdle_DoesNotPaintWithoutEnd()
        {
            MainForm oMain = Harness.MainWindow();
            QuoteListForm oBoard = Board(oMain);
            DataGridView view = Grid(oBoard);
            int iPaints = 0;
            PaintEventHandler count = delegate { iPaints++; };
            // One invalidate forces a paint, and the following second lets that paint and any
            // follow-ups finish before counting starts.
            Harness.Ui(delegate { oBoard.Activate(); view.Invalidate(); });
            System.Threading.Thread.Sleep(1000);
            // The counter is attached only after the settle period, so the forced paint is not
            // counted.
            Harness.Ui(() => view.Paint += count);
            System.Threading.Thread.Sleep(1000);
            Harness.Ui(() => view.Paint -= count);
            // A board that repaints itself from its own painting would exceed 10 paints a second;
            // an idle one stays below.
            Assert.True(iPaints < 10, "the board painted " + iPaints + " times in a second");
        }
        #endregion

        #region J08 刷新
        [Fact]
        public void QuoteBoard_Refresh_RebuildsEveryRowAndWithholdsTheMenuUntilThen()
        {
            MainForm oMain = Harness.MainWindow();
            QuoteListForm oBoard = Board(oMain);
            DataGridView view = Grid(oBoard);
            // The board's private context menu, compared by reference with what the grid offers.
            ContextMenuStrip menu = Field<ContextMenuStrip>(oBoard, "menu_view");
            Harness.Ui(() => oBoard.Activate());

            // A right click on a contract row offers the menu.
            Assert.Same(menu, RightClick(view, 1001, MyKeys.Contract_quote_lastprice));
            // Id -1 is a click on the column header, where no menu is offered.
            Assert.Null(RightClick(view, -1, MyKeys.Contract_quote_lastprice));

            // The second right-click comes before the reply can be handled on this thread.
            ContextMenuStrip oMenuWhileWaiting = Harness.Ui(delegate
            {
                // The refresh click and the second right click run in one UI-thread delegate, so
                // the server reply cannot be handled in between and the menu must still be
                // withheld.
                Invoke(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(menu.Items["menuitem_refresh"]));
                return RightClick(view, 1002, MyKeys.Contract_quote_lastprice);
            });
            Assert.Null(oMenuWhileWaiting);
            // m_bIsAcceptQuote turning true marks the end of the rebuild started by the refresh.
            Assert.True(Harness.WaitUntil(() => Field<bool>(oBoard, "m_bIsAcceptQuote")), "no rebuild after 刷新");
            // Four rows, one for each seeded contract 1001–1004.
            Assert.Equal(4, Harness.Ui(() => view.Rows.Count));
            Assert.Equal("68380", Cell(view, 1002, MyKeys.Contract_quote_yesterdayreckon));
            Assert.Equal("68420", Cell(view, 1002, MyKeys.Contract_quote_open));
            Assert.NotEqual(GlobalInfo.g_szPriceBlankFlag, Cell(view, 1003, MyKeys.Contract_quote_lastprice));
            // Once the rebuild is done, right clicks offer the menu again.
            Assert.Same(menu, RightClick(view, 1002, MyKeys.Contract_quote_lastprice));
        }
        #endregion

        #region J09 图表
        [Fact]
        public void QuoteCard_FollowsTheClickedRow_ItsTrades_AndTheWheel()
        {
            MainForm oMain = Harness.MainWindow();
            QuoteListForm oBoard = Board(oMain);
            ChartContractForm oCard = Harness.Contents(oMain).OfType<ChartContractForm>().First();
            DataGridView view = Grid(oBoard);
            // Contract ids in list order; the wheel steps below follow this same order.
            long[] ids = Harness.Ui(() => GlobalInfo.g_oContractList.CopyLock().Cast<ContractInfo>().Select(c => c.m_lId).ToArray());
            long lShown = Harness.Ui(() => Field<ContractInfo>(oCard, "m_oContractInfo").m_lId);
            long lAnnounced = Field<long>(oBoard, "m_lSelContract");
            // Picks a contract that neither the card nor the board's selection already holds, so a
            // change to it can only come from the click.
            long lPick = ids.First(id => id != lShown && id != lAnnounced);

            Harness.Ui(delegate
            {
                DataGridViewRow row = Row(view, lPick);
                int iCol = view.Columns[MyKeys.Contract_symbolname].Index;
                // Left mouse down on the symbol cell of the picked row, as the window system would
                // raise it.
                Invoke(view, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(iCol, row.Index, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            });
            Assert.True(Harness.WaitUntil(() => Field<ContractInfo>(oCard, "m_oContractInfo").m_lId == lPick), "the card did not follow the clicked row");
            // The card must also have loaded ticks for the new contract before a trade is pushed.
            Assert.True(Harness.WaitUntil(() => Field<ContractInfo>(oCard, "m_oContractInfo").TickPriceList.Count > 0), "no ticks for the new contract");

            // 1003 trades near 127.15, so it moves by 0.35; the other contracts move by 30.
            decimal dbPrice = m_dirSeeded[lPick] + (lPick == 1003 ? 0.35M : 30M);
            try
            {
                Trade(lPick, dbPrice);
                Assert.True(Harness.WaitUntil(delegate
                {
                    ContractInfo info = Field<ContractInfo>(oCard, "m_oContractInfo");
                    // The newest tick must carry the traded price, not only the quote.
                    TickQuote last = (TickQuote)info.TickPriceList.CopyLock().Cast<object>().Last();
                    return info.QuoteInfo != null && info.QuoteInfo.n == dbPrice && last.m_dbNew == dbPrice;
                }), "the trade did not reach the card and its ticks");
            }
            finally
            {
                // Restores the picked contract's seeded price whatever happened above.
                Trade(lPick, m_dirSeeded[lPick]);
            }

            // The wheel steps to the next contract of the list, after the last back to the first.
            int iIndex = Array.IndexOf(ids, lPick);
            // Delta -120 is one wheel notch forward. With 4 ids and the pick at index 2, the steps
            // go to indices 3, 0, 1 and 2, so the loop ends back on the picked contract after
            // wrapping once.
            for (int i = 1; i <= ids.Length; i++)
            {
                Harness.Ui(() => Invoke(oCard, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120)));
                long lNext = ids[(iIndex + i) % ids.Length];
                Assert.True(Harness.WaitUntil(() => Field<ContractInfo>(oCard, "m_oContractInfo").m_lId == lNext), "the wheel did not step to " + lNext);
            }
        }

        /// <summary>
        /// 涨跌 and 幅度 are coloured by their sign: a last price above yesterday's settlement
        /// draws both values in the up colour.
        /// </summary>
        [Fact]
        public void QuoteCard_ChangeAndChangePercent_AreColouredByTheirSign()
        {
            MainForm oMain = Harness.MainWindow();
            ChartContractCard card = Harness.Find<ChartContractCard>(Harness.Contents(oMain).OfType<ChartContractForm>().First(), "ccc_contractinfo");
            Bitmap[] values = Harness.Ui(delegate
            {
                ContractInfo info = Field<ContractInfo>(card, "m_oContractInfo");
                // Precondition: the colour check only means something if the shown contract is
                // above its settlement.
                Assert.True(info.QuoteInfo.n > info.m_dbYesReckonPrice, "the shown contract is not up");
                Bitmap bmp = new Bitmap(180, 600);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(20, 20, 20));
                    // Draws the card into a dark bitmap of 180x600, so colours can be searched
                    // pixel by pixel.
                    Field<HSDrawChartContact>(card, "m_oDrawChartContact").DrawQH(g, new Rectangle(0, 0, bmp.Width, bmp.Height), new Point(-1, -1));
                }
                // below the title (1.5 rows) and both sides of the book, the second and third rows
                int iRow = card.ColorTable.RowHeight;
                // Example: with row height 20 and 5 price levels, the title takes 30 and the two
                // sides of the book 200, so the values start at 230.
                int iTop = (int)(iRow * 1.5) + 2 * info.m_iPriceFileNumber * iRow;
                // Crops rows 1 and 2 below iTop, each one row high, taking the middle strip from
                // width/6 for width/3 (x 30 to 90 for a width of 180).
                return new[] { 1, 2 }.Select(r => bmp.Clone(new Rectangle(bmp.Width / 6, iTop + r * iRow, bmp.Width / 3, iRow), bmp.PixelFormat)).ToArray();
            });
            // Each cropped value must contain the up colour and none of the down colour.
            Assert.All(values, bmp => Assert.True(HasPixel(bmp, card.ColorTable.UpColor) && !HasPixel(bmp, card.ColorTable.DownColor)));
        }
        #endregion

        #region J30 停靠视图
        [Fact]
        public void DockViews_AToolbarReclickActivates_AndAClosableViewCloses()
        {
            MainForm oMain = Harness.MainWindow();
            // Baseline view count: reopening the online view must add exactly one view, and
            // closing it must return to this count.
            int iCount = Harness.Contents(oMain).Length;
            QuoteListForm oBoard = Board(oMain);
            // A press on the toolbar starts the window drag, whose user32 call Mono lacks.
            Harness.Ui(() => Invoke(Harness.Find<ToolStrip>(oMain, "ts_monitor"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 900, 10, 0)));

            Tool(oMain, "tsb_online");
            Assert.True(Harness.WaitUntil(() => Harness.Contents(oMain).OfType<OnLineAccountForm>().Any()), "在线监控 did not open");
            OnLineAccountForm oOnline = Harness.Contents(oMain).OfType<OnLineAccountForm>().First();
            // The dock panel's close button for this view is the one whose Tag is the view's
            // grandparent; it is looked up once and checked as the selection moves.
            Button btnClose = Harness.Ui(() => Harness.Find<DockForm.DockPanel>(oMain, "dockPanel_main").Controls.OfType<Button>().First(b => ReferenceEquals(b.Tag, oOnline.Parent.Parent)));
            Assert.True(Harness.Ui(() => btnClose.Visible), "a closable view shows no close button");

            Tool(oMain, "tsb_quote_card");
            Assert.True(Harness.WaitUntil(() => Selected(oBoard)), "报价牌 was not brought forward");
            // With the board selected the close button is hidden, because the board is not
            // closable.
            Assert.False(Harness.Ui(() => btnClose.Visible));
            Tool(oMain, "tsb_online");
            Assert.True(Harness.WaitUntil(() => Selected(oOnline)));
            // Reclicking the online button selects the open view instead of adding a second one.
            Assert.Equal(iCount + 1, Harness.Contents(oMain).Length);
            Assert.Single(Harness.Contents(oMain).OfType<QuoteListForm>());

            Harness.Ui(() => btnClose.PerformClick());
            // Closing must remove the view and dispose it, and the main window must stay up.
            Assert.True(Harness.WaitUntil(() => Harness.Contents(oMain).Length == iCount && oOnline.IsDisposed), "the view did not close");
            Assert.True(Harness.Ui(() => oMain.Visible));
            // The board is selected again, because the other tests expect it in front.
            Harness.Ui(() => oBoard.Activate());
        }
        #endregion

        #region J31 列选择
        /// <summary>
        /// The corner of the grid (the top-left cell, or where the layout icon sits when the row
        /// headers are hidden) lists the columns; unchecking one hides it.
        /// </summary>
        [Theory]
        [InlineData("tsb_quote_card", "QuoteListForm", "cv")]
        [InlineData("tsb_online", "OnLineAccountForm", null)]
        public void ColumnSelector_TheCornerListsTheColumns_AndHidesAnUncheckedOne(string szTool, string szForm, string szColumn)
        {
            MainForm oMain = Harness.MainWindow();
            int iCount = Harness.Contents(oMain).Length;
            Tool(oMain, szTool);
            // Waits until the view with that form name exists and is the selected tab.
            Assert.True(Harness.WaitUntil(() => Harness.Contents(oMain).Any(c => c.Name == szForm && Selected(c))));
            DockForm.DockContent oForm = Harness.Contents(oMain).First(c => c.Name == szForm);
            DataGridView view = Grid(oForm);
            try
            {
                // A left click at (5,5) hits the grid's corner, where the column selector listens.
                Harness.Ui(() => Invoke(view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                object oSelector = Harness.Ui(() => MouseClickTarget(view));
                CheckedListBox list = Field<CheckedListBox>(oSelector, "m_oCheckedList");
                ToolStripDropDown popup = Field<ToolStripDropDown>(oSelector, "m_oPopup");
                Assert.True(Harness.WaitUntil(() => popup.Visible), "no column list");
                // Columns the form tags 0 (ids, flags) are not offered.
                DataGridViewColumn[] offered = Harness.Ui(() => view.Columns.Cast<DataGridViewColumn>().Where(c => !Equals(c.Tag, 0)).ToArray());
                Assert.Equal(offered.Length, Harness.Ui(() => list.Items.Count));

                // With no column given, the last visible offered column is used.
                DataGridViewColumn column = szColumn != null ? offered.First(c => c.Name == szColumn) : offered.Last(c => Harness.Ui(() => c.Visible));
                // The list's item index is taken from the offered columns, so the list must hold
                // them in the same order.
                int iItem = Array.IndexOf(offered, column);
                Assert.True(Harness.Ui(() => list.GetItemChecked(iItem)));
                Harness.Ui(() => list.SetItemChecked(iItem, false));
                Assert.False(Harness.Ui(() => column.Visible));
                Harness.Ui(() => list.SetItemChecked(iItem, true));
                Assert.True(Harness.Ui(() => column.Visible));
                Harness.Ui(() => popup.Close());
            }
            finally
            {
                // Closes the view only when this test added one; the board already existed, so it
                // is left open.
                if (Harness.Contents(oMain).Length > iCount)
                    Harness.Ui(() => oForm.Close());
                // The board is selected again for the tests that follow.
                Harness.Ui(() => Board(oMain).Activate());
            }
        }
        #endregion

        #region 辅助
        private static QuoteListForm Board(MainForm oMain)
        {
            // The first QuoteListForm among the main window's docked contents; it throws if there
            // is none.
            return Harness.Contents(oMain).OfType<QuoteListForm>().First();
        }

        private static DataGridView Grid(Control oForm)
        {
            // Every form tested here keeps its grid under the control name view_main.
            return Harness.Find<DataGridView>(oForm, "view_main");
        }

        /// <summary>
        /// A click on a main-window toolbar button: the tool strip's ItemClicked, which Mono
        /// does not raise for PerformClick.
        /// </summary>
        private static void Tool(MainForm oMain, string szName)
        {
            // Raises the tool strip's OnItemClicked with the named item, which is what the form's
            // toolbar handler listens to.
            Harness.Ui(() => Invoke(Harness.Find<ToolStrip>(oMain, "ts_monitor"), "OnItemClicked", new ToolStripItemClickedEventArgs(Harness.ToolItem(oMain, szName))));
        }

        private static void Trade(long lId, decimal dbPrice)
        {
            // Sends {"id":1001,"n":5830,"cv":1} for Trade(1001, 5830); the doubled braces are
            // literal braces in string.Format.
            Harness.Admin(Harness.SharedServerPort, "quote", string.Format("{{\"id\":{0},\"n\":{1},\"cv\":1}}", lId, dbPrice));
        }

        /// <summary>
        /// The board row of a contract (call on the UI thread).
        /// </summary>
        private static DataGridViewRow Row(DataGridView view, long lId)
        {
            // Ids are compared as strings, so the cell's value type does not matter; First throws
            // when no row has that id.
            return view.Rows.Cast<DataGridViewRow>().First(r => r.Cells[MyKeys.Contract_id].Value.ToString() == lId.ToString());
        }

        private static string Cell(DataGridView view, long lId, string szColumn)
        {
            // Convert.ToString turns a null cell value into an empty string instead of throwing.
            return Harness.Ui(() => Convert.ToString(Row(view, lId).Cells[szColumn].Value));
        }

        /// <summary>
        /// A right button press on a contract's cell, or on the column header for id -1; returns
        /// the menu the grid then offers (call from any thread).
        /// </summary>
        private static ContextMenuStrip RightClick(DataGridView view, long lId, string szColumn)
        {
            return Harness.Ui(delegate
            {
                int iCol = view.Columns[szColumn].Index;
                // Row index -1 gives the column header cell's rectangle.
                Rectangle rect = lId < 0 ? view.GetCellDisplayRectangle(iCol, -1, false) : view.GetCellDisplayRectangle(iCol, Row(view, lId).Index, false);
                // Clicks the centre of the cell so the hit test lands inside it.
                Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
                Invoke(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
                // The result is whatever ContextMenuStrip the grid holds after its mouse-down
                // handler ran: the menu, or null when it is withheld.
                return view.ContextMenuStrip;
            });
        }

        private static bool Selected(DockForm.DockContent oContent)
        {
            // A docked view sits in a tab page whose parent is a TabControl; the view is selected
            // when its tab page is that control's SelectedTab.
            return Harness.Ui(() => oContent.Parent != null && ((TabControl)oContent.Parent.Parent).SelectedTab == oContent.Parent);
        }

        private static bool HasPixel(Bitmap bmp, Color color)
        {
            // A linear search over all pixels; it returns at the first pixel whose ARGB matches.
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        private static T Field<T>(object o, string szName)
        {
            // Reads a private instance field on the UI thread; the result is cast to T, so a wrong
            // type throws.
            return Harness.Ui(() => (T)o.GetType().GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o));
        }

        /// <summary>
        /// Raises a control's protected On… method, as the window system does for input.
        /// </summary>
        private static void Invoke(Control oControl, string szMethod, EventArgs e)
        {
            // The method is looked up by name and by the exact runtime type of e, so the argument
            // must be the type that On… method declares.
            MethodInfo method = oControl.GetType().GetMethod(szMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null);
            method.Invoke(oControl, new object[] { e });
        }

        /// <summary>
        /// The object whose handler listens to the grid's MouseClick: the column selector the
        /// form made and did not keep.
        /// </summary>
        private static object MouseClickTarget(DataGridView view)
        {
            // Component.Events holds the delegates of the control's events, keyed by static
            // objects.
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view, null);
            // The key field is matched by either of two names, so the lookup works under whichever
            // runtime's Control field name is present.
            FieldInfo key = typeof(Control).GetFields(BindingFlags.Static | BindingFlags.NonPublic).First(f => f.Name == "MouseClickEvent" || f.Name == "EventMouseClick");
            // Returns the first handler target whose type is named HSDataGridViewColumnSelector,
            // which is how the selector the form did not keep is reached.
            return events[key.GetValue(null)].GetInvocationList().Select(d => d.Target).First(t => t != null && t.GetType().Name == "HSDataGridViewColumnSelector");
        }
        #endregion
    }
}

/*
 * Drives the member-risk client's customer views (online sessions, customer funds and risk, one
 * customer's holdings, and the force-close dialog) through its real forms and checks what they
 * show against the shared test server. Each test opens a view from the main window's tool bar,
 * presses its buttons or raises its protected grid events by reflection, and waits for the
 * server's reply before asserting. Every touch of a control goes through Harness.Ui; clicks that
 * end in a modal message box go through Harness.UiPost and are then answered with
 * Harness.AnswerMessageBox. The helpers at the end find cells and rows by column name, move the
 * market price, and build replies and funds rows fed straight into a form's MsgResponse. Tests
 * that change server state through Harness.Admin put it back in finally, because the server port
 * is shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.tool;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J10-J13: online accounts, customer funds and risk, one customer's holdings, forced close,
    /// opened from the main window and answered by the shared stand-in; then the rules they rest
    /// on (risk colours, floating P/L, row numbers across pages, the risk box, the force-close
    /// checks and messages).
    /// </summary>
    public class CustomerJobTests
    {
        #region J10 在线监控
        /// <summary>
        /// Starts and stops monitoring with the same b_monitor button, checks paging over every
        /// session, then a filtered, polled view that must drop a session once the server ends it.
        /// </summary>
        [Fact]
        public void OnlineMonitor_PagesAndFiltersTheSessions_AndFollowsThemWhileMonitoring()
        {
            MainForm oMain = Harness.MainWindow();
            OnLineAccountForm oForm = OpenView<OnLineAccountForm>(oMain, "tsb_online");
            try
            {
                DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "view_main"));
                HSViewTool pager = Harness.Ui(() => Harness.Find<HSViewTool>(oForm, "ntViewTool"));

                // every session, 100 to a page
                Click(oForm, "b_monitor");
                // Pages hold 100 rows, so a full first page plus a total above 100 means the
                // session count really spans pages.
                Assert.True(Harness.WaitUntil(() => pager.CurPage == 1 && pager.RecordTotalCount > 100 && view.RowCount == 100), "no first page");
                int iTotal = Harness.Ui(() => pager.RecordTotalCount);
                // Two pages means the total is between 101 and 200, so the second page must hold
                // exactly the remainder checked below.
                Assert.Equal(2, Harness.Ui(() => pager.MaxPage));
                Harness.Ui(() => PagerButton(pager, "下一页").PerformClick());
                Assert.True(Harness.WaitUntil(() => pager.CurPage == 2 && view.RowCount == iTotal - 100), "no second page");
                // The pager's first label reads current page, page count and total; with 150
                // sessions it would read 第 2 / 2 页, 共 150 条.
                Assert.Equal(string.Format("第 2 / 2 页, 共 {0} 条", iTotal), Harness.Ui(() => pager.Controls.OfType<Label>().First().Text));
                // This second press stops the monitoring started above before the filters are
                // changed.
                Click(oForm, "b_monitor");

                // 交易会员 from the WEB management client, polled every second
                Harness.Ui(delegate
                {
                    // Account type 3 and source type 1 are the values the assertion below shows as
                    // 交易会员 and WEB管理端.
                    Harness.Find<ComboBox>(oForm, "cb_loginaccounttype").SelectedValue = 3;
                    Harness.Find<ComboBox>(oForm, "cb_loginsourcetype").SelectedValue = 1;
                    // A one-second interval keeps the wait after the kick short.
                    Harness.Find<NumericUpDown>(oForm, "nud_interval").Value = 1;
                    Harness.Find<Button>(oForm, "b_monitor").PerformClick();
                });
                Assert.True(Harness.WaitUntil(() => view.RowCount == 1), "the filter did not give one session");
                Assert.Equal(new[] { "T8001", "交易会员", "WEB管理端" },
                    Harness.Ui(() => new[] { Cell(view, 0, "an"), Cell(view, 0, "antype"), Cell(view, 0, "setype") }));
                // The account box stays locked while monitoring runs.
                Assert.False(Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_account").Enabled));

                // Ends T8001's session on the server, so the next poll must return nothing.
                Harness.Admin(Harness.SharedServerPort, "kick", "{\"an\":\"T8001\"}");
                Assert.True(Harness.WaitUntil(() => view.RowCount == 0 && pager.RecordTotalCount == 0), "monitoring did not follow the ended session");
                Click(oForm, "b_monitor");
                // Stopping the monitor unlocks the account box again.
                Assert.True(Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_account").Enabled));
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }
        #endregion

        #region J11 客户资金监控
        /// <summary>
        /// Checks that the funds query honours member, account, risk and sort filters, pages
        /// unfiltered results, and that monitoring refreshes floating P/L as the price moves.
        /// </summary>
        [Fact]
        public void FundsMonitor_FiltersSortsAndPages_AndRefreshesWithTheMarket()
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            try
            {
                DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_funds"));
                HSViewTool pager = Harness.Ui(() => Harness.Find<HSViewTool>(oForm, "ntViewTool"));

                // risk coverage < 150 %, accounts with "C000", current assets high to low
                Harness.Ui(delegate
                {
                    Harness.Find<TextBox>(oForm, "tb_membernumber").Text = "8001";
                    Harness.Find<TextBox>(oForm, "tb_account").Text = "C000";
                    // Condition 3 with 150 in the risk box is the below-150 % filter; sort field 2
                    // and direction 2 give current assets high to low, as the assertions below
                    // check.
                    Harness.Find<ComboBox>(oForm, "cb_risk_condition").SelectedValue = 3;
                    Harness.Find<TextBox>(oForm, "tb_risk").Text = "150";
                    Harness.Find<ComboBox>(oForm, "cb_sfield").SelectedValue = 2;
                    Harness.Find<ComboBox>(oForm, "cb_sdirection").SelectedValue = 2;
                });
                Search(oForm, view);
                Assert.True(Harness.Ui(() => view.RowCount) >= 2);
                List<string[]> rows = Harness.Ui(() => Enumerable.Range(0, view.RowCount)
                    .Select(i => new[] { Cell(view, i, "an"), Cell(view, i, "risk"), Cell(view, i, "balance") }).ToList());
                Assert.All(rows, r => Assert.Contains("C000", r[0]));
                // Percent strips the % sign and spaces before parsing, so a cell like "85.5 %"
                // compares as 85.5.
                Assert.All(rows, r => Assert.True(Percent(r[1]) < 150m, r[0] + " " + r[1]));
                // Balances are shown formatted with group separators, so they are parsed with
                // NumberStyles.Number in the current culture.
                List<decimal> balances = rows.Select(r => decimal.Parse(r[2], NumberStyles.Number, CultureInfo.CurrentCulture)).ToList();
                Assert.Equal(balances.OrderByDescending(b => b), balances);

                // no filter: two pages
                Harness.Ui(delegate
                {
                    Harness.Find<TextBox>(oForm, "tb_membernumber").Text = "";
                    Harness.Find<TextBox>(oForm, "tb_account").Text = "";
                    Harness.Find<TextBox>(oForm, "tb_risk").Text = "";
                });
                Search(oForm, view);
                int iTotal = Harness.Ui(() => pager.RecordTotalCount);
                Assert.True(iTotal > 100 && Harness.Ui(() => view.RowCount) == 100);
                Harness.Ui(() => PagerButton(pager, "下一页").PerformClick());
                Assert.True(Harness.WaitUntil(() => pager.CurPage == 2 && view.RowCount == iTotal - 100), "no second page");

                // monitoring C0004 (60 silver long at 5900) every second while silver trades
                MoveMarket(1001, 5950m);
                Harness.Ui(delegate
                {
                    Harness.Find<TextBox>(oForm, "tb_account").Text = "C0004";
                    Harness.Find<NumericUpDown>(oForm, "nud_interval").Value = 1;
                    Harness.Find<Button>(oForm, "b_funds_monitor").PerformClick();
                });
                // C0004 holds 60 long at 5900 with unit 1: (5950 − 5900) × 60 = 3000, shown with
                // two decimals.
                Assert.True(Harness.WaitUntil(() => view.RowCount == 1 && Cell(view, 0, "fpl") == 3000m.ToString("n2")), "no C0004 row");
                // Search is disabled while funds monitoring runs.
                Assert.False(Harness.Ui(() => Harness.Find<Button>(oForm, "b_funds_search").Enabled));
                MoveMarket(1001, 5880m);
                // At 5880 the same holding gives (5880 − 5900) × 60 = −1200, so only a fresh poll
                // can make this pass.
                Assert.True(Harness.WaitUntil(() => Cell(view, 0, "fpl") == (-1200m).ToString("n2")), "monitoring did not follow the market");
                Harness.Ui(() => Harness.Find<Button>(oForm, "b_funds_monitor").PerformClick());
                Assert.True(Harness.Ui(() => Harness.Find<Button>(oForm, "b_funds_search").Enabled));
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }

        /// <summary>
        /// Feeds one funds row directly, then reads the colour the grid's painting and the dialog's
        /// risk panel give it. From the cases: above step 1 is Lime, at step 1 down to just above
        /// step 2 is Yellow, at or below step 2 is Red.
        /// </summary>
        [Theory]
        [InlineData("0.9", "0.8", "0.5", "Lime")]
        [InlineData("0.8", "0.8", "0.5", "Yellow")]
        [InlineData("0.6", "0.8", "0.5", "Yellow")]
        [InlineData("0.5", "0.8", "0.5", "Red")]
        [InlineData("0.2", "0.8", "0.5", "Red")]
        [InlineData("15.0", "1.5", "1.0", "Lime")]
        public void RiskCoverage_IsColouredByTheCustomersTwoSteps_InTheGridAndTheForceCloseDialog(string szRisk, string szStep1, string szStep2, string szColour)
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            CustomerFourceCLose_Form oDialog = null;
            try
            {
                // One row for R0001 whose only non-zero values are the risk and its two steps.
                DataTable data = FundsRow("R0001", szRisk, szStep1, szStep2);
                DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_funds"));
                // The reply is delivered straight to MsgResponse, so no server round trip is
                // involved.
                Harness.Ui(() => oForm.MsgResponse(Reply(11032, enHSMessageType.Response, data)));
                Color cell = Harness.Ui(delegate
                {
                    // The cell is painted into a throwaway bitmap; what is checked is the style
                    // object the handler is given, which it must colour.
                    int iColumn = view.Columns["risk"].Index;
                    DataGridViewCellStyle style = new DataGridViewCellStyle();
                    using (Bitmap bmp = new Bitmap(100, 30))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Protected(view, "OnCellPainting", new DataGridViewCellPaintingEventArgs(view, g, new Rectangle(0, 0, 100, 30), new Rectangle(0, 0, 100, 30),
                            0, iColumn, DataGridViewElementStates.None, view[iColumn, 0].Value, view[iColumn, 0].Value, "", style, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All));
                    }
                    return style.BackColor;
                });
                // Color.Name gives a name like Lime only for colours built from a known colour, so
                // this also requires the form to use named colours.
                Assert.Equal(szColour, cell.Name);

                // The dialog is built directly for R0001 and given the same reply, so both places
                // must apply the same steps.
                oDialog = Harness.Ui(delegate { CustomerFourceCLose_Form f = new CustomerFourceCLose_Form("R0001"); f.Show(); return f; });
                CustomerFourceCLose_Form oShown = oDialog;
                Harness.Ui(() => oShown.MsgResponse(Reply(11032, enHSMessageType.Response, data)));
                Assert.Equal(szColour, Harness.Ui(() => Harness.Find<Panel>(oShown, "p_risk").BackColor.Name));
            }
            finally
            {
                Harness.Ui(delegate { if (oDialog != null) oDialog.Close(); oForm.Close(); });
            }
        }

        /// <summary>
        /// Row header numbers are (page − 1) × 100 + row + 1, with page 0 numbered like page 1:
        /// page 2 row 7 gives 108, page 0 row 4 gives 5.
        /// </summary>
        [Theory]
        [InlineData("OnLineAccountForm", "tsb_online", "view_main", 2, 0, "101")]
        [InlineData("OnLineAccountForm", "tsb_online", "view_main", 0, 4, "5")]
        [InlineData("CustomerFundsForm", "tsb_customer_funds", "dgv_funds", 2, 7, "108")]
        [InlineData("CustomerFundsForm", "tsb_customer_funds", "dgv_funds", 1, 99, "100")]
        public void RowNumbers_CountOnAcrossPages(string szForm, string szTool, string szGrid, int iCurPage, int iRowIndex, string szNumber)
        {
            MainForm oMain = Harness.MainWindow();
            Harness.ClickTool(oMain, szTool);
            Form oForm = null;
            Assert.True(Harness.WaitUntil(delegate
            {
                // Matched by type name because the theory passes the form as a string; a created
                // handle means the view is loaded.
                oForm = Harness.Contents(oMain).FirstOrDefault(c => c.GetType().Name == szForm && c.IsHandleCreated);
                return oForm != null;
            }), "the view did not open");
            try
            {
                bool bSame = Harness.Ui(delegate
                {
                    DataGridView view = Harness.Find<DataGridView>(oForm, szGrid);
                    // The page is set straight on the pager so no query is needed to reach it.
                    Harness.Find<HSViewTool>(oForm, "ntViewTool").CurPage = iCurPage;
                    Rectangle rect = new Rectangle(0, 0, 120, 30);
                    using (Bitmap drawn = new Bitmap(rect.Width, rect.Height))
                    using (Bitmap expected = new Bitmap(rect.Width, rect.Height))
                    {
                        using (Graphics g = Graphics.FromImage(drawn))
                        {
                            // the style Mono hands the event: empty
                            Protected(view, "OnRowPostPaint", new DataGridViewRowPostPaintEventArgs(view, g, rect, rect, iRowIndex,
                                DataGridViewElementStates.None, "", new DataGridViewCellStyle(), false, false));
                        }
                        // The expected number is drawn at (10, 5) in the rows' font with the row
                        // headers' fore colour; the handler must draw exactly that.
                        using (Graphics g = Graphics.FromImage(expected))
                        using (SolidBrush brush = new SolidBrush(view.RowHeadersDefaultCellStyle.ForeColor))
                        {
                            g.DrawString(szNumber, view.RowsDefaultCellStyle.Font, brush, 10, 5);
                        }
                        // The second check makes sure the expected image is not blank, so an empty
                        // drawing cannot pass by matching nothing.
                        return SamePixels(drawn, expected) && !SamePixels(expected, new Bitmap(rect.Width, rect.Height));
                    }
                });
                Assert.True(bSame, "row " + iRowIndex + " of page " + iCurPage + " is not numbered " + szNumber);
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }

        /// <summary>
        /// Types the text one key at a time through the box's own key handler. From the cases:
        /// non-digits are dropped, a second dot is refused, only two decimals are kept, and a
        /// leading dot gets a 0 before it.
        /// </summary>
        [Theory]
        [InlineData("12.3.45", "12.34")]
        [InlineData(".5", "0.5")]
        [InlineData("8a5%", "85")]
        [InlineData("7.125", "7.12")]
        public void RiskBox_TakesAPercentWithOneDotAndTwoDecimals(string szTyped, string szShown)
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            try
            {
                string szText = Harness.Ui(delegate
                {
                    TextBox box = Harness.Find<TextBox>(oForm, "tb_risk");
                    // Starting empty makes each case depend only on its own keys.
                    box.Text = "";
                    foreach (char c in szTyped)
                    {
                        KeyPressEventArgs e = new KeyPressEventArgs(c);
                        Protected(box, "OnKeyPress", e);
                        // A key the handler leaves unhandled is appended as the TextBox would,
                        // respecting MaxLength; a handled key is dropped.
                        if (!e.Handled && box.TextLength < box.MaxLength)
                            box.Text += c;
                    }
                    return box.Text;
                });
                Assert.Equal(szShown, szText);
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }
        #endregion

        #region J12 客户持货
        /// <summary>
        /// Picks C0007 on the funds pane, queries its holdings at copper 68500 and checks P/L, last
        /// price and side per holding, then that an empty account only warns.
        /// </summary>
        [Fact]
        public void Holdings_OfThePickedCustomer_ShowTheFloatingPLAtTheLastPrice()
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            try
            {
                // Copper is contract 1002; the price must be in the client's quote list before the
                // holdings query so P/L uses it.
                MoveMarket(1002, 68500m);
                DataGridView holdings = PickAndQuery(oForm, "C0007");
                Assert.Equal("当前查询账号：C0007", Harness.Ui(() => Harness.Find<Label>(oForm, "l_sh_account").Text));
                Assert.Equal(3, Harness.Ui(() => holdings.RowCount));
                // short 4 at 68300, short 8 at 68800, long 2 at 68100; copper's unit is 1
                Assert.Equal(new[] { -800m, 2400m, 800m }.Select(d => d.ToString("n2")).ToArray(), Harness.Ui(() => new[] { "H100071", "H100072", "H100073" }
                    .Select(hdno => Cell(holdings, Row(holdings, "hdno", hdno), "ftpl")).ToArray()));
                // Every holding is copper, so the first row's last price stands for all.
                Assert.Equal("68500", Harness.Ui(() => Cell(holdings, 0, "ceprice")));
                Assert.Equal(new[] { "卖出", "卖出", "买入" }, Harness.Ui(() => new[] { "H100071", "H100072", "H100073" }
                    .Select(hdno => Cell(holdings, Row(holdings, "hdno", hdno), "viewbsbsflag")).ToArray()));

                // the harmless mistake: no account
                Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_holdorder_account").Text = "");
                // Posted without waiting, because the click ends in a message box that
                // AnswerMessageBox answers and returns the text of.
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_holdorder_search").PerformClick());
                Assert.Equal("请输入交易账号!", Harness.AnswerMessageBox());
                // The warning must leave the earlier holdings in place.
                Assert.Equal(3, Harness.Ui(() => holdings.RowCount));
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }

        /// <summary>
        /// P/L is (last − hold) × qty × unit, negated for a short; positive is Red, negative Green,
        /// zero Black. H100071 short 4 at 68300 with last 68000: (68000 − 68300) × 4 = −1200,
        /// negated to 1200, Red.
        /// </summary>
        [Theory]
        [InlineData(68500, "H100071", -800, "Green")]
        [InlineData(68300, "H100071", 0, "Black")]
        [InlineData(68000, "H100071", 1200, "Red")]
        [InlineData(68000, "H100073", -200, "Green")]
        public void FloatingPL_IsLastMinusHoldTimesQtyAndUnit_SignedBySide_AndColouredBySign(int iLast, string szHdno, int iPL, string szColour)
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            try
            {
                MoveMarket(1002, iLast);
                DataGridView holdings = PickAndQuery(oForm, "C0007");
                // Rows are looked up by holding number, so the test does not depend on grid order.
                int iRow = Harness.Ui(() => Row(holdings, "hdno", szHdno));
                Assert.Equal(((decimal)iPL).ToString("n2"), Harness.Ui(() => Cell(holdings, iRow, "ftpl")));
                Color colour = Harness.Ui(delegate
                {
                    int iColumn = holdings.Columns["ftpl"].Index;
                    DataGridViewCellStyle style = new DataGridViewCellStyle();
                    using (Bitmap bmp = new Bitmap(100, 30))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Protected(holdings, "OnCellPainting", new DataGridViewCellPaintingEventArgs(holdings, g, new Rectangle(0, 0, 100, 30), new Rectangle(0, 0, 100, 30),
                            iRow, iColumn, DataGridViewElementStates.None, holdings[iColumn, iRow].Value, holdings[iColumn, iRow].Value, "", style, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All));
                    }
                    // The fore colour set on the event's style is what the painting handler
                    // decides.
                    return style.ForeColor;
                });
                Assert.Equal(szColour, colour.Name);
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }
        #endregion

        #region J13 强平客户
        /// <summary>
        /// Opens the dialog by double-clicking C0008's funds row, checks how the quantity limit
        /// follows the picked line and side, force-closes 5, and checks the refreshed holding,
        /// margin and the lot that was reduced.
        /// </summary>
        [Fact]
        public void ForceClose_FromADoubleClickedRow_ClosesPartOfTheHoldingOnTheServer()
        {
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            CustomerFourceCLose_Form oDialog = null;
            try
            {
                DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_funds"));
                Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_account").Text = "C0008");
                Search(oForm, view);
                // A mouse-down selects the row first, as a real double-click would.
                Harness.Ui(() => Protected(view, "OnCellMouseDown", CellMouse(1, 0)));
                // Posted because the double-click opens the dialog, which WaitForDialog then waits
                // to fill.
                Harness.UiPost(() => Protected(view, "OnCellMouseDoubleClick", CellMouse(1, 0)));
                oDialog = WaitForDialog("C0008");
                // oDialog is set to null once Esc closes the dialog so finally skips it; the
                // lambdas use this copy, which never changes.
                CustomerFourceCLose_Form oShown = oDialog;
                DataGridView total = Harness.Ui(() => Harness.Find<DataGridView>(oShown, "dgv_holdorder"));
                Assert.Equal("黄敏", Harness.Ui(() => Harness.Find<Label>(oShown, "l_customer_value").Text));
                // The used margin before the close, to compare with after.
                decimal dUsed = Harness.Ui(() => decimal.Parse(Harness.Find<Label>(oShown, "l_umg_value").Text, NumberStyles.Number, CultureInfo.CurrentCulture));

                // silver: long 30 + 10, short 15 (5 frozen); the long line picks 平买 and all 40
                int iLong = Harness.Ui(() => Enumerable.Range(0, total.RowCount).First(i => Cell(total, i, "ctid") == "1001" && Cell(total, i, "bsflag") == "1"));
                // The two silver long lines add up to one 40-lot line in the total grid.
                Assert.Equal("40", Harness.Ui(() => Cell(total, iLong, "qty")));
                Harness.Ui(() => Protected(total, "OnCellMouseDown", CellMouse(1, iLong)));
                NumericUpDown qty = Harness.Ui(() => Harness.Find<NumericUpDown>(oShown, "nud_qty"));
                // Selecting a long line picks the close-buy side and sets the limit and the value
                // to the whole holding.
                Assert.True(Harness.Ui(() => Harness.Find<RadioButton>(oShown, "rb_close_buy").Checked && qty.Maximum == 40 && qty.Value == 40));
                // the other side's radio takes its holding as the limit, and back
                decimal dShort = Harness.Ui(() => decimal.Parse(Cell(total, Enumerable.Range(0, total.RowCount).First(i => Cell(total, i, "ctid") == "1001" && Cell(total, i, "bsflag") == "2"), "qty")));
                Harness.Ui(() => Harness.Find<RadioButton>(oShown, "rb_close_sell").PerformClick());
                // The limit is the other side's quantity as shown in the total grid, whatever it
                // is.
                Assert.True(Harness.Ui(() => qty.Maximum == dShort && qty.Value == dShort), "the limit stayed at the long holding");
                Harness.Ui(() => Harness.Find<RadioButton>(oShown, "rb_close_buy").PerformClick());
                Assert.True(Harness.Ui(() => qty.Maximum == 40 && qty.Value == 40));
                // A price is already filled in, so only the quantity is needed to send.
                Assert.True(Harness.Ui(() => Harness.Find<NumericUpDown>(oShown, "nud_price").Value > 0));

                Harness.Ui(() => Harness.Type(qty, "5"));
                Harness.UiPost(() => Harness.Find<Button>(oShown, "b_fource_close").PerformClick());
                Assert.Equal("强平成功!", Harness.AnswerMessageBox());
                // After success the dialog reloads; a refresh button enabled again and a long
                // silver line of 40 − 5 = 35 mean the reload has come back.
                Assert.True(Harness.WaitUntil(() => total.RowCount > 0 && Harness.Find<Button>(oShown, "b_refresh").Enabled
                    && Enumerable.Range(0, total.RowCount).Any(i => Cell(total, i, "ctid") == "1001" && Cell(total, i, "bsflag") == "1" && Cell(total, i, "qty") == "35")), "the holding did not shrink");
                // "--" is skipped so the wait does not parse the label before its value arrives.
                Assert.True(Harness.WaitUntil(() => Harness.Find<Label>(oShown, "l_umg_value").Text != "--"
                    && decimal.Parse(Harness.Find<Label>(oShown, "l_umg_value").Text, NumberStyles.Number, CultureInfo.CurrentCulture) < dUsed), "the used margin did not fall");

                // Esc typed in the quantity box closes the dialog
                Harness.Ui(delegate
                {
                    // 0x0102 is WM_CHAR and 27 is Esc; passing it to the quantity box's
                    // ProcessKeyPreview gives the dialog the key as typed there.
                    Message esc = Message.Create(qty.Handle, 0x0102, (IntPtr)27, IntPtr.Zero);
                    typeof(Control).GetMethod("ProcessKeyPreview", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(qty, new object[] { esc });
                });
                Assert.True(Harness.WaitUntil(() => !oShown.Visible), "Esc did not close the dialog");
                oDialog = null;

                // the oldest lot went first on the stand-in
                DataGridView holdings = PickAndQuery(oForm, "C0008");
                // The close of 5 comes off H100081, the 30 lot, leaving 25.
                Assert.Equal("25", Harness.Ui(() => Cell(holdings, Row(holdings, "hdno", "H100081"), "qty")));
            }
            finally
            {
                Harness.Ui(delegate { if (oDialog != null) oDialog.Close(); oForm.Close(); });
            }
        }

        /// <summary>
        /// Each case leaves out one required field and expects that field's warning, no reply box
        /// afterwards and an unchanged holding.
        /// </summary>
        [Theory]
        [InlineData(0, true, "请输入强平数量!")]
        [InlineData(5, false, "请输入强平委托价格!")]
        public void ForceClose_WithoutQuantityOrPrice_SaysSoAndSendsNothing(int iQty, bool bPrice, string szMessage)
        {
            CustomerFourceCLose_Form oDialog = OpenForceClose("C0001");
            try
            {
                DataGridView total = Harness.Ui(() => Harness.Find<DataGridView>(oDialog, "dgv_holdorder"));
                // The silver row index is looked up each time, so a reload that reorders rows
                // cannot mislead the check.
                Func<int> silver = () => Enumerable.Range(0, total.RowCount).First(i => Cell(total, i, "ctid") == "1001");
                string szHeld = Harness.Ui(() => Cell(total, silver(), "qty"));
                Harness.Ui(delegate
                {
                    Protected(total, "OnCellMouseDown", CellMouse(1, silver()));
                    Harness.Type(Harness.Find<NumericUpDown>(oDialog, "nud_qty"), iQty.ToString());
                    // Zeroing the price leaves the quantity as the only thing filled in.
                    if (!bPrice)
                        Harness.Find<NumericUpDown>(oDialog, "nud_price").Value = 0;
                });
                Harness.UiPost(() => Harness.Find<Button>(oDialog, "b_fource_close").PerformClick());
                Assert.Equal(szMessage, Harness.AnswerMessageBox());
                // Gives any request that did go out a second for its answer box to appear.
                System.Threading.Thread.Sleep(1000);
                // A success or failure answer would show another message box, so none being
                // visible means nothing was sent.
                Assert.False(Harness.Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm" && f.Visible)), "a request went out");
                Assert.Equal(szHeld, Harness.Ui(() => Cell(total, silver(), "qty")));
            }
            finally
            {
                Harness.Ui(() => oDialog.Close());
            }
        }

        /// <summary>
        /// With the server set to status 6, a force close must show the server's failure reason and
        /// code, reload, and leave the holding unchanged.
        /// </summary>
        [Fact]
        public void ForceClose_OutsideTradingHours_GivesTheServersReason()
        {
            CustomerFourceCLose_Form oDialog = OpenForceClose("C0001");
            try
            {
                DataGridView total = Harness.Ui(() => Harness.Find<DataGridView>(oDialog, "dgv_holdorder"));
                Harness.Ui(() => Protected(total, "OnCellMouseDown", CellMouse(1, 0)));
                string szHeld = Harness.Ui(() => Cell(total, 0, "qty"));
                // Status 6 is what makes the server refuse the close with code −9206, as the
                // expected message shows.
                Harness.Admin(Harness.SharedServerPort, "status", "{\"mtstatus\":6}");
                Harness.UiPost(() => Harness.Find<Button>(oDialog, "b_fource_close").PerformClick());
                Assert.Equal("强平失败!\r\n\r\n原因：非交易时间，不能强平 [-9206]", Harness.AnswerMessageBox());
                // The dialog reloads even after a failure.
                Assert.True(Harness.WaitUntil(() => total.RowCount > 0 && Harness.Find<Button>(oDialog, "b_refresh").Enabled), "no refresh after the answer");
                Assert.Equal(szHeld, Harness.Ui(() => Cell(total, 0, "qty")));
            }
            finally
            {
                // Restored to 5 in finally, since every later test shares this server.
                Harness.Admin(Harness.SharedServerPort, "status", "{\"mtstatus\":5}");
                Harness.Ui(() => oDialog.Close());
            }
        }
        #endregion

        #region 辅助
        /// <summary>
        /// Opens a view from the main window's tool bar and waits until it is loaded.
        /// </summary>
        private static T OpenView<T>(MainForm oMain, string szTool) where T : DockForm.DockContent
        {
            // Waits for the content of type T with a created handle, which is how a loaded view is
            // recognised; times out with the type's name.
            Harness.ClickTool(oMain, szTool);
            T oForm = null;
            Assert.True(Harness.WaitUntil(delegate
            {
                oForm = Harness.Contents(oMain).OfType<T>().FirstOrDefault(f => f.IsHandleCreated);
                return oForm != null;
            }), typeof(T).Name + " did not open");
            return oForm;
        }

        /// <summary>
        /// Opens the force-close dialog with the funds view's 强平 button for one account.
        /// </summary>
        private static CustomerFourceCLose_Form OpenForceClose(string szAccount)
        {
            // Searches the account, selects its row, checks the force-close label and presses 强平.
            // On success the funds view stays open; only on failure is it closed before the
            // exception goes on.
            MainForm oMain = Harness.MainWindow();
            CustomerFundsForm oForm = OpenView<CustomerFundsForm>(oMain, "tsb_customer_funds");
            try
            {
                DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_funds"));
                Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_account").Text = szAccount);
                Search(oForm, view);
                Harness.Ui(() => Protected(view, "OnCellMouseDown", CellMouse(1, 0)));
                Assert.Equal("当前强平账号：" + szAccount, Harness.Ui(() => Harness.Find<Label>(oForm, "l_qp_account").Text));
                // Posted because the button opens the dialog, which WaitForDialog waits for.
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_fourceclose").PerformClick());
                return WaitForDialog(szAccount);
            }
            catch
            {
                Harness.Ui(() => oForm.Close());
                throw;
            }
        }

        /// <summary>
        /// Waits for the first visible force-close dialog to show the given account, re-enable its
        /// refresh button and hold at least one row, which means its first query has answered.
        /// </summary>
        private static CustomerFourceCLose_Form WaitForDialog(string szAccount)
        {
            CustomerFourceCLose_Form oDialog = null;
            Assert.True(Harness.WaitUntil(delegate
            {
                oDialog = Application.OpenForms.OfType<CustomerFourceCLose_Form>().FirstOrDefault(f => f.Visible);
                return oDialog != null && Harness.Find<TextBox>(oDialog, "tb_account").Text == szAccount
                    && Harness.Find<Button>(oDialog, "b_refresh").Enabled && Harness.Find<DataGridView>(oDialog, "dgv_holdorder").RowCount > 0;
            }), "the force-close dialog did not fill");
            return oDialog;
        }

        /// <summary>
        /// Presses 查询 on the funds pane and waits for the reply.
        /// </summary>
        private static void Search(CustomerFundsForm oForm, DataGridView view)
        {
            // Waits for the pane to re-enable on page 1 with rows; a search that returns no rows
            // times out here.
            HSViewTool pager = Harness.Ui(() => Harness.Find<HSViewTool>(oForm, "ntViewTool"));
            Click(oForm, "b_funds_search");
            Assert.True(Harness.WaitUntil(() => Harness.Find<Panel>(oForm, "p_funds").Enabled && pager.CurPage == 1 && view.RowCount > 0), "no funds reply");
        }

        /// <summary>
        /// Finds the account on the funds pane, clicks its row and presses 查询 for its holdings.
        /// </summary>
        private static DataGridView PickAndQuery(CustomerFundsForm oForm, string szAccount)
        {
            // Searches the account, selects its row, which must copy the account into the holdings
            // box, then queries holdings and waits for them.
            DataGridView view = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_funds"));
            DataGridView holdings = Harness.Ui(() => Harness.Find<DataGridView>(oForm, "dgv_holdorder"));
            Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_account").Text = szAccount);
            Search(oForm, view);
            Harness.Ui(() => Protected(view, "OnCellMouseDown", CellMouse(1, 0)));
            Assert.Equal(szAccount, Harness.Ui(() => Harness.Find<TextBox>(oForm, "tb_holdorder_account").Text));
            Click(oForm, "b_holdorder_search");
            Assert.True(Harness.WaitUntil(() => Harness.Find<Panel>(oForm, "p_holdorder").Enabled && holdings.RowCount > 0), "no holdings reply");
            return holdings;
        }

        /// <summary>
        /// A trade at that price on the stand-in, then waits until the program's quote list has it.
        /// </summary>
        private static void MoveMarket(long lContractId, decimal dPrice)
        {
            // Sends a trade at that price to the server; the braces are doubled for string.Format
            // and the invariant culture keeps the decimal point a dot.
            Harness.Admin(Harness.SharedServerPort, "quote", string.Format(CultureInfo.InvariantCulture, "{{\"id\":{0},\"n\":{1},\"cv\":1}}", lContractId, dPrice));
            Assert.True(Harness.WaitUntil(delegate
            {
                // The wait ends only when the quote list holds the contract at exactly that price.
                Quote quote = GlobalInfo.g_oQuoteList.GetLock(lContractId);
                return quote != null && quote.n == dPrice;
            }), "the quote did not arrive");
        }

        private static void Click(Control oForm, string szButton)
        {
            Harness.Ui(() => Harness.Find<Button>(oForm, szButton).PerformClick());
        }

        private static Button PagerButton(HSViewTool pager, string szText)
        {
            // Finds a pager button by its caption; throws if there is none.
            return pager.Controls.OfType<Button>().First(b => b.Text == szText);
        }

        private static string Cell(DataGridView view, int iRow, string szColumn)
        {
            // Returns the cell's value as text, or null for an empty cell.
            object value = view.Rows[iRow].Cells[szColumn].Value;
            return value == null ? null : value.ToString();
        }

        private static int Row(DataGridView view, string szColumn, string szValue)
        {
            // Index of the first row whose column equals the value; throws if no row matches.
            return Enumerable.Range(0, view.RowCount).First(i => Cell(view, i, szColumn) == szValue);
        }

        private static decimal Percent(string szText)
        {
            // Strips % signs and spaces from both ends, then parses in the current culture.
            return decimal.Parse(szText.Trim('%', ' '), NumberStyles.Number, CultureInfo.CurrentCulture);
        }

        private static DataGridViewCellMouseEventArgs CellMouse(int iColumn, int iRow)
        {
            // A single left click at (5, 5) inside the given cell.
            return new DataGridViewCellMouseEventArgs(iColumn, iRow, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        /// <summary>
        /// Raises a control's event as the control itself does (its protected On... method).
        /// </summary>
        private static void Protected(Control control, string szMethod, EventArgs e)
        {
            // Looks the method up by name and exact argument type among non-public instance
            // methods, so the EventArgs must be of the type the method takes.
            MethodInfo method = control.GetType().GetMethod(szMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            method.Invoke(control, new object[] { e });
        }

        /// <summary>
        /// A reply as BizCommCenter puts it on the bus.
        /// </summary>
        private static HSMessageStruct Reply(int iMsgId, enHSMessageType type, DataTable data)
        {
            // Sign is built from the message id, the message type and 1 through the program's
            // message format.
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = string.Format(GlobalInfo.g_MsgFormat, iMsgId, (int)type, 1);
            Dictionary<string, object> content = new Dictionary<string, object>();
            content.Add(MyKeys.DataPacket_body_monitor, data);
            MyPage page = new MyPage();
            // The page's total is the number of rows, so the pager shows one page of them.
            page.tlcount = data.Rows.Count;
            content.Add(MyKeys.DataPacket_body_page, page);
            msg.Content = content;
            return msg;
        }

        private static DataTable FundsRow(string szAccount, string szRisk, string szStep1, string szStep2)
        {
            // The column names the funds grid reads; each is set to "0" first so every cell has a
            // value.
            string[] columns = { "num", "an", "cname", "risk", "fpl", "pvbe", "fmg", "umg", "fzmg", "charge", "fzce", "pl", "pltotal", "deferred", "atin", "atout", "credit", "atlock", "balance", "albe", "rksp1", "rksp2" };
            DataTable data = new DataTable();
            foreach (string column in columns)
                data.Columns.Add(column);
            DataRow row = data.NewRow();
            foreach (string column in columns)
                row[column] = "0";
            // Only the account, name, risk and its two steps differ from zero.
            row["num"] = "80019999";
            row["an"] = szAccount;
            row["cname"] = "测试";
            row["risk"] = szRisk;
            row["rksp1"] = szStep1;
            row["rksp2"] = szStep2;
            data.Rows.Add(row);
            return data;
        }

        private static bool SamePixels(Bitmap a, Bitmap b)
        {
            // Compares every pixel of a against b at the same place; b must be at least as large
            // as a.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }
        #endregion
    }
}

/*
 * Exercises the schedule listing monitor, its detail dialog, the pending in/out-storage monitor
 * and the schedule application dialog against the shared server. Each monitor is opened through
 * MainForm's private ShowGroupForm. StartAndRead presses the monitor button, waits until the pager
 * reports a page, then reads grid columns as strings. CloseMonitor in each finally block stops
 * polling while the button reads "停止监控" and closes the view, so no view keeps polling into the
 * next test. Code that ends in a modal dialog or message box is posted with Harness.UiPost so the
 * blocking call does not block the test, and Harness.WaitForForm and AnswerMessageBox then handle
 * the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J14-J17: the schedule listing monitor and its detail dialog, the pending in/out-storage
    /// monitor and its schedule application. Their toolbar buttons stay hidden, so the forms are
    /// opened as MainForm.ShowGroupForm opens them (by class name), and a menu item's handler is
    /// called as its menu would call it.
    /// </summary>
    public class ScheduleJobTests
    {
        #region J14 排期单监控

        [Fact]
        public void J14_ScheduleMonitor_ListsTheMembersSchedulesFromToday_NewestStartFirst()
        {
            MainForm oMain = Harness.MainWindow();
            // The toolbar button is not available, which is why the form is opened through
            // ShowGroupForm.
            Assert.False(Harness.Ui(() => Harness.ToolItem(oMain, "tsb_Schedule_monitor").Available));
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(oMain);
            try
            {
                // Today as yyyy-MM-dd, so the start times, which begin with a date in this form,
                // can be compared as plain strings.
                string szToday = Harness.Ui(() => Harness.Find<DateTimePicker>(oForm, "dtp_begintime").Value.ToString("yyyy-MM-dd"));
                string[] starts = StartAndRead(oForm, "b_search", MyKeys.Schedule_total_res_sttime);

                Assert.NotEmpty(starts);
                Assert.Equal("停止监控", Harness.Ui(() => Harness.Find<Button>(oForm, "b_search").Text));
                // An ordinal comparison works because yyyy-MM-dd sorts the same way as the dates
                // it spells.
                Assert.All(starts, s => Assert.True(string.CompareOrdinal(s, szToday) >= 0, s));
                // Newest start first: the listed order must equal the same strings sorted
                // descending.
                Assert.Equal(starts.OrderByDescending(s => s, StringComparer.Ordinal), starts);
                Assert.DoesNotContain("", Column(oForm, MyKeys.Schedule_total_res_ctname));
                // All rows fit on one page, so the pager's total count equals the rows shown.
                Assert.Equal(starts.Length, Harness.Ui(() => Pager(oForm).RecordTotalCount));
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        [Theory]
        [InlineData("t_dayinterval", "2", "intervaldays")]
        [InlineData("t_dayscount", "3", "days")]
        [InlineData("cbb_contract", "白银", "ctname")]
        public void ScheduleMonitor_AFilter_ListsOnlyTheMatchingSchedules(string szControl, string szValue, string szColumn)
        {
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(Harness.MainWindow());
            try
            {
                Harness.Ui(delegate
                {
                    // Moves the begin date 40 days back, so enough schedules are listed for each
                    // filter to have matches.
                    Harness.Find<DateTimePicker>(oForm, "dtp_begintime").Value = DateTime.Today.AddDays(-40);
                    Control oControl = Harness.Find<Control>(oForm, szControl);
                    ComboBox oCombo = oControl as ComboBox;
                    // Combo boxes are set by their exact item text; text boxes just take the
                    // value.
                    if (oCombo != null)
                        oCombo.SelectedIndex = oCombo.FindStringExact(szValue);
                    else
                        oControl.Text = szValue;
                });
                string[] values = StartAndRead(oForm, "b_search", szColumn);

                Assert.NotEmpty(values);
                // Every listed row must carry exactly the filter value, for example "2" in
                // intervaldays.
                Assert.All(values, v => Assert.Equal(szValue, v));
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        /// <summary>
        /// ValidateFrom rejects text the KeyPress filter cannot stop (pasted, or past int range):
        /// nothing is sent and monitoring does not start. Its message is not shown (as written).
        /// </summary>
        [Theory]
        [InlineData("t_dayinterval", "abc")]
        [InlineData("t_dayscount", "99999999999")]
        public void ScheduleMonitor_NonNumberPastedIntoAFilter_StartsNothing(string szBox, string szText)
        {
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(Harness.MainWindow());
            try
            {
                Harness.Ui(delegate
                {
                    Harness.Find<TextBox>(oForm, szBox).Text = szText;
                    // "abc" cannot be parsed and "99999999999" exceeds the int range, so the check
                    // must stop the query before anything is sent.
                    Harness.Find<Button>(oForm, "b_search").PerformClick();
                });
                // A fixed wait, because success here is the absence of any reply.
                System.Threading.Thread.Sleep(1500);

                // The button keeps its start caption, so monitoring never began.
                Assert.Equal("开启监控", Harness.Ui(() => Harness.Find<Button>(oForm, "b_search").Text));
                Assert.True(Harness.Ui(() => Harness.Find<TextBox>(oForm, szBox).Enabled));
                // CurPage stays 0 when no reply arrived.
                Assert.Equal(0, Harness.Ui(() => Pager(oForm).CurPage));
                // The condition dictionary is never built, so no request was prepared.
                Assert.Null(Harness.Ui(() => Harness.Field<object>(oForm, "m_dirCondition")));
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        /// <summary>
        /// Each poll rebinds the grid; the selected row keeps its place and the current cell
        /// follows it.
        /// </summary>
        [Fact]
        public void ScheduleMonitor_APoll_KeepsTheSelectedRowAndPutsTheCurrentCellOnIt()
        {
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(Harness.MainWindow());
            try
            {
                // The smallest poll interval, so a second poll comes quickly.
                Harness.Ui(() => Harness.Find<NumericUpDown>(oForm, "nud_interval").Value = 1);
                // More than three rows are needed so row index 3 exists.
                Assert.True(StartAndRead(oForm, "b_search", MyKeys.Schedule_total_res_sdid).Length > 3);
                DataGridView oGrid = Harness.Find<DataGridView>(oForm, "view_main");
                object oFirst = Harness.Ui(delegate
                {
                    oGrid.ClearSelection();
                    oGrid.Rows[3].Selected = true;
                    // The current DataSource is kept so a rebind by the next poll can be seen as a
                    // new reference.
                    return oGrid.DataSource;
                });

                // A different DataSource object means a poll has rebound the grid.
                Assert.True(Harness.WaitUntil(() => oGrid.DataSource != oFirst && oGrid.RowCount > 3), "no second poll");
                Assert.Equal(3, Harness.Ui(() => oGrid.SelectedRows[0].Index));
                // After the rebind the current cell must sit on the still-selected row 3; -1
                // stands for no current cell.
                Assert.Equal(3, Harness.Ui(() => oGrid.CurrentCell == null ? -1 : oGrid.CurrentCell.RowIndex));
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        #endregion

        #region J15 查看明细

        [Fact]
        public void J15_DetailOfAListedSchedule_ShowsItsPerformanceDays_LatestFirst()
        {
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(Harness.MainWindow());
            try
            {
                // The begin date is set to yesterday so the listing includes schedule 3001.
                Harness.Ui(() => Harness.Find<DateTimePicker>(oForm, "dtp_begintime").Value = DateTime.Today.AddDays(-1));
                int iRow = Array.IndexOf(StartAndRead(oForm, "b_search", MyKeys.Schedule_total_res_sdid), "3001");
                Assert.True(iRow >= 0, "schedule 3001 is not listed");
                // Posted because the detail item opens a modal dialog, which would block a
                // synchronous Harness.Ui call.
                Harness.UiPost(delegate
                {
                    DataGridView oGrid = Harness.Find<DataGridView>(oForm, "view_main");
                    oGrid.ClearSelection();
                    oGrid.Rows[iRow].Selected = true;
                    ClickMenuItem(oForm, "menu_view", "menuitem_detail");
                });

                ScheduleDetailForm oDetail = Harness.WaitForForm<ScheduleDetailForm>();
                DataGridView oDetailGrid = Harness.Find<DataGridView>(oDetail, "view_main");
                // Schedule 3001 has three performance days.
                Assert.True(Harness.WaitUntil(() => oDetailGrid.RowCount == 3), "the detail did not fill");
                string[] times = Column(oDetail, MyKeys.Schedule_detail_res_time);
                string[] qtys = Column(oDetail, MyKeys.Schedule_detail_res_qty);
                string[] sides = Column(oDetail, MyKeys.Schedule_detail_res_bsflagstr);
                string[] names = Column(oDetail, MyKeys.Schedule_detail_res_ctname);
                // Columns are read first and the dialog closed before asserting, so a failed
                // assertion does not leave it open.
                Harness.Ui(() => oDetail.Close());

                Assert.Equal(times.OrderByDescending(t => t, StringComparer.Ordinal), times);
                // The two latest days are one calendar day apart.
                Assert.Equal(1, (DateTime.Parse(times[0]) - DateTime.Parse(times[1])).Days);
                // The day quantities add up to 30.
                Assert.Equal(30m, qtys.Sum(q => decimal.Parse(q)));
                Assert.All(sides, s => Assert.Equal("买入", s));
                Assert.All(names, s => Assert.Equal("白银", s));
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        /// <summary>
        /// The detail menu is only offered over rows: a right click on a column header removes it.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ScheduleMonitor_RightClick_OffersTheDetailMenuOnlyOverRows(bool bOnHeader)
        {
            ScheduleTotalForm oForm = OpenGroupForm<ScheduleTotalForm>(Harness.MainWindow());
            try
            {
                StartAndRead(oForm, "b_search", MyKeys.Schedule_total_res_sdid);
                bool bHasMenu = Harness.Ui(delegate
                {
                    DataGridView oGrid = Harness.Find<DataGridView>(oForm, "view_main");
                    // 20 pixels past the row headers lands inside the first data column.
                    int iX = oGrid.RowHeadersWidth + 20;
                    // On the header, half its height; otherwise 5 pixels below the top of row 0.
                    int iY = bOnHeader ? oGrid.ColumnHeadersHeight / 2 : oGrid.GetRowDisplayRectangle(0, false).Top + 5;
                    // Calls the form's mouse-down handler directly with a right button press at
                    // that point.
                    Harness.Call(oForm, "view_main_MouseDown", oGrid, new MouseEventArgs(MouseButtons.Right, 1, iX, iY, 0));
                    return oGrid.ContextMenuStrip != null;
                });

                // The menu is kept over a row and removed over the header.
                Assert.Equal(!bOnHeader, bHasMenu);
            }
            finally
            {
                CloseMonitor(oForm, "b_search");
            }
        }

        #endregion

        #region J16 待出入库单监控

        [Fact]
        public void J16_StorageMonitor_ListsPendingOrders_AndAQuotePushMovesTheirFloatingPL()
        {
            MainForm oMain = Harness.MainWindow();
            Assert.False(Harness.Ui(() => Harness.ToolItem(oMain, "tsb_InOutStorage_Monitor").Available));
            WaitInOutStorageForm oForm = OpenGroupForm<WaitInOutStorageForm>(oMain);
            // The current 1004 quote is saved so it can be restored; with no usable quote the
            // seeded 2446 is used.
            Quote oOld = GlobalInfo.g_oQuoteList.GetLock(1004);
            decimal dbOld = oOld != null && oOld.n > 0 ? oOld.n : 2446;
            try
            {
                string[] times = StartAndRead(oForm, "b_monitor", MyKeys.WaitInOutStorage_res_time);
                Assert.NotEmpty(times);
                Assert.Equal(times.OrderByDescending(t => t, StringComparer.Ordinal), times);
                // Each account type shown must be one of the login account type names.
                Assert.All(Column(oForm, MyKeys.WaitInOutStorage_res_dcateid), s => Assert.Contains(s, GlobalInfo.g_dirLoginAccountType.Values));

                // Pushes a trade of 2460 for 1004, which should reprice the floating P/L of its
                // orders.
                Harness.Admin(Harness.SharedServerPort, "quote", "{\"id\":1004,\"n\":2460,\"cv\":1}");
                // A copy of the bound table, so the next poll cannot change it while the expected
                // values are computed.
                DataTable dtSource = Harness.Ui(() => Harness.Field<DataTable>(oForm, "m_dtDataTable").Copy());
                int iUnit = GlobalInfo.g_oContractList.GetLock(1004).m_iAgreeUnit;
                // Expected P/L per 1004 order is (2460 − price) × qty × unit, negated unless the
                // buy flag is "1". For example, buying 2 at 2450 with unit 10 gives 10 × 2 × 10 =
                // 200, shown as "200.00". The "n2" format adds group separators, as the grid does.
                Dictionary<string, string> expected = dtSource.Select(MyKeys.WaitInOutStorage_res_ctid + "='1004'").ToDictionary(
                    r => r[MyKeys.WaitInOutStorage_res_id].ToString(),
                    r => ((2460 - decimal.Parse(r[MyKeys.WaitInOutStorage_res_price].ToString())) * decimal.Parse(r[MyKeys.WaitInOutStorage_res_qty].ToString())
                        * iUnit * (r[MyKeys.WaitInOutStorage_res_bsflag].ToString() == "1" ? 1 : -1)).ToString("n2"));
                Assert.NotEmpty(expected);

                // Waits until every 1004 order shows its recomputed value.
                Assert.True(Harness.WaitUntil(() => expected.All(p => FloatOf(oForm, p.Key) == p.Value)), "floating P/L not updated");
            }
            finally
            {
                // Restores the saved price before closing, even when an assertion failed.
                Harness.Admin(Harness.SharedServerPort, "quote", "{\"id\":1004,\"n\":" + dbOld + ",\"cv\":1}");
                CloseMonitor(oForm, "b_monitor");
            }
        }

        [Fact]
        public void StorageMonitor_Closed_EndsItsQuoteThread()
        {
            WaitInOutStorageForm oForm = OpenGroupForm<WaitInOutStorageForm>(Harness.MainWindow());
            // The form's private quote thread, which must be alive while the view is open.
            System.Threading.Thread oThread = Harness.Ui(() => Harness.Field<System.Threading.Thread>(oForm, "m_DealQuoteThread"));
            Assert.True(oThread.IsAlive);
            Harness.Ui(() => oForm.Close());
            // Join returns false if the thread is still running after 5 seconds.
            Assert.True(oThread.Join(5000), "the quote thread still runs after the view closed");
        }

        /// <summary>
        /// 履约数量 sends a filter only for a positive number: pasted letters or 0 list everything.
        /// </summary>
        [Theory]
        [InlineData("50", -1, 50)]
        [InlineData("abc", -1, 0)]
        [InlineData("0", -1, 0)]
        [InlineData("", 2, 0)]
        public void StorageMonitor_Filters_ListOnlyMatchingOrders(string szQty, int iSide, int iMinQty)
        {
            WaitInOutStorageForm oForm = OpenGroupForm<WaitInOutStorageForm>(Harness.MainWindow());
            try
            {
                Harness.Ui(delegate
                {
                    // Three days back, so there are orders on both sides and both under and above
                    // 50.
                    Harness.Find<DateTimePicker>(oForm, "dtp_time").Value = DateTime.Today.AddDays(-3);
                    Harness.Find<TextBox>(oForm, "t_qty").Text = szQty;
                    ComboBox oSide = Harness.Find<ComboBox>(oForm, "cb_buysellflag");
                    // Chooses the side entry that dir_BSType has for iSide; -1 is the entry the
                    // assertions treat as both sides.
                    oSide.SelectedIndex = oSide.FindStringExact(GlobalInfo.dir_BSType[iSide]);
                });
                StartAndRead(oForm, "b_monitor", MyKeys.WaitInOutStorage_res_id);
                // Thousands separators are removed before the quantities are parsed.
                int[] qtys = Column(oForm, MyKeys.WaitInOutStorage_res_qty).Select(s => int.Parse(s.Replace(",", ""))).ToArray();
                string[] sides = Column(oForm, MyKeys.WaitInOutStorage_res_bsflagstr);

                Assert.All(qtys, q => Assert.True(q >= iMinQty, q.ToString()));
                // Orders under 50 appear only when no quantity filter was sent: "abc", "0" and ""
                // list everything, and "50" lists none below 50.
                Assert.Equal(iMinQty == 0, qtys.Any(q => q < 50));
                Assert.All(sides, s => Assert.True(iSide < 0 || s == GlobalInfo.dir_BSType[iSide], s));
                // Without a side filter both sides appear; with one, only that side does.
                Assert.Equal(iSide < 0, sides.Distinct().Count() == 2);
            }
            finally
            {
                CloseMonitor(oForm, "b_monitor");
            }
        }

        /// <summary>
        /// Floating P/L is blanked while the market is pre-open, on break or pre-close.
        /// </summary>
        [Theory]
        [InlineData(1, "--")]
        [InlineData(6, "--")]
        [InlineData(8, "--")]
        [InlineData(5, "-1,234.50")]
        public void StorageMonitor_FloatingPL_IsBlankOutsideTrading(int iMarketStatus, string szShown)
        {
            WaitInOutStorageForm oForm = OpenGroupForm<WaitInOutStorageForm>(Harness.MainWindow());
            int iOld = GlobalInfo.g_iMarketStatus;
            try
            {
                // The first listed order's id is the row whose P/L is overwritten.
                string szId = StartAndRead(oForm, "b_monitor", MyKeys.WaitInOutStorage_res_id)[0];
                // Monitoring stops but the view stays open, so no poll overwrites the value set
                // below.
                CloseMonitor(oForm, "b_monitor", false);
                Harness.Ui(delegate
                {
                    // Market status values 1, 6 and 8 must blank the P/L; 5 must show it.
                    GlobalInfo.g_iMarketStatus = iMarketStatus;
                    HoldFloatInfo oFloat = new HoldFloatInfo();
                    oFloat.m_dbFloat = -1234.5m;
                    // Calls the form's UpdateViewData directly with a P/L of -1234.5 for that
                    // order.
                    Harness.Call(oForm, "UpdateViewData", new Dictionary<string, HoldFloatInfo> { { szId, oFloat } });
                });

                // "-1,234.50" is -1234.5 in the grid's group-separated two-decimal format.
                Assert.Equal(szShown, FloatOf(oForm, szId));
            }
            finally
            {
                // The global market status is put back so later tests see the original state.
                GlobalInfo.g_iMarketStatus = iOld;
                CloseMonitor(oForm, "b_monitor");
            }
        }

        #endregion

        #region J17 申请排期

        [Fact]
        public void J17_ApplyForASchedule_FromAPendingOrder_FreezesItsQuantity()
        {
            WaitInOutStorageForm oForm = OpenGroupForm<WaitInOutStorageForm>(Harness.MainWindow());
            try
            {
                // The shortest poll interval, so the grid soon shows the changed quantity.
                Harness.Ui(() => Harness.Find<NumericUpDown>(oForm, "nud_interval").Value = 1);
                string[] ids = StartAndRead(oForm, "b_monitor", MyKeys.WaitInOutStorage_res_id);
                int iRow = Array.IndexOf(ids, "5008");
                Assert.True(iRow >= 0, "order 5008 is not listed");
                // The order's quantity still available for scheduling, read before applying.
                string szCan = Column(oForm, MyKeys.WaitInOutStorage_res_canqty)[iRow];
                // Applies for a schedule of 2 at price 2450 from order 5008.
                string[] shown = ApplyFromRow(oForm, iRow, 2, 2450);

                // The range label runs from the contract's minimum quantity to the order's
                // available quantity; the goods shown are 1004's name, and the answer is the
                // success message.
                Assert.Equal(new[] { "范围[" + GlobalInfo.g_oContractList.GetLock(1004).m_cCParameterQty.m_dbMinQty + "-" + szCan + "]", "玉米", "提交排期申请成功!" }, shown);
                // Example: an available "10" becomes "8" once 2 are applied for.
                string szLeft = (decimal.Parse(szCan) - 2).ToString();
                // The row index is looked up again on each poll, because a rebind can move order
                // 5008.
                Assert.True(Harness.WaitUntil(() => Column(oForm, MyKeys.WaitInOutStorage_res_canqty)[Array.IndexOf(Column(oForm, MyKeys.WaitInOutStorage_res_id), "5008")] == szLeft), "the order's frozen quantity did not grow");
            }
            finally
            {
                CloseMonitor(oForm, "b_monitor");
            }
        }

        /// <summary>
        /// The dialog's input checks, and a refusal from the server with its reason.
        /// </summary>
        [Theory]
        [InlineData(1004, 5008, 0, 100, "排期数量必须大于0！")]
        [InlineData(1004, 5008, 1, 0, "排期价格必须大于0！")]
        [InlineData(999999, 5008, 1, 100, "必须要选择商品！")]
        [InlineData(1004, 999999, 1, 100, "提交排期申请失败!\r\n\r\n原因：出入库单不存在 [-9301]")]
        public void ScheduleApply_Checks_SayWhatIsWrong(int iContractId, int iStorageId, int iQty, int iPrice, string szMessage)
        {
            Harness.MainWindow();
            // A copy, so changing its id does not change the global contract list.
            ContractInfo oContract = GlobalInfo.g_oContractList.GetLock(1004).Copy();
            // An id missing from the contract list, such as 999999, leaves no goods selected.
            oContract.m_lId = iContractId;
            Harness.UiPost(delegate
            {
                // Posted because ShowDialog blocks; the using block disposes the dialog once it
                // closes.
                using (ScheduleApplyForm form = new ScheduleApplyForm(oContract, 10, iStorageId))
                    form.ShowDialog();
            });
            ScheduleApplyForm oApply = Harness.WaitForForm<ScheduleApplyForm>();
            Harness.UiPost(delegate
            {
                Harness.Find<NumericUpDown>(oApply, "nud_qty").Value = iQty;
                Harness.Find<NumericUpDown>(oApply, "nud_price").Value = iPrice;
                Harness.Find<Button>(oApply, "b_submit").PerformClick();
            });

            // Each case ends in one message box, whose text is returned and compared.
            Assert.Equal(szMessage, Harness.AnswerMessageBox());
            // After a refusal the dialog stays open with submit enabled again, so the input can be
            // corrected.
            Assert.True(Harness.Ui(() => oApply.Visible && Harness.Find<Button>(oApply, "b_submit").Enabled));
            Harness.Ui(() => oApply.Close());
        }

        #endregion

        #region 共用

        /// <summary>
        /// The monitors' number boxes take digits and backspace only.
        /// </summary>
        [Theory]
        [InlineData(typeof(ScheduleTotalForm), "t__dayinterval_KeyPress", 'a', true)]
        [InlineData(typeof(ScheduleTotalForm), "t__dayscount_KeyPress", '-', true)]
        [InlineData(typeof(ScheduleTotalForm), "t__dayscount_KeyPress", '7', false)]
        [InlineData(typeof(WaitInOutStorageForm), "t_qty_KeyPress", 'x', true)]
        [InlineData(typeof(WaitInOutStorageForm), "t_qty_KeyPress", '\b', false)]
        public void Monitors_NumberBoxes_RefuseOtherKeys(Type formType, string szHandler, char cKey, bool bRefused)
        {
            Harness.MainWindow();
            // Made outside the UI delegate so its Handled flag can be read after the call.
            KeyPressEventArgs e = new KeyPressEventArgs(cKey);
            Harness.Ui(delegate
            {
                // The form is created but never shown, and it is disposed right after its key
                // handler runs.
                using (Form oForm = (Form)Activator.CreateInstance(formType))
                    Harness.Call(oForm, szHandler, oForm, e);
            });

            // Handled true means the key was refused: letters and '-' are refused, digits and
            // backspace pass.
            Assert.Equal(bRefused, e.Handled);
        }

        /// <summary>
        /// Past 100 rows the pager offers the next page, which holds the rest.
        /// </summary>
        [Theory]
        [InlineData(typeof(ScheduleTotalForm), "b_search", "dtp_begintime", "sdid")]
        [InlineData(typeof(WaitInOutStorageForm), "b_monitor", "dtp_time", "id")]
        public void Monitors_NextPage_ShowsTheRowsPastTheFirstHundred(Type formType, string szButton, string szDate, string szKey)
        {
            // Opens the view through OpenGroupForm made generic at run time, because the form type
            // comes from the test data.
            MethodInfo open = typeof(ScheduleJobTests).GetMethod("OpenGroupForm", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(formType);
            Form oForm = (Form)open.Invoke(null, new object[] { Harness.MainWindow() });
            try
            {
                // Sixty days back, so there are more than 100 rows.
                Harness.Ui(() => Harness.Find<DateTimePicker>(oForm, szDate).Value = DateTime.Today.AddDays(-60));
                string[] first = StartAndRead(oForm, szButton, szKey);
                int iTotal = Harness.Ui(() => Pager(oForm).RecordTotalCount);
                // The first page holds exactly 100 rows.
                Assert.Equal(100, first.Length);
                Assert.True(iTotal > 100, iTotal.ToString());

                Harness.Ui(() => Pager(oForm).Controls.OfType<Button>().First(b => b.Text == "下一页").PerformClick());
                // Page 2 holds the rest: the total minus 100.
                Assert.True(Harness.WaitUntil(() => Harness.Find<DataGridView>(oForm, "view_main").RowCount == iTotal - 100), "page 2 did not come");
                Assert.Equal(2, Harness.Ui(() => Pager(oForm).CurPage));
                // No key shown on page 2 also appears on page 1.
                Assert.Empty(Column(oForm, szKey).Intersect(first));
            }
            finally
            {
                CloseMonitor(oForm, szButton);
            }
        }

        /// <summary>
        /// Opens a view as MainForm.ShowGroupForm does for a toolbar Tag (the class name).
        /// </summary>
        private static T OpenGroupForm<T>(MainForm oMain) where T : DockForm.DockContent
        {
            return Harness.Ui(delegate
            {
                // ShowGroupForm takes the class name, as a toolbar button's Tag would give it.
                Harness.Call(oMain, "ShowGroupForm", typeof(T).Name);
                // The last matching content is taken, so a view just added is found even if an
                // older one of the same class is open.
                return Harness.Find<DockForm.DockPanel>(oMain, "dockPanel_main").Contents.OfType<T>().Last();
            });
        }

        /// <summary>
        /// Presses the monitor button and waits for the first reply; returns a column of the grid.
        /// </summary>
        private static string[] StartAndRead(Form oForm, string szButton, string szColumn)
        {
            Harness.Ui(() => Harness.Find<Button>(oForm, szButton).PerformClick());
            // CurPage above 0 marks that the first reply has been bound.
            Assert.True(Harness.WaitUntil(() => Pager(oForm).CurPage > 0), "no reply to the query");
            return Column(oForm, szColumn);
        }

        /// <summary>
        /// Stops monitoring if it is on, then closes the view.
        /// </summary>
        private static void CloseMonitor(Form oForm, string szButton, bool bClose = true)
        {
            Harness.Ui(delegate
            {
                Button oButton = Harness.Find<Button>(oForm, szButton);
                // The disposed check comes first; on a live form the button is pressed only while
                // it shows the stop caption, so a view that never started is not started by this.
                if (!oForm.IsDisposed && oButton.Text == "停止监控")
                    oButton.PerformClick();
                // With bClose false the view stays open with polling off.
                if (bClose)
                    oForm.Close();
            });
        }

        private static HolyskyComm.tool.HSViewTool Pager(Form oForm)
        {
            return Harness.Find<HolyskyComm.tool.HSViewTool>(oForm, "ntViewTool");
        }

        /// <summary>
        /// The values of one column of a form's grid, in display order.
        /// </summary>
        private static string[] Column(Form oForm, string szColumn)
        {
            return Harness.Ui(delegate
            {
                DataGridView oGrid = Harness.Find<DataGridView>(oForm, "view_main");
                // Convert.ToString turns null cells into empty strings, so the arrays hold no
                // nulls.
                return oGrid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[szColumn].Value)).ToArray();
            });
        }

        private static string FloatOf(WaitInOutStorageForm oForm, string szOrderId)
        {
            string[] ids = Column(oForm, MyKeys.WaitInOutStorage_res_id);
            // Finds the order's row by id and returns its P/L cell; an id not listed gives index
            // -1 and the array access throws.
            return Column(oForm, MyKeys.WaitInOutStorage_res_floatpl)[Array.IndexOf(ids, szOrderId)];
        }

        /// <summary>
        /// Raises a context menu's ItemClicked for one of its items, as a click on it does.
        /// </summary>
        private static void ClickMenuItem(Form oForm, string szMenu, string szItem)
        {
            ContextMenuStrip oMenu = Harness.Field<ContextMenuStrip>(oForm, szMenu);
            // Calls the handler named after the menu plus "_ItemClicked", with the menu as sender
            // and the named item as the clicked one.
            Harness.Call(oForm, szMenu + "_ItemClicked", oMenu, new ToolStripItemClickedEventArgs(oMenu.Items[szItem]));
        }

        /// <summary>
        /// Picks a row of the storage monitor, opens its menu, applies for a schedule from it
        /// through 申请排期, and returns the dialog's range, goods and answer.
        /// </summary>
        private static string[] ApplyFromRow(WaitInOutStorageForm oForm, int iRow, decimal dbQty, decimal dbPrice)
        {
            Assert.True(Harness.Ui(delegate
            {
                DataGridView oGrid = Harness.Find<DataGridView>(oForm, "view_main");
                oGrid.ClearSelection();
                oGrid.Rows[iRow].Selected = true;
                ContextMenuStrip oMenu = Harness.Field<ContextMenuStrip>(oForm, "menu_view");
                // Runs the menu's Opening handler, which decides from the selected row whether
                // 申请排期 is available.
                Harness.Call(oForm, "menu_view_Opening", oMenu, new System.ComponentModel.CancelEventArgs());
                return oMenu.Items["menuitem_schedule"].Available;
            }), "the menu offers no 申请排期");
            // Posted because the item opens a modal dialog.
            Harness.UiPost(() => ClickMenuItem(oForm, "menu_view", "menuitem_schedule"));
            ScheduleApplyForm oApply = Harness.WaitForForm<ScheduleApplyForm>();
            // The third slot is left null and filled later with the answer.
            string[] shown = Harness.Ui(() => new[] { Harness.Find<Label>(oApply, "l_qty_desc").Text, Harness.Find<ComboBox>(oApply, "cbb_contract").Text, null });
            Harness.UiPost(delegate
            {
                // Types the values instead of setting them, so the dialog sees real text input.
                Harness.Type(Harness.Find<NumericUpDown>(oApply, "nud_qty"), dbQty.ToString());
                Harness.Type(Harness.Find<NumericUpDown>(oApply, "nud_price"), dbPrice.ToString());
                Harness.Find<Button>(oApply, "b_submit").PerformClick();
            });
            // Reads and answers the message box that submitting shows.
            shown[2] = Harness.AnswerMessageBox();
            // Released once closed: under Mono an undisposed one is laid out by the finalizer.
            Assert.True(Harness.WaitUntil(() => oApply.IsDisposed), "the dialog was not released");
            // Holds the range label, the goods name and the message text, in that order.
            return shown;
        }
        #endregion
    }
}

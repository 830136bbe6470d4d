/*
 * Drives the logged-in main window from Harness.MainWindow against the shared test server. Private
 * fields and handlers are reached through Harness.Field and Harness.Call on the UI thread, and the
 * server is steered through Harness.Admin. Bus events come from separate HSMessageClient instances
 * or from direct MsgResponse calls; socket frames come from invoking the SocketConnect receive
 * handler. Because the window, GlobalInfo and the server are shared, each test puts back what it
 * changed in finally. Outcomes that only write a log line are read from the day's log file past a
 * length saved beforehand.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J01 (missing system.xml), J20-J29, J32: the main window's own jobs — server links, reconnect,
    /// connection state, market status and restarts, session loss, exit, tray, hidden links, toolbar
    /// drag — on the shared stand-in.
    /// </summary>
    public class MainWindowJobTests
    {
        #region J20, J21 线路
        [Fact]
        public void J20_LinkMenu_ChecksTheCurrentLink_AndPickingAnotherMovesTheSocketThere()
        {
            // Link 1 is the live link and the dead one is added as id 2, so the menu items map to
            // ids 1 and 2 in that order. Clicking the current link while connected must leave the
            // very same socket object. Clicking the dead link must make it current and build a new
            // socket.
            MainForm oMain = Harness.MainWindow();
            MyServiceLink oDead = AddDeadLink(oMain);
            try
            {
                ContextMenuStrip oMenu = Harness.Field<ContextMenuStrip>(oMain, "cms_service");
                // Clicking the connection item opens cms_service; its check marks must show link 1
                // as current and the dead link unchecked.
                Harness.Ui(() => Harness.ToolItem(oMain, "tsb_connect_info").PerformClick());
                Assert.Equal(new[] { true, false }, Harness.Ui(() => oMenu.Items.Cast<ToolStripMenuItem>().Select(item => item.Checked).ToArray()));
                Harness.Ui(() => oMenu.Close());

                // The link in use, while connected: nothing happens, the socket stays.
                object oSocket = Socket();
                Harness.Ui(() => Click(oMenu, oMenu.Items[0]));
                // The one-second pause gives any unwanted rebuild time to replace the socket
                // before Assert.Same checks it.
                System.Threading.Thread.Sleep(1000);
                Assert.Same(oSocket, Socket());
                Assert.Equal(1, GlobalInfo.g_oCurSelService.CurSelLinkId);

                // The link in use, set as the current one again: it stays current.
                Harness.Ui(() => GlobalInfo.g_oCurSelService.CurSelLinkId = 1);
                Assert.Equal(1, GlobalInfo.g_oCurSelService.CurSelLinkId);

                // Another link: it becomes the current one and the socket is rebuilt on it.
                Harness.Ui(() => Click(oMenu, oMenu.Items[1]));
                Assert.Equal(oDead.m_lId, GlobalInfo.g_oCurSelService.CurSelLinkId);
                // Socket() is null while the rebuild is under way, so the wait needs a non-null
                // socket that differs from the old one.
                Assert.True(Harness.WaitUntil(() => Socket() != null && Socket() != oSocket), "the socket was not rebuilt");
            }
            finally
            {
                // RemoveLink first waits for the failover back to link 1 that the dead link
                // forces, so the next test starts connected.
                RemoveLink(oMain, oDead);
            }
        }

        [Fact]
        public void J21_ALostSocket_FailsOverToTheNextLinkOnTheRetryTimer()
        {
            MainForm oMain = Harness.MainWindow();
            MyServiceLink oDead = AddDeadLink(oMain);
            try
            {
                ContextMenuStrip oMenu = Harness.Field<ContextMenuStrip>(oMain, "cms_service");
                // Picking the dead link makes its socket fail, which starts the failover this test
                // waits for.
                Harness.Ui(() => Click(oMenu, oMenu.Items[1]));
                Assert.Equal(oDead.m_lId, GlobalInfo.g_oCurSelService.CurSelLinkId);

                // The dead link's socket closes, the retry timer switches to the next link (the
                // live one), and the socket opens there; the timer then stops at 1 s again.
                Assert.True(Harness.WaitUntil(() => GlobalInfo.g_oCurSelService.CurSelLinkId == 1 && SocketState() == "Open"), "no failover");
                // Interval is checked along with Enabled, so a retry interval left at anything
                // other than 1000 ms fails the test.
                Timer oTimer = Harness.Field<Timer>(oMain, "timer_reconnect");
                Assert.True(Harness.WaitUntil(() => !oTimer.Enabled && oTimer.Interval == 1000));
            }
            finally
            {
                RemoveLink(oMain, oDead);
            }
        }

        private static MyServiceLink AddDeadLink(MainForm oMain)
        {
            MyServiceLink oLink = new MyServiceLink();
            oLink.m_lId = 2;
            oLink.m_szName = "dead";
            oLink.m_szUrl = "127.0.0.1";
            oLink.m_iPort = Harness.FreePort();
            GlobalInfo.g_oCurSelService.m_dirLinks[oLink.m_lId] = oLink;
            RebuildLinkMenu(oMain);
            return oLink;
        }

        private static void RemoveLink(MainForm oMain, MyServiceLink oLink)
        {
            // The wait's result is ignored, so the link is removed even if failover did not happen
            // before the timeout.
            Harness.WaitUntil(() => GlobalInfo.g_oCurSelService.CurSelLinkId == 1 && SocketState() == "Open");
            GlobalInfo.g_oCurSelService.m_dirLinks.Remove(oLink.m_lId);
            RebuildLinkMenu(oMain);
        }

        /// <summary>
        /// The link menu as MainForm builds it after login (InitServiceInfo).
        /// </summary>
        private static void RebuildLinkMenu(MainForm oMain)
        {
            Harness.Ui(delegate
            {
                // The menu is emptied before InitServiceInfo refills it, so its items match
                // m_dirLinks one for one, as the index-based clicks expect.
                Harness.Field<ContextMenuStrip>(oMain, "cms_service").Items.Clear();
                Harness.Call(oMain, "InitServiceInfo");
            });
        }
        #endregion

        #region J22 连接状态
        [Fact]
        public void J22_SocketStateEvents_SwapTheStatusIcon_StartAndStopTheRetryTimer_AndPlayTheAlerts()
        {
            MainForm oMain = Harness.MainWindow();
            Timer oTimer = Harness.Field<Timer>(oMain, "timer_reconnect");
            ToolStripItem oIcon = Harness.Ui(() => Harness.ToolItem(oMain, "tsb_connect_info"));
            System.Drawing.Image oBefore = Harness.Ui(() => oIcon.Image);
            // A second bus client plays the part of SocketConnect. Images are compared by
            // reference, so any new Image object counts as a swap.
            HSMessageClient oClient = new HSMessageClient();
            try
            {
                oClient.Identity = "J22";
                oClient.Connect(HSMessageServer.ServerSite);

                // As SocketConnect broadcasts the socket's state changes on the bus.
                BroadcastState(oClient, WebSocket4Net.WebSocketState.Closed);
                // Closed must enable timer_reconnect and change the icon away from the one
                // captured before.
                Assert.True(Harness.WaitUntil(() => oTimer.Enabled && oIcon.Image != oBefore), "Closed did not start the retry");
                System.Drawing.Image oLost = Harness.Ui(() => oIcon.Image);

                BroadcastState(oClient, WebSocket4Net.WebSocketState.Open);
                // Open must stop the timer and show an icon other than the lost one. It must also
                // put the interval back to 1000 ms and the retry count to 0.
                Assert.True(Harness.WaitUntil(() => !oTimer.Enabled && oIcon.Image != oLost), "Open did not stop the retry");
                Assert.Equal(1000, Harness.Ui(() => oTimer.Interval));
                Assert.Equal(0, Harness.Ui(() => Harness.Field<int>(oMain, "m_iReconnectServiceCount")));
            }
            finally
            {
                oClient.Dispose();
            }
        }

        /// <summary>
        /// The sign uses g_MsgFormat_Post with only an id and a type. The content is the same
        /// event-args type the socket raises.
        /// </summary>
        private static void BroadcastState(HSMessageClient oClient, WebSocket4Net.WebSocketState state)
        {
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.WebSocketState, (int)enMessageType.Event);
            msg.Content = new WebSocket4Net.ConnectStateChangeEventArgs(state);
            oClient.Broadcast(msg.oMessageDocument);
        }
        #endregion

        #region J23 市场状态与服务器时间
        [Theory]
        [InlineData(6, "节间休息")]
        [InlineData(42, "42")]
        public void J23_MarketStatusPush_ChangesTheTicker_AndTheClockShowsServerTime(int iStatus, string szText)
        {
            // Status 6 must show its named text, and 42, which has no name, must show the number
            // itself, each between the fixed prefix and the opening bracket. The status is set
            // through the server, so the text arrives by push.
            MainForm oMain = Harness.MainWindow();
            HSScrollingText oTicker = Harness.Field<HSScrollingText>(oMain, "ntScrollingText");
            try
            {
                SetStatus(iStatus);
                Assert.True(Harness.WaitUntil(() => oTicker.ScrollText.StartsWith("温馨提示：" + szText + " 【")), "ticker: " + Harness.Ui(() => oTicker.ScrollText));
                Assert.Equal(iStatus, GlobalInfo.g_iMarketStatus);
            }
            finally
            {
                // Status 5 is restored even after a failed assertion, and the wait keeps the next
                // test from seeing the old status.
                SetStatus(5);
                Harness.WaitUntil(() => GlobalInfo.g_iMarketStatus == 5);
            }

            // The clock, every second: local time shifted by the heartbeat's server-time delay.
            ToolStripItem oClock = Harness.Ui(() => Harness.ToolItem(oMain, "tsl_servicetime_value"));
            Assert.True(Harness.WaitUntil(delegate
            {
                DateTime dtClock;
                // The label must parse in the exact format and lie within 3 s of local time plus
                // g_dbServerTimeDelay. For example, with a delay of 2 s and a local time of
                // 10:00:00, it should read about 10:00:02. The margin covers the once-a-second
                // refresh and the gap between reading the label and the check.
                return DateTime.TryParseExact(oClock.Text, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out dtClock)
                    && Math.Abs((dtClock - DateTime.Now.AddSeconds(GlobalInfo.g_dbServerTimeDelay)).TotalSeconds) < 3;
            }, 5000), "clock: " + Harness.Ui(() => oClock.Text));
        }
        #endregion

        #region J24 开市准备完成、结算完成时重启
        [Theory]
        [InlineData(2, "开市准备完毕,需重启客户端!\r\n点[确认]重启，点[取消]关闭!", DialogResult.OK)]
        [InlineData(10, "结算完毕,需重启客户端!\r\n点[确认]重启，点[取消]关闭!", DialogResult.Cancel)]
        public void J24_OpenReadyOrSettled_LogsOutAndClosesWithARestartPrompt(int iStatus, string szPrompt, DialogResult answer)
        {
            MainForm oMain = Harness.MainWindow();
            try
            {
                // Pending requests are waited out first, since one answered after the logout
                // raises a second prompt that AnswerBox would meet instead.
                WaitForRequests();
                SetStatus(iStatus);
                // The prompt is answered with the case's answer. OK must set Program.g_bRestart
                // and Cancel must leave it false; either way the window closes and the logout ends
                // the socket.
                Assert.Equal(szPrompt, Harness.AnswerBox(answer));
                Assert.True(Harness.WaitUntil(() => oMain.IsDisposed), "the window stayed open");
                Assert.Equal(answer == DialogResult.OK, Program.g_bRestart);
                // The logout reached the stand-in: it ended the session and closed its socket.
                Assert.True(Harness.WaitUntil(() => SocketState() == "Closed"), "the socket stayed open");
            }
            finally
            {
                // Status 5 is set back before the window is closed, so later tests do not start
                // from open-ready or settled.
                SetStatus(5);
                Harness.CloseMainWindow();
            }
        }

        /// <summary>
        /// Only a change between two known statuses to open-ready (2) or settled (10) closes the
        /// window; the first status seen (-1 before it) is only recorded.
        /// </summary>
        [Theory]
        [InlineData(-1, 2)]
        [InlineData(2, 2)]
        [InlineData(5, 6)]
        public void MarketStatus_WithoutAChangeToOpenReadyOrSettled_KeepsTheWindowOpen(int iBefore, int iStatus)
        {
            MainForm oMain = Harness.MainWindow();
            try
            {
                // Read at once, on the UI thread: the stand-in's own status pushes may follow.
                Assert.Equal(iStatus, Harness.Ui(delegate
                {
                    // The previous status is set and MsgResponse is called within one UI-thread
                    // call, so no push lands in between. In the cases, -1 then 2 is the first
                    // status and is only recorded, 2 then 2 is no change, and 5 then 6 is a change
                    // to neither 2 nor 10.
                    GlobalInfo.g_iMarketStatus = iBefore;
                    oMain.MsgResponse(MarketStatusMessage(iStatus));
                    return GlobalInfo.g_iMarketStatus;
                }));
                Assert.True(Harness.Ui(() => oMain.Visible && !oMain.IsDisposed));
                Assert.False(Harness.Field<bool>(oMain, "m_bIsOpeningComplete") || Harness.Field<bool>(oMain, "m_bIsReckonComplete"));
            }
            finally
            {
                // This resets the global directly, without a push, so the next test reads trading
                // status.
                GlobalInfo.g_iMarketStatus = 5;
            }
        }

        /// <summary>
        /// A push whose handling fails (a depth push without a body) or that carries no status (a
        /// notice without rows) neither holds up the pushes behind it nor raises a status event:
        /// the next notice's status is the one broadcast.
        /// </summary>
        [Theory]
        [InlineData("{\"hd\":{\"pi\":2,\"rid\":0}}")]
        [InlineData("{\"hd\":{\"pi\":15257,\"rid\":0},\"bd\":{\"no\":[]}}")]
        public void MarketStatus_ABadOrEmptyPush_NeitherBlocksTheNextNorIsBroadcast(string szPush)
        {
            Harness.MainWindow();
            // A known status: one without rows would otherwise differ from it and be broadcast.
            Assert.True(Harness.WaitUntil(() => GlobalInfo.g_iMarketStatus != -1));
            // lstContent collects the Content of each message this client receives; the lock
            // guards it between the receive handler and the test thread.
            System.Collections.Generic.List<object> lstContent = new System.Collections.Generic.List<object>();
            HSMessageClient oClient = new HSMessageClient();
            try
            {
                oClient.Identity = "MarketStatusPush";
                oClient.MessageReceived += delegate (object sender, MessageEventArgs e)
                {
                    lock (lstContent)
                        lstContent.Add(((HSMessageStruct)e.Message.Annex).Content);
                };
                oClient.Connect(HSMessageServer.ServerSite);
                // The client subscribes to the market-status event sign, so it receives each
                // market-status event broadcast on the bus.
                oClient.Subscibe(string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeMarketStatus, (int)enMessageType.Event));

                // As the socket delivers them: the push, then a notice of a new status (42).
                Push(szPush);
                Push(Notice(42));
                // Success needs status 42 from the notice behind the push. The next check then
                // requires every received content to be a MarketStatusInfo, so a broadcast made
                // for the bad or empty push fails the test.
                Assert.True(Harness.WaitUntil(delegate
                {
                    lock (lstContent)
                        return lstContent.OfType<MarketStatusInfo>().Any(info => info.m_iStatus == 42);
                }, 5000), "the notice behind the push was not broadcast");
                lock (lstContent)
                    Assert.All(lstContent, content => Assert.IsType<MarketStatusInfo>(content));
            }
            finally
            {
                oClient.Dispose();
                // Trading (5) again, once the window has taken 42.
                Harness.WaitUntil(() => GlobalInfo.g_iMarketStatus == 42, 2000);
                // Pushing 5 only after 42 has been taken makes 5 the last status handled.
                Push(Notice(5));
                Harness.WaitUntil(() => GlobalInfo.g_iMarketStatus == 5, 2000);
            }
        }

        /// <summary>
        /// Builds a frame in the shape SocketConnect receives: a header with rid 0, and one row in
        /// no that carries mtstatus and a trade date.
        /// </summary>
        private static string Notice(int iStatus)
        {
            return "{\"hd\":{\"pi\":15257,\"rid\":0},\"bd\":{\"no\":[{\"mtstatus\":" + iStatus + ",\"tedate\":\"2024-01-02\"}]}}";
        }

        /// <summary>
        /// Invokes SocketConnect's private receive handler with a null sender, as though the socket
        /// had delivered the frame.
        /// </summary>
        private static void Push(string szFrame)
        {
            Harness.Call(Program.g_SocketConnect, "oWebSocket_MessageReceived", null, new WebSocket4Net.MessageReceivedEventArgs(szFrame));
        }

        /// <summary>
        /// Builds the bus message the window gets for a market-status notice, with the same sign
        /// the push test subscribes to, so MsgResponse can be fed it directly.
        /// </summary>
        private static HSMessageStruct MarketStatusMessage(int iStatus)
        {
            MarketStatusInfo info = new MarketStatusInfo();
            info.m_iStatus = iStatus;
            info.m_szTradeDate = "2024-01-02";
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeMarketStatus, (int)enMessageType.Event);
            msg.Content = info;
            return msg;
        }

        private static void SetStatus(int iStatus)
        {
            // Sends the new mtstatus to the shared server's status command. The window learns of
            // it only through the server's push, so callers wait for the effect.
            Harness.Admin(Harness.SharedServerPort, "status", "{\"mtstatus\":" + iStatus + "}");
        }
        #endregion

        #region J25 会话异常
        [Fact]
        public void J25_Kick_ShowsTheServersReason_AndOkAsksForARestart()
        {
            MainForm oMain = Harness.MainWindow();
            try
            {
                // The server's kick for risk01 ends the session. The prompt must carry the
                // server's message and error code [-101] ahead of the restart choice.
                Harness.Admin(Harness.SharedServerPort, "kick", "{\"an\":\"risk01\"}");
                Assert.Equal("会话已被服务端结束，请重新登录 [-101]\r\n点[确认]重启，点[取消]关闭!", Harness.AnswerBox());
                Assert.True(Harness.WaitUntil(() => oMain.IsDisposed), "the window stayed open");
                // A restart is expected, and both the login flag and the session-failure flag must
                // reflect the lost session.
                Assert.True(Program.g_bRestart);
                Assert.False(GlobalInfo.g_oLoginInfo.m_bIsLogin);
                Assert.True(GlobalInfo.m_bIsSessionFailure);
            }
            finally
            {
                Harness.CloseMainWindow();
            }
        }

        /// <summary>
        /// A session-loss notice without the server's error falls back to "会话异常!"; one that
        /// arrives when no session is open is ignored.
        /// </summary>
        [Theory]
        [InlineData(true, "会话异常!\r\n点[确认]重启，点[取消]关闭!")]
        [InlineData(false, null)]
        public void SessionLoss_WithoutTheServersReason_SaysSessionError_AndIsIgnoredWithoutASession(bool bLoggedIn, string szPrompt)
        {
            MainForm oMain = Harness.MainWindow();
            try
            {
                // Only m_bIsLogin changes between the cases. The message carries no content, so
                // the prompt has no server reason to show.
                GlobalInfo.g_oLoginInfo.m_bIsLogin = bLoggedIn;
                HSMessageStruct msg = new HSMessageStruct();
                msg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeNotLogin, (int)enMessageType.Event);
                // The call is posted so the test thread stays free to answer any prompt
                // MsgResponse raises.
                Harness.UiPost(() => oMain.MsgResponse(msg));
                if (szPrompt != null)
                {
                    Assert.Equal(szPrompt, Harness.AnswerBox(DialogResult.Cancel));
                    Assert.True(Harness.WaitUntil(() => oMain.IsDisposed), "the window stayed open");
                    Assert.False(Program.g_bRestart);
                }
                else
                {
                    // Half a second gives an unwanted prompt or flag time to appear before the
                    // window is checked.
                    System.Threading.Thread.Sleep(500);
                    Assert.True(Harness.Ui(() => oMain.Visible && !GlobalInfo.m_bIsSessionFailure));
                }
            }
            finally
            {
                // The login flag is restored in every case; the window is closed only when it was
                // meant to close.
                GlobalInfo.g_oLoginInfo.m_bIsLogin = true;
                if (szPrompt != null)
                    Harness.CloseMainWindow();
            }
        }

        /// <summary>
        /// Waits until the business centre has no request in flight: one answered after the
        /// logout gets "-101" and raises a second, session-loss prompt.
        /// </summary>
        private static void WaitForRequests()
        {
            // m_oQueryList holds the business centre's pending requests. The second wait, after a
            // 500 ms pause, also covers a request sent just after the first wait saw the list
            // empty.
            System.Collections.ArrayList arrQuery = Harness.Field<System.Collections.ArrayList>(Program.g_BizComm, "m_oQueryList");
            Assert.True(Harness.WaitUntil(() => arrQuery.Count == 0));
            System.Threading.Thread.Sleep(500);
            Assert.True(Harness.WaitUntil(() => arrQuery.Count == 0));
        }
        #endregion

        #region J26, J27 退出与托盘
        [Fact]
        public void J26_Exit_CancelKeepsTheWindow_OkLogsOutAndCloses()
        {
            MainForm oMain = Harness.MainWindow();
            try
            {
                WaitForRequests();
                // Click raises the strip's ItemClicked for the logout item. The call is posted
                // because the confirm box holds the UI call open until AnswerBox answers it.
                Harness.UiPost(() => Click(Harness.Field<ToolStrip>(oMain, "ts_monitor"), Harness.ToolItem(oMain, "tsb_login_out")));
                Assert.Equal("您确定要退出应用程序?", Harness.AnswerBox(DialogResult.Cancel));
                // The pause gives a close that wrongly followed Cancel time to happen before the
                // window and socket are checked.
                System.Threading.Thread.Sleep(300);
                Assert.True(Harness.Ui(() => oMain.Visible && !oMain.IsDisposed));
                Assert.Equal("Open", SocketState());

                // The tray menu's 退出 takes the same way out.
                Harness.UiPost(() => Click(Harness.Field<ContextMenuStrip>(oMain, "menu_notify"), Harness.Field<ToolStripMenuItem>(oMain, "menuitem_close")));
                Assert.Equal("您确定要退出应用程序?", Harness.AnswerBox(DialogResult.OK));
                Assert.True(Harness.WaitUntil(() => oMain.IsDisposed), "the window stayed open");
                Assert.False(Program.g_bRestart);
                // Only the business centre is told; the stand-in ends the session and closes its socket.
                Assert.True(Harness.WaitUntil(() => SocketState() == "Closed"), "the logout did not reach the stand-in");
            }
            finally
            {
                Harness.CloseMainWindow();
            }
        }

        [Fact]
        public void J27_TrayDoubleClick_BringsTheWindowToTheFrontWithoutKeepingItOnTop()
        {
            MainForm oMain = Harness.MainWindow();
            NotifyIcon oTray = Harness.Field<NotifyIcon>(oMain, "notifyIcon");
            // The tray icon must be visible and carry the window's title.
            Assert.True(Harness.Ui(() => oTray.Visible && oTray.Text == oMain.Text));

            // The double-click handler is called directly. The window must end up visible and not
            // topmost, so bringing it forward must not leave TopMost set.
            Harness.Ui(() => Harness.Call(oMain, "notifyIcon_DoubleClick", oTray, EventArgs.Empty));
            Assert.True(Harness.Ui(() => oMain.Visible && !oMain.TopMost));
        }
        #endregion

        #region J28, J29, J32 隐藏按钮与拖动
        [Fact]
        public void J28_ContactUs_WithoutACompanyUrl_OnlyLogsTheFailure()
        {
            MainForm oMain = Harness.MainWindow();
            // The log length is taken before the click, so only lines written after it are
            // searched for the handler's name.
            long lLog = LogLength();
            Harness.Ui(() => Click(Harness.Field<ToolStrip>(oMain, "ts_monitor"), Harness.ToolItem(oMain, "tsb_about")));
            Assert.Contains("toolStrip_tool_ItemClicked", LogSince(lLog));
            Assert.True(Harness.Ui(() => oMain.Visible));
        }

        [Fact]
        public void J29_Help_WithoutABrowser_OnlyLogsTheFailure()
        {
            MainForm oMain = Harness.MainWindow();
            long lLog = LogLength();
            Harness.Ui(() => Harness.Call(oMain, "pb_help_Click", oMain, EventArgs.Empty));
            Assert.Contains("pb_help_Click", LogSince(lLog));
            Assert.True(Harness.Ui(() => oMain.Visible));
        }

        [Fact]
        public void J32_DraggingTheToolbar_OnlyLogsTheWin32Failure()
        {
            MainForm oMain = Harness.MainWindow();
            long lLog = LogLength();
            Harness.Ui(delegate
            {
                // The window is put in normal state first, then a left press is sent at x 600, y
                // 10 of ts_monitor. The handler's failure must appear in the log while the window
                // and the login stay as they were.
                oMain.WindowState = FormWindowState.Normal;
                Harness.Call(Harness.Field<ToolStrip>(oMain, "ts_monitor"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 600, 10, 0));
            });
            Assert.Contains("toolStrip_tool_MouseDown", LogSince(lLog));
            Assert.True(Harness.Ui(() => oMain.Visible && GlobalInfo.g_oLoginInfo.m_bIsLogin));
        }
        #endregion

        #region J01 system.xml
        /// <summary>
        /// A missing or empty config\system.xml leaves the default title, without an error.
        /// </summary>
        [Theory]
        [InlineData(null, "示例现货订单挂牌排期系统-结算会员风控")]
        [InlineData("", "示例现货订单挂牌排期系统-结算会员风控")]
        [InlineData("<holysky><system><customname>风控台</customname></system></holysky>", "风控台")]
        public void J01_SystemXml_GivesTheTitle_AndAMissingOrEmptyOneTheDefault(string szXml, string szTitle)
        {
            Harness.EnsureProgram();
            // The path as MySystemXml builds it (with backslashes: without MONO_IOMAP, Mono takes
            // them as part of the file name).
            string szFile = string.Format("{0}\\{1}", GlobalInfo.g_szDomainPath, "config\\system.xml");
            // The current file, or null when there is none, is saved so that finally can restore
            // it or delete the file again.
            string szSaved = File.Exists(szFile) ? File.ReadAllText(szFile) : null;
            string szName = GlobalInfo.g_szCustomName;
            long lLog = LogLength();
            try
            {
                if (szXml == null)
                    File.Delete(szFile);
                else
                    File.WriteAllText(szFile, szXml);
                // The custom name is cleared before LoadSystem, so a name from an earlier load
                // cannot reach the title when the file gives none.
                GlobalInfo.g_szCustomName = string.Empty;
                new MySystemXml().LoadSystem();

                Assert.Equal(szTitle, Harness.Ui(delegate
                {
                    // A new MainForm, disposed by using, shows the title that SetLanguage picks,
                    // and the shared main window is left alone.
                    using (MainForm oForm = new MainForm())
                    {
                        oForm.SetLanguage();
                        return oForm.Text;
                    }
                }));
                // No log line mentioning MySystemXml may have been written, so a missing or empty
                // file must not be reported as an error.
                Assert.DoesNotContain("MySystemXml", LogSince(lLog));
            }
            finally
            {
                if (szSaved == null)
                    File.Delete(szFile);
                else
                    File.WriteAllText(szFile, szSaved);
                GlobalInfo.g_szCustomName = szName;
            }
        }
        #endregion

        #region 工具
        /// <summary>
        /// A mouse click on an item of a strip: the strip raises ItemClicked. (Under Mono
        /// ToolStripItem.PerformClick raises only the item's own Click, not the strip's ItemClicked.)
        /// </summary>
        private static void Click(ToolStrip oStrip, ToolStripItem oItem)
        {
            Harness.Call(oStrip, "OnItemClicked", new ToolStripItemClickedEventArgs(oItem));
        }

        /// <summary>
        /// The WebSocket of the current SocketConnect (null while it is being rebuilt).
        /// </summary>
        private static object Socket()
        {
            return Harness.Field<object>(Program.g_SocketConnect, "m_oWebSocket");
        }

        private static string SocketState()
        {
            // Gives None when there is no socket, otherwise the State name such as Open or Closed,
            // so waits can compare plain strings.
            WebSocket4Net.WebSocket oSocket = Socket() as WebSocket4Net.WebSocket;
            return oSocket == null ? "None" : oSocket.State.ToString();
        }

        private static string LogFile()
        {
            // The log file is chosen by today's date, inside the log folder under the base
            // directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", DateTime.Now.ToString("yyyyMMdd") + ".log");
        }

        private static long LogLength()
        {
            // Returns zero when no log exists yet, so LogSince then returns everything written
            // afterwards.
            return File.Exists(LogFile()) ? new FileInfo(LogFile()).Length : 0;
        }

        private static string LogSince(long lLength)
        {
            if (!File.Exists(LogFile()))
                return string.Empty;
            byte[] arrLog = File.ReadAllBytes(LogFile());
            // The saved length is a byte offset, so the tail is cut from the bytes before decoding
            // as UTF-8. For example, 1200 bytes before and 1500 now yields the last 300 bytes.
            return System.Text.Encoding.UTF8.GetString(arrLog, (int)lLength, arrLog.Length - (int)lLength);
        }
        #endregion
    }
}

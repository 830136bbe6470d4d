/*
 * These tests drive the program's real forms and check the second-login WM_COPYDATA reply, the
 * update prompt shown during login, the services file dialogs, link speed tests, the password
 * change and the notice history. Form work runs through Harness.Ui or Harness.UiPost, and modal
 * message boxes are answered from the test thread with Harness.AnswerBox. The tests share the
 * GlobalInfo statics with the shared main window. SavedGlobals captures those statics when it is
 * built and puts them back in Restore. ServicesScope writes a services XML built by TwoServices,
 * reloads it, and restores the file and the statics on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J03 second login (WM_COPYDATA), J04 client update, J05 servers and links, J06 line speed,
    /// J18 password change, J19 notice history.
    /// </summary>
    public class SettingsJobTests
    {
        #region J03 重复登录
        [Fact]
        public void SecondLogin_TheLoggedInMainWindowAnswersOne_ForItsExeAndAccount()
        {
            MainForm oMain = Harness.MainWindow();
            // The account comes from the shared main window's login. The expected key is the
            // executable path, an underscore and the account, so account X gives "<exe>_X".
            string szAccount = GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount;

            // An answer of 1 means the window recognises both this executable and this account.
            Assert.Equal(1, AskMainWindow(oMain, Application.ExecutablePath + "_" + szAccount));
        }

        [Theory]
        [InlineData("another account")]
        [InlineData("another program")]
        [InlineData("no session")]
        public void SecondLogin_TheMainWindowAnswersZero_OtherwiseAndWithoutASession(string szCase)
        {
            MainForm oMain = Harness.MainWindow();
            string szAccount = GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount;
            string szContent = Application.ExecutablePath + "_" + szAccount;
            // "another account" appends "9", so the key differs from the logged-in one by a single
            // trailing character.
            if (szCase == "another account")
                szContent = Application.ExecutablePath + "_" + szAccount + "9";
            else if (szCase == "another program")
                szContent = "/opt/other/Risk.exe_" + szAccount;
            try
            {
                // Only "no session" clears the login flag. In that case the content is still the
                // exact matching key, which shows that a missing session alone makes the answer
                // zero.
                GlobalInfo.g_oLoginInfo.m_bIsLogin = szCase != "no session";

                Assert.Equal(0, AskMainWindow(oMain, szContent));
            }
            finally
            {
                // The flag is set back to true even if the assert fails, because later tests rely
                // on the shared main window still being logged in.
                GlobalInfo.g_oLoginInfo.m_bIsLogin = true;
            }
        }

        /// <summary>
        /// Sends WM_COPYDATA with the content, as a second instance does, to the window's DefWndProc
        /// and returns its answer.
        /// </summary>
        private static int AskMainWindow(MainForm oMain, string szContent)
        {
            // The window's Handle and its window procedure belong to the UI thread, so the whole
            // exchange runs inside Harness.Ui.
            return Harness.Ui(delegate
            {
                CopyDataStruct cds = new CopyDataStruct();
                cds.m_szContent = szContent;
                // cbData is the UTF-8 byte count plus one for a terminating zero. For example,
                // "ab" gives 3.
                cds.cbData = Encoding.UTF8.GetByteCount(szContent) + 1;
                // The struct is copied into an unmanaged block, so lParam points at it the way a
                // real WM_COPYDATA sender's pointer would.
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyDataStruct)));
                try
                {
                    // The last argument is false because the block is freshly allocated and holds
                    // no earlier structure to free.
                    Marshal.StructureToPtr(cds, lParam, false);
                    object[] args = { Message.Create(oMain.Handle, MyNativeMethods.WM_COPYDATA, IntPtr.Zero, lParam) };
                    // DefWndProc is protected and takes the Message by ref. After the reflective
                    // Invoke, the updated message is found in args[0], not in the original local.
                    typeof(MainForm).GetMethod("DefWndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oMain, args);
                    return ((Message)args[0]).Result.ToInt32();
                }
                finally
                {
                    // DestroyStructure releases what StructureToPtr allocated for the struct's
                    // fields before FreeHGlobal frees the block itself. The finally block makes
                    // this happen even when the call throws.
                    Marshal.DestroyStructure(lParam, typeof(CopyDataStruct));
                    Marshal.FreeHGlobal(lParam);
                }
            });
        }
        #endregion

        #region J04 升级
        [Fact]
        public void Update_SuggestedAndDeclined_DownloadsTheUpdaterAndLogsIn()
        {
            try
            {
                string szBox;
                // Flag 1 with the working "/update" URL and no local UpdateList.xml, declined with
                // Cancel. The expected result is the update question, a completed login, and the
                // updater and a download entry present in the program folder.
                DialogResult result = LoginWithUpdate(1, "/update", null, DialogResult.Cancel, out szBox);

                Assert.Equal("需要升级, 是否现在升级?", szBox);
                Assert.Equal(DialogResult.OK, result);
                Assert.True(File.Exists(GlobalInfo.g_szDomainPath + "\\AutoUpdate.exe"));
                Assert.Contains(Directory.GetFileSystemEntries(GlobalInfo.g_szDomainPath), e => Path.GetFileName(e).StartsWith("update_download_"));
            }
            finally
            {
                // Removing the updater, the download entries and any UpdateList.xml keeps later
                // update tests from finding leftovers.
                DeleteUpdateFiles();
            }
        }

        /// <summary>
        /// Flag 0 with "/update" gives the update-needed message and stops the login with Cancel
        /// even though the box is answered OK. The "/noupdate" path gives the
        /// config-download-failure message and the login still ends with OK.
        /// </summary>
        [Theory]
        [InlineData(0, "/update", null, "需要升级", DialogResult.Cancel)]
        [InlineData(0, "/noupdate", null, "下载升级配置文件失败", DialogResult.OK)]
        public void Update_Outcomes_SayWhyAndOnlyAMandatoryUpdateStopsTheLogin(int iFlag, string szUrlPath, string szLocalVersion, string szMessage, DialogResult expected)
        {
            try
            {
                string szBox;
                DialogResult result = LoginWithUpdate(iFlag, szUrlPath, szLocalVersion, DialogResult.OK, out szBox);

                Assert.Equal(szMessage, szBox);
                Assert.Equal(expected, result);
            }
            finally
            {
                DeleteUpdateFiles();
            }
        }

        /// <summary>
        /// Logs risk02 in through LoginForm on a stand-in whose login reply carries the update flag
        /// and URL, with the given local UpdateList.xml version (null: none); answers the update box.
        /// </summary>
        private static DialogResult LoginWithUpdate(int iFlag, string szUrlPath, string szLocalVersion, DialogResult answer, out string szBox)
        {
            Harness.EnsureProgram();
            // A unique temp name per call, so the server's data file never collides between runs.
            string szData = Path.Combine(Path.GetTempPath(), "settingsjob_" + Guid.NewGuid().ToString("N") + ".json");
            string szText = File.ReadAllText(Path.Combine(Harness.RepoRoot(), "stubs", "server", "data.json"));
            // The flag value and the update URL path are swapped into the server data text. The
            // assert below fails if the file no longer contains either pattern, because then
            // nothing would change.
            string szChanged = szText.Replace("\"uflag\": 2,", "\"uflag\": " + iFlag + ",").Replace("\"http://{host}/update\"", "\"http://{host}" + szUrlPath + "\"");
            Assert.NotEqual(szText, szChanged);
            File.WriteAllText(szData, szChanged);
            if (szLocalVersion != null)
            {
                File.WriteAllText(GlobalInfo.g_szDomainPath + "UpdateList.xml", "<AutoUpdater><Application><Version>" + szLocalVersion + "</Version></Application></AutoUpdater>");
            }

            int iPort;
            // The server is started with its tick set to 0 and with the edited data file. The
            // chosen port comes back through iPort.
            Process oServer = Harness.StartServer(string.Format("--tick 0 --data \"{0}\"", szData), out iPort);
            // The globals are captured before UseServer and the fresh LoginInfo change them, so
            // Restore puts the main window's session back.
            SavedGlobals saved = new SavedGlobals();
            try
            {
                Harness.UseServer(iPort);
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                LoginForm oForm = Harness.OpenLoginForm("risk02", "654321");
                // UiPost is used because the click raises a modal box. A blocking Ui call would
                // wait forever, while AnswerBox answers the box from the test thread and returns
                // its text.
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_login").PerformClick());
                szBox = Harness.AnswerBox(answer);
                Assert.True(Harness.WaitUntil(() => oForm.DialogResult != DialogResult.None), "the login did not end");
                // DialogResult is read before Close, on the UI thread, and the form is then closed
                // so it doesn't linger into other tests.
                return Harness.Ui(delegate { DialogResult result = oForm.DialogResult; oForm.Close(); return result; });
            }
            finally
            {
                // Cleanup stops the server first, then restores the globals, then deletes the temp
                // data file. This runs even when the login assertions fail.
                Harness.StopServer(oServer);
                saved.Restore();
                File.Delete(szData);
            }
        }

        /// <summary>
        /// What CheckUpdate leaves in the program folder, and a local UpdateList.xml.
        /// </summary>
        private static void DeleteUpdateFiles()
        {
            // Entries are matched by name fragments. A matching directory is deleted recursively
            // and a matching file is simply deleted.
            foreach (string szEntry in Directory.GetFileSystemEntries(GlobalInfo.g_szDomainPath))
            {
                string szName = Path.GetFileName(szEntry);
                if (szName.Contains("update_download") || szName.EndsWith("AutoUpdate.exe") || szName == "UpdateList.xml")
                {
                    if (Directory.Exists(szEntry))
                        Directory.Delete(szEntry, true);
                    else
                        File.Delete(szEntry);
                }
            }
        }
        #endregion

        #region J05 网络设置
        [Fact]
        public void NetworkSettings_SelectingLinkAndServiceAndRenaming_ReloadTheLoginWindowOnConfirm()
        {
            // Ports 8080 and 8081 only fill the file here, and this test never connects to them.
            using (ServicesScope scope = new ServicesScope(TwoServices(8080, 8081)))
            {
                LoginForm oLogin = Harness.Ui(delegate { LoginForm form = new LoginForm(); form.Show(); return form; });
                try
                {
                    // Before any change, the login combo lists the services in file order, with 甲
                    // first.
                    Assert.Equal(new[] { "甲", "乙" }, Harness.Ui(() => Items(Harness.Find<ComboBox>(oLogin, "cb_service"))));
                    bool bReturned = false;
                    // b_netset opens ServiceSetForm modally, so the click is posted. bReturned
                    // turns true only after that dialog closes.
                    Harness.UiPost(delegate { Harness.Find<Button>(oLogin, "b_netset").PerformClick(); bReturned = true; });
                    ServiceSetForm oSet = Harness.WaitForForm<ServiceSetForm>();
                    DataGridView services = Harness.Find<DataGridView>(oSet, "dataGridView_service");
                    DataGridView links = Harness.Find<DataGridView>(oSet, "dataGridView_link");

                    // Clicking the second link row selects a2. The file is rewritten at once, so
                    // 甲's link select flags read "01" before any save.
                    Harness.Ui(() => ClickRow(links, 1, "OnCellClick"));
                    Assert.Equal("01", scope.Flags("Service[@id='1']/Links/Link"));

                    // Selecting the second service moves the service select flags to "01" and
                    // reloads the link grid with 乙's single link b1.
                    Harness.Ui(() => ClickRow(services, 1, "OnCellClick"));
                    Assert.Equal("01", scope.Flags("Service"));
                    Assert.Equal(new[] { "b1" }, Harness.Ui(() => Column(links, "col_link_name")));

                    // A double click opens ServiceNameForm modally, so it is posted, and the test
                    // then waits for the form.
                    Harness.UiPost(() => ClickRow(services, 1, "OnCellDoubleClick"));
                    ServiceNameForm oName = Harness.WaitForForm<ServiceNameForm>();
                    Assert.Equal("乙", Harness.Ui(() => Harness.Find<TextBox>(oName, "tb_name").Text));
                    Harness.Ui(delegate
                    {
                        Harness.Find<TextBox>(oName, "tb_name").Text = "乙二";
                        // SelectedIndex 1 is the second run mode, which the service grid then
                        // shows as 安全模式.
                        Harness.Find<ComboBox>(oName, "cb_runmode").SelectedIndex = 1;
                        Harness.Find<Button>(oName, "b_save").PerformClick();
                    });
                    Assert.True(Harness.WaitUntil(() => !oName.Visible));
                    Assert.Equal(new[] { "甲", "乙二" }, Harness.Ui(() => Column(services, "col_service_name")));
                    Assert.Equal(new[] { "普通模式", "安全模式" }, Harness.Ui(() => Column(services, "col_runmode")));

                    // Saving closes the dialog. The login combo then reloads with the selected
                    // service (乙二) first and 甲 after it.
                    Harness.Ui(() => Harness.Find<Button>(oSet, "b_save").PerformClick());
                    Assert.True(Harness.WaitUntil(() => bReturned), "the dialog did not return");
                    Assert.Equal(new[] { "乙二", "甲" }, Harness.Ui(() => Items(Harness.Find<ComboBox>(oLogin, "cb_service"))));
                }
                finally
                {
                    Harness.Ui(() => oLogin.Close());
                }
            }
        }

        [Fact]
        public void NetworkSettings_ALinkPickedThenClosed_IsTheOneTheLoginUses()
        {
            // Link a1 points at a free port and a2 at the shared server's port. The login can only
            // succeed if it uses a2, the link picked in the dialog.
            using (new ServicesScope(TwoServices(Harness.FreePort(), Harness.SharedServerPort)))
            {
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                LoginForm oLogin = Harness.OpenLoginForm("risk02", "654321");
                try
                {
                    bool bReturned = false;
                    Harness.UiPost(delegate { Harness.Find<Button>(oLogin, "b_netset").PerformClick(); bReturned = true; });
                    ServiceSetForm oSet = Harness.WaitForForm<ServiceSetForm>();
                    Harness.Ui(() => ClickRow(Harness.Find<DataGridView>(oSet, "dataGridView_link"), 1, "OnCellClick"));
                    // The dialog is closed with b_cancle. The test expects the link picked before
                    // that to still be the one the login uses.
                    Harness.Ui(() => Harness.Find<Button>(oSet, "b_cancle").PerformClick());
                    Assert.True(Harness.WaitUntil(() => bReturned), "the dialog did not return");
                    Harness.Ui(delegate
                    {
                        Harness.Find<ComboBox>(oLogin, "cb_account").Text = "risk02";
                        Harness.Find<TextBox>(oLogin, "tb_password").Text = "654321";
                        Harness.Find<Button>(oLogin, "b_login").PerformClick();
                    });
                    Assert.True(Harness.WaitUntil(() => oLogin.DialogResult == DialogResult.OK), "the login did not go to the picked link");
                }
                finally
                {
                    Harness.Ui(() => oLogin.Close());
                }
            }
        }

        [Fact]
        public void NetworkSettings_HiddenAddAndEditButtons_TheirDialogsStillWriteTheFile()
        {
            using (ServicesScope scope = new ServicesScope(TwoServices(8080, 8081)))
            {
                // Every dialog is shown non-modally inside one UI delegate, so each PerformClick
                // returns and the next dialog can follow.
                Harness.Ui(delegate
                {
                    ServiceNameForm oName = new ServiceNameForm();
                    oName.Show();
                    Harness.Find<TextBox>(oName, "tb_name").Text = "丙";
                    Harness.Find<Button>(oName, "b_save").PerformClick();

                    ServiceLinkSetForm oAdd = new ServiceLinkSetForm();
                    // ServiceId 3 is the service just added as 丙. Its first link is expected to
                    // get id 0, as the assert below reads.
                    oAdd.ServiceId = 3;
                    oAdd.Show();
                    Harness.Find<TextBox>(oAdd, "tb_name").Text = "c1";
                    Harness.Find<TextBox>(oAdd, "tb_url").Text = "127.0.0.3";
                    Harness.Find<NumericUpDown>(oAdd, "nud_port").Value = 9001;
                    Harness.Find<Button>(oAdd, "b_save").PerformClick();

                    // Setting ServiceId 1 and LinkId 2 makes the dialog edit the existing a2,
                    // whose name and port are expected to be pre-filled.
                    ServiceLinkSetForm oEdit = new ServiceLinkSetForm();
                    oEdit.ServiceId = 1;
                    oEdit.LinkId = 2;
                    oEdit.Show();
                    Assert.Equal("a2", Harness.Find<TextBox>(oEdit, "tb_name").Text);
                    Assert.Equal(8081m, Harness.Find<NumericUpDown>(oEdit, "nud_port").Value);
                    Harness.Find<NumericUpDown>(oEdit, "nud_port").Value = 9002;
                    Harness.Find<Button>(oEdit, "b_save").PerformClick();
                });

                Assert.Equal("丙", scope.Attribute("Service[@id='3']", "name"));
                Assert.Equal("127.0.0.3:9001", scope.Attribute("Service[@id='3']/Links/Link[@id='0']", "url") + ":" + scope.Attribute("Service[@id='3']/Links/Link[@id='0']", "port"));
                Assert.Equal("9002", scope.Attribute("Service[@id='1']/Links/Link[@id='2']", "port"));
                // The change must appear both in the file and in the in-memory
                // GlobalInfo.g_dirServices entry for service 1, link 2.
                Assert.Equal(9002, GlobalInfo.g_dirServices[1].m_dirLinks[2].m_iPort);
            }
        }

        /// <summary>
        /// A single space counts as empty. The service case uses a blank name, and the second link
        /// case uses a blank address.
        /// </summary>
        [Theory]
        [InlineData("service", " ", "", "请输入服务名称!")]
        [InlineData("link", "", "127.0.0.1", "请输入链接名称!")]
        [InlineData("link", "l1", " ", "请输入链接地址!")]
        public void ServiceDialogs_WithAnEmptyNameOrAddress_SayWhichAndWriteNothing(string szDialog, string szName, string szUrl, string szMessage)
        {
            using (ServicesScope scope = new ServicesScope(TwoServices(8080, 8081)))
            {
                // The file text is snapshotted so the assert can check that a rejected save leaves
                // it byte for byte unchanged.
                string szBefore = File.ReadAllText(scope.m_szFile);
                Form oForm = Harness.Ui(delegate
                {
                    Form form;
                    if (szDialog == "service")
                    {
                        form = new ServiceNameForm();
                    }
                    else
                    {
                        ServiceLinkSetForm link = new ServiceLinkSetForm();
                        link.ServiceId = 1;
                        form = link;
                    }
                    form.Show();
                    Harness.Find<TextBox>(form, "tb_name").Text = szName;
                    if (szDialog == "link")
                        Harness.Find<TextBox>(form, "tb_url").Text = szUrl;
                    return form;
                });
                // The save raises a modal warning box, so the click is posted and the box is
                // answered from the test thread.
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_save").PerformClick());

                Assert.Equal(szMessage, Harness.AnswerBox());
                // After the warning the dialog stays open, which lets the user correct the field.
                Assert.True(Harness.Ui(() => oForm.Visible));
                Assert.Equal(szBefore, File.ReadAllText(scope.m_szFile));
                Harness.Ui(() => oForm.Close());
            }
        }
        #endregion

        #region J06 测速
        [Fact]
        public void SpeedTest_ShowsMillisecondsForALinkThatAnswers_AndFailureForOneThatDoesNot()
        {
            // Port 0 lets the system pick a free port. The listener accepts connections into its
            // backlog, so a TCP connect to it succeeds without calling Accept.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iClosedPort = Harness.FreePort();
            try
            {
                // Link a1 uses the listener's port, and a2 uses iClosedPort, where nothing listens
                // in this test.
                using (new ServicesScope(TwoServices(((IPEndPoint)listener.LocalEndpoint).Port, iClosedPort)))
                {
                    ServiceSetForm oSet = Harness.Ui(delegate { ServiceSetForm form = new ServiceSetForm(); form.Show(); return form; });
                    DataGridView links = Harness.Find<DataGridView>(oSet, "dataGridView_link");
                    Harness.Ui(() => Harness.Find<Button>(oSet, "b_speedtest").PerformClick());

                    // The test finishes waiting once p_main is enabled again and no link cell
                    // still shows the in-progress text.
                    Assert.True(Harness.WaitUntil(() => Harness.Find<Panel>(oSet, "p_main").Enabled
                        && !Column(links, "col_link_timespan").Contains("正在测速")), "the speed test did not finish");
                    string[] timespans = Harness.Ui(() => Column(links, "col_link_timespan"));
                    // A link that answers shows its time as digits followed by "ms". The
                    // unreachable one shows 失败.
                    Assert.Matches("^[0-9]+ms$", timespans[0]);
                    Assert.Equal("失败", timespans[1]);
                    Harness.Ui(() => oSet.Close());
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The rating bands end at 40, 80, 120 and 160 milliseconds, with each bound inclusive. For
        /// example, 40 gives 快, 41 gives 较快, 160 gives 较慢 and 161 gives 慢.
        /// </summary>
        [Theory]
        [InlineData(40, "快")]
        [InlineData(41, "较快")]
        [InlineData(80, "较快")]
        [InlineData(120, "中等")]
        [InlineData(160, "较慢")]
        [InlineData(161, "慢")]
        public void SpeedTest_RatesTheTime_UpperBoundsInclusive(long lMilliseconds, string szRating)
        {
            using (new ServicesScope(TwoServices(8080, 8081)))
            {
                string[] cells = Harness.Ui(delegate
                {
                    ServiceSetForm form = new ServiceSetForm();
                    form.Show();
                    MyTestSpeedResult result = new MyTestSpeedResult();
                    result.m_lLinkId = 2;
                    result.m_bIsSuccess = true;
                    result.m_lTimeSpan = lMilliseconds;
                    // The private callback is invoked directly with a made-up result. Link id 2 is
                    // a2, which is the second row of the link grid, so the test reads Rows[1].
                    typeof(ServiceSetForm).GetMethod("TestSpeed_Callback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { result });
                    DataGridViewRow row = Harness.Find<DataGridView>(form, "dataGridView_link").Rows[1];
                    string[] values = { row.Cells["col_link_timespan"].Value.ToString(), row.Cells["col_link_info"].Value.ToString() };
                    form.Close();
                    return values;
                });

                Assert.Equal(new[] { lMilliseconds + "ms", szRating }, cells);
            }
        }
        #endregion

        #region J18 修改密码
        [Fact]
        public void ChangePassword_FromTheToolbar_SucceedsAndTheNewPasswordLogsIn()
        {
            MainForm oMain = Harness.MainWindow();
            int iPort;
            // A separate server is used so the changed password does not affect the shared server
            // the other tests log in to.
            Process oServer = Harness.StartServer("--tick 0", out iPort);
            SavedGlobals saved = new SavedGlobals();
            try
            {
                Harness.UseServer(iPort);
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                // The test logs in with the old password first, so the change is made within a
                // live session.
                Assert.Equal(DialogResult.OK, Harness.Login("risk02", "654321"));

                Harness.ClickTool(oMain, "tsb_modify_pw");
                ModifyPassWordForm oForm = Harness.WaitForForm<ModifyPassWordForm>();
                FillPassWords(oForm, "654321", "abc1234", "abc1234");
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_submit").PerformClick());

                Assert.Equal("修改成功!", Harness.AnswerBox());
                Assert.True(Harness.WaitUntil(() => !oForm.Visible));
                // A fresh LoginInfo makes the second login start from scratch. Only the new
                // password should succeed.
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                Assert.Equal(DialogResult.OK, Harness.Login("risk02", "abc1234"));
            }
            finally
            {
                Harness.Ui(delegate
                {
                    // Any password form left open by a failed assert is closed here. ToArray is
                    // needed because closing a form changes Application.OpenForms while it is
                    // being enumerated.
                    foreach (ModifyPassWordForm form in Application.OpenForms.OfType<ModifyPassWordForm>().ToArray())
                        form.Close();
                });
                Harness.StopServer(oServer);
                saved.Restore();
            }
        }

        /// <summary>
        /// The first two cases fail the local length and repeat checks. The third has a valid,
        /// matching new password, so its message comes from the old-password check.
        /// </summary>
        [Theory]
        [InlineData("123456", "12345", "12345", "新密码位数不得小于六位!")]
        [InlineData("123456", "1234567", "7654321", "两次新密码不一致!")]
        [InlineData("000000", "1234567", "1234567", "原密码错误 [-9402]")]
        public void ChangePassword_Checks_ShortNewMismatchedRepeatAndWrongOldPassword(string szOld, string szNew, string szRepeat, string szMessage)
        {
            Harness.MainWindow();
            ModifyPassWordForm oForm = Harness.Ui(delegate { ModifyPassWordForm form = new ModifyPassWordForm(); form.Show(); return form; });
            try
            {
                FillPassWords(oForm, szOld, szNew, szRepeat);
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_submit").PerformClick());

                Assert.Equal(szMessage, Harness.AnswerBox());
                // After any of these failures, the form must stay open with submit enabled again
                // so the user can retry.
                Assert.True(Harness.Ui(() => oForm.Visible && Harness.Find<Button>(oForm, "b_submit").Enabled));
            }
            finally
            {
                Harness.Ui(() => oForm.Close());
            }
        }

        private static void FillPassWords(ModifyPassWordForm oForm, string szOld, string szNew, string szRepeat)
        {
            Harness.Ui(delegate
            {
                Harness.Find<TextBox>(oForm, "tb_old_pw").Text = szOld;
                Harness.Find<TextBox>(oForm, "tb_new_pw").Text = szNew;
                Harness.Find<TextBox>(oForm, "tb_re_new_pw").Text = szRepeat;
            });
        }
        #endregion

        #region J19 通知消息历史
        [Fact]
        public void NoticeHistory_ShowsTheDaysNoticesNewestFirst_AndADayWithoutAFileIsEmpty()
        {
            Harness.MainWindow();
            // The form's own path. It checks it with File.Exists and reads it with ReadXml; without
            // MONO_IOMAP (as the tests run) the first takes the backslashes literally and the second
            // as folders, so the file is written under both names (with MONO_IOMAP=all, as the
            // program runs, they are one file).
            string szFile = string.Format(@"{0}\userconfig\{1}_{2}\{3}\servicemsg\{4}.xml", GlobalInfo.g_szDomainPath, GlobalInfo.g_oCurSelService.m_szName,
                GlobalInfo.g_oCurSelService.m_lId, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount, DateTime.Now.ToString("yyyyMMdd"));
            // The same path with forward slashes, so the backslashes become folders.
            string szFolderFile = szFile.Replace('\\', '/');
            // Only the folder form needs its directories created. The backslash form is a single
            // file name in an existing folder.
            Directory.CreateDirectory(Path.GetDirectoryName(szFolderFile));
            // The table is named noticeinfo and has title, descript and time columns. The rows are
            // written oldest first, so the newest-first order shown by the form is something it
            // does itself.
            DataTable notices = new DataTable("noticeinfo");
            notices.Columns.Add("title");
            notices.Columns.Add("descript");
            notices.Columns.Add("time");
            notices.Rows.Add("系统通知", "早盘提示", "09:05:00");
            notices.Rows.Add("风险提示", "客户风险率超过警戒线", "10:00:00");
            notices.WriteXml(szFile);
            notices.WriteXml(szFolderFile);
            try
            {
                NoticeMsgHisForm oForm = Harness.Ui(delegate { NoticeMsgHisForm form = new NoticeMsgHisForm(); form.Show(); return form; });
                DataGridView view = Harness.Find<DataGridView>(oForm, "view_main");

                Assert.Equal(new[] { "类型", "内容", "时间" }, Harness.Ui(() => view.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray()));
                Assert.Equal(new[] { "风险提示", "系统通知" }, Harness.Ui(() => Column(view, "title")));
                Assert.Equal(new[] { "10:00:00", "09:05:00" }, Harness.Ui(() => Column(view, "time")));

                Harness.Ui(delegate
                {
                    // The previous day has no file written, so searching it must leave the grid
                    // with no rows.
                    Harness.Find<DateTimePicker>(oForm, "dtp_date").Value = DateTime.Now.AddDays(-1);
                    Harness.Find<Button>(oForm, "b_search").PerformClick();
                });
                Assert.Empty(Harness.Ui(() => Column(view, "title")));
                Harness.Ui(() => oForm.Close());
            }
            finally
            {
                // Both file names are removed, even if the form or an assert fails.
                File.Delete(szFile);
                File.Delete(szFolderFile);
            }
        }
        #endregion

        #region 帮助
        /// <summary>
        /// The globals a login or a service reload changes, put back afterwards so the shared main
        /// window keeps its session and server.
        /// </summary>
        private sealed class SavedGlobals
        {
            /// <summary>
            /// The field initializers run at construction, so a SavedGlobals must be created before
            /// a test changes the globals.
            /// </summary>
            private readonly LoginInfo m_oLoginInfo = GlobalInfo.g_oLoginInfo;
            private readonly MyService m_oCurSelService = GlobalInfo.g_oCurSelService;
            private readonly AccountLocalSystemInfo m_oAccount = GlobalInfo.g_oAccountLocalSystemInfo;
            /// <summary>
            /// The entries are copied into a list because Restore clears and refills that same
            /// dictionary. Keeping a reference to it would lose them.
            /// </summary>
            private readonly List<KeyValuePair<long, MyService>> m_lstServices = GlobalInfo.g_dirServices.ToList();

            public void Restore()
            {
                GlobalInfo.g_oLoginInfo = m_oLoginInfo;
                GlobalInfo.g_oCurSelService = m_oCurSelService;
                GlobalInfo.g_oAccountLocalSystemInfo = m_oAccount;
                // The dictionary is cleared and refilled in place rather than replaced, so any
                // code holding a reference to it sees the restored services.
                GlobalInfo.g_dirServices.Clear();
                foreach (KeyValuePair<long, MyService> pair in m_lstServices)
                    GlobalInfo.g_dirServices.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Writes the services file that MyServiceXml reads (its own path) and loads it; puts the
        /// file and the globals back on Dispose.
        /// </summary>
        private sealed class ServicesScope : IDisposable
        {
            public readonly string m_szFile;
            private readonly string m_szOldText;
            private readonly SavedGlobals m_oSaved;

            public ServicesScope(string szXml)
            {
                Harness.EnsureProgram();
                m_oSaved = new SavedGlobals();
                // The services file path is read from the private field of a fresh MyServiceXml,
                // so the scope writes the exact file the program reads.
                m_szFile = (string)typeof(MyServiceXml).GetField("m_szServiceFilePath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new MyServiceXml());
                // Null records that no file existed before. Dispose then deletes the file instead
                // of rewriting it.
                m_szOldText = File.Exists(m_szFile) ? File.ReadAllText(m_szFile) : null;
                File.WriteAllText(m_szFile, szXml);
                // The singleton reloads at once, so the globals match the XML just written before
                // the test touches any form.
                MyServiceXml.Instance().LoadSeverce();
            }

            /// <summary>
            /// The select flags of the matching elements under Services, in file order, e.g. "01".
            /// </summary>
            public string Flags(string szPath)
            {
                // The select attributes are concatenated in document order. For the TwoServices
                // file, "Service" gives "10" at first and "01" once the second service is chosen.
                return string.Concat(Load().SelectNodes("holysky/Services/" + szPath).Cast<XmlElement>().Select(e => e.GetAttribute("select")));
            }

            public string Attribute(string szPath, string szName)
            {
                // If no node matches, SelectSingleNode returns null and the GetAttribute call
                // throws, which fails the test.
                return ((XmlElement)Load().SelectSingleNode("holysky/Services/" + szPath)).GetAttribute(szName);
            }

            private XmlDocument Load()
            {
                XmlDocument doc = new XmlDocument();
                // The file is reread on every call, so asserts see the program's latest writes
                // rather than a cached copy.
                doc.LoadXml(File.ReadAllText(m_szFile));
                return doc;
            }

            public void Dispose()
            {
                // The file is put back first and then the globals. The globals are restored from
                // the snapshot, not reloaded from the file.
                if (m_szOldText != null)
                    File.WriteAllText(m_szFile, m_szOldText);
                else
                    File.Delete(m_szFile);
                m_oSaved.Restore();
            }
        }

        /// <summary>
        /// 甲 (selected) with links a1 (selected, port 1) and a2 (port 2); 乙 with link b1.
        /// </summary>
        private static string TwoServices(int iPort1, int iPort2)
        {
            // Only 甲 is selected, and a1 is its selected link. 乙's only link b1 reuses iPort1, and
            // only 甲 carries a tradehttpservlet attribute.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><holysky><Services>"
                + "<Service id=\"1\" name=\"甲\" runmode=\"0\" select=\"1\" tradehttpservlet=\"tradeweb/tradeHttpServlet\"><Links>"
                + "<Link id=\"1\" name=\"a1\" url=\"127.0.0.1\" urlalias=\"a1\" port=\"" + iPort1 + "\" safeport=\"0\" select=\"1\" />"
                + "<Link id=\"2\" name=\"a2\" url=\"127.0.0.1\" urlalias=\"a2\" port=\"" + iPort2 + "\" safeport=\"0\" select=\"0\" />"
                + "</Links></Service>"
                + "<Service id=\"2\" name=\"乙\" runmode=\"0\" select=\"0\"><Links>"
                + "<Link id=\"1\" name=\"b1\" url=\"127.0.0.1\" urlalias=\"b1\" port=\"" + iPort1 + "\" safeport=\"0\" select=\"1\" />"
                + "</Links></Service></Services></holysky>";
        }

        /// <summary>
        /// A user's click on a grid row: the row becomes current, then the grid raises the event.
        /// </summary>
        private static void ClickRow(DataGridView view, int iRow, string szRaise)
        {
            // Setting CurrentCell to column 1 of the row first means handlers that read the
            // current row see the clicked one, as after a real click.
            view.CurrentCell = view.Rows[iRow].Cells[1];
            // OnCellClick and OnCellDoubleClick are protected. The DataGridViewCellEventArgs
            // parameter type selects that overload, and the args use the same column and row as
            // the current cell.
            typeof(DataGridView).GetMethod(szRaise, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DataGridViewCellEventArgs) }, null)
                .Invoke(view, new object[] { new DataGridViewCellEventArgs(1, iRow) });
        }

        private static string[] Column(DataGridView view, string szColumn)
        {
            // The placeholder row for new entries is skipped. Convert.ToString turns a null cell
            // into an empty string, so a blank cell compares as "".
            return view.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[szColumn].Value)).ToArray();
        }

        private static string[] Items(ComboBox box)
        {
            // Each combo item becomes its ToString text, so the asserts compare against what the
            // combo displays.
            return box.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }
        #endregion
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HolyskyComm.logger;
using Xunit;

// The program's globals are one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// Sets the program up as Program.Main does, runs its forms on one UI thread with a message
    /// loop, and starts the trading-server stand-in on 127.0.0.1.
    /// </summary>
    internal static class Harness
    {
        #region 程序
        private static readonly object m_oLock = new object();
        private static bool m_bProgramReady = false;

        /// <summary>
        /// Program.Main's start-up: domain path, log, pictures, business centre, services.
        /// </summary>
        public static void EnsureProgram()
        {
            lock (m_oLock)
            {
                if (m_bProgramReady)
                    return;
                GlobalInfo.g_szDomainPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                Program.g_HSLog = new HSLog();
                Program.g_Picture = new MyPicture();
                Program.g_BizComm = new BizCommCenter();
                // When the run ends the test domain unloads and the main window closes; as after an
                // exception exit, it then asks nothing (a modal logout question would hang the run).
                // The push connection's loops are stopped too: a heartbeat loop that the unload
                // failed to abort kept the test host from exiting.
                AppDomain.CurrentDomain.DomainUnload += delegate
                {
                    Program.g_bExceptionExit = true;
                    try { Program.g_SocketConnect.Dispose(); } catch (NullReferenceException) { }
                };
                m_bProgramReady = true;
            }
        }

        /// <summary>
        /// Points the selected service at a server on this machine.
        /// </summary>
        public static MyService UseServer(int iPort)
        {
            EnsureProgram();
            MyService oService = new MyService();
            oService.m_lId = 1;
            oService.m_szName = "test";
            oService.m_bSelect = true;
            MyServiceLink oLink = new MyServiceLink();
            oLink.m_lId = 1;
            oLink.m_szUrl = "127.0.0.1";
            oLink.m_iPort = iPort;
            oLink.m_bSelect = true;
            oService.m_dirLinks.Add(oLink.m_lId, oLink);
            GlobalInfo.g_dirServices.Clear();
            GlobalInfo.g_dirServices.Add(oService.m_lId, oService);
            GlobalInfo.g_oCurSelService = oService;
            return oService;
        }
        #endregion

        #region 服务器
        private static Process m_oServer = null;
        private static int m_iServerPort = 0;

        /// <summary>
        /// The stand-in shared by the tests (encryption on, no market movement), started once.
        /// </summary>
        public static int SharedServerPort
        {
            get
            {
                lock (m_oLock)
                {
                    if (m_oServer == null || m_oServer.HasExited)
                    {
                        m_oServer = StartServer("--tick 0", out m_iServerPort);
                        AppDomain.CurrentDomain.ProcessExit += delegate { StopServer(m_oServer); };
                        AppDomain.CurrentDomain.DomainUnload += delegate { StopServer(m_oServer); };
                    }
                    return m_iServerPort;
                }
            }
        }

        /// <summary>
        /// Starts the built stand-in on a free port and waits until it answers.
        /// </summary>
        public static Process StartServer(string szArgs, out int iPort)
        {
            string szDll = Path.Combine(RepoRoot(), "stubs", "server", "bin", "Debug", "net10.0", "TradeServerStub.dll");
            Assert.True(File.Exists(szDll), "build the solution first: " + szDll);
            iPort = FreePort();
            ProcessStartInfo info = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --urls http://127.0.0.1:{1} {2}", szDll, iPort, szArgs));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process oProcess = Process.Start(info);
            oProcess.OutputDataReceived += delegate { };
            oProcess.ErrorDataReceived += delegate { };
            oProcess.BeginOutputReadLine();
            oProcess.BeginErrorReadLine();
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 30000)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, iPort);
                        return oProcess;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            StopServer(oProcess);
            throw new TimeoutException("the server stand-in did not start");
        }

        public static void StopServer(Process oProcess)
        {
            try
            {
                if (oProcess != null && !oProcess.HasExited)
                    oProcess.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Sends one operator request to the stand-in (/admin/quote, /admin/status, /admin/kick).
        /// </summary>
        public static void Admin(int iPort, string szPath, string szJson)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(string.Format("http://127.0.0.1:{0}/admin/{1}", iPort, szPath), szJson);
            }
        }

        /// <summary>
        /// A port on this machine that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return iPort;
        }

        /// <summary>
        /// The folder of MemberRiskClient.sln.
        /// </summary>
        public static string RepoRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "MemberRiskClient.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
        #endregion

        #region 界面线程
        private static Control m_oUi = null;

        /// <summary>
        /// Runs the action on the UI thread (one STA thread with a message loop) and returns its result.
        /// </summary>
        public static T Ui<T>(Func<T> func)
        {
            lock (m_oLock)
            {
                if (m_oUi == null)
                {
                    ManualResetEvent ready = new ManualResetEvent(false);
                    Thread oThread = new Thread(delegate ()
                    {
                        m_oUi = new Control();
                        m_oUi.CreateControl();
                        IntPtr handle = m_oUi.Handle;
                        ready.Set();
                        Application.Run();
                    });
                    oThread.SetApartmentState(ApartmentState.STA);
                    oThread.IsBackground = true;
                    oThread.Start();
                    ready.WaitOne();
                }
            }
            return (T)m_oUi.Invoke(func);
        }

        public static void Ui(Action action)
        {
            Ui<object>(delegate { action(); return null; });
        }

        /// <summary>
        /// Starts an action on the UI thread without waiting, for one that opens a modal box.
        /// </summary>
        public static void UiPost(Action action)
        {
            Ui(delegate { });
            m_oUi.BeginInvoke(action);
        }

        /// <summary>
        /// Waits until the condition, checked on the UI thread, holds.
        /// </summary>
        public static bool WaitUntil(Func<bool> condition, int iMilliseconds = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                if (Ui(condition))
                    return true;
                Thread.Sleep(50);
            }
            while (sw.ElapsedMilliseconds < iMilliseconds);
            return false;
        }

        /// <summary>
        /// Waits for a visible form of the program or its libraries by class name (the message
        /// box forms are internal to their libraries).
        /// </summary>
        private static Form WaitForBox(string szTypeName, int iMilliseconds = 15000)
        {
            Form oBox = null;
            WaitUntil(delegate
            {
                oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == szTypeName && f.Visible);
                return oBox != null;
            }, iMilliseconds);
            Assert.True(oBox != null, "no message box appeared");
            return oBox;
        }

        /// <summary>
        /// Waits for an HSMessageBox, returns its text and answers it.
        /// </summary>
        public static string AnswerBox(DialogResult answer = DialogResult.OK, int iMilliseconds = 15000)
        {
            Form oBox = WaitForBox("HSMessageBoxForm", iMilliseconds);
            return Ui(delegate
            {
                string szText = oBox.Controls.OfType<Label>().First().Text;
                oBox.DialogResult = answer;
                return szText;
            });
        }

        /// <summary>
        /// Waits for a System.Windows.Forms.MessageBox (Mono's MessageBoxForm), returns its text
        /// and answers OK.
        /// </summary>
        public static string AnswerMessageBox()
        {
            Form oBox = WaitForBox("MessageBoxForm");
            return Ui(delegate
            {
                string szText = Field<string>(oBox, "msgbox_text");
                oBox.DialogResult = DialogResult.OK;
                return szText;
            });
        }

        /// <summary>
        /// Waits until a form of the program opens and returns it.
        /// </summary>
        public static T WaitForForm<T>() where T : Form
        {
            T oForm = null;
            Assert.True(WaitUntil(delegate
            {
                oForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                return oForm != null;
            }), typeof(T).Name + " did not open");
            return oForm;
        }

        /// <summary>
        /// A control and all the controls inside it.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Control> All(Control oParent)
        {
            yield return oParent;
            foreach (Control child in oParent.Controls)
                foreach (Control control in All(child))
                    yield return control;
        }

        /// <summary>
        /// A private field of one of the program's objects.
        /// </summary>
        public static T Field<T>(object oTarget, string szName)
        {
            return (T)oTarget.GetType().GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTarget);
        }

        /// <summary>
        /// Calls a private method of one of the program's objects, as its own events do.
        /// </summary>
        public static object Call(object oTarget, string szName, params object[] args)
        {
            return oTarget.GetType().GetMethod(szName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oTarget, args);
        }

        /// <summary>
        /// Types into a box as the keyboard does: its text is selected and each character reaches
        /// its edit control as a WM_CHAR message.
        /// </summary>
        public static void Type(Control oBox, string szText)
        {
            TextBoxBase edit = All(oBox).OfType<TextBoxBase>().First();
            edit.Focus();
            edit.SelectAll();
            foreach (char c in szText)
            {
                Call(edit, "WndProc", Message.Create(edit.Handle, 0x0102, (IntPtr)c, IntPtr.Zero));
            }
        }

        /// <summary>
        /// A control of a form by name, at any depth.
        /// </summary>
        public static T Find<T>(Control oParent, string szName) where T : Control
        {
            return (T)oParent.Controls.Find(szName, true).First();
        }
        #endregion

        #region 登录
        /// <summary>
        /// Logs in through the program's own LoginForm and returns the dialog result.
        /// </summary>
        public static DialogResult Login(string szAccount, string szPassWord)
        {
            EnsureProgram();
            LoginForm oForm = OpenLoginForm(szAccount, szPassWord);
            Ui(() => Find<Button>(oForm, "b_login").PerformClick());
            Assert.True(WaitUntil(() => oForm.DialogResult != DialogResult.None || !oForm.Visible), "no answer to the login");
            return Ui(delegate { DialogResult result = oForm.DialogResult; oForm.Close(); return result; });
        }

        /// <summary>
        /// Shows the program's LoginForm with its account and password filled in.
        /// </summary>
        public static LoginForm OpenLoginForm(string szAccount, string szPassWord)
        {
            return Ui(delegate
            {
                LoginForm form = new LoginForm();
                form.Show();
                Find<ComboBox>(form, "cb_account").Text = szAccount;
                Find<TextBox>(form, "tb_password").Text = szPassWord;
                return form;
            });
        }

        private static MainForm m_frmMain = null;

        /// <summary>
        /// The program's main window, logged in as risk01 on the shared stand-in, as a user
        /// starts it: MainForm shows the login window, and after OK opens its default layout.
        /// A main window that was closed (session loss, exit) is started again.
        /// </summary>
        public static MainForm MainWindow()
        {
            // A login test may have logged in elsewhere (another account or stand-in) while this
            // window stayed open; it then no longer matches its session and is started again.
            if (m_frmMain != null && Ui(() => !m_frmMain.IsDisposed && m_frmMain.Visible && GlobalInfo.g_oLoginInfo.m_bIsLogin
                && !GlobalInfo.m_bIsSessionFailure && GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount == "risk01"
                && GlobalInfo.g_oCurSelService.m_dirLinks.Values.Any(l => l.m_bSelect && l.m_iPort == m_iServerPort)))
                return m_frmMain;

            if (m_frmMain != null)
                CloseMainWindow();
            UseServer(SharedServerPort);
            UiPost(delegate
            {
                m_frmMain = new MainForm();
                m_frmMain.Show();
            });
            LoginForm oLogin = null;
            Assert.True(WaitUntil(delegate
            {
                oLogin = Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible);
                return oLogin != null;
            }), "no login window");
            Ui(delegate
            {
                Find<ComboBox>(oLogin, "cb_account").Text = "risk01";
                Find<TextBox>(oLogin, "tb_password").Text = "123456";
                Find<Button>(oLogin, "b_login").PerformClick();
            });
            Assert.True(WaitUntil(() => GlobalInfo.g_oLoginInfo.m_bIsLogin && Program.g_SocketConnect != null && Contents(m_frmMain).Length == 2), "the main window did not open");
            return m_frmMain;
        }

        /// <summary>
        /// Ends a main window whose session is gone (or was replaced by a login test) as a
        /// restart of the program would: its boxes answered, its push connection and bus client
        /// gone, and the session globals new.
        /// </summary>
        public static void CloseMainWindow()
        {
            Ui(delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "HSMessageBoxForm").ToArray())
                    box.DialogResult = DialogResult.Cancel;
            });
            Ui(delegate
            {
                if (Program.g_SocketConnect != null)
                {
                    try { Program.g_SocketConnect.Dispose(); } catch (NullReferenceException) { }
                    Field<IDisposable>(Program.g_SocketConnect, "m_oMessageClient").Dispose();
                    Program.g_SocketConnect = null;
                }
                Program.g_bExceptionExit = true;
                if (!m_frmMain.IsDisposed)
                    m_frmMain.Close();
                Program.g_bExceptionExit = false;
                Program.g_bRestart = false;
                GlobalInfo.m_bIsSessionFailure = false;
                GlobalInfo.g_oLoginInfo = new LoginInfo();
            });
        }

        /// <summary>
        /// What the main window's dock panel shows, in order.
        /// </summary>
        public static DockForm.DockContent[] Contents(MainForm oMain)
        {
            return Ui(() => Find<DockForm.DockPanel>(oMain, "dockPanel_main").Contents.ToArray());
        }

        /// <summary>
        /// An item of a form's tool strips by name (call on the UI thread).
        /// </summary>
        public static ToolStripItem ToolItem(Control oForm, string szName)
        {
            return All(oForm).OfType<ToolStrip>().SelectMany(strip => strip.Items.Find(szName, true)).First();
        }

        /// <summary>
        /// Clicks a button of the main window's tool strips, as a user does.
        /// </summary>
        public static void ClickTool(MainForm oMain, string szName)
        {
            UiPost(delegate
            {
                ToolStripItem item = ToolItem(oMain, szName);
                item.PerformClick();
                // A click raises the strip's ItemClicked too; Mono's PerformClick does not.
                Call(item.Owner, "OnItemClicked", new ToolStripItemClickedEventArgs(item));
            });
        }
        #endregion
    }
}

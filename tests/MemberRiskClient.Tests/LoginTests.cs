/*
 * Logs the real program in through its login dialog against test servers that Harness starts. The
 * tests then check the shared GlobalInfo state a login leaves: the trader's encryption type,
 * client ticket and parent id, the session, and the saved account name. Harness.UseServer points
 * the client at a port, and Harness.AnswerBox answers the next message box and returns its text.
 * Tests reset or restore GlobalInfo.g_oLoginInfo, which all tests share.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HolyskyComm.library;
using Xunit;

namespace MemberRiskClient.Tests
{
    /// <summary>
    /// J01, J02: the program starts, logs in through LoginForm, BizCommCenter, HttpConnect,
    /// MyJsonConvert and MyCache, and opens its main window.
    /// </summary>
    public class LoginTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Login_FillsTheLoginInfo_WithAndWithoutEncryption(int iEncryptionType)
        {
            int iPort;
            // The server runs with --em set to the case's encryption type, and the trader info
            // must end up with that same type. StopServer in finally ends the process even when an
            // assertion fails.
            Process oServer = Harness.StartServer("--tick 0 --em " + iEncryptionType, out iPort);
            try
            {
                Harness.UseServer(iPort);
                // A fresh LoginInfo keeps values left by an earlier login from passing these
                // assertions.
                GlobalInfo.g_oLoginInfo = new LoginInfo();

                Assert.Equal(DialogResult.OK, Harness.Login("risk02", "654321"));

                AccountInfo oTrader = GlobalInfo.g_oLoginInfo.m_oTraderInfo;
                Assert.True(GlobalInfo.g_oLoginInfo.m_bIsLogin);
                Assert.Equal(iEncryptionType, oTrader.m_iEncryptionType);
                Assert.Matches(new Regex("^[0-9A-F]{32}$"), oTrader.m_szClientTicket);
                Assert.Equal(8001, oTrader.m_lDid);
                Assert.NotEqual(string.Empty, GlobalInfo.g_oLoginInfo.m_szSession);
                Assert.Equal("risk02", GlobalInfo.g_oAccountLocalSystemInfo.m_szAccount);
            }
            finally
            {
                Harness.StopServer(oServer);
            }
        }

        /// <summary>
        /// With AES on, a request whose body cannot be encrypted (no client ticket) is not turned
        /// into a packet at all, rather than one with its body in plain text.
        /// </summary>
        [Fact]
        public void Request_WhoseBodyCannotBeEncrypted_IsNotSentInPlainText()
        {
            Harness.EnsureProgram();
            // g_oLoginInfo is global, so it is saved here and put back in finally. The fresh
            // LoginInfo below carries no client ticket; only its encryption type is set to 1.
            LoginInfo oSaved = GlobalInfo.g_oLoginInfo;
            try
            {
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType = 1;
                HSMessageStruct msg = new HSMessageStruct();
                msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 12203, (int)enMessageType.Request, 1);
                msg.Content = new Dictionary<string, object>() { { "an", "risk01" } };

                // An empty string is the required result, meaning no packet at all.
                Assert.Equal(string.Empty, MyJsonConvert.Instance().TransUiToJson(msg));
            }
            finally
            {
                GlobalInfo.g_oLoginInfo = oSaved;
            }
        }

        [Fact]
        public void Login_WithAWrongPassword_SaysWhyAndStaysOpen()
        {
            int iPort;
            Process oServer = Harness.StartServer("--tick 0", out iPort);
            try
            {
                Harness.UseServer(iPort);
                GlobalInfo.g_oLoginInfo = new LoginInfo();
                LoginForm oForm = Harness.OpenLoginForm("risk02", "wrong");
                // The click is posted rather than run through Harness.Ui, which leaves the test
                // thread free to answer the message box the click raises.
                Harness.UiPost(() => Harness.Find<Button>(oForm, "b_login").PerformClick());

                Assert.StartsWith("登录失败!", Harness.AnswerBox());
                Assert.True(Harness.Ui(() => oForm.Visible && oForm.DialogResult == DialogResult.None));
                Assert.False(GlobalInfo.g_oLoginInfo.m_bIsLogin);
                Harness.Ui(() => oForm.Close());
            }
            finally
            {
                Harness.StopServer(oServer);
            }
        }

        [Theory]
        [InlineData("", "123456", "请输入账号!")]
        [InlineData("risk01", "", "请输入密码!")]
        public void Login_WithAnEmptyField_SaysSoAndSendsNothing(string szAccount, string szPassWord, string szMessage)
        {
            // Port 1 points the client at no server. An empty field must be refused before any
            // request is sent, and the login button must be enabled again afterwards.
            Harness.UseServer(1);
            LoginForm oForm = Harness.OpenLoginForm(szAccount, szPassWord);
            Harness.UiPost(() => Harness.Find<Button>(oForm, "b_login").PerformClick());

            Assert.Equal(szMessage, Harness.AnswerBox());
            Assert.True(Harness.Ui(() => Harness.Find<Button>(oForm, "b_login").Enabled));
            Harness.Ui(() => oForm.Close());
        }

        [Fact]
        public void MainWindow_AfterLogin_ShowsTheAccountAndDocksTheQuoteBoardAndCard()
        {
            // Harness.MainWindow gives the logged-in main window. Its docked contents must come in
            // this order: the quote board first, then the chart card.
            MainForm oMain = Harness.MainWindow();

            Assert.Equal("华东结算会员风控一", Harness.Ui(() => Harness.ToolItem(oMain, "tsl_name_value").Text));
            DockForm.DockContent[] contents = Harness.Contents(oMain);
            Assert.IsType<QuoteListForm>(contents[0]);
            Assert.IsType<ChartContractForm>(contents[1]);
        }
    }
}

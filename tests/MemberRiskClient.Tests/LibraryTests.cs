/*
 * Checks library pieces of the client one at a time: the message bus, message signs, MD5 and AES,
 * object copies, the saved-user XML file, JSON tables, quote parsing, two regular expressions and
 * a message box that closes itself. The bus test connects several HSMessageClient instances to
 * HSMessageServer.ServerSite. The nested Receiver records every sign and annex each client is
 * delivered, and polls until the expected count arrives. Tests that use program-level types call
 * Harness.EnsureProgram first. The XML test writes under a new temporary folder and deletes it in
 * finally, whether or not its assertions pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;
using Xunit;

namespace MemberRiskClient.Tests
{
    public class LibraryTests
    {
        #region 消息总线
        /// <summary>
        /// 收集一个客户端收到的消息 Sign
        /// </summary>
        private class Receiver
        {
            public readonly HSMessageClient m_oClient = new HSMessageClient();
            /// <summary>
            /// Both lists are filled in parallel under the lock on m_lstSign, so index i of each
            /// belongs to the same delivered message; the bus test relies on this when it compares
            /// the first annex with the object it sent.
            /// </summary>
            public readonly List<string> m_lstSign = new List<string>();
            public readonly List<object> m_lstAnnex = new List<object>();

            /// <summary>
            /// Identity and the handler are set before Connect, so a message delivered as soon as
            /// the connection is up already finds the handler attached.
            /// </summary>
            public Receiver(string szIdentity)
            {
                m_oClient.Identity = szIdentity;
                m_oClient.MessageReceived += new EventHandler<MessageEventArgs>(this.Message_MessageReceived);
                m_oClient.Connect(HSMessageServer.ServerSite);
            }

            private void Message_MessageReceived(object sender, MessageEventArgs e)
            {
                // The lock is needed because WaitFor reads the same lists from the test thread
                // while messages are still arriving.
                lock (m_lstSign)
                {
                    m_lstSign.Add(((HSMessageStruct)e.Message.Annex).Sign);
                    m_lstAnnex.Add(e.Message.Annex);
                }
            }

            /// <summary>
            /// Polls every 10 ms for up to 5 s until at least iCount signs have arrived; if fewer
            /// come, it still returns what it has after the timeout and leaves the failure to the
            /// caller's assertion. WaitFor(0) leaves the loop at once and only waits the extra 100
            /// ms, so an empty result means nothing arrived in that window.
            /// </summary>
            public string[] WaitFor(int iCount)
            {
                Stopwatch sw = Stopwatch.StartNew();
                while (sw.ElapsedMilliseconds < 5000)
                {
                    lock (m_lstSign)
                    {
                        if (m_lstSign.Count >= iCount)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(10);
                }
                // 再等一会, 多收的也能看到
                Thread.Sleep(100);
                lock (m_lstSign)
                {
                    // A copy is taken under the lock, so messages arriving later do not change the
                    // array being asserted.
                    return m_lstSign.ToArray();
                }
            }
        }

        /// <summary>
        /// Only Sign is set; Content stays at its default, which the bus test never reads.
        /// </summary>
        private static HSMessageStruct NewMsg(string szSign)
        {
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = szSign;
            return msg;
        }

        [Fact]
        public void NotifyReachesOnlyTheNamedIdentity_BroadcastOnlyTheSubscribers_InOrder()
        {
            // The GUID tag makes all four identities unique, which keeps this exchange apart from
            // clients of other tests or runs on the same server.
            string szTag = Guid.NewGuid().ToString("N");
            HSMessageClient oSender = new HSMessageClient();
            oSender.Identity = "sender_" + szTag;
            // The sender is only given ServiceSite and never connects or listens; it just calls
            // Notify and Broadcast.
            oSender.ServiceSite = HSMessageServer.ServerSite;
            Receiver oTarget = new Receiver("target_" + szTag);
            Receiver oOther = new Receiver("other_" + szTag);
            Receiver oSubscriber = new Receiver("sub_" + szTag);
            // Only the subscriber takes 15261_7. The other client subscribes, through the
            // object-array overload, to 2_7, which is never sent, so it must receive neither the
            // broadcasts nor the notifies addressed to the target.
            oSubscriber.m_oClient.Subscibe("15261_7");
            oOther.m_oClient.Subscibe(new object[] { "2_7" });

            // Notifies and broadcasts are interleaved: the target must still get its three signs
            // in send order, and the 1_7 broadcast, which nobody subscribes to, must reach no one.
            HSMessageStruct oFirst = NewMsg("11032_1_1");
            oSender.Notify(oTarget.m_oClient.Identity, oFirst.oMessageDocument);
            oSender.Broadcast(NewMsg("15261_7").oMessageDocument);
            oSender.Notify(oTarget.m_oClient.Identity, NewMsg("11032_1_2").oMessageDocument);
            oSender.Broadcast(NewMsg("1_7").oMessageDocument);
            oSender.Notify(oTarget.m_oClient.Identity, NewMsg("11032_1_3").oMessageDocument);
            oSender.Broadcast(NewMsg("15261_7").oMessageDocument);

            Assert.Equal(new[] { "11032_1_1", "11032_1_2", "11032_1_3" }, oTarget.WaitFor(3));
            // Assert.Same requires the delivered annex to be the very object that was sent, not an
            // equal copy.
            Assert.Same(oFirst, oTarget.m_lstAnnex[0]);
            Assert.Equal(new[] { "15261_7", "15261_7" }, oSubscriber.WaitFor(2));
            // WaitFor(0) returns after its 100 ms grace, so this checks that nothing reached the
            // other client by then.
            Assert.Empty(oOther.WaitFor(0));

            oSender.Dispose();
            oTarget.m_oClient.Dispose();
            oOther.m_oClient.Dispose();
            oSubscriber.m_oClient.Dispose();
        }
        #endregion

        #region 消息标识
        /// <summary>
        /// Each case formats a sign and reads it back. With {0}_{1} the quantity argument is
        /// unused, so sign -8_7 has no third part and must read as quantity 0. Sign -7_7_3 checks
        /// that a leading minus stays part of the id: MsgId -7, MsgType 7, MsgQuantity 3.
        /// </summary>
        [Theory]
        [InlineData("{0}_{1}_{2}", 11032, 1, 57, 57)]
        [InlineData("{0}_{1}", -8, 7, 0, 0)]
        [InlineData("{0}_{1}_{2}", -7, 7, 3, 3)]
        public void SignReadsBackAsIdTypeAndQuantity(string szFormat, int iId, int iType, int iQuantity, int iExpectQuantity)
        {
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = string.Format(szFormat, iId, iType, iQuantity);

            Assert.Equal(iId, msg.MsgId);
            Assert.Equal((enHSMessageType)iType, msg.MsgType);
            Assert.Equal(iExpectQuantity, msg.MsgQuantity);
        }
        #endregion

        #region 加密
        [Fact]
        public void GetMD5Form3IsUpperCaseHexOfUtf8()
        {
            // Form 3 must give the digest of "abc" as 32 upper-case hexadecimal digits.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", HSMD5.Instance().GetMD5("abc", 3));
        }

        [Fact]
        public void AesRoundTripsWithTheMD5KeyAndFailsWithAnotherKey()
        {
            // Each key is the form-3 MD5 text of an account-and-password string, turned back into
            // bytes by StringToHexbyte; the two keys differ only in the password part.
            byte[] btKey = HSMD5.Instance().StringToHexbyte(HSMD5.Instance().GetMD5("8001_123456", 3));
            byte[] btWrongKey = HSMD5.Instance().StringToHexbyte(HSMD5.Instance().GetMD5("8001_654321", 3));
            // The plain text mixes JSON quotes, non-ASCII characters and a |-separated tail, so
            // the round trip has to keep multi-byte characters intact.
            string szPlain = "{\"ticket\":\"3F2A\",\"名称\":\"黄金\"}|20240101";

            string szCipher = HSAESCrypto.Instance().EncryptAsString(szPlain, btKey);

            Assert.NotEqual(szPlain, szCipher);
            Assert.Equal(szPlain, HSAESCrypto.Instance().DecryptAsString(szCipher, btKey));
            // Decrypting with the other key must throw a CryptographicException or a subclass of
            // it, rather than return some text.
            Assert.ThrowsAny<CryptographicException>(() => HSAESCrypto.Instance().DecryptAsString(szCipher, btWrongKey));
        }
        #endregion

        #region 数据与规则
        /// <summary>
        /// A copied account keeps its parent id, type and password bytes; a copied order book
        /// shares no level with its original.
        /// </summary>
        [Fact]
        public void CopiesKeepEveryFieldAndShareNoLevels()
        {
            // The password array is changed after Copy. The copy must keep 7 at index 0 and 0 at
            // index 1, which shows it holds its own array and not the original's.
            AccountInfo oAccount = new AccountInfo();
            oAccount.m_lDid = 8001;
            oAccount.m_enAccountType = (enAccountType)2;
            oAccount.m_arrPassWord[0] = 7;
            AccountInfo oAccountCopy = oAccount.Copy();
            oAccount.m_arrPassWord[1] = 9;

            Assert.Equal(8001, oAccountCopy.m_lDid);
            Assert.Equal((enAccountType)2, oAccountCopy.m_enAccountType);
            Assert.Equal(new byte[] { 7, 0 }, new[] { oAccountCopy.m_arrPassWord[0], oAccountCopy.m_arrPassWord[1] });

            // The copy's first s level is changed and its b list is cleared. The original must
            // still read q 12 and its one b level at price 5812, so Copy has to duplicate both
            // lists and each PV in them.
            QuotePV oBook = new QuotePV();
            oBook.s.Add(new PV() { p = 5813, q = 12 });
            oBook.b.Add(new PV() { p = 5812, q = 15 });
            QuotePV oBookCopy = oBook.Copy();
            oBookCopy.s[0].q = 1;
            oBookCopy.b.Clear();

            Assert.Equal(12, oBook.s[0].q);
            Assert.Equal(5812, oBook.b[0].p);
        }

        /// <summary>
        /// A remembered password of ten or more characters reads back from users.xml as it was
        /// saved, beside a short one (one length digit, as files already written have it).
        /// </summary>
        [Fact]
        public void RememberedPasswordsReadBackWhateverTheirLength()
        {
            Harness.EnsureProgram();
            // The file sits in a new GUID-named temporary folder, which finally deletes together
            // with everything in it.
            string szFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "users.xml");
            try
            {
                // The two passwords are 6 and 12 characters long, giving one- and two-digit
                // lengths. Each is saved under its own account name (risk_6, risk_12), so the
                // second save adds an entry instead of replacing the first.
                foreach (string szPassWord in new[] { "abc123", "abcdefghij12" })
                {
                    AccountLocalSystemInfo oAccount = new AccountLocalSystemInfo();
                    oAccount.m_szAccount = "risk_" + szPassWord.Length;
                    oAccount.m_bIsSavePassWord = true;
                    oAccount.m_szPassWord = szPassWord;
                    oAccount.m_iPassWordLengh = szPassWord.Length;
                    UserSystemInfoXml.Instance().UpdateUserSystemInfo(szFile, oAccount);
                }

                // Both lists are compared in save order, so loading must return the accounts in
                // the order they were written.
                List<AccountLocalSystemInfo> lstAccount = UserSystemInfoXml.Instance().LoadUserSystemInfo(szFile);

                Assert.Equal(new[] { "abc123", "abcdefghij12" }, lstAccount.ConvertAll(a => a.m_szPassWord).ToArray());
                Assert.Equal(new[] { 6, 12 }, lstAccount.ConvertAll(a => a.m_iPassWordLengh).ToArray());
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(szFile), true);
            }
        }

        /// <summary>
        /// A reply's rows whose keys come in another order, or with a key the first row lacks,
        /// keep each value under its own key; a string leaf reads back as that string.
        /// </summary>
        [Fact]
        public void JsonRowsKeepValuesUnderTheirKeys_AndAStringLeafReadsAsIs()
        {
            Harness.EnsureProgram();
            // Row 1 sets the key order, row 2 reverses it and row 3 adds price, which the earlier
            // rows lack. Values are compared through ToString, so the test does not depend on the
            // column types GetTable picks; price is read only from row 3.
            MyJson oJson = new MyJson("{\"hd\":{\"pi\":19002,\"rmsg\":\"成功\"},\"bd\":{\"lst\":[{\"id\":1,\"qty\":10},{\"qty\":20,\"id\":2},{\"id\":3,\"qty\":30,\"price\":5812}]}}");

            DataTable dt = oJson.GetTable("bd/lst");

            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(new[] { "1", "2", "3" }, dt.Rows.Cast<DataRow>().Select(r => r["id"].ToString()).ToArray());
            Assert.Equal(new[] { "10", "20", "30" }, dt.Rows.Cast<DataRow>().Select(r => r["qty"].ToString()).ToArray());
            Assert.Equal("5812", dt.Rows[2]["price"].ToString());
            // GetObject<string> on a string leaf must give the text itself, not its JSON form with
            // quotes.
            Assert.Equal("成功", oJson.GetObject<string>("hd/rmsg"));
        }

        /// <summary>
        /// A pushed quote batch with one short record keeps its full records.
        /// </summary>
        [Fact]
        public void QuotePushKeepsItsFullRecordsBesideAShortOne()
        {
            Harness.EnsureProgram();
            // Records end with ';' and fields are split by '|'. The first record has ten fields,
            // the second five, and the trailing ';' leaves an empty piece. Only record 1001 may
            // come back, with n taken from its fourth field, 5812.
            TransQuote oTransQuote = new TransQuote("1001|5830|5780|5812|20240506100005|3|17436|6420|1860|0;1002|68530|68410|68460|20240506100005;");

            List<Quote> lstQuote = oTransQuote.TransToQuoteList();

            Assert.NotNull(lstQuote);
            Assert.Equal(new long[] { 1001 }, lstQuote.ConvertAll(q => q.id).ToArray());
            Assert.Equal(5812M, lstQuote[0].n);
        }

        /// <summary>
        /// The ID number takes 15 or 18 digits and nothing else; the four-place decimal takes one to
        /// four places.
        /// </summary>
        [Fact]
        public void IdNumberAndDecimalPatternsMatchTheirComments()
        {
            // Sixteen digits, seventeen digits, and seventeen characters that include letters must
            // all fail; eighteen digits pass. Fifteen digits are not tried here.
            foreach (string szId in new[] { "1234567890123456", "12345678901234567", "123456789012345ab" })
                Assert.False(Regex.IsMatch(szId, MyRegex.Regex_peoplecard), szId);
            Assert.True(Regex.IsMatch("123456789012345678", MyRegex.Regex_peoplecard));

            // One, two and four decimal places must match; five places, as in 3.14159, must not.
            foreach (string szValue in new[] { "0.5", "12.25", "3.1415" })
                Assert.True(Regex.IsMatch(szValue, MyRegex.Regex_Decimal_4), szValue);
            Assert.False(Regex.IsMatch("3.14159", MyRegex.Regex_Decimal_4));
        }
        #endregion

        #region 提示框
        [Fact]
        public void MessageBoxWithSecondsAnswersOkWhenTimeRunsOut()
        {
            DialogResult result = DialogResult.None;
            Exception error = null;
            Stopwatch sw = Stopwatch.StartNew();
            // The box runs on its own STA thread, as Windows Forms dialogs require, so the test
            // thread stays free to time it; result and error are written on that thread and read
            // only after Join.
            Thread oThread = new Thread(delegate ()
            {
                try
                {
                    result = HSMessageBox.Instance().ShowDialog("会话异常!\r\n点[确认]重启，点[取消]关闭!", 1);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            oThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it cannot keep the test process alive if the box never
            // closes.
            oThread.IsBackground = true;
            oThread.Start();

            // Join waits at most 20 s. The 900 ms check below fails a box that closed early, and
            // leaves some room for timer jitter under the one-second limit.
            Assert.True(oThread.Join(20000), "the box did not close by itself");
            Assert.Null(error);
            Assert.Equal(DialogResult.OK, result);
            Assert.True(sw.ElapsedMilliseconds >= 900, "closed before its second was up");
        }
        #endregion
    }
}

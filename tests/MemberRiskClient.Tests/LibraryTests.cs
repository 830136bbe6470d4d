using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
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
            public readonly List<string> m_lstSign = new List<string>();
            public readonly List<object> m_lstAnnex = new List<object>();

            public Receiver(string szIdentity)
            {
                m_oClient.Identity = szIdentity;
                m_oClient.MessageReceived += new EventHandler<MessageEventArgs>(this.Message_MessageReceived);
                m_oClient.Connect(HSMessageServer.ServerSite);
            }

            private void Message_MessageReceived(object sender, MessageEventArgs e)
            {
                lock (m_lstSign)
                {
                    m_lstSign.Add(((HSMessageStruct)e.Message.Annex).Sign);
                    m_lstAnnex.Add(e.Message.Annex);
                }
            }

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
                    return m_lstSign.ToArray();
                }
            }
        }

        private static HSMessageStruct NewMsg(string szSign)
        {
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = szSign;
            return msg;
        }

        [Fact]
        public void NotifyReachesOnlyTheNamedIdentity_BroadcastOnlyTheSubscribers_InOrder()
        {
            string szTag = Guid.NewGuid().ToString("N");
            HSMessageClient oSender = new HSMessageClient();
            oSender.Identity = "sender_" + szTag;
            oSender.ServiceSite = HSMessageServer.ServerSite;
            Receiver oTarget = new Receiver("target_" + szTag);
            Receiver oOther = new Receiver("other_" + szTag);
            Receiver oSubscriber = new Receiver("sub_" + szTag);
            oSubscriber.m_oClient.Subscibe("15261_7");
            oOther.m_oClient.Subscibe(new object[] { "2_7" });

            HSMessageStruct oFirst = NewMsg("11032_1_1");
            oSender.Notify(oTarget.m_oClient.Identity, oFirst.oMessageDocument);
            oSender.Broadcast(NewMsg("15261_7").oMessageDocument);
            oSender.Notify(oTarget.m_oClient.Identity, NewMsg("11032_1_2").oMessageDocument);
            oSender.Broadcast(NewMsg("1_7").oMessageDocument);
            oSender.Notify(oTarget.m_oClient.Identity, NewMsg("11032_1_3").oMessageDocument);
            oSender.Broadcast(NewMsg("15261_7").oMessageDocument);

            Assert.Equal(new[] { "11032_1_1", "11032_1_2", "11032_1_3" }, oTarget.WaitFor(3));
            Assert.Same(oFirst, oTarget.m_lstAnnex[0]);
            Assert.Equal(new[] { "15261_7", "15261_7" }, oSubscriber.WaitFor(2));
            Assert.Empty(oOther.WaitFor(0));

            oSender.Dispose();
            oTarget.m_oClient.Dispose();
            oOther.m_oClient.Dispose();
            oSubscriber.m_oClient.Dispose();
        }
        #endregion

        #region 消息标识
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
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", HSMD5.Instance().GetMD5("abc", 3));
        }

        [Fact]
        public void AesRoundTripsWithTheMD5KeyAndFailsWithAnotherKey()
        {
            byte[] btKey = HSMD5.Instance().StringToHexbyte(HSMD5.Instance().GetMD5("8001_123456", 3));
            byte[] btWrongKey = HSMD5.Instance().StringToHexbyte(HSMD5.Instance().GetMD5("8001_654321", 3));
            string szPlain = "{\"ticket\":\"3F2A\",\"名称\":\"黄金\"}|20240101";

            string szCipher = HSAESCrypto.Instance().EncryptAsString(szPlain, btKey);

            Assert.NotEqual(szPlain, szCipher);
            Assert.Equal(szPlain, HSAESCrypto.Instance().DecryptAsString(szCipher, btKey));
            Assert.ThrowsAny<CryptographicException>(() => HSAESCrypto.Instance().DecryptAsString(szCipher, btWrongKey));
        }
        #endregion

        #region 提示框
        [Fact]
        public void MessageBoxWithSecondsAnswersOkWhenTimeRunsOut()
        {
            DialogResult result = DialogResult.None;
            Exception error = null;
            Stopwatch sw = Stopwatch.StartNew();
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
            oThread.IsBackground = true;
            oThread.Start();

            Assert.True(oThread.Join(20000), "the box did not close by itself");
            Assert.Null(error);
            Assert.Equal(DialogResult.OK, result);
            Assert.True(sw.ElapsedMilliseconds >= 900, "closed before its second was up");
        }
        #endregion
    }
}

/*
 * Connects the client to the server's WebSocket for the current service link and relays what
 * arrives onto the in-process HSMessageClient bus. The constructor joins the bus, starts a
 * background thread that drains the response queue, puts the heartbeat loop on a thread pool
 * thread, and opens the socket. Heartbeat replies are handled on the socket's own thread. Every
 * other reply is queued and dispatched by its message id to quote, QuotePV or market status
 * broadcasts. Bus requests reconnect, switch or close the socket, replacing m_oWebSocket while the
 * heartbeat loop and socket handlers on other threads read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using WebSocket4Net;
using Newtonsoft.Json;
using System.Data;
using HolyskyComm.message;
using HolyskyComm.library;
using System.Windows.Forms;

namespace MemberRiskClient
{
    internal class SocketConnect
    {
        /// <summary>
        /// Endpoint on the message bus; its Identity is ServiceIdentity, and every broadcast and
        /// notify here goes through it.
        /// </summary>
        private HSMessageClient m_oMessageClient = null;
        private WebSocket m_oWebSocket = null;
        /// <summary>
        /// Holds replies other than heartbeats; the socket handler adds them and
        /// SocketRespThreadMethod takes them out through the list's locking calls.
        /// </summary>
        private MessageArrayList m_arrSocketResp;
        private Thread m_thSocketResp = null;
        public string ServiceIdentity { get; set; }
        /// <summary>
        /// Keeps SocketRespThreadMethod running; only Dispose clears it.
        /// </summary>
        private bool m_bSocketResp = true;
        /// <summary>
        /// Keeps ReqHeartBeatMethod running; cleared by Dispose and by a heartbeat reply that
        /// forces logout.
        /// </summary>
        private bool m_bReqHeartFlag = true;

        public SocketConnect()
        {
            try
            {
                // This class shows no ToString override, so this is object.ToString, the full type
                // name MemberRiskClient.SocketConnect, and every instance has the same identity.
                ServiceIdentity = ToString();

                m_oMessageClient = new HSMessageClient();
                m_oMessageClient.Identity = ServiceIdentity;
                m_oMessageClient.ServiceSite = HSMessageServer.ServerSite;
                m_oMessageClient.MessageReceived += Message_MessageReceived;

                m_arrSocketResp = new MessageArrayList();
                m_thSocketResp = new Thread(SocketRespThreadMethod);
                // As a background thread, it does not keep the process alive once the foreground
                // threads end.
                m_thSocketResp.IsBackground = true;
                m_thSocketResp.Start();

                // The heartbeat loop runs until its flag is cleared, so it holds one thread pool
                // thread for the life of this object.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ReqHeartBeatMethod), null);

                // The socket is opened last, once the response queue and both loops exist: a reply
                // that arrives at once has its queue, and a socket that cannot be created leaves
                // the loops running for a later reconnect (-9, -10).
                CreatWebSocket();
            }
            catch (Exception ex)
            {
                // A failure here is only logged, and no exception reaches the caller.
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Stops both loops only at their next check; the heartbeat loop can still be inside its
        /// 60-second sleep.
        /// </summary>
        public void Dispose()
        {
            m_bSocketResp = false;
            m_bReqHeartFlag = false;

            // Only an open socket is closed here; a socket still connecting is left as it is, and
            // there is none when it could not be created.
            if (m_oWebSocket != null && m_oWebSocket.State == WebSocket4Net.WebSocketState.Open)
            {
                m_oWebSocket.Close();
            }        
        }

        /// <summary>
        /// Builds the socket URL by appending the login session text directly to the current link's
        /// WebSocket URL. Handlers are attached before Open, so no state change or message of the
        /// new socket is missed. The field is overwritten, so callers must clear the old socket
        /// first.
        /// </summary>
        private void CreatWebSocket()
        {
            m_oWebSocket = new WebSocket(string.Format("{0}{1}", GlobalInfo.g_oCurSelService.CurSelLink_FullUrl_WebSocket, GlobalInfo.g_oLoginInfo.m_szSession));
            m_oWebSocket.MessageReceived += oWebSocket_MessageReceived;
            m_oWebSocket.StateChange += oWebSocket_StateChange;

            m_oWebSocket.Open();
        }

        private void DisposeWebSocket()
        {
            try
            {
                if (m_oWebSocket != null)
                {
                    // Handlers come off before Close, so the old socket's closing state change and
                    // any late message do not reach this object or the queue.
                    m_oWebSocket.MessageReceived -= oWebSocket_MessageReceived;
                    m_oWebSocket.StateChange -= oWebSocket_StateChange;

                    if (m_oWebSocket.State != WebSocket4Net.WebSocketState.Closed)
                    {
                        m_oWebSocket.Close();
                    }

                    // With the field null, the heartbeat loop and the reconnect check treat the
                    // connection as absent until CreatWebSocket assigns a new socket; the catch
                    // also sets it to null.
                    m_oWebSocket = null;
                }
            }
            catch (Exception ex)
            {
                m_oWebSocket = null;
                Program.g_HSLog.Write(ex);
            }       
        }

        private void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // Annex must be an HSMessageStruct; anything else throws on the cast and is
                // logged.
                HSMessageStruct oMessageStruct = (HSMessageStruct)e.Message.Annex;

                if (oMessageStruct == null)
                {
                    return;
                }

                //请求过来的信息
                if (oMessageStruct.MsgType == enHSMessageType.Request)
                {
                    // Only requests are acted on; responses and events on the bus are ignored
                    // here.
                    MsgRequest(oMessageStruct);
                }      
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void MsgRequest(HSMessageStruct msg)
        {
            try
            {
                if (msg == null)
                {
                    return;
                }

                switch (msg.MsgId)
                {
                    // Reconnects only from Closed, or when no socket could be created; a socket
                    // that is still connecting or closing is left alone, so repeated -9 requests
                    // do not stack sockets.
                    case (int)MsgId.MsgId_Reconnect:
                        {
                            if (m_oWebSocket == null || m_oWebSocket.State == WebSocket4Net.WebSocketState.Closed)
                            {
                                DisposeWebSocket();
                                CreatWebSocket();
                            }
                        }
                        break;

                    //wbSocket 主动重连
                    case (int)MsgId.MsgId_SwitchLink:
                        {
                            // Unlike a reconnect, a link switch always replaces the socket
                            // whatever its state, so the new connection uses the link
                            // GlobalInfo.g_oCurSelService now points at.
                            DisposeWebSocket();
                            CreatWebSocket();
                        }
                        break;

                    //关闭websocket  下线
                    case (int)MsgId.MsgId_LogoutReq:
                        {                          
                           // Dispose clears both loop flags, and nothing here sets them again.
                           // After logout, a later reconnect request can still open a socket, but
                           // no heartbeats are sent and queued replies are no longer dispatched.
                           Dispose();  
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }    
        }

        #region 事件
        private void oWebSocket_StateChange(object sender, ConnectStateChangeEventArgs status)
        {
            // Each state change is broadcast as a WebSocketState event whose Content is the event
            // argument object itself; no Sender is set.
            HSMessageStruct oMessageStruct = new HSMessageStruct();
            oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.WebSocketState,
                                                                        (int)enMessageType.Event);
            oMessageStruct.Content = status;
            m_oMessageClient.Broadcast(oMessageStruct.oMessageDocument);
        }

        /// <summary>
        /// Heartbeat replies (pi 3101) are handled inline on the socket's thread; all other replies
        /// go onto the queue for SocketRespThreadMethod.
        /// </summary>
        private void oWebSocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                Console.WriteLine(e.Message);

                Head_resp headResp = new Head_resp();

                MyJson oJson = new MyJson(e.Message);
                // The head of the packet is deserialized into Head_resp; pi selects the handling,
                // and a negative rid with rmsg marks a forced logout.
                headResp = JsonConvert.DeserializeObject<Head_resp>(oJson.GetDirValueByKey(oJson.Content, MyKeys.DataPacket_head));
                if (headResp == null)
                {
                    return;
                }

                //心跳请求响应
                if (headResp.pi == 3101)
                {
                    //断线强制退出
                    if (headResp.rid < 0)
                    {
                        // Only an open socket is closed this way, so a further negative reply that
                        // arrives while it is closing is ignored. Heartbeats stop, listeners get a
                        // NoticeNotLogin event carrying rid as ErrCode and rmsg as ErrMessage, and
                        // the socket is closed.
                        if (m_oWebSocket.State == WebSocket4Net.WebSocketState.Open)
                        {
                            m_bReqHeartFlag = false;

                            HSMessageStruct oMessageStruct = new HSMessageStruct();
                            oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeNotLogin,
                                                                                        (int)enMessageType.Event);

                            ErrMsg oErrMsg = new ErrMsg();
                            oErrMsg.ErrCode = headResp.rid;
                            oErrMsg.ErrMessage = headResp.rmsg;
                            oMessageStruct.Content = oErrMsg;
                            m_oMessageClient.Broadcast(oMessageStruct.oMessageDocument);

                            m_oWebSocket.Close();
                        }
                    }
                    else
                    {
                        MyDictionary<string, object> oBody = oJson.GetDictionary(MyKeys.DataPacket_body);
                        //交易时间校准
                        if (oBody.ContainsKey(MyKeys.Heart_tradetime))
                        {
                            DateTime dtOut = DateTime.Now;
                            if (DateTime.TryParse(oBody[MyKeys.Heart_tradetime].ToString(), out dtOut))
                            {
                                // Stores server time minus local time in seconds. A server time of
                                // 10:00:05 read when the local clock shows 10:00:00 gives 5, and
                                // the value is negative when the server is behind. TryParse uses
                                // the current culture's date formats.
                                GlobalInfo.g_dbServerTimeDelay = dtOut.Subtract(DateTime.Now).TotalSeconds;
                            }
                        }

                        //交易日期，行情状态返回
                        if (oBody.ContainsKey(MyKeys.Heart_tedate))
                        {
                            MarketStatusInfo oMarketStatus = new MarketStatusInfo();
                            oMarketStatus.m_szTradeDate = oBody[MyKeys.Heart_tedate].ToString();
                            // A trade date without a readable status broadcasts nothing.
                            if(oBody.ContainsKey(MyKeys.Heart_mtstatus))
                            {
                                int iStatus = 0;
                                if (int.TryParse(oBody[MyKeys.Heart_mtstatus].ToString(), out iStatus))
                                {
                                    oMarketStatus.m_iStatus = iStatus;

                                    // g_iMarketStatus is only read here, so a notice goes out on
                                    // each heartbeat reply whose status differs from it.
                                    if (GlobalInfo.g_iMarketStatus != oMarketStatus.m_iStatus)
                                    {
                                        HSMessageStruct oMessage = new HSMessageStruct();
                                        oMessage.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeMarketStatus, 
                                                                                            (int)enMessageType.Event);
                                        oMessage.Sender = ServiceIdentity;
                                        oMessage.Content = oMarketStatus;

                                        m_oMessageClient.Broadcast(oMessage.oMessageDocument);
                                    }
                                }
                            } 
                        }
                    }
                }
                //请求响应
                else
                {
                    HSMessageStruct oMessageStruct = new HSMessageStruct();
                    // The head's pi becomes the message id of the queued entry, so a reply with pi
                    // 1 reaches case 1 of SocketRespThreadMethod; Content stays the raw JSON text.
                    oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat, headResp.pi, (int)enMessageType.Response,
                                                                                GlobalInfo.g_iMsgQuantity);
                    oMessageStruct.Sender = ServiceIdentity;
                    oMessageStruct.Content = e.Message;
                    m_arrSocketResp.AddLock(oMessageStruct);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region SocketConnect函数
        //行情socket响应
        private void SocketRespThreadMethod()
        {
            // Handles at most one reply per pass, oldest first, then sleeps 1 ms. Entries whose id
            // has no case are removed and dropped.
            while (m_bSocketResp)
            {
                try
                {
                    if (m_arrSocketResp.Count > 0)
                    {
                        HSMessageStruct oMessageStruct = (HSMessageStruct)m_arrSocketResp[0];
                        // The entry is taken off the queue before it is handled, so a reply whose
                        // handling throws is not handled again and does not hold up those behind it.
                        m_arrSocketResp.RemoveLock(oMessageStruct.Sign);
                        switch (oMessageStruct.MsgId)
                        {
                            //合约行情返回
                            case 1:
                                {
                                    // Collects the ids of contracts in this batch that still have
                                    // no open price.
                                    ArrayList arrList = new ArrayList();
                                    MyJson oJson = new MyJson(oMessageStruct.Content as string);
                                    string szBody = oJson.GetDirValueByKey(oJson.Content, MyKeys.DataPacket_body);
                                    TransQuote oTransQuote = new TransQuote(szBody);
                                    List<Quote> arrQuote = oTransQuote.TransToQuoteList();
                                    if (arrQuote != null)
                                    {
                                        foreach (Quote quote in arrQuote)
                                        {
                                            HSMessageStruct msg = new HSMessageStruct();
                                            msg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, 
                                                                                (int)enMessageId.NoticeGoodsChange, 
                                                                                (int)enMessageType.Event);
                                            msg.Sender = ServiceIdentity;
                                                                                
                                            // The global list, the history of a tracked contract
                                            // and the broadcast each get their own Copy() result,
                                            // not the shared quote.
                                            GlobalInfo.g_oQuoteList.AddLock(quote.Copy());

                                            // History is appended only for contracts already
                                            // present in m_dirHisQuote; no entry is created here.
                                            if (GlobalInfo.m_dirHisQuote.ContainsKey(quote.id))
                                            {
                                                GlobalInfo.m_dirHisQuote[quote.id].AddLock(quote.Copy());
                                            }
                                            msg.Content = quote.Copy();
                                            m_oMessageClient.Broadcast(msg.oMessageDocument);

                                            //合约没有开盘价时，需要从服务器请求获取
                                            ContractInfo contractInfo = GlobalInfo.g_oContractList.GetLock(quote.id);

                                            if (contractInfo != null && contractInfo.m_dbTodayOpenPrice <= 0)
                                            {
                                                // A contract quoted twice in one batch is added
                                                // twice.
                                                arrList.Add(contractInfo.m_lId);
                                            }
                                        }
                                    }

                                    // One request per batch: a batch of five quotes in which two
                                    // contracts have an open price of 0 sends a single
                                    // Rsp_FrontQryLastPrice request listing those two ids.
                                    if (arrList.Count > 0)
                                    {
                                        HSMessageStruct req = new HSMessageStruct();
                                        req.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)MsgId.Rsp_FrontQryLastPrice, (int)enMessageType.Request, 
                                                                                        GlobalInfo.g_iMsgQuantity);
                                        req.Sender = ServiceIdentity;
                                        req.Receiver = Program.g_BizComm.ServiceIdentity;

                                        Dictionary<string, object> data = new Dictionary<string, object>();
                                        data.Add(MyKeys.Contract_id, arrList);

                                        req.Content = data;                                        
                                        // Notify sends only to the business service's identity,
                                        // unlike the broadcasts above.
                                        m_oMessageClient.Notify(req.Receiver, req.oMessageDocument);                                      
                                    }
                                }
                                break;
                            //行情盘口信息
                            case 2:
                                {
                                    MyJson oJson = new MyJson(oMessageStruct.Content as string);
                                    // If GetObject yields null, the Copy call below throws. The
                                    // entry is already off the queue, so the failure is only
                                    // logged.
                                    QuotePV oQuotePV = oJson.GetObject<QuotePV>(MyKeys.DataPacket_body);

                                    HSMessageStruct msg = new HSMessageStruct();
                                    msg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeQuotePV, (int)enMessageType.Event);
                                    msg.Sender = ServiceIdentity;

                                    GlobalInfo.g_oQuotePVList.AddLock(oQuotePV.Copy());

                                    msg.Content = oQuotePV.Copy();
                                    m_oMessageClient.Broadcast(msg.oMessageDocument);
                                }
                                break;
                            //公告市场状态及交易日返回
                            case 15257:
                                {
                                    MyJson oJson = new MyJson(oMessageStruct.Content as string);
                                    DataTable dt = oJson.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_noticeinfo));

                                    MarketStatusInfo oMarketStatus = new MarketStatusInfo();
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        // int.TryParse sets the status to 0 when the text is not a
                                        // number.
                                        int.TryParse(dt.Rows[0][MyKeys.MarketStatus_status].ToString(), out oMarketStatus.m_iStatus);
                                        oMarketStatus.m_szTradeDate = dt.Rows[0][MyKeys.MarketStatus_tradedate].ToString();
                                        oMessageStruct.Content = oMarketStatus;
                                    }

                                    //市场状态发生改变
                                    // Without rows Content stays the raw JSON and nothing is
                                    // broadcast.
                                    if (oMessageStruct.Content is MarketStatusInfo && GlobalInfo.g_iMarketStatus != oMarketStatus.m_iStatus)
                                    {
                                        // The same struct is re-signed as a NoticeMarketStatus
                                        // event and keeps the Sender set when it was queued.
                                        oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, 
                                                                                (int)enMessageId.NoticeMarketStatus, 
                                                                                (int)enMessageType.Event);
                                        m_oMessageClient.Broadcast(oMessageStruct.oMessageDocument);
                                    }
                                }
                                break;
                        }
                    }

                    Thread.Sleep(1);
                }
                catch (Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }
            }
        }

        /// <summary>
        /// Sends a heartbeat request with id 3101 while the socket is open, then waits 60 seconds;
        /// otherwise it checks again each second. A socket replaced during the long wait gets its
        /// first heartbeat only when that wait ends.
        /// </summary>
        private void ReqHeartBeatMethod(object state)
        {
            while (m_bReqHeartFlag)
            {
                try
                {              
                    // While a reconnect has no socket (or could not create one) the loop waits
                    // a second, as for a socket that is not open.
                    if (m_oWebSocket != null && m_oWebSocket.State == WebSocket4Net.WebSocketState.Open)
                    {
                        HSMessageStruct oMessageStruct = new HSMessageStruct();

                        oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat, 3101,
                                                                    (int)enMessageType.Request, GlobalInfo.g_iMsgQuantity);

                        // The request is converted to JSON by MyJsonConvert and sent directly on
                        // the socket, not through the bus.
                        m_oWebSocket.Send(MyJsonConvert.Instance().TransUiToJson(oMessageStruct));

                        Thread.Sleep(60000);
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }                  
                }
                catch (Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }
            }
        }
        #endregion

    }
}

/*
 * Bridges the local message bus and the trade HTTP service. The constructor registers an
 * HSMessageClient under this object's identity, fills the global lookup tables in InitData and
 * starts DealBizQuery_Response on a pool thread. An incoming Request whose id falls in the trade
 * range is checked for a usable link, posted as JSON over HTTP, and turned into a reply that moves
 * from the query list to the response list. The worker loop drains that list, converts and caches
 * successful replies, broadcasts selected ids, notifies the requester, and turns certain error
 * codes into a session-failure broadcast. A Cancel removes a pending request from the query list,
 * so its reply is never queued.
 */
using System.Drawing;
using System.Net;
using System;
using System.Collections.Concurrent;
using System.Threading;
using Newtonsoft.Json;
using HolyskyComm.library;
using HolyskyComm.message;

namespace MemberRiskClient
{
    /// <summary>
    /// 业务通信中心
    /// </summary>
    public class BizCommCenter : IDisposable
    {
        /// <summary>
        /// 消息客户端(推送)
        /// </summary>
        private HSMessageClient m_oMessageClient = null;
        /// <summary>
        /// 服务唯一标识
        /// </summary>
        public string ServiceIdentity { get; set; }
        /// <summary>
        /// 请求队列
        /// </summary>
        private MessageArrayList m_oQueryList = new MessageArrayList();
        /// <summary>
        /// 响应队列
        /// </summary>
        private MessageArrayList m_oResponseList = new MessageArrayList();
        /// <summary>
        /// 业务请求处理响应请求线程是否开启标志
        /// </summary>
        private bool m_bDealBizQueryRespFlag = true;

        /// <summary>
        /// 构造
        /// </summary>
        public BizCommCenter()
        {
            // With no ToString override in this class, this yields the type's full name, so every
            // instance gets the same identity.
            ServiceIdentity = this.ToString();
            //
            m_oMessageClient = new HSMessageClient();
            // Identity and site are set before subscribing, so every message this client receives
            // is routed to Message_MessageReceived.
            m_oMessageClient.Identity = this.ServiceIdentity;
            m_oMessageClient.ServiceSite = HSMessageServer.ServerSite;
            m_oMessageClient.MessageReceived += Message_MessageReceived;
            //
            InitData();
            //
            //请求任务到线程池
            ThreadPool.QueueUserWorkItem(new WaitCallback(DealBizQuery_Response), null);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            //停止业务响应处理线程
            m_bDealBizQueryRespFlag = false;
            // Clearing the flag first lets the worker loop end on its next check; the client is
            // disposed only if it was created.
            if(m_oMessageClient != null)
                m_oMessageClient.Dispose();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            //默认网格视图布局
            GlobalInfo.g_iconGridViewLayOut = Program.g_Picture.GetIcon("fico_gridlayout");
            //修改HTTPSERVERPOINT的连接最大请求数
            System.Net.ServicePointManager.DefaultConnectionLimit = 512;//生产
            // This is set on the static ServicePointManager, so it applies to every HTTPS call in
            // the process, including the trade posts in MsgRequest.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
            //初始化信息

            #region 序号-成交类型
            GlobalInfo.dir_OrderDealType.Add(1, "指价建仓成交");
            GlobalInfo.dir_OrderDealType.Add(2, "止损成交");
            GlobalInfo.dir_OrderDealType.Add(3, "止盈成交");
            GlobalInfo.dir_OrderDealType.Add(4, "指价建仓撤销");
            #endregion

            #region 序号-市场状态类型
            // Keys 3 and 4 are absent, so those codes have no display text.
            GlobalInfo.dir_MarketStatusType.Add(1, "开市准备中");
            GlobalInfo.dir_MarketStatusType.Add(2, "开市准备完成");
            GlobalInfo.dir_MarketStatusType.Add(5, "交易中");
            GlobalInfo.dir_MarketStatusType.Add(6, "节间休息");
            GlobalInfo.dir_MarketStatusType.Add(7, "暂停交易");
            GlobalInfo.dir_MarketStatusType.Add(8, "闭市中");
            GlobalInfo.dir_MarketStatusType.Add(9, "结算中");
            GlobalInfo.dir_MarketStatusType.Add(10, "结算完成");
            #endregion

            #region 序号-买卖类型
            // The -1 key is the "全部" (all) entry, used as the unfiltered choice; the login
            // account, login source, order type, delivery and schedule tables follow the same
            // pattern.
            GlobalInfo.dir_BSType.Add(-1, "全部");
            GlobalInfo.dir_BSType.Add(1, "买入");
            GlobalInfo.dir_BSType.Add(2, "卖出");
            #endregion

            #region 序号-风险监控条件
            GlobalInfo.g_dirMonitorRiskCondition.Add(1, ">");
            GlobalInfo.g_dirMonitorRiskCondition.Add(2, "=");
            GlobalInfo.g_dirMonitorRiskCondition.Add(3, "<");
            GlobalInfo.g_dirMonitorRiskCondition.Add(4, ">=");
            GlobalInfo.g_dirMonitorRiskCondition.Add(5, "<=");
            #endregion

            #region 序号-登录账户类型
            /* 1:交易所 2:结算会员 3:交易会员 4:经纪会员 5:客户 */
            GlobalInfo.g_dirLoginAccountType.Add(-1, "全部");
            GlobalInfo.g_dirLoginAccountType.Add(1, "交易所");
            GlobalInfo.g_dirLoginAccountType.Add(2, "结算会员");
            GlobalInfo.g_dirLoginAccountType.Add(3, "交易会员");
            GlobalInfo.g_dirLoginAccountType.Add(4, "经纪会员");
            GlobalInfo.g_dirLoginAccountType.Add(5, "客户");
            #endregion

            #region 序号-登录来源类型
            GlobalInfo.g_dirLoginSourceType.Add(-1, "全部");
            GlobalInfo.g_dirLoginSourceType.Add(1, "WEB管理端");
            GlobalInfo.g_dirLoginSourceType.Add(2, "WEB交易端");
            GlobalInfo.g_dirLoginSourceType.Add(3, "PC管理端");
            GlobalInfo.g_dirLoginSourceType.Add(4, "PC交易端");
            GlobalInfo.g_dirLoginSourceType.Add(5, "安卓手机管理端");
            GlobalInfo.g_dirLoginSourceType.Add(6, "安卓手机交易端");
            GlobalInfo.g_dirLoginSourceType.Add(7, "PC代客交易端");
            GlobalInfo.g_dirLoginSourceType.Add(8, "PC交易所风控端");
            GlobalInfo.g_dirLoginSourceType.Add(9, "PC会员风控端");
            GlobalInfo.g_dirLoginSourceType.Add(10, "苹果手机交易端");
            GlobalInfo.g_dirLoginSourceType.Add(11, "PC结算会员交易端");
            GlobalInfo.g_dirLoginSourceType.Add(12, "苹果手机管理端");
            #endregion

            #region 序号-成交订单委托类型
            //1:建仓 2:平仓
            GlobalInfo.g_dirOrderOrderType.Add(-1, "全部");
            GlobalInfo.g_dirOrderOrderType.Add(1, "建仓");
            GlobalInfo.g_dirOrderOrderType.Add(2, "平仓");
            #endregion

            #region 序号-资金排序字段
            GlobalInfo.g_dirFundsSortField.Add(1, "风险覆盖率");
            GlobalInfo.g_dirFundsSortField.Add(2, "当前资产");
            GlobalInfo.g_dirFundsSortField.Add(3, "浮动盈亏");
            GlobalInfo.g_dirFundsSortField.Add(4, "调期盈亏");
            GlobalInfo.g_dirFundsSortField.Add(5, "占用履约资金");
            GlobalInfo.g_dirFundsSortField.Add(6, "手续费");
            GlobalInfo.g_dirFundsSortField.Add(7, "盈亏合计");
            GlobalInfo.g_dirFundsSortField.Add(8, "入金总计");
            GlobalInfo.g_dirFundsSortField.Add(9, "出金总计");


            // This subset reuses keys 2–4 of g_dirFundsSortField with the same texts, so one sort
            // code means the same field in both tables.
            GlobalInfo.g_dirFundsSortField_ReckonMember.Add(2, "当前资产");
            GlobalInfo.g_dirFundsSortField_ReckonMember.Add(3, "浮动盈亏");
            GlobalInfo.g_dirFundsSortField_ReckonMember.Add(4, "调期盈亏");
            #endregion

            #region 序号-排序类型(1升序 2降序)
            GlobalInfo.g_dirSortType.Add(1, "升序");
            GlobalInfo.g_dirSortType.Add(2, "降序");
            #endregion

            #region 行情服务类型
            // Keys 3 and 8 share the text "双开", and keys 4 and 9 share "双平", so looking up by text
            // is ambiguous; look up by key.
            GlobalInfo.dir_QuoteType.Add(1, "多开");
            GlobalInfo.dir_QuoteType.Add(2, "空平");
            GlobalInfo.dir_QuoteType.Add(3, "双开");
            GlobalInfo.dir_QuoteType.Add(4, "双平");
            GlobalInfo.dir_QuoteType.Add(5, "多换");
            GlobalInfo.dir_QuoteType.Add(6, "空开");
            GlobalInfo.dir_QuoteType.Add(7, "多平");
            GlobalInfo.dir_QuoteType.Add(8, "双开");
            GlobalInfo.dir_QuoteType.Add(9, "双平");
            GlobalInfo.dir_QuoteType.Add(10, "空换");
            #endregion

            #region  交收状态
            GlobalInfo.dir_DeliverySecStatus.Add(-1, "全部");
            GlobalInfo.dir_DeliverySecStatus.Add(1, "等待交收");
            GlobalInfo.dir_DeliverySecStatus.Add(2, "交收中");
            GlobalInfo.dir_DeliverySecStatus.Add(3, "已交收");
            GlobalInfo.dir_DeliverySecStatus.Add(4, "买方违约");
            GlobalInfo.dir_DeliverySecStatus.Add(5, "卖方违约");
            GlobalInfo.dir_DeliverySecStatus.Add(6, "双方违约");
            GlobalInfo.dir_DeliverySecStatus.Add(7, "卖方违约(未开票)");
            #endregion

            #region  排期状态
            GlobalInfo.dir_ScheduleStatus.Add(-1, "全部");
            GlobalInfo.dir_ScheduleStatus.Add(1, "已申请");
            GlobalInfo.dir_ScheduleStatus.Add(2, "已撤销");
            GlobalInfo.dir_ScheduleStatus.Add(3, "已完成");
            #endregion

            #region 排期申请类型
            GlobalInfo.dir_ScheuleApplyType.Add(1, "市场排期");
            GlobalInfo.dir_ScheuleApplyType.Add(2, "定向排期");
            #endregion

            #region 初始化系统配置文件(需可在子项目独立加载系统配置)
            // The system configuration is loaded after the lookup tables and before the font
            // setup.
            MySystemXml.Instance().LoadSystem();
            #endregion
            try
            {
                // If the font is not installed, System.Drawing substitutes another family and the
                // resulting Name differs, which the check below catches. Any construction failure
                // also falls back to the default system font.
                GlobalInfo.g_fSystemCustomFont = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                if (!GlobalInfo.g_fSystemCustomFont.Name.Equals("微软雅黑"))
                {
                    GlobalInfo.g_fSystemCustomFont = System.Drawing.SystemFonts.DefaultFont;
                }
            }
            catch
            {
                GlobalInfo.g_fSystemCustomFont = System.Drawing.SystemFonts.DefaultFont;
            }
        }

        /// <summary>
        /// 证书验证回调函数
        /// </summary>
        private bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            // A certificate is accepted only when the SSL policy reports no errors.
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
    
        /// <summary>
        /// 推送消息处理
        /// </summary>
        private void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // Annex must hold an HSMessageStruct; a different type throws here and is logged
                // by the catch below.
                HSMessageStruct hsmsgRecv = (HSMessageStruct)e.Message.Annex;//获取收到消息
                if (hsmsgRecv != null)
                {
                    #region 消息取消
                    if (hsmsgRecv.MsgType == enHSMessageType.Cancel)
                    {
                        // The sign is built with the Request state, the same format a pending
                        // request is stored under, so RemoveLock can find the matching entry.
                        // MsgRequest's completion check then finds nothing and drops the reply.
                        string msgsign = string.Format(GlobalInfo.g_MsgFormat, hsmsgRecv.MsgId, (int)enHSMessageStateType.Request, hsmsgRecv.MsgQuantity);
                        m_oQueryList.RemoveLock(msgsign);
                    }
                    #endregion

                    #region 消息请求
                    else if (hsmsgRecv.MsgType == enHSMessageType.Request)
                    {
                        //会话失效不能请求
                        if (!GlobalInfo.m_bIsSessionFailure)
                        {
                            // Ids outside the trade range map to Unknow and still reach
                            // MsgRequest. No case matches there, so the queued reply carries the
                            // Response state and no Content.
                            enFunctionType funtype = GetFunTypeByMsgID(hsmsgRecv.MsgId);
                            //判断服务连接是否正常
                            if (IsLinkConnectNormal(funtype, hsmsgRecv))
                            {
                                // Only runs after IsLinkConnectNormal returns true; when it
                                // returns false, that method has already sent the -1 error reply.
                                MsgRequest(funtype, hsmsgRecv);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch(Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 消息请求
        /// </summary>
        private void MsgRequest(enFunctionType funtype, HSMessageStruct msg)
        {
            try
            {
                if (msg != null)
                {
                    // The request is queued before the HTTP call, so a Cancel arriving during the
                    // call can remove it before the check at the end.
                    m_oQueryList.AddLock(msg);
                    HSMessageStruct resp_msg = new HSMessageStruct();
                    // The reply starts with the Response state and swapped sender and receiver, so
                    // Notify later delivers it to the original requester. The error branches below
                    // only overwrite Sign and Content.
                    resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.Response, msg.MsgQuantity);
                    resp_msg.Sender = msg.Receiver;
                    resp_msg.Receiver = msg.Sender;
                    switch (funtype)
                    {
                        #region 交易服务请求
                        case enFunctionType.TradeInfo:
                            // Empty or null JSON skips the HTTP call and produces error -4 with
                            // the TimeOut state.
                            string szReqJson = MyJsonConvert.Instance().TransUiToJson(msg);
                            Console.WriteLine(string.Format("【{0}】 {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), szReqJson));
                            if (!string.IsNullOrEmpty(szReqJson) && szReqJson.Length > 0)
                            {
                                string errinfo = string.Empty;
                                object obj_MemberMarketResult = null;
                                // On failure the out object is not used; the reply becomes error
                                // -3 with the TimeOut state.
                                if (HttpConnect.Instance().HttpWebResponse_Post_Object(GlobalInfo.g_oCurSelService.CurSelLink_FullUrl_TradeHttp, szReqJson, GlobalInfo.g_oCurSelService.m_oEncoding, out obj_MemberMarketResult, out errinfo))
                                {
                                    Console.WriteLine(string.Format("【{0}】 {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), obj_MemberMarketResult.ToString()));
                                    bool isSearchData = false;
                                    MyJson prestructjs = new MyJson(obj_MemberMarketResult.ToString());
                                    // Only the head section is deserialized here. The full raw
                                    // result becomes the reply content when rid is 0 or more, so
                                    // parsing the body is left to TransJsonToUi in the worker
                                    // loop.
                                    Head_resp head = JsonConvert.DeserializeObject<Head_resp>(prestructjs.GetDirValueByKey(prestructjs.Content, MyKeys.DataPacket_head));
                                    if (head != null)
                                    {
                                        if (head.rid >= 0)
                                        {
                                            resp_msg.Content = obj_MemberMarketResult;
                                        }
                                        else
                                        {
                                            // A negative rid is passed through unchanged as the
                                            // error code, together with the server's rmsg text and
                                            // the Exception state.
                                            resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.Exception, msg.MsgQuantity);
                                            ErrMsg errMsg = new ErrMsg();
                                            errMsg.ErrCode = head.rid;
                                            errMsg.ErrMessage = head.rmsg;
                                            resp_msg.Content = errMsg;
                                        }
                                        isSearchData = true;
                                    }
                                    if (!isSearchData)
                                    {
                                        // Reached when the head section is missing or cannot be
                                        // parsed into Head_resp; it reports -2 with the Exception
                                        // state.
                                        resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.Exception, msg.MsgQuantity);
                                        ErrMsg errMsg = new ErrMsg();
                                        errMsg.ErrCode = -2;
                                        errMsg.ErrMessage = string.Format("{0}号请求返回数据异常!", msg.MsgId);
                                        resp_msg.Content = errMsg;
                                    }
                                }
                                else
                                {
                                    resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.TimeOut, msg.MsgQuantity);
                                    ErrMsg errMsg = new ErrMsg();
                                    errMsg.ErrCode = -3;
                                    errMsg.ErrMessage = "网络超时!";
                                    resp_msg.Content = errMsg;
                                }
                            }
                            else
                            {
                            	resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.TimeOut, msg.MsgQuantity);
                                ErrMsg errMsg = new ErrMsg();
                                errMsg.ErrCode = -4;
                                errMsg.ErrMessage = "请求数据错误!";
                                resp_msg.Content = errMsg;
                            }
                            break;
                            #endregion
                    }

                    //消息处理完成
                    if (m_oQueryList.GetLock(msg.Sign) != null)
                    {
                        //请求队列中寻找相同签名的记录并移除
                        m_oQueryList.RemoveLock(msg.Sign);
                        // The original request content travels with the reply in Content_Ex.
                        resp_msg.Content_Ex = msg.Content;
                        m_oResponseList.AddLock(resp_msg);//添加响应队列
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        /// <summary>
        /// 根据消息id匹配对应的服务
        /// </summary>
        /// <param name="msgid"></param>
        /// <returns></returns>
        private enFunctionType GetFunTypeByMsgID(int msgid)
        {
            // Error codes set locally in this class: -1 means no usable link, -2 bad returned
            // data, -3 HTTP failure, -4 empty request JSON.
            enFunctionType funtype = enFunctionType.Unknow;
            // Both bounds are exclusive: 10001 and 19999 map to TradeInfo, while 10000 and 20000
            // map to Unknow.
            if (msgid > 10000 && msgid < 20000)
            {
                funtype = enFunctionType.TradeInfo;
            }
            return funtype;
        }
        /// <summary>
        /// 连接是否正常
        /// </summary>
        private bool IsLinkConnectNormal(enFunctionType funtype, HSMessageStruct msg)
        {
            bool iscontinue = true;
            switch (funtype)
            {
                #region 交易服务
                case enFunctionType.TradeInfo:
                    // A missing service or a negative link id sends a -1 TimeOut reply straight to
                    // the requester. That reply bypasses both queues and the cache.
                    if (GlobalInfo.g_oCurSelService == null
                        || GlobalInfo.g_oCurSelService.CurSelLinkId < 0)
                    {
                        HSMessageStruct resp_msg = new HSMessageStruct();
                        resp_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.TimeOut, msg.MsgQuantity);
                        resp_msg.Sender = msg.Receiver;
                        resp_msg.Receiver = msg.Sender;
                        ErrMsg errMsg = new ErrMsg();
                        errMsg.ErrCode = -1;
                        errMsg.ErrMessage = "连接服务配置错误!";
                        resp_msg.Content = errMsg;
                        // Unlike the worker loop, this notify does not check IsConnected first.
                        m_oMessageClient.Notify(resp_msg.Receiver, resp_msg.oMessageDocument);
                        iscontinue = false;
                    }
                    break;
                    #endregion
            }
            // Function types other than TradeInfo always pass this check.
            return iscontinue;
        }

        /// <summary>
        /// 处理业务查询响应数据
        /// </summary>
        private void DealBizQuery_Response(object state)
        {
            // The loop polls until Dispose clears the flag. An exception in one pass is logged and
            // the next pass continues.
            while (m_bDealBizQueryRespFlag)
            {
                try
                {
                    if (m_oResponseList != null
                      && m_oResponseList.Count > 0)
                    {
                        // Only the entry at index 0 is handled per pass; it is removed by its Sign
                        // before processing, so a later failure does not retry it.
                        HSMessageStruct msg = (HSMessageStruct)m_oResponseList[0];
                        if (msg != null)
                        {
                            m_oResponseList.RemoveLock(msg.Sign);

                            #region 正常响应
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                //JSON格式转换Str数据
                                if (!MyJsonConvert.Instance().TransJsonToUi(msg))
                                {
                                    // When conversion fails, the Sign is rewritten with the
                                    // TimeOut state and error -2, replacing the content. Such a
                                    // reply is neither cached nor broadcast.
                                    msg.Sign = string.Format(GlobalInfo.g_MsgFormat, msg.MsgId, (int)enHSMessageStateType.TimeOut, msg.MsgQuantity);
                                    ErrMsg errMsg = new ErrMsg();
                                    errMsg.ErrCode = -2;
                                    errMsg.ErrMessage = string.Format("{0}号请求返回数据异常!", msg.MsgId);
                                    msg.Content = errMsg;
                                }
                                else
                                {
                                    //保存发送数据到缓存
                                    MyCache.Instance().SaveToCache(msg);
                                    //广播消息到客户端  
                                    BroadMsg(msg);
                                }
                            }

                            #endregion

                            #region 响应推送
                            // If the client is disconnected, the reply has already left the queue
                            // and is dropped without delivery.
                            if (m_oMessageClient.IsConnected)
                            {
                                m_oMessageClient.Notify(msg.Receiver, msg.oMessageDocument);
                            }
                            #endregion

                            #region 异常刷新
                            // Any message that is not of the Response type at this point is
                            // checked for session-related error codes after delivery.
                            if (msg.MsgType != enHSMessageType.Response)
                            {
                                RefreshDataByDealErrMsg(msg);
                            }
                            #endregion

                        }
                    }
                    // A 1 ms sleep on every pass, even when the queue is empty, keeps the loop
                    // from spinning a core.
                    Thread.Sleep(1);
                }
                catch(Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }
            }
            
        }

        /// <summary>
        /// 广播消息
        /// </summary>
        /// <param name="msg"></param>
        private void BroadMsg(HSMessageStruct msg)
        {
            try
            {
                // Only these two ids are rebroadcast to all clients; every other reply goes only
                // to its requester.
                switch (msg.MsgId)
                {
                    #region 市场时间推送
                    case (int)MsgId.Rsp_FrontQryLastPrice:
                        HSMessageStruct obj_MsgPost = new HSMessageStruct();
                        // Broadcast posts use the post sign format with the BroadPost type and
                        // this service as sender. The content is the same object as the cached
                        // reply.
                        obj_MsgPost.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, msg.MsgId, (int)enHSMessagePostType.BroadPost);
                        obj_MsgPost.Sender = this.ServiceIdentity;
                        obj_MsgPost.Content = msg.Content;
                        m_oMessageClient.Broadcast(obj_MsgPost.oMessageDocument);
                        break;
                    #endregion
                    #region 修改用户资料
                    case (int)MsgId.MsgId_GroupQuoteSnapshotReq:
                        HSMessageStruct obj_MsgPost2 = new HSMessageStruct();
                        obj_MsgPost2.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, msg.MsgId, (int)enHSMessagePostType.BroadPost);
                        obj_MsgPost2.Sender = this.ServiceIdentity;
                        obj_MsgPost2.Content = msg.Content;
                        m_oMessageClient.Broadcast(obj_MsgPost2.oMessageDocument);
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        /// <summary>
        /// 根据异常代码刷新数据
        /// </summary>
        private void RefreshDataByDealErrMsg(HSMessageStruct msg)
        {
            try
            {
                // Content that is not an ErrMsg, including normal data, is ignored.
                ErrMsg oErrMsg = msg.Content as ErrMsg;
                if (oErrMsg != null)
                {
                    #region 登录失效
                    // Each of these three codes becomes a single SessionFailure broadcast carrying
                    // the original ErrMsg, so every listener sees the session end. No Sender is
                    // set on this post.
                    if (oErrMsg.ErrCode == (int)enHSMessageErrCode.LoginFailure
                        || oErrMsg.ErrCode == (int)enHSMessageErrCode.LoginElsewhere
                        || oErrMsg.ErrCode == (int)enHSMessageErrCode.AssetReady)
                    {
                        HSMessageStruct obj_MsgPost = new HSMessageStruct();
                        obj_MsgPost.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enHSMessageErrCode.SessionFailure, (int)enHSMessagePostType.BroadPost);
                        obj_MsgPost.Content = oErrMsg;
                        m_oMessageClient.Broadcast(obj_MsgPost.oMessageDocument);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
    }
}

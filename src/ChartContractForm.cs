/*
 * A dockable window that shows one contract at a time in a ChartContractCard and keeps it fed from
 * the message bus. On load it connects its own message client, subscribes to quote, order-book,
 * contract and last-price pushes, and shows the first contract in the global list; the mouse wheel
 * steps to the next contract. Each received message is moved onto the UI thread with BeginInvoke
 * and routed by id in MsgResponse, which updates the card or switches contracts.
 * SwitchChartContractInfo is where every switch ends up: it loads cached quotes into the card and
 * either replays stored tick history or requests it from the server.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using HolyskyComm.library;
using HolyskyComm.message;

namespace MemberRiskClient
{
    public partial class ChartContractForm : DockForm.DockContent, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// The contract on display; it stays null until the first switch, which MsgResponse retries
        /// on every message.
        /// </summary>
        private ContractInfo m_oContractInfo;
        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Built in the Load handler from the form's text and window handle, and used both as the
        /// client's identity and as the sender of history requests.
        /// </summary>
        private string m_szIdentity = string.Empty;

        public ChartContractForm()
        {
            InitializeComponent();

            SetFormStyle();

            SetLanguage();

            //绑定滚动事件
            this.MouseWheel += new MouseEventHandler(ChartContractForm_MouseWheel);
        }

        /// <summary>
        /// 窗体滚动事件,切换下一条商品数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartContractForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // Walks a locked copy of the contract list and picks the entry after the current one,
            // falling back to the first entry when the current one is last or missing. For a list
            // A, B, C: current A gives B, and current C wraps to A.
            try
            {
                ContractArrayList oContractList = GlobalInfo.g_oContractList.CopyLock();

                if (oContractList != null)
                {
                    ContractInfo oContractInfo = null;

                    bool bIsUseCurrentValue = false;

                    //当前显示的商品
                    int iIndex = 0;
                    foreach (ContractInfo eachValue in oContractList)
                    {
                        if (iIndex == 0)
                        {
                            oContractInfo = eachValue.Copy();
                        }

                        if (bIsUseCurrentValue)
                        {
                            oContractInfo = eachValue.Copy();

                            break;
                        }

                        if (eachValue.m_lId == this.m_oContractInfo.m_lId)
                        {
                            bIsUseCurrentValue = true;
                        }

                        iIndex++;
                    }

                    // With a single contract the fallback is the current contract itself, so
                    // nothing is switched.
                    if (oContractInfo != null && oContractInfo.m_lId != m_oContractInfo.m_lId)
                    {
                        SwitchChartContractInfo(oContractInfo);
                        
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void ChartContractForm_Load(object sender, EventArgs e)
        {
            try
            {
                //用户自已定义的事件回调
                m_szIdentity = this.ToString() + "_" + this.Handle.ToString();

                m_oMessageClient.Identity = m_szIdentity;

                m_oMessageClient.MessageReceived += new EventHandler<HolyskyComm.message.MessageEventArgs>(Message_MessageReceived);

                m_oMessageClient.Connect(HSMessageServer.ServerSite);

                string szMsgContent = string.Empty;

                szMsgContent = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeGoodsChange, (int)enHSMessageType.Push);
                // Each subscription formats g_MsgFormat_Post with a message id and the Push type;
                // MsgResponse below handles these ids.
                m_oMessageClient.Subscibe(szMsgContent); //实时行情

                szMsgContent = string.Format(GlobalInfo.g_MsgFormat_Post, (int)MsgId.MsgId_GroupQuoteSnapshotReq, (int)enHSMessageType.Push);
                m_oMessageClient.Subscibe(szMsgContent); //实时行情盘口

                szMsgContent = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeQuotePV, (int)enHSMessageType.Push);
                m_oMessageClient.Subscibe(szMsgContent); //实时行情盘口变化

                szMsgContent = string.Format(GlobalInfo.g_MsgFormat_Post, 21, (int)enHSMessageType.Push);
                m_oMessageClient.Subscibe(szMsgContent); //合约修改

                szMsgContent = string.Format(GlobalInfo.g_MsgFormat_Post, (int)MsgId.Rsp_FrontQryLastPrice, (int)enHSMessageType.Push);
                m_oMessageClient.Subscibe(szMsgContent); //查询合约

                //取得第一条商品信息
                InitFirstContract();
            }
            catch (System.Exception ex)
            {
                // A failed load disposes the message client, so this form receives no further
                // messages.
                if (m_oMessageClient != null)
                {
                    m_oMessageClient.Dispose();
                }

                Program.g_HSLog.Write(ex);
            }
        }

        private void ChartContractForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_oMessageClient != null)
                {
                    m_oMessageClient.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 切换商品
        /// </summary>
        /// <param name="oContractInfo"></param>
        private void SwitchChartContractInfo(ContractInfo oContractInfo)
        {
            // The quote and order-book snapshots come from the global caches, so the card shows
            // the last known prices before any new push arrives.
            m_oContractInfo = oContractInfo;
            m_oContractInfo.QuoteInfo = GlobalInfo.g_oQuoteList.GetLock(m_oContractInfo.m_lId);
            m_oContractInfo.QuotePVInfo = GlobalInfo.g_oQuotePVList.GetLock(m_oContractInfo.m_lId);
            ccc_contractinfo.InitContractInfo(m_oContractInfo);

            // A history entry that exists but is empty counts as missing; GetHisTickQuoteData adds
            // an empty entry, so switching back before any ticks arrive sends the request again.
            bool bIsNeedSendGetHisQuote = true;
            //判断是否已经有历史的行情数据
            if (GlobalInfo.m_dirHisQuote.ContainsKey(m_oContractInfo.m_lId) && GlobalInfo.m_dirHisQuote[m_oContractInfo.m_lId].Count > 0)
            {
                bIsNeedSendGetHisQuote = false;
            }

            if (bIsNeedSendGetHisQuote)
            {
                GetHisTickQuoteData(m_oContractInfo.m_lId);
            }
            else
            {
                ccc_contractinfo.InitTickQuotes();
            }
        }

        /// <summary>
        /// 初始化第一条合约代码
        /// </summary>
        public void InitFirstContract()
        {
            try
            {
                // Does nothing once a contract is shown, so MsgResponse can call this on every
                // message without resetting the user's choice.
                if (m_oContractInfo == null)
                {
                    ContractArrayList oContractList = GlobalInfo.g_oContractList.CopyLock();

                    if (oContractList.Count > 0)
                    {
                        // The loop only reads the first element of the copied list and switches to
                        // a copy of it.
                        foreach (ContractInfo eachValue in oContractList)
                        {
                            SwitchChartContractInfo(eachValue.Copy());
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public void SetLanguage()
        {
            
        }

        public void SetFormStyle()
        {
            //重绘(防止闪烁)
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);//DoubleBuffer

            Icon = Program.g_Picture.GetIcon("fico_quote");
        }

        /// <summary>
        /// Runs on the message client's thread, so the handling is queued onto the UI thread; while
        /// the window handle does not exist yet, the message is dropped.
        /// </summary>
        public void Message_MessageReceived(object sender, HolyskyComm.message.MessageEventArgs e)
        {
            try
            {
                HSMessageStruct oMsg = (HSMessageStruct)e.Message.Annex;

                GlobalInfo.Del_MessageResponse oDelMessageResponse = new GlobalInfo.Del_MessageResponse(MsgResponse);

                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(oDelMessageResponse, oMsg);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                // Any incoming message first gives the form a contract if it has none, for example
                // when the contract list was still empty at load time.
                if (m_oContractInfo == null) InitFirstContract();
                switch (msg.MsgId)
                {
                    case (int)enMessageId.NoticeGoodsChange://实时行情消息
                        if (msg.MsgType == enHSMessageType.Push)
                        {
                            Quote oQuote = msg.Content as Quote;

                            if (oQuote != null && m_oContractInfo != null && oQuote.id == m_oContractInfo.m_lId)
                            {
                                this.ccc_contractinfo.UpdateQuotePrice(oQuote.Copy());
                            }
                        }
                        break;
                    case (int)enMessageId.NoticeQuotePV://实时行情推送的盘口变化消息
                        if (msg.MsgType == enHSMessageType.Push)
                        {
                            QuotePV oQuotePV = msg.Content as QuotePV;

                            if (oQuotePV != null && m_oContractInfo != null && oQuotePV.ctid == m_oContractInfo.m_lId)
                            {
                                this.ccc_contractinfo.UpdateQuotePVPrice(oQuotePV.Copy());
                            }
                        }
                        break;
                    case 21://合约修改
                        if (msg.MsgType == enHSMessageType.Push)
                        {
                            ContractInfo oContractInfo = msg.Content as ContractInfo;

                            // A pushed contract whose id differs from the one on display replaces
                            // it; one with the same id is ignored.
                            if (oContractInfo != null && m_oContractInfo != null && oContractInfo.m_lId != m_oContractInfo.m_lId)
                            {
                                SwitchChartContractInfo(oContractInfo);
                            }
                        }
                        break;
                    case (int)MsgId.MsgId_GroupQuoteSnapshotReq://实时行情推送的盘口变化消息（盘口数据）
                        if (msg.MsgType == enHSMessageType.Push)
                        {
                            // An order-book snapshot refreshes the cached order book and
                            // re-initializes the card, which also rebuilds its drawer.
                            m_oContractInfo.QuotePVInfo = GlobalInfo.g_oQuotePVList.GetLock(m_oContractInfo.m_lId);
                            this.ccc_contractinfo.InitContractInfo(m_oContractInfo);
                        }
                        break;
                    case (int)MsgId.Rsp_FrontQry1MinK: //历史价格数据
                        // This case only reacts to the Response type, unlike the others, and
                        // reloads the card's tick list from the shared history.
                        if (msg.MsgType == enHSMessageType.Response)
                        {
                            this.ccc_contractinfo.InitTickQuotes();
                        }
                        break;
                    case (int)MsgId.Rsp_FrontQryLastPrice:
                        if (msg.MsgType == enHSMessageType.Push)
                        {
                            List<Quote> oQuoteList = msg.Content as List<Quote>;

                            // Only a quote for the displayed contract matters; the contract is
                            // read again from the global list and switched to, which reloads its
                            // quotes and history.
                            if (oQuoteList != null && oQuoteList.Count > 0 && m_oContractInfo != null)
                            {
                                foreach (Quote oQuote in oQuoteList)
                                {
                                    if (oQuote.id == m_oContractInfo.m_lId)
                                    {
                                        ContractInfo oContractInfo = GlobalInfo.g_oContractList.GetLock(oQuote.id);
                                        SwitchChartContractInfo(oContractInfo);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void ccc_contractinfo_SubmitOrderEvent(OrderSubmitInfo e)
        {
       
        }

        /// <summary>
        /// 查询历史报价数据
        /// </summary>
        private void GetHisTickQuoteData(long cid)
        {
            try
            {
                //发送查询请求
                HSMessageStruct oMessageStruct = new HSMessageStruct();
                // Uses g_MsgFormat with the Request type and g_iMsgQuantity, unlike the Post
                // format used for subscriptions.
                oMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)MsgId.Rsp_FrontQry1MinK, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                oMessageStruct.Sender = m_szIdentity;
                oMessageStruct.Receiver = Program.g_BizComm.ServiceIdentity;

                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add(MyKeys.TickChart_symbolid, cid);
                // Asks for up to 50 ticks for the contract id.
                dict.Add(MyKeys.TickChart_count, 50); //当日tick数
                oMessageStruct.Content = dict;

                m_oMessageClient.Notify(oMessageStruct.Receiver, oMessageStruct.oMessageDocument);

                //放入全局的hisquote
                if (!GlobalInfo.m_dirHisQuote.ContainsKey(cid))
                {
                    GlobalInfo.m_dirHisQuote.Add(cid, new HisQuoteArrayList());
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
    }
}

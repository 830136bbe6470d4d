/*
 * Describes one service and its alternative links keyed by id; the link whose m_bSelect is set is
 * the current one. The URL properties find that link through CurSelLinkId and join host, port and
 * a servlet path according to m_enRunModeType. GetNextLinkId picks the link after the current one
 * for switching. Setting CurSelLinkId first records the choice through MyServiceXml, and changes
 * the in-memory flags only when that call returns true.
 */
using System.Collections.Generic;
using System.Text;

namespace MemberRiskClient
{
    /// <summary>
    /// 风控服务基本信息 
    /// </summary>
    public class MyService
    {
        public MyService()
            : base()
        { 
        }

        #region

        /// <summary>
        /// 复制服务基本信息
        /// </summary>
        /// <returns></returns>
        public MyService Copy()
        {
            MyService myService = new MyService();
            myService.m_lId = this.m_lId;
            myService.m_szName = this.m_szName;
            myService.m_bSelect = this.m_bSelect;
            // Only the reference is assigned, so the original and the copy share one Encoding
            // instance.
            myService.m_oEncoding = this.m_oEncoding;
            myService.m_szTradeHttpServlet = this.m_szTradeHttpServlet;
            myService.m_szWebSocketServlet = this.m_szWebSocketServlet;
            myService.m_szHelpServlet = this.m_szHelpServlet;
            myService.m_enRunModeType = this.m_enRunModeType;
            // 线路逐条复制, 副本改选线路不影响原服务
            foreach (KeyValuePair<long, MyServiceLink> pair in this.m_dirLinks)
            {
                myService.m_dirLinks.Add(pair.Key, pair.Value.Copy());
            }

            return myService;
        }

        #endregion

        #region

        /// <summary>
        /// 编号
        /// </summary>
        public long m_lId = -1;

        /// <summary>
        /// 昵称
        /// </summary>
        public string m_szName = "";

        /// <summary>
        /// 繁忙标记
        /// </summary>
        public bool m_bSelect = false;

        /// <summary>
        /// 交易Http接口 Servlet
        /// </summary>
        public string m_szTradeHttpServlet = "tradeweb/tradeHttpServlet";

        /// <summary>
        /// webSocket Servlet
        /// </summary>
        public string m_szWebSocketServlet = "tradeweb/tradeWebSocketServlet?hs_sid_t=";

        /// <summary>
        /// 帮助文档 Servlet
        /// </summary>
        public string m_szHelpServlet = "help/memberriskclient/index.html";

        /// <summary>
        /// 编码方式
        /// </summary>
        public Encoding m_oEncoding = Encoding.UTF8;

        /// <summary>
        /// 运行模式  0:Http, 1:Https 
        /// </summary>
        public enServiceRunMode m_enRunModeType;

        /// <summary>
        /// 备用线路列表 
        /// </summary>
        public Dictionary<long, MyServiceLink> m_dirLinks = new Dictionary<long, MyServiceLink>();

        /// <summary>
        /// 当前选择链接ID
        /// </summary>
        public long CurSelLinkId
        {
            get
            {
                // Gives -1 when the dictionary is empty or no link is selected. If several links
                // are flagged, the first one in enumeration order wins.
                long lRet = -1;
                foreach (long lKey in m_dirLinks.Keys)
                {
                    if (m_dirLinks[lKey].m_bSelect == true)
                    {
                        lRet = lKey;
                        break;
                    }
                }
                return lRet;
            }

            set
            {
                // The stored update must succeed before any flag changes; when it returns false,
                // every link keeps its old flag. An id that is not a key clears every flag, so
                // CurSelLinkId then reads -1.
                if (MyServiceXml.Instance().UpdateLinkCheck(this.m_lId.ToString(), value.ToString()))
                {
                    // Only the link with this id stays selected, also when it was selected
                    // already.
                    foreach (long lKey in m_dirLinks.Keys)
                    {
                        m_dirLinks[lKey].m_bSelect = (lKey == value);
                    }
                }
            }
        }

        /// <summary>
        /// 当前选择服务完整URL头部地址 
        /// </summary>
        public string CurSelLink_FullUrl_TradeHttp
        {
            get
            {
                string szUrr = "";
                MyServiceLink link = null;
                // With no selection the key is -1, so unless a link is stored under -1 the lookup
                // fails and an empty string is returned.
                this.m_dirLinks.TryGetValue(CurSelLinkId, out link);
                if (link != null)
                {
                    // With m_iPort 8080 and m_iSafePort 8443, Http mode puts 8080 after the host
                    // and Https puts 8443, each followed by "/" and m_szTradeHttpServlet. A run
                    // mode that is neither value leaves the result empty.
                    if (this.m_enRunModeType == enServiceRunMode.Http)
                    {
                        szUrr = string.Format("http://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iPort, this.m_szTradeHttpServlet);
                    }
                    else if (this.m_enRunModeType == enServiceRunMode.Https)
                    {
                        szUrr = string.Format("https://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iSafePort, this.m_szTradeHttpServlet);
                    }
                }
                return szUrr;
            }
        }


        /// <summary>
        /// 当前选择的webScoket地址
        /// </summary>
        public string CurSelLink_FullUrl_WebSocket
        {
            get
            {
                string szUrr = "";
                MyServiceLink link = null;
                this.m_dirLinks.TryGetValue(CurSelLinkId, out link);
                if (link != null)
                {
                    // Plain http on m_iPort (the socket takes it as ws), and for Https https on
                    // m_iSafePort (wss), as the trade URL; the servlet path ends in "hs_sid_t=" so
                    // the caller appends the session id.
                    if (this.m_enRunModeType == enServiceRunMode.Https)
                    {
                        szUrr = string.Format("https://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iSafePort, this.m_szWebSocketServlet);
                    }
                    else
                    {
                        szUrr = string.Format("http://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iPort, this.m_szWebSocketServlet);
                    }
                }
                return szUrr;
            }
        }

        public string CyrSelLink_FullUrl_Help
        {
            get
            {
                string szUrr = "";
                MyServiceLink link = null;
                this.m_dirLinks.TryGetValue(CurSelLinkId, out link);
                if (link != null)
                {
                    // Uses the same link and port choice as the trade URL but with the help page
                    // path. Any run mode other than Http and Https gives an empty string.
                    if (this.m_enRunModeType == enServiceRunMode.Http)
                    {
                        szUrr = string.Format("http://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iPort, this.m_szHelpServlet);
                    }
                    else if (this.m_enRunModeType == enServiceRunMode.Https)
                    {
                        szUrr = string.Format("https://{0}:{1}/{2}",
                            link.m_szUrl, link.m_iSafePort, this.m_szHelpServlet);
                    }
                }
                return szUrr;
            }
        }

        /// <summary>
        /// 获取下一个幸线路例表ID
        /// 
        /// 编号小的为默认线路,按照先后优先连接 
        /// </summary>
        /// <returns></returns>
        public long GetNextLinkId()
        {
            // Walks the keys in the dictionary's enumeration order, not in sorted order. It
            // remembers the first key and returns the key right after the selected one; when
            // nothing is selected, or the selected key is the last one, it wraps round to the
            // first key. For keys 1, 2, 3 in that order, selecting 1 gives 2 and selecting 3 gives
            // 1. An empty dictionary gives -1.
            long lId = -1;
            if (this.m_dirLinks != null &&
                this.m_dirLinks.Count > 0)
            {
                long lLastId = -1;
                long lSaveId = -1;
                foreach (long lKey in this.m_dirLinks.Keys)
                {
                    if (lSaveId < 0)
                        lSaveId = lKey;

                    // This test comes before the selection test, so the loop stops at the key
                    // after the selected one and not at the selected key itself.
                    if (lLastId >= 0)
                    {
                        lId = lKey;
                        break;
                    }

                    if (this.m_dirLinks[lKey].m_bSelect == true)
                    {
                        lLastId = lKey;
                    }
                }
                if (lId < 0)
                    lId = lSaveId;
            }
            return lId;
        }
        #endregion
    }
}

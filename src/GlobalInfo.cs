using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using HolyskyComm.library;

namespace MemberRiskClient
{
    /// <summary>
    /// 全局信息
    /// </summary>
    public static class GlobalInfo
    {
        #region 消息
        /// <summary>
        /// 窗体处理消息的委托
        /// </summary>
        public delegate void Del_MessageResponse(HSMessageStruct msg);

        /// <summary>
        /// 消息标识格式: 消息号_消息类型_消息序号
        /// </summary>
        public static string g_MsgFormat = "{0}_{1}_{2}";

        /// <summary>
        /// 广播消息标识格式: 消息号_消息类型
        /// </summary>
        public static string g_MsgFormat_Post = "{0}_{1}";

        private static int m_iMsgQuantity = 0;

        /// <summary>
        /// 消息序号, 每次读取得到一个新号
        /// </summary>
        public static int g_iMsgQuantity
        {
            get { return Interlocked.Increment(ref m_iMsgQuantity); }
        }
        #endregion

        #region 系统
        /// <summary>
        /// 程序目录, 以分隔符结尾
        /// </summary>
        public static string g_szDomainPath = string.Empty;

        public static string g_szCustomName = string.Empty;
        public static string g_szCompanyUrl = string.Empty;
        public static string g_szHelpUrl = string.Empty;

        /// <summary>
        /// 价格为空时显示的字符
        /// </summary>
        public static string g_szPriceBlankFlag = "--";

        public static Font g_fSystemCustomFont = SystemFonts.DefaultFont;
        public static Icon g_iconGridViewLayOut = null;
        public static Color g_cVistaFormColor = Color.FromArgb(214, 227, 242);
        public static DataGridViewSkin g_cDataGridViewSkin = new DataGridViewSkin();

        /// <summary>
        /// 服务器时间与本地时间之差(秒)
        /// </summary>
        public static double g_dbServerTimeDelay = 0;

        /// <summary>
        /// 市场状态, -1 表示尚未收到
        /// </summary>
        public static int g_iMarketStatus = -1;

        /// <summary>
        /// 会话是否已失效
        /// </summary>
        public static bool m_bIsSessionFailure = false;
        #endregion

        #region 登录与服务
        public static Dictionary<long, MyService> g_dirServices = new Dictionary<long, MyService>();
        public static MyService g_oCurSelService = null;
        public static LoginInfo g_oLoginInfo = new LoginInfo();
        public static AccountLocalSystemInfo g_oAccountLocalSystemInfo = new AccountLocalSystemInfo();
        #endregion

        #region 行情缓存
        public static ContractArrayList g_oContractList = new ContractArrayList();
        public static QuoteArrayList g_oQuoteList = new QuoteArrayList();
        public static QuotePVArrayList g_oQuotePVList = new QuotePVArrayList();
        public static Dictionary<long, HisQuoteArrayList> m_dirHisQuote = new Dictionary<long, HisQuoteArrayList>();
        #endregion

        #region 代码对照表
        public static Dictionary<int, string> dir_BSType = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_DeliverySecStatus = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_MarketStatusType = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_OrderDealType = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_QuoteType = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_ScheduleStatus = new Dictionary<int, string>();
        public static Dictionary<int, string> dir_ScheuleApplyType = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirFundsSortField = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirFundsSortField_ReckonMember = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirLoginAccountType = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirLoginSourceType = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirMonitorRiskCondition = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirOrderOrderType = new Dictionary<int, string>();
        public static Dictionary<int, string> g_dirSortType = new Dictionary<int, string>();
        #endregion
    }
}

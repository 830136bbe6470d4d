/*
 * Holds the short string keys under which fields are stored in the dictionaries that make up
 * request and response message bodies. The keys are grouped by area: packet header and body,
 * login, password change, contracts, market status, heartbeat, notices, holdings, fund statistics,
 * online accounts, and the WaitInOutStorage and Schedule records. Every member is a public static
 * string field without readonly, so any code can reassign a key at runtime. The same string recurs
 * under several names, such as "si", "ct", "did", "num" and "time". A key therefore only
 * identifies a field within the message it is read from.
 */
namespace MemberRiskClient
{
    class MyKeys
    {
        /// <summary>
        /// The constructor does nothing; every key is static, so no instance is needed to read one.
        /// </summary>
        public MyKeys()
        {
        }

        //协议数据包
        //  包头
        public static string DataPacket_head = "hd";
        //  协议编号
        public static string DataPacket_head_protocolid = "pi";
        //  请求或响应的会话编号
        public static string DataPacket_head_sessionid = "si";
        //  请求或响应的时间戳
        public static string DataPacket_head_timestamp = "sq";
        //  请求或响应的返回代码
        public static string DataPacket_head_retid = "rid";
        //  请求或响应的返回消息
        public static string DataPacket_head_retmsg = "rmsg";
        //  包体
        public static string DataPacket_body = "bd";
        //报价表
        public static string DataPacket_body_quotion = "qn";
        //  合约表
        public static string DataPacket_body_contract = "ct";
        //  页表
        public static string DataPacket_body_page = "pg";
        //  公告消息
        public static string DataPacket_body_bulletinInfo = "ns";
        //  操盘手自己的风控、资金等数据
        public static string DataPacket_body_monitor = "mr";
        //  系统公告
        public static string DataPacket_body_noticeinfo = "no";
        //  账号id
        public static string DataPacket_body_id = "id";



        //视图类
        public static string View_index = "index";
        /// <summary>
        /// Values differ from the field names: View_pagecount is "pecount" and View_totalcount is
        /// "tlcount", so match payloads by the string, not the name.
        /// </summary>
        public static string View_pagecount = "pecount";
        public static string View_page = "page";
        public static string View_totalcount = "tlcount";
        //HoldOrderResView
        public static string DataPacket_body_holdorder = "hr";
        /// <summary>
        /// 登陆信息类
        /// </summary>
        /// <param name="account">账号</param>
        /// <param name="password">密码</param>
        /// <param name="accountType">账号类型[admin,client 管理端登陆,dealer  交易员登陆]</param>
        /// <param name="veridyCodeId">验证码处理编号</param>
        /// <param name="verifyCode">验证码</param>
        /// <param name="loginTime">客户端发起时间，登陆成功后服务器会返回最新时间</param>
        /// <param name="sourceType">终端来源web app</param>
        /// <param name="version">版本</param>
        //管理端登陆请求
        public static string LoginInfo_req_account = "an";
        /// <summary>
        /// LoginInfo_req_account just above is "an", the same string as DealerFunds_req_account,
        /// DealerFunds_account and both OnLineAccount account keys.
        /// </summary>
        public static string LoginInfo_req_password = "cd";
        public static string LoginInfo_req_accounttype = "tt";//管理端登陆使用 admin -->管理端 client-->客服端登陆使用 dealer-->交易客户端
        public static string LoginInfo_req_verifycodeid = "vi";
        public static string LoginInfo_req_verifycode="vc";
        public static string LoginInfo_req_logintime = "lt";//客户端发起时间，登陆成功后服务器会返回最新时间
        public static string LoginInfo_req_sourcetype = "ls";//终端来源web app
        public static string LoginInfo_req_version = "vn";//版本
        //管理端登陆响应
        public static string LoginInfo_sessionid = "si";
        /// <summary>
        /// LoginInfo_sessionid just above reuses "si", the same key as DataPacket_head_sessionid.
        /// </summary>
        public static string LoginInfo_uid = "ud";
        /// <summary>
        /// "ct" is also DataPacket_body_contract, so a reader must know which message it is
        /// handling to tell the client ticket from the contract table.
        /// </summary>
        public static string LoginInfo_clientticket = "ct";
        public static string LoginInfo_serverticket = "st";//服务端票据
        //交易账户
        public static string LoginInfo_fid = "fid";
        /// <summary>
        /// "did" recurs as Contract_req_did, HoldOrder_req_did, HoldOrder_did and the did keys of
        /// the WaitInOutStorage and Schedule groups.
        /// </summary>
        public static string LoginInfo_did = "did";
        /// <summary>
        /// "name" is also Contract_symbolname and Contract_view_name.
        /// </summary>
        public static string LoginInfo_name = "name";
        public static string LoginInfo_UpdateFlag = "uflag";//更新标识,1.只更新操盘手有关的配置，2.增量更新基础数据，3.全部更新基础数据
        public static string LoginInfo_UpdateUrl = "uurl";//客户端下载url地址
        public static string LoginInfo_EncryptionType = "em";//加密方式 MD5_16_LOWER = 1, MD5_32_LOWER = 2,

        /// <summary>
        /// 修改密码
        /// </summary>
        public static string ModifyPassWord_type = "pwdty";
        /// <summary>
        /// ModifyPassWordForm puts this key and ModifyPassWord_new_pw, each holding a hash of
        /// account_password, into one 12203 request body. It adds ModifyPassWord_type with the
        /// value "1".
        /// </summary>
        public static string ModifyPassWord_old_pw = "opwd";
        public static string ModifyPassWord_new_pw = "npwd";


        //合约类
        public static string Contract_req_did = "did";
        public static string Contract_trademode = "trademode";
        /// <summary>
        /// "id" is also DataPacket_body_id, TickChart_symbolid and the id keys of the
        /// WaitInOutStorage and Schedule responses.
        /// </summary>
        public static string Contract_id = "id";
        public static string Contract_symbol = "symbol";//唯一标识
        public static string Contract_symbolname = "name";
        public static string Contract_scale = "scale";//报价精度
        public static string Contract_rnfactor = "rnfactor";//合约因子
        public static string Contract_qtunit = "qtunit";//报价单位
        public static string Contract_agreeunit = "aeunit";//协议单位
        public static string Contract_stepunit = "spunit";//最小波动单位
        public static string Contract_tradestatus = "testatus";//交易状态(opentime结束则收盘,ontime结束则开盘)
        public static string Contract_showorder = "sworder";//展示顺序(排序用)
        public static string Contract_filenumber = "fenumber";//所属文件编码
        public static string Contract_quotepointtype = "qepttype";//报价点格式(1：￥：0.00 2：￥：0.000 3：￥：0.0000)
        public static string Contract_sellpoint = "sellpoint";//卖点价
        public static string Contract_buypoint = "buypoint";//买点价
        public static string Contract_slpoint = "slpoint";//止损价
        public static string Contract_sppoint = "sppoint";//止盈价
        public static string Contract_limitpoint = "ltpoint";//限价
        public static string Contract_markettradepoint = "mtpoint";//市价
        public static string Contract_minqty = "minqty";//最小交易量
        public static string Contract_maxqty = "maxqty";//最大交易量
        public static string Contract_buymaxqty = "buymaxqty";//多单最大持仓量
        public static string Contract_sellmaxqty = "sellmaxqty";//空单最大持仓量
        public static string Contract_netmaxqty = "netmaxqty";//净持仓最大持仓量
        public static string Contract_margin_type = "mntype";//保证金计算方式 1东方计算方式 2南华计算方式(记操盘保证金可用此参数 1.固定保证金[总保证金 = 单手保证金 * 下单量] 2.比例保证金 [单手保证金=持仓价格*手数*保证金比率])
        public static string Contract_margin_userd = "udmargin";//已用保证金(单手保证金)
        public static string Contract_margin_freezed = "femargin";//冻结保证金(单手保证金)
        /// <summary>
        /// The three holding-margin tiers pair hdmargin1..3 with hdmndays1..3 by their trailing
        /// digit; keep the digits aligned when adding or reading a tier.
        /// </summary>
        public static string Contract_margin_hold_1 = "hdmargin1";//持仓保证金(单手保证金)
        public static string Contract_margin_hold_days_1 = "hdmndays1";//持仓保证金第一梯度对应天数
        public static string Contract_margin_hold_2 = "hdmargin2";//持仓保证金(单手保证金)
        public static string Contract_margin_hold_days_2 = "hdmndays2";//持仓保证金第二梯度对应天数
        public static string Contract_margin_hold_3 = "hdmargin3";//持仓保证金(单手保证金)
        public static string Contract_margin_hold_days_3 = "hdmndays3";//持仓保证金第三梯度对应天数
        public static string Contract_charge_type = "cetype";//手续费计算方式 //1金额比例手续费 2总手数手续费
        public static string Contract_charge_open = "oncharge";//开仓手续费
        public static string Contract_charge_close = "cecharge";//平仓手续费
        public static string Contract_deferred_type = "ddtype";//隔夜费计算方式 0不计算隔夜费 1持仓第二天开始算起 2持仓第二天和周三两倍算隔夜费
        public static string Contract_deferred_step1_days = "sp1days";//第二天隔夜费计算方式
        public static string Contract_deferred_buy = "bdeferred";//买方每手隔夜费
        public static string Contract_deferred_sell = "sdeferred";//卖方每手隔夜费
        public static string Contract_rights_show = "isshow";//是否可见 0不可见 1可见
        /// <summary>
        /// The six permission keys mirror their field names: open-order keys start with "oo" and
        /// close-order keys with "co", followed by buy, sell or cancle.
        /// </summary>
        public static string Contract_open_order_buy = "oobuy";//开仓买单交易权限 0交易禁止 1交易允许
        public static string Contract_open_order_sell = "oosell";//开仓卖单交易权限 0交易禁止 1交易允许
        public static string Contract_open_order_cancle = "oocancle";//开仓撤单交易权限 0交易禁止 1交易允许
        public static string Contract_close_order_buy = "cobuy";//平仓买单交易权限 0交易禁止 1交易允许
        public static string Contract_close_order_sell = "cosell";//平仓卖单交易权限 0交易禁止 1交易允许
        public static string Contract_close_order_cancle = "cocancle";//平仓撤单交易权限 0交易禁止 1交易允许
        public static string Contract_quote_buyprice = "buy";//买入价
        public static string Contract_quote_sellprice = "sell";//卖出价
        public static string Contract_quote_lastprice = "last";//最新价
        public static string Contract_quote_highprice = "high";//最高价
        public static string Contract_quote_lowprice = "low";//最低价
        /// <summary>
        /// "time" is also NoticeMsg_time, OnLineAccount_time, WaitInOutStorage_res_time and
        /// Schedule_detail_res_time.
        /// </summary>
        public static string Contract_quote_time = "time";//更新时间戳
        public static string Contract_quote_open = "open";//开盘价
        public static string Contract_quote_holdvolume = "hv";//持仓量
        public static string Contract_quote_curvolume = "cv";//现量
        /// <summary>
        /// Three volume keys differ only slightly: "v" here, "cv" for curvolume and "hv" for
        /// holdvolume.
        /// </summary>
        public static string Contract_quote_volume = "v";//成交量
        public static string Contract_quote_turnover = "tr";//成交额，turnover
        public static string Contract_quote_yesterdayclose = "yesterdayclose";//昨日收盘价
        public static string Contract_quote_yesterdayreckon = "yesterdayreckon";//昨日结算价
        public static string Contract_quote_changepercent = "cepercent";//涨跌幅
        public static string Contract_quote_changevalue = "cevalue";//涨跌价
        public static string Contract_quote_amplitude = "amplitude";//振幅
        public static string Contract_quote_flag = "flag";
        public static string Contract_fluctuat = "fluctuat";//波动颜色 1涨，2跌，3持平
        //视图类
        public static string Contract_view_name = "name";
        /// <summary>
        /// Three name/value pairs exist: the unsuffixed pair and the pairs suffixed 1 and 2.
        /// Contract_view_name shares "name" with Contract_symbolname.
        /// </summary>
        public static string Contract_view_value = "value";
        //第二组
        public static string Contract_view_name_1 = "name1";
        public static string Contract_view_value_1 = "value1";
        //第三组，最后一组
        public static string Contract_view_name_2 = "name2";
        public static string Contract_view_value_2 = "value2";

        //navbar
        //合约显示隐藏开关(用于常用合约显示/非常用合约显示)
        public static string Contract_showhide_flag = "shflag";//1、顶部Head合约列表 2、左侧菜单列表


        //市场状态类
        public static string MarketStatus_req_fid = "fid";
        /// <summary>
        /// The same strings as Heart_tedate and Heart_mtstatus, so the heartbeat and market-status
        /// bodies carry trade date and market status under identical keys. HoldOrder_tradedate is
        /// also "tedate".
        /// </summary>
        public static string MarketStatus_tradedate = "tedate";
        public static string MarketStatus_status = "mtstatus";

        //首页心跳消息体
        public static string Heart_tradetime = "tetime";//交易时间
        public static string Heart_tedate = "tedate";//交易日期
        public static string Heart_mtstatus = "mtstatus";//市场状态（9开盘,10收盘,11开市前）


        //管理端公告消息协议
        public static string NoticeMsg_title = "title";//标题
        /// <summary>
        /// NoticeMsg_title and this key are plain words, unlike most abbreviated keys in this
        /// class.
        /// </summary>
        public static string NoticeMsg_descript = "descript";//描述

        /// <summary>
        /// 公告时间
        /// </summary>
        public static string NoticeMsg_time = "time";




#region 首页 用户端总持仓统计(管理端统计客户持仓当管理端推送订单持仓有变化时，触发该查询%重新获取该客户下该合约的明细信息)
        //1.会员总持仓
        //请求
        public static string MemberHoldOrderTotal_req_membernum = "num";
        /// <summary>
        /// Request and response keys of this group are the same strings ("num", "cid"), and
        /// MemberOrderTotal repeats them.
        /// </summary>
        public static string MemberHoldOrderTotal_req_contractid = "cid";
		//响应
		public static string MemberHoldOrderTotal_membernum = "num";
		public static string MemberHoldOrderTotal_contractid = "cid";
		/// <summary>
		/// "cname" is also MemberOrderTotal_contractname, DealerFunds_name and OnLineAccount_name.
		/// </summary>
		public static string MemberHoldOrderTotal_contractname = "cname";
		//2.客户持仓
		public static string MemberHoldOrderTotal_customer_buyqty = "cbuyqty";
		/// <summary>
		/// Customer keys start with "c", sub-account keys with "sm" and platform keys with "m".
		/// Each prefix is followed by buyqty, sellqty, netqty, buypl, sellpl or netpl.
		/// </summary>
		public static string MemberHoldOrderTotal_customer_sellqty = "csellqty";
        //3.客户盈亏
        public static string MemberHoldOrderTotal_customer_buypl = "cbuypl";
        public static string MemberHoldOrderTotal_customer_sellpl = "csellpl";
        public static string MemberHoldOrderTotal_customer_netpl = "cnetpl";
        //客户合计
        public static string MemberHoldOrderTotal_customer_netqty = "cnetqty";
        //1.子账户客户持仓
        public static string MemberHoldOrderTotal_smember_netqty = "smnetqty";
        //2.子账户客户持仓
        public static string MemberHoldOrderTotal_smember_buyqty = "smbuyqty";
        public static string MemberHoldOrderTotal_smember_sellqty = "smsellqty";
        //3.子账户客户盈亏
        public static string MemberHoldOrderTotal_smember_buypl = "smbuypl";
        public static string MemberHoldOrderTotal_smember_sellpl = "smsellpl";
        public static string MemberHoldOrderTotal_smember_netpl = "smnetpl";
		//平台合计
		public static string MemberHoldOrderTotal_member_netqty = "mnetqty";
        /// <summary>
        /// The platform level has only net keys, no separate buy and sell keys.
        /// </summary>
        public static string MemberHoldOrderTotal_member_netpl = "mnetpl";
#endregion
        //////////////////////////////////////////////////////////////////////////
        //用户端用户资金统计请求相关数据结构KEY
        public static string MemberFunds_req_membernumber = "num";
        
        public static string MemberFunds_req_riskflag = "rflag";//风控标识 1：单手亏损 2：持仓天数 3：浮动盈亏
        /// <summary>
        /// The same "rvalue" string as DealerFunds_req_riskvalue; MemberFunds_req_riskflag and
        /// DealerFunds_req_riskflag likewise share "rflag".
        /// </summary>
        public static string MemberFunds_req_riskvalue = "rvalue";//风控值 99.00 小数点后两位 7  字符串格式 4  小数点后两位
        //排序
        public static string MemberFunds_req_sfield = "sfield";//排序字段 1平台编号 2入金 3出金 4浮动盈亏 5全部盈亏 6权益 7余额 8出入差额 
        /// <summary>
        /// DealerFunds_req_sdirection uses the same "sdirection" key, and both sort fields are
        /// "sfield", although the two groups list different sort-field numbers.
        /// </summary>
        public static string MemberFunds_req_sdirection = "sdirection";//排序方向 0顺序 1逆序  默认按照余额逆序排列
        //用户端用户资金统计响应相关数据结构KEY
        public static string MemberFunds_number = "num";
        /// <summary>
        /// "pvbe" is also DealerFunds_prebalance.
        /// </summary>
        public static string MemberFunds_frights = "pvbe";
        /// <summary>
        /// "fmg" and "umg" are also DealerFunds_fmg and DealerFunds_umg.
        /// </summary>
        public static string MemberFunds_fmg = "fmg";
        public static string MemberFunds_umg = "umg";
        public static string MemberFunds_charge = "charge";
        public static string MemberFunds_sptax = "sptax";//交割费
        public static string MemberFunds_interest = "interest";//利息
        /// <summary>
        /// Close and float P/L keys come in three levels, prefixed "c", "sm" and "m" as in
        /// MemberHoldOrderTotal, with "cl" or "f" before "pl".
        /// </summary>
        public static string MemberFunds_customerclosepl = "ccpl";
        public static string MemberFunds_smemberclosepl = "smcpl";
        public static string MemberFunds_memberclosepl = "mcpl";
        public static string MemberFunds_customerfloatpl = "cfpl";
        public static string MemberFunds_smemberfloatpl = "smfpl";
        public static string MemberFunds_memberfloatpl = "mfpl";
        public static string MemberFunds_memberpltotal = "mpltotal";//平台合计盈亏
        /// <summary>
        /// "atin", "atout" and "balance" are shared with the DealerFunds response keys of the same
        /// names.
        /// </summary>
        public static string MemberFunds_amountin = "atin";
        public static string MemberFunds_amountout = "atout";
        public static string MemberFunds_balance = "balance";
        /// <summary>
        /// "risk" is also DealerFunds_risk.
        /// </summary>
        public static string MemberFunds_risk = "risk";//平台风险度
        /// <summary>
        /// //交易员客户资金统计KEY
        /// </summary>
        public static string DealerFunds_req_membernumber = "num";
        public static string DealerFunds_req_account = "an";
        public static string DealerFunds_req_riskflag = "rflag";//风控标识 1：单手亏损 2：持仓天数 3：浮动盈亏
        public static string DealerFunds_req_riskvalue = "rvalue";
        //排序
        public static string DealerFunds_req_sfield = "sfield";//排序字段 1客户编号 2客户名称 3昨日权益 4入金 5出金 6预计交割手续费 7预计利息 8手续费 9冻结手续费 10平仓盈亏 11浮动盈亏 12全部盈亏 13已用保证金 14预计保证金 15冻结保证金 16预计交割费用 16余额 17风控 
        public static string DealerFunds_req_sdirection = "sdirection";//排序方向 0顺序 1逆序  默认按照余额逆序排列
        //强平预计部分用到的属性
        public static string DealerFunds_req_contractid = "ctid";
        /// <summary>
        /// The forced-close estimate sends the contract under "ctid", not the "cid" of the
        /// order-total groups. "ctid" is also HoldOrder_contractid, WaitInOutStorage_res_ctid and
        /// the Schedule ctid keys.
        /// </summary>
        public static string DealerFunds_req_qty = "orqty";
        /// <summary>
        /// "type" is also Schedule_req_type.
        /// </summary>
        public static string DealerFunds_req_fourceclose_type = "type";
        public static string DealerFunds_orderprice = "orprice";

        //交易员客户资金统计响应KEY
        public static string DealerFunds_number = "num";
        public static string DealerFunds_account = "an";
        public static string DealerFunds_name = "cname";
        public static string DealerFunds_prebalance = "pvbe";
        public static string DealerFunds_fmg = "fmg";
        public static string DealerFunds_umg = "umg";
        /// <summary>
        /// "fzmg" is separate from "fmg" above; the two keys are not interchangeable.
        /// </summary>
        public static string DealerFunds_fzmg = "fzmg";
        //手续费/隔夜费
        public static string DealerFunds_charge = "charge";
        /// <summary>
        /// "fzce" sits beside "charge" as its own key.
        /// </summary>
        public static string DealerFunds_freezecharge = "fzce";
        //盈亏
        public static string DealerFunds_closepl = "pl";
        /// <summary>
        /// DealerFunds P/L keys ("pl", "fpl", "pltotal") differ from the MemberFunds ones ("ccpl",
        /// "cfpl", "mpltotal" and others), so each group must be read with its own keys.
        /// </summary>
        public static string DealerFunds_floatpl = "fpl";
        public static string DealerFunds_pltotal = "pltotal";
        public static string DealerFunds_deferred = "deferred";//隔夜费

        //交割费用
        public static string DealerFunds_amountin = "atin";
        public static string DealerFunds_amountout = "atout";
        //权益限亏属性
        public static string DealerFunds_balance = "balance";//权益
        /// <summary>
        /// "albe" is separate from "balance" one line above.
        /// </summary>
        public static string DealerFunds_actualbalance = "albe";//实际权益
        /// <summary>
        /// "rksp1" and "rksp2" are numbered the same way as the margin tiers.
        /// </summary>
        public static string DealerFunds_risk_step1 = "rksp1";
        public static string DealerFunds_risk_step2 = "rksp2";
        public static string DealerFunds_risk = "risk";
        //授信额度
        public static string DealerFunds_credit = "credit";
        /// <summary>
        /// "credit" and "atlock" appear only in this group.
        /// </summary>
        public static string DealerFunds_atlock = "atlock";

        //客户持仓统计
		//请求
        public static string MemberOrderTotal_req_membernum = "num";
        public static string MemberOrderTotal_req_contractid = "cid";
        /// <summary>
        /// "ocflag" is the same string in the request and response of this group.
        /// </summary>
        public static string MemberOrderTotal_req_ocflag = "ocflag";
		//响应
		public static string MemberOrderTotal_membernum = "num";
		public static string MemberOrderTotal_contractid = "cid";
		public static string MemberOrderTotal_contractname = "cname";
		public static string MemberOrderTotal_ocflag = "ocflag";
		public static string MemberOrderTotal_customer_buyqty = "cbuyqty";
		public static string MemberOrderTotal_customer_sellqty = "csellqty";
		/// <summary>
		/// Each level has buy, sell and total keys for both quantity and money. Customer keys start
		/// with "c" and sub-account keys with "sm".
		/// </summary>
		public static string MemberOrderTotal_customer_totalqty = "ctotalqty";
		public static string MemberOrderTotal_customer_buymoney = "cbuymoney";
		public static string MemberOrderTotal_customer_sellmoney = "csellmoney";
		public static string MemberOrderTotal_customer_totalmoney = "ctotalmoney";
		public static string MemberOrderTotal_smember_buyqty = "smbuyqty";
		public static string MemberOrderTotal_smember_sellqty = "smsellqty";
		public static string MemberOrderTotal_smember_totalqty = "smtotalqty";
		public static string MemberOrderTotal_smember_buymoney = "smbuymoney";
		public static string MemberOrderTotal_smember_sellmoney = "smsellmoney";
        public static string MemberOrderTotal_smember_totalmoney = "smtotalmoney";
        //在线账户列表相关数据结构KEY
        //请求
        public static string OnLineAccount_req_account = "an";
        /// <summary>
        /// Request and response share "antype" and "setype", so a filter value and the returned
        /// field use one key.
        /// </summary>
        public static string OnLineAccount_req_accounttype = "antype";
        public static string OnLineAccount_req_sourcetype = "setype";
        //响应
        public static string OnLineAccount_account = "an";
        public static string OnLineAccount_name = "cname";
        public static string OnLineAccount_accounttype = "antype";
        public static string OnLineAccount_sourcetype = "setype";
        /// <summary>
        /// "ip" appears only here.
        /// </summary>
        public static string OnLineAccount_ip = "ip";
        public static string OnLineAccount_time = "time";
        //////////////////////////////////////////////////////////////////////////
        //HoldOrderRelatedKeys
        //////////////////////////////////////////////////////////////////////////
        public static string HoldOrder_req_begintime_his = "bndate";
        /// <summary>
        /// "eddate" is also WaitInOutStorage_req_eddate, but the begin key above is "bndate" where
        /// WaitInOutStorage uses "stdate".
        /// </summary>
        public static string HoldOrder_req_endtime_his = "eddate";
        public static string HoldOrder_req_did = "did";

        /// <summary>
        /// "hdno" is also WaitInOutStorage_res_hdno.
        /// </summary>
        public static string HoldOrder_holdordernumber = "hdno";
        public static string HoldOrder_did = "did";
        public static string HoldOrder_contractid = "ctid";
        public static string HoldOrder_contractname = "ctname";
        public static string HoldOrder_othername = "ctorname";//别名
        public static string HoldOrder_bsflag = "bsflag";//买卖方向 1，买入，2，卖出 ，3，开仓买入，4开仓卖出，5平仓买入，6平仓卖出
        public static string HoldOrder_view_bsflag = "viewbsbsflag";//显示买卖方向，1卖 2买
        public static string HoldOrder_qty = "qty";
        /// <summary>
        /// Frozen quantity is "fzqty" here but "freezeqty" in WaitInOutStorage.
        /// </summary>
        public static string HoldOrder_fzqty = "fzqty";//冻结数量
        /// <summary>
        /// Open price "opprice" and hold price "hdprice" are separate fields.
        /// </summary>
        public static string HoldOrder_openprice = "opprice";
        public static string HoldOrder_holdprice = "hdprice";
        public static string HoldOrder_opentime = "ontime";
        public static string HoldOrder_closeprice = "ceprice";
        /// <summary>
        /// Floating P/L has three different keys across groups: "ftpl" here, "fpl" in DealerFunds
        /// and "floatpl" in WaitInOutStorage.
        /// </summary>
        public static string HoldOrder_floatpl = "ftpl";
        public static string HoldOrder_reckonpl = "rnpl";
        public static string HoldOrder_reckonprice = "rnprice";
        public static string HoldOrder_tradedate = "tedate";//交易日期
        public static string HoldOrder_holddays = "hddays";
        public static string HoldOrder_remaindays = "rndays";//剩余天数
        public static string HoldOrder_orderoperator = "oracc";

		/// <summary>
		/// "id" and the single letter "c".
		/// </summary>
		public static string TickChart_symbolid = "id";
		public static string TickChart_count = "c";
		/// <summary>
		/// DataPacket_body_lpq sits with the tick-chart keys, apart from the other DataPacket_body
		/// keys at the top of the class.
		/// </summary>
		public static string DataPacket_body_lpq = "lpq";
        
        #region 资金流水
        //////////////////////////////////////////////////////////////////////////
        //资金流水，资金往来KEY
        //请求
        public static string WaitInOutStorage_req_did = "did";
        /// <summary>
        /// "rcid" is the same string in this group's request and response.
        /// </summary>
        public static string WaitInOutStorage_req_rcid = "rcid";
        public static string WaitInOutStorage_req_stdate = "stdate";
        public static string WaitInOutStorage_req_eddate = "eddate";
        public static string WaitInOutStorage_req_bsflag = "bsflag";
        public static string WaitInOutStorage_req_qty = "qty";
        //响应
        public static string WaitInOutStorage_res_body = "lst";
        /// <summary>
        /// Several response keys repeat request keys exactly (did, rcid, bsflag, qty), so one
        /// string serves both directions.
        /// </summary>
        public static string WaitInOutStorage_res_did = "did";
        public static string WaitInOutStorage_res_rcid = "rcid";
        public static string WaitInOutStorage_res_id = "id";
        public static string WaitInOutStorage_res_dcode = "dcode";
        public static string WaitInOutStorage_res_dname = "dname";
        public static string WaitInOutStorage_res_dcateid = "dcateid";
        public static string WaitInOutStorage_res_hdno = "hdno";
        public static string WaitInOutStorage_res_ctid = "ctid";
        public static string WaitInOutStorage_res_ctname = "ctname";
        public static string WaitInOutStorage_res_bsflag = "bsflag";
        /// <summary>
        /// "bsflagstr" sits beside "bsflag"; Schedule_detail has the same pair.
        /// </summary>
        public static string WaitInOutStorage_res_bsflagstr = "bsflagstr";
        public static string WaitInOutStorage_res_qty = "qty";
        public static string WaitInOutStorage_res_freezeqty = "freezeqty";
        /// <summary>
        /// "freezeqty" and "canqty" accompany "qty" in each record.
        /// </summary>
        public static string WaitInOutStorage_res_canqty = "canqty";
        public static string WaitInOutStorage_res_price = "price";
        public static string WaitInOutStorage_res_floatpl = "floatpl";
        public static string WaitInOutStorage_res_time = "time";


        //交易日程
        public static string Schedule_req_did = "did";
        /// <summary>
        /// Schedule requests reuse "qty" and "type", which appear in other groups too.
        /// </summary>
        public static string Schedule_req_ioid = "ioid";
        public static string Schedule_req_qty = "qty";
        public static string Schedule_req_fee = "fee";
        public static string Schedule_req_type = "type";

        //交易日程表头
        public static string Schedule_total_req_did = "did";
        public static string Schedule_total_req_ctid = "ctid";
        public static string Schedule_total_req_status = "status";
        public static string Schedule_total_req_days = "days";
        public static string Schedule_total_req_stdate = "stdate";
        /// <summary>
        /// The request key is "daysinterval" while the matching response key is "intervaldays"; the
        /// word order is swapped.
        /// </summary>
        public static string Schedule_total_req_daysinterval = "daysinterval";

        /// <summary>
        /// "lst" is also WaitInOutStorage_res_body and Schedule_detail_res_body.
        /// </summary>
        public static string Schedule_total_res_body = "lst";
        public static string Schedule_total_res_id = "id";
        /// <summary>
        /// "sdid" also appears as Schedule_detail_req_sdid and Schedule_detail_res_sdid.
        /// </summary>
        public static string Schedule_total_res_sdid = "sdid";
        public static string Schedule_total_res_ctid = "ctid";
        public static string Schedule_total_res_ctname = "ctname";
        public static string Schedule_total_res_qty = "qty";
        public static string Schedule_total_res_fee = "fee";
        public static string Schedule_total_res_intervaldays = "intervaldays";
        public static string Schedule_total_res_days = "days";
        /// <summary>
        /// Start and end times are "sttime" and "edtime", unlike the "stdate" and "eddate" request
        /// keys.
        /// </summary>
        public static string Schedule_total_res_sttime = "sttime";
        public static string Schedule_total_res_edtime = "edtime";
       


        //交易日程表详情
        public static string Schedule_detail_req_did = "did";
        /// <summary>
        /// Detail requests take the same "did" and "sdid" strings as the total response.
        /// </summary>
        public static string Schedule_detail_req_sdid = "sdid";
        public static string Schedule_detail_res_body = "lst";
        public static string Schedule_detail_res_id = "id";
        public static string Schedule_detail_res_sdid = "sdid";
        public static string Schedule_detail_res_ctid = "ctid";
        /// <summary>
        /// Same "bsflag" and "bsflagstr" pair as in WaitInOutStorage.
        /// </summary>
        public static string Schedule_detail_res_bsflag = "bsflag";
        public static string Schedule_detail_res_bsflagstr = "bsflagstr";
        public static string Schedule_detail_res_ctname = "ctname";
        public static string Schedule_detail_res_qty = "qty";
        public static string Schedule_detail_res_fee = "fee";
        public static string Schedule_detail_res_time = "time";
        #endregion
    }
}

namespace MemberRiskClient
{
    /// <summary>
    /// 帐户启用状态
    /// </summary>
    public enum enAccountStatus
    {
        Normal = 0
    }

    /// <summary>
    /// 帐户类型: 0:管理员 1:交易员 2:操作员
    /// </summary>
    public enum enAccountType
    {
        Manager = 0
    }

    /// <summary>
    /// 业务功能类型
    /// </summary>
    public enum enFunctionType
    {
        Unknow = 0,
        TradeInfo = 1
    }

    /// <summary>
    /// 下单类型
    /// </summary>
    public enum enEditOrderType
    {
        Limit_Open = 0,
        Limit_Close = 1
    }

    /// <summary>
    /// 检查升级结果
    /// </summary>
    public enum enCheckUpdateResult
    {
        UnUpdate = 0,
        Update = 1,
        Exception = 2
    }

    /// <summary>
    /// 买卖类型
    /// </summary>
    public enum enBuyOrSellType
    {
        Sell = 2
    }

    /// <summary>
    /// 服务运行模式 0:Http, 1:Https
    /// </summary>
    public enum enServiceRunMode
    {
        Http = 0,
        Https = 1
    }

    /// <summary>
    /// 消息号
    /// </summary>
    public enum MsgId
    {
        MsgId_SwitchLink = -10,
        MsgId_Reconnect = -9,
        MsgId_MarketStatus = 10,
        MsgId_LoginReq = 10001,
        MsgId_LogoutReq = 10002,
        Rsp_FrontQryLastPrice = 10110,
        Rsp_FrontQry1MinK = 10115,
        MsgId_MarketStatusReq = 11008,
        MsgId_BaseTradeInfoReq = 11029,
        MsgId_GroupQuoteSnapshotReq = 15261
    }

    /// <summary>
    /// 市场状态码
    /// </summary>
    public enum MarketStatus
    {
        Market_ON_DISPLAY = 2,
        Market_SETTLE_FINISH = 10
    }

    /// <summary>
    /// 市场状态
    /// </summary>
    public enum enMarketStatus
    {
        PreOpen = 1,
        Break = 6,
        PreClose = 8
    }

    /// <summary>
    /// 买卖标志
    /// </summary>
    public enum enCtBuySellFlag
    {
        Buy = 1
    }

    /// <summary>
    /// 推送消息号
    /// </summary>
    public enum enMessageId
    {
        NoticeNotLogin = -8,
        WebSocketState = -7,
        NoticeGoodsChange = 1,
        NoticeQuotePV = 2,
        NoticeMarketStatus = 10
    }

    /// <summary>
    /// 推送消息类型
    /// </summary>
    public enum enMessageType
    {
        Request = 1,
        Response = 2,
        Event = 7
    }

    /// <summary>
    /// 数据包类别
    /// </summary>
    public enum DataPacket_cate
    {
        DataPacket_cate_ERROR = -1,
        OnLineAccount_cate = 11033
    }

    /// <summary>
    /// 数据包代码
    /// </summary>
    public enum DataPacket_code
    {
        OnLineAccount_code_getdata = 1,
        OnLineAccount_code_post = 7
    }
}

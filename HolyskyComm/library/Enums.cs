namespace HolyskyComm.library
{
    /// <summary>
    /// 消息类型。请求 = 1, 正常应答 = 2, 取消 = 3, 推送 = 7。
    /// 同一数值的多个名字是各窗体各自的叫法。
    /// </summary>
    public enum enHSMessageType
    {
        #region 请求 (1)
        Request = 1,
        Request_Async = 1,
        Ask = 1,
        enQuery = 1,
        #endregion

        #region 正常应答 (2)
        Response = 2,
        Ans = 2,
        Notify = 2,
        Post = 2,
        SuccessResponse = 2,
        Super = 2,
        C_2_S_Response = 2,
        ReplyEnd = 2,
        MessageSociation = 2,
        enQueryResponse = 2,
        ResponseSuccessed = 2,
        SubscibeSucced = 2,
        #endregion

        #region 取消 (3)
        Cancel = 3,
        #endregion

        #region 推送 (7)
        Instance = 7,
        Push = 7,
        Status = 7,
        Broadcast = 7,
        PostByTime = 7,
        #endregion
    }

    /// <summary>
    /// 消息状态 (应答的消息类型)
    /// </summary>
    public enum enHSMessageStateType
    {
        Request = 1,
        Response = 2,
        Exception = 4,
        TimeOut = 5,
    }

    /// <summary>
    /// 推送方式
    /// </summary>
    public enum enHSMessagePostType
    {
        BroadPost = 7,
    }

    /// <summary>
    /// 错误码
    /// </summary>
    public enum enHSMessageErrCode
    {
        /// <summary>
        /// 会话失效
        /// </summary>
        SessionFailure = -8,
        /// <summary>
        /// 登录失败
        /// </summary>
        LoginFailure = -101,
        /// <summary>
        /// 在别处登录
        /// </summary>
        LoginElsewhere = -102,
        /// <summary>
        /// 服务端的 AssetReady 码
        /// </summary>
        AssetReady = -103,
    }
}

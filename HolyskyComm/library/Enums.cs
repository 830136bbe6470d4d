namespace HolyskyComm.library
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum enHSMessageType
    {
        /// <summary>
        /// 请求
        /// </summary>
        Request = 1,
        /// <summary>
        /// 正常应答
        /// </summary>
        Response = 2,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 3,
        /// <summary>
        /// 推送
        /// </summary>
        Push = 7,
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

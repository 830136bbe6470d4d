namespace MemberRiskClient
{
    /// <summary>
    /// 返回协议头部
    /// </summary>
    public class Head_resp
    {
        /// <summary>
        /// 请求编号,唯一
        /// </summary>
        public int pi = -1;

        /// <summary>
        /// session
        /// </summary>
        public string si = string.Empty;

        /// <summary>
        /// 序号
        /// </summary>
        public int sq = -1;

        /// <summary>
        /// 响应编号
        /// </summary>
        public int rid = -1;

        /// <summary>
        /// 响应结果描述
        /// </summary>
        public string rmsg = string.Empty;
    }
}

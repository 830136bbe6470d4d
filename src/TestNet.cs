using System.Net.Sockets;

namespace MemberRiskClient
{
    /// <summary>
    /// 测试速度参数
    /// </summary>
    public class MyTestSpeed
    {
        /// <summary>
        /// 服务器链路运行模式
        /// </summary>
        public enServiceRunMode m_enServiceRunMode;
        /// <summary>
        /// 链路
        /// </summary>
        public MyServiceLink m_oServiceLink;
    }

    /// <summary>
    /// 测试速度返回值
    /// </summary>
    public class MyTestSpeedResult
    {
        /// <summary>
        /// 组件ID,效验号
        /// </summary>
        public long m_lLinkId = -1;
        /// <summary>
        /// 是否测试速度成功
        /// </summary>
        public bool m_bIsSuccess = false;
        /// <summary>
        /// 测试时间间隔
        /// </summary>
        public long m_lTimeSpan = 0;
    }
}

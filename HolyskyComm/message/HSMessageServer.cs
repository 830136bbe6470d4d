using System;
using System.Collections.Generic;

namespace HolyskyComm.message
{
    /// <summary>
    /// 进程内消息中心。所有客户端经 ServerSite 连到同一个中心:
    /// Notify 点对点送到 Identity 相同的客户端, Broadcast 送到订阅了该 Sign 的客户端。
    /// </summary>
    public class HSMessageServer
    {
        #region 单例
        private static readonly HSMessageServer m_oServerSite = new HSMessageServer();

        private HSMessageServer()
        {
        }

        /// <summary>
        /// 进程内唯一的消息中心
        /// </summary>
        public static HSMessageServer ServerSite
        {
            get { return m_oServerSite; }
        }
        #endregion

        #region 字段
        private readonly List<HSMessageClient> m_lstClient = new List<HSMessageClient>();
        private readonly object m_oLock = new object();
        #endregion

        #region 客户端登记
        internal void Attach(HSMessageClient oClient)
        {
            lock (m_oLock)
            {
                if (!m_lstClient.Contains(oClient))
                {
                    m_lstClient.Add(oClient);
                }
            }
        }

        internal void Detach(HSMessageClient oClient)
        {
            lock (m_oLock)
            {
                m_lstClient.Remove(oClient);
            }
        }

        private HSMessageClient[] GetClients()
        {
            lock (m_oLock)
            {
                return m_lstClient.ToArray();
            }
        }
        #endregion

        #region 投递
        /// <summary>
        /// 点对点: 只投给 Identity 等于 szReceiver 的客户端, 没有则丢弃
        /// </summary>
        internal void Notify(string szReceiver, HSMessage oDocument)
        {
            foreach (HSMessageClient oClient in GetClients())
            {
                if (string.Equals(oClient.Identity, szReceiver, StringComparison.Ordinal))
                {
                    oClient.Enqueue(oDocument);
                }
            }
        }

        /// <summary>
        /// 广播: 投给订阅了该消息 Sign 的客户端
        /// </summary>
        internal void Broadcast(string szSign, HSMessage oDocument)
        {
            foreach (HSMessageClient oClient in GetClients())
            {
                if (oClient.IsSubscibed(szSign))
                {
                    oClient.Enqueue(oDocument);
                }
            }
        }
        #endregion
    }
}

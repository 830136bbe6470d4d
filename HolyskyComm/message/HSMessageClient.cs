using System;
using System.Collections.Generic;
using System.Threading;
using HolyskyComm.library;
using HolyskyComm.logger;

namespace HolyskyComm.message
{
    /// <summary>
    /// 消息客户端。每个客户端有自己的先进先出队列和后台线程,
    /// MessageReceived 在该线程上触发 (不是界面线程)。Notify/Broadcast 只入队。
    /// </summary>
    public class HSMessageClient : IDisposable
    {
        #region 字段
        private string m_szIdentity = null;
        private HSMessageServer m_oServiceSite = null;
        private bool m_bDisposed = false;
        private Thread m_oWorker = null;
        private readonly HashSet<string> m_hsSubscibe = new HashSet<string>(StringComparer.Ordinal);
        private readonly Queue<HSMessage> m_qMessage = new Queue<HSMessage>();
        private readonly object m_oLock = new object();
        private static readonly HSLog m_oLog = new HSLog();
        #endregion

        #region 事件
        /// <summary>
        /// 收到消息 (在本客户端的后台线程上触发)
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageReceived;
        #endregion

        #region 属性
        /// <summary>
        /// 客户端标识, Notify 按它投递
        /// </summary>
        public string Identity
        {
            get { return m_szIdentity; }
            set { m_szIdentity = value; }
        }

        /// <summary>
        /// 所连的消息中心。赋非空值等同 Connect; 赋 null 断开 (未连接时无作用)。
        /// </summary>
        public HSMessageServer ServiceSite
        {
            get { return m_oServiceSite; }
            set
            {
                if (value != null)
                {
                    Connect(value);
                }
                else
                {
                    Detach();
                }
            }
        }

        /// <summary>
        /// 已连接且未释放
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (m_oLock)
                {
                    return m_oServiceSite != null && !m_bDisposed;
                }
            }
        }
        #endregion

        #region 连接
        /// <summary>
        /// 连到消息中心
        /// </summary>
        public void Connect(HSMessageServer oSite)
        {
            if (oSite == null)
            {
                return;
            }
            HSMessageServer oOld = null;
            lock (m_oLock)
            {
                if (m_bDisposed || m_oServiceSite == oSite)
                {
                    return;
                }
                oOld = m_oServiceSite;
                m_oServiceSite = oSite;
                if (m_oWorker == null)
                {
                    m_oWorker = new Thread(new ThreadStart(this.DealMessage));
                    m_oWorker.IsBackground = true;
                    m_oWorker.Name = "HSMessageClient " + m_szIdentity;
                    m_oWorker.Start();
                }
            }
            if (oOld != null)
            {
                oOld.Detach(this);
            }
            oSite.Attach(this);
        }

        private void Detach()
        {
            HSMessageServer oOld = null;
            lock (m_oLock)
            {
                oOld = m_oServiceSite;
                m_oServiceSite = null;
            }
            if (oOld != null)
            {
                oOld.Detach(this);
            }
        }
        #endregion

        #region 订阅与发送
        /// <summary>
        /// 订阅广播, 每个键按 ToString() 保存, 与广播的 Sign 整串比较
        /// </summary>
        public void Subscibe(params object[] keys)
        {
            if (keys == null)
            {
                return;
            }
            lock (m_oLock)
            {
                if (m_bDisposed)
                {
                    return;
                }
                foreach (object key in keys)
                {
                    if (key != null)
                    {
                        m_hsSubscibe.Add(key.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 点对点发送给 Identity 为 szReceiver 的客户端
        /// </summary>
        public void Notify(string szReceiver, HSMessage oDocument)
        {
            HSMessageServer oSite = GetSite();
            if (oSite != null && oDocument != null)
            {
                oSite.Notify(szReceiver, oDocument);
            }
        }

        /// <summary>
        /// 广播给订阅了该消息 Sign 的客户端
        /// </summary>
        public void Broadcast(HSMessage oDocument)
        {
            HSMessageServer oSite = GetSite();
            HSMessageStruct oMsg = oDocument == null ? null : oDocument.Annex as HSMessageStruct;
            if (oSite != null && oMsg != null && oMsg.Sign != null)
            {
                oSite.Broadcast(oMsg.Sign, oDocument);
            }
        }

        private HSMessageServer GetSite()
        {
            lock (m_oLock)
            {
                return m_bDisposed ? null : m_oServiceSite;
            }
        }
        #endregion

        #region 接收
        internal bool IsSubscibed(string szSign)
        {
            lock (m_oLock)
            {
                return !m_bDisposed && m_hsSubscibe.Contains(szSign);
            }
        }

        internal void Enqueue(HSMessage oDocument)
        {
            lock (m_oLock)
            {
                if (m_bDisposed)
                {
                    return;
                }
                m_qMessage.Enqueue(oDocument);
                Monitor.Pulse(m_oLock);
            }
        }

        /// <summary>
        /// 后台线程: 按顺序取出消息并触发 MessageReceived
        /// </summary>
        private void DealMessage()
        {
            while (true)
            {
                HSMessage oDocument = null;
                lock (m_oLock)
                {
                    while (m_qMessage.Count == 0 && !m_bDisposed)
                    {
                        Monitor.Wait(m_oLock);
                    }
                    if (m_bDisposed)
                    {
                        return;
                    }
                    oDocument = m_qMessage.Dequeue();
                }

                EventHandler<MessageEventArgs> handler = MessageReceived;
                if (handler == null)
                {
                    continue;
                }
                MessageEventArgs args = new MessageEventArgs(oDocument);
                foreach (Delegate d in handler.GetInvocationList())
                {
                    try
                    {
                        ((EventHandler<MessageEventArgs>)d)(this, args);
                    }
                    catch (Exception ex)
                    {
                        m_oLog.Write(ex);
                    }
                }
            }
        }
        #endregion

        #region 释放
        /// <summary>
        /// 断开并停止接收, 可重复调用。之后 Notify/Broadcast/Subscibe 不再起作用。
        /// </summary>
        public void Dispose()
        {
            HSMessageServer oOld = null;
            lock (m_oLock)
            {
                if (m_bDisposed)
                {
                    return;
                }
                m_bDisposed = true;
                oOld = m_oServiceSite;
                m_oServiceSite = null;
                m_qMessage.Clear();
                m_hsSubscibe.Clear();
                Monitor.PulseAll(m_oLock);
            }
            if (oOld != null)
            {
                oOld.Detach(this);
            }
        }
        #endregion
    }
}

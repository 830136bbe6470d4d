/*
 * Passes connection state changes on as events, and rewrites http(s) addresses to ws(s) before
 * connecting. The WebSocket subclass hooks its own Opened and Closed events in the constructor and
 * turns each into one StateChange call. That call carries the State read at the moment the event
 * fires.
 */
using System;
using WebSocket4Net;

namespace WebSocket4Net
{
    /// <summary>
    /// WebSocket连接状态改变参数
    /// </summary>
    public class ConnectStateChangeEventArgs : EventArgs
    {
        public ConnectStateChangeEventArgs(WebSocketState state)
        {
            State = state;
        }

        /// <summary>
        /// 改变后的状态
        /// </summary>
        public WebSocketState State { get; private set; }
    }
}

namespace MemberRiskClient
{
    /// <summary>
    /// WebSocket: 在打开和关闭时发出 StateChange; 接受服务配置给出的 http:// 地址
    /// </summary>
    public class WebSocket : WebSocket4Net.WebSocket
    {
        /// <summary>
        /// 连接状态改变
        /// </summary>
        public event EventHandler<ConnectStateChangeEventArgs> StateChange;

        public WebSocket(string szUrl)
            : base(ToSocketUrl(szUrl))
        {
            // Opening and closing both raise the same event, so subscribers tell them apart by
            // args.State.
            Opened += delegate { RaiseStateChange(); };
            Closed += delegate { RaiseStateChange(); };
        }

        private void RaiseStateChange()
        {
            // Copying the handler to a local means that if a subscriber leaves between the check
            // and the call, the call does not hit null.
            EventHandler<ConnectStateChangeEventArgs> handler = StateChange;
            if (handler != null)
            {
                handler(this, new ConnectStateChangeEventArgs(State));
            }
        }

        /// <summary>
        /// http:// 换成 ws://, https:// 换成 wss://
        /// </summary>
        private static string ToSocketUrl(string szUrl)
        {
            if (szUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                return "ws" + szUrl.Substring(4);
            }
            return szUrl;
        }
    }
}

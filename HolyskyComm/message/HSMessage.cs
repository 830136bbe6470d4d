namespace HolyskyComm.message
{
    /// <summary>
    /// 总线上传递的消息文档, Annex 带着发送的消息对象本身
    /// </summary>
    public class HSMessage
    {
        #region 字段
        private readonly object m_oAnnex;
        #endregion

        internal HSMessage(object oAnnex)
        {
            m_oAnnex = oAnnex;
        }

        #region 属性
        /// <summary>
        /// 附件: 发送的 HSMessageStruct
        /// </summary>
        public object Annex
        {
            get { return m_oAnnex; }
        }
        #endregion
    }

    /// <summary>
    /// 收到消息的事件参数
    /// </summary>
    public class MessageEventArgs : System.EventArgs
    {
        #region 字段
        private readonly HSMessage m_oMessage;
        #endregion

        internal MessageEventArgs(HSMessage oMessage)
        {
            m_oMessage = oMessage;
        }

        #region 属性
        /// <summary>
        /// 收到的消息文档
        /// </summary>
        public HSMessage Message
        {
            get { return m_oMessage; }
        }
        #endregion
    }
}

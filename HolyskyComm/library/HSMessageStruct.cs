using System;
using HolyskyComm.message;

namespace HolyskyComm.library
{
    /// <summary>
    /// 总线消息。Sign 的格式为 "消息号_消息类型_消息序号" 或 "消息号_消息类型",
    /// MsgId、MsgType、MsgQuantity 都从当前的 Sign 读出。
    /// </summary>
    public class HSMessageStruct
    {
        #region 字段
        private string m_szSign = null;
        private string m_szSender = null;
        private string m_szReceiver = null;
        private object m_oContent = null;
        private object m_oContent_Ex = null;
        #endregion

        #region 属性
        /// <summary>
        /// 消息标识
        /// </summary>
        public string Sign
        {
            get { return m_szSign; }
            set { m_szSign = value; }
        }

        /// <summary>
        /// 发送者标识
        /// </summary>
        public string Sender
        {
            get { return m_szSender; }
            set { m_szSender = value; }
        }

        /// <summary>
        /// 接收者标识
        /// </summary>
        public string Receiver
        {
            get { return m_szReceiver; }
            set { m_szReceiver = value; }
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public object Content
        {
            get { return m_oContent; }
            set { m_oContent = value; }
        }

        /// <summary>
        /// 附加内容
        /// </summary>
        public object Content_Ex
        {
            get { return m_oContent_Ex; }
            set { m_oContent_Ex = value; }
        }

        /// <summary>
        /// 消息号: Sign 的第 1 段, 读不出为 0
        /// </summary>
        public int MsgId
        {
            get { return GetSignPart(0); }
        }

        /// <summary>
        /// 消息类型: Sign 的第 2 段, 读不出为 0
        /// </summary>
        public enHSMessageType MsgType
        {
            get { return (enHSMessageType)GetSignPart(1); }
        }

        /// <summary>
        /// 消息序号: Sign 的第 3 段, 没有时为 0
        /// </summary>
        public int MsgQuantity
        {
            get { return GetSignPart(2); }
        }

        /// <summary>
        /// 发送用的消息文档, 其 Annex 就是本消息
        /// </summary>
        public HSMessage oMessageDocument
        {
            get { return new HSMessage(this); }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 浅复制
        /// </summary>
        public HSMessageStruct Copy()
        {
            return (HSMessageStruct)this.MemberwiseClone();
        }

        /// <summary>
        /// 取 Sign 按 '_' 分开后的第 index 段 (整数)
        /// </summary>
        private int GetSignPart(int index)
        {
            string szSign = m_szSign;
            if (string.IsNullOrEmpty(szSign))
            {
                return 0;
            }
            string[] szParts = szSign.Split('_');
            int iValue = 0;
            if (index < szParts.Length)
            {
                int.TryParse(szParts[index], System.Globalization.NumberStyles.AllowLeadingSign,
                    System.Globalization.CultureInfo.InvariantCulture, out iValue);
            }
            return iValue;
        }
        #endregion
    }
}

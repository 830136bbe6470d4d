/*
 * Holds an error code and its message and joins them into one display string. Copy returns a
 * separate instance with the same code and message.
 */
namespace MemberRiskClient
{
    #region InfomationClass
    /// <summary>
    /// 出错信息
    /// </summary>
    public class ErrMsg
    {
        /// <summary>
        /// 出错码
        /// </summary>
        private long m_lErrCode;
        public long ErrCode
        {
            get { return m_lErrCode; }
            set { m_lErrCode = value; }
        }

        /// <summary>
        /// 出错信息
        /// </summary>
        private string m_szErrMessage = string.Empty;
        public string ErrMessage
        {
            get { return m_szErrMessage; }
            set { m_szErrMessage = value; }
        }

        /// <summary>
        /// 格式化出错信息
        /// </summary>
        public string FormatErrMessage
        {
            get
            {
                // For message "Timeout" and code 1001 this yields "Timeout [1001]"; an unset code
                // shows as 0, the field's default.
                return string.Format("{0} [{1}]", m_szErrMessage, m_lErrCode);
            }
        }

        public ErrMsg()
        {
        }

        public ErrMsg Copy()
        {
            ErrMsg oErrMsg = new ErrMsg();
            oErrMsg.ErrCode = this.ErrCode;
            oErrMsg.ErrMessage = this.ErrMessage;
            return oErrMsg;
        }
    }
    #endregion
}

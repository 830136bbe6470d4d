namespace MemberRiskClient
{
    /// <summary>
    /// 访问服务
    /// </summary>
    public class MyServiceLink
    {
        public MyServiceLink()
            : base()
        { 
        }

        #region

        /// <summary>
        /// 复制服务
        /// </summary>
        /// <returns></returns>
        public MyServiceLink Copy()
        {
            MyServiceLink link = new MyServiceLink();
            link.m_lId = this.m_lId;
            link.m_szName = this.m_szName;
            link.m_szUrl = this.m_szUrl;
            link.m_iPort = this.m_iPort;
            link.m_iSafePort = this.m_iSafePort;
            link.m_bSelect = this.m_bSelect;
            link.m_szUrlAlia = this.m_szUrlAlia;

            return link;
        }

        #endregion

        #region

        /// <summary>
        /// 编号
        /// </summary>
        public long m_lId = -1;

        /// <summary>
        /// 描述名称
        /// </summary>
        public string m_szName = "";

        /// <summary>
        /// 地址URL
        /// </summary>
        public string m_szUrl = string.Empty;

        /// <summary>
        /// 端口
        /// </summary>
        public int m_iPort = -1;

        /// <summary>
        /// 端口安全
        /// </summary>
        public int m_iSafePort = -1;

        /// <summary>
        /// 选择
        /// </summary>
        public bool m_bSelect = false;

        /// <summary>
        /// 地址别名
        /// </summary>
        public string m_szUrlAlia = string.Empty;
        #endregion
    }
}

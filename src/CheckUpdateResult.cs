namespace MemberRiskClient
{
    /// <summary>
    /// 检查更新结果
    /// </summary>
    class CheckUpdateResult
    {
        /// <summary>
        /// 检查结果
        /// </summary>
        public enCheckUpdateResult m_enCheckUpdateResult = enCheckUpdateResult.UnUpdate;
        /// <summary>
        /// 检查结果原因
        /// </summary>
        public string m_szResultMsg = string.Empty;
        /// <summary>
        /// 更新下载文件目录
        /// </summary>
        public string m_szUpdateDownloadFile = string.Empty;
        /// <summary>
        /// 更新下载路径
        /// </summary>
        public string m_szUpdateDownUrl = string.Empty;
    }
}

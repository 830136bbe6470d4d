using System.IO;

namespace HolyskyComm.library
{
    /// <summary>
    /// 配置 XML 读取。文件以明文 XML 保存, 不做解密。
    /// </summary>
    public class HSXmlCrypto
    {
        #region 单例
        private static readonly HSXmlCrypto m_oInstance = new HSXmlCrypto();

        private HSXmlCrypto()
        {
        }

        /// <summary>
        /// 取得实例
        /// </summary>
        public static HSXmlCrypto Instance()
        {
            return m_oInstance;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 返回文件的 XML 文本
        /// </summary>
        public string LoadXmlFile(string szPath)
        {
            return File.ReadAllText(szPath);
        }
        #endregion
    }
}

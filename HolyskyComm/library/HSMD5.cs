using System;
using System.Security.Cryptography;
using System.Text;

namespace HolyskyComm.library
{
    /// <summary>
    /// MD5 与十六进制工具
    /// </summary>
    public class HSMD5
    {
        #region 单例
        private static readonly HSMD5 m_oInstance = new HSMD5();

        private HSMD5()
        {
        }

        /// <summary>
        /// 取得实例
        /// </summary>
        public static HSMD5 Instance()
        {
            return m_oInstance;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 计算 UTF-8 文本的 MD5。
        /// iForm = 3: 32 位大写十六进制 (唯一支持的格式)。
        /// </summary>
        public string GetMD5(string szText, int iForm)
        {
            if (szText == null)
            {
                throw new ArgumentNullException("szText");
            }
            if (iForm != 3)
            {
                throw new ArgumentOutOfRangeException("iForm", iForm, "only form 3 is supported");
            }
            byte[] btHash;
            using (MD5 md5 = MD5.Create())
            {
                btHash = md5.ComputeHash(Encoding.UTF8.GetBytes(szText));
            }
            StringBuilder sb = new StringBuilder(btHash.Length * 2);
            foreach (byte b in btHash)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 十六进制文本转字节, 如 "0AFF" -> {0x0A, 0xFF}
        /// </summary>
        public byte[] StringToHexbyte(string szHex)
        {
            if (szHex == null)
            {
                throw new ArgumentNullException("szHex");
            }
            if (szHex.Length % 2 != 0)
            {
                throw new FormatException("hex text must have an even length");
            }
            byte[] btOut = new byte[szHex.Length / 2];
            for (int i = 0; i < btOut.Length; i++)
            {
                btOut[i] = Convert.ToByte(szHex.Substring(i * 2, 2), 16);
            }
            return btOut;
        }
        #endregion
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace HolyskyComm.library
{
    /// <summary>
    /// AES 加解密: CBC, IV = 密钥的前 16 字节 (16 字节密钥即密钥本身), PKCS7,
    /// 明文 UTF-8, 密文 Base64。
    /// </summary>
    public class HSAESCrypto
    {
        #region 单例
        private static readonly HSAESCrypto m_oInstance = new HSAESCrypto();

        private HSAESCrypto()
        {
        }

        /// <summary>
        /// 取得实例
        /// </summary>
        public static HSAESCrypto Instance()
        {
            return m_oInstance;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 加密, 返回 Base64 密文
        /// </summary>
        public string EncryptAsString(string szText, byte[] btKey)
        {
            if (szText == null)
            {
                throw new ArgumentNullException("szText");
            }
            byte[] btPlain = Encoding.UTF8.GetBytes(szText);
            using (Aes aes = CreateAes(btKey))
            using (ICryptoTransform transform = aes.CreateEncryptor())
            {
                byte[] btCipher = transform.TransformFinalBlock(btPlain, 0, btPlain.Length);
                return Convert.ToBase64String(btCipher);
            }
        }

        /// <summary>
        /// 解密 Base64 密文。密钥不对时抛出 CryptographicException。
        /// </summary>
        public string DecryptAsString(string szText, byte[] btKey)
        {
            if (szText == null)
            {
                throw new ArgumentNullException("szText");
            }
            byte[] btCipher = Convert.FromBase64String(szText);
            using (Aes aes = CreateAes(btKey))
            using (ICryptoTransform transform = aes.CreateDecryptor())
            {
                byte[] btPlain = transform.TransformFinalBlock(btCipher, 0, btCipher.Length);
                return Encoding.UTF8.GetString(btPlain);
            }
        }

        private static Aes CreateAes(byte[] btKey)
        {
            if (btKey == null)
            {
                throw new ArgumentNullException("btKey");
            }
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = btKey;
            byte[] btIV = new byte[16];
            Array.Copy(btKey, btIV, Math.Min(btKey.Length, btIV.Length));
            aes.IV = btIV;
            return aes;
        }
        #endregion
    }
}

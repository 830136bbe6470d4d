// Stand-in for the trading server (MemberRiskClient's other side). Crypto in the same forms as the
// client's library: GetMD5(text, 3), StringToHexbyte(hex), AES-CBC with IV = key, PKCS7, UTF-8, Base64.
using System.Security.Cryptography;
using System.Text;

namespace TradeServerStub;

static class Crypto
{
    /// <summary>HSMD5.GetMD5(text, 3): MD5 of the UTF-8 text as 32 upper-case hex characters.</summary>
    public static string Md5Upper(string text) =>
        Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));

    /// <summary>HSMD5.StringToHexbyte(hex): hex text to bytes.</summary>
    public static byte[] HexToBytes(string hex) => Convert.FromHexString(hex);

    /// <summary>Random upper-case hex text of 2 * bytes characters (tickets, sessions).</summary>
    public static string RandomHex(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes));

    static Aes MakeAes(byte[] key)
    {
        var aes = Aes.Create();
        aes.Key = key;          // 16 bytes -> AES-128
        aes.IV = key;           // IV = key
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        return aes;
    }

    public static string Encrypt(string plain, byte[] key)
    {
        using var aes = MakeAes(key);
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), key));
    }

    public static string Decrypt(string base64, byte[] key)
    {
        using var aes = MakeAes(key);
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(base64), key));
    }
}

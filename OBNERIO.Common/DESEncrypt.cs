/*
 * Encrypts text with DES into an uppercase hex string, and Decrypt reverses it. Both derive the
 * key and IV from a key string in the same way and use Encoding.Default for the text bytes, so a
 * value round-trips only with the same key string and code page. The one-argument overloads pass a
 * fixed built-in key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using System.IO;

namespace OBNERIO.Common
{
    /// <summary>
    /// DES 加密, 解密算法, 自定义密钥
    /// </summary>
    public class DESEncrypt
    {
        #region ========加密========
        public static string Encrypt(string Text)
        {
            return Encrypt(Text, "DEFAULT_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        public static string Encrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray;
            // Encoding.Default is the system code page, so characters it cannot represent are
            // replaced before encryption and do not come back from Decrypt.
            inputByteArray = Encoding.Default.GetBytes(Text);
            // Takes the first 8 characters of the uppercase hex MD5 digest of sKey as ASCII,
            // giving the 8 bytes DES needs; the IV below is derived the same way.
            des.Key = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            des.IV = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads the last block, so 5 input bytes give 8 cipher bytes (16 hex
            // characters) and 8 input bytes give 16 (32 characters).
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
        #endregion

        #region ========解密========
        public static string Decrypt(string Text)
        {
            return Decrypt(Text, "DEFAULT_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        public static string Decrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            int len;
            // Each byte is two hex digits, so an odd trailing character is ignored, and a non-hex
            // pair makes Convert.ToInt32 throw FormatException.
            len = Text.Length / 2;
            byte[] inputByteArray = new byte[len];
            int x, i;
            for (x = 0; x < len; x++)
            {
                i = Convert.ToInt32(Text.Substring(x * 2, 2), 16);
                inputByteArray[x] = (byte)i;
            }
            des.Key = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            des.IV = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // With a different key string, the padding check here usually throws
            // CryptographicException.
            cs.FlushFinalBlock();
            return Encoding.Default.GetString(ms.ToArray());
        }

        #endregion

    }
}

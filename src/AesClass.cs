/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, turning a text key of any
 * length into a fixed 32-byte key and passing ciphertext around as Base64. AesEncrypt and
 * AesDecrypt derive the key in the same way, so a string encrypted with a given key decrypts only
 * with that same key.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace pellalia
{
    class AesClass
    {
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">密钥</param>
        /// <returns></returns>
        public static string AesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str)) return null;
            // Keys of 32 characters or fewer are padded with '0' characters and longer ones are
            // cut, so "abc" becomes "abc" followed by 29 zeros; a null key throws here, outside
            // any try.
            if (key.Length <= 32)
            {
                key += "00000000000000000000000000000000";
            }
            key = key.Substring(0, 32);
            Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

            // UTF-8 gives at least one byte per character, so taking 32 bytes always yields a
            // 256-bit key.
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key).Take(32).ToArray(),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = rm.CreateEncryptor();
            Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AesDecrypt(string str, string key)
        {
            // Empty input returns null, while any failure, such as invalid Base64 or a padding
            // error from the wrong key, returns an empty string.
            try
            {
                if (string.IsNullOrEmpty(str)) return null;
                if (key.Length <= 32)
                {
                    key += "00000000000000000000000000000000";
                }
                key = key.Substring(0, 32);
                Byte[] toEncryptArray = Convert.FromBase64String(str);

                RijndaelManaged rm = new RijndaelManaged
                {
                    Key = Encoding.UTF8.GetBytes(key).Take(32).ToArray(),
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };

                ICryptoTransform cTransform = rm.CreateDecryptor();
                Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}

/*
 * Encrypts and decrypts strings with DES or AES. Text becomes UTF-8 bytes and cipher output
 * becomes uppercase hex. Each of the four public methods creates an algorithm instance and hands a
 * transform to one of two shared helpers, which dispose it after use. Decryption parses the hex
 * back into bytes and returns an empty string when anything fails.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Util
{
    /// <summary>
    /// 固定密钥的加解密：同一明文总得到同一密文，密文为十六进制（旧的密码按 DES 密文存，PasswordHash.Verify 仍认它）
    /// </summary>
    public static class DESEncrypt
    {
        private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("Ut1l@Des");
        private static readonly byte[] AesKey = Encoding.ASCII.GetBytes("Ut1l@Aes#Key2024");

        /// <summary>
        /// DES 加密
        /// </summary>
        public static string Encrypt(string text)
        {
            using (DES des = DES.Create())
            {
                return Transform(des.CreateEncryptor(DesKey, DesKey), text);
            }
        }

        /// <summary>
        /// DES 解密，密文无效时返回 ""
        /// </summary>
        public static string Decrypt(string text)
        {
            using (DES des = DES.Create())
            {
                return Untransform(des.CreateDecryptor(DesKey, DesKey), text);
            }
        }

        /// <summary>
        /// AES 加密
        /// </summary>
        public static string EncryptByAES(string text)
        {
            using (Aes aes = Aes.Create())
            {
                return Transform(aes.CreateEncryptor(AesKey, AesKey), text);
            }
        }

        /// <summary>
        /// AES 解密，密文无效时返回 ""
        /// </summary>
        public static string DecryptByAES(string text)
        {
            using (Aes aes = Aes.Create())
            {
                return Untransform(aes.CreateDecryptor(AesKey, AesKey), text);
            }
        }

        /// <summary>
        /// Null text is encrypted as empty. TransformFinalBlock pads the last block, so even empty
        /// input gives one full block: 16 hex characters for DES and 32 for AES.
        /// </summary>
        private static string Transform(ICryptoTransform transform, string text)
        {
            using (transform)
            {
                byte[] input = Encoding.UTF8.GetBytes(text ?? "");
                byte[] output = transform.TransformFinalBlock(input, 0, input.Length);
                // BitConverter yields pairs like "0A-1F", and removing the dashes leaves "0A1F".
                return BitConverter.ToString(output).Replace("-", "");
            }
        }

        /// <summary>
        /// Reads two hex characters per byte, and an odd trailing character is ignored because
        /// Length / 2 rounds down. Null input, a bad digit or bad padding throws inside the try and
        /// yields an empty string.
        /// </summary>
        private static string Untransform(ICryptoTransform transform, string hex)
        {
            using (transform)
            {
                try
                {
                    byte[] input = new byte[hex.Length / 2];
                    for (int i = 0; i < input.Length; i++)
                    {
                        input[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                    }
                    byte[] output = transform.TransformFinalBlock(input, 0, input.Length);
                    return Encoding.UTF8.GetString(output);
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
    }
}

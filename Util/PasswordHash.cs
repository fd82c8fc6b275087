/*
 * Hash draws a fresh 16-byte salt and stores it next to the derived key. Verify splits the stored
 * value, derives again with that salt and the same Iterations, and compares the Base64 texts with
 * Same. Both sides must therefore use one iteration count and a 32-byte output.
 */
using System;
using System.Security.Cryptography;

namespace Util
{
    /// <summary>
    /// 密码的加盐单向散列（PBKDF2-SHA256，每个密码一个随机盐），存为 "盐:散列"（Base64）
    /// </summary>
    public static class PasswordHash
    {
        /// <summary>
        /// The count is not stored in the value, so changing it makes every existing hash fail to
        /// verify.
        /// </summary>
        private const int Iterations = 10000;

        /// <summary>
        /// 用新的随机盐散列密码，返回 "盐:散列"
        /// </summary>
        public static string Hash(string pwd)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            return Convert.ToBase64String(salt) + ":" + Derive(pwd, salt);
        }

        /// <summary>
        /// 密码与存下的值是否相符；不是 "盐:散列" 的旧值按 DESEncrypt.Encrypt 的密文比较，存的值为空时不相符
        /// </summary>
        public static bool Verify(string pwd, string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return false;
            }
            string[] parts = stored.Split(':');
            // Base64 has no ':', so values made by Hash always split into exactly two parts.
            if (parts.Length != 2)
            {
                return Same(stored, DESEncrypt.Encrypt(pwd));
            }
            // A salt part that is not valid Base64 makes FromBase64String throw out of Verify.
            return Same(parts[1], Derive(pwd, Convert.FromBase64String(parts[0])));
        }

        private static string Derive(string pwd, byte[] salt)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(pwd ?? "", salt, Iterations, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        /// <summary>逐字符比较到底，用时不随第一个不同的位置变化</summary>
        private static bool Same(string a, string b)
        {
            // Seeding diff with the length difference means a prefix never matches, even though
            // the loop stops at the shorter string.
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= a[i] ^ b[i];
            }
            return diff == 0;
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace com.dev.util.SecurityHelper
{
    /// <summary>
    /// Reversible, deterministic encoding of the save data: AES with a fixed key and IV, so the
    /// same text always gives the same result (BaseProfileData uses encrypt(tag) as a key).
    /// </summary>
    public class DataEncryption
    {
        private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("MotoRace save data"));

        private static readonly byte[] iv = MD5.HashData(Encoding.UTF8.GetBytes("MotoRace save data"));

        public static string encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
            }
        }

        /// <summary>
        /// Throws on text that encrypt did not make, an empty string included, so that the callers
        /// fall back to their default.
        /// </summary>
        public static string decrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
            }
        }
    }
}

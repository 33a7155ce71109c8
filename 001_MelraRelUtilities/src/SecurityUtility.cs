using System;
using System.Security.Cryptography;
using System.Text;

namespace MelraRel.Utilities
{
    /// <summary>
    /// The Encrypt and Decrypt methods return an empty string whatever their input; GetMD5Hash
    /// gives the input's MD5.
    /// </summary>
    public class SecurityUtility
    {
        public static string Encrypt(string key, string input)
        {
            return "";
        }

        public static string Decrypt(string input)
        {
            return "";
        }

        public static string EncryptShenZhouFu(string key, string input)
        {
            return "";
        }

        public static string DecryptShenZhouFu(string key, string input)
        {
            return "";
        }

        /// <summary>
        /// The MD5 of the input's UTF-8 bytes as lowercase hex.
        /// </summary>
        public static string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }
    }
}

namespace MelraRel.Utilities
{
    /// <summary>
    /// Each method returns an empty string whatever its input.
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

        public static string GetMD5Hash(string input)
        {
            return "";
        }
    }
}

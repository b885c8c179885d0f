using System;
using System.Security.Cryptography;
using System.Text;

namespace Branevik.Util
{
    public static class StringUtility
    {
        /// <summary>
        /// The SHA1 hash of the text's UTF-8 bytes, in base64: the form in which passwords are sent and saved.
        /// </summary>
        public static string SHA1HashString(string text)
        {
            using (SHA1 sha = SHA1.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Capitalises the first letter of each word and lowers the rest, e.g. "1200 OAK STREET"
        /// gives "1200 Oak Street".
        /// </summary>
        public static string ConvertToPascalCase(string text)
        {
            char[] chars = text.ToLowerInvariant().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (i == 0 || char.IsWhiteSpace(chars[i - 1]))
                    chars[i] = char.ToUpperInvariant(chars[i]);
            return new string(chars);
        }
    }
}

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Cryptography helper class.
    /// </summary>
    public class CryptographyHelper
    {
        /// <summary>
        /// Uses MD5 to derive a 128-bit hash value.
        /// </summary>
        /// <param name="input">Input to be hashed.</param>
        /// <returns>128-bit hash value.</returns>
        public static string GetMd5Hash(string input)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // Text is hashed as UTF-8, so the result matches other tools only when they hash
                // the same encoding.
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    // Two lowercase hex digits per byte give 32 characters for the 16-byte hash.
                    sBuilder.Append(data[i].ToString("x2"));
                }

                // The result is returned in uppercase, so callers that compare with lowercase hex
                // must ignore case.
                return sBuilder.ToString().ToUpper();
            }
        }
    }
}

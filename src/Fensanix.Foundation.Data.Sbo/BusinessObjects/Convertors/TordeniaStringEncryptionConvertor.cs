/*
 * Encrypts string properties into Base64 column text with Rijndael at a 256-bit block size using
 * the fixed Key and Vector, and decrypts them back. PasswordEncrypt and PasswordDecrypt wrap the
 * two directions, and PasswordDecrypt also accepts prefixed plain text or values that fail to
 * decrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class TordeniaStringEncryptionConvertor : ISboBOPropertyColumnConvertor  {

        /// <summary>
        /// Both arrays are 32 bytes: a 256-bit key, and an initialization vector matching the
        /// 256-bit block size set below.
        /// </summary>
        private static class Definitions {
            public static readonly byte[] Key = new byte[32]; // placeholder key
            public static readonly byte[] Vector = new byte[32]; // placeholder vector
        }

        const string PLAIN_TEXT_PWD_PREFIX = "FIXED_";

        public object ConvertColumnToBOProperty(object columnValue)
        {
            if (columnValue == null)
            {
                return null;
            }

            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
                        
            byte[] src = Convert.FromBase64String(columnValue as string);

            // With padding the plain text is never longer than the cipher text, so a buffer of the
            // cipher length is large enough.
            byte[] tmpResultData = new byte[src.Length];

            var rijndael = new RijndaelManaged { BlockSize = 256, };
            var transform = rijndael.CreateDecryptor(Definitions.Key, Definitions.Vector);

            using (MemoryStream msStream = new MemoryStream(src))
            {
                using (CryptoStream csStream = new CryptoStream(msStream, transform, CryptoStreamMode.Read))
                {
                    int nDataLen = csStream.Read(tmpResultData, 0, tmpResultData.Length);
                    // Encoding.Unicode is UTF-16 with two bytes per character, the same encoding
                    // used when writing.
                    return Encoding.Unicode.GetString(tmpResultData, 0, nDataLen);
                }
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            if (propertyValue == null)
            {
                return null;
            }

            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(string));
            
            // Example: "ab" becomes 4 bytes, is padded to one 32-byte block by the default
            // padding, and Base64 turns those 32 bytes into 44 characters.
            byte[] src = Encoding.Unicode.GetBytes(propertyValue.ToString());

            var rijndael = new RijndaelManaged { BlockSize = 256, };
            var transform = rijndael.CreateEncryptor(Definitions.Key, Definitions.Vector);

            byte[] dest = null;
            using (MemoryStream msStream = new MemoryStream())
            {
                using (CryptoStream csStream = new CryptoStream(msStream, transform, CryptoStreamMode.Write))
                {
                    csStream.Write(src, 0, src.Length);
                    // FlushFinalBlock writes the padded last block, which is why the stream is
                    // read only after it.
                    csStream.FlushFinalBlock();

                    dest = msStream.ToArray();
                }
            }
            return Convert.ToBase64String(dest);
        }

        public string PasswordEncrypt(string originalPwd)
        {
            return (string)ConvertBOPropertyToColumn(originalPwd);
        }

        public string PasswordDecrypt(string encryptedPwd)
        {
            // A null argument throws here; "FIXED_abc" returns "abc" without any decryption.
            if (encryptedPwd.StartsWith(PLAIN_TEXT_PWD_PREFIX))
            {
                return encryptedPwd.Substring(PLAIN_TEXT_PWD_PREFIX.Length);
            }

            try
            {
                // Any failure, such as text that is not Base64 or does not decrypt, is swallowed
                // and the input is returned as is.
                return (string)ConvertColumnToBOProperty(encryptedPwd);
            }
            catch (Exception)
            {
            }

            // return str, if cenvertion went wrong (maybe it's not encypted, for special cases)
            return encryptedPwd;
        }
    }
}

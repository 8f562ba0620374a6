/*
 * Stores string properties as Base64 text of Rijndael ciphertext with a 256-bit block, using the
 * key and IV from the nested Definitions class in both directions. Writing encodes the string as
 * UTF-16, encrypts it and Base64-encodes the result; reading reverses these steps. Null passes
 * through as null either way. PasswordEncrypt and PasswordDecrypt wrap the two conversions, and
 * PasswordDecrypt also accepts prefixed plain text and returns its input unchanged when decryption
 * fails.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class TordeniaStringEncryptionConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// This is needed to detect old plain text attached user passwords and overwrite them with an encrypted version. Only used to decrypt.
        /// </summary>
        private const string PLAIN_TEXT_PWD_PREFIX = "FIXED_";


        public object ConvertColumnToBOProperty(object columnValue)
        {
            if (columnValue == null)
            {
                return null;
            }
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            // Text that is not valid Base64 throws a FormatException here. The plain-text buffer
            // can be sized to the ciphertext because removing the padding only makes the output
            // shorter.
            byte[] cipherTextBytes = Convert.FromBase64String(columnValue as string);
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            // Both directions must use the same block size, and a 256-bit block needs a 32-byte
            // IV.
            SymmetricAlgorithm algorithm = new RijndaelManaged { BlockSize = 256 };
            ICryptoTransform rijnDecryptor = algorithm.CreateDecryptor(Definitions.Key, Definitions.IV);
            using (MemoryStream memDecryptionStream = new MemoryStream(cipherTextBytes))
            {
                using (CryptoStream cryptDecryptionStream = new CryptoStream(memDecryptionStream, rijnDecryptor, CryptoStreamMode.Read))
                {
                    int byteCount = cryptDecryptionStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                    return Encoding.Unicode.GetString(plainTextBytes, 0, byteCount);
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
            byte[] plainTextBytes = Encoding.Unicode.GetBytes(propertyValue.ToString());
            SymmetricAlgorithm algorithm = new RijndaelManaged { BlockSize = 256 };
            ICryptoTransform rijnEncryptor = algorithm.CreateEncryptor(Definitions.Key, Definitions.IV);

            byte[] cipherTextBytes = null;
            using (MemoryStream memEncryptionStream = new MemoryStream())
            {
                using (CryptoStream cryptEncryptionStream = new CryptoStream(memEncryptionStream, rijnEncryptor, CryptoStreamMode.Write))
                {
                    cryptEncryptionStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // FlushFinalBlock pads and writes the last block before the buffer is copied;
                    // without it the final block would be missing. For example, "abc" is 6 UTF-16
                    // bytes, padded to one 32-byte block, which gives 44 Base64 characters.
                    cryptEncryptionStream.FlushFinalBlock();
                    cipherTextBytes = memEncryptionStream.ToArray();
                }
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        public string PasswordEncrypt(string originalPwd)
        {
            return (string)this.ConvertBOPropertyToColumn(originalPwd);
        }

        public string PasswordDecrypt(string encryptedPwd)
        {
            // For example, "FIXED_abc" returns "abc" with no decryption. The argument must not be
            // null, because StartsWith is called on it first.
            if (encryptedPwd.StartsWith(PLAIN_TEXT_PWD_PREFIX))
            {
                return encryptedPwd.Substring(PLAIN_TEXT_PWD_PREFIX.Length);
            }

            try
            {
                return (string)this.ConvertColumnToBOProperty(encryptedPwd);
            }
            catch
            { }

            return encryptedPwd;
        }

        #region definitions

        /// <summary>
        /// Key and IV are each 32 bytes, matching a 256-bit key and the 256-bit block size the IV
        /// must equal. Both conversions read these same arrays, so stored values can only be read
        /// back with the pair that wrote them.
        /// </summary>
        private static class Definitions
        {
            // Placeholder: supply the 32-byte key.
            public static readonly byte[] Key = new byte[32];
            // Placeholder: supply the 32-byte initialization vector.
            public static readonly byte[] IV = new byte[32];
        }

        #endregion
    }
}

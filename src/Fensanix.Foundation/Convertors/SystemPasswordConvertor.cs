#region Usings

using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Foundation.Diagnostics;

#endregion

namespace Fensanix.Foundation.Convertors
{
        /// <summary>
        /// Encapsulates access to encrypting/decrypting passwords. Moved from SboFoundation Compatibility class.
        /// Please do not use this class directly, rather call ISBOCompany.Password.
        /// When modifying the encryption internals, use the EncryptPassword and DecryptPassword to avoid having
        /// to modify yet more places.
        /// </summary>
        [Convertor("CONVPW")]
        public class SystemPasswordConvertor : IConvertor
        {
                private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

                private static class Defs
                {
                        // placeholder key material (32 bytes each)
                        public static readonly byte[] Key = new byte[32];

                        public static readonly byte[] IV = new byte[32];
                };

                #region IConvertor Members

                /// <summary>
                /// Returns the System.Type being handled by this convertor
                /// </summary>
                public Type ObjectType
                {
                        get { return typeof(string); }
                }

                /// <summary>
                /// Decrypts the string representation of a password
                /// </summary>
                /// <param name="stringRepresentation"></param>
                /// <returns></returns>
                public object ConvertStringToObject(string stringRepresentation)
                {
                        if (string.IsNullOrEmpty(stringRepresentation))
                        {
                                return null;
                        }
                        try
                        {
                                var rijndael = new RijndaelManaged();
                                rijndael.BlockSize = 256;

                                byte[] result = new byte[256];
                                int read = 0, n;

                                using (var instream = new MemoryStream(Convert.FromBase64String(stringRepresentation)))
                                {
                                        using (var decryptor = rijndael.CreateDecryptor(Defs.Key, Defs.IV))
                                        {
                                                using (var cs = new CryptoStream(instream, decryptor, CryptoStreamMode.Read))
                                                {
                                                        while (read < 256 && (n = cs.Read(result, read, 256 - read)) > 0) read += n;
                                                }
                                        }
                                }
                                return Encoding.UTF8.GetString(result, 0, read);
                        }
                        catch(Exception ex)
                        {
                                s_log.Warn("Password un-decodable, returning field data", ex);
                                return stringRepresentation; // to be able to read password data from previous version (unencrypted)
                        }
                }

                /// <summary>
                /// Encrypts the given password
                /// </summary>
                /// <param name="obj"></param>
                /// <returns></returns>
                public string ConvertObjectToString(object obj)
                {
                        var inBytes = Encoding.UTF8.GetBytes(obj.ToString());

                        //after the password is converted to a byte array, it must be less than the length of the database field MAXPASSBYTES
                        Validate.IsLesser(inBytes.Length, "obj.ToUTF8String().Length", 120 /* 120 chosen for backwards compatibility */);

                        var rijndael = new RijndaelManaged();
                        rijndael.BlockSize = 256;

                        using (var outstream = new MemoryStream())
                        {
                                using (var encryptor = rijndael.CreateEncryptor(Defs.Key, Defs.IV))
                                {
                                        using (var cs = new CryptoStream(outstream, encryptor, CryptoStreamMode.Write))
                                        {
                                                cs.Write(inBytes, 0, inBytes.Length);
                                                cs.Flush();
                                        }
                                }
                                return Convert.ToBase64String(outstream.ToArray());
                        }
                }

                #endregion

                /// <summary>
                /// Encrypts given password.
                /// </summary>
                /// <param name="password">Password to encrypt.</param>
                public string Encrypt(string password)
                {
                        return ConvertObjectToString(password);
                }

                /// <summary>
                /// Decrypts given password that was encrypted by this class
                /// </summary>
                /// <param name="password">Password to decrypt.</param>
                public string Decrypt(string password)
                {
                        return (ConvertStringToObject(password) as string)?.Replace("\0", "");
                }
        }
}

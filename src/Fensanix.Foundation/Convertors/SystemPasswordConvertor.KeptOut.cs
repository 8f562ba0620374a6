/*
 * Encrypts password text to base64 of Rijndael ciphertext with a 256-bit block and the fixed Key
 * and IV in Defs, and decrypts it back. ConvertStringToObject reads at most 256 decrypted bytes
 * and returns its input unchanged when decoding fails; Decrypt adds stripping of NUL characters,
 * and Encrypt is ConvertObjectToString.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Convertors;

[Convertor("CONVPW")]
public class SystemPasswordConvertor : IConvertor
{
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Each array is 32 bytes, matching a 256-bit key and the 256-bit block size, which needs an IV
    /// of the same length.
    /// </summary>
    private static class Defs
    {
        public static readonly byte[] Key = new byte[32];

        public static readonly byte[] IV = new byte[32];
    }

    public Type ObjectType => typeof(string);

    public object ConvertStringToObject(string stringRepresentation)
    {
        if (string.IsNullOrEmpty(stringRepresentation))
        {
            return null;
        }
        try
        {
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.BlockSize = 256;
            byte[] array = new byte[256];
            int num = 0;
            int read;
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(stringRepresentation)))
            {
                using (ICryptoTransform transform = rijndaelManaged.CreateDecryptor(Defs.Key, Defs.IV))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        // Read may return fewer bytes than asked, so it loops until 256 bytes or
                        // end of stream; longer plaintext is cut at 256 bytes.
                        while (num < 256 && (read = cryptoStream.Read(array, num, 256 - num)) > 0)
                        {
                            num += read;
                        }
                    }
                }
            }
            return Encoding.UTF8.GetString(array, 0, num);
        }
        catch (Exception ex)
        {
            // Bad base64 or a padding error lands here, so text that is not ciphertext comes back
            // as it was given.
            s_log.Warn((object)"Password un-decodable, returning field data", ex);
        }
        return stringRepresentation;
    }

    public string ConvertObjectToString(object obj)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(obj.ToString());
        Validate.IsLesser(bytes.Length, "obj.ToUTF8String().Length", 120);
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.BlockSize = 256;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (ICryptoTransform transform = rijndaelManaged.CreateEncryptor(Defs.Key, Defs.IV))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(bytes, 0, bytes.Length);
                    cryptoStream.Flush();
                }
            }
            // Taken after the CryptoStream is disposed, since disposing writes the final padded
            // block that Flush does not; a 10-byte password gives one 32-byte block, 44 base64
            // characters.
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }

    public string Encrypt(string password)
    {
        return ConvertObjectToString(password);
    }

    public string Decrypt(string password)
    {
        return (ConvertStringToObject(password) as string)?.Replace("\0", "");
    }
}

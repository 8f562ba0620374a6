/*
 * Helpers for producing update packages: they zip a folder and compute MD5 digests rendered as
 * uppercase hexadecimal text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Foundation.Updater.Forms;

namespace Fensanix.Foundation.Updater
{
    public static class TordeniaUpdaterHelper
    {
        public static void CreateUpdatePackage(string sourceDirectoryName, string destinationArchiveFileName)
        {
            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName);
        }
        /// <summary>
        /// FileMode.Open throws if the file does not exist. The whole stream is hashed from its
        /// start.
        /// </summary>
        public static string HashFile(string filePath)
        {
            using (FileStream file = new FileStream(filePath, FileMode.Open))
            {
                string hash = MakeHashString(MD5.Create().ComputeHash(file));
                file.Close();
                return hash;
            }
        }
        public static string HashBuffer(byte[] buffer)
        {
            return MakeHashString(MD5.Create().ComputeHash(buffer));
        }
        /// <summary>
        /// Each byte becomes two digits, so 0x0A gives "0A" and a 16-byte MD5 gives 32 characters.
        /// An empty array yields an empty string.
        /// </summary>
        public static string MakeHashString(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2").ToUpper());
            }
            return sb.ToString();
        }
    }
}

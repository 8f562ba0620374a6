/*
 * Encrypts a string with Triple DES in CBC mode with zero padding, using the key and IV written
 * into the method, and returns the ciphertext as uppercase hex without separators.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Fensanix.Foundation.Feedback
{
    internal static class Encryption
    {
        internal static string Encrypt(string encode)
        {
            byte[] key = Encoding.ASCII.GetBytes(@"KEY_PLACEHOLDER_24_BYTES");
            byte[] initVector = Encoding.ASCII.GetBytes(@"IVPLACE8");

            byte[] buffer = Encoding.ASCII.GetBytes(encode);
            TripleDES des = TripleDES.Create();
            des.IV = initVector;
            des.Key = key;
            des.Mode = CipherMode.CBC;
            // Zero padding rounds the input up to whole 8-byte blocks, so 10 input bytes give 16
            // bytes of ciphertext, which is 32 hex characters.
            des.Padding = PaddingMode.Zeros;
            
            return ByteArrayToString(des.CreateEncryptor().TransformFinalBlock(buffer, 0, buffer.Length));
        }

        private static string ByteArrayToString(byte[] ba)
        {
            return BitConverter.ToString(ba).Replace("-", "");
        }
    }
}

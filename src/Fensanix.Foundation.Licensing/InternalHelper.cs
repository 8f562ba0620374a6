/*
 * Signs and checks MessageContainer objects with HMAC-MD5 keyed by a fixed ASCII secret. MakeValid
 * stores a Base64 tag of the container's fields in ConfirmationKey, and IsValid recomputes that
 * tag and compares it. Both methods build the hashed text the same way, so a change to the field
 * order or format in one must also be made in the other.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Fensanix.Foundation.Licensing.Data;

namespace Fensanix.Foundation.Licensing
{
    internal static class InternalHelper
    {
        private struct Defs
        {
            public struct TordeniaLicenseData
            {
                public const string Prefix = "TordeniaLicenseData";
                public static byte[] SKey = Encoding.ASCII.GetBytes("{LICENSE-DATA-KEY-PLACEHOLDER}");
            }

            public struct MessageContainer
            {
                public const string Prefix = "MessageContainer";
                public static byte[] SKey = Encoding.ASCII.GetBytes("{MESSAGE-CONTAINER-KEY-PLACEHOLDER}");
            }

            
        }

        internal static bool IsValid(MessageContainer data)
        {
            HMACMD5 hMac = new HMACMD5(Defs.MessageContainer.SKey);

            // After the prefix, SessionId, SeqNr, Message and Salt are each put in brackets, with
            // SeqNr and Salt written as at least eight uppercase hex digits, so a SeqNr of 255
            // gives [000000FF].
            string sToHash = string.Format("[{0}][{1}][{2:X8}][{3}][{4:X8}]",
                Defs.MessageContainer.Prefix, data.SessionId, data.SeqNr, data.Message, data.Salt);

            byte[] btHashPattern = Encoding.UTF8.GetBytes(sToHash);

            hMac.Initialize();

            // Any change to SessionId, SeqNr, Message or Salt after MakeValid changes the tag, so
            // the comparison then fails.
            return data.ConfirmationKey == Convert.ToBase64String(hMac.ComputeHash(btHashPattern));
        }

        internal static void MakeValid(MessageContainer data)
        {
            HMACMD5 hMac = new HMACMD5(Defs.MessageContainer.SKey);

            string sToHash = string.Format("[{0}][{1}][{2:X8}][{3}][{4:X8}]",
                Defs.MessageContainer.Prefix, data.SessionId, data.SeqNr, data.Message, data.Salt);

            byte[] btHashPattern = Encoding.UTF8.GetBytes(sToHash);

            hMac.Initialize();

            data.ConfirmationKey = Convert.ToBase64String(hMac.ComputeHash(btHashPattern));
        }

        
    }
}

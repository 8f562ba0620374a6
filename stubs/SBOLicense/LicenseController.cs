// Stand-in for SBOLicense.LicenseController of the outside licence library SBOLicense (no registry
// serves it). The real library decrypts licence data with its maker's key, which is not available
// here, so this stand-in ALWAYS REFUSES: no licence data is ever accepted.
using System;
using System.Collections.Generic;

namespace SBOLicense
{
    public static class LicenseController
    {
        /// <summary>
        /// Checks that the data is licence data; throws for every input, as none can be decrypted.
        /// </summary>
        public static License Decrypt(string encryptedLicense)
        {
            List<string> errors;
            DecryptLicenseData(encryptedLicense, out errors, "License is empty", "License has malformed XML",
                "License has an incorrect XML schema", "License data cannot be decrypted");
            throw new InvalidOperationException(string.Join("; ", errors));
        }

        /// <summary>
        /// Returns null and reports why in errorMessageIdentifiers, using the caller's messages:
        /// the empty-licence message for empty data, the corrupt-data message for anything else.
        /// </summary>
        public static License DecryptLicenseData(string encryptedLicense, out List<string> errorMessageIdentifiers,
            string licenseEmptyMessage, string malformedXmlMessage, string incorrectSchemaMessage, string corruptDataMessage)
        {
            errorMessageIdentifiers = new List<string>();
            if (string.IsNullOrWhiteSpace(encryptedLicense))
            {
                errorMessageIdentifiers.Add(licenseEmptyMessage);
            }
            else
            {
                errorMessageIdentifiers.Add(corruptDataMessage);
            }
            return null;
        }
    }
}

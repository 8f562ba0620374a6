// Stand-in for TxLicensingCryptUtil of the outside licence-tooling library TxExtensionModulesBoImpl
// (namespace TxExtensionModulesBoImpl.TxLicensingModule; no registry serves it). The real class
// signs licence files with the maker's private key. This stand-in ALWAYS REFUSES: it signs nothing,
// so no licence can be made with it.
using System;

namespace TxExtensionModulesBoImpl.TxLicensingModule
{
    public static class TxLicensingCryptUtil
    {
        public static string SignData(string data, string privateKey)
        {
            throw new NotSupportedException("Licence signing is not available: no licence can be generated.");
        }
    }
}

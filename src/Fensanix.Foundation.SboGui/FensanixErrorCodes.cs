/*
 * Integer error codes for form creation, language and API connection failures, numbered one after
 * another from 52000000.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public static class FensanixErrorCodes
    {
        public const int FormCreationFailed = 52000000;
        public const int UnknownLanguage = 52000001;
        public const int ErrorConnectingToUIAPI = 52000002;
        public const int ErrorConnectingToDIAPI = 52000003;
    }
}

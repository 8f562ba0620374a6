/*
 * Names four application-level events by the fixed numbers 64 to 67.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum AppEventTypes
    {
        ShutDown = 64,
        CompanyChanged = 65,
        LanguageChanged = 66,
        ServerTerminition = 67
    }
}

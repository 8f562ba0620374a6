/*
 * Status bar message kinds copied from BoStatusBarMessageType, plus None as the fixed value -1.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum SboStatusBarMessageType
    {
        None = -1,
        Warning = BoStatusBarMessageType.smt_Warning,
        Error = BoStatusBarMessageType.smt_Error,
        Success = BoStatusBarMessageType.smt_Success
    }
}

using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// AdHoc picklist operation type
    /// </summary>
    [Flags]
    public enum TordeniaPickOperationType : int
    {
        /// <summary>
        /// Operations are bits and may be combined, for example Pick with Pack gives 3.
        /// </summary>
        Pick = 1,
        Pack = 2,
        SkipFirstLocationAdHocPicking = 4,
        Print = 8,
    }
}

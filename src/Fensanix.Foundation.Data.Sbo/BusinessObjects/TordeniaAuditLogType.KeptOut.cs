using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Enum for possible audit log type.
    /// </summary>
    public enum TordeniaAuditLogType
    {
        /// <summary>
        /// Values are powers of two, which leaves room to combine them as bits, though the enum is
        /// not marked with the Flags attribute.
        /// </summary>
        Information = 1,
        Warning = 2,
        Error = 4
    }
}

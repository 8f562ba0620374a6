namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Type of audit log
    /// </summary>
    public enum TordeniaAuditLogType
    {
        /// <summary>
        /// Information
        /// </summary>
        Information = 1,
        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Error
        /// </summary>
        Error = 4
    }
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Represents the status of a tordenia document
    /// </summary>
    public enum TordeniaDocumentStatus
    {
        /// <summary>
        /// No member has 0, so an uninitialized status matches neither Open nor Closed.
        /// </summary>
        Open = 1,
        Closed = 2
    }
}

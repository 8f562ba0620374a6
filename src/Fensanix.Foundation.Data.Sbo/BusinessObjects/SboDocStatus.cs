namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Value of the DocStatus Column from the OINV, OPDN, OPLN tables.
    /// </summary>
    public enum SboDocStatus
    {
        /// <summary>
        /// Close.
        /// </summary>
        Close = 1,

        /// <summary>
        /// Open.
        /// </summary>
        Open = 0
    }
}

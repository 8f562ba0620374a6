namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Enumeration of possible <see cref="SboProductionOrderStatus"/> value.
    /// </summary>
    /// <seealso cref="SboProductionOrderStatus"/>
    public enum SboProductionOrderStatus
    {
        /// <summary>
        /// Planned Status.
        /// </summary>
        Planned = 0,

        /// <summary>
        /// Released Status.
        /// </summary>
        Released = 1,

        /// <summary>
        /// Closed Status.
        /// </summary>
        Closed = 2,

        /// <summary>
        /// Cancelled Status.
        /// </summary>
        Cancelled = 3
    }
}

using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// BestBeforeDate of a Prod picking option
    /// </summary>
    [Flags]
    public enum TordeniaPickProdBestBeforeDateOption : int
    {
        /// <summary>
        /// Chooses how the best-before date for production picking is derived. The options are
        /// single bits.
        /// </summary>
        DueDateAndShelfLife = 1,
        PickDate = 2,
        BestBeforeDateFinishedProductAndShelfLife = 4,
    }
}

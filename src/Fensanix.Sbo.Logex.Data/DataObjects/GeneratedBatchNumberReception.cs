using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Class GeneratedBatchNumberReception.
    /// </summary>
    public class GeneratedBatchNumberReception
    {
        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        public string BatchNumber { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is user allowed to change.
        /// </summary>
        /// <value><c>true</c> if this instance is user allowed to change; otherwise, <c>false</c>.</value>
        public bool IsUserAllowedToChange { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [can be overwritten by gs1 batch number].
        /// </summary>
        /// <value><c>true</c> if [can be overwritten by gs1 batch number]; otherwise, <c>false</c>.</value>
        public bool CanBeOverwrittenByGS1BatchNumber { get; set; }
    }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// TORDENIA User Feedback Record class.
    /// </summary>
    [SboTableDefinition("TORDENIA_UFRC")]
    [SboBusinessObject(typeof(TordeniaUserFeedbackRecordProvider), false, TordeniaBoStyleVersion = 2)]
    public class TordeniaUserFeedbackRecord : TordeniaDataInternalKey
    {
        /// <summary>
        /// Gets or sets key of link.
        /// </summary>
        [SboColumnDefinition("LinkId")]
        public int LinkId { get; set; }

        /// <summary>
        /// Gets or sets user sign.
        /// </summary>
        [SboColumnDefinition("LinkUserSign")]
        public int LinkUserSign { get; set; }
    }
}

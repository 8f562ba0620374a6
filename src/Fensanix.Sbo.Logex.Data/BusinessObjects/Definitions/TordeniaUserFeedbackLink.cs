using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// TORDENIA User Feedback Link class.
    /// </summary>
    [SboTableDefinition("TORDENIA_UFLN")]
    [SboBusinessObject(typeof(TordeniaUserFeedbackLinkProvider), false, TordeniaBoStyleVersion = 2)]
    public class TordeniaUserFeedbackLink : TordeniaDataInternalKey
    {
        /// <summary>
        /// Gets or sets url of link.
        /// </summary>
        [SboColumnDefinition("Url")]
        public string LinkUrl { get; set; }
    }
}

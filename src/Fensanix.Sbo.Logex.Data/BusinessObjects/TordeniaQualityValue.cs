using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class representing not standard user table TordeniaQualityValue.
    /// </summary>
    [SboObjectType("TORDENIA_QUVA")]
    [SboTableDefinition("TORDENIA_QUVA")]
    [SboBusinessObject(typeof(TordeniaQualityValueProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaQualityValue : TordeniaDataInternalKey
    {
        /// <summary>
        /// BaseType column field
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeNull = false)]
        public string BaseType { get; set; }

        /// <summary>
        /// BaseEntry column field value
        /// </summary>
        [SboColumnDefinition("BaseEntry", CanBeNull = false)]
        public int BaseEntry { get; set; }

        /// <summary>
        /// MomentOfCapture column field
        /// </summary>
        [SboColumnDefinition("MomentOfCapture", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaMomentOfCaptureConvertor))]
        public TordeniaMomentOfCapture MomentOfCapture { get; set; }

        /// <summary>
        /// QualityTypeCode column field
        /// </summary>
        [SboColumnDefinition("QualityTypeCode", CanBeNull = false)]
        public string QualityTypeCode { get; set; }

        /// <summary>
        /// QualityValue column field
        /// </summary>
        [SboColumnDefinition("QualityValue", CanBeNull = false)]
        public string QualityValue { get; set; }

        /// <summary>
        /// ValueConvertor column field
        /// </summary>
        [SboColumnDefinition("ValueConvertor", CanBeNull = false)]
        public string ValueConvertor { get; set; }
    }
}

using Fensanix.Sbo.Logex.Shared.Enums;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Class representing information about a quality value.
    /// </summary>
    [JsonObject]
    public class QualityValueInfo
    {
        /// <summary>
        /// Gets or sets the quality type code.
        /// </summary>
        public string QualityTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the quality value.
        /// </summary>
        public string QualityValue { get; set; }

        /// <summary>
        /// Gets or sets the value convertor.
        /// </summary>
        public string ValueConvertor { get; set; }

        /// <summary>
        /// Gets or sets the internal key.
        /// </summary>
        public int? InternalKey { get; set; }

        /// <summary>
        /// Gets or sets the moment of capture. It aplies only for sales.
        /// </summary>
        public MomentOfCapture MomentOfCapture { get; set; }

        /// <summary>
        /// Gets or sets the base type. It is used when quality status is changed to differentiate between stock transfer and goods receipt PO.
        /// </summary>
        public string BaseType { get; set; }
    }

    /// <summary>
    /// Represents a collection of quality value information grouped by moment of capture.
    /// </summary>
    public class QualityValueInfosByMomentOfCapture
    {
        /// <summary>
        /// Gets or sets the moment of capture.
        /// </summary>
        [Required]
        public MomentOfCapture MomentOfCapture { get; set; }

        /// <summary>
        /// Gets or sets the collection of quality value information.
        /// </summary>
        [Required]
        public Collection<QualityValueInfo> QualityValueInfos { get; set; }
    }
}

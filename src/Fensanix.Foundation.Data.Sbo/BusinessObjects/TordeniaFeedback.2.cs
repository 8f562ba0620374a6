/*
 * Maps a feedback record to the TORDENIA_FEBA user table through the Sbo attributes, with
 * TordeniaFeedbackProvider handling its storage; the record's whole content travels as a single
 * XML text value.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Feedback record stored in TORDENIA_FEBA as XML text.
    /// </summary>
    [SboObjectType("TORDENIA_FEBA")]
    [SboTableDefinition("TORDENIA_FEBA")]
    [SboBusinessObject(typeof(TordeniaFeedbackProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaFeedback : TordeniaDataInternalKey
    {
        #region Constructors

        #endregion

        #region Class Members

        /// <summary>
        /// The column definition is given a FieldSize of -1 rather than a fixed length, so the XML
        /// text is not declared with a set size here.
        /// </summary>
        [SboColumnDefinition("XmlData", FieldSize = -1)]
        public string XmlData { get; set; }

        #endregion
    }
}

/*
 * Links one serial number, by its internal key, to a base document given as type, entry and
 * optional line, with a link status, in table TORDENIA_SELD. It is registered with its provider
 * and allows history logging.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA_SELD 
    /// Object - LInking SN to Document type. 
    /// Main use is in outbound to track the state of last work order SN is used in.
    /// </summary>
    [SboObjectType("TORDENIA_SELD")]
    [SboTableDefinition("TORDENIA_SELD")]
    [SboBusinessObject(typeof(Providers.TordeniaSerialNumberLinkToDocumentProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaSerialNumberLinkToDocument : TordeniaDataInternalKey
    {
        #region Members
        /// <summary>
        /// SerialKey and BaseEntry are non-nullable ints, so an unset value reads as 0, not null.
        /// </summary>
        private int m_serialkey;
        private string m_baseType;
        private int m_baseEntry;
        private int? m_baseLine;
        private TordeniaSerialNumberLinkStatus m_linkStatus;
        #endregion

        #region Constructor
        public TordeniaSerialNumberLinkToDocument()
        { }
        #endregion

        #region Public methods

        [SboColumnDefinition("SerialKey", CanBeNull = false)]
        public int SerialKey
        {
            get { return m_serialkey; }
            set { m_serialkey = value; }
        }

        [SboColumnDefinition(XmlNames.BaseType, CanBeNull = false)]
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        [SboColumnDefinition(XmlNames.BaseEntry, CanBeNull = false)]
        public int BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        /// <summary>
        /// Only the line part of the reference may be null, so a link can point to a whole document
        /// without naming a line.
        /// </summary>
        [SboColumnDefinition(XmlNames.BaseLine, CanBeNull = true)]
        public int? BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }

        /// <summary>
        /// The setter is protected internal, so code outside this assembly that does not derive
        /// from this class can read the status but not change it. A new instance holds the enum's
        /// zero value, and the column is converted through TordeniaSerialNumberLinkStatusConvertor.
        /// </summary>
        [SboColumnDefinition("LinkStatus", SboBOColumnConverterType = typeof(TordeniaSerialNumberLinkStatusConvertor))]
        public TordeniaSerialNumberLinkStatus LinkStatus
        {
            get { return m_linkStatus; }
            protected internal set { m_linkStatus = value; }
        }
        #endregion


    }
}

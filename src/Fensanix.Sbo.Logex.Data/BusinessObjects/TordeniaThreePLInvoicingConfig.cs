/*
 * Maps one row of the TORDENIA_3PIC table, handled by TordeniaThreePLInvoicingProvider, to an item
 * code and an active flag on top of TordeniaUserTableMasterData.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class representing not standard user table TordeniaThreePLInvoicingConfig.
    /// </summary>
    [SboObjectType("TORDENIA_3PIC")]
    [SboTableDefinition("TORDENIA_3PIC")]
    [SboBusinessObject(typeof(TordeniaThreePLInvoicingProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaThreePLInvoicingConfig : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaThreePLInvoicingConfig()
        { }

        /// <summary>
        /// ItemCode column field value
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeNull=true)]
        public string ItemCode
        {
            // The column allows null, and the getter returns the backing field unchanged.
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// IsActive column field value
        /// </summary>
        [SboColumnDefinition("IsActive", CanBeNull = false, SboBOColumnConverterType=typeof(SboBooleanConvertor))]
        public bool IsActive
        {
            // Stored through SboBooleanConvertor; a new instance reads false until set, since the
            // constructor leaves the field at its default.
            get { return m_isActive; }
            set { m_isActive = value; }
        }

        private string m_itemCode;
        private bool m_isActive;
    }
}

/*
 * Maps one row of the TORDENIA_LL_UPSN table to an object holding a tracking number and the sales
 * delivery document entry it belongs to. The class attributes bind it to its provider, its object
 * type and its table name. The base class TordeniaDataInternalKey supplies the key and audit
 * columns listed in TordeniaUPSTrackingTable.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.MiviRex.Providers;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects
{
    /// <summary>
    /// The provider type given here handles reads and writes of this table; the object type below
    /// must match the constant in TordeniaObjectTypes.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaUPSTrackingProvider), true, TordeniaBoStyleVersion = 2)]
    [SboObjectType(MiviRex.BusinessObjects.Definitions.TordeniaObjectTypes.TordeniaUPSTracking)]
    [SboTableDefinition(MiviRex.BusinessObjects.Definitions.Tables.TordeniaUPSTrackingTable.NAME)]
    public class TordeniaUPSTracking : TordeniaDataInternalKey
    {
        #region Fields
        /// <summary>
        /// Backing fields for the two properties, whose accessors only read and write them with no
        /// checks.
        /// </summary>
        private string m_upsTrackingNumber;
        private int m_salesDeliveryDocEntry;
        #endregion

        #region Constructors
        #endregion

        #region Properties
        /// <summary>
        /// The column name comes from TordeniaUPSTrackingTable, and CanBeNull = false declares the
        /// column not nullable.
        /// </summary>
        [SboColumnDefinition(MiviRex.BusinessObjects.Definitions.Tables.TordeniaUPSTrackingTable.Columns.UPSTrackingNumber.NAME, CanBeNull = false)]
        public string UPSTrackingNumber
        {
            get { return m_upsTrackingNumber; }
            set { m_upsTrackingNumber = value; }
        }

        /// <summary>
        /// A new object holds 0 here until the property is set, since the int field starts at its
        /// default.
        /// </summary>
        [SboColumnDefinition(MiviRex.BusinessObjects.Definitions.Tables.TordeniaUPSTrackingTable.Columns.SalesDeliveryDocEntry.NAME, CanBeNull = false)]
        public int SalesDeliveryDocEntry
        {
            get { return m_salesDeliveryDocEntry; }
            set { m_salesDeliveryDocEntry = value; }
        }
        #endregion

        #region Methods
        #endregion

    }
}

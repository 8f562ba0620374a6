/*
 * Maps one serial number record in table TORDENIA_SENU, registered with
 * TordeniaSerialNumberProvider and with history logging allowed. It ties a serial number to an
 * item, an optional item transactional key, a warehouse, a logistic unit and a status, plus an
 * optional reservation against a base document. Some properties use backing fields and others are
 * auto-properties, and both kinds simply store the value.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA_SENU 
    /// Object - Object - Serial Number common
    ///    SAP Serial Number ( OSRN )
    ///    SAP Serial Numbers Allocation ( OSRQ ) 
    ///    SAP Serial Numbers Transaction ( OSRI )
    /// </summary>
    [SboObjectType("TORDENIA_SENU")]
    [SboTableDefinition("TORDENIA_SENU")]
    [SboBusinessObject(typeof(Providers.TordeniaSerialNumberProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaSerialNumber : TordeniaDataInternalKey
    {
        #region Members
        private string m_serialNumber;
        private bool m_inStock;
        /// <summary>
        /// Nullable, so a serial number can exist without an item transactional key, and the column
        /// allows null too.
        /// </summary>
        private int? m_itri;
        private string m_itemCode;
        private string m_tordeniaWarehouseCode;
        #endregion

        #region Constructor
        public TordeniaSerialNumber()
        {
        }

        #endregion

        #region Public methods

        [SboColumnDefinition("ItriKey", CanBeNull = true)]
        public int? ItriKey
        {
            get { return m_itri; }
            set { m_itri = value; }
        }

        [SboColumnDefinition("SerialNumber", CanBeNull = false)]
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        /// <summary>
        /// SboBooleanConvertor translates between the bool and the stored column value. A new
        /// instance starts as false, meaning not in stock.
        /// </summary>
        [SboColumnDefinition("InStock", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool InStock
        {
            get { return m_inStock; }
            set { m_inStock = value; }
        }

        [SboColumnDefinition("ItemCode", CanBeNull = false)]
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        [SboColumnDefinition(XmlNames.TordeniaWhsCode, CanBeNull = true)]
        public string TordeniaWarehouseCode
        {
            get { return m_tordeniaWarehouseCode; }
            set { m_tordeniaWarehouseCode = value; }
        }

        [SboColumnDefinition("LUID", CanBeNull = true)]
        public int? LUID { get; set; }

        [SboColumnDefinition("Information1", CanBeNull = true)]
        public string Information1 { get; set; }

        [SboColumnDefinition("Information2", CanBeNull = true)]
        public string Information2 { get; set; }

        [SboColumnDefinition("PoolCode", CanBeNull = true)]
        public string PoolCode { get; set; }

        /// <summary>
        /// TordeniaSerialNumberStatusConvertor converts the enum to and from the column. As a
        /// non-nullable enum, a new instance holds its zero value until set.
        /// </summary>
        [SboColumnDefinition("Status", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaSerialNumberStatusConvertor))]
        public TordeniaSerialNumberStatus Status { get; set; }

        /// <summary>
        /// ReservationBaseType and ReservationBaseEntry are both nullable, so an unreserved serial
        /// number keeps both null.
        /// </summary>
        [SboColumnDefinition(XmlNames.ReservationBaseType, CanBeNull = true)]
        public string ReservationBaseType { get; set; }

        [SboColumnDefinition(XmlNames.ReservationBaseEntry, CanBeNull = true)]
        public int? ReservationBaseEntry { get; set; }

        /// <summary>
        /// Nullable like LUID, so the column may stay empty.
        /// </summary>
        [SboColumnDefinition("PackedOnLuid", CanBeNull = true)]
        public int? PackedOnLuid { get; set; }

        #endregion

    }
}

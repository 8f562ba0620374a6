/*
 * Declares the header of a pick list proposal as a business object whose properties map onto
 * TORDENIA_PLPH columns through SboColumnDefinition attributes. The header holds customer,
 * ship-to, stock status, route line, shipping and move-target data. Each property simply wraps its
 * backing field, with two exceptions: PickListType checks the length of a new value, and
 * ShippingID passes the new value to Set on its existing field. CloneDetailsFrom copies header
 * values from another proposal through these same setters, so the length check also applies during
 * a copy.
 */
using System;
using PDataConvertors = Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects
{
    /// <summary>
    /// Header of the pick list proposal, stored in TORDENIA_PLPH with lines of type
    /// TordeniaPickListProposalLinePL and loaded through TordeniaPickListProposalProviderPL.
    /// </summary>
    [SboBusinessObject( typeof( TordeniaPickListProposalProviderPL ), true )]
    [SboObjectType( "TORDENIA_PLPH" )]
    [SboTableDefinition( "TORDENIA_PLPH", TableDefType = typeof( TordeniaPickListProposalTable ) )]
    public class TordeniaPickListProposalPL : TordeniaDocument<TordeniaPickListProposalLinePL>
    {
        #region Privates

        /// <summary>
        /// Backing fields for the mapped properties; the constructor sets none of them, so each
        /// starts at its type's default until a setter or the loader fills it.
        /// </summary>
        private string m_cardCode;
        private string m_cardName;
        private string m_shipToCode;
        private string m_shipToaddress;
        private string m_destinationStorageLocation;
        private TordeniaPickListProposalStockStatus m_fullStockStatus;
        private TordeniaPickListProposalStockStatus m_notExpiredStockStatus;
        private DateTime m_dueDate;
        private string m_pickPackRemarks;
        private string m_remarks;
        /// <summary>
        /// Nullable, so a proposal not tied to a route line keeps null here rather than zero.
        /// </summary>
        private int? m_routeLineDocEntry;
        private int? m_routeLineLineNum;
        private bool m_isCustomerCollect;
        private string m_pickListType;
        /// <summary>
        /// This field is only ever updated through its Set method in this class, never reassigned.
        /// </summary>
        private BusinessObjectProperty<int?> m_shippingID;
        private string m_moveToWarehouse;
        private string m_moveToLocationCode;
        private TordeniaPickObjectType m_pickObjType;

        #endregion

        /// <summary>
        /// Empty body: the strings start null, DueDate starts at DateTime.MinValue,
        /// IsCustomerCollect starts false, the route line values start null and ShippingID starts
        /// at its default.
        /// </summary>
        public TordeniaPickListProposalPL()
        {

        }

        /// <summary>
        /// Plain mapping to the CardCode column with no length or null check, unlike PickListType.
        /// </summary>
        [SboColumnDefinition( "CardCode" )]
        public string CardCode
        {
            get
            {
                return m_cardCode;
            }
            set
            {
                m_cardCode = value;
            }
        }

        [SboColumnDefinition( "CardName" )]
        public string CardName
        {
            get
            {
                return m_cardName;
            }
            set
            {
                m_cardName = value;
            }
        }

        [SboColumnDefinition( "DestStorLocCode" )]
        public string DestinationStorageLocation
        {
            get
            {
                return m_destinationStorageLocation;
            }
            set
            {
                m_destinationStorageLocation = value;
            }
        }

        [SboColumnDefinition( "ShipToCode" )]
        public string ShipToCode
        {
            get
            {
                return m_shipToCode;
            }
            set
            {
                m_shipToCode = value;
            }
        }

        [SboColumnDefinition( "ShipToAddress" )]
        public string ShipToAddress
        {
            get
            {
                return m_shipToaddress;
            }
            set
            {
                m_shipToaddress = value;
            }
        }
        /// <summary>
        /// The convertor translates the stored column value to and from
        /// TordeniaPickListProposalStockStatus, and the same convertor serves NotExpiredStockStatus
        /// below.
        /// </summary>
        [SboColumnDefinition( "FullStockStatus", SboBOColumnConverterType = typeof( TordeniaPickListProposalStockStatusConvertor ), CanBeNull = false ) ]
        public TordeniaPickListProposalStockStatus FullStockStatus
        {
            get
            {
                return m_fullStockStatus;
            }
            // Restricted setter: outside code can read the status, but only this assembly or
            // derived types can change it, as CloneDetailsFrom does here.
            protected internal set
            {
                m_fullStockStatus = value;
            }
        }
        [SboColumnDefinition( "NotExpiredStockStatus", SboBOColumnConverterType = typeof( TordeniaPickListProposalStockStatusConvertor ), CanBeNull = false ) ]
        public TordeniaPickListProposalStockStatus NotExpiredStockStatus
        {
            get
            {
                return m_notExpiredStockStatus;
            }
            protected internal set
            {
                m_notExpiredStockStatus = value;
            }
        }

        /// <summary>
        /// CanBeNull is false, so a DateTime that was never set is saved as its default value.
        /// </summary>
        [SboColumnDefinition( "DueDate", CanBeNull = false )]
        public DateTime DueDate
        {
            get
            {
                return m_dueDate;
            }
            set
            {
                m_dueDate = value;
            }
        }

        [SboColumnDefinition( "PickPackRemarks", CanBeNull = true )]
        public string PickPackRemarks
        {
            get
            {
                return m_pickPackRemarks;
            }
            set
            {
                m_pickPackRemarks = value;
            }
        }

        [SboColumnDefinition( "Remarks", CanBeNull = true )]
        public string Remarks
        {
            get
            {
                return m_remarks;
            }
            set
            {
                m_remarks = value;
            }
        }

        /// <summary>
        /// RouteLineDocEntry and RouteLineLineNum are stored as separate columns, so a caller that
        /// sets one must set the other itself if both are meant to name the same route line.
        /// </summary>
        [SboColumnDefinition( "RouteLineDocEntry", CanBeNull = true )]
        public int? RouteLineDocEntry
        {
            get
            {
                return m_routeLineDocEntry;
            }
            set
            {
                m_routeLineDocEntry = value;
            }
        }

        [SboColumnDefinition( "RouteLineLineNum", CanBeNull = true )]
        public int? RouteLineLineNum
        {
            get
            {
                return m_routeLineLineNum;
            }
            set
            {
                m_routeLineLineNum = value;
            }
        }

        /// <summary>
        /// Defaults to "S" in the database; the setter rejects values longer than the 50 character
        /// field size.
        /// </summary>
        [SboColumnDefinition( "PickListType", FieldSize = 50, ColumnDescription = "PickList type", CanBeNull = false, DefaultValue = "S" )]
        [SboUserDefinedObjectField( true, true )]
        public string PickListType {
            get {
                return m_pickListType;
            } set {
                // The check runs before the assignment, so a value over 50 characters is rejected
                // and the previous value stays in place.
                Validate.IsWithinLength( value, "PickListType", 50 );
                m_pickListType = value;
            }
        }

        /// <summary>
        /// ShippingID is the only property typed as a BusinessObjectProperty rather than a plain
        /// value.
        /// </summary>
        [SboColumnDefinition( "ShippingID", ColumnDescription = "Combined Shipping ID" )]
        public BusinessObjectProperty<int?> ShippingID
        {
            get
            {
                return m_shippingID;
            }
            // Copies the value into the existing property rather than replacing it. The property
            // is a struct, so the field always holds a value for this call to act on.
            set
            {
                m_shippingID.Set( value );
            }
        }

        /// <summary>
        /// SboBooleanConvertor turns the bool into the column's stored form and back.
        /// </summary>
        [SboColumnDefinition("IsCustomerCollect", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IsCustomerCollect {
            get {
                return m_isCustomerCollect;
            }
            set {
                m_isCustomerCollect = value;
            }
        }

        /// <summary>
        /// MoveToWarehouse and MoveToLocationCode are plain mappings, and nothing here checks one
        /// against the other.
        /// </summary>
        [SboColumnDefinition("MoveToWarehouse")]
        public string MoveToWarehouse {
            get {
                return m_moveToWarehouse;
            }
            set {
                m_moveToWarehouse = value;
            }
        }

        [SboColumnDefinition("MoveToLocationCode")]
        public string MoveToLocationCode {
            get {
                return m_moveToLocationCode;
            }
            set {
                m_moveToLocationCode = value;
            }
        }

        /// <summary>
        /// Setter is restricted, so only this assembly or derived types choose the pick object
        /// type.
        /// </summary>
        [SboColumnDefinition( "PickObjType", SboBOColumnConverterType = typeof( TordeniaPickObjectTypeConvertor ), CanBeNull = false ) ]
        public TordeniaPickObjectType PickObjType
        {
            get
            {
                return m_pickObjType;
            }
            protected internal set
            {
                m_pickObjType = value;
            }
        }

        /// <summary>
        /// Copies the header fields only; lines are not cloned here. ShippingID goes through its
        /// setter, so the value is copied into this object's own property.
        /// </summary>
        public void CloneDetailsFrom( TordeniaPickListProposalPL other )
        {
            // Each of the eighteen mapped header properties is copied, one by one in alphabetical
            // order of property name; a null other throws NullReferenceException at this first
            // read.
            this.CardCode = other.CardCode;
            this.CardName = other.CardName;
            this.DestinationStorageLocation = other.DestinationStorageLocation;
            this.DueDate = other.DueDate;
            // FullStockStatus, NotExpiredStockStatus and PickObjType can be copied here because
            // their restricted setters are reachable from inside the class.
            this.FullStockStatus = other.FullStockStatus;
            this.IsCustomerCollect = other.IsCustomerCollect;
            this.MoveToLocationCode = other.MoveToLocationCode;
            this.MoveToWarehouse = other.MoveToWarehouse;
            this.NotExpiredStockStatus = other.NotExpiredStockStatus;
            // This copy goes through the length check, so an over-long PickListType on other stops
            // the copy here, with the nine fields above already overwritten.
            this.PickListType = other.PickListType;
            this.PickObjType = other.PickObjType;
            this.PickPackRemarks = other.PickPackRemarks;
            this.Remarks = other.Remarks;
            this.RouteLineDocEntry = other.RouteLineDocEntry;
            this.RouteLineLineNum = other.RouteLineLineNum;
            this.ShippingID = other.ShippingID;
            this.ShipToAddress = other.ShipToAddress;
            // ShipToCode is the last copy; nothing else on this object or its base class is
            // changed by this method.
            this.ShipToCode = other.ShipToCode;
        }
    }
}

/*
 * Holds the header of a pick list proposal as a data object. Each public property reads and writes
 * its own private field. The SboColumnDefinition attribute on each property ties it to a table
 * column, and names a converter type where an enum or a bool must be turned into a stored value.
 * The constructor sets nothing, so every field starts at its type's default until assigned.
 * CloneDetailsFrom copies header values from one proposal to another through the property setters,
 * so the length check on PickListType and the Set call on ShippingID also run during a copy.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Header of a pick list proposal, stored in the TORDENIA_PLPH table. The object type and table
    /// name are the same string. Its lines are TordeniaPickListProposalLine items held by the
    /// TordeniaDocument base.
    /// </summary>
    [SboObjectType("TORDENIA_PLPH"),
        SboTableDefinition("TORDENIA_PLPH", TableDefType = typeof(TordeniaPickListProposalTable)),
        SboBusinessObject(typeof(TordeniaPickListProposalProvider), true)]
    public class TordeniaPickListProposal : TordeniaDocument<TordeniaPickListProposalLine>
    {
        #region MEMBERS
        //we can put db fields here:
        private string m_cardCode;
        private string m_cardName;
        private string m_shipToCode;
        private string m_shipToaddress;
        private string m_destinationStorageLocation;
        /// <summary>
        /// FullStockStatus and NotExpiredStockStatus are stored through
        /// TordeniaPickListProposalStockStatusConvertor with CanBeNull = false. Their setters are
        /// protected internal, so code outside this assembly or its subclasses can only read them.
        /// </summary>
        private TordeniaPickListProposalStockStatus m_fullStockStatus;
        private TordeniaPickListProposalStockStatus m_notExpiredStockStatus;
        /// <summary>
        /// DueDate is a non-nullable DateTime and holds DateTime.MinValue on a new object until it
        /// is assigned.
        /// </summary>
        private DateTime m_dueDate;
        private string m_pickPackRemarks;
        private string m_remarks;
        /// <summary>
        /// RouteLineDocEntry and RouteLineLineNum map to nullable columns, so a proposal may carry
        /// neither value.
        /// </summary>
        private int? m_routeLineDocEntry;
        private int? m_routeLineLineNum;
        private bool m_isCustomerCollect;
        private string m_pickListType;
        /// <summary>
        /// Unlike the other members, the shipping ID is held in a wrapper object, and the
        /// constructor does not create one.
        /// </summary>
        private BusinessObjectProperty<int?> m_shippingID;
        private string m_moveToWarehouse;
        private string m_moveToLocationCode;
        private TordeniaPickObjectType m_pickObjType;
        #endregion

        #region CONSTRUCTOR

        public TordeniaPickListProposal() {}

        #endregion

        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        [SboColumnDefinition("CardName")]
        public string CardName
        {
            get { return m_cardName; }
            set { m_cardName = value; }
        }

        [SboColumnDefinition("DestStorLocCode")]
        public string DestinationStorageLocation
        {
            get { return m_destinationStorageLocation; }
            set { m_destinationStorageLocation = value; }
        }

        [SboColumnDefinition("ShipToCode")]
        public string ShipToCode
        {
            get { return m_shipToCode; }
            set { m_shipToCode = value; }
        }

        [SboColumnDefinition("ShipToAddress")]
        public string ShipToAddress
        {
            get { return m_shipToaddress; }
            set { m_shipToaddress = value; }
        }

        [SboColumnDefinition("FullStockStatus", SboBOColumnConverterType = typeof(TordeniaPickListProposalStockStatusConvertor), CanBeNull = false)]
        public TordeniaPickListProposalStockStatus FullStockStatus
        {
            get { return m_fullStockStatus; }
            protected internal set { m_fullStockStatus = value; }
        }

        [SboColumnDefinition("NotExpiredStockStatus", SboBOColumnConverterType = typeof(TordeniaPickListProposalStockStatusConvertor), CanBeNull = false)]
        public TordeniaPickListProposalStockStatus NotExpiredStockStatus
        {
            get { return m_notExpiredStockStatus; }
            protected internal set { m_notExpiredStockStatus = value; }
        }

        [SboColumnDefinition("DueDate", CanBeNull = false)]
        public DateTime DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        [SboColumnDefinition("PickPackRemarks", CanBeNull = true)]
        public string PickPackRemarks
        {
            get { return m_pickPackRemarks; }
            set { m_pickPackRemarks = value; }
        }

        [SboColumnDefinition("Remarks", CanBeNull = true)]
        public string Remarks
        {
            get { return m_remarks; }
            set { m_remarks = value; }
        }

        [SboColumnDefinition("RouteLineDocEntry", CanBeNull = true)]
        public int? RouteLineDocEntry
        {
            get { return m_routeLineDocEntry; }
            set { m_routeLineDocEntry = value; }
        }
        
        [SboColumnDefinition("RouteLineLineNum", CanBeNull = true)]
        public int? RouteLineLineNum
        {
            get { return m_routeLineLineNum; }
            set { m_routeLineLineNum = value; }
        }

        /// <summary>
        /// DefaultValue "S" belongs only to the column definition. On a new object the property
        /// reads null, since neither the field declaration nor the constructor assigns it.
        /// </summary>
        [SboColumnDefinition("PickListType", ColumnDescription="PickList type", 
                            FieldSize=50, 
                            CanBeNull=false,
                            DefaultValue = "S")]
        [SboUserDefinedObjectField(true, true)]
        public string PickListType
        {
            get { return m_pickListType; }
            set
            {
                // The length check runs before the field is written and uses the same limit of 50
                // as FieldSize. A 51-character value is therefore checked here at the property
                // before it can reach the field.
                Validate.IsWithinLength(value, "PickListType", 50);
                m_pickListType = value;
            }
        }

        [SboColumnDefinition("ShippingID", ColumnDescription = "Combined Shipping ID")]
        public BusinessObjectProperty<int?> ShippingID
        {
            get { return m_shippingID; }
            // The setter never reassigns m_shippingID. It passes the incoming wrapper to the
            // existing wrapper's Set method, so the getter returns the same instance before and
            // after a set.
            set { m_shippingID.Set(value); }
        }

        [SboColumnDefinition("IsCustomerCollect", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsCustomerCollect
        {
            get { return m_isCustomerCollect; }
            set { m_isCustomerCollect = value; }
        }

        [SboColumnDefinition("MoveToWarehouse")]
        public string MoveToWarehouse
        {
            get { return m_moveToWarehouse; }
            set { m_moveToWarehouse = value; }
        }

        [SboColumnDefinition("MoveToLocationCode")]
        public string MoveToLocationCode
        {
            get { return m_moveToLocationCode; }
            set { m_moveToLocationCode = value; }
        }

        [SboColumnDefinition("PickObjType", SboBOColumnConverterType = typeof(TordeniaPickObjectTypeConvertor), CanBeNull = false)]
        public TordeniaPickObjectType PickObjType
        {
            get { return m_pickObjType; }
            // PickObjType is converted through TordeniaPickObjectTypeConvertor. Like the stock
            // statuses, it can be set only from this assembly or a derived class, which includes
            // CloneDetailsFrom below.
            protected internal set { m_pickObjType = value; }
        }

        /// <summary>
        /// Copies all 18 header properties declared in this class from other. It does not touch the
        /// lines held by the TordeniaDocument base or any header values kept by the base. A null
        /// other throws NullReferenceException on the first read. Every value goes through its
        /// setter, so PickListType is length-checked again.
        /// </summary>
        public void CloneDetailsFrom(TordeniaPickListProposal other)
        {
            CardCode = other.CardCode;
            CardName = other.CardName;
            DestinationStorageLocation = other.DestinationStorageLocation;
            DueDate = other.DueDate;
            FullStockStatus = other.FullStockStatus;
            IsCustomerCollect = other.IsCustomerCollect;
            MoveToLocationCode = other.MoveToLocationCode;
            MoveToWarehouse = other.MoveToWarehouse;
            NotExpiredStockStatus = other.NotExpiredStockStatus;
            PickListType = other.PickListType;
            PickObjType = other.PickObjType;
            PickPackRemarks = other.PickPackRemarks;
            Remarks = other.Remarks;
            RouteLineDocEntry = other.RouteLineDocEntry;
            RouteLineLineNum = other.RouteLineLineNum;
            // Hands other's wrapper object itself, not an extracted int value, to this object's
            // ShippingID setter, which forwards it to Set on this proposal's own wrapper.
            ShippingID = other.ShippingID;
            ShipToAddress = other.ShipToAddress;
            ShipToCode = other.ShipToCode;
        }
    }
}

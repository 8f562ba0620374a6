/*
 * Carries everything about one item to be picked as a mutable data bag: item and batch identity,
 * quantities in several units, locations, keys, pick-list details and flags. Only
 * ListOfPickingItemInfos has logic, a getter that creates its collection on first read. Instances
 * can reference other instances, through that collection and through
 * AdHocAlternatePickingOriginalPickingItemInfo, so one object may head a small graph. Nullable
 * members and the other collection properties stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Serializable, so an instance and every object it references can go through binary
    /// serialization; a non-null ListOfSerialNumbers also needs SerialNumberInfo to be serializable
    /// for that to succeed.
    /// </summary>
    [Serializable]
    public class PickingItemInfo
    {
        #region Private Data Members

        private string m_itemCode;
		/// <summary>
		/// Null means no best-before date is recorded; the nullable int keys below follow the same
		/// rule, with null distinct from zero.
		/// </summary>
		private DateTime? m_bestBeforeDate;
		private string m_batchNumber;
		private double m_quantity;
        private string m_locationCode;
        private string m_qualityStatusCode;
        private int? m_logisticUnitIdentKey;
        private int m_pickListLineID;
        private string m_itemDescription;
        private double m_totalQuantityToPick;
        private string m_sscc;
        private bool m_isFullPallet;
        private string m_uom;
        private double m_quantityPerUom;
        private string m_itemBarcode;
        private string m_inventoryUom;
        private int? m_itemTransactionalInfoKey;
        private int m_pickListDocEntry;
        private string m_customerCode;
        private string m_shipToAddress;
        private int? m_routeKey;
        private string m_destinationStorLocCode;
        private int m_sequence;
		/// <summary>
		/// Not nullable, so an unset due date reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime m_pickListDueDate;

		/// <summary>
		/// Stays null until ListOfPickingItemInfos is first read.
		/// </summary>
		private Collection<PickingItemInfo> m_listOfPickingItemInfos;
        
        #endregion

        #region Public Properties

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        public bool IsFullPallet
        {
            get { return m_isFullPallet; }
            set { m_isFullPallet = value; }
        }

        public string ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }

        public string CustomItemDescription { get; set; }

        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }

        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

		public string BatchNumber2 { get; set; }

		public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

		/// <summary>
		/// Nullable, unlike Quantity, so an unknown second-unit quantity reads as null instead of
		/// 0.
		/// </summary>
		public double? QuantityUom2 { get; set; }

        public double TotalQuantityToPick
        {
            get { return m_totalQuantityToPick; }
            set { m_totalQuantityToPick = value; }
        }

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        public int? LogisticUnitIdentKey
        {
            get { return m_logisticUnitIdentKey; }
            set { m_logisticUnitIdentKey = value; }
        }

        public int PickListLineID
        {
            get { return m_pickListLineID; }
            set { m_pickListLineID = value; }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

		public string Uom2 { get; set; }

		public double QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }

        public string ItemBarcode
        {
            get { return m_itemBarcode; }
            set { m_itemBarcode = value; }
        }

        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        public string InventoryUom
        {
            get { return m_inventoryUom; }
            set { m_inventoryUom = value; }
        }

        public int PickListDocEntry {
            get { return m_pickListDocEntry; }
            set { m_pickListDocEntry = value; }
        }

        public string CustomerCode {
            get { return m_customerCode; }
            set { m_customerCode = value; }
        }

        public string ShipToAddress {
            get { return m_shipToAddress; }
            set { m_shipToAddress = value; }
        }

        public string MoveToWarehouse { get; set; }

        public int? RouteKey {
            get { return m_routeKey; }
            set { m_routeKey = value; }
        }

        public string DestinationStorLocCode {
            get { return m_destinationStorLocCode; }
            set { m_destinationStorLocCode = value; }
        }

	    public int Sequence
	    {
		    get { return m_sequence; }
		    set { m_sequence = value; }
	    }

		public DateTime PickListDueDate
		{
			get { return m_pickListDueDate; }
			set { m_pickListDueDate = value; }
		}

		public bool IsFromAdHocAlternatePicking { get; set; }

		public bool AlternateItemMode { get; set; }

		/// <summary>
		/// Holds a reference to another PickingItemInfo, not a copy, so changes to that object show
		/// through here, and serializing this instance also writes the referenced one.
		/// </summary>
		public PickingItemInfo AdHocAlternatePickingOriginalPickingItemInfo { get; set; }

		public bool IsConsolidated { get; set; }

		public bool IsFullMixedPallet { get; set; }

		/// <summary>
		/// This will be used to store the Pallet ID of master SSCC.
		/// </summary>
		public int? MasterLUID { get; set; }

		/// <summary>
		/// This will be used to store the SSCC for the master SSCC.
		/// </summary>
		public string MasterSSCC { get; set; }

		public bool IsFullMasterSSCC { get; set; }

		public string PickListTypeDescription { get; set; }

		public string PickListType { get; set; }

		/// <summary>
		/// The getter creates and stores an empty collection when the field is null, so it never
		/// returns null. Example: assign null, then read, and a new empty collection comes back;
		/// assign a filled collection and the same instance is returned.
		/// </summary>
		public Collection<PickingItemInfo> ListOfPickingItemInfos {
			get { return m_listOfPickingItemInfos ?? (m_listOfPickingItemInfos = new Collection<PickingItemInfo> ()); }
			set { m_listOfPickingItemInfos = value; }
		}

		/// <summary>
		/// Unlike ListOfPickingItemInfos this is a plain auto-property, so it and the lists below
		/// stay null until assigned and must be checked before enumerating.
		/// </summary>
		public Collection<SerialNumberInfo> ListOfSerialNumbers { get; set; }

		public Collection<string> ListOfPickedSerialNumbers { get; set; }

		public List<KeyValuePair<double, double>> ListOfWeightDetails { get; set; }

		public double BeasReservedQuantity { get; set; }

		/// <summary>
		/// Defaults to 0 when no value is set.
		/// </summary>
		public int LockingKeyOfBeasReservation { get; set; }

		#endregion

    }
}

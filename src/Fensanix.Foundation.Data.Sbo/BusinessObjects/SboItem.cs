namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {
    using SAPbobsCOM;
    using Attributes;
	using System;
	using Definitions;


	/// <summary>
	///Wrapper for the SAP Business One Item.
	/// </summary>
	[SboObjectType(SboObjectType.oItems)]
	[SboTableDefinition("OITM")]
	[SboBusinessObject(typeof(Fensanix.Foundation.Data.Sbo.Providers.SboItemProvider), false)]
	public class SboItem : SboBusinessObject {
		
		/// <summary>
		/// The provider flag is false for items, unlike the user-table wrapper, which passes true.
		/// </summary>
		private IItems m_item;
		
		/// <summary>
		///Constructs SboItem.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal SboItem(IItems item) {
			this.m_item = item;
		}

		/// <summary>
		///Implementation of all wrapped ims methods and properties.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal IItems SboObject {
			get {
				return m_item;
			}
		}

		/// <summary>
		///Return Primary Price List
		/// </summary>
		[CLSCompliant(false)]
		public Items_Prices InternalPriceList
		{
			// Returns the live COM price list collection without a wrapper, so callers see and
			// change the item's prices directly.
			get { return m_item.PriceList; }
		}
		
		/// <summary>
		///Column ItemCode.
		/// </summary>
		[SboColumnDefinition("ItemCode", IsPrimaryKey=true)]
		public string ItemCode {
			get {
				return SboObject.ItemCode;
			} set {
				SboObject.ItemCode = value;
			}
		}
		
		/// <summary>
		///ItemName.
		/// </summary>
		public string ItemName {
			get {
				return SboObject.ItemName;
			} set {
				SboObject.ItemName = value;
			}
		}
		
		/// <summary>
		///Valid.
		/// </summary>
		public bool Valid {
			get {
				return (SboObject.Valid == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				// Any false value is written as tNO; the getter treats every value other than tYES
				// as false.
				SboObject.Valid = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///FrozenFor.
		/// </summary>
		public bool FrozenFor {
			get {
				return (SboObject.Frozen == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.Frozen = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///InventoryItem.
		/// </summary>
		public bool InventoryItem {
			get {
				return (SboObject.InventoryItem == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.InventoryItem = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///PurchaseItem.
		/// </summary>
		public bool PurchaseItem {
			get {
				return (SboObject.PurchaseItem == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.PurchaseItem = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///SalesItem.
		/// </summary>
		public bool SalesItem {
			get {
				return (SboObject.SalesItem == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.SalesItem = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///ManageBatchNumbers.
		/// </summary>
		public bool ManageBatchNumbers {
			get {
				return (SboObject.ManageBatchNumbers == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.ManageBatchNumbers = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}
		
		/// <summary>
		///ManageSerialNumbers.
		/// </summary>
		public bool ManageSerialNumbers {
			get {
				return (SboObject.ManageSerialNumbers == SAPbobsCOM.BoYesNoEnum.tYES);
			} set {
				SboObject.ManageSerialNumbers = ((value == true) 
							? SAPbobsCOM.BoYesNoEnum.tYES 
							: SAPbobsCOM.BoYesNoEnum.tNO);
			}
		}

		/// <summary>
		/// Item group code ItemsGroupCode.
		/// </summary>
		public int ItemsGroupCode {
			get {
				return SboObject.ItemsGroupCode;
			}
			set {
				SboObject.ItemsGroupCode = value;
			}
		}

		/// <summary>
		/// ForeignName.
		/// </summary>
		public string ForeignName {
			get {
				return SboObject.ForeignName;
			}
			set {
				SboObject.ForeignName = value;
			}
		}
		
		/// <summary>
		///Returns PreferredVendors for this Item.
		/// </summary>
		[System.CLSCompliant(false)]
		public Items_PreferredVendors PreferredVendors {
			get {
				return SboObject.PreferredVendors;
			}
		}

        /// <summary>
        /// Sets a property with specified BoYesNoEnum value.
        /// </summary>
        public void set_Property(int columnIndex, bool value)
        {
            // The DI API index for set_Properties is the property number expected by the item
            // object, passed through unchanged.
            SboObject.set_Properties(columnIndex, value == true
                            ? BoYesNoEnum.tYES
                            : BoYesNoEnum.tNO);
        }

        /// <summary>
        /// Gets a property indexed by columnIndex boolean property
        /// </summary>
        public bool get_Property(int columnIndex)
        {
            // Any value other than tYES reads as false.
            return SboObject.get_Properties(columnIndex) == BoYesNoEnum.tYES;
        }
		
		/// <summary>
		///Gets the tree type.
		/// </summary>
		public SboProductTreeType TreeType {
			get {
				return (SboProductTreeType)SboObject.TreeType;
			}
		}
		
		private SAPbobsCOM.Fields myUserFields;

		/// <summary>
		///Gets the IItem.UserFields.Fields collection.
		/// </summary>
		[System.CLSCompliant(false)]
		public SAPbobsCOM.Fields UserFields {
			get {
				// The Fields collection is fetched once and reused, which saves a COM round trip
				// on each user field access.
				if ((this.myUserFields == null)) {
					this.myUserFields = m_item.UserFields.Fields;
				}
				return this.myUserFields;
			}
		}
		
		/// <summary>
		///Gets a user field by specified column name.
		/// </summary>
		/// <param name="name">column name</param>
		/// <returns>item property value</returns>
		public object this[string name] {
			get {
				// Unlike the document line, field objects are not cached here, so each access
				// looks the name up again and an unknown name throws.
				return this.UserFields.Item(name).Value;
			}
			set {
				this.UserFields.Item(name).Value = value;
			}
		}

		public SboItemManageMethod ManageMethod
		{
			// The DI API value is returned directly as SboItemManageMethod, so its members must
			// match the DI API values.
			get { return (SboItemManageMethod)m_item.SRIAndBatchManageMethod; }
		}
		/// <summary>
		///Disposes the item wrapper instance.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The try/finally makes sure base disposal runs even when releasing the item COM
			// object throws.
			try {
				if ((m_item != null)) {
					Marshal.ReleaseComObject(m_item);
					// Clearing the field makes a second Dispose skip the release.
					m_item = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
	}
}

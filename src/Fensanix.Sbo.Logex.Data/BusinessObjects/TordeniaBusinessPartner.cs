/*
 * Exposes the Tordenia user-defined fields of an SAP Business One business partner as typed
 * properties. Each property reads and writes one U_TORDENIA_ column through the indexer inherited
 * from SboBusinessPartner. The SboColumnDefinition attributes describe each column's type, size,
 * default and converter, while the property bodies do their own conversion inline: flag columns
 * hold "Y" or "N", enum columns pass through a new convertor instance on every access, and text
 * columns go through Convert.ToString. The class keeps no state of its own, so every get and set
 * goes straight to the wrapped business partner.
 */
using System;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Licensing.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// SapBoTordeniaBusinessPartner.
	/// </summary>
	[SboBusinessObjectAttribute(typeof(TordeniaBusinessPartnerProvider), false)]
	public class TordeniaBusinessPartner : SboBusinessPartner
	{
		/// <summary>
		/// Indicates whether this business partner can use specific pallet number.
		/// </summary>
		[Description("Indicates whether this business partner has its own pallet number.")]
        [SboColumnDefinition("U_TORDENIA_EPNR", "Enter specific pallet nr.?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool EnterPalletNumber
		{
            // Only the exact string "Y" yields true; "N", null, an empty value, lowercase "y" or
            // any non-string value all read as false, so an unset field behaves like the "N"
            // default.
            get { return ("Y".Equals(this["U_TORDENIA_EPNR"]) ? true : false); }
			// Writes back only "Y" or "N", the two values the getter distinguishes, so a round
			// trip of true or false returns the same value.
			set { this["U_TORDENIA_EPNR"] = (value ? "Y" : "N");	}
		}

        /// <summary>
        /// The column definition allows 15 characters; nothing in the setter truncates or checks a
        /// longer code.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LBPA", "Linked business partner", SboFieldType.Alpha, 15, SboFieldSubType.None)]
		public string LinkedBusinessPartner
		{
			// Convert.ToString turns a null or DBNull column value into an empty string, so this
			// getter never returns null, even when no partner is linked.
			get { return Convert.ToString(this["U_TORDENIA_LBPA"]); }
			set { this["U_TORDENIA_LBPA"] = value; }
		}

		/// <summary>
		/// Public sales and purchase remarks.
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_SPRM", "Sales/purchase remark", SboFieldType.Memo, 254, SboFieldSubType.None)]
		public string SalesPurchaseRemark
		{
			get { return Convert.ToString(this["U_TORDENIA_SPRM"]); }
			set { this["U_TORDENIA_SPRM"] = value; }
		}

		/// <summary>
		/// Show sales and purchase remarks pop-up.
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_SPRP", "Show sales/purchase remark pop-up", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public string SalesPurchaseRemarkPopup
		{
			// Although the definition names the boolean convertor, this property passes the stored
			// text through unchanged, so callers see and must supply the raw column value rather
			// than a bool.
			get { return Convert.ToString(this["U_TORDENIA_SPRP"]); }
			set { this["U_TORDENIA_SPRP"] = value; }
		}

        /// <summary>
        /// Group sales delivery notes per 1 delivery
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_GSDL", "Group sales delivery to 1 delivery", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "C", SboBOColumnConverterType = typeof(TordeniaGroupSalesDeliveryTypeConvertor))]
        public TordeniaGroupSalesDeliveryTypes GroupSalesDeliveries
        {
            // A new convertor is built on each read, and its object result is cast to the enum
            // type.
            get { return (TordeniaGroupSalesDeliveryTypes)new TordeniaGroupSalesDeliveryTypeConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_GSDL"]); }
            // The enum is turned back into its column form by the same convertor type and stored
            // as a string, to fit the one-character Alpha column.
            set { TordeniaGroupSalesDeliveryTypeConvertor convertor = new TordeniaGroupSalesDeliveryTypeConvertor(); this["U_TORDENIA_GSDL"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value)); }
        }

		/// <summary>
		/// Group purchase delivery notes per 1 delivery
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_GPDL", "Group purchase delivery to 1 delivery", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "C", SboBOColumnConverterType = typeof(TordeniaGroupSalesDeliveryTypeConvertor), IsMandatory = true)]
		public TordeniaGroupSalesDeliveryTypes GroupPurchaseDeliveries
		{
			// Uses the same enum and convertor as GroupSalesDeliveries, so both columns share one
			// set of stored codes and the same "C" default in their definitions.
			get { return (TordeniaGroupSalesDeliveryTypes)new TordeniaGroupSalesDeliveryTypeConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_GPDL"]); }
            set { TordeniaGroupSalesDeliveryTypeConvertor convertor = new TordeniaGroupSalesDeliveryTypeConvertor(); this["U_TORDENIA_GPDL"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value)); }
		}

		/// <summary>
		/// Default logistic carrier.
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_DLCA", "Default log. car.", SboFieldType.Alpha, 50, SboFieldSubType.None)]
		public string DefaultLogisticCarrier
		{
			get { return Convert.ToString(this["U_TORDENIA_DLCA"]); }
			set { this["U_TORDENIA_DLCA"] = value; }
		}

		/// <summary>
		/// Indicates whether this business partner uses logistic label-scanning at reception.
		/// </summary>
		[Description("Indicates whether this business partner uses logistic label-scanning at reception")]
        [SboColumnDefinition("U_TORDENIA_LLSR", "Has no labels at reception?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool HasNoLabelsAtReception
		{
            // As with the other flag columns, only "Y" reads as true, so a partner with no stored
            // value reads as false here.
            get { return ("Y".Equals(this["U_TORDENIA_LLSR"]) ? true : false); }
			set { this["U_TORDENIA_LLSR"] = (value ? "Y" : "N");	}
		}

		/// <summary>
		/// Indicates whether this business partner uses logistic carriers at reception.
		/// </summary>
		[Description("Indicates whether this business partner uses Logistic carriers at reception")]
        [SboColumnDefinition("U_TORDENIA_LCAR", "Has no logistic carriers at reception?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool HasNoLogisticCarriersAtReception
		{
            get { return ("Y".Equals(this["U_TORDENIA_LCAR"]) ? true : false); }
			set { this["U_TORDENIA_LCAR"] = (value ? "Y" : "N");	}
		}

		/// <summary>
		/// This column is marked IsMandatory, while the mixed-units column below, which otherwise
		/// has the same shape and "N" default, is not.
		/// </summary>
		[Description("Has no identical logistic units?")]
        [SboColumnDefinition("U_TORDENIA_ILUR", "Has no identical logistic units?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue="N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool HasNoIdenticalLogUnitsOnReception
		{
            get { return ("Y".Equals(this["U_TORDENIA_ILUR"]) ? true : false); }
			set { this["U_TORDENIA_ILUR"] = (value ? "Y" : "N");	}
		}

		[Description("Never delivers mixed logistic units?")]
        [SboColumnDefinition("U_TORDENIA_MPOR", "Never delivers mixed logistic units?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue="N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool HasNoMixedLogUnitsOnReception
		{
            get { return ("Y".Equals(this["U_TORDENIA_MPOR"]) ? true : false); }
			set { this["U_TORDENIA_MPOR"] = (value ? "Y" : "N");	}
		}

		/// <summary>
		/// Pick list type
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_PLTY", "Pick list type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_PLTY")]
		public string PickListType
		{
			// The definition links this column to the @TORDENIA_PLTY user table, so the stored
			// text is meant to be a code from that table; the property itself does not check it.
			get { return Convert.ToString(this["U_TORDENIA_PLTY"]); }
			set { this["U_TORDENIA_PLTY"] = value; }
		}

		/// <summary>
		/// Pallet packing type
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_PPTY", "Pallet packing type", SboFieldType.Alpha, 3, SboFieldSubType.None, DefaultValue = "P", IsMandatory = true, SboBOColumnConverterType = typeof(TordeniaPalletPackingTypeConvertor))]
        public TordeniaPalletPackingTypes PalletPackingType
        {
            // The column allows three characters and defaults to "P"; the value passes through
            // TordeniaPalletPackingTypeConvertor in both directions, using a new instance on each
            // call.
            get { return (TordeniaPalletPackingTypes)new TordeniaPalletPackingTypeConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_PPTY"]); }
            set { TordeniaPalletPackingTypeConvertor convertor = new TordeniaPalletPackingTypeConvertor(); this["U_TORDENIA_PPTY"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value)); }
        }

		/// <summary>
		/// Check to add returnable items.
		/// </summary>
        [SboColumnDefinition("U_TORDENIA_CARI", "Check to add returnable items", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "C", SboBOColumnConverterType = typeof(TordeniaCheckToAddReturnableItemsTypeConvertor), IsMandatory = true)] 
        public TordeniaCheckToAddReturnableItemsTypes CheckToAddReturnableItems
		{
            // Follows the same pattern as the delivery grouping columns, with its own enum and
            // convertor and a "C" default.
            get { return (TordeniaCheckToAddReturnableItemsTypes)new TordeniaCheckToAddReturnableItemsTypeConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_CARI"]); }
            set { TordeniaCheckToAddReturnableItemsTypeConvertor convertor = new TordeniaCheckToAddReturnableItemsTypeConvertor(); this["U_TORDENIA_CARI"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value)); }
		}
					
        /// <summary>
        /// Used to store default currency from currency grid
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DFCU", "Default Currency", SboFieldType.Alpha, 3, SboFieldSubType.None)]
        public string DefaultCurrecny
        {
            // Holds a currency code in an Alpha column of length 3; an unset value reads as an
            // empty string.
            get { return Convert.ToString(this["U_TORDENIA_DFCU"]); }
            set { this["U_TORDENIA_DFCU"] = value; }
        }

        /// <summary>
        /// Takes the SAP DI API business partner interface and passes it to the base constructor;
        /// because it is protected internal, only code in this assembly or in a subclass can create
        /// the wrapper.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaBusinessPartner(SAPbobsCOM.IBusinessPartners bp) : base(bp) { }
	}
}

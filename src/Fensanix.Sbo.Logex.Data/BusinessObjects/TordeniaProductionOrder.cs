using System;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using SAPbobsCOM;
using Tester = Fensanix.Foundation.Data.Tester;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// The SAP production order header.
	/// </summary>
	public class TordeniaProductionOrder : SboProductionOrder<TordeniaProductionOrderLine>
	{

		/// <summary>
		/// 'as string' returns null both for a null column and for any value that is not a string.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_PLCD", "Prod. Line Code", SboFieldType.Alpha, 50, SboFieldSubType.None, CanBeNull = true)]
		public string ProductionLineCode
		{
			get { return this["U_TORDENIA_PLCD"] as string; }
			set { this["U_TORDENIA_PLCD"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_PPRD", "Parent Production Order", SboFieldType.Numeric, CanBeNull = true)]
		public int? ParentProductionOrder
		{
			// A value that is not a boxed int, for example null, reads back as null.
			// SboHelper.GetValueCanBeNull then decides which int values read back as null.
			get { return this["U_TORDENIA_PPRD"] is int ? SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_PPRD"]) : (int?)null; }
			// A value without HasValue writes null to the column; otherwise the plain int is
			// stored.
			set
			{
				if (value.HasValue) this["U_TORDENIA_PPRD"] = value.Value;
				else this["U_TORDENIA_PPRD"] = null;
			}
		}

		[SboColumnDefinition("U_TORDENIA_PPRN", "Parent Production Order DocNum", SboFieldType.Numeric, CanBeNull = true)]
		public int? ParentProductionOrderDocNum
		{
			// Same read pattern as ParentProductionOrder: null unless a boxed int, then
			// GetValueCanBeNull.
			get { return this["U_TORDENIA_PPRN"] is int ? SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_PPRN"]) : (int?)null; }
			set
			{
				if (value.HasValue) this["U_TORDENIA_PPRN"] = value.Value;
				else this["U_TORDENIA_PPRN"] = null;
			}
		}

		[SboColumnDefinition("U_TORDENIA_PSLK", "Production Order Step list key", SboFieldType.Numeric, CanBeNull = true)]
		public int? ProductionOrderStepListKey
		{
			// Same read as ParentProductionOrder. Unlike NrOfProdBatches, this does not
			// go through Convert.ToInt32.
			get { return this["U_TORDENIA_PSLK"] is int ? SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_PSLK"]) : (int?)null; }
			set
			{
				if (value.HasValue) this["U_TORDENIA_PSLK"] = value.Value;
				else this["U_TORDENIA_PSLK"] = null;
			}
		}

		/// <summary>
		/// The column is declared non-nullable, but Convert.ToInt32 still turns a null column into
		/// 0 and parses a numeric string, so "3" reads as 3.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_PRUN", "Production run", SboFieldType.Numeric, CanBeNull = false)]
		public int ProductionRun
		{
			get { return Convert.ToInt32(this["U_TORDENIA_PRUN"]); }
			set { this["U_TORDENIA_PRUN"] = value; }
		}

		[SboColumnDefinition("CmpltQty", CanBeNull = false)]
		public double CompletedQuantity
		{
			get { return Convert.ToDouble(this["CmpltQty"]); }
			set { this["CmpltQty"] = value; }
		}

		[SboColumnDefinition("PlannedQty", CanBeNull = false)]
		public double PlannedQuantity
		{
			get { return Convert.ToDouble(this["PlannedQty"]); }
			set { this["PlannedQty"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_PRST", "Prod. Status", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "P", SboBOColumnConverterType = typeof(TordeniaProductionStatusConvertor) )]
		public TordeniaProductionStatusCodes ProductionStatus
		{
			// A new convertor is created on every get and set. The one-character code maps to
			// TordeniaProductionStatusCodes, and new rows default to "P".
			get { return (TordeniaProductionStatusCodes)new TordeniaProductionStatusConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_PRST"]); }
			set
			{
				TordeniaProductionStatusConvertor c = new TordeniaProductionStatusConvertor();
				this["U_TORDENIA_PRST"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
			}
		}

		/// <summary>
		/// BatchNumber and BatchNumber2 are independent columns of up to 36 characters each, and
		/// each reads null when its column holds no string.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_BTCH", "Batch Number", SboFieldType.Alpha, 36, SboFieldSubType.None, CanBeNull = true)]
		public string BatchNumber
		{
			get { return this["U_TORDENIA_BTCH"] as string; }
			set { this["U_TORDENIA_BTCH"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BTC2", "Batch Number 2", SboFieldType.Alpha, 36, SboFieldSubType.None, CanBeNull = true)]
		public string BatchNumber2
		{
			get { return this["U_TORDENIA_BTC2"] as string; }
			set { this["U_TORDENIA_BTC2"] = value; }
		}

		/// <summary>
		/// Reading goes through SboUDFValueHelper.ToDateTimeNullable; writing boxes the DateTime?,
		/// and a null nullable boxes to null.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Date, CanBeNull = true)]
		public DateTime? BestBeforeDate
		{
			get { return SboUDFValueHelper.ToDateTimeNullable(this["U_TORDENIA_BBDT"]); }
			set { this["U_TORDENIA_BBDT"] = value; }
		}

		/// <summary>
		/// The attribute sets no CanBeNull, so this is a plain double, and a null column reads as
		/// 0. TordeniaProductionOrderLine uses the same column name for its own QuantityPicked.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_QTYP", "Quantity Picked", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
		public double QuantityPicked
		{
			get { return Convert.ToDouble(this["U_TORDENIA_QTYP"]); }
			set { this["U_TORDENIA_QTYP"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_NRPB", "Prod. batches", SboFieldType.Numeric, 3, SboFieldSubType.None, CanBeNull = true)]
		public int? NrOfProdBatches
		{
			// Convert.ToInt32 turns a null column into 0 before SboHelper.GetValueCanBeNull sees
			// it, so an empty column and a stored 0 reach it as the same value.
			get { return SboHelper.GetValueCanBeNull(Convert.ToInt32(this["U_TORDENIA_NRPB"])); }
			// The (object) cast lets the conditional mix an int and null.
			set { this["U_TORDENIA_NRPB"] = value.HasValue ? value.Value : (object)null; }
		}

		[SboColumnDefinition("U_TORDENIA_PBSZ", "Prod. batch size", SboFieldType.Float, 0, SboFieldSubType.Quantity, CanBeNull = true)]
		public double? ProdBatchSize
		{
			get 
			{
				return (Tester.IsNullOrEmpty(this["U_TORDENIA_PBSZ"]) ? (double?)null : Convert.ToDouble(this["U_TORDENIA_PBSZ"]));
			}
			set { this["U_TORDENIA_PBSZ"] = value.HasValue ? value.Value : (object)null; }
		}

		[SboColumnDefinition("U_TORDENIA_PLTY", "Tordenia pick list type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_PLTY")]
		public string PickListType
		{
			get { return Convert.ToString(this["U_TORDENIA_PLTY"]); }
			set { this["U_TORDENIA_PLTY"] = value; }
		}

		/// <summary>
		/// This is a plain int, so a null column reads as 0.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_CUPB", "Current Prod. batch", SboFieldType.Numeric)]
		public int CurrentProductionBatch
		{
			get { return Convert.ToInt32(this["U_TORDENIA_CUPB"]); }
			set { this["U_TORDENIA_CUPB"] = value; }
		}

		[SboColumnDefinition("OriginAbs")]
		public int? OriginAbs
		{
			get
			{
				// Unlike ParentProductionOrder, there is no type test here: the column must hold a
				// boxed int, or the cast throws.
				return SboHelper.GetValueCanBeNull((int)this["OriginAbs"]);
			}
			set
			{
				if (value.HasValue) this["OriginAbs"] = value.Value;
				else this["OriginAbs"] = null;
			}
		}

		/// <summary>
		/// Holds up to 8 characters and reads null when the column holds no string.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Alpha, 8, SboFieldSubType.None, CanBeNull = true)]
		public string QualityStatusCode
		{
			get { return this["U_TORDENIA_QYSC"] as string; }
			set { this["U_TORDENIA_QYSC"] = value; }
		}
		/// <summary>
		/// Mandatory, with a default of "N". The code is translated to the enum by
		/// TordeniaSerialNumberManagementMethodConvertor.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_SNMM", "Serial number management method", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N",
			SboBOColumnConverterType = typeof(TordeniaSerialNumberManagementMethodConvertor), IsMandatory = true)]
		public TordeniaSerialNumberManagementMethod SerialNumberManagementMethod
		{
			get { return (TordeniaSerialNumberManagementMethod)new TordeniaSerialNumberManagementMethodConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_SNMM"]); }
			set
			{
				TordeniaSerialNumberManagementMethodConvertor c = new TordeniaSerialNumberManagementMethodConvertor();
				this["U_TORDENIA_SNMM"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
			}
		}

		[SboColumnDefinition("U_TORDENIA_SNPC", "Serial number pool code", SboFieldType.Alpha, 50, SboFieldSubType.None, CanBeNull = true)]
		public string SerialNumberPoolCode
		{
			get { return this["U_TORDENIA_SNPC"] as string; }
			set { this["U_TORDENIA_SNPC"] = value; }
		}

		/// <summary>
		/// Only code in this assembly or a subclass can build the wrapper; the SAPbobsCOM
		/// production order and the new-order flag go to the base unchanged.
		/// </summary>
		[CLSCompliant(false)]
		protected internal TordeniaProductionOrder(IProductionOrders productionOrder, bool isNewProductionOrder)
			: base(productionOrder, isNewProductionOrder)
		{
		}
	}
}

using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	public class TordeniaProductionOrderLine : SboProductionOrderLine
	{
		/// <summary>
		/// The constructor is public and parameterless, unlike the order header's, which needs an
		/// IProductionOrders object.
		/// </summary>
		public TordeniaProductionOrderLine()
		{ }

		[SboColumnDefinition("U_TORDENIA_HBLU", "Has to be lined up?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool HasToBeLinedUp
		{
			get
			{
				// "Y".Equals compares ordinally and case-sensitively, so only the exact string "Y"
				// gives true; "y", "N", null or a non-string value all give false.
				return "Y".Equals(this["U_TORDENIA_HBLU"]) ? true : false;
			}
			set
			{
				// Only "Y" or "N" is written, which matches the one-character mandatory column and
				// its declared "N" default.
				this["U_TORDENIA_HBLU"] = value ? "Y" : "N";
			}
		}

		/// <summary>
		/// Uses the same exact "Y" test and "Y"/"N" write as HasToBeLinedUp.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_OPTI", "Is the item optional?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool Optional
		{
			get
			{
				return "Y".Equals(this["U_TORDENIA_OPTI"]) ? true : false;
			}
			set
			{
				this["U_TORDENIA_OPTI"] = value ? "Y" : "N";
			}
		}

		[SboColumnDefinition("U_TORDENIA_QTYP", "Quantity Picked", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
		public double QuantityPicked
		{
			get { return Convert.ToDouble(this["U_TORDENIA_QTYP"]); }
			set { this["U_TORDENIA_QTYP"] = value; }
		}

		/// <summary>
		/// A memo column of up to 2000 characters that holds the batch list as one string; nothing
		/// here parses it.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_BTPK", "Batch(es) to pick", SboFieldType.Memo, 2000, SboFieldSubType.None, CanBeNull = true)]
		public string BatchesToPick 
		{
			get { return Convert.ToString(this["U_TORDENIA_BTPK"]); }
			set { this["U_TORDENIA_BTPK"] = value; }
		}

		/// <summary>
		/// The attribute gives a percentage subtype, but the double is written and read unchanged,
		/// with no scaling by 100.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_QTYTOLPCT", "Qty tolerance %", SboFieldType.Float, FieldSubType = SboFieldSubType.Percentage)]
		public double QuantityTolerancePercentage
		{
			get { return Convert.ToDouble(this["U_TORDENIA_QTYTOLPCT"]); }
			set { this["U_TORDENIA_QTYTOLPCT"] = value; }
		}

		/// <summary>
		/// The property is a string, but the attribute names
		/// TordeniaProdOrderStartConditionComponentConvertor. The accessors read and write the raw
		/// one-character code without using it.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_OWORSTARTCOND", "Prod. order start condition", SboFieldType.Alpha, 1, SboFieldSubType.None,
			SboBOColumnConverterType = typeof(TordeniaProdOrderStartConditionComponentConvertor))]
		public string OrderStartCondition
		{
			get { return Convert.ToString(this["U_TORDENIA_OWORSTARTCOND"]); }
			set { this["U_TORDENIA_OWORSTARTCOND"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BBDO", "Best before date option", SboFieldType.Alpha, 1, SboFieldSubType.None, IsMandatory = true, DefaultValue = "D", 
			SboBOColumnConverterType = typeof(TordeniaPickProdBestBeforeDateOptionConvertor))]
		public TordeniaPickProdBestBeforeDateOption BestBeforeDateOption
		{
			// Each get and each set creates a new TordeniaPickProdBestBeforeDateOptionConvertor;
			// the column is mandatory, with "D" declared as its default.
			get { return (TordeniaPickProdBestBeforeDateOption)new TordeniaPickProdBestBeforeDateOptionConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_BBDO"]); }
			set
			{
				TordeniaPickProdBestBeforeDateOptionConvertor c = new TordeniaPickProdBestBeforeDateOptionConvertor();
				this["U_TORDENIA_BBDO"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
			}
		}

		/// <summary>
		/// Uses the same exact "Y" test and "Y"/"N" write as HasToBeLinedUp.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_APLU", "Allow to pick for line up?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AllowToPickForLineUp
		{
			get
			{
				return "Y".Equals(this["U_TORDENIA_APLU"]) ? true : false;
			}
			set
			{
				this["U_TORDENIA_APLU"] = value ? "Y" : "N";
			}
		}

		/// <summary>
		/// Uses the same "Y"/"N" handling as the other flags on this line.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_WENE", "Weighing needed?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool WeighingNeeded
		{
			get
			{
				return "Y".Equals(this["U_TORDENIA_WENE"]) ? true : false;
			}
			set
			{
				this["U_TORDENIA_WENE"] = value ? "Y" : "N";
			}
		}

		/// <summary>
		/// This is a plain int, so a null column reads as 0.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_WOBQ", "Weigh order batch quantity", SboFieldType.Numeric)]
		public int WeighOrderBatchQuantity
		{
			get { return Convert.ToInt32(this["U_TORDENIA_WOBQ"]); }
			set { this["U_TORDENIA_WOBQ"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAC1", "Batch attribute 1", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
		public string BatchAttributeCode1
		{
			get { return Convert.ToString(this["U_TORDENIA_BAC1"]); }
			set { this["U_TORDENIA_BAC1"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAV1", "Batch attribute value 1", SboFieldType.Alpha, 254, SboFieldSubType.None)]
		public string BatchAttributeValue1
		{
			get { return Convert.ToString(this["U_TORDENIA_BAV1"]); }
			set { this["U_TORDENIA_BAV1"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAC2", "Batch attribute 2", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
		public string BatchAttributeCode2
		{
			get { return Convert.ToString(this["U_TORDENIA_BAC2"]); }
			set { this["U_TORDENIA_BAC2"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAV2", "Batch attribute value 2", SboFieldType.Alpha, 254, SboFieldSubType.None)]
		public string BatchAttributeValue2
		{
			get { return Convert.ToString(this["U_TORDENIA_BAV2"]); }
			set { this["U_TORDENIA_BAV2"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAC3", "Batch attribute 3", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
		public string BatchAttributeCode3
		{
			get { return Convert.ToString(this["U_TORDENIA_BAC3"]); }
			set { this["U_TORDENIA_BAC3"] = value; }
		}
		[SboColumnDefinition("U_TORDENIA_BAV3", "Batch attribute value 3", SboFieldType.Alpha, 254, SboFieldSubType.None)]
		public string BatchAttributeValue3
		{
			get { return Convert.ToString(this["U_TORDENIA_BAV3"]); }
			set { this["U_TORDENIA_BAV3"] = value; }
		}
	}
}

/*
 * Adds Tordenia fields to the SAP sales delivery note line: storage location, quality status, a
 * per-item returnable price, quantities, batch numbers, a best-before date, logistic unit
 * identifiers, a serial number and a 3PL exclusion flag. Every property maps one U_TORDENIA_
 * column through the inherited indexer. Apart from the price and the flag, all are Memo columns
 * handled as text, so quantities and the best-before date are stored and returned as strings, and
 * any parsing is left to callers.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Licensing.Data;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Tordenia adaption for Sap SalesDeliveryNoteLine object.
	/// </summary>
	public class TordeniaSalesDeliveryNoteLine
		: SboSalesDeliveryNoteLine
	{
		/// <summary>
		/// Creates a line with no arguments; nothing is initialised here.
		/// </summary>
		public TordeniaSalesDeliveryNoteLine() { }

		[SboColumnDefinition("U_TORDENIA_LOCO", "Storage location code", SboFieldType.Memo, 254, SboFieldSubType.None)]
		public string StorageLocationCode
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LOCO"]); }
			set { this["U_TORDENIA_LOCO"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Memo, 254, SboFieldSubType.None)]
		public string QualityStatusCode
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QYSC"]); }
			set { this["U_TORDENIA_QYSC"] = value; }
		}
		
		[SboColumnDefinition("U_TORDENIA_RIPI", "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
		public double ReturnableItemsPriceForOneItem
		{
			get { return Convert.ToDouble(this["U_TORDENIA_RIPI"]); }
			set { this["U_TORDENIA_RIPI"] = value; }
		}

		/// <summary>
		/// The quantity is kept as text in a Memo column, so a value such as "12.5" comes back as
		/// that string, and number formatting is up to the caller.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
		public string TordeniaQuantity
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]); }
			set { this["U_TORDENIA_QUAN"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_PQY2", "Tordenia quantity uom2", SboFieldType.Memo)]
		public string TordeniaQuantityUOM2
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_PQY2"]); }
			set { this["U_TORDENIA_PQY2"] = value; }
		}

		/// <summary>
		/// The two batch numbers live in separate columns; nothing here requires the first to be
		/// filled before the second.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_BATC", "1st batch number", SboFieldType.Memo)]
		public string TordeniaBatchNumber1
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BATC"]); }
			set { this["U_TORDENIA_BATC"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Memo)]
		public string TordeniaBatchNumber2
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BAT2"]); }
			set { this["U_TORDENIA_BAT2"] = value; }
		}

		/// <summary>
		/// The best-before date is free text in a Memo column, not a Date column, so no date
		/// parsing or validation happens on get or set.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Memo, 254, SboFieldSubType.None)]
		public string BestBeforeDate
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BBDT"]); }
			set { this["U_TORDENIA_BBDT"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_LUID", "LUID's", SboFieldType.Memo)]
		public string LogisticUnitIdentificationKey
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LUID"]); }
			set { this["U_TORDENIA_LUID"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_SENU", "TORDENIA Serial number", SboFieldType.Memo, 254, SboFieldSubType.None)]
		public string TordeniaSerialNumber
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SENU"]); }
			set { this["U_TORDENIA_SENU"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_EX3P", "Exclude from 3PL calculation?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool ExcludeFromThreePLCalculation
		{
		    // Uses the same "Y"/"N" handling as the header flag with the same column name; this
		    // setter changes only this line's value.
		    get { return ("Y".Equals(this["U_TORDENIA_EX3P"]) ? true : false); }
			set { this["U_TORDENIA_EX3P"] = (value ? "Y" : "N"); }
		}
	}
}

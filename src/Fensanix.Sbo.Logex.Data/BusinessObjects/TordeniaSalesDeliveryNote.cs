/*
 * Extends the generic SAP sales delivery note with Tordenia header fields: transport details, an
 * interface flag, a return date, a linked shipping document entry and a 3PL exclusion flag. It is
 * typed over TordeniaSalesDeliveryNoteLine, so its lines carry the Tordenia line fields. Each
 * property reads and writes one U_TORDENIA_ column through the inherited indexer. Text values pass
 * through SboHelper.GetValueCanBeNull, and the nullable date and number return null whenever the
 * stored value is not of the expected type.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Business object for a sales delivery note.
	/// </summary>
	[SboBusinessObjectAttribute(typeof(TordeniaSalesDeliveryNoteProvider), false)]
	public class TordeniaSalesDeliveryNote
		: SboSalesDeliveryNote<TordeniaSalesDeliveryNoteLine>
	{
		[SboColumnDefinition("U_TORDENIA_DRNA", "The name of the driver", SboFieldType.Alpha, 100, SboFieldSubType.None)]
		public string DriverName
		{
			// The cast to string accepts a null column value but throws if the field holds any
			// other type; unlike the license plate and trailer columns, this definition does not
			// set CanBeNull.
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_DRNA"]); }
			set { this["U_TORDENIA_DRNA"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_LIPL", "The license plate", SboFieldType.Alpha, 100, SboFieldSubType.None, CanBeNull = true)]
		public string LicensePlate
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LIPL"]); }
			set { this["U_TORDENIA_LIPL"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_TRNR", "The trailer number", SboFieldType.Alpha, 100, SboFieldSubType.None, CanBeNull = true)]
		public string TrailerNumber
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_TRNR"]); }
			set { this["U_TORDENIA_TRNR"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_CMRN", "The CMR number", SboFieldType.Alpha, 20, SboFieldSubType.None)]
		public string CMRNumber
		{
			get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_CMRN"]); }
			set { this["U_TORDENIA_CMRN"] = value; }
		}

		[SboColumnDefinition("U_TORDENIA_INFC", "Is the order interfaced?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool IsInterfaced
		{
		    // Only "Y" counts as interfaced, so a note with the "N" default or with no value reads
		    // as not interfaced.
		    get { return ("Y".Equals(this["U_TORDENIA_INFC"]) ? true : false); }
			set { this["U_TORDENIA_INFC"] = (value ? "Y" : "N"); }
		}

		[SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
		public DateTime? ReturnDate
		{
			// Any value that is not a DateTime, including null or DBNull, yields null; a stored
			// date is returned as it is.
			get { return (this["U_TORDENIA_REDA"] is DateTime ? Convert.ToDateTime(this["U_TORDENIA_REDA"]) : (DateTime?)null); }
			set { this["U_TORDENIA_REDA"] = value; }
		}

        [SboColumnDefinition("U_TORDENIA_PSSD", "The TORDENIA sales shipping number", SboFieldType.Numeric, CanBeNull = true)]
        public int? TordeniaSalesShippingDocEntry
        {
            // An unset field does not hold an int, so the getter returns null instead of letting
            // the unboxing cast throw.
            get { return (this["U_TORDENIA_PSSD"] is int ? SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_PSSD"]) : (int?)null); }
            // A null argument stores null in the column rather than a number, and the getter then
            // reads it back as null.
            set { if (value.HasValue) { this["U_TORDENIA_PSSD"] = value.Value; } else { this["U_TORDENIA_PSSD"] = null; } }
        }


		#region Object-Specific

		[SboColumnDefinition("U_TORDENIA_EX3P", "Exclude from 3PL calculation?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
		public bool ExcludeFromThreePLCalculation
		{
		    // The line class defines a column with the same name and definition; this setter
		    // writes only the header's own column through its indexer.
		    get { return ("Y".Equals(this["U_TORDENIA_EX3P"]) ? true : false); }
			set { this["U_TORDENIA_EX3P"] = (value ? "Y" : "N"); }
		}
		
		#endregion
	}
}

/*
 * Extends the generic purchase credit note and its line type with user fields. Every added
 * property reads and writes the base object's string indexer using the field's U_ column name, so
 * each property name and its attribute must use the same key. The document class is tied to a
 * provider type through SboBusinessObject, and the line type is supplied as the generic argument
 * so that the document's lines are created as TordeniaPurchaseCreditNoteLine.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// This binds TordeniaPurchaseCreditNoteProvider as the provider for this document type and
    /// passes false as the attribute's second argument.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaPurchaseCreditNoteProvider), false)]
    public class TordeniaPurchaseCreditNote : SboPurchaseCreditNote<TordeniaPurchaseCreditNoteLine>
    { 
        [SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            get
            {
                // The getter returns null unless the stored object is already a DateTime. For
                // example, an empty value or a date held as a string both come back as null
                // instead of being parsed.
                return (this["U_TORDENIA_REDA"] is DateTime ? (DateTime?)Convert.ToDateTime(this["U_TORDENIA_REDA"]) : null);
            }
            set { this["U_TORDENIA_REDA"] = value; }
        }
    }

    public class TordeniaPurchaseCreditNoteLine : SboPurchaseCreditNoteLine
    {
        public TordeniaPurchaseCreditNoteLine()
            : base()
        {

        }

        /// <summary>
        /// This is a memo field that holds the quantity as text. The getter casts the raw value to
        /// string and passes it through SboHelper.GetValueCanBeNull.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
        public string TordeniaQuantity
        {
            get
            {
                return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]);
            }
            set
            {
                this["U_TORDENIA_QUAN"] = value;
            }
        }

        [SboColumnDefinition("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowMultipleBatches
        {
            get
            {
                // Only an exact "Y" reads as true; "N", "y", null or any other value reads as
                // false. A row whose column has never been written still relies on the column
                // default of "Y".
                return "Y".Equals(this["U_TORDENIA_AMBA"]) ? true : false;
            }
            set
            {
                // The setter writes the "Y" or "N" text itself instead of storing the bool, so the
                // getter's comparison will match it.
                this["U_TORDENIA_AMBA"] = value ? "Y" : "N";
            }
        }
    }
}

/*
 * Extends the SBO sales credit note and its line type with user fields named U_TORDENIA_*. Each
 * one is read and written through the base class indexer, keyed by column name. The header adds a
 * nullable return date, and each line adds a free-text quantity and a Y/N flag for allowing
 * multiple batches.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class that represents a Fensanix Sales Credit Note object.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaSalesCreditNoteProvider), false)]
    public class TordeniaSalesCreditNote : SboSalesCreditNote<TordeniaSalesCreditNoteLine>
    {
        /// <summary>
        /// Return date.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            get
            {
                // The stored value is converted only when it already is a DateTime. Any other
                // value, null included, yields null instead of a conversion attempt.
                return base["U_TORDENIA_REDA"] is DateTime ? Convert.ToDateTime(base["U_TORDENIA_REDA"]) : (DateTime?)null;
            }
            set
            {
                base["U_TORDENIA_REDA"] = value;
            }
        }
    }

    /// <summary>
    /// Class that represents a Fensanix Sales Credit Note line object.
    /// </summary>
    public class TordeniaSalesCreditNoteLine : SboSalesCreditNoteLine
    {
        /// <summary>
        /// Tordenia quantity.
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

        /// <summary>
        /// Allow multiple batches;
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowMultipleBatches
        {
            get
            {
                // Only the exact string "Y" reads as true. "N", null or any other value reads
                // false, even though the column default is "Y".
                return "Y".Equals(this["U_TORDENIA_AMBA"]) ? true : false;
            }
            set
            {
                // Writes the same Y/N encoding that the getter tests, so setting true reads back
                // as true.
                this["U_TORDENIA_AMBA"] = value ? "Y" : "N";

            }
        }
    }
}

/*
 * Adds five user fields to the stock-taking object, each read and written by column name through
 * the base indexer over the wrapped DI API object. The four UOM2 quantities are 20-character alpha
 * columns exposed as doubles, so each read turns stored text into a number.
 */
using System;

using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Stock-taking line with TORDENIA user fields, wrapping the DI API IStockTaking object.
    /// </summary>
    public class TordeniaStockTaking : SboStockTaking
    {
        /// <summary>
        /// Marked non-CLS-compliant because it exposes the COM interface type.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaStockTaking(IStockTaking stockTaking)
            : base(stockTaking)
        {
        }

        [SboColumnDefinition("U_TORDENIA_UOM2QTY_WH", "UOM2 qty warehouse", SboFieldType.Alpha, 20, SboFieldSubType.None,
            IsUserField = true)]
        public double Uom2QtyWarehouse
        {
            get { return Convert.ToDouble(this["U_TORDENIA_UOM2QTY_WH"]); }
            // The double goes to the indexer unformatted; this class does not choose the culture
            // of the stored text.
            set { this["U_TORDENIA_UOM2QTY_WH"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UOM2QTY_CF", "UOM2 qty confirmed", SboFieldType.Alpha, 20, SboFieldSubType.None,
            IsUserField = true)]
        public double Uom2QtyConfirmed
        {
            get { return Convert.ToDouble(this["U_TORDENIA_UOM2QTY_CF"]); }
            set { this["U_TORDENIA_UOM2QTY_CF"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UOM2QTY_OR", "UOM2 qty ordered", SboFieldType.Alpha, 20, SboFieldSubType.None,
            IsUserField = true)]
        public double Uom2QtyOrdered
        {
            get { return Convert.ToDouble(this["U_TORDENIA_UOM2QTY_OR"]); }
            set { this["U_TORDENIA_UOM2QTY_OR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UOM2QTY_AV", "UOM2 qty available", SboFieldType.Alpha, 20, SboFieldSubType.None,
            IsUserField = true)]
        public double Uom2QtyAvailable
        {
            get { return Convert.ToDouble(this["U_TORDENIA_UOM2QTY_AV"]); }
            set { this["U_TORDENIA_UOM2QTY_AV"] = value; }
        }

        /// <summary>
        /// Unlike the UOM2 fields, this is a real Float column with quantity subtype.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_FREE", "TORDENIA free stock", SboFieldType.Float, 0,
            SboFieldSubType.Quantity, IsUserField = true)]
        public double FreeStock
        {
            // Uses the same conversion as the UOM2 fields, so a null cell also reads as 0 and
            // cannot be told from zero stock.
            get { return Convert.ToDouble(this["U_TORDENIA_FREE"]); }
            set { this["U_TORDENIA_FREE"] = value; }
        }
    }
}

/*
 * Extends the production receipt document with two header user fields, production run and its
 * quantity, read and written through the inherited string-keyed indexer rather than backing
 * fields; the SboBusinessObject attribute ties the type to TordeniaProductionReceiptProvider, and
 * its lines are typed as TordeniaProductionReceiptLine.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Extends the SAP production receipt document
    /// </summary>
    [SboBusinessObject(typeof(TordeniaProductionReceiptProvider), false)]
    public class TordeniaProductionReceipt
        : SboProductionReceipt<TordeniaProductionReceiptLine>
    {
        /// <summary>
        /// The production run.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PRDR", "The production run", SboFieldType.Numeric)]
        public int ProductionRun
        {
            get
            {
                // Convert.ToInt32 turns a null from the indexer into 0, so an unset run reads as 0
                // and cannot be told apart from run 0.
                return Convert.ToInt32(this["U_TORDENIA_PRDR"]);
            }
            set
            {
                // Stores the int as is, matching the Numeric type declared on the column.
                this["U_TORDENIA_PRDR"] = value;
            }
        }

        /// <summary>
        /// The production run quantity.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PRQY", "Production run quantity", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public Double ProductionRunQuantity
        {
            get
            {
                return Convert.ToDouble(this["U_TORDENIA_PRQY"]);
            }
            set
            {
                this["U_TORDENIA_PRQY"] = value;
            }
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        public TordeniaProductionReceipt()
            : base()
        {
        }
    }
}

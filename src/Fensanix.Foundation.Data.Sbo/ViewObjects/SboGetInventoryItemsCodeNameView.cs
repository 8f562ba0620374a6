/*
 * Exposes the item code and item name columns of the OITM table as read-only string properties on
 * an inherited recordset wrapper. The attribute binds the class to the table name constant, and
 * each property looks up its column by name constant through the base indexer.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// Retrieves data from OITM table
    /// </summary>
    [SboTableDefinition(SboGetInventoryItemsCodeNameViewDefinition.NAME)]
    public class SboGetInventoryItemsCodeNameView
        : SboRecordsetWrapper
    {
        public SboGetInventoryItemsCodeNameView() { }

        /// <summary>
        /// Code
        /// </summary>
        public string Code
        {
            get
            {
                // Invariant culture keeps the converted text independent of the current thread's
                // culture settings.
                return Convert.ToString(this[SboGetInventoryItemsCodeNameViewDefinition.Columns.Code.NAME], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                // Same conversion as Code, applied to the ItemName column.
                return Convert.ToString(this[SboGetInventoryItemsCodeNameViewDefinition.Columns.Name.NAME], System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}

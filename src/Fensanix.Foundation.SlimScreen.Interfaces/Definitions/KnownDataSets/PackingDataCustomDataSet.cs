/*
 * Defines the column layout expected in table 0 of a custom packing DataSet and checks a DataSet
 * against it. Each column is a ColumnDefinition created once, when the nested Columns class is
 * first touched. That happens at the latest when ValidateMatchesDataSet reads Columns.ALL and
 * passes it, with the table index, to DataSetValidator. Quantity columns accept double or decimal,
 * and LUID-like keys accept short or int, through the arrays in ColumnTypes.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class PackingDataCustomDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Checks only the columns listed in ALL. How a mismatch is reported is left to
        /// DataSetValidator.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition ITEMCODE;
            public static readonly ColumnDefinition ITEM_DESCRIPTION;
            public static readonly ColumnDefinition BATCHNUMBER;
            public static readonly ColumnDefinition QUALITY_STATUS_CODE;
            public static readonly ColumnDefinition BEST_BEFORE_DATE;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition QUANTITY_TO_PACK;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition SELECTED;
            public static readonly ColumnDefinition LOCATION_CODE;
            public static readonly ColumnDefinition PICKLIST_DOC_ENTRY;
            public static readonly ColumnDefinition ROW_NUMBER;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition QUANTITY_PER_UOM;
            public static readonly ColumnDefinition BARCODE;
            public static readonly ColumnDefinition INVENTORY_UOM;
            public static readonly ColumnDefinition ITEMTRANSACTIONALINFOKEY;
            public static readonly ColumnDefinition NUMBER_OF_DECIMALS_UOM;


            /// <summary>
            /// Runs before any field of Columns is first read, so the single definitions exist
            /// before ALL collects them. If ALL were built above these assignments, it would hold
            /// nulls, because the array copies the field values at the moment it is created.
            /// </summary>
            static Columns()
            {
                ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
                ITEM_DESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
                BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(string));
                QUALITY_STATUS_CODE = new ColumnDefinition("QualityStatusCode", typeof(string));
                BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", typeof(System.DateTime));
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                QUANTITY_TO_PACK = new ColumnDefinition("QuantityToPack", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                SELECTED = new ColumnDefinition("Selected", typeof(string));
                LOCATION_CODE = new ColumnDefinition("LocationCode", typeof(string));
                // Picklist doc entry and row number are bound to int alone. LUID and the
                // transactional info key take the short/int pair instead.
                PICKLIST_DOC_ENTRY = new ColumnDefinition("PicklistDocEntry", typeof(int));
                ROW_NUMBER = new ColumnDefinition("RowNumber", typeof(int));
                UOM = new ColumnDefinition("Uom", typeof(string));
                QUANTITY_PER_UOM = new ColumnDefinition("QuantityPerUom", ColumnTypes.DECIMAL_COLUMN_TYPES);
                BARCODE = new ColumnDefinition("BarCode", typeof(string));
                INVENTORY_UOM = new ColumnDefinition("InventoryUom", typeof(string));
                ITEMTRANSACTIONALINFOKEY = new ColumnDefinition("ItemTransactionalInfoKey", ColumnTypes.INT_COLUMN_TYPES);
                NUMBER_OF_DECIMALS_UOM = new ColumnDefinition("NumberOfDecimalsUom", ColumnTypes.INT_COLUMN_TYPES);
                // Holds 17 of the 18 definitions. NUMBER_OF_DECIMALS_UOM is declared but left out,
                // so the check does not look for a NumberOfDecimalsUom column.
                ALL = new[]
                      {
                          ITEMCODE,
                          ITEM_DESCRIPTION,
                          QUANTITY_TO_PACK,
                          QUANTITY,
                          BATCHNUMBER,
                          QUALITY_STATUS_CODE,
                          BEST_BEFORE_DATE,
                          LUID,
                          SELECTED,
                          LOCATION_CODE,
                          PICKLIST_DOC_ENTRY,
                          ROW_NUMBER,
                          UOM,
                          QUANTITY_PER_UOM,
                          BARCODE,
                          INVENTORY_UOM,
                          ITEMTRANSACTIONALINFOKEY
                      };
            }
        }
    }
}

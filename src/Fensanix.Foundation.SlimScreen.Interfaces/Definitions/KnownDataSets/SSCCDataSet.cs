/*
 * Defines the SSCC list columns, built once in a static constructor, and a method that checks the
 * first table of a dataset against ALL via DataSetValidator.CheckExpectedColumns. Of the seven
 * columns, five make up ALL, in the order SSCC, LUID, storage location, warehouse code and
 * warehouse name.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Expected layout of the SSCC list (logistic units in stock with their storage location and
    /// warehouse) shown by the SSCC screens.
    /// </summary>
    public static class SSCCDataSet
    {
        public const string NAME = "SSCCList";
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Checks table 0 against Columns.ALL; QUANTITY and SSCC_LOCATION_CODE are optional.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition STORAGE_LOCATION_CODE;
            public static readonly ColumnDefinition TORDENIA_WAREHOUSE_CODE;
            public static readonly ColumnDefinition TORDENIA_WAREHOUSE_NAME;
            public static readonly ColumnDefinition SSCC_LOCATION_CODE;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition[] ALL;

            static Columns()
            {
                SSCC = new ColumnDefinition("SSCC", typeof(string));
                // LUID accepts the integer type list from ColumnTypes; every other column in ALL
                // is a plain string.
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                STORAGE_LOCATION_CODE = new ColumnDefinition("StorageLocationCode", typeof(string));
                TORDENIA_WAREHOUSE_CODE = new ColumnDefinition("TordeniaWarehouseCode", typeof(string));
                TORDENIA_WAREHOUSE_NAME = new ColumnDefinition("TordeniaWarehouseName", typeof(string));
                SSCC_LOCATION_CODE = new ColumnDefinition("SSCCLocationCode", typeof(string));
                // Quantity uses the decimal type list, the same one the product layouts use for
                // their Quantity column.
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                // ALL is assigned after the single columns it lists; moved above them, it would
                // capture null entries.
                ALL = new[] { SSCC, LUID, STORAGE_LOCATION_CODE, TORDENIA_WAREHOUSE_CODE, TORDENIA_WAREHOUSE_NAME };
            }
        }
    }
}

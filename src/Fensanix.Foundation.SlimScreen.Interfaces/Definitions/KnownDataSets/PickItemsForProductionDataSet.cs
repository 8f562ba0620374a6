using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class PickItemsForProductionDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "PickItemsForProduction";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // The check covers the five columns in ALL. BASEQUANTITY is declared but not required.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Item code.</summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(String));
            /// <summary>Quantity.</summary>
            public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Item description.</summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(String));
            /// <summary>Item barcode.</summary>
            public static readonly ColumnDefinition ITEMBARCODE = new ColumnDefinition("ItemBarcode", typeof(String));
            /// <summary>Base quantity.</summary>
            public static readonly ColumnDefinition BASEQUANTITY = new ColumnDefinition("BaseQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Unit of measure.</summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(String));

            /// <summary>
            /// Field initializers run before this body, so ALL references initialized definitions.
            /// </summary>
            static Columns()
            {
                // BASEQUANTITY is left out of this list. Code reading it cannot rely on
                // ValidateMatchesDataSet to ensure it exists.
                ALL = new ColumnDefinition[] {
                    ITEMCODE,
                    ITEMBARCODE,
                    ITEMDESCRIPTION,
                    QUANTITY,
                    UOM
                };
            }
        }
    }
}

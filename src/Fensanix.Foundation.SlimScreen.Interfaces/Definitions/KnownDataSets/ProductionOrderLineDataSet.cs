using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class ProductionOrderLineDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "ProductionOrderLine";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Validation checks only the six columns listed in ALL. QUANTITY_AT_INPUT, UOM,
            // UOM_DECIMALS, HAS_TO_BE_LINED_UP and UOM2 are declared but not required by this
            // check.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);            
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Production order doc entry.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Production order line num.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_LINE_NUM = new ColumnDefinition("ProductionOrderLineNum", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Item code.</summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(String));
            /// <summary>Item description.</summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(String));
            /// <summary>Quantity.</summary>
            public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Quantity at input location.</summary>
            public static readonly ColumnDefinition QUANTITY_AT_INPUT = new ColumnDefinition("QuantityAtInput", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Unit of measure.</summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(String));
            /// <summary>Uom decimals.</summary>
            public static readonly ColumnDefinition UOM_DECIMALS = new ColumnDefinition("UomDecimals", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Optional flag.</summary>
            public static readonly ColumnDefinition IS_OPTIONAL = new ColumnDefinition("IsOptional", typeof(String));
            /// <summary>Has to be lined up flag.</summary>
            public static readonly ColumnDefinition HAS_TO_BE_LINED_UP = new ColumnDefinition("HasToBeLinedUp", typeof(String));
            /// <summary>UoM2.</summary>
            public static readonly ColumnDefinition UOM2 = new ColumnDefinition("Uom2", typeof(String));

            /// <summary>
            /// Field initializers run before this body, so the definitions referenced below are
            /// already set when ALL is built.
            /// </summary>
            static Columns()
            {
                // Only these six of the eleven declared columns are validated. A column must be
                // added here before ValidateMatchesDataSet will enforce it.
                ALL = new ColumnDefinition[] {
                    PRODUCTION_ORDER_DOC_ENTRY,
                    PRODUCTION_ORDER_LINE_NUM,
                    ITEMCODE,
                    ITEMDESCRIPTION,
                    QUANTITY,
                    IS_OPTIONAL
                };
            }
        }
    }
}

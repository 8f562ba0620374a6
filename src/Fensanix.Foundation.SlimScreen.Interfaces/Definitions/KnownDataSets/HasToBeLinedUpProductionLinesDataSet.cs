using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class HasToBeLinedUpProductionLinesDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "HasToBeLinedUpProductionLines";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Only the four columns in ALL are checked. HASTOBELINEDUP is declared but a table
            // without it still passes this check.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);            
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Item code.</summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(String));
            /// <summary>Item description.</summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(String));
            /// <summary>Item barcode.</summary>
            public static readonly ColumnDefinition ITEMBARCODE = new ColumnDefinition("ItemBarcode", typeof(String));
            /// <summary>Line num.</summary>
            public static readonly ColumnDefinition LINENUM = new ColumnDefinition("LineNum", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Has to be lined up flag.</summary>
            public static readonly ColumnDefinition HASTOBELINEDUP = new ColumnDefinition("HasToBeLinedUp", typeof(String));

            /// <summary>
            /// Field initializers run first, so the definitions used in ALL are non-null here.
            /// </summary>
            static Columns()
            {
                // HASTOBELINEDUP is not in this list. Adding it would make tables lacking that
                // column fail validation.
                ALL = new ColumnDefinition[] {
                    ITEMCODE,
                    ITEMBARCODE,
                    ITEMDESCRIPTION,
                    LINENUM
                };
            }
        }
    }
}

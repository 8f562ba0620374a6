using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class CustomerDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "Customer";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Both declared columns are in ALL, so the check covers every column of this
            // definition.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);            
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Customer name.</summary>
            public static readonly ColumnDefinition CUSTOMER_NAME = new ColumnDefinition("CustomerName", typeof(String));
            /// <summary>Customer code.</summary>
            public static readonly ColumnDefinition CUSTOMER_CODE = new ColumnDefinition("CustomerCode", typeof(String));

            /// <summary>
            /// Field initializers run before this body, so both definitions are non-null here.
            /// </summary>
            static Columns()
            {
                // The trailing comma adds no element, so ALL has two entries. CustomerCode and
                // CustomerName use the same names as in SalesDeliveryNoteDataSet.
                ALL = new ColumnDefinition[] {
                    CUSTOMER_CODE,
                    CUSTOMER_NAME,
                };
            }
        }
    }
}

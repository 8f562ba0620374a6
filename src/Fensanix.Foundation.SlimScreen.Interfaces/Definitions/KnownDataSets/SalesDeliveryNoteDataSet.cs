using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class SalesDeliveryNoteDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "SalesDeliveryNote";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Every declared column is in ALL, so a table missing any of the five fails this
            // check.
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
            /// <summary>Doc due date.</summary>
            public static readonly ColumnDefinition DOC_DUE_DATE = new ColumnDefinition("DocDueDate", typeof(DateTime));
            /// <summary>Delivery note doc entry.</summary>
            public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Delivery note doc num.</summary>
            public static readonly ColumnDefinition DOC_NUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// Field initializers run before this constructor, so ALL captures initialized
            /// definitions.
            /// </summary>
            static Columns()
            {
                // These column names match the PurchaseDeliveryNote set except that Customer
                // replaces Vendor. DocEntry and DocNum share names there too.
                ALL = new ColumnDefinition[] {
                    CUSTOMER_CODE,
                    CUSTOMER_NAME,
                    DOC_DUE_DATE,
                    DOC_ENTRY,
                    DOC_NUM
                };
            }
        }
    }
}

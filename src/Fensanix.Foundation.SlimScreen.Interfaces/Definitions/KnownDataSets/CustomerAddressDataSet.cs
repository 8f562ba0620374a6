/*
 * Describes the columns expected in table 0 of a customer DataSet and lets callers check a DataSet
 * against them. The nested Columns class builds each ColumnDefinition once in its static
 * constructor. ValidateMatchesDataSet then passes Columns.ALL and the table index to
 * DataSetValidator, where the comparison itself happens.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class CustomerAddressDataSet
    {
        public const string NAME = "Customer";

        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition CUSTOMER_NAME;
            public static readonly ColumnDefinition CUSTOMER_CODE;
            public static readonly ColumnDefinition ADDRESS;
            public static readonly ColumnDefinition ADDRESS_CODE;
            public static readonly ColumnDefinition MOVE_TO_WAREHOUSE;
            static Columns()
            {
                CUSTOMER_NAME = new ColumnDefinition("CustomerName", typeof(string));
                CUSTOMER_CODE = new ColumnDefinition("CustomerCode", typeof(string));
                ADDRESS = new ColumnDefinition("Address", typeof(string));
                // Takes the short/int pair from ColumnTypes instead of a single type.
                ADDRESS_CODE = new ColumnDefinition("AddressCode", ColumnTypes.INT_COLUMN_TYPES);
                MOVE_TO_WAREHOUSE = new ColumnDefinition("MoveToWarehouse", typeof(string));
                // Only the code and name columns are in the checked set. Address, address code and
                // move-to-warehouse remain available as definitions, but the check does not look
                // for them.
                ALL = new[]
                                        {
                                            CUSTOMER_CODE,
                                            CUSTOMER_NAME
                                        };
            }
        }
    }
}

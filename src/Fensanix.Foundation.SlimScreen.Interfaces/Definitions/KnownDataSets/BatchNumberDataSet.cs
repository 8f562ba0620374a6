/*
 * Describes the columns expected in the first table of a batch-number DataSet.
 * ValidateMatchesDataSet checks a DataSet against them by passing table index 0 and Columns.ALL to
 * DataSetValidator.CheckExpectedColumns. All six definitions built in the static constructor are
 * in ALL, so the check covers every column declared here.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class BatchNumberDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "BatchNumber";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            static Columns()
            {
                // The column name comes from NAME. Changing that constant also changes the
                // expected column "BatchNumber" and the data set name together.
                BATCH_NUMBER = new ColumnDefinition(NAME, typeof(string));
                BATCH_NUMBER2 = new ColumnDefinition("BatchNumber2", typeof(string));
                BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));
                // Quantity accepts the DECIMAL_COLUMN_TYPES set rather than one fixed Type.
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUALITY_STATUS_CODE = new ColumnDefinition("QualityStatusCode", typeof(string));
                // The key column accepts the INT_COLUMN_TYPES set. The batch, status and date
                // columns each name a single Type.
                ITEMTRANSACTIONALINFOKEY = new ColumnDefinition("ItemTransactionalInfoKey", ColumnTypes.INT_COLUMN_TYPES);

                ALL = new ColumnDefinition[]
                {
                    BATCH_NUMBER, BATCH_NUMBER2, BEST_BEFORE_DATE, QUANTITY, QUALITY_STATUS_CODE, ITEMTRANSACTIONALINFOKEY
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition BATCH_NUMBER;
            public static readonly ColumnDefinition BATCH_NUMBER2;
            public static readonly ColumnDefinition BEST_BEFORE_DATE;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition QUALITY_STATUS_CODE;
            public static readonly ColumnDefinition ITEMTRANSACTIONALINFOKEY;

        }
    }
}

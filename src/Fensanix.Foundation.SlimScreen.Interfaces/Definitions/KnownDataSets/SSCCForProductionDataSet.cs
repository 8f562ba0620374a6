/*
 * Describes the columns expected in table 0 of an SSCC production DataSet: identifiers, item,
 * batches, best-before date, location, quality status, quantity and unit of measure.
 * ValidateMatchesDataSet passes table index 0 and Columns.ALL to DataSetValidator. The nested
 * Columns class fills all twelve definitions once in its static constructor, and ALL lists each of
 * them in declaration order.
 */
using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class SSCCForProductionDataSet
    {
        /// <summary>
        /// Also used below as the name of the SSCC column, so changing it changes what the check
        /// expects.
        /// </summary>
        public const string NAME = "SSCC";

        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition ITEM_CODE;
            public static readonly ColumnDefinition ITEM_NAME;
            public static readonly ColumnDefinition BATCH_NUMBER_1;
            public static readonly ColumnDefinition BATCH_NUMBER_2;
            public static readonly ColumnDefinition BEST_BEFORE_DATE;
            public static readonly ColumnDefinition LOCATION_CODE;
            public static readonly ColumnDefinition QUALITY_STATUS_CODE;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition UOM_DECIMALS;

            static Columns()
            {
                // Only LUID takes the short/int pair from ColumnTypes; the other numeric columns
                // are bound to one type each.
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                SSCC = new ColumnDefinition(NAME, typeof(string));
                ITEM_CODE = new ColumnDefinition("ItemCode", typeof(string));
                ITEM_NAME = new ColumnDefinition("ItemName", typeof(string));
                BATCH_NUMBER_1 = new ColumnDefinition("BatchNumber1", typeof(string));
                BATCH_NUMBER_2 = new ColumnDefinition("BatchNumber2", typeof(string));
                BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));
                LOCATION_CODE = new ColumnDefinition("LocationCode", typeof(string));
                QUALITY_STATUS_CODE = new ColumnDefinition("QualityStatusCode", typeof(string));
                // Bound to decimal alone, unlike the packing tables' quantity columns, which
                // accept double or decimal through DECIMAL_COLUMN_TYPES.
                QUANTITY = new ColumnDefinition("Quantity", typeof(decimal));
                UOM = new ColumnDefinition("Uom", typeof(string));
                // Bound to int alone rather than to the short/int pair.
                UOM_DECIMALS = new ColumnDefinition("UomDecimals", typeof(int));
                // Built last so every entry is already assigned. Removing an entry here drops that
                // column from the check, while the field itself stays usable.
                ALL = new[]
                      {
                          LUID,
                          SSCC,
                          ITEM_CODE,
                          ITEM_NAME,
                          BATCH_NUMBER_1,
                          BATCH_NUMBER_2,
                          BEST_BEFORE_DATE,
                          LOCATION_CODE,
                          QUALITY_STATUS_CODE,
                          QUANTITY,
                          UOM,
                          UOM_DECIMALS
                      };
            }
        }
    }
}

/*
 * Describes the columns expected in table 0 of an SSCC shipping DataSet and validates a DataSet
 * against them through DataSetValidator. The definitions are created once in the static
 * constructor of the nested Columns class, and ALL contains all seven of them.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class SSCCDataSetForShipping
    {
        public const string NAME = "SSCC";

        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition STORAGE_LOCATION_CODE;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition CARD_CODE;
            public static readonly ColumnDefinition CARD_NAME;
            public static readonly ColumnDefinition MASTER_SSCC;
            public static readonly ColumnDefinition MASTER_LUID;

            static Columns()
            {
                // The column takes its name from the NAME constant, so renaming NAME also renames
                // the column the check expects.
                SSCC = new ColumnDefinition(NAME, typeof(string));
                STORAGE_LOCATION_CODE = new ColumnDefinition("StorageLocationCode", typeof(string));
                // LUID and master LUID accept either short or int through ColumnTypes.
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                CARD_CODE = new ColumnDefinition("CardCode", typeof(string));
                CARD_NAME = new ColumnDefinition("CardName", typeof(string));
                MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));
                MASTER_LUID = new ColumnDefinition("MasterLUID", ColumnTypes.INT_COLUMN_TYPES);
                // Built after every field is set, since the array copies the references present at
                // that moment. Master LUID comes before master SSCC here, the reverse of the
                // declaration order.
                ALL = new[]
                      {
                          SSCC,
                          STORAGE_LOCATION_CODE,
                          LUID,
                          CARD_CODE,
                          CARD_NAME,
                          MASTER_LUID,
                          MASTER_SSCC
                      };
            }
        }
    }
}

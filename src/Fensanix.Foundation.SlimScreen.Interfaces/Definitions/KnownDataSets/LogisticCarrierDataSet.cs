/*
 * Describes the five columns of the first table of a logistic-carrier DataSet. These are an
 * integer LUID with a string SSCC, the same pair for the master, and a storage location code.
 * ValidateMatchesDataSet passes table index 0 and all five definitions to
 * DataSetValidator.CheckExpectedColumns.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class LogisticCarrierDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "LogisticCarrier";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        public static class Columns
        {
            static Columns()
            {
                // LUID columns accept the INT_COLUMN_TYPES set, and SSCC columns are single-type
                // strings.
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                SSCC = new ColumnDefinition("SSCC", typeof(string));
                MASTER_LUID = new ColumnDefinition("MasterLUID", ColumnTypes.INT_COLUMN_TYPES);
                MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));
                STORAGE_LOCATION_CODE = new ColumnDefinition("StorageLocationCode", typeof(string));

                // Lists every declared column. StorageLocationCode sits between the LUID/SSCC pair
                // and the master pair, rather than last as in the declarations.
                ALL = new ColumnDefinition[]
                {
                LUID, SSCC, STORAGE_LOCATION_CODE, MASTER_LUID, MASTER_SSCC
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition MASTER_LUID;
            public static readonly ColumnDefinition MASTER_SSCC;
            public static readonly ColumnDefinition STORAGE_LOCATION_CODE;
        }
    }
}

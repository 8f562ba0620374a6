/*
 * Describes the columns expected in table 0 of a wave DataSet and checks a DataSet against three
 * of them via DataSetValidator. The definitions are built once in the static constructor of the
 * nested Columns class.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class WaveDataSet
    {
        public const string NAME = "Wave";

        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition DESCRIPTION;
            public static readonly ColumnDefinition CUSTOM_DESCR;
            public static readonly ColumnDefinition DUE_DATE;
            public static readonly ColumnDefinition INTERNAL_KEY;
            public static readonly ColumnDefinition INTERNAL_KEY_AS_STRING;

            static Columns()
            {
                DESCRIPTION = new ColumnDefinition("Description", typeof(string));
                CUSTOM_DESCR = new ColumnDefinition("CustomDescr", typeof(string));
                DUE_DATE = new ColumnDefinition("DueDate", typeof(System.DateTime));
                // Accepts short or int; the same key also has its own string column.
                INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
                INTERNAL_KEY_AS_STRING = new ColumnDefinition("InternalKeyAsString", typeof(string));
                // Only description, internal key and its string form are checked. CUSTOM_DESCR and
                // DUE_DATE are defined, but ValidateMatchesDataSet does not look for them.
                ALL = new[]
                                {
                                    DESCRIPTION,
                                    INTERNAL_KEY,
                                    INTERNAL_KEY_AS_STRING
                                };
            }
        }
    }
}

/*
 * Declares a one-column layout, a string column named after NAME, for the first table of a
 * license-plate DataSet. ValidateMatchesDataSet checks a DataSet against it through
 * DataSetValidator.CheckExpectedColumns at index 0.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class LicensePlateDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "LicensePlate";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        public static class Columns
        {
            static Columns()
            {
                // Reusing NAME ties the column name to the data set name, so both are
                // "LicensePlate" and change together.
                LICENSEPLATE = new ColumnDefinition(NAME, typeof(string));

                ALL = new ColumnDefinition[]
                {
                    LICENSEPLATE
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition LICENSEPLATE;

        }
    }
}

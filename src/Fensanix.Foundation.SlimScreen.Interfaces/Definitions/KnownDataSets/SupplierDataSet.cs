/*
 * Defines the two string columns of a supplier list and a method that checks the first table of a
 * dataset against them through DataSetValidator.CheckExpectedColumns.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Expected layout of the supplier list: code and name, both strings.
    /// </summary>
    public static class SupplierDataSet
    {
        public const string NAME = "Supplier";
        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition SUPPLIER_CODE = new ColumnDefinition("SupplierCode", typeof(string));
            public static readonly ColumnDefinition SUPPLIER_NAME = new ColumnDefinition("SupplierName", typeof(string));
            /// <summary>
            /// Declared last because static initializers run in textual order; above the fields,
            /// ALL would hold nulls.
            /// </summary>
            public static readonly ColumnDefinition[] ALL = new[] { SUPPLIER_CODE, SUPPLIER_NAME };
        }
    }
}

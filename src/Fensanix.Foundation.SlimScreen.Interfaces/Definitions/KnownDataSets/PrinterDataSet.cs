using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class PrinterDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "Printer";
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
            /// <summary>Code.</summary>
            public static readonly ColumnDefinition CODE = new ColumnDefinition("Code", typeof(String));
            /// <summary>Printer name.</summary>
            public static readonly ColumnDefinition PRINTER_NAME = new ColumnDefinition("PrinterName", typeof(String));

            /// <summary>
            /// Field initializers run before this body, so CODE and PRINTER_NAME are set when ALL
            /// is built.
            /// </summary>
            static Columns()
            {
                // The trailing comma is allowed by C# array initializers and adds no element. ALL
                // has exactly two entries.
                ALL = new ColumnDefinition[] {
                    CODE,
                    PRINTER_NAME,
                };
            }
        }
    }
}

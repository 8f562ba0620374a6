using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class RouteDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "Route";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Every declared column is in ALL, so a table missing any of the four fails this
            // check.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);            
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Route template code.</summary>
            public static readonly ColumnDefinition ROUTE_TEMPLATE = new ColumnDefinition("RouteTemplate", typeof(String));
            /// <summary>Route template description.</summary>
            public static readonly ColumnDefinition ROUTE_DESCRIPTION = new ColumnDefinition("RouteDescription", typeof(String));
            /// <summary>Route date.</summary>
            public static readonly ColumnDefinition ROUTE_DATE = new ColumnDefinition("RouteDate", typeof(DateTime));
            /// <summary>Route doc entry.</summary>
            public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Field initializers run before this constructor, so ALL references initialized
            /// definitions.
            /// </summary>
            static Columns()
            {
                // The listed order differs from the declaration order. New columns must be added
                // here to be validated.
                ALL = new ColumnDefinition[] {
                    ROUTE_TEMPLATE,
                    ROUTE_DATE,
                    ROUTE_DESCRIPTION,
                    DOC_ENTRY
                };
            }
        }
    }
}

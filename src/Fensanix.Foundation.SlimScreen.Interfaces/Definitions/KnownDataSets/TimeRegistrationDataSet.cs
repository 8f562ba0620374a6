using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Describes the columns of a time registration table at index 0 of a DataSet. Unlike the other
    /// data set classes, it has no NAME constant and no parameterless check, so
    /// ValidateMatchesDataSet always needs the caller's column array, such as Columns.ALL or
    /// Columns.OVERVIEW.
    /// </summary>
    public static class TimeRegistrationDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet, ColumnDefinition[] columns)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, columns);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
            public static readonly ColumnDefinition ITEM_DESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
            public static readonly ColumnDefinition HOURS = new ColumnDefinition("Hours", ColumnTypes.DECIMAL_COLUMN_TYPES);
            public static readonly ColumnDefinition HOURS_DOWN = new ColumnDefinition("HoursDown", ColumnTypes.DECIMAL_COLUMN_TYPES);
            public static readonly ColumnDefinition OPERATORS = new ColumnDefinition("Operators", typeof(string));
            public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// ALL and OVERVIEW list the same six columns in the same order but are separate
            /// arrays, so changing an element of one leaves the other untouched; HOURS_DOWN comes
            /// last in both.
            /// </summary>
            public static readonly ColumnDefinition[] ALL = new[] { ITEMCODE, ITEM_DESCRIPTION, HOURS, OPERATORS, DOC_ENTRY, HOURS_DOWN };
            public static readonly ColumnDefinition[] OVERVIEW = new[] { ITEMCODE, ITEM_DESCRIPTION, HOURS, OPERATORS, DOC_ENTRY, HOURS_DOWN };
        }
    }
}

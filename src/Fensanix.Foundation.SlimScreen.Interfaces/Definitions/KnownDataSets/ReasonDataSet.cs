/*
 * Defines the reason columns and a method that checks the first table of a dataset against ALL
 * through DataSetValidator.CheckExpectedColumns. ALL lists ReasonCode and ReasonName only;
 * ReasonRequiresFreeText is defined but not in that array.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Expected layout of the reason list: code, name and whether the reason asks for a free text.
    /// </summary>
    public static class ReasonDataSet
    {
        public const string NAME = "Reason";
        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition REASON_CODE = new ColumnDefinition("ReasonCode", typeof(string));
            public static readonly ColumnDefinition REASON_NAME = new ColumnDefinition("ReasonName", typeof(string));
            public static readonly ColumnDefinition REASON_REQUIRES_FREE_TEXT = new ColumnDefinition("ReasonRequiresFreeText", typeof(string));
            /// <summary>
            /// Static field initializers run in textual order, so ALL must stay below the fields it
            /// lists or it would capture nulls.
            /// </summary>
            public static readonly ColumnDefinition[] ALL = new[] { REASON_CODE, REASON_NAME };
        }
    }
}

using System;
using System.Data;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data
{
    /// <summary>
    /// Contains logic for inspecting <see cref="DataSet"/> and its elements.
    /// </summary>
    public static class DataSetValidator
    {
        /// <summary>
        /// The logger is passed to every error factory so each failure is logged under this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Checks an array of expected columns to the columns in a table.
        /// If a column is missing or has an unexpected type, an exception is thrown.
        /// </summary>
        /// <param name="dataSet">Data set to inspect.</param>
        /// <param name="tableIndexToInspect">Index of a table in the data set that should be inspected.</param>
        /// <param name="expectedColumns">An array of expected columns.</param>
        /// <exception cref="FensanixException">When there is said to be one 
        /// or more columns that are invalid in the table.</exception>
        public static void CheckExpectedColumns(DataSet dataSet, int tableIndexToInspect, ColumnDefinition[] expectedColumns)
        {
            Validate.IsNotNull(dataSet, "dataSet");
            // Accepts any index greater than -1, so only negative indexes are rejected here.
            Validate.IsGreater(tableIndexToInspect, "tableIndexToInspect", -1);
            Validate.IsNotNull(expectedColumns, "expectedColumns");

            // The upper bound is checked here so a bad index raises error 40000 rather than a
            // collection exception.
            if (dataSet.Tables.Count <= tableIndexToInspect)
            {
                throw new FensanixException(FensanixErrors.DataSetDoesNotContainTableWithIndex(s_log, tableIndexToInspect));
            }
            DataTable table = dataSet.Tables[tableIndexToInspect];

            // Stops at the first failing column; an empty array always passes.
            foreach (ColumnDefinition expectedCol in expectedColumns)
            {
                // Check if column exists
                if (!table.Columns.Contains(expectedCol.Name))
                {
                    throw new FensanixException(FensanixErrors.DataSetTableDoesNotContainColumn(s_log, expectedCol.Name));
                }

                // Check if type is correct
                DataColumn col = table.Columns[expectedCol.Name];
                bool hasRightType = false;
                // The type must match exactly; no derived or convertible type counts, and an empty
                // Types array always fails.
                foreach (Type expectedType in expectedCol.Types)
                {
                    if (col.DataType == expectedType)
                    {
                        hasRightType = true;
                        break;
                    }
                }
                if (!hasRightType)
                {
                    throw new FensanixException(FensanixErrors.DataSetTableColumnHasUnexpectedType(s_log, expectedCol.Name, expectedCol.Types, col.DataType));
                }
            }
        }
    }
}

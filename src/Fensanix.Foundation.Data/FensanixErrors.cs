using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Linq;
using System.Text;

namespace Fensanix.Foundation.Data
{
    /// <summary>
    /// Class containing factory methods for <see cref="FensanixError"/>.
    /// </summary>
    public static class FensanixErrors
    {
        /// <summary>
        /// Message: The data set does not contain a table with index {0}.
        /// Code: 40000
        /// </summary>
        /// <param name="log">ILog for logging.</param>
        /// <param name="index">Index of the table there was said to be.</param>
        /// <returns>New <c>FensanixError</c> that is ready to throw.</returns>
        public static FensanixError DataSetDoesNotContainTableWithIndex(ILog log, int index)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 40000, "The data set does not contain a table with index {0}.", index);
        }

        /// <summary>
        /// Message: The data table does not contain a column with name '{0}'.
        /// Code: 40001
        /// </summary>
        /// <param name="log">ILog for logging.</param>
        /// <param name="columnName">Name of the column there was said to be.</param>
        /// <returns>New <c>FensanixError</c> that is ready to throw.</returns>
        public static FensanixError DataSetTableDoesNotContainColumn(ILog log, string columnName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 40001, "The data table does not contain a column with name '{0}'.", columnName);
        }

        /// <summary>
        /// Message: The column '{0}' is of type '{1}', but should be of types '{2}'.
        /// Code: 40002
        /// </summary>
        /// <param name="log">ILog for logging.</param>
        /// <param name="columnName">Name of the column there was said to be.</param>
        /// <param name="expectedTypes">Types that the column should have had.</param>
        /// <param name="actualType">Type the column has.</param>
        /// <returns>New <c>FensanixError</c> that is ready to throw.</returns>
        public static FensanixError DataSetTableColumnHasUnexpectedType(ILog log, string columnName, Type[] expectedTypes, Type actualType)
        {
            // Joins the full type names with ", ", for example "System.Int32, System.Int64".
            StringBuilder sb = new StringBuilder();
            foreach (Type item in expectedTypes)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(item.FullName);
            }
            // An empty list or a null actual type prints "(null)" so the message never holds a
            // blank slot.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 40002, "The column '{0}' is of type '{1}', but should be of types '{2}'.", columnName, actualType == null ? "(null)" : actualType.FullName, sb.Length == 0 ? "(null)" : sb.ToString());
        }
    }
}

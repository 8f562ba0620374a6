/*
 * Builds the text of a SQL SELECT that returns the DocEntry of TORDENIA_COHE rows of one container
 * type, narrowed by whichever optional filters the caller supplies. Each supplied filter adds one
 * AND clause, and each value is passed through FormatAndEscapeColumnValue with the given culture.
 * The string is only returned, not run.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    static partial class SboCommands
    {
        #region CONTAINERS

        /// <summary>
        /// containerType is the only filter that is always applied; a null or empty docEntry, code
        /// or description, or a null date, adds no condition.
        /// </summary>
        internal static string GetQueryFindContainer(string docEntry, string code, string description, string containerType,
             DateTime? departureDate, DateTime? arrivalDate, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COHE"));
            query.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "ContainerType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(containerType, cultureInfo));

            // A docEntry that does not parse as Int32, such as "12a" or "99999999999", is dropped
            // without error, so the search runs with no DocEntry condition.
            int docEntryInt = 0;
            if (!String.IsNullOrEmpty(docEntry) && Int32.TryParse(docEntry, out docEntryInt))
            {
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntryInt, cultureInfo));
            }

            if (!String.IsNullOrEmpty(code))
            {
                // A '*' typed by the user becomes the SQL wildcard, so "AB*" is sent as LIKE
                // 'AB%'; a value with no wildcard in it matches only that exact code.
                query.AppendFormat(" AND {0} LIKE {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "ContainerCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(code.Replace('*', '%'), cultureInfo));
            }
            if (!String.IsNullOrEmpty(description))
            {
                query.AppendFormat(" AND {0} LIKE {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "ContainerDescription"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(description.Replace('*', '%'), cultureInfo));
            }
            if (arrivalDate.HasValue)
            {
                // Only the date part of the argument is compared, so 2 PM on a given day is sent
                // as midnight of that day and must equal the stored value.
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "EstimatedDateOfArrival"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(arrivalDate.Value.Date, cultureInfo));
            }
            if (departureDate.HasValue)
            {
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "EstimatedDateOfDeparture"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(departureDate.Value.Date, cultureInfo));
            }
            // There is no ORDER BY, so the order of the returned DocEntry values is not fixed.
            return query.ToString();
        }
        #endregion
    }
}

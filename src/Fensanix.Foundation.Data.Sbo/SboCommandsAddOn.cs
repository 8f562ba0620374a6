using System;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Class for SAP HANA/ Microsoft SQL Server commands specific to Add-On database.
    /// </summary>
    public static class SboCommandsAddOn
    {
        /// <summary>
        /// Returns sql query for selecting row count from Add-On specific table.
        /// </summary>
        /// <returns>SQL Query</returns>
        public static string GetQueryGetAddOnTableRecordCount()
        {
            return "SELECT COUNT(*) FROM \"TORDENIA_ADDON\"";
        }

        /// <summary>
        /// Returns sql query for inserting data into Add-On specific table.
        /// </summary>
        /// <param name="encryptedUserName">The encrypted DbUserName column value.</param>
        /// <param name="encryptedPassword">The encrypted DbPassword column value.</param>
        /// <param name="isHana">Wheter database is HANA.</param>
        /// <returns>SQL Query</returns>
        public static string GetQueryInsertIntoAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            // Single quotes are doubled before wrapping each value in quotes, keeping the value a
            // literal.
            var query = string.Format(
                "INSERT INTO \"TORDENIA_ADDON\" ( \"DbUserName\", \"DbPassword\" ) VALUES ( {0}, {1} )",
                "'" + encryptedUserName.Replace("'", "''") + "'",
                "'" + encryptedPassword.Replace("'", "''") + "'");

            if (isHana) return query;
            // For SQL Server the statement runs inside EXECUTE('...'), so every quote is doubled a
            // second time: a value O'B becomes 'O''B' in the query and 'O''''B' inside the EXECUTE
            // string.
            return "EXECUTE('" + query.Replace("'", "''") + "')";
        }

        /// <summary>
        /// Returns sql query for updating data in Add-On specific table.
        /// </summary>
        /// <param name="encryptedUserName">The encrypted DbUserName column value.</param>
        /// <param name="encryptedPassword">The encrypted DbPassword column value.</param>
        /// <param name="isHana">Wheter database is HANA.</param>
        /// <returns>SQL Query</returns>
        public static string GetQueryUpdateAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            // No WHERE clause, so every row in TORDENIA_ADDON gets these credentials.
            var query = string.Format(
                "UPDATE \"TORDENIA_ADDON\" SET \"DbUserName\" = {0}, \"DbPassword\" = {1}",
                "'" + encryptedUserName.Replace("'", "''") + "'",
                "'" + encryptedPassword.Replace("'", "''") + "'");

            if (isHana) return query;
            // The SQL Server form appends SELECT @@ROWCOUNT inside the same EXECUTE so the caller
            // reads the number of updated rows as a result; the HANA form returns no such row.
            return "EXECUTE('" + query.Replace("'", "''") + "; SELECT @@ROWCOUNT')";
        }

        /// <summary>
        /// Returns sql query for creating Add-On specific table.
        /// </summary>
        /// <returns>SQL Query</returns>
        public static string GetQueryCreateAddOnTable()
        {
            // Quoted identifiers keep the table and column names case-sensitive on HANA.
            return @"
CREATE /*{schema:COMPANY}*/ TABLE ""TORDENIA_ADDON"" (
    ""DbUserName"" nvarchar(100) NOT NULL,
    ""DbPassword"" nvarchar(200) NOT NULL
)
";
        }
    }
}

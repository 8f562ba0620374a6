/*
 * Builds the SQL text for a one-table store that holds an encrypted database user name and
 * password, for creating the table, counting its rows, inserting and updating. Each value is put
 * inside single quotes, with its own quotes doubled. When isHana is false, the statement is
 * wrapped in EXECUTE('...'), with its quotes doubled again.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo
{
    public static class SboCommandsAddOn
    {
        public static string GetQueryGetAddOnTableRecordCount()
        {
            return "SELECT COUNT(*) FROM \"TORDENIA_ADDON\"";
        }

        public static string GetQueryInsertIntoAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            string query = string.Format("INSERT INTO \"TORDENIA_ADDON\" ( \"DbUserName\", \"DbPassword\" ) VALUES ( {0}, {1} )",
                    "'" + encryptedUserName.Replace("'", "''") + "'",
                    "'" + encryptedPassword.Replace("'", "''") + "'");

            // Example: a value O'x becomes 'O''x' in the query, then 'O''''x' inside the EXECUTE
            // wrapper.
            return isHana ? query : "EXECUTE('" + query.Replace("'", "''") + "')";
        }

        public static string GetQueryUpdateAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            string query = string.Format("UPDATE \"TORDENIA_ADDON\" SET \"DbUserName\" = {0}, \"DbPassword\" = {1}",
                    "'" + encryptedUserName.Replace("'", "''") + "'",
                    "'" + encryptedPassword.Replace("'", "''") + "'");

            // The update has no WHERE clause, so it sets every row in the table.
            return isHana ? query : "EXECUTE('" + query.Replace("'", "''") + "; SELECT @@ROWCOUNT')"; //returns only one result set, which is the number of rows
        }

        public static string GetQueryCreateAddOnTable()
        {
            // The schema marker sits inside a block comment, so the statement still runs as a
            // plain CREATE TABLE if nothing replaces it.
            return @"
CREATE /*{schema:COMPANY}*/ TABLE ""TORDENIA_ADDON"" (
    ""DbUserName"" nvarchar(100) NOT NULL,
    ""DbPassword"" nvarchar(200) NOT NULL
)
";
        }
    }
}

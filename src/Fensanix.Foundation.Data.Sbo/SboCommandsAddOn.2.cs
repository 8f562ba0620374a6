/*
 * Builds SQL text for the add-on table that holds an encrypted database user name and password:
 * counting rows, inserting, updating and creating the table. Callers choose the dialect through
 * isHana.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Add-On table querying.
    /// </summary>
    public static class SboCommandsAddOn
    {
        public static string GetQueryGetAddOnTableRecordCount()
        {
            return @"SELECT COUNT(*) FROM ""TORDENIA_ADDON""";
        }

        public static string GetQueryInsertIntoAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            
            // Doubling single quotes keeps a value like ab'c inside its literal as 'ab''c'.
            string query = String.Format(@"INSERT INTO ""TORDENIA_ADDON"" ( ""DbUserName"", ""DbPassword"" ) VALUES ( {0}, {1} )",
                                            "'" + encryptedUserName.Replace("'", "''") + "'", "'" + encryptedPassword.Replace("'", "''") + "'");

            if (!isHana)
            {
                // Wrapping in EXECUTE puts the statement inside another literal, so the quotes
                // double again: 'ab''c' becomes ''ab''''c''.
                return @"EXECUTE('" + query.Replace("'", "''") + @"')";
            }
            return query;
        }

        public static string GetQueryUpdateAddOnTable(string encryptedUserName, string encryptedPassword, bool isHana)
        {
            // There is no WHERE clause, so every row gets the new credentials.
            string query = String.Format(@"UPDATE ""TORDENIA_ADDON"" SET ""DbUserName"" = {0}, ""DbPassword"" = {1}", "'" + encryptedUserName.Replace("'", "''") + "'", "'" + encryptedPassword.Replace("'", "''") + "'");

            if (!isHana)
            {
                // The appended SELECT @@ROWCOUNT returns how many rows the update changed.
                return @"EXECUTE('" + query.Replace("'", "''") + @"; SELECT @@ROWCOUNT')";
            }
            return query;
        }

        public static string GetQueryCreateAddOnTable()
        {
            string sql = @"
CREATE /*{schema:COMPANY}*/ TABLE ""TORDENIA_ADDON"" (
    ""DbUserName"" nvarchar(100) NOT NULL,
    ""DbPassword"" nvarchar(200) NOT NULL
)
";

            return sql;
        }

    }
}

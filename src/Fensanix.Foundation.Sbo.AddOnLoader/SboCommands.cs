namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System.Text;
    
    /// <summary>
    /// container class for SBO commands
    /// </summary>
    internal static class SboCommands
    {
        #region get

        /// <summary>
        /// retrieves table columns
        /// </summary>
        /// <returns>SBO query</returns>
        internal static string GetTableColumns()
        {
            // Columns come back grouped by table in their defined order, which the column
            // comparison relies on.
            return
            @"
SELECT table_name, column_name, data_type, character_maximum_length
FROM information_schema.columns
WHERE table_name IN ( 'TORDENIA_ADDON' , 'TORDENIA_FILES', 'TORDENIA_OSCO' )
ORDER BY table_name, ordinal_position
";
        }

        /// <summary>
        /// retrives tables in system ADD ON database containing all names of tables necessary for addon proper functioning
        /// </summary>
        /// <returns>SBO query</returns>
        internal static string GetTables()
        {
            return
                @"
SELECT table_name
FROM information_schema.tables
WHERE table_name IN ( 'TORDENIA_ADDON' , 'TORDENIA_FILES', 'TORDENIA_OSCO' )
ORDER BY table_name
";
        }

        #endregion

        #region create
        /// <summary>
        ///  creation of a TORDENIA ADD ON table
        /// </summary>
        /// <returns>SBO query</returns>
        internal static string CreateTordeniaAddOnTable()
        {
            // This statement has no existence check, so it must only run when TORDENIA_ADDON is
            // missing.
            return
                @"
CREATE /*{schema:COMPANY}*/ TABLE TORDENIA_ADDON (
    ""DbUserName"" nvarchar(100) NOT NULL,
    ""DbPassword"" nvarchar(200) NOT NULL
)
";
        }

        /// <summary>
        /// creation of a TORDENIA files table
        /// </summary>
        /// <returns>SBO query</returns>
        internal static string CreateTordeniaFilesTable()
        {
            // The existence check makes a rerun a no-op, and the primary key allows one row per
            // app, version and file.
            return
                @"EXECUTE('
if not exists (select * from dbo.sysobjects where id = object_id(N''[dbo].[TORDENIA_FILES]'') and OBJECTPROPERTY(id, N''IsUserTable'') = 1)
CREATE TABLE [dbo].[TORDENIA_FILES] (
	[AppId] [int] NOT NULL,
	[AppVersion] [varchar](20) NOT NULL,
	[FileName] [varchar](240) NOT NULL,
	[Data] [varbinary](max) NOT NULL,
	CONSTRAINT [PK_TORDENIA_FILES] PRIMARY KEY CLUSTERED ( [AppId], [AppVersion], [FileName] )
)
')";
        }
        
        #endregion
    
        /// <summary>
        /// get add on info
        /// </summary>
        /// <param name="addOnExeNames">add on names</param>
        /// <returns>string with commands</returns>
        internal static string GetAddOnInfo(string[] addOnExeNames)
        {
            // check if we have possibility to update
            StringBuilder sb = new StringBuilder();
            // Only AppId 1 rows are read, and versions starting with '+' are skipped.
            sb.Append(@"SELECT ""AppVersion"", ""FileName""  FROM TORDENIA_FILES  WHERE ""AppId"" = 1 AND ""AppVersion"" NOT LIKE '+%' AND ""FileName"" IN ( ");
            // The delimiter is empty for the first name, so the list never starts with a comma.
            string delimiter = "";
            foreach (string addOnExeName in addOnExeNames)
            {
                sb.Append(delimiter);
                // Single quotes are doubled so a name stays one SQL literal, e.g. O'Neil.exe
                // becomes 'O''Neil.exe'.
                sb.Append("'" + addOnExeName.Replace("'", "''") + "'");
                delimiter = ", ";
            }
            sb.Append(" ) ORDER BY \"FileName\" DESC");
            return sb.ToString();
        }
    }
}

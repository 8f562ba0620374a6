/*
 * Console tool that registers database objects for the picklist-line heat-code link. Main shows
 * console logging at WARN level and above, runs Execute, and logs any exception instead of
 * rethrowing it. Execute works in two transaction scopes, and each is completed only when its
 * block finishes. The first scope opens an SboConnection and creates the user-defined table, then
 * the user-defined object, both from the attributes on TordeniaLinkPicklistLineHeatCodes. The
 * second scope builds a HANA connection object but only prints progress headings. The private
 * helpers upsert extensions, workflow scripts and report types, and run SQL scripts embedded in
 * the assembly that holds SboCommands; only view scripts go through PreprocessSqlScript first.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.IxneTor;
using Fensanix.Sbo.Logex.IxneTor.BusinessObjects;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Logger named after Program; the script runners pass it on to
        /// SboRecordsetHelper.RunSqlScript.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #region c_SQL

        /// <summary>
        /// One connection string serves both phases of Execute; it is a semicolon-separated list of
        /// key=value settings covering server, company and extra database, credentials, pooling
        /// limits, server type and license server.
        /// </summary>
        private static string CONNECTION_STRING =
            @"Server=dbserver.example;CompanyDB=SBODemo_US_64;ExtraDb=TORDENIA_SBODemo_US_64;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        #endregion


        static void Main(string[] args)
        {
            try
            {
                // The console appender is set to WARN; progress lines are written with
                // Console.WriteLine and do not pass through this filter.
                LogProvider.SetConsoleAppender("WARN");

                Execute();
            }
            catch (Exception ex)
            {
                // The error is logged with an empty message and swallowed, so Main still returns
                // normally after a failure.
                s_log.Error("", ex);
            }
            // The console waits for Enter only when a debugger is attached; an unattended run ends
            // at once.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            // If anything in this block throws, Complete is never called, and disposing the scope
            // rolls back the work enlisted in it.
            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");
                    TordeniaDbVersionUpdaterProvider dbUpdater = new TordeniaDbVersionUpdaterProvider(conn);

                    Console.WriteLine("Creating UDFs");

                    // The table is created before the object, and both are described by attributes
                    // on the same business object type.
                    dbUpdater.AddUpdateUserDefinedTable(typeof(TordeniaLinkPicklistLineHeatCodes));
                    dbUpdater.AddUpdateUserDefinedObject(typeof(TordeniaLinkPicklistLineHeatCodes));
                }

                // Completing here commits the first phase before the second scope starts, so its
                // schema changes are kept even if the second phase fails.
                tran.Complete();
            }

            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                // This scope only prints headings; no table, view or extension statement is run
                // inside it.
                using (var sqlConn = new TordeniaDbConnectionHana(CONNECTION_STRING))
                {
                    Console.WriteLine("Connection is open to database");
                    Console.WriteLine("Creating Tables");

                    Console.WriteLine("Creating Views");

                    Console.WriteLine("Creating Extensions");
                }

                tran.Complete();

                Console.WriteLine("Done ...");
            }
        }

        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode,
            TordeniaDbConnectionSql conn)
        {
            // Upserts an extension by code. It looks the code up and creates a business object
            // with that code when none exists. It then overwrites the name, the extension type
            // code and the type, stored as a type-and-assembly-name string, and calls AddBO or
            // UpdateBO to match.
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension actualExtension = null;
            try
            {
                bool isNewExtension = false;
                actualExtension = extensionProvider.GetBO(code);
                if (actualExtension == null)
                {
                    isNewExtension = true;
                    actualExtension = extensionProvider.GetNewBO();
                    actualExtension.Code = code;
                }

                actualExtension.Name = name;
                actualExtension.ExtensionTypeCode = extensionTypeCode;
                actualExtension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
                if (isNewExtension)
                {
                    extensionProvider.AddBO(actualExtension);
                }
                else
                {
                    extensionProvider.UpdateBO(actualExtension);
                }
            }
            finally
            {
                // Runs in finally, so the business object is released even when AddBO or UpdateBO
                // throws; the variable is still null if GetBO itself threw.
                actualExtension?.Dispose();
            }
        }

        /// <summary>
        /// A new script record is added only when no workflow has this name; an existing workflow
        /// is updated only when its object type is "TORDENIA_WFSC", and any other type is left
        /// untouched.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath,
            TordeniaDbConnectionSql sqlConn)
        {
            // The lookup is by name over all workflows, not only scripts.
            var actualWorkflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            var workflowScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript script = null;
            if (actualWorkflow == null)
            {
                script = workflowScriptProvider.GetNewBO();
                script.Name = name;
                // A new script is added before it has any source; it then goes through the same
                // compile step as an existing one.
                workflowScriptProvider.AddBO(script);
            }
            else if (actualWorkflow.ObjType == "TORDENIA_WFSC")
            {
                // An existing script is loaded by the workflow's InternalKey.
                script = workflowScriptProvider.GetBO(actualWorkflow.InternalKey);
            }

            // Null here when a workflow with this name has another object type, so nothing is
            // compiled.
            if (script != null)
            {
                script.ExecutionType = executionType;
                // ExecutionType is set on the object before this call reads the source file and
                // compiles it.
                workflowScriptProvider.UpdateSourceFromFileAndCompile(script, sourceFilePath, sqlConn);
            }
        }


        /// <summary>
        /// Executes the table SQL script.
        /// </summary>
        /// <param name="tableScript">Table script.</param>
        /// <param name="conn">Connection</param>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The resource name is the Scripts.Tables prefix plus tableScript as given, with no
            // ".sql" added, so callers pass the full resource file name.
            string sqlScriptContent =
                ResourceHelper.ReadResourceContentAsString(
                    Assembly.GetAssembly(typeof(SboCommands)),
                    "Fensanix.Sbo.Logex.IxneTor.Scripts.Tables." + tableScript);

            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent, conn);
        }

        /// <summary>
        /// Executes the table SQL script.
        /// </summary>
        /// <param name="tableOrViewName">Table script.</param>
        /// <param name="conn">Connection</param>
        /// <param name="isView">If it is a view, otherwise it is a table</param>
        private static void RunTableOrViewSqlScript(string tableOrViewName, TordeniaDbConnection conn, bool isView)
        {
            // Prints, for example, "Add view Foo"; the name is passed without its extension
            // because ".sql" is appended below.
            Console.WriteLine("Add" + (isView ? " view " : " table ") + tableOrViewName);
            string sqlScriptContent =
                ResourceHelper.ReadResourceContentAsString(
                    Assembly.GetAssembly(typeof(SboCommands)),
                    "Fensanix.Sbo.Logex.IxneTor.Scripts." + (isView ? "Views." : "Tables.") + tableOrViewName +
                    ".sql");
            // The script runs as read, unlike in RunViewSqlScript, so any "{DB-SCHEMA}"
            // placeholders and DB tags stay in the text.
            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent, conn);
        }

        private static void RunViewSqlScript(string viewScript, TordeniaDbConnection conn)
        {
            // View scripts, unlike table and stored-procedure scripts, get schema substitution and
            // the HANA rewrites from PreprocessSqlScript before they run.
            string sqlScriptContent = PreprocessSqlScript(
                ResourceHelper.ReadResourceContentAsString(
                    Assembly.GetAssembly(typeof(SboCommands)),
                    "Fensanix.Sbo.Logex.IxneTor.Scripts.Views." + viewScript), conn);
            // The fully processed text is logged at debug level.
            s_log.DebugFormat("content: {0}", sqlScriptContent);
            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent, conn);
        }

        /// <summary>
        /// Adds the update user fields not in transaction.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            (new SboUserFieldMDProvider(conn)).AddUpdateUserFields(types);
        }
        
        /// <summary>
        /// Adds or updates the report type.
        /// </summary>
        /// <param name="conn">Connection</param>
        /// <param name="code">The report type code.</param>
        /// <param name="name">The report type name.</param>
        private static void AddUpdateReportType(SboConnection conn, string code, string name)
        {
            // Declared outside try so that finally can dispose it.
            TordeniaReportType reportType = null;
            try
            {
                TordeniaReportTypeProvider provider = new TordeniaReportTypeProvider(conn);
                reportType = provider.GetBO(code);
                bool isAdd;
                if (reportType == null)
                {
                    reportType = provider.GetNewBO();
                    isAdd = true;
                }
                else
                {
                    isAdd = false;
                }
                reportType.Name = name;
                reportType.Code = code;
                // Every report type written here is marked locked, whether it is added or updated.
                reportType.Locked = true;
                if (isAdd)
                {
                    provider.AddBO(reportType);
                }
                else
                {
                    provider.UpdateBO(reportType);
                }
            }
            finally
            {
                if (reportType != null)
                {
                    reportType.Dispose();
                    reportType = null;
                }
            }
        }
   
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // Read like table scripts but from the StoredProcedures prefix, and also run without
            // preprocessing.
            string sqlScriptContent =
                ResourceHelper.ReadResourceContentAsString(
                    Assembly.GetAssembly(typeof(SboCommands)),
                    "Fensanix.Sbo.Logex.IxneTor.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent,conn);
        }
        
        /// <summary>
        /// Preprocesses the SQL script to be DataDase specific.
        /// </summary>
        /// <param name="query">Query to execute.</param>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            // The rewrite has three steps. First, "{DB-SCHEMA}" becomes the company schema name in
            // double quotes. Next, tagged blocks are kept or dropped by database type. Last, for
            // HANA, ISNULL( becomes IFNULL( and @name variables become p_name.
            string dbType;
            // The HANA branch replaces the schema placeholder here, and it is replaced again below
            // for every server type.
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                dbType = "HANA";

                // Do replace db schema
                query = query.Replace("{DB-SCHEMA}",
                    @"""" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + @"""");
            }
            else
            {
                dbType = "MSSQL";
            }

            // HACK: forced hana compatibility
            dbType = "HANA";

            // Do replace db schema
            query = query.Replace("{DB-SCHEMA}",
                        @"""" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + @"""");

            // Filter by DB type
            string tag = @"--<?DB:";
            // dbType is set to "HANA" above whatever the server type, so only HANA blocks survive
            // and the HANA rewrites always run. A block is written as "--<?DB:HANA...--?>", with a
            // 7-character tag, a 4-character type and a 4-character end marker. For example,
            // "A--<?DB:HANAx--?>B" becomes "AxB", and "A--<?DB:MSSQLy--?>B" becomes "AB".
            int nextStartIndex = query.IndexOf(tag);
            while (nextStartIndex >= 0)
            {
                int nextEndIndex = query.IndexOf("--?>", nextStartIndex);
                // An unclosed tag stops filtering, and it and all text after it are left
                // unchanged.
                if (nextEndIndex < 0)
                {
                    break;
                }

                // Only dbType.Length characters after the tag are compared, so "MSSQL" is read as
                // "MSSQ" and does not match "HANA".
                if (query.Substring(nextStartIndex + tag.Length, dbType.Length) == dbType)
                {
                    query = query.Substring(0, nextStartIndex) +
                        query.Substring(nextStartIndex + tag.Length + dbType.Length,
                            nextEndIndex - nextStartIndex - tag.Length - dbType.Length) +
                        query.Substring(nextEndIndex + 4);
                    // Moves the resume point back by the 15 removed marker characters (7 + 4 + 4),
                    // which puts it four characters before the end of the kept body.
                    nextEndIndex -= tag.Length + dbType.Length + 4;
                }
                else
                {
                    query = query.Substring(0, nextStartIndex) + query.Substring(nextEndIndex + 4);
                    // The search resumes where the dropped block began, because the text that
                    // followed it has shifted there.
                    nextEndIndex = nextStartIndex;
                }

                nextStartIndex = query.IndexOf(tag, nextEndIndex);
            }

            if (dbType == "HANA")
            {
                {
                    // The match is case-insensitive and the output is always upper-case IFNULL(.
                    // Both tokens are 7 characters long, so positions do not move and prevEndIndex
                    // stays valid in the new string.
                    int nextIndexIsNull = query.IndexOf(@"ISNULL(", StringComparison.OrdinalIgnoreCase);
                    while (nextIndexIsNull >= 0)
                    {
                        int prevEndIndex = nextIndexIsNull + @"ISNULL(".Length;
                        query = query.Substring(0, nextIndexIsNull) + @"IFNULL(" + query.Substring(prevEndIndex);
                        nextIndexIsNull = query.IndexOf(@"ISNULL(", prevEndIndex, StringComparison.OrdinalIgnoreCase);
                    }
                }

                // HANA hack: Replace variable prefix @ with p_
                {
                    int nextIndexVariable = query.IndexOf(@"@");
                    while (nextIndexVariable >= 0)
                    {
                        // The replacement is made only when the @ is not preceded by a double
                        // quote and is followed by a letter. For example, @DocEntry becomes
                        // p_DocEntry, while a quoted name such as "@TORDENIA_EVBERA_PLLC" is left
                        // as is.
                        if (query[nextIndexVariable - 1] != '"' && char.IsLetter(query[(nextIndexVariable + 1)]))
                        {
                            query = query.Substring(0, nextIndexVariable) + @"p_" +
                                    query.Substring(nextIndexVariable + 1);
                        }

                        // Adding 2 steps past the inserted "p_", which is one character longer
                        // than the @, or past the character after an untouched @.
                        nextIndexVariable = query.IndexOf(@"@", nextIndexVariable + 2);
                    }
                }
            }

            return query;
        }
    }
}

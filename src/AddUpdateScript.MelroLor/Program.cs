/*
 * Sets up the pick list robot in a company database and then installs its SQL views. Main runs
 * Execute inside a catch-all that logs errors. Execute works in two transaction scopes, each with
 * its own connection built from CONNECTION_STRING. The first registers the WHD_PLRB extension and
 * its parameters through TordeniaDbVersionUpdaterProvider. The second reads view scripts embedded
 * in the assembly of SboCommands, rewrites them with PreprocessSqlScript and runs them. The
 * helpers below share a get-or-create pattern: look a business object up by code or name, create
 * it when missing, set its fields, then add or update it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Logger named after Program, found by reflection on the running method; every script
        /// runner passes it to SboRecordsetHelper, so script runs log to the same place.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both connections in Execute are built from this one string: the SBO connection that
        /// registers the extension and the connection that runs the views.
        /// </summary>
        private static string CONNECTION_STRING = "Server=sap-dev.example;CompanyDB=SBODemo_US_64;ExtraDb=TORDENIA_SBODemo_US_64;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            try
            {
                // Console logging is set up with the "WARN" level before any database work;
                // exceptions from Execute land in the catch below and are logged instead of ending
                // the process unhandled.
                LogProvider.SetConsoleAppender("WARN");

                Execute();

            }
            catch (Exception exc)
            {
                s_log.Error("", exc);
            }

            // The pause happens only under a debugger, so a normal run exits without waiting for
            // input.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }



        private static void Execute()
        {
            // The extension is registered in its own scope. If anything in AddPicklistRobot
            // throws, Complete is skipped, disposing the scope rolls the work back, and the view
            // step never starts.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");
                    // The provider is bound to this open connection, so it must be created after
                    // Open and used only inside this using block.
                    var tordeniaDbVersionUpdaterProvider = new TordeniaDbVersionUpdaterProvider(conn);

                    AddPicklistRobot(tordeniaDbVersionUpdaterProvider);

                    Console.WriteLine("Creating UDFs");
                }
                // Complete runs after the connection is disposed but before the scope ends;
                // without it, disposing the scope would roll back the extension changes.
                scope.Complete();
            }

            // Views are created in order. TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA follows
            // TORDENIA_WHD_CREATING_SALES_DELIVERY, which it may reference.
            using (TransactionScope scope1 = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Views go through a separate connection type; PreprocessSqlScript reads the
                // schema name from this connection's ConnectionStringObject.
                using (var conn = new TordeniaDbConnectionHana(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    Console.WriteLine("Creating Tables");

                    Console.WriteLine("Creating Views");
                    RunViewSqlScript("TORDENIA_WHD_PICKING_REQUIREMENTS_STATUS_CHANGE.sql", conn);
                    RunViewSqlScript("TORDENIA_WHD_CREATING_SALES_DELIVERY.sql", conn);
                    RunViewSqlScript("TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA.sql", conn);
                    // This is the view that the PLR-CPVN parameter, registered in the first scope,
                    // names as its default.
                    RunViewSqlScript("TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS.sql", conn);

                    Console.WriteLine("Creating Extensions");

                }
                // Reached only when all four scripts ran without throwing; "Done ..." is printed
                // inside the scope, before it is disposed.
                scope1.Complete();

                Console.WriteLine("Done ...");
            }
        }

        /// <summary>
        /// Registers the WHD_PLRB extension for the PickListRobot type, then its parameters. Each
        /// parameter code is the extension code, a dot and a short code that is also passed as the
        /// sixth argument, e.g. "WHD_PLRB.PLR-CP" with "PLR-CP". The last argument groups the
        /// parameters under Proposals, Pick lists, Picking Requirements or Waves.
        /// </summary>
        private static void AddPicklistRobot(TordeniaDbVersionUpdaterProvider dbVersionProv)
        {
            dbVersionProv.AddUpdateExtension("WHD_PLRB", "WHD Pick List robot", typeof(Fensanix.Sbo.Logex.MelroLor.Generators.PickListRobot.PickListRobot), "PLRBT");

            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CPVN", "View name", "WHD_PLRB", "CONVSTR", "TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS", "PLR-CPVN", "Proposals");
            // Order-by defaults are built with SqlCommandHelper.EscapeColumnName, so the stored
            // text holds escaped column names joined by ", " rather than bare names.
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CPOB", "Order by", "WHD_PLRB", "CONVSTR", SqlCommandHelper.EscapeColumnName("DocDueDate") + ", " + SqlCommandHelper.EscapeColumnName("DocEntry"), "PLR-CPOB", "Proposals");
            // Boolean switches use the CONVBOOL convertor with the text "False" as their default
            // value.
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CP", "Create proposals? (Y/N)", "WHD_PLRB", "CONVBOOL", "False", "PLR-CP", "Proposals");

            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CPLV", "View name", "WHD_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_CREATE_PICK_LISTS", "PLR-CPLV", "Pick lists");
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CPLO", "Order by", "WHD_PLRB", "CONVSTR", SqlCommandHelper.EscapeColumnName("DocEntry"), "PLR-CPLO", "Pick lists");
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CPL", "Create pick lists? (Y/N)", "WHD_PLRB", "CONVBOOL", "False", "PLR-CPL", "Pick lists");

            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR_PRSC", "View Name - status change", "WHD_PLRB", "CONVSTR", "TORDENIA_WHD_PICKING_REQUIREMENTS_STATUS_CHANGE", "PLR_PRSC", "Picking Requirements");

            
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-GIWV", "Group into waves - View name", "WHD_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_GROUP_INTO_WAVES", "PLR-GIWV", "Waves");
            dbVersionProv.AddUpdateExtensionParameter("WHD_PLRB.PLR-CW", "Group waves? (Y/N)", "WHD_PLRB", "CONVBOOL", "False", "PLR-CW", "Waves");

        }

        /// <summary>
        /// Get-or-create by code. An existing extension keeps its Code, and its Name, type code and
        /// type name are overwritten; a new one gets Code set before the same fields. Type is
        /// stored as the string from ReflectionHelper.GetTypeAndAssemblyName, not as the Type
        /// object.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            var provider = new TordeniaExtensionProvider(conn);
            TordeniaExtension bo = null;
            try
            {
                bool isNew = false;

                //try to get the extension by its code
                bo = provider.GetBO(code);

                //if no extension exists with the given code - get a new one
                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                //set the properties of the extension
                bo.Name = name;
                bo.ExtensionTypeCode = extensionTypeCode;
                bo.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                //add or update the extension to the SBO DB
                if (isNew)
                {
                    provider.AddBO(bo);
                }
                else
                {
                    provider.UpdateBO(bo, false, false);
                }

            }
            finally
            {
                // Disposal runs on both paths, including when AddBO or UpdateBO throws; bo is
                // still null here only if GetBO or GetNewBO failed before a value was assigned.
                if (bo != null)
                    bo.Dispose();
            }
        }

        /// <summary>
        /// Only updates an existing workflow when it is a script (ObjType TORDENIA_WFSC). A workflow of
        /// another kind with the same name is left untouched.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // The workflow is first looked up by name through the general workflow provider,
            // because only its ObjType tells whether it is a script; the script provider then
            // loads it by InternalKey.
            TordeniaWorkflow wfb = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            var wfsc = new TordeniaWorkflowScriptProvider(sqlConn);

            TordeniaWorkflowScript wf = null;

            if (wfb == null)
            {
                //insert script
                wf = wfsc.GetNewBO();
                wf.Name = name;

                // A new script is added with only its name; ExecutionType and the compiled source
                // come from the update step below.
                wfsc.AddBO(wf);
            }
            else if (wfb.ObjType == "TORDENIA_WFSC")
            {
                wf = wfsc.GetBO(wfb.InternalKey);
            }

            //update the script
            if (wf != null)
            {
                // wf is still null when a workflow with this name exists but is not a script, so
                // nothing is changed in that case.
                wf.ExecutionType = executionType;
                wfsc.UpdateSourceFromFileAndCompile(wf, sourceFilePath, sqlConn);
            }

        }

        /// <summary>
        /// tableScript must include its file extension, because it is appended as-is to the
        /// Scripts.Tables. resource prefix in the SboCommands assembly; the script runs without
        /// PreprocessSqlScript.
        /// </summary>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            string query = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands)), "Fensanix.Sbo.Logex.MelroLor.Scripts.Tables." + tableScript);
            SboRecordsetHelper.RunSqlScript(s_log, query, conn);
        }

        /// <summary>
        /// Unlike the other runners, this one appends ".sql" itself and picks the Views. or Tables.
        /// folder from isView, e.g. ("X", conn, true) reads resource
        /// Fensanix.Sbo.Logex.MelroLor.Scripts.Views.X.sql; it also skips preprocessing.
        /// </summary>
        private static void RunTableOrViewSqlScript(string tableOrViewName, TordeniaDbConnection conn, bool isView)
        {
            Console.WriteLine("Add" + (isView ? " view " : " table ") + tableOrViewName);
            string query = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands)), "Fensanix.Sbo.Logex.MelroLor.Scripts." + (isView ? "Views." : "Tables.") + tableOrViewName + ".sql");
            SboRecordsetHelper.RunSqlScript(s_log, query, conn);
        }

        private static void RunViewSqlScript(string viewScript, TordeniaDbConnection conn)
        {
            // View scripts are the only ones rewritten by PreprocessSqlScript before running, and
            // the rewritten text is logged at debug level so the SQL actually sent can be checked.
            string query = PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands)), "Fensanix.Sbo.Logex.MelroLor.Scripts.Views." + viewScript),conn);
            s_log.DebugFormat("content: {0}", query);
            
            SboRecordsetHelper.RunSqlScript(s_log, query, conn);
        }

        /// <summary>
        /// Hands the given types straight to SboUserFieldMDProvider.AddUpdateUserFields, without
        /// opening a TransactionScope of its own.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            var provider = new SboUserFieldMDProvider(conn);
            provider.AddUpdateUserFields(types);
        }

        /// <summary>
        /// Get-or-create by code like AddUpdateExtension, but Code and Locked = true are set on
        /// both paths, so an existing report type is locked again on every call.
        /// </summary>
        private static void AddUpdateReportType(SboConnection conn, string code, string name)
        {
            TordeniaReportType bo = null;
            try
            {
                var provider = new TordeniaReportTypeProvider(conn);

                bo = provider.GetBO(code);
                bool isNew;
                if (bo == null)
                {
                    bo = provider.GetNewBO();

                    isNew = true;
                }
                else
                {
                    isNew = false;
                }
                bo.Name = name;
                bo.Code = code;
                bo.Locked = true;

                if (isNew)
                {
                    provider.AddBO(bo);
                }
                else
                {
                    provider.UpdateBO(bo, false, false);
                }
            }
            finally
            {
                // Disposal runs even when AddBO or UpdateBO throws.
                if (bo != null)
                {
                    bo.Dispose();
                    bo = null;
                }
            }
        }

        /// <summary>
        /// spScript is used as the full resource name after the Scripts.StoredProcedures. prefix,
        /// with no preprocessing.
        /// </summary>
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            string query = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.MelroLor.SboCommands)), "Fensanix.Sbo.Logex.MelroLor.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, query, conn);
        }

        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            const string commentPrefix = "--<?DB:";
            const string commentSuffix = "--?>";

            string dbType;
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                dbType = "HANA";
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else
            {
                dbType = "MSSQL";
            }

            dbType = "HANA";
            query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");

            // Example with dbType HANA: "a --<?DB:HANA b --?>c" becomes "a  b c", while "a
            // --<?DB:MSSQL b --?>c" becomes "a c". A block with no closing marker stops the loop
            // and stays in the text.
            int start = query.IndexOf(commentPrefix);
            while (start >= 0)
            {
                int end = query.IndexOf(commentSuffix, start);
                if (end < 0)
                {
                    break;
                }

                // Only the dbType.Length characters right after the prefix are compared, so the
                // type name must follow the colon directly, with no space between.
                if (query.Substring(start + commentPrefix.Length, dbType.Length) == dbType)
                {
                    //only remove the comments:
                    query = query.Substring(0, start) + 
                        query.Substring(start + commentPrefix.Length + dbType.Length, end - start - commentPrefix.Length - dbType.Length) + 
                        query.Substring(end + commentSuffix.Length);
                    // Moves end back into the shortened text, so the next IndexOf starts at or
                    // before the text that followed the removed suffix and never past it.
                    end -= commentPrefix.Length + dbType.Length + commentSuffix.Length;
                }
                else
                {
                    //remove the whole part of the comments featuring not matching database-type:
                    query = query.Substring(0, start) + query.Substring(end + commentSuffix.Length);
                    // After a block is dropped, the text that followed it now begins at start, so
                    // the search resumes there.
                    end = start;
                }
                start = query.IndexOf(commentPrefix, end);
            }
            
            if (dbType == "HANA")
            {
                // The search ignores case, so "isnull(" and "IsNull(" both become "IFNULL("; the
                // replacement has the same length, so end still points just past it.
                string toReplace = "ISNULL(";
                start = query.IndexOf(toReplace, StringComparison.OrdinalIgnoreCase);
                while (start >= 0)
                {
                    int end = start + toReplace.Length;
                    query = query.Substring(0, start) + "IFNULL(" + query.Substring(end);
                    start = query.IndexOf(toReplace, end, StringComparison.OrdinalIgnoreCase);
                }

                // Each @ followed by a letter and not preceded by a double quote is replaced by
                // p_, so "= @DocEntry" becomes "= p_DocEntry" while "\"@x\"" stays as it is. The
                // search resumes two characters further on, which skips over the inserted prefix.
                for (start = query.IndexOf("@"); start >= 0; start = query.IndexOf("@", start + 2))
                {
                    if (query[start - 1] != '"' && Char.IsLetter(query[start + 1]))
                    {
                        query = query.Substring(0, start) + "p_" + query.Substring(start + 1);
                    }
                }
            }

            return query;
        }
    }
}

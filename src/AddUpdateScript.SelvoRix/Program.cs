/*
 * Connects to a business database with one fixed connection string and adds or updates its schema
 * objects. These are a user-defined table and object for PelsaliaBoxType, four views whose SQL is
 * read from resources embedded in the assembly of PelsaliaBoxType, and a link table created
 * through a second connection. Main sets up console logging, runs Execute, logs and rethrows any
 * failure, and waits for Enter only under a debugger. Helper methods add or update extension
 * records and workflow scripts by code or name, and run table or stored procedure scripts read
 * from the same embedded resources.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SelvoRix.BusinessObjects;
using Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.Definitions.Tables;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Both connections in Execute are opened with this string, which carries the server, both
        /// database names, the logins, pooling bounds, server type and culture.
        /// </summary>
        private static string CONNECTION_STRING = "Server=dbserver.example;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        /// <summary>
        /// The logger is keyed by the declaring type, Program, and the SQL script helpers also pass
        /// it on.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static void Main(string[] args)
        {
            try
            {
                Fensanix.Foundation.Diagnostics.LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception ex)
            {
                // The error is logged with an empty message and then rethrown, so a failed run
                // ends with an exception and skips the Enter prompt below.
                s_log.Error("", ex);
                throw ex;
            }

            // The pause keeps the console open only while debugging, and a normal run exits as
            // soon as Execute returns.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            using (SboConnection conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();
                Console.WriteLine("Connection is open to database");
                // The provider wraps the open connection and is used to add the user-defined table
                // and object and to preprocess each view script.
                TordeniaDbVersionUpdaterProvider sqlDatabase = new TordeniaDbVersionUpdaterProvider(conn);
                Console.WriteLine("Adding UDT's");
                sqlDatabase.AddUpdateUserDefinedTable(typeof(PelsaliaBoxType));

                // The user-defined object for PelsaliaBoxType is added after its table.
                sqlDatabase.AddUpdateUserDefinedObject(typeof(PelsaliaBoxType));

                Console.WriteLine("Adding Views");

                // All four view scripts come from this assembly, and each resource name ends in
                // the name of the view it creates or updates.
                Assembly pelsaliaTransShipmentAssembly = typeof(PelsaliaBoxType).Assembly;

                // TORDENIA_PELSALIA_TNT_ADDRESS
                string resourceFile = "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.TORDENIA_PELSALIA_TNT_ADDRESS.sql";
                // The raw resource text goes through PreprocessSqlScript before CreateUpdateView
                // receives it, and the same three steps repeat for each view.
                string sql = sqlDatabase.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(pelsaliaTransShipmentAssembly, resourceFile));
                conn.DbTool.CreateUpdateView("TORDENIA_PELSALIA_TNT_ADDRESS", sql);
                // TORDENIA_PELSALIA_TNT_ARTICLE
                resourceFile = "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.TORDENIA_PELSALIA_TNT_ARTICLE.sql";
                sql = sqlDatabase.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(pelsaliaTransShipmentAssembly, resourceFile));
                conn.DbTool.CreateUpdateView("TORDENIA_PELSALIA_TNT_ARTICLE", sql);
                // TORDENIA_PELSALIA_TNT_CONS
                resourceFile = "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.TORDENIA_PELSALIA_TNT_CONS.sql";
                sql = sqlDatabase.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(pelsaliaTransShipmentAssembly, resourceFile));
                conn.DbTool.CreateUpdateView("TORDENIA_PELSALIA_TNT_CONS", sql);
                // TORDENIA_PELSALIA_TNT_PACK
                resourceFile = "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.TORDENIA_PELSALIA_TNT_PACK.sql";
                sql = sqlDatabase.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(pelsaliaTransShipmentAssembly, resourceFile));
                conn.DbTool.CreateUpdateView("TORDENIA_PELSALIA_TNT_PACK", sql);
            }
            // This second connection opens only after the first one is disposed, and the link
            // table is created with all table parts through the not-in-transaction call.
            using (TordeniaDbConnection connNotInTransaction = new SboConnection(CONNECTION_STRING))
            {
                connNotInTransaction.Open();
                connNotInTransaction.DbTool.CreateUpdateTableNotInTransaction(
                    typeof(TordeniaLinkLuidBoxTypeTable), DbTool.TableParts.All);
            }
            Console.WriteLine("Done ...");
        }


        /// <summary>
        /// Looks up an extension by code and creates a new one carrying that code if none exists.
        /// In both cases it then overwrites the name, type code and type string, and calls AddBO
        /// for a new record or UpdateBO for an existing one.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            TordeniaExtensionProvider syncProvider =
                new TordeniaExtensionProvider(conn);

            TordeniaExtension ext = null;

            try
            {
                bool add = false;

                // Common data
                ext = syncProvider.GetBO(code);

                if (ext == null)
                {
                    add = true;

                    ext = syncProvider.GetNewBO();
                    ext.Code = code;
                }

                ext.Name = name;

                ext.ExtensionTypeCode = extensionTypeCode;

                // The type is stored as the string that ReflectionHelper.GetTypeAndAssemblyName
                // builds from it.
                ext.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (add)
                {
                    syncProvider.AddBO(ext);
                }
                else
                {
                    syncProvider.UpdateBO(ext, false, false);
                }

            }
            finally
            {
                // The business object is disposed even if saving throws. If GetBO itself throws,
                // ext is still null and nothing is disposed.
                if (ext != null)
                {
                    ext.Dispose();
                }
            }
        }

        /// <summary>
        /// Finds a workflow by name. If none exists, a new script is added under that name. If one
        /// exists with object type TORDENIA_WFSC, its script is loaded by InternalKey.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {

            var wfProvider = new TordeniaWorkflowProvider(sqlConn);

            TordeniaWorkflow item = wfProvider.GetWorkflowByName(name);

            TordeniaWorkflowScriptProvider scriptWfProvider = new TordeniaWorkflowScriptProvider(sqlConn);

            TordeniaWorkflowScript script = null;

            // A workflow with this name that is not of object type "TORDENIA_WFSC" is left untouched,
            // and no script is compiled for it.
            if (item == null)
            {
                script = scriptWfProvider.GetNewBO();
                script.Name = name;
                // The new script is added with only its name, so its execution type is first set
                // in the compile step below.
                scriptWfProvider.AddBO(script);
            }
            else
            {
                if (item.ObjType == "TORDENIA_WFSC")
                {
                    script = scriptWfProvider.GetBO(item.InternalKey);

                }
            }

 

            if (script != null)
            {
                script.ExecutionType = executionType;
                // The execution type is set before the source file is loaded and compiled, so the
                // compile step saves both.
                scriptWfProvider.UpdateSourceFromFileAndCompile(script, sourceFilePath, sqlConn);
            }
        }

        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The name is relative to "Fensanix.Sbo.Logex.SelvoRix.Scripts.Tables.", so callers pass
            // the file name including its extension.
            string script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(PelsaliaBoxType)), "Fensanix.Sbo.Logex.SelvoRix.Scripts.Tables." + tableScript);
            // The script runs through SboRecordsetHelper.RunSqlScript, which receives this class's
            // logger and the caller's connection.
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }

        /// <summary>
        /// Adds or updates the user fields of all given types in one provider call, and any
        /// exception propagates to the caller unchanged.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            SboUserFieldMDProvider provider = new SboUserFieldMDProvider(conn);
            try
            {
                provider.AddUpdateUserFields(types);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // This works like RunTableSqlScript, but it uses the StoredProcedures prefix, so
            // spScript must include its file extension.
            string script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(PelsaliaBoxType)), "Fensanix.Sbo.Logex.SelvoRix.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }
    }
}

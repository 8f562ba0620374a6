/*
 * Console tool that adds or updates the numeric user field described by the NumberOfEnteredLabels
 * constants on the "OPOR" table, then opens a second connection in a separate transaction scope.
 * Main sets console logging, runs Execute, logs any exception instead of rethrowing it, and pauses
 * only under a debugger. Each Execute step builds its own connection from CONNECTION_STRING inside
 * its own TransactionScope, and completes that scope only if the step's calls return. The private
 * helpers create or update an extension record or a workflow script, and run SQL scripts read from
 * embedded resources of the assembly that holds SboCommands.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Solmeto;
using Fensanix.Sbo.Logex.Solmeto.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Data.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Both connections in Execute are built from this one string, so editing it retargets
        /// every step.
        /// </summary>
        private static string CONNECTION_STRING = "Server=devsql.example;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        /// <summary>
        /// The logger is keyed to the declaring type of the running method, which is Program.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        static void Main(string[] args)
        {
            try
            {
                // Set before any work runs, so the error logged in the catch below can reach the
                // console.
                LogProvider.SetConsoleAppender("WARN");

                Execute();
            }
            catch (Exception ex)
            {
                // The exception is logged with an empty message and swallowed, so the Enter prompt
                // below still runs after a failure.
                s_log.Error(String.Empty, ex);
            }

            // Keeps the console window open only while debugging; a normal run exits at once.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            // USER FIELDS
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // This connection is disposed before scope.Complete runs, so Complete is reached
                // only after the field call has returned.
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();

                    Console.WriteLine("Connection is open to database");
                    Console.WriteLine("Add update UDF: NumberOfEnteredLabels");
                    
                    SboUserFieldMDProvider provider = new SboUserFieldMDProvider(conn);
                    // The five constants go in name, description, type, size, sub-type order; if
                    // this call throws, Complete is skipped and disposing the scope does not
                    // commit.
                    provider.AddUpdateUserfield("OPOR", new SboColumnDefinitionAttribute(
                        SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.NAME,
                        SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.DESCR,
                        SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.TYPE,
                        SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.SIZE,
                        SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.SUB_TYPE));
                }

                scope.Complete();
            }

            // ADD UPDATE TABLES
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql sqlConn = new TordeniaDbConnectionSql(CONNECTION_STRING))
                {
                    sqlConn.Open();
                    Console.WriteLine("Tables");

                    // Here Complete is called while the connection is still open, before it is
                    // disposed.
                    scope.Complete();
                }
            }

            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Looks the extension up by code, creates it with that code if absent, then sets name,
        /// type code and the type's name before saving; the finally block disposes the object even
        /// when the lookup or save throws.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                // Records whether GetBO returned null, so the save step chooses AddBO over
                // UpdateBO.
                bool isNew = false;
                extension = extensionProvider.GetBO(code);
                if (extension == null)
                {
                    isNew = true;
                    extension = extensionProvider.GetNewBO();
                    extension.Code = code;
                }
                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNew)
                {
                    extensionProvider.AddBO(extension);
                }
                else
                {
                    // The two false arguments are passed unchanged to the provider's update.
                    extensionProvider.UpdateBO(extension, false, false);
                }
            }
            finally
            {
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }

        /// <summary>
        /// Resolves the script by workflow name: no workflow creates and adds a new script; a
        /// workflow whose ObjType is "TORDENIA_WFSC" loads the script by its InternalKey; any other
        /// ObjType leaves wfSc null and nothing is changed.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            TordeniaWorkflowProvider wfPrv = new TordeniaWorkflowProvider(sqlConn);

            TordeniaWorkflow wf = wfPrv.GetWorkflowByName(name);

            TordeniaWorkflowScriptProvider wfScPrv = new TordeniaWorkflowScriptProvider(sqlConn);


            TordeniaWorkflowScript wfSc = null;

            if (wf == null)
            {
                // create wf
                wfSc = wfScPrv.GetNewBO();
                wfSc.Name = name;
                // A newly created script is saved before its execution type is set; the type is
                // applied afterwards, just before the source update and compile call.
                wfScPrv.AddBO(wfSc);
            }
            else if (wf.ObjType == "TORDENIA_WFSC")
            {
                // read wf
                wfSc = wfScPrv.GetBO(wf.InternalKey);
            }

            if (wfSc != null)
            {
                wfSc.ExecutionType = executionType;
                wfScPrv.UpdateSourceFromFileAndCompile(wfSc, sourceFilePath, sqlConn);
            }
        }

        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The resource name is the Tables folder prefix plus the argument, e.g. "X.sql" gives
            // "Fensanix.Sbo.Logex.Solmeto.Scripts.Tables.X.sql".
            string createTableSqlScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.Solmeto.Scripts.Tables." + tableScript);
            SboRecordsetHelper.RunSqlScript(s_log, createTableSqlScript, conn);
        }

        /// <summary>
        /// All given types go to the provider in one call; no TransactionScope is opened here, so
        /// the caller controls any transaction.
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
                // Rethrows with the original stack trace intact.
                throw;
            }
        }

        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // Same lookup as RunTableSqlScript, but under the StoredProcedures folder prefix.
            string createSpSqlScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.Solmeto.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, createSpSqlScript, conn);
        }
    }
}

/*
 * Runs a one-off database setup from the console. Main turns on console logging at WARN and calls
 * Execute, and it logs any exception rather than letting it end the process. Execute runs three
 * transaction scopes in order, each with its own connection: a connection check, a scope that only
 * prints two headings, and a scope that registers the barcode controller extension and its
 * item-group parameter. A scope commits only when Complete is reached, so an exception inside it
 * leaves the scope to dispose without completing. The private helpers each wrap a single provider
 * call, for extensions, workflow scripts, embedded SQL scripts and user fields.
 */
using System;
using System.Diagnostics;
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
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Elravik.Generators.BarcodeController;

namespace AddUpdateScript
{
    class Program
    {
        private static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=YOUR_DB_PASSWORD;UserName=manager;Password=YOUR_PASSWORD;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2014;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            try
            {
                // This is set before Execute so that log output from the whole run reaches the
                // console.
                LogProvider.SetConsoleAppender("WARN");
                
                Execute();
            }
            catch(Exception e)
            {
                // The exception is logged with an empty message, and Main then carries on to the
                // debugger pause.
                s_log.Error("", e);
            }

            // The run pauses only under a debugger, so the console output stays visible there; a
            // normal run exits at once.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }            
        }

        private static void Execute()
        {
            // This scope only shows that the connection string opens. Complete is called after the
            // connection has been disposed.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(Program.CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");
                }
                scope.Complete();
            }


            using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(Program.CONNECTION_STRING))
                {
                    conn.Open();

                    Console.WriteLine("Tables");

                    Console.WriteLine("Views");

                    scope.Complete();
                }
            }

            using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(Program.CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    // Both registration calls share this scope. If either one throws, Complete is
                    // never reached.
                    var updater = new TordeniaDbVersionUpdaterProvider(conn);

                    updater.AddUpdateExtension(ELRAVIKBarcodeController.IDs.ExtCode, ELRAVIKBarcodeController.IDs.Description, typeof(ELRAVIKBarcodeController), "IBC");
                    // The parameter key is ExtCode plus "." plus the code passed as the last
                    // argument, which gives "QSP_BCC.QSP-IGQC".
                    updater.AddUpdateExtensionParameter(ELRAVIKBarcodeController.IDs.ExtParamItemGroupsQtyCalculation, "Item groups for quantity calculation", ELRAVIKBarcodeController.IDs.ExtCode, "CONVSTR", "", Fensanix.Sbo.Logex.Elravik.BusinessObjects.Definitions.TordeniaQSPExtensionParameterCodes.ITEM_GROUPS_FOR_QUANTITY_CALCULATION);

                    scope.Complete();
                } 
            }
            


            Console.WriteLine("Done ...");

        }

        /// <summary>
        /// An extension is looked up by code. If none is found, a new one is created with that code
        /// and added; otherwise the existing one is updated. Name, extension type code and type
        /// name are overwritten in both cases.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            var provider = new TordeniaExtensionProvider(conn);
            TordeniaExtension ext = null;
            try
            {
                bool isNewBo = false;
                ext = provider.GetBO(code);
                if (ext == null)
                {
                    isNewBo = true;
                    ext = provider.GetNewBO();
                    ext.Code = code;
                }
                ext.Name = name;
                ext.ExtensionTypeCode = extensionTypeCode;
                ext.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNewBo)
                    provider.AddBO(ext);
                else
                    provider.UpdateBO(ext, false, false);
            }
            finally
            {
                // The object is disposed whether the add or update succeeds or throws, but only if
                // the lookup or creation returned one.
                if (ext != null)
                    ext.Dispose();
            }
            
        }

        /// <summary>
        /// A workflow is looked up by name. If none exists, a new script with that name is added
        /// first. If one exists with ObjType "TORDENIA_WFSC", its script is loaded by InternalKey.
        /// Any other ObjType leaves script null, and nothing is changed.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            var workflowProvider = new TordeniaWorkflowProvider(sqlConn);
            var wf = workflowProvider.GetWorkflowByName(name);

            var provider = new TordeniaWorkflowScriptProvider(sqlConn);

            TordeniaWorkflowScript script = null;
            if (wf == null)
            {
                script = provider.GetNewBO();
                script.Name = name;
                provider.AddBO(script);
            }
            else if (wf.ObjType == "TORDENIA_WFSC")
            {
                script = provider.GetBO(wf.InternalKey);
            }

            if (script != null)
            {
                script.ExecutionType = executionType;
                // The execution type is assigned just before the source is read from the file and
                // compiled, so it applies to both new and existing scripts.
                provider.UpdateSourceFromFileAndCompile(script, sourceFilePath, sqlConn);
            }
        }

        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The resource name is the folder prefix plus tableScript. For example, "A.sql" reads
            // "Fensanix.Sbo.Logex.Elravik.Scripts.Tables.A.sql" from the assembly that contains
            // SboCommands.
            string sqlScriptContent = ResourceHelper.ReadResourceContentAsString(typeof(Fensanix.Sbo.Logex.Elravik.SboCommands).Assembly, "Fensanix.Sbo.Logex.Elravik.Scripts.Tables." + tableScript);

            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent, conn);
        }



        private static void AddUpdateUserFieldsNotInTransaction(Fensanix.Foundation.Data.Sbo.SboConnection conn, params Type[] types)
        {
            SboUserFieldMDProvider provider = new SboUserFieldMDProvider(conn);
            try
            {
                // Every type passed in is handed to the provider in a single call, and any
                // exception reaches the caller unchanged.
                provider.AddUpdateUserFields(types);
            }
            catch (Exception)
            {
                throw;
            }
        }
        

        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // This reads the same way as the table helper, but from the StoredProcedures resource
            // folder.
            string sqlScriptContent = ResourceHelper.ReadResourceContentAsString(typeof(Fensanix.Sbo.Logex.Elravik.SboCommands).Assembly, "Fensanix.Sbo.Logex.Elravik.Scripts.StoredProcedures." + spScript);

            SboRecordsetHelper.RunSqlScript(s_log, sqlScriptContent, conn);
        }
    }
}

/*
 * A console tool that registers two extension records and creates or updates one table in a
 * company database, all under one transaction scope. Main sets console logging to WARN, runs
 * Execute and logs any exception it throws. Execute opens a direct connection from the parsed
 * connection string. AddUpdateExtension then upserts each extension by its code, and the table
 * definition is brought in line. The scope is completed only after every step has run, and further
 * helpers upsert workflow scripts, read embedded SQL resources and add user fields.
 */
using System;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Ixvatix;
using Fensanix.Sbo.Logex.Ixvatix.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Ixvatix.Generators.OnSalesDeliveryCreationController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Ixvatix.BusinessObjects.Definitions.Tables;
using SboCommands = Fensanix.Sbo.Logex.Ixvatix.SboCommands;

namespace AddUpdateScript {
    class Program {
        static void Main(string[] args) {
            // Exceptions from Execute are logged, not rethrown, so the process ends normally; when
            // one is thrown, Complete on the scope is never reached.
            try {
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            } catch (Exception ex) {
                s_log.Error("", ex);
            }

            // Pausing only under a debugger keeps the output visible while debugging, and
            // unattended runs exit at once.
            if (System.Diagnostics.Debugger.IsAttached) {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute() {
            // The scope wraps the connection and all steps below; leaving the using block early by
            // an exception leaves the scope uncompleted.
            using (var outerTran = TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true))) {
                conn.Open();
                Console.WriteLine("Connection is open to database");

                Console.WriteLine("Extensions");
                AddUpdateExtension("QORBCC", "Ixvatix barcode controller - Extension to old barcodes", typeof(IxvatixBarcodeController), "IBC", conn);
                AddUpdateExtension("QOSDCC", "Ixvatix - On sales delivery controller", typeof(OnSalesDeliveryCreationController), "SD_C", conn);
                Console.WriteLine("Tables");
                // The three TableParts flags are OR-ed, so fields, indices and foreign keys of the
                // table class are all handled in one call.
                conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaDeliveryStockCreationIxvatixTable), DbTool.TableParts.Fields | DbTool.TableParts.Indices | DbTool.TableParts.ForeignKeys);

                Console.WriteLine("Stored procedures");

                // Reached only when both extension upserts and the table step returned without
                // throwing.
                outerTran.Complete();
            }
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Upsert keyed by code: if GetBO finds no record for QORBCC, a new object gets that code
        /// and is added; otherwise the found one is updated. Name, type code and type string are
        /// set in both branches, so rerunning the tool refreshes them.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnection conn) {
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try {
                // Needed because extension is non-null after either branch, so it alone cannot
                // tell add from update.
                bool insert = false;
                extension = extensionProvider.GetBO(code);

                if (extension == null) {
                    insert = true;
                    extension = extensionProvider.GetNewBO();
                    extension.Code = code;
                }

                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // Stores the string ReflectionHelper builds from the class and its assembly, so
                // the record names the controller class.
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (insert) {
                    extensionProvider.AddBO(extension);
                } else {
                    extensionProvider.UpdateBO(extension, false, false);
                }
            } finally {
                if (extension != null) {
                    extension.Dispose();
                }
            }
        }

        /// <summary>
        /// A newly created script is added first and then gets the same treatment as a reused one:
        /// ExecutionType is set, and its source is loaded from sourceFilePath and compiled.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn) {
            var workflows = new TordeniaWorkflowProvider(sqlConn);

            var existingWorkflow = workflows.GetWorkflowByName(name);

            var existingScripts = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript workflowScript = null;

            // A missing workflow gets a new script named after it; an existing workflow is reused
            // only when its object type is TORDENIA_WFSC, and any other type is left untouched.
            if(existingWorkflow == null) {
                workflowScript = existingScripts.GetNewBO();
                workflowScript.Name = name;
                existingScripts.AddBO(workflowScript);
            } else if(existingWorkflow.ObjType == "TORDENIA_WFSC") {
                // The reused script is looked up by the workflow's InternalKey.
                workflowScript = existingScripts.GetBO(existingWorkflow.InternalKey);
            }

            if(workflowScript != null) {
                workflowScript.ExecutionType = executionType;
                existingScripts.UpdateSourceFromFileAndCompile(workflowScript, sourceFilePath, sqlConn);
            }
        }


        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn) {
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(SboCommands));
            // The resource name is the fixed namespace path plus tableScript, looked up in the
            // assembly that holds SboCommands.
            string script = ResourceHelper.ReadResourceContentAsString(assembly, "Fensanix.Sbo.Logex.Ixvatix.Scripts.Tables." + tableScript);
        }

        static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types) {
            var provider = new SboUserFieldMDProvider(conn);
            try {
                // All given types go to the provider in a single call.
                provider.AddUpdateUserFields(types);
            } catch (Exception) {
                throw;
            }
        }

        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn) {
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(SboCommands));
            string script = ResourceHelper.ReadResourceContentAsString(assembly, "Fensanix.Sbo.Logex.Ixvatix.Scripts.StoredProcedures." + spScript);

        }

        /// <summary>
        /// Execute parses this into the settings for the direct connection.
        /// </summary>
        static string CONNECTION_STRING = "Server=dbserver.example:30015;CompanyDB=TEST_TORDENIA2;ExtraDb=TORDENIA_TEST_TORDENIA2;UseTrusted=False;DbUserName=SYSTEM;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=HANA;DBCultureInfo=en-US;LicenseServer=dbserver.example:40000";
        /// <summary>
        /// The logger is named after Program, found through reflection on the current method's
        /// declaring type.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}

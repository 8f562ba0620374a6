/*
 * Registers two IXVIVAN extensions and creates the advance shipping notice table, using two
 * transaction scopes that run one after the other. Main sets console logging to WARN and calls
 * Execute. The first scope opens an SBO connection and registers the shipping notice interface
 * extension through the version updater provider. The second scope opens a SQL connection, adds or
 * updates the bar code controller extension through AddUpdateExtension, and runs the embedded
 * table script. Both connections are built from CONNECTION_STRING, and the workflow, user field
 * and stored procedure helpers take the connection they act on as a parameter.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.IXVIVAN;
using Fensanix.Sbo.Logex.IXVIVAN.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.IXVIVAN.Extensions.Interfacing;


namespace AddUpdateScript
{
    /// <summary>
    /// Setup tool that registers the IXVIVAN extensions and creates the notice table, in two
    /// separate transaction scopes.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Semicolon-separated key=value settings that are read by both SboConnection and
        /// TordeniaDbConnectionSql, so a change here affects both scopes.
        /// </summary>
        private static string CONNECTION_STRING = "Server=db-server.example;CompanyDB=SBODemo_US_61;ExtraDb=TORDENIA_SBODemo_US_61;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2012;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            try
            {
                LogProvider.SetConsoleAppender("WARN");

                Execute();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control still reaches the debugger
                // pause below.
                s_log.Error("", ex);
            }

            // The pause only happens under a debugger, so the console window stays open to show
            // the output there.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
            
        }

        private static void Execute()
        {

            // Complete is only reached when nothing inside the block throws, and a
            // TransactionScope that is disposed without Complete does not commit.
            using (TransactionScope db2TransScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection sboConn = new SboConnection(CONNECTION_STRING))
                {
                    sboConn.Open();
                    Console.WriteLine("Connection is open to database");
                    TordeniaDbVersionUpdaterProvider updaterProvider = new TordeniaDbVersionUpdaterProvider(sboConn);
                    Console.WriteLine("Extensions");

                    updaterProvider.AddUpdateExtension("IXVIVAN_ASN", "ITordeniaAdvanceShippingNoticeInterface - BMX", typeof(TordeniaAdvanceShippingNoticeInterfaceIXVIVAN), "IPMXASN");
                }
                // This runs after the inner using has disposed the connection, so the scope
                // completes with the connection already closed.
                db2TransScope.Complete();
            }
            
            // This scope is separate from the first, so a failure here cannot undo an extension
            // that the first scope has already completed.
            using (TransactionScope sqlTransScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql sqlConn = new TordeniaDbConnectionSql(CONNECTION_STRING))
                {
                    sqlConn.Open();

                    AddUpdateExtension("IXVIVAN_BCC", "IXVIVAN bar code controller", typeof(IXVIVANBarcodeController), "IBC", sqlConn);

                    Console.WriteLine("Tables");

                    // The name is appended to the Tables resource prefix, so this reads
                    // "Fensanix.Sbo.Logex.IXVIVAN.Scripts.Tables.TORDENIA_ASND.sql".
                    RunTableSqlScript("TORDENIA_ASND.sql", sqlConn);
                }
                sqlTransScope.Complete();
            }
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Adds/updates extension in connected system.
        /// </summary>
        /// <param name="code">Extension code.</param>
        /// <param name="name">Extension name.</param>
        /// <param name="type">Type.</param>
        /// <param name="extensionTypeCode">Extension type code.</param>
        /// <param name="conn">Connection to database.</param>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            TordeniaExtensionProvider provider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                // adding or updating extension
                bool isNew = false;
                // A null result means no extension with this code exists yet, and that sends
                // control into the create branch.
                extension = provider.GetBO(code);
                if (extension == null)
                {
                    isNew = true;
                    extension = provider.GetNewBO();
                    extension.Code = code;
                }
                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // The type is stored as a type-and-assembly name string produced by
                // ReflectionHelper, not as the Type object.
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
                if (isNew)
                {
                    provider.AddBO(extension);
                }
                else
                {
                    // An existing extension is saved in place, so running this again with the same
                    // code updates the record and does not add a duplicate.
                    provider.UpdateBO(extension, false, false);
                }
            }
            finally
            {
                // The extension is disposed whether the add or update succeeded or threw, and it
                // is only null here if GetBO or GetNewBO threw.
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }


        /// <summary>
        /// Adds the script workflow when none has this name; an existing workflow is updated only
        /// when its object type is TORDENIA_WFSC, and otherwise is left untouched.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            TordeniaWorkflowProvider workflowProvider = new TordeniaWorkflowProvider(sqlConn);
            TordeniaWorkflowScriptProvider provider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript workflow = null;
            TordeniaWorkflow workflowObject = workflowProvider.GetWorkflowByName(name);
            
            if (workflowObject == null)
            {
                workflow = provider.GetNewBO();
                workflow.Name = name;
                provider.AddBO(workflow);
            }
            else
            {
                if (workflowObject.ObjType == "TORDENIA_WFSC")
                {
                    workflow = provider.GetBO(workflowObject.InternalKey);
                }
            }
            
            if (workflow != null)
            {
                workflow.ExecutionType = executionType;
                // ExecutionType is set on both the new and the existing path, and then the source
                // is loaded from the file and compiled on this connection.
                provider.UpdateSourceFromFileAndCompile(workflow, sourceFilePath, sqlConn);
            }
        }
        

        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The script is read as an embedded resource from the assembly that contains
            // SboCommands, under the Scripts.Tables prefix.
            var sql = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.IXVIVAN.SboCommands)), "Fensanix.Sbo.Logex.IXVIVAN.Scripts.Tables." + tableScript);
            SboRecordsetHelper.RunSqlScript(s_log, sql, conn);
        }

        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            SboUserFieldMDProvider userFieldMDProvider = new SboUserFieldMDProvider(conn);
            try
            {
                // User fields are added or updated for every type passed in, and any exception
                // propagates to the caller.
                userFieldMDProvider.AddUpdateUserFields(types);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // This works the same way as RunTableSqlScript but reads from the
            // Scripts.StoredProcedures resource prefix.
            var sql = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.IXVIVAN.SboCommands)), "Fensanix.Sbo.Logex.IXVIVAN.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, sql, conn);
        }

    }
}

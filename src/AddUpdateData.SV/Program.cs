/*
 * Sets up the database named in the connection string. It creates or updates a SQL view from an
 * embedded script and adds or updates an extension record that points at a warehouse automation
 * controller type. Execute first opens an SboConnection in its own transaction scope only to
 * record the signed-in user name. It then opens a direct connection in a second scope and creates
 * the view before registering the extension. A scope commits only when Complete is reached; an
 * exception leaves it uncompleted and is logged by Main.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.SV;
using Fensanix.Sbo.Logex.SV.Data.Generators.WarehouseAutomationController;
using System;
using System.Reflection;
using System.Transactions;

namespace AddUpdateData
{
    class Program
    {
        /// <summary>
        /// logger instance
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region props/overrides

        private static string CONNECTION_STRING = "Server=db-server.example;CompanyDB=demo_company;UseTrusted=False;DbUserName=<db-user>;DbPassword=<db-password>;UserName=<user>;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2019;DBCultureInfo=en-US;LicenseServer=db-server.example:30000";

        #endregion props/overrides

        #region methods 

        static void Main(string[] args)
        {
            try
            {
                // The console appender uses a WARN threshold, so the Info messages logged
                // elsewhere are not printed here.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }

            // The program waits for Enter only under a debugger, so runs outside a debugger end
            // without waiting for input.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    // the signed-in user, which the direct connection below looks up for its writes
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = conn.SboUserName;
                    Console.WriteLine("Connection is open to database");
                }

                // This scope is completed right after the connection closes, and no database
                // writes are made inside it.
                transactionScope.Complete();
            }

            // If view creation or extension registration throws here, Complete is skipped, and
            // disposing the scope rolls back the work done in it.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true)))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");
                    Console.WriteLine("Creating Views");
                    
                    CreateUpdateViews(conn);
                    CreateUpdateExtensionsForWarehouseAutomationController(conn);
                }
                transactionScope.Complete();
            }

            Console.WriteLine("Done ...");
        }

        private static void CreateUpdateExtensionsForWarehouseAutomationController(TordeniaDbConnectionDirect conn)
        {
            AddUpdateExtension("SV_WAC", "SolbeTor - WAC (Warehouse Automation Controller)", typeof(WarehouseAutomationControllerSV), "WACONTR", conn);
        }

        /// <summary>
        /// The method looks up the extension by code, adds a new one with that code if none exists,
        /// and otherwise updates the existing one. Running it again with the same code updates the
        /// record instead of adding a duplicate.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnection conn)
        {
            TordeniaExtensionProvider _extensionProvider = new TordeniaExtensionProvider(conn);

            TordeniaExtension extension = null;
            try
            {
                bool addExtensionToProvider = false;

                extension = _extensionProvider.GetBO(code);

                if (extension == null)
                {
                    addExtensionToProvider = true;
                    extension = _extensionProvider.GetNewBO();
                    extension.Code = code;
                }

                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // The field stores a string made of the type and assembly name, taken from the
                // Type that was passed in.
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (addExtensionToProvider)
                    _extensionProvider.AddBO(extension);
                else
                    _extensionProvider.UpdateBO(extension, false, false);
            }
            finally
            {
                // The business object is disposed whether or not the add or update succeeded. It
                // is still null only when GetBO or GetNewBO threw.
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }

        private static void CreateUpdateViews(TordeniaDbConnectionDirect conn)
        {
            // The SQL script is read as an embedded resource from the assembly that contains
            // SboCommands.
            Assembly customAssembly = typeof(SboCommands).Assembly;
            string path = "Fensanix.Sbo.Logex.SV.Scripts.";
            // The resource name joins the prefix with "Views.SVE_TORDENIA_PICKLIST_EXPORT.sql".
            // This creates the view that the picklist export reads DocEntry and StorLocCode from.
            conn.DbTool.CreateUpdateView("SVE_TORDENIA_PICKLIST_EXPORT", ResourceHelper.ReadResourceContentAsString(customAssembly, path + "Views.SVE_TORDENIA_PICKLIST_EXPORT.sql"));
        }

        #endregion methods
    }
}

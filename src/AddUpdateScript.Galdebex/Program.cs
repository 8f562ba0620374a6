/*
 * Sets up the database objects the Galdebex add-on relies on, in two transaction scopes run one
 * after the other. The first scope works over an SboConnection and registers user queries and
 * formatted searches for the PAR_OPOL form. It also registers the pick list robot extension with
 * its line-limit parameter, and the user-defined table and object for robot requirements. The
 * second scope works over a SQL connection and creates or updates five views from SQL scripts
 * embedded in the Galdebex assembly. Each scope is completed only at the end of its block, so an
 * exception leaves it uncompleted, and an exception in the first scope stops the second from
 * running.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Galdebex.Generators.PickListRobot;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;

namespace AddUpdateScript
{
    class Program
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static string CONNECTION_STRING = "Server=dbhost.example;CompanyDB=Trunk_TORDENIA;ExtraDb=TORDENIA_Trunk_TORDENIA;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2014;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        /// <summary>
        /// This is the assembly that holds the embedded view scripts, located through a type it
        /// contains; LOCATION_SCRIPTS is the resource-name prefix inside it.
        /// </summary>
        private static readonly Assembly s_paris8Assembly = typeof(Fensanix.Sbo.Logex.Galdebex.SboCommands).Assembly;
        private static string LOCATION_SCRIPTS = "Fensanix.Sbo.Logex.Galdebex.Scripts.";

        static void Main(string[] args)
        {
            try
            {
                // Console logging is limited to WARN and above, so the providers' Info messages
                // stay off the console.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }

            // The program pauses only under a debugger, so unattended runs exit without waiting.
            // Because exceptions are logged and not rethrown, Main returns normally either way.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            // The scope is created before the connection, so the connection opens while
            // Transaction.Current is set. Stacked usings dispose in reverse order, closing the
            // connection before the scope ends.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            using (SboConnection sboConnection = new SboConnection(CONNECTION_STRING))
            {
                sboConnection.Open();
                Console.WriteLine("Connection is open to database");

                TordeniaDbVersionUpdaterProvider tordeniaDbVersionUpdaterProvider = new TordeniaDbVersionUpdaterProvider(sboConnection);

                // The category named TORDENIA_ADD_ON_USER_QUERIES must already exist; its code files
                // the PAR queries below.
                int queryCategoryForPAR;
                using (var queryCategory = new Fensanix.Foundation.Data.Sbo.Providers.SboUserQueryCategoryProvider(sboConnection).GetUserQueryCategoryByName("TORDENIA_ADD_ON_USER_QUERIES"))
                {
                    // Only the int Code is kept; the category object is disposed as soon as it has
                    // been copied.
                    queryCategoryForPAR = queryCategory.Code;
                }

                int? availableQualityStatusesQuery = tordeniaDbVersionUpdaterProvider.GetUserQuery("TORDENIA_QUALITY_STATUSES");
                // The quality status search is linked only when the TORDENIA_QUALITY_STATUSES query
                // exists; otherwise it is skipped.
                if (availableQualityStatusesQuery != null)
                {
                    tordeniaDbVersionUpdaterProvider.AddUpdateFormattedSearch("PAR_OPOL", "EDT_QYS", null, availableQualityStatusesQuery.Value);
                }

                // The query text embeds $[$EDT_WH.0.0], a formatted-search reference to the form's
                // warehouse field, so the locations offered depend on that field; EDT_WH is also
                // passed as the last argument of the formatted search.
                int userQueryForWarehouse = tordeniaDbVersionUpdaterProvider.AddUpdateUserQuery("PAR_LOCATIONS_FOR_WAREHOUSE", queryCategoryForPAR, SboCommands.GetQuerySelectLocationForWarehouseGlobal("$[$EDT_WH.0.0]", sboConnection.DbCultureInfo));
                tordeniaDbVersionUpdaterProvider.AddUpdateFormattedSearch("PAR_OPOL", "EDT_SL", null, userQueryForWarehouse, "EDT_WH");

                // This repeats the pattern for the MTX_OPOL matrix, taking the warehouse from the
                // row's WhsCode column. The variable is reused to hold the second query's id.
                userQueryForWarehouse = tordeniaDbVersionUpdaterProvider.AddUpdateUserQuery("PAR_LOCATIONS_FOR_WAREHOUSE_COLUMN", queryCategoryForPAR, SboCommands.GetQuerySelectLocationForWarehouseGlobal("$[$MTX_OPOL.WhsCode.0]", sboConnection.DbCultureInfo));
                tordeniaDbVersionUpdaterProvider.AddUpdateFormattedSearch("PAR_OPOL", "MTX_OPOL", "StorLocCod", userQueryForWarehouse, "WhsCode");

                tordeniaDbVersionUpdaterProvider.AddUpdateExtension("PAR_PLRB", "Galdebex Pick List robot", typeof(PickListRobot), "PLRBT");

                // The parameter's key is prefixed with PAR_PLRB, the extension registered on the
                // line above, and it defaults to "0".
                tordeniaDbVersionUpdaterProvider.AddUpdateExtensionParameter("PAR_PLRB.PAR_PRML", "Max. number of lines per pick list?", "PAR_PLRB", "CONVINT", "0", "PAR_PRML", "General");

                tordeniaDbVersionUpdaterProvider.AddUpdateUserDefinedTable(typeof(TordeniaPickListRobotRequirements));
                // The table and the object are both built from the same definition type, with the
                // table added first.
                tordeniaDbVersionUpdaterProvider.AddUpdateUserDefinedObject(typeof(TordeniaPickListRobotRequirements));

                transactionScope.Complete();
            }

            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnectionSql tordeniaSqlDbConnection = new TordeniaDbConnectionSql(CONNECTION_STRING))
            {
                tordeniaSqlDbConnection.Open();

                // This prints a section header only; no tables are created in this scope.
                Console.WriteLine("Tables");

                Console.WriteLine("Views");
                // View scripts are read from embedded resources in the Galdebex assembly, named
                // LOCATION_SCRIPTS + "Views." + view name + ".sql"; a renamed resource breaks this
                // lookup.
                tordeniaSqlDbConnection.DbTool.CreateUpdateView("PAR_OPEN_PURCHASE_ORDER_LINES", ResourceHelper.ReadResourceContentAsString(s_paris8Assembly, LOCATION_SCRIPTS + "Views.PAR_OPEN_PURCHASE_ORDER_LINES.sql"));
                tordeniaSqlDbConnection.DbTool.CreateUpdateView("TORDENIA_PAR_OPEN_WHS_TRANSFER_LINES", ResourceHelper.ReadResourceContentAsString(s_paris8Assembly, LOCATION_SCRIPTS + "Views.TORDENIA_PAR_OPEN_WHS_TRANSFER_LINES.sql"));
                tordeniaSqlDbConnection.DbTool.CreateUpdateView("TORDENIA_PAR_PROPOSALS_TO_PICK_LIST", ResourceHelper.ReadResourceContentAsString(s_paris8Assembly, LOCATION_SCRIPTS + "Views.TORDENIA_PAR_PROPOSALS_TO_PICK_LIST.sql"));
                // The two P8 views created here are the ones AddUpdateData reads to find the pick
                // lists and transfer requests to close.
                tordeniaSqlDbConnection.DbTool.CreateUpdateView("TORDENIA_P8_PICK_LISTS_TO_CLOSE", ResourceHelper.ReadResourceContentAsString(s_paris8Assembly, LOCATION_SCRIPTS + "Views.TORDENIA_P8_PICK_LISTS_TO_CLOSE.sql"));
                tordeniaSqlDbConnection.DbTool.CreateUpdateView("TORDENIA_P8_WHS_TRANSFER_REQUESTS_TO_CLOSE", ResourceHelper.ReadResourceContentAsString(s_paris8Assembly, LOCATION_SCRIPTS + "Views.TORDENIA_P8_WHS_TRANSFER_REQUESTS_TO_CLOSE.sql"));

                transactionScope.Complete();
            }
            // Reached only when both scopes finished without an exception.
            Console.WriteLine("Done ...");
        }
    }
}

/*
 * Sets up pick list robot and label tracking data in one company database: extension parameters,
 * two user tables with their objects, and a set of SQL tables and views. Main runs two transaction
 * scopes one after the other, each with its own SboConnection. The first uses
 * TordeniaDbVersionUpdaterProvider to create or update the extension and its parameters through
 * the helper methods, then the tables and objects for TordeniaPickListTypeFQ and
 * TordeniaPriorityConfigurationFQ. The second reads SQL scripts from embedded resources through
 * RunTableOrViewSqlScript and runs them. The view names these scripts create are the defaults
 * stored in the first scope for the robot's view parameters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data;

namespace AddUpdateData
{
    class Program
    {
        #region Private static constants
        /// <summary>
        /// Uses trusted set to false with SQL login credentials; every run goes to this one company
        /// database and its TORDENIA extra database.
        /// </summary>
        private static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US_314;ExtraDb=TORDENIA_SBODemo_US_314;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        /// <summary>
        /// The logger is built while Program's static fields are set up, so DeclaringType resolves
        /// to Program; RunTableOrViewSqlScript hands it to every script run.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Main
        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
                // First scope: the parameters, tables and objects are all created under one scope,
                // and an exception in any provider call leaves it without Complete.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                    {
                        conn.Open();
                        Console.WriteLine("Connection is open to database");
                        // The helper methods take this one provider and issue every extension and
                        // parameter call through it, on the connection opened above.
                        TordeniaDbVersionUpdaterProvider p5 = new TordeniaDbVersionUpdaterProvider(conn);
                        #region UPS label

                        // UPS label extension parameter create
                        AddUpdateExtensionParameter_UPS(p5);
                        #endregion

                        #region GardaVia Pick List robot

                        // "GardaVia Pick List robot" create extension parameters
                        AddUpdateExtensionParameters_PicklistRobot(p5);
                        #endregion

                        // For each type the table comes before the object, because the object's
                        // SboUserDefinedObject attribute names the same table that
                        // AddUpdateUserDefinedTable creates from SboTableDefinition.
                        TordeniaDbVersionUpdaterProvider p1 = new TordeniaDbVersionUpdaterProvider(conn);
                        p1.AddUpdateUserDefinedTable(typeof(TordeniaPickListTypeFQ));
                        p1.AddUpdateUserDefinedObject(typeof(TordeniaPickListTypeFQ));
                        p1.AddUpdateUserDefinedTable(typeof(TordeniaPriorityConfigurationFQ));
                        p1.AddUpdateUserDefinedObject(typeof(TordeniaPriorityConfigurationFQ));
                    }
                    // Runs after the inner using block has disposed the connection, and only when
                    // no call above threw.
                    scope.Complete();
                }
                // The second scope starts only after the first one is completed and disposed, so
                // the scripts run after the definitions above; a failing script leaves only this
                // scope without Complete.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                    {
                        conn.Open();
                        Console.WriteLine("Connection is open to database");


                        // Run update scripts
                        RunTableOrViewSqlScript("TORDENIA_LL_UPSN", conn, false);

                        #region GardaVia Pick List robot

                        // These view names equal the defaults given to LNL_PLRB.PLR_VSO and
                        // LNL_PLRB.PLR_VWTR above; renaming a script means changing the parameter
                        // default too.
                        RunTableOrViewSqlScript("TORDENIA_LNL_SALES_ORDERS_FOR_CREATING_PICKLISTS", conn, true);
                        RunTableOrViewSqlScript("TORDENIA_LNL_WHS_TRANSFER_REQUESTS_FOR_CREATING_PICKLISTS", conn, true);

                        #endregion

                        #region GardaVia Pick List Groupping

                        // These views match the defaults of LNL_PLRB.PLR_GPP and LNL_PLRB.PLR_GPN;
                        // the true argument makes the helper look under Scripts.Views.
                        RunTableOrViewSqlScript("TORDENIA_LNL_PICKLISTS_FOR_GROUPING_BY_PRIORITY", conn, true);
                        RunTableOrViewSqlScript("TORDENIA_LNL_PICKLISTS_FOR_GROUPING_WITHOUT_PRIORITY", conn, true);

                        #endregion
                    }

                    // Completes the script scope; until this line, nothing run in this block has
                    // been committed.
                    scope.Complete();
                }
        }

        #endregion 

        #region UPS label

        /// <summary>
        /// Creates or updates UPS label tracking extension parameter values and validity.
        /// </summary>
        /// <param name="dbVersionProv"></param>
        private static void AddUpdateExtensionParameter_UPS(TordeniaDbVersionUpdaterProvider dbVersionProv)
        {
            #region UPS label parameters

            // Account number
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_ACCOUNT_NUMBER,
                "Contoso - UPS label Account Number",
                "PACKTCPS", "CONVSTR",
                "123456",
                TordeniaExtensionParameterCodesMiviRex.UPS_ACCOUNT_NUMBER.Substring(4));

            // Service code - required for GardaVia
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_SERVICE_CODE,
                "Contoso - UPS label Service Indicator",
                "PACKTCPS", "CONVSTR",
                "78",
                TordeniaExtensionParameterCodesMiviRex.UPS_SERVICE_CODE.Substring(4));

            // First PTN
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_FIRST_PTN,
                "Contoso - UPS label eerste PTN",
                "PACKTCPS", "CONVINT",
                "0",
                TordeniaExtensionParameterCodesMiviRex.UPS_FIRST_PTN.Substring(4));

            // Last PTN
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_LAST_PTN,
                "Contoso - UPS label laatste PTN",
                "PACKTCPS", "CONVINT",
                "9999999",
                TordeniaExtensionParameterCodesMiviRex.UPS_LAST_PTN.Substring(4));

            // Next PTN
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_NEXT_PTN,
                "Contoso - UPS label volgende PTN",
                "PACKTCPS", "CONVINT",
                "000000",
                TordeniaExtensionParameterCodesMiviRex.UPS_NEXT_PTN.Substring(4));

            // XML output path
            dbVersionProv.AddUpdateExtensionParameter(
                TordeniaExtensionParameterCodesMiviRex.UPS_XML_OUT_DIR,
                "Contoso - UPS label export folder",
                "PACKTCPS", "CONVSTR",
                @"C:\UPS\WSTD\ImpExp\Auto Import",
                TordeniaExtensionParameterCodesMiviRex.UPS_XML_OUT_DIR.Substring(4));
            #endregion
        }

        #endregion

        #region GardaVia Pick List robot

        /// <summary>
        /// Creates or updates extension parameters for the extension with Code 'LNL_PLRB'
        /// </summary>
        /// <param name="dbVersionProv"></param>
        private static void AddUpdateExtensionParameters_PicklistRobot(TordeniaDbVersionUpdaterProvider dbVersionProv)
        {
            // Create extension 'GardaVia Pick List robot'
            dbVersionProv.AddUpdateExtension(TordeniaExtensionCodesMiviRex.PICKLIST_ROBOT, "GardaVia Pick List robot", typeof(Fensanix.Sbo.Logex.MiviRex.Generators.PickListRobot.PickListRobot), "PLRBT");

            #region Create extension parameters for the extension with Code 'LNL_PLRB' ("GardaVia Pick List robot" extension)
            
            #region String parameters

            // Each code is the extension code, a dot and the general parameter code: LNL_PLRB +
            // "." + PLR_VSO gives LNL_PLRB.PLR_VSO. The last argument is written as a literal and
            // has the same value as
            // TordeniaExtensionParameterCodesMiviRex.PICKLIST_ROBOT_VIEW_SALES_ORDERS, so both
            // must be changed together.
            AddUpdateStringExtensionParameter_PickListRobot(
                 dbVersionProv,
                 "LNL_PLRB.PLR_VSO",
                 "View name of Sales Orders for creating Picklists",
                 "TORDENIA_LNL_SALES_ORDERS_FOR_CREATING_PICKLISTS",
                 "PLR_VSO");

            // The OrderBy parameters pair with the view parameters: this default is a sort
            // expression for the view named by PLR_VSO, here a single column, SalesOrderDocEntry.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_VSOO",
                "View OrderBy of Sales Orders for creating Picklists",
                "SalesOrderDocEntry",
                "PLR_VSOO");

            // Default is the view created from the script
            // TORDENIA_LNL_WHS_TRANSFER_REQUESTS_FOR_CREATING_PICKLISTS in Main's second scope.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_VWTR",
                "View name of Whs Transfer Requests for creating Picklists",
                "TORDENIA_LNL_WHS_TRANSFER_REQUESTS_FOR_CREATING_PICKLISTS",
                "PLR_VWTR");

            // Sort expression for the view named by PLR_VWTR; it is a single column, like
            // PLR_VSOO.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_VWTO",
                "View OrderBy of Whs Transfer Requests for creating Picklists",
                "WhsTransferRequestDocEntry",
                "PLR_VWTO");

            // Default view name for grouping by priority, matching the script run in the second
            // scope.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_GPP",
                "View name of Picklists for grouping by priority",
                "TORDENIA_LNL_PICKLISTS_FOR_GROUPING_BY_PRIORITY",
                "PLR_GPP");

            // Two sort keys, first PicklistPriority and then PicklistDueDate; with no direction
            // given, SQL sorts both ascending.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_GPPO",
                "View OrderBy of Picklists for grouping by priority",
                "PicklistPriority, PicklistDueDate",
                "PLR_GPPO");

            // Default view name for grouping without priority, matching the other grouping script.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_GPN",
                "View name of Picklists for grouping without priority",
                "TORDENIA_LNL_PICKLISTS_FOR_GROUPING_WITHOUT_PRIORITY",
                "PLR_GPN");

            // DESC puts the rows with the highest PicklistNumberOfPlacesInCart first, so the order
            // is the reverse of the ascending keys in PLR_GPPO.
            AddUpdateStringExtensionParameter_PickListRobot(
                dbVersionProv,
                "LNL_PLRB.PLR_GPNO",
                "View OrderBy of Picklists for grouping without priority",
                "PicklistNumberOfPlacesInCart DESC",
                "PLR_GPNO");

            #endregion

            #region Combo box parameters with values

            // Create combo box extension parameter with values and validity
            TordeniaDbVersionUpdaterProvider comboParameterUpdateProv6 = dbVersionProv;

            // Create/Update extension parameter
            comboParameterUpdateProv6.AddUpdateExtensionParameter(
                "LNL_PLRB.PLR_PTWT",
                "Picklist type for Whs Transfer Request Picklists",
                TordeniaExtensionCodesMiviRex.PICKLIST_ROBOT,
                "CONVVV",
                "S",
                "PLR_PTWT");

            // Create/Update extension parameter valid value
            comboParameterUpdateProv6.AddUpdateParameterValidValue("PLR_PTWT", "S", "Standard");

            // Create/Update extension parameter valid value
            comboParameterUpdateProv6.AddUpdateParameterValidValue("PLR_PTWT", "C", "Cross-docking");

            #endregion

            #region Integer parameters

            // Create extension parameter
            dbVersionProv.AddUpdateExtensionParameter(
                "LNL_PLRB.PLR_MNSW",
                "Max number of spaces for wave",
                TordeniaExtensionCodesMiviRex.PICKLIST_ROBOT,
                "CONVINT",
                "48",
                "PLR_MNSW");

            #endregion
            #endregion
        }

        /// <summary>
        /// Creates or updates string extension parameter for the extension with Code 'LNL_PLRB' ("GardaVia Pick List robot" extension)
        /// </summary>
        /// <param name="updateProv"></param>
        private static void AddUpdateStringExtensionParameter_PickListRobot(TordeniaDbVersionUpdaterProvider updateProv, string code, string name, string defaultValue, string generalParameterCode)
        {
            // The owner extension is fixed to PICKLIST_ROBOT and the converter to CONVSTR, so only
            // string parameters of this extension come through here; the combo and integer
            // parameters call the provider directly because they need CONVVV and CONVINT.
            updateProv.AddUpdateExtensionParameter(
               code,
               name,
               TordeniaExtensionCodesMiviRex.PICKLIST_ROBOT,
               "CONVSTR",
               defaultValue,
               generalParameterCode);
        }
        #endregion
      

        /// <summary>
        /// The script comes from the embedded resource
        /// "Fensanix.Sbo.Logex.MiviRex.Scripts.Views.&lt;name&gt;.sql" or
        /// ".Tables.&lt;name&gt;.sql"; a missing resource fails the whole setup scope.
        /// </summary>
        private static void RunTableOrViewSqlScript(string tableOrViewName, TordeniaDbConnection conn, bool isView)
        {
            // Prints, for example, "Add view TORDENIA_LNL_PICKLISTS_FOR_GROUPING_BY_PRIORITY"; the
            // spaces around the word view or table are inside the literals.
            Console.WriteLine("Add" + (isView ? " view " : " table ") + tableOrViewName);

            // The resource is read from the assembly that contains SboCommands, not from this
            // program, so the scripts must be embedded there. For example, TORDENIA_LL_UPSN with
            // isView false gives the resource name
            // Fensanix.Sbo.Logex.MiviRex.Scripts.Tables.TORDENIA_LL_UPSN.sql.
            string script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.MiviRex.SboCommands)), "Fensanix.Sbo.Logex.MiviRex.Scripts." + (isView ? "Views." : "Tables.") + tableOrViewName + ".sql");
            // Runs the whole script text on the open connection and passes s_log in for the
            // helper's logging.
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }
    }
}

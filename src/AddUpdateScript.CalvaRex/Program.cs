/*
 * Sets up a database for the pick-list extensions in two stages, each run inside its own
 * transaction scope. The first stage uses an SboConnection to add user fields, a user table and
 * object, location types, pick list types, a user group and logistic carrier items. The second
 * stage uses a TordeniaDbConnectionSql to create views from embedded SQL resources, register
 * extensions with their parameters and valid values, extend two tables and run a stored procedure
 * script. The add/update helpers look up an existing row by its key and then add or update it, so
 * a rerun rewrites the same definitions. Exceptions travel up to Main, which logs them.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.CalvaRex;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.CalvaRex.Data.Generators.WarehouseAutomationController;
using Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator;
using Fensanix.Sbo.Logex.CalvaRex.Generators.PickListRobot;
using Fensanix.Sbo.Logex.CalvaRex.Generators.PicklistController;
using Fensanix.Sbo.Logex.CalvaRex.Generators.ReplenishmentGenerator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using SboCommands = Fensanix.Sbo.Logex.CalvaRex.SboCommands;

namespace AddUpdateScript
{
    /// <summary>
    /// Holds every setup step as a static method. Only Main and Execute fix the order of the steps.
    /// The add/update helpers create a new provider on each call, using the connection they are
    /// given.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Both stages build their connections from this one string: the SboConnection of the first
        /// stage and the TordeniaDbConnectionSql of the second. The server type it names is what
        /// PreprocessSqlScript later reads from a connection built from it.
        /// </summary>
        private static string CONNECTION_STRING = "Server=dbserver.example;CompanyDB=trunk_tordenia;ExtraDb=TORDENIA_trunk_tordenia;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2014;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        /// <summary>
        /// In a static field initializer the current method is the type initializer of Program, so
        /// DeclaringType yields Program and the logger is named after this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs Execute and turns any exception from it into an error log entry, so the process
        /// ends without an unhandled exception. The failure shows only through the log output.
        /// </summary>
        private static void Main(string[] args)
        {
            try
            {
                // The console appender is configured with the WARN level before any step runs.
                // This gives the carrier warning from CreatingLogisticCarriers and the error
                // logged below a place to appear.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception ex)
            {
                // The message text is empty and the exception object carries the details. Because
                // the catch wraps all of Execute, a failure in the first stage also means the
                // second stage never starts.
                s_log.Error("", ex);
            }

            // Under a debugger the console waits for Enter so the output can still be read.
            // Outside a debugger the program ends at once.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// executes the stuff that needs initialization
        /// </summary>
        private static void Execute()
        {
            // First stage. Complete is reached only if every step inside returns without throwing.
            // On an exception, the using block disposes the scope without completing it, and
            // control leaves Execute before the second stage is opened.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection's using block closes before transactionScope.Complete is called,
                // so the connection is disposed first.
                using (var conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    // the signed-in user, which the direct connection of the second stage looks up for its writes
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = conn.SboUserName;
                    Console.WriteLine("Connection is open to database");

                    Console.WriteLine("Creating UDFs");
                    // CreatingUDFs also creates the user table and user object for
                    // TordeniaPickListTypePL. It runs before the pick list type records are
                    // written two steps later.
                    CreatingUDFs(conn);

                    Console.WriteLine("Creating location types");
                    CreatingLocationTypes(conn);

                    Console.WriteLine("Creating pick list types");
                    CreatingPickListTypes(conn);

                    Console.WriteLine("Creating user groups");
                    CreatingUserGroups(conn);

                    Console.WriteLine("Creating logistic carrier items");
                    // Carrier items are read and written through TordeniaItemProvider on the same
                    // connection. An item that already exists is never modified here.
                    CreatingLogisticCarriers(conn);
                }

                // The first scope is completed and disposed before the second one is created. The
                // two stages therefore run as separate scopes, and the second does not start until
                // the first has finished.
                transactionScope.Complete();
            }
            // Second stage, on a SQL connection. Its order matters: the views are created before
            // the extensions whose parameters store those view names as defaults, and each
            // extension is written before its own parameters.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Built from the same connection string as the first stage, with true passed as
                // the second constructor argument.
                using (var conn = new TordeniaDbConnectionSql(CONNECTION_STRING, true))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    Console.WriteLine("Creating Views");
                    CreateUpdateViews(conn);

                    Console.WriteLine("Creating Generators");
                    CreateUpdateExtensionsForReplenishmentGenerator(conn);
                    CreateUpdateExtensionsForPickListRobot(conn);
                    AddPickListController(conn);
                    AddPickListProposalGenerator(conn);

                    CreateUpdateExtensionsForWarehouseAutomationController(conn);

                    Console.WriteLine("Add custom fields for TORDENIA_* tables");
                    AddCustomFieldsForTordeniaTables(conn);

                    Console.WriteLine("Add SP ");
                    // Runs last in the second stage. RunStoredProcedureSqlScript reads the file
                    // from the StoredProcedures resource folder of the script assembly.
                    RunStoredProcedureSqlScript("TORDENIA_SP_CalvaRex_TransactionNotification.sql", conn);
                }
                // Reached only after the stored procedure script ran. Any earlier failure skips it
                // and goes to the catch in Main.
                transactionScope.Complete();
            }
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Registers the warehouse automation controller extension under PL_WAC. Unlike the other
        /// extension steps, it adds no parameters.
        /// </summary>
        private static void CreateUpdateExtensionsForWarehouseAutomationController(TordeniaDbConnectionSql conn)
        {
            AddUpdateExtension("PL_WAC", "CalvaRex - WAC (Warehouse Automation Controller", typeof(WarehouseAutomationControllerPL), "WACONTR", conn);
        }

        /// <summary>
        /// Writes one user group record. Code is the key column, and the group's own code is the
        /// key value, for AddUpdateData.
        /// </summary>
        private static void CreatingUserGroups(SboConnection conn)
        {
            var group = new TordeniaUserGroup()
            {
                Code = "99_PL_PISU",
                Name = "Picking Supervisior"
            };

            var provider = new SboUserObjectMDProvider(conn);
            provider.AddUpdateData(group, new string[] { "Code" }, new object[] { group.Code });
        }

        /// <summary>
        /// Adds or updates user fields on OCRD, OSHP and OITM, then the fields declared on
        /// TordeniaSalesOrderPL, then the user table and object for TordeniaPickListTypePL. Each
        /// field gets a new SboColumnDefinitionAttribute, so settings such as IsMandatory or the
        /// converter never carry over from one field to the next; def is only reused as a variable.
        /// </summary>
        private static void CreatingUDFs(SboConnection conn)
        {
            var provider = new SboUserFieldMDProvider(conn);

            // Yes/no flags all follow one pattern: a one-character Alpha field with
            // SboBooleanConvertor as converter, mandatory and not null, with "N" as default value
            // so the field always has a value.
            var def = new SboColumnDefinitionAttribute("U_TORDENIA_PL_PRIL", "Print item labels?", SboFieldType.Alpha, 1, SboFieldSubType.None);
            def.IsMandatory = true;
            def.CanBeNull = false;
            def.SboBOColumnConverterType = typeof(SboBooleanConvertor);
            def.DefaultValue = "N";
            // Each AddUpdateUserfield call names the table the field is added to. The same
            // provider serves every table.
            provider.AddUpdateUserfield("OCRD", def);

            def = new SboColumnDefinitionAttribute("U_TORDENIA_PL_CUPS", "Can be used for pallet shipping?", SboFieldType.Alpha, 1, SboFieldSubType.None);
            def.IsMandatory = true;
            def.CanBeNull = false;
            def.SboBOColumnConverterType = typeof(SboBooleanConvertor);
            def.DefaultValue = "N";
            provider.AddUpdateUserfield("OSHP", def);

            def = new SboColumnDefinitionAttribute("U_TORDENIA_PL_CUBS", "Can be used for box (colis) shipping?", SboFieldType.Alpha, 1, SboFieldSubType.None);
            def.IsMandatory = true;
            def.CanBeNull = false;
            def.SboBOColumnConverterType = typeof(SboBooleanConvertor);
            def.DefaultValue = "N";
            provider.AddUpdateUserfield("OSHP", def);


            // Unlike the flags above, this is an optional text field of up to 20 characters, with
            // no converter and no default value, so it may stay null.
            def = new SboColumnDefinitionAttribute("U_TORDENIA_PL_DelTime", "Delivery Time", SboFieldType.Alpha, 20, SboFieldSubType.None);
            def.IsMandatory = false;
            def.CanBeNull = true;
            provider.AddUpdateUserfield("OSHP", def);

            // Adds the user fields declared on TordeniaSalesOrderPL.
            provider.AddUpdateUserFields(typeof(TordeniaSalesOrderPL));

            // A nullable Float field with the Quantity subtype and size 0. IsMandatory is not set,
            // so whatever the attribute constructor leaves there is used.
            def = new SboColumnDefinitionAttribute("U_TORDENIA_PL_WTOL", "Weight tolerance percentage", SboFieldType.Float, 0, SboFieldSubType.Quantity);
            def.CanBeNull = true;
            provider.AddUpdateUserfield("OITM", def);

            // The user table for TordeniaPickListTypePL is added before the user object built on
            // the same type.
            AddUpdateUserDefinedTable(typeof(TordeniaPickListTypePL), conn);
            AddUpdateUserDefinedObject(typeof(TordeniaPickListTypePL), conn);
        }

        /// <summary>
        /// Creates or updates the user table described by the given type through
        /// SboUserTableMDProvider. In this file it is called only for TordeniaPickListTypePL.
        /// </summary>
        private static void AddUpdateUserDefinedTable(Type type, SboConnection conn)
        {
            var provider = new SboUserTableMDProvider(conn);
            provider.AddUpdateBO(type);
        }

        /// <summary>
        /// Calls AddUpdateBO on the user object provider. When that call returns true, it calls
        /// AddUpdateBO once more with the same type; a false result ends the method after one call.
        /// </summary>
        private static void AddUpdateUserDefinedObject(Type type, SboConnection conn)
        {
            var provider = new SboUserObjectMDProvider(conn);
            if (provider.AddUpdateBO(type))
            {
                provider.AddUpdateBO(type);
            }
        }

        /// <summary>
        /// Writes three location type records keyed by Code. They are written in the order DYNAMIC,
        /// RACK_PICK, RACK_BULK, which differs from the order of the variables.
        /// </summary>
        private static void CreatingLocationTypes(SboConnection conn)
        {
            var prov = new SboUserObjectMDProvider(conn);
            TordeniaLocationType locTypeOne = new TordeniaLocationType() { Code = "DYNAMIC", Name = "Dynamic pick location" };
            TordeniaLocationType locTypeTwo = new TordeniaLocationType() { Code = "RACK_BULK", Name = "Rack - Bulk" };
            TordeniaLocationType locTypeThree = new TordeniaLocationType() { Code = "RACK_PICK", Name = "Rack - Pick" };
            string[] codeCols = { "Code" };
            // The same one-element key column array is shared by all three calls. Only the key
            // value changes per record.
            prov.AddUpdateData(locTypeOne, codeCols, new object[] { locTypeOne.Code });
            prov.AddUpdateData(locTypeThree, codeCols, new object[] { locTypeThree.Code });
            prov.AddUpdateData(locTypeTwo, codeCols, new object[] { locTypeTwo.Code });
        }

        /// <summary>
        /// Makes sure four envelope and box items exist as logistic carriers. A missing item is
        /// created as an inventory, purchase and sales item with the carrier flag set. An existing
        /// item is left as it is; if its carrier flag is false, only a warning is logged and the
        /// flag is not changed here.
        /// </summary>
        private static void CreatingLogisticCarriers(SboConnection conn)
        {
            // Keys are the item codes and values are the item names used when an item is created.
            var carriers = new TordeniaDictionary<string, string>();
            carriers.Add("SmallEnvelope", "Small Envelope");
            carriers.Add("BigEnvelope", "Big Envelope");
            carriers.Add("SmallBox", "Small Box");
            carriers.Add("BigBox", "Big Box");

            var itemProvider = new TordeniaItemProvider(conn);

            foreach (var carrier in carriers)
            {
                // A null result from GetBO for this code is the only case that leads to creating
                // the item.
                TordeniaItem item = itemProvider.GetBO(carrier.Key);
                if (item == null)
                {
                    // GetNewBO supplies a new item object from the provider. Only the fields set
                    // below are filled before AddBO stores it.
                    item = itemProvider.GetNewBO();
                    item.ItemCode = carrier.Key;
                    item.ItemName = carrier.Value;
                    item.InventoryItem = true;
                    item.PurchaseItem = true;
                    item.SalesItem = true;
                    item.IsLogisticCarrier = true;
                    itemProvider.AddBO(item);
                }
                else
                {
                    // With the flag already set, an existing carrier produces no output at all.
                    if (item.IsLogisticCarrier == false)
                    {
                        s_log.WarnFormat("The item '{0}' exists, but it is not set as a logistic carrier!", carrier.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Writes four pick list types, each enabled for both picking and multi picking, keyed by
        /// Code. These calls pass a fourth argument, true, to AddUpdateData, which the location
        /// type and user group calls leave out.
        /// </summary>
        private static void CreatingPickListTypes(SboConnection conn)
        {
            var prov = new SboUserObjectMDProvider(conn);
            TordeniaPickListType dyn = new TordeniaPickListType() { Code = "DYNAMIC", Name = "Dynamic", UseForMultiPicking = true, UseForPicking = true };
            TordeniaPickListType rack = new TordeniaPickListType() { Code = "RACK", Name = "Rack", UseForMultiPicking = true, UseForPicking = true };
            TordeniaPickListType kardex = new TordeniaPickListType() { Code = "KARDEX", Name = "Kardex", UseForMultiPicking = true, UseForPicking = true };
            TordeniaPickListType envelope = new TordeniaPickListType() { Code = "ENVELOPE", Name = "Envelope", UseForMultiPicking = true, UseForPicking = true };
            string[] codeCols = { "Code" };
            prov.AddUpdateData(dyn, codeCols, new object[] { dyn.Code }, true);
            prov.AddUpdateData(rack, codeCols, new object[] { rack.Code }, true);
            prov.AddUpdateData(kardex, codeCols, new object[] { kardex.Code }, true);
            prov.AddUpdateData(envelope, codeCols, new object[] { envelope.Code }, true);
        }

        /// <summary>
        /// Creates or updates eleven views. Each view body is read as text from an embedded
        /// resource. The resource name is the prefix below, then "Views.", then the view name, then
        /// ".sql", so a new view needs an embedded file under exactly that name.
        /// </summary>
        private static void CreateUpdateViews(TordeniaDbConnectionSql conn)
        {
            // typeof(SboCommands) is only used to find the assembly that carries the SQL
            // resources.
            var asm = typeof(SboCommands).Assembly;
            var path = "Fensanix.Sbo.Logex.CalvaRex.Scripts.";

            // These five replenishment views are the defaults that
            // CreateUpdateExtensionsForReplenishmentGenerator stores for its view-name parameters.
            // They are created first in this stage.
            conn.DbTool.CreateUpdateView("TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PL_RACK_PICK_TO_PRODUCTION", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PL_RACK_PICK_TO_PRODUCTION.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PL_RACK_BULK_TO_RACK_PICK", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PL_RACK_BULK_TO_RACK_PICK.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PL_CONSIGNMENT_STOCK", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PL_CONSIGNMENT_STOCK.sql"));

            //Create TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL view
            conn.DbTool.CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL.sql"));
            // This view and the other PICK_LIST_ROBOT views are the defaults of the PL_PLRB
            // view-name parameters. The select-wave view next to them is the default of
            // PL_PL.PC-SWVN.
            conn.DbTool.CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_VOLUMETRIC_ANALYSIS_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICK_LIST_ROBOT_VOLUMETRIC_ANALYSIS_PL.sql"));
            //Create TORDENIA_PICKING_SELECT_WAVE_PL view
            conn.DbTool.CreateUpdateView("TORDENIA_PICKING_SELECT_WAVE_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICKING_SELECT_WAVE_PL.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_PROPOSALS_TO_PICKLIST_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICK_LIST_ROBOT_PROPOSALS_TO_PICKLIST_PL.sql"));
            conn.DbTool.CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_EXPORT_KARDEX_PL", ResourceHelper.ReadResourceContentAsString(asm, path + "Views.TORDENIA_PICK_LIST_ROBOT_EXPORT_KARDEX_PL.sql"));
        }

        /// <summary>
        /// Registers the pick list controller extension under PL_PL, then its parameters and valid
        /// values. Every parameter names PL_PL as its extension, so the extension is written first.
        /// Codes come plain, such as PLC-CABU, or prefixed, such as PL_PL.PC-PIOB. Here the general
        /// parameter code is the unprefixed form, and valid values are attached by it. Defaults are
        /// passed as text that matches the convertor code, for example "True", "0" or a view name.
        /// </summary>
        private static void AddPickListController(TordeniaDbConnection conn)
        {
            AddUpdateExtension("PL_PL", "Pick list controller for CalvaRex",
                            typeof(PicklistControllerPL), "PLCONTR", conn);
            // Uses the overload without a sequence, so Sequence is stored as 0.
            AddUpdateExtensionParameter("PLC-CABU",
                                        "Can the user pick full pallet from bulk location? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PLC-CABU",
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PLC-BULK",
                                        "Must the user first pick full pallet from bulk location? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PLC-BULK",
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PLC-FPFL",
                                        "Force the user to pick full pallet? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PLC-FPFL",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PLC-OIUD",
                                        "Only pick items on location on same or lower level as dock? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PLC-OIUD",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PLC-CBAT",
                                        "Copy batch number when selecting alternate item? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PLC-CBAT",
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PLC-MRBP",
                                        "Make picklist ready before print? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PLC-MRBP",
                                        "General",
                                        conn);

            // Both text parameters get no default: null is assigned to DefaultValue as passed.
            // Each gets an explicit sequence instead of 0.
            AddUpdateExtensionParameter("PLC-CWDJ",
                                        "JOIN-sql for custom wave description for scanner",
                                        "PL_PL", "CONVSTR", null,
                                        "PLC-CWDJ",
                                        900,
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PLC-CWDF",
                                        "Custom wave description fields for scanner",
                                        "PL_PL", "CONVSTR", null,
                                        "PLC-CWDF",
                                        901,
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PL.PC-CNIRI",
                                      "Copy non-inventory items to reserve invoice?",
                                      "PL_PL", "CONVBOOL", "False",
                                      "PC-CNIRI",
                                      "General",
                                      conn);

            #region Pick Items Order By
            // A CONVVL parameter whose default, FullLocationNoPick, is also the first of the four
            // valid values added right after it under the unprefixed code PC-PIOB.
            AddUpdateExtensionParameter("PL_PL.PC-PIOB",
                                        "Pick items order by",
                                        "PL_PL", "CONVVL", "FullLocationNoPick",
                                        "PC-PIOB", 900, "NotAdHocPicking",
                                        conn);
            // Valid values are keyed by parameter code and value together. Rerunning this line
            // updates only the description of the existing pair.
            AddUpdateParameterValidValue("PC-PIOB", "FullLocationNoPick", "Order by Full LUID, sequence, no location", conn);
            AddUpdateParameterValidValue("PC-PIOB", "FullPickedItemLocation", "Order by Full LUID, picked item, locationcode", conn);
            AddUpdateParameterValidValue("PC-PIOB", "SequenceLocationFullLUID", "Order by Sequence, location code, full LUID", conn);
            AddUpdateParameterValidValue("PC-PIOB", "CustomSP", "Order by Custom stored procedure", conn);
            AddUpdateExtensionParameter("PL_PL.PC-PIOBS",
                                        "Pick items order by - Stored procedure name",
                                        "PL_PL", "CONVSTR", "TORDENIA_SP_PickItemsOrderByLineNum",
                                        "PC-PIOBS", 901,
                                        "NotAdHocPicking",
                                        conn);
            #endregion Pick Items Order By

            AddUpdateExtensionParameter("PL_PL.PC-AAI",
                                        "Ad hoc alternate item? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-AAI",
                                        0,
                                        "NotAdHocPicking",
                                        conn);

            AddUpdateExtensionParameter("PL_PL.PC-AAGPC",
                                    "Allow confirmation that ALL goods were picked",
                                    "PL_PL", "CONVBOOL", "True",
                                    "PC-AAGPC",
                                    1,
                                    "AdHocPicking",
                                    conn);

            AddUpdateExtensionParameter("PL_PL.PC-AMSCC",
                                  "Auto move SSCC on a customer-collected related move",
                                  "PL_PL", "CONVBOOL", "False",
                                  "PC-AMSCC",
                                  1,
                                  "AdHocPicking",
                                  conn);

            #region Reason requirements when skipping first location
            // The default RequiresNoReason is the first of the three valid values registered after
            // this call.
            AddUpdateExtensionParameter("PL_PL.PC-ERSFL",
                                        "Reason requirements when skipping first location (Ad hoc picking)",
                                        "PL_PL", "CONVVL", "RequiresNoReason",
                                        "PC-ERSFL",
                                        1,
                                        "AdHocPicking",
                                        conn);
            AddUpdateParameterValidValue("PC-ERSFL", "RequiresNoReason", "No reason is necessary.", conn);
            AddUpdateParameterValidValue("PC-ERSFL", "RequiresReasonFreeText", "Requires user-entered reasontext", conn);
            AddUpdateParameterValidValue("PC-ERSFL", "RequiresSelectedReason", "Requires selected reason from list", conn);
            #endregion Reason requirements when skipping first location

            AddUpdateExtensionParameter("PL_PL.PC-AHPWS",
                                        "Ad hoc: Force to scan SSCC? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-AHPWS",
                                        1,
                                        "AdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-ACMS",
                                        "Allow to create master SSCC? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-ACMS",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-AMCS",
                                        "Allow multiple customers on SSCC?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-AMCS",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-AFQ",
                                        "Auto fill quantity for packaging types?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-AFQ",
                                        "General",
                                        conn);
            // Uses the overload without a sequence. The default PriorityDueDateWaveKey is one of
            // the two valid values added next.
            AddUpdateExtensionParameter("PL_PL.PC-WOB",
                                        "Wave order by",
                                        "PL_PL", "CONVVL", "PriorityDueDateWaveKey",
                                        "PC-WOB", "NotAdHocPicking",
                                        conn);
            AddUpdateParameterValidValue("PC-WOB", "PriorityDueDateWaveKey", "Order by priority, due date, wave key", conn);
            AddUpdateParameterValidValue("PC-WOB", "DueDatePriorityWaveKey", "Order by due date, priority, wave key", conn);
            AddUpdateExtensionParameter("PL_PL.PC-ASW",
                                        "Auto select the wave?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-ASW", "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-ASI",
                                       "Auto select batch/BBD on picking?",
                                       "PL_PL", "CONVBOOL", "False",
                                       "PC-ASI", "NotAdHocPicking",
                                       conn);

            AddUpdateExtensionParameter("PL_PL.PC-AISP",
                                            "Allow to identify the SSCC to pick on?",
                                            "PL_PL", "CONVBOOL", "False",
                                            "PC-AISP", "NotAdHocPicking",
                                            conn);

            AddUpdateExtensionParameter("PL_PL.PC-ASIP",
                                            "Allow to select the item to pick?",
                                            "PL_PL", "CONVBOOL", "False",
                                            "PC-ASIP", "NotAdHocPicking",
                                            conn);

            AddUpdateExtensionParameter("PL_PL.PC-CITP",
                                        "Consolidate items to pick?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-CITP", "NotAdHocPicking",
                                        conn);

            AddUpdateExtensionParameter("PL_PL.PC-DSI",
                                        "Disable selection of items? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-DSI", "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PL.PC-POROB",
                                        "Route picking picklist order by",
                                        "PL_PL", "CONVVL", "Priority-DueDate-DocEntry",
                                        "PC-POROB", "AdHocPicking",
                                        conn);
            // The valid values come from the public fields of
            // TordeniaRoutePickingPickListOrderByCodes that have a Description attribute. The
            // default "Priority-DueDate-DocEntry" is expected among them.
            AddUpdateParameterValidValues("PC-POROB", typeof(TordeniaRoutePickingPickListOrderByCodes), conn);


            AddUpdateExtensionParameter("PL_PL.PC-CCOL",
                                        "Allow cycle count on alternate picking? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-CCOL",
                                        0,
                                        "NotAdHocPicking",
                                        conn);

            #region Zone Picking
            AddUpdateExtensionParameter("PL_PL.PC-LWZU",
                                        "Lock wave by zone/user (Zone picking)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-LWZU",
                                        2,
                                        "ZonePicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-OSUW",
                                        "Only show completely unlocked waves in case of zone picking?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-OSUW",
                                        2,
                                        "ZonePicking",
                                        conn);
            #endregion Zone Picking

            // These two parameters use underscore codes, PC_IPTI and PC_PPTI, rather than the
            // hyphen form. Lookup is by exact code, so both forms must be kept as written. Their
            // CONVINT defaults are passed as the text "0" and "-1".
            AddUpdateExtensionParameter("PL_PL.PC_IPTI",
                                        "Time to show 'item is picked' message?",
                                        "PL_PL", "CONVINT", "0",
                                        "PC_IPTI",
                                        0,
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC_PPTI",
                                        "Time to show pick/pack remarks on packing?",
                                        "PL_PL", "CONVINT", "-1",
                                        "PC_PPTI",
                                        10,
                                        "Packing",
                                        conn);

            AddUpdateExtensionParameter("PLC-CABQ",
                                        "Can the user pick bulk quantity from bulk location? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PLC-CABQ",
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC_PBAH",
                                        "Allow ad hoc picking from bulk locations?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC_PBAH",
                                        1,
                                        "AdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC_CDAP",
                                        "Choose dock on ad hoc picking?",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC_CDAP",
                                        1,
                                        "AdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-KPSI",
                                       "Ad hoc picking: Keep picking same item? (Y/N)",
                                       "PL_PL", "CONVBOOL", "False",
                                       "PC-KPSI",
                                       1,
                                       "AdHocPicking",
                                       conn);
            AddUpdateExtensionParameter("PL_PL.PC-KPSL",
                                        "Picking: Keep picking same location? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-KPSL",
                                        0,
                                        "Picking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-AHIQ",
                                      "Ad hoc: Auto fill pick quantity? (Y/N)",
                                      "PL_PL", "CONVBOOL", "False",
                                      "PC-AHIQ",
                                      1,
                                      "AdHocPicking",
                                      conn);
            AddUpdateExtensionParameter("PL_PL.PC-SLSA",
                                        "Alternate: Show locked quantity for current line? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PC-SLSA",
                                        0,
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-ASML",
                                        "Auto selection of moveable location during picking? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-ASML",
                                        0,
                                        "NotAdHocPicking",
                                        conn);

            #region Stock Order By
            // Uses convertor CONVVV rather than CONVVL. Its valid values mix two marker values in
            // asterisks with one value that is itself an ORDER BY column list.
            AddUpdateExtensionParameter("PL_PL.PC-SOB",
                                        "Stock order by",
                                        "PL_PL", "CONVVV", "*DEFAULT*",
                                        "PC-SOB",
                                        0,
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateParameterValidValue("PC-SOB", "*DEFAULT*", "Default Order by", conn);
            // The value string is the column list itself, written with escaped double quotes.
            // Because the valid value lookup matches on the whole string, editing this text adds a
            // new valid value instead of updating this one.
            AddUpdateParameterValidValue("PC-SOB", "\"Quantity\", \"IsPickLoc\" DESC, \"LogUnitIdentKey_IsNull\" DESC, \"LogUnitIdentKey\", \"InternalKey\"", "Order by lowest quantity", conn);
            AddUpdateParameterValidValue("PC-SOB", "*BIGGEST PALLET FIRST*", "Order by Highest quantity, oldest LUID", conn);
            AddUpdateExtensionParameter("PL_PL.PC-PFSS",
                                        "Item picking: Force user to scan SSCC when stock is on SSCC? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-PFSS",
                                        0,
                                        "NotAdHocPicking",
                                        conn);
            #endregion Stock Order By

            AddUpdateExtensionParameter("PL_PL.PC-AFQN",
                                        "Auto fill quantity (No packaging types)? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PC-AFQN",
                                        0,
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-MSMS",
                                        "Multi picking: Set movable locations at start of picking? (Y/N)",
                                        "PL_PL", "CONVBOOL", "True",
                                        "PC-MSMS",
                                        0,
                                        "MultiPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-SILS",
                                        "Skip screen to identify the pick location? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-SILS",
                                        0,
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-MASW",
                                        "Multi picking: Allow to select wave? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-MASW", "MultiPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-OP1S",
                                        "Only pick on 1 SSCC? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-OP1S",
                                        1,
                                        "NotAdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-CRAP",
                                        "Create replenishment orders after picking? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-CRAP",
                                        1,
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PL.PC-AFGL",
                                        "Function name to get the locations",
                                        "PL_PL", "CONVSTR", "TORDENIA_FN_GetAllLocationsForItemForAdHocPicking",
                                        "PC-AFGL",
                                        120,
                                        "AdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-AFLS",
                                        "Function name to get the location sequence",
                                        "PL_PL", "CONVSTR", "TORDENIA_FN_GetFirstSequenceForLocationsForItemForAdHocPicking",
                                        "PC-AFLS",
                                        121,
                                        "AdHocPicking",
                                        conn);
            // This default is an empty string, whereas PLC-CWDJ and PLC-CWDF pass null.
            AddUpdateExtensionParameter("PL_PL.PC-AVGP",
                                        "View name to get the products",
                                        "PL_PL", "CONVSTR", "",
                                        "PC-AVGP",
                                        122,
                                        "AdHocPicking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-MPRS",
                                        "Make pick list ready for selected line? (Y/N)",
                                        "PL_PL", "CONVBOOL", "False",
                                        "PC-MPRS",
                                        0,
                                        "Picking",
                                        conn);
            AddUpdateExtensionParameter("PL_PL.PC-PCWV",
                                        "Wave - View name",
                                        "PL_PL", "CONVSTR", "TORDENIA_PREPARE_CARTS_WAVE",
                                        "PC-PCWV",
                                        1, "PrepareCarts",
                                        conn);

            // The default is built from escaped table and column names for the server type, for
            // example the Priority and WaveKey columns of TORDENIA_PREPARE_CARTS_WAVE joined by a
            // comma.
            AddUpdateExtensionParameter("PL_PL.PC-PCWO",
                                        "Wave - Order by",
                                        "PL_PL", "CONVSTR", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PREPARE_CARTS_WAVE", "Priority") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PREPARE_CARTS_WAVE", "WaveKey"),
                                        "PC-PCWO", 2,
                                        "PrepareCarts",
                                        conn);
            // Same pattern as the wave order-by: three escaped TORDENIA_PLHE columns, Priority,
            // DueDate and DocEntry, joined by commas without spaces. The stored default therefore
            // reflects the escaping in effect when the program runs.
            AddUpdateExtensionParameter("PL_PL.PC-PCPO",
                                        "Pick list - Order by",
                                        "PL_PL", "CONVSTR", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "Priority") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"),
                                        "PC-PCPO", 3,
                                        "PrepareCarts",
                                        conn);
            // Stores the select-wave view created in CreateUpdateViews as the default, under the
            // PickingMultiPicking grouping.
            AddUpdateExtensionParameter("PL_PL.PC-SWVN",
                                        "Select wave - View name",
                                        "PL_PL", "CONVSTR", "TORDENIA_PICKING_SELECT_WAVE_PL",
                                        "PC-SWVN",
                                        1,
                                        "PickingMultiPicking",
                                        conn);
        }

        /// <summary>
        /// Registers the proposal generator extension PLPGE_PL and its parameters. All of them use
        /// the overload without a sequence, so each gets Sequence 0. The three CONVVL parameters
        /// here, PST-ORDB, PBD-ORDB and PST-SNOR, only receive a default string.
        /// </summary>
        private static void AddPickListProposalGenerator(TordeniaDbConnection conn)
        {
            AddUpdateExtension("PLPGE_PL", "CalvaRex - PickListProposalGenerator - Generates picklist proposals grouped by customer-address",
                               typeof(CustomerShipToAddressPickListProposalGeneratorPL), "PLP_GEN", conn);

            AddUpdateExtensionParameter("PPG-GER",
                                        "Add empty rows for items with insufficient stock? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPGG-ER",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPGG-ERZ",
                                        "Add empty rows for items with quantity to reserve zero? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPGG-ERZ",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPGG-BSB",
                                        "Allow broken-up (incomplete) sales-item BOM's? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "True",
                                        "PPGG-BSB",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PST-ORDB",
                                       "Stock order by",
                                       "PLPGE_PL", "CONVVL", "FEFO_PickLocation",
                                       "PST-ORDB",
                                       "General",
                                       conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPGG-PBP",
                                        "Prioritize pick locations over bulk locations? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPGG-PBP",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PBD-ORDB",
                                       "Base document - order by",
                                       "PLPGE_PL", "CONVVL", "DocDueDate",
                                       "PBD-ORDB",
                                       "General",
                                       conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPGG-FB",
                                        "Force the proposed batch? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPGG-FB",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPG-SPWP",
                                        "Show proposals with pick lists on open doc. report? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPG-SPWP",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPG-TGIP",
                                        "Try to group items on 1 proposal? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "True",
                                        "PPG-TGIP",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PST-SNOR",
                                      "Serial numbers stock order by",
                                      "PLPGE_PL", "CONVVL", "DEFAULT",
                                      "PST-SNOR",
                                      "General",
                                      conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPG-SPIS",
                                        "Show pick list proposal info screen on incomplete proposal? (Y/N)",
                                        "PLPGE_PL", "CONVBOOL", "False",
                                        "PPG-SPIS",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PLPGE_PL.PPG-CSST",
                                       "Calculate stock status for expired stock (= slower creation)? (Y/N)",
                                       "PLPGE_PL", "CONVBOOL", "True",
                                       "PPG-CSST",
                                       "General",
                                       conn);
        }

        /// <summary>
        /// Registers PL_RPGE with seven CONVSTR parameters. Five are view names matching views
        /// created earlier in this stage, and two are warehouse codes with WH01 and WH02 as
        /// defaults. All get Sequence 0 through the shorter overload.
        /// </summary>
        private static void CreateUpdateExtensionsForReplenishmentGenerator(TordeniaDbConnectionSql conn)
        {
            AddUpdateExtension("PL_RPGE", "ReplenishmentGenerator CalvaRex - Generates replenishment orders",
                               typeof(ReplenishmentGeneratorPL), "REPL_G", conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_ROMOC",
                                        "View name: Open move orders to be closed",
                                        "PL_RPGE", "CONVSTR", "TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS",
                                        "PL_ROMOC",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_RRBRP",
                                        "View name: Rack bulk to rack pick location",
                                        "PL_RPGE", "CONVSTR", "TORDENIA_PL_RACK_BULK_TO_RACK_PICK",
                                        "PL_RRBRP",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_RRPDN",
                                        "View name: Rack pick to dynamic pick location",
                                        "PL_RPGE", "CONVSTR", "TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK",
                                        "PL_RRPDN",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_RRPTP",
                                        "View name: Rack pick to production",
                                        "PL_RPGE", "CONVSTR", "TORDENIA_PL_RACK_PICK_TO_PRODUCTION",
                                        "PL_RRPTP",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_ROCS",
                                        "View name: Consignment stock",
                                        "PL_RPGE", "CONVSTR", "TORDENIA_PL_CONSIGNMENT_STOCK",
                                        "PL_ROCS",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_MPWHS",
                                        "Main Tordenia WHS",
                                        "PL_RPGE", "CONVSTR", "WH01",
                                        "PL_MPWHS",
                                        "General",
                                        conn);
            AddUpdateExtensionParameter("PL_RPGE.PL_CWHS",
                                        "Consignment Tordenia WHS",
                                        "PL_RPGE", "CONVSTR", "WH02",
                                        "PL_CWHS",
                                        "General",
                                        conn);
        }

        /// <summary>
        /// Registers PL_PLRB with view-name, order-by and count parameters. The view defaults are
        /// views created in CreateUpdateViews, and the box counts 10 and 6 are passed as CONVINT
        /// text.
        /// </summary>
        private static void CreateUpdateExtensionsForPickListRobot(TordeniaDbConnectionSql conn)
        {
            AddUpdateExtension("PL_PLRB", "CalvaRex - Pick List Robot",
                               typeof(PickListRobotPL), "PLRBT", conn);
            AddUpdateExtensionParameter("PL_PLRB.PL_VWSOL",
                                        "Create proposals - View name",
                                        "PL_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL",
                                        "PL_VWSOL",
                                        "General",
                                        conn);

            // ShipDate is stored as plain text, without the escaping used for the PrepareCarts
            // order-by defaults.
            AddUpdateExtensionParameter("PL_PLRB.PL_VWSOB",
                                        "Create proposals - Order by",
                                        "PL_PLRB", "CONVSTR", "ShipDate",
                                        "PL_VWSOB",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_VWPLP",
                                        "Create pick lists - View name",
                                        "PL_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_PROPOSALS_TO_PICKLIST_PL",
                                        "PL_VWPLP",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_KXPNU",
                                        "Kardex picking number of boxes/envelopes",
                                        "PL_PLRB", "CONVINT", "10",
                                        "PL_KXPNU",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_DYPNU",
                                        "Dynamic picking number of boxes",
                                        "PL_PLRB", "CONVINT", "6",
                                        "PL_DYPNU",
                                        "General",
                                        conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_VWVAN",
                                       "Pick lists for Volumetric analysis - View name",
                                       "PL_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_VOLUMETRIC_ANALYSIS_PL",
                                       "PL_VWVAN",
                                       "General",
                                       conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_VWEXK",
                                       "Pick lists for Export Kardex - View name",
                                       "PL_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_EXPORT_KARDEX_PL",
                                       "PL_VWEXK",
                                       "General",
                                       conn);

            AddUpdateExtensionParameter("PL_PLRB.PL_CPSU",
                                       "Proposals to split up - View name",
                                       "PL_PLRB", "CONVSTR", "TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL",
                                       "PL_CPSU",
                                       "General",
                                       conn);
        }

        /// <summary>
        /// Extends the two TORDENIA tables with all of their parts. This is done with the
        /// NotInTransaction method, although the call is made inside the second scope.
        /// </summary>
        private static void AddCustomFieldsForTordeniaTables(TordeniaDbConnectionSql conn)
        {
            conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaPickListProposalPLTable), DbTool.TableParts.All);
            conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaPickListPLTable), DbTool.TableParts.All);
        }


        /// <summary>
        /// Add/updates extensions
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnection conn)
        {
            TordeniaExtensionProvider provider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                bool newInstance = false;
                // Looks up by code. When nothing exists, a new object is created and only then is
                // Code assigned, so an existing extension keeps its code while Name,
                // ExtensionTypeCode and Type are overwritten on every run.
                extension = provider.GetBO(code);
                if (extension == null)
                {
                    newInstance = true;
                    extension = provider.GetNewBO();
                    extension.Code = code;
                }
                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // The class is stored as a string from ReflectionHelper.GetTypeAndAssemblyName
                // rather than as a Type object.
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (newInstance)
                {
                    provider.AddBO(extension);
                }
                else
                {
                    // New objects go through AddBO and existing ones through UpdateBO. Every
                    // update passes the same two false arguments.
                    provider.UpdateBO(extension, false, false);
                }
            }
            finally
            {
                // The business object is disposed even when AddBO or UpdateBO threw. If GetBO or
                // GetNewBO threw, extension is still null and nothing is disposed.
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }

        /// <summary>
        /// Turns the public fields of a type into valid values. Each field carrying a
        /// DescriptionAttribute contributes its value as the valid value and the attribute text as
        /// the description; fields without one are skipped. For a field holding "A" described as
        /// "B", the call is AddUpdateParameterValidValue(parameterCode, "A", "B", conn).
        /// GetValue(null) reads a static field, and the cast expects a string.
        /// </summary>
        public static void AddUpdateParameterValidValues(string parameterCode, Type staticClassType, TordeniaDbConnection conn)
        {
            foreach (FieldInfo field in staticClassType.GetFields())
            {
                //Getting all the fields
                foreach (var attribute in field.GetCustomAttributes(typeof(DescriptionAttribute), false))
                {
                    AddUpdateParameterValidValue(parameterCode, (string)field.GetValue(null), ((DescriptionAttribute)attribute).Description, conn);
                }
            }
        }

        /// <summary>
        /// Utility method to add parameterValidValues
        /// </summary>
        public static void AddUpdateParameterValidValue(string parameterCode, string parameterValidValue, string parameterValidValueDescription, TordeniaDbConnection conn)
        {
            TordeniaParameterValidValuesProvider provider = new TordeniaParameterValidValuesProvider(conn);
            TordeniaParameterValidValues parameterValidValues = null;
            try
            {
                bool newInstance = false;
                // The lookup key is the pair of parameter code and value, so the same value can
                // exist under different parameters. For an existing pair, only the description
                // below changes.
                parameterValidValues = provider.GetParameterValidValue(parameterCode, parameterValidValue);
                if (parameterValidValues == null)
                {
                    newInstance = true;
                    parameterValidValues = provider.GetNewBO();
                    parameterValidValues.ParameterCode = parameterCode;
                    parameterValidValues.ParameterValidValue = parameterValidValue;
                }
                parameterValidValues.ParameterValidValueDescription = parameterValidValueDescription;

                if (newInstance)
                {
                    // A new row is added with code, value and description. The finally block
                    // disposes the object either way.
                    provider.AddBO(parameterValidValues);
                }
                else
                {
                    provider.UpdateBO(parameterValidValues, false, false);
                }
            }
            finally
            {
                if (parameterValidValues != null)
                {
                    parameterValidValues.Dispose();
                }
            }
        }
        #region Extensions + parameters

        /// <summary>
        /// Add/updates extension parameters
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, string grouping, TordeniaDbConnection conn)
        {
            // Delegates with sequence 0, which is what every call without an explicit sequence
            // stores.
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, grouping, conn);
        }

        /// <summary>
        /// Upserts one extension parameter by code. Name, extension code, convertor code, default
        /// value, general parameter code, grouping and sequence are all overwritten on every run,
        /// so edits made to these columns in the database are replaced by the values passed here.
        /// The code itself is assigned only to a new object.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, string grouping, TordeniaDbConnection conn)
        {
            TordeniaExtensionParameterProvider provider = new TordeniaExtensionParameterProvider(conn);
            TordeniaExtensionParameter extension = null;
            try
            {
                bool newInstance = false;
                extension = provider.GetBO(code);
                if (extension == null)
                {
                    newInstance = true;
                    extension = provider.GetNewBO();
                    extension.Code = code;
                }
                extension.Name = name;
                extension.ExtensionCode = extensionCode;
                extension.ConvertorCode = convertorCode;
                // A null defaultValue is stored as given, with no substitution.
                extension.DefaultValue = defaultValue;
                extension.GeneralParameterCode = generalParameterCode;
                extension.Grouping = grouping;
                extension.Sequence = sequence;

                if (newInstance)
                {
                    provider.AddBO(extension);
                }
                else
                {
                    provider.UpdateBO(extension, false, false);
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
        /// Creates a workflow script when no workflow has this name. When a workflow exists, it is
        /// updated only if it is of type TORDENIA_WFSC; otherwise nothing happens.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            TordeniaWorkflowProvider wfProvider = new TordeniaWorkflowProvider(sqlConn);
            TordeniaWorkflowScript wfs = null;
            // The workflow is found by name through one provider, while the script is loaded or
            // created through a second provider on the same connection.
            var workflow = wfProvider.GetWorkflowByName(name);
            var wfScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            if (workflow == null)
            {
                //no workflow defined ...
                wfs = wfScriptProvider.GetNewBO();
                wfs.Name = name;
                // A new script is saved with only its name first. Its execution type and compiled
                // source are set in the shared step below.
                wfScriptProvider.AddBO(wfs);
            }
            else
            {
                if (workflow.ObjType == "TORDENIA_WFSC")
                {
                    wfs = wfScriptProvider.GetBO(workflow.InternalKey);
                }
            }
            if (wfs != null)
            {
                wfs.ExecutionType = executionType;
                // ExecutionType is assigned just before UpdateSourceFromFileAndCompile, which
                // receives the script, the file path and the same SQL connection.
                wfScriptProvider.UpdateSourceFromFileAndCompile(wfs, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// Reads a table script from the Scripts.Tables resource folder of the assembly holding
        /// SboCommands. It then runs the script through SboRecordsetHelper, passing the class
        /// logger along.
        /// </summary>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            var assembly = Assembly.GetAssembly(typeof(SboCommands));
            string sqlScript = ResourceHelper.ReadResourceContentAsString(assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.Tables." + tableScript);
            SboRecordsetHelper.RunSqlScript(s_log, sqlScript, conn);
        }

        /// <summary>
        /// Adds user fields for all given types in a single provider call. The params array lets
        /// callers list several types.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            var provider = new SboUserFieldMDProvider(conn);
            provider.AddUpdateUserFields(types);
        }

        /// <summary>
        /// Upserts a report type by code. Unlike the other helpers, it assigns Code on both paths
        /// and always sets Locked to true, so a rerun locks again a report type that was unlocked
        /// in the meantime.
        /// </summary>
        private static void AddUpdateReportType(SboConnection conn, string code, string name)
        {
            TordeniaReportType report = null;
            try
            {
                TordeniaReportTypeProvider provider = new TordeniaReportTypeProvider(conn);
                report = provider.GetBO(code);
                bool newInstance;
                if (report == null)
                {
                    report = provider.GetNewBO();
                    newInstance = true;
                }
                else
                {
                    newInstance = false;
                }
                report.Name = name;
                report.Code = code;
                report.Locked = true;
                if (newInstance)
                {
                    provider.AddBO(report);
                }
                else
                {
                    provider.UpdateBO(report, false, false);
                }
            }
            finally
            {
                if (report != null)
                {
                    report.Dispose();
                    report = null;
                }
            }
        }

        /// <summary>
        /// Works like RunTableSqlScript but reads from the Scripts.StoredProcedures folder. Execute
        /// uses it for the transaction notification script at the end of the second stage.
        /// </summary>
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            var assembly = Assembly.GetAssembly(typeof(SboCommands));
            string sqlCreationScript = ResourceHelper.ReadResourceContentAsString(assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, sqlCreationScript, conn);
        }

        /// <summary>
        /// Rewrites a SQL script for the connection's server type. It first chooses dbType, then
        /// keeps or drops each --&lt;?DB:TYPE ... --?&gt; block depending on whether TYPE matches.
        /// For HANA it also fills {DB-SCHEMA}, swaps ISNULL( for IFNULL( and renames @ parameters.
        /// The result is returned as a new string.
        /// </summary>
        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            // Performs the replacements for ISNULL->IFNULL, {DB-SCHEMA} and so forth here.
            string dbType;
            // Any server type other than HANA counts as MSSQL for the blocks below. For HANA, the
            // schema placeholder becomes the schema name wrapped in double quotes, so a schema S
            // is inserted as "S" with the quotes.
            if (conn.ConnectionStringObject.ServerType == Fensanix.Foundation.Data.Sbo.SboServerType.HANA)
            {
                dbType = "HANA";
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else
            {
                dbType = "MSSQL";
            }

            #region Replace <?DB: ?> optimization
            // Each block is a start marker, the type name right after it, a body and an end
            // marker. Blocks are processed from left to right, one per pass.
            int openingTagPos = query.IndexOf("--<?DB:");
            while (openingTagPos >= 0)
            {
                int closingTagPos = query.IndexOf("--?>", openingTagPos);
                if (closingTagPos < 0)
                {
                    // Without an end marker the loop stops, and the rest of the script, including
                    // this start marker, stays unchanged.
                    break; // Invalid XML
                }
                // The characters right after the marker are compared with dbType over its length.
                // For MSSQL, the five characters after "--<?DB:" must read exactly MSSQL.
                if (query.Substring(openingTagPos + "--<?DB:".Length, dbType.Length) == dbType)
                {
                    // Keeps the body and drops both markers. Example for MSSQL: in "a --<?DB:MSSQL
                    // x --?> b" the start is at 2 and the end at 17. The kept part starts at 2+7+5
                    // = 14 with length 17-2-7-5 = 3, giving "a  x  b".
                    query = query.Substring(0, openingTagPos) + query.Substring(openingTagPos + "--<?DB:".Length + dbType.Length, closingTagPos - openingTagPos - "--<?DB:".Length - dbType.Length) + query.Substring(closingTagPos + "--?>".Length);
                    // The end position moves back by the 16 removed marker characters: 17-16 = 1
                    // in the example. The next search therefore starts no later than the kept
                    // text.
                    closingTagPos -= "--<?DB:".Length + dbType.Length + "--?>".Length;
                }
                else
                {
                    // A block for the other server type is removed together with its markers, and
                    // the search resumes where the block began.
                    query = query.Substring(0, openingTagPos) + query.Substring(closingTagPos + "--?>".Length);
                    closingTagPos = openingTagPos;
                }
                openingTagPos = query.IndexOf("--<?DB:", closingTagPos);
            }
            #endregion Replace <?DB: ?>

            #region Replacement for HANA optimization
            if (conn.ConnectionStringObject.ServerType == Fensanix.Foundation.Data.Sbo.SboServerType.HANA)
            {
                // HANA Specific optimization:
                // Replace ISNULL(...) with IFNULL(...)
                var casePos = query.IndexOf("ISNULL(", StringComparison.OrdinalIgnoreCase);

                // ISNULL( and IFNULL( are both seven characters long, so after the swap
                // originalEndOfCase still points just past the replaced text and the search
                // continues from there. Matching ignores case, so a lower-case isnull( is also
                // replaced, always by upper-case IFNULL(.
                while (casePos >= 0)
                {
                    int originalEndOfCase = casePos + ("ISNULL(").Length;
                    query = query.Substring(0, casePos) + "IFNULL(" + query.Substring(originalEndOfCase);

                    casePos = query.IndexOf("ISNULL(", originalEndOfCase, StringComparison.OrdinalIgnoreCase);
                }

                // Replace all @param -> p_param, except string literals (containing @)
                casePos = query.IndexOf("@");
                while (casePos >= 0)
                {
                    // An @ becomes p_ only when the character before it is not a double quote and
                    // the one after it is a letter. For example, @DocEntry becomes p_DocEntry,
                    // while @1 stays as it is.
                    if (query[casePos - 1] != '"' &&
                            Char.IsLetter(query[casePos + 1]))
                    {
                        query = query.Substring(0, casePos) + "p_" + query.Substring(casePos + 1);
                    }
                    // Each replacement makes the script one character longer, so starting at
                    // casePos + 2 skips the inserted p_. For @DocEntry at 10, the text becomes
                    // p_DocEntry and the search resumes at 12. When nothing was replaced, the
                    // search skips the character after the @.
                    casePos = query.IndexOf("@", casePos + 2);
                }
            }
            #endregion Replacement for HANA optimization
            return query;
        }
        #endregion Extensions + parameters
    }
}

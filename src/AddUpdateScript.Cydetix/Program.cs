/*
 * Registers and updates Cydetix pick-list extensions in the company database as a console run.
 * Main sets up console logging and calls Execute, which does all its work inside one transaction
 * scope and one open connection. Execute registers the pick list robot extension, then creates or
 * updates three SQL views from scripts embedded in the Cydetix assembly. It finishes with
 * AddPickListController, which registers the pick list controller extension, its parameters and
 * their valid values. If any step throws, the scope is never completed and the error is logged by
 * Main.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Foundation.Diagnostics;
using System.Transactions;
using Fensanix.Sbo.Logex.Cydetix.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection because
        /// this is a static field with no instance to ask.
        /// </summary>
        static readonly ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The single connection string that Execute uses to open the connection for the whole run.
        /// </summary>
        static string CONNECTION_STRING = @"Server=devserver.example;CompanyDB=SBODemo_US_64;ExtraDb=TORDENIA_SBODemo_US_64;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            try
            {
                // Console output is set up before Execute runs, so the error logged in the catch
                // block can appear in the console.
                LogProvider.SetConsoleAppender("WARN");

                // Any exception from Execute, including one that aborts the transaction, ends up
                // in the catch below instead of ending the process.
                Execute();
            }
            catch (Exception ex)
            {
                // The exception is logged with an empty message, so the exception itself carries
                // all the detail.
                s_log.Error("", ex);
            }
            // When run under a debugger, the console waits for Enter so the output stays visible;
            // in a normal run the program exits right away.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            // The scope is opened before the connection so that the connection is opened while the
            // ambient transaction exists. If the block exits without reaching Complete, disposing
            // the scope aborts the transaction and enlisted work is rolled back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    // The connection must be open before the updater provider and DbTool use it
                    // below.
                    conn.Open();

                    Console.WriteLine("Connection is open to database");

                    // All extension, parameter and script work below goes through this provider,
                    // which wraps the open connection.
                    TordeniaDbVersionUpdaterProvider updateProv = new TordeniaDbVersionUpdaterProvider(conn);
                    #region After version-specific updates

                    #region Picklist Robot
                    // Registers the robot under the code held in TordeniaExtensionCodesFF, with
                    // the robot class as its implementing type and PLRBT as its extension type
                    // code.
                    updateProv.AddUpdateExtension(TordeniaExtensionCodesFF.PICKLIST_ROBOT, "Cydetix Pick List robot", typeof(Fensanix.Sbo.Logex.Cydetix.Generators.PickListRobot.PickListRobot), "PLRBT");

                    // Each view script is an embedded resource of the assembly that holds
                    // SboCommands, so all resource reads below use this assembly.
                    Assembly asm = Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.Cydetix.SboCommands));

#region Views
                    Console.WriteLine("Views");

                    string viewName = "TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF";
                    // The resource name is built from the view name. For example, the first view
                    // resolves to
                    // Fensanix.Sbo.Logex.Cydetix.Scripts.Views.TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF.sql,
                    // so the view name and the script's file name must match.
                    string sourceResourceFilePath = $"Fensanix.Sbo.Logex.Cydetix.Scripts.Views.{viewName}.sql";
                    // The script text goes through the provider's PreprocessSqlScript before
                    // DbTool creates or updates the view under that name.
                    conn.DbTool.CreateUpdateView(viewName, updateProv.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(asm, sourceResourceFilePath)));

                    // The same variables are reused for each view; only the view name changes, and
                    // the path is rebuilt from it.
                    viewName = "TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF";
                    sourceResourceFilePath = $"Fensanix.Sbo.Logex.Cydetix.Scripts.Views.{viewName}.sql";
                    conn.DbTool.CreateUpdateView(viewName, updateProv.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(asm, sourceResourceFilePath)));

                    viewName = "TORDENIA_REMOVE_FROM_DYNAMIC_LOC_FF";
                    sourceResourceFilePath = $"Fensanix.Sbo.Logex.Cydetix.Scripts.Views.{viewName}.sql";
                    conn.DbTool.CreateUpdateView(viewName, updateProv.PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(asm, sourceResourceFilePath)));
#endregion Views

#endregion Picklist Robot
                    #endregion After version-specific updates

                    // The controller and its parameters are written on the same connection and
                    // inside the same scope as the views, so they commit or roll back together
                    // with them.
                    AddPickListController(updateProv);
                }
                // Complete is reached only after the connection block has finished without an
                // exception; it marks the transaction to be committed when the scope is disposed.
                scope.Complete();
            }
            // Printed only after the scope has been disposed without an exception.
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Registers the controller extension under code PLC_FF first; every parameter added after
        /// it names PLC_FF as its extension. Most calls pass a parameter code, a description, the
        /// extension code, a converter code (CONVBOOL, CONVSTR, CONVINT, CONVVL or CONVVV) and the
        /// default value as a string. Boolean defaults are written as "True" or "False", even where
        /// the description says Y/N.
        /// </summary>
        private static void AddPickListController(TordeniaDbVersionUpdaterProvider updateProv)
        {
            #region Extensions
            // The implementing type is PickListControllerFF, and PLCONTR is its extension type
            // code.
            updateProv.AddUpdateExtension("PLC_FF", "Pick list controller - Cydetix", typeof(Fensanix.Sbo.Logex.Cydetix.Generators.PickListController.PickListControllerFF), "PLCONTR");
            #endregion Extensions

            #region Parameters
            // These first parameters use bare PLC- codes and pass no separate short code. Their
            // trailing string matches the grouping names that later calls pass through the named
            // grouping argument.
            updateProv.AddUpdateExtensionParameter("PLC-CABU", "Can the user pick full pallet from bulk location? (Y/N)", "PLC_FF", "CONVBOOL", "True", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC-BULK", "Must the user first pick full pallet from bulk location? (Y/N)", "PLC_FF", "CONVBOOL", "True", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC-FPFL", "Force the user to pick full pallet? (Y/N)", "PLC_FF", "CONVBOOL", "True", "General");
            updateProv.AddUpdateExtensionParameter("PLC-OIUD", "Only pick items on location on same or lower level as dock? (Y/N)", "PLC_FF", "CONVBOOL", "False", "General");
            updateProv.AddUpdateExtensionParameter("PLC-CBAT", "Copy batch number when selecting alternate item? (Y/N)", "PLC_FF", "CONVBOOL", "False", "NotAdHocPicking");
            // From here on a short code is passed after the default value, and the grouping
            // follows it.
            updateProv.AddUpdateExtensionParameter("PLC-MRBP", "Make picklist ready before print? (Y/N)", "PLC_FF", "CONVBOOL", "True", "PLC-MRBP", "General");
            // Both custom wave description parameters are strings with a null default; sequences
            // 900 and 901 keep them next to each other within General.
            updateProv.AddUpdateExtensionParameter("PLC-CWDJ", "JOIN-sql for custom wave description for scanner", "PLC_FF", "CONVSTR", null, "PLC-CWDJ", sequence: 900, grouping: "General");
            updateProv.AddUpdateExtensionParameter("PLC-CWDF", "Custom wave description fields for scanner", "PLC_FF", "CONVSTR", null, "PLC-CWDF", sequence: 901, grouping: "General");
            // Most later codes are the extension code, a dot and a short code, such as
            // PLC_FF.PC-CNIRI, and the short code is passed again as its own argument.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-CNIRI", "Copy non-inventory items to reserve invoice?", "PLC_FF", "CONVBOOL", "False", "PC-CNIRI", "General");

            // CONVVL parameters are followed by their valid values, which are keyed by the short
            // code PC-PIOB and not by the full PLC_FF.PC-PIOB. The default, FullLocationNoPick, is
            // the first value listed.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-PIOB", "Pick items order by", "PLC_FF", "CONVVL", "FullLocationNoPick", "PC-PIOB", sequence: 900, grouping: "NotAdHocPicking");
            updateProv.AddUpdateParameterValidValue("PC-PIOB", "FullLocationNoPick", "Order by Full LUID, sequence, no location");
            updateProv.AddUpdateParameterValidValue("PC-PIOB", "FullPickedItemLocation", "Order by Full LUID, picked item, locationcode");
            updateProv.AddUpdateParameterValidValue("PC-PIOB", "SequenceLocationFullLUID", "Order by Sequence, location code, full LUID");
            updateProv.AddUpdateParameterValidValue("PC-PIOB", "CustomSP", "Order by Custom stored procedure");
            // Sequence 901 places the stored procedure name directly after the order-by parameter,
            // which has sequence 900 in the same grouping.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-PIOBS", "Pick items order by - Stored procedure name", "PLC_FF", "CONVSTR", "TORDENIA_SP_PickItemsOrderByLineNum", "PC-PIOBS", sequence: 901, grouping: "NotAdHocPicking");

            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AAI", "Ad hoc alternate item? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-AAI", sequence: 0, grouping: "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AAGPC", "Allow confirmation that ALL goods were picked", "PLC_FF", "CONVBOOL", "True", "PC-AAGPC", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AMSCC", "Auto move SSCC on a customer-collected related move", "PLC_FF", "CONVBOOL", "False", "PC-AMSCC", sequence: 1, grouping: "AdHocPicking");
            // The default, RequiresNoReason, is one of the three valid values registered right
            // after this call.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ERSFL", "Reason requirements when skipping first location (Ad hoc picking)", "PLC_FF", "CONVVL", "RequiresNoReason", "PC-ERSFL", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateParameterValidValue("PC-ERSFL", "RequiresNoReason", "No reason is necessary.");
            updateProv.AddUpdateParameterValidValue("PC-ERSFL", "RequiresReasonFreeText", "Requires user-entered reasontext");
            updateProv.AddUpdateParameterValidValue("PC-ERSFL", "RequiresSelectedReason", "Requires selected reason from list");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AHPWS", "Ad hoc: Force to scan SSCC? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-AHPWS", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ACMS", "Allow to create master SSCC? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-ACMS", "General");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AMCS", "Allow multiple customers on SSCC?", "PLC_FF", "CONVBOOL", "False", "PC-AMCS", "General");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AFQ", "Auto fill quantity for packaging types?", "PLC_FF", "CONVBOOL", "False", "PC-AFQ", "General");
            // This call passes no sequence, so the grouping is given by position. The default
            // PriorityDueDateWaveKey is the first of the two valid values below.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-WOB", "Wave order by", "PLC_FF", "CONVVL", "PriorityDueDateWaveKey", "PC-WOB", "NotAdHocPicking");
            updateProv.AddUpdateParameterValidValue("PC-WOB", "PriorityDueDateWaveKey", "Order by priority, due date, wave key");
            updateProv.AddUpdateParameterValidValue("PC-WOB", "DueDatePriorityWaveKey", "Order by due date, priority, wave key");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ASW", "Auto select the wave?", "PLC_FF", "CONVBOOL", "False", "PC-ASW", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ASI", "Auto select batch/BBD on picking?", "PLC_FF", "CONVBOOL", "False", "PC-ASI", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AISP", "Allow to identify the SSCC to pick on?", "PLC_FF", "CONVBOOL", "False", "PC-AISP", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ASIP", "Allow to select the item to pick?", "PLC_FF", "CONVBOOL", "False", "PC-ASIP", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-CITP", "Consolidate items to pick?", "PLC_FF", "CONVBOOL", "False", "PC-CITP", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-DSI", "Disable selection of items? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-DSI", "General");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-POROB", "Route picking picklist order by",
                "PLC_FF", "CONVVL", "Priority-DueDate-DocEntry", "PC-POROB", "AdHocPicking");
            // Valid values come from the members of TordeniaRoutePickingPickListOrderByCodes, and the
            // default Priority-DueDate-DocEntry must be one of them.
            updateProv.AddUpdateParameterValidValues("PC-POROB", typeof(TordeniaRoutePickingPickListOrderByCodes));
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-CCOL", "Allow cycle count on alternate picking? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-CCOL", sequence: 0, grouping: "NotAdHocPicking");
            // Both zone picking parameters share sequence 2 in the ZonePicking grouping.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-LWZU", "Lock wave by zone/user (Zone picking)", "PLC_FF", "CONVBOOL", "False", "PC-LWZU", sequence: 2, grouping: "ZonePicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-OSUW", "Only show completely unlocked waves in case of zone picking?", "PLC_FF", "CONVBOOL", "False", "PC-OSUW", sequence: 2, grouping: "ZonePicking");
            // CONVINT values are also passed as strings; this one defaults to 0.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC_IPTI",
                "Time to show 'item is picked' message?", "PLC_FF", "CONVINT", "0", "PC_IPTI", sequence: 0, grouping: "General");
            // This integer defaults to -1 and is the only parameter in the Packing grouping, at
            // sequence 10.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC_PPTI", "Time to show pick/pack remarks on packing?", "PLC_FF", "CONVINT", "-1", "PC_PPTI", sequence: 10, grouping: "Packing");
            // Like the first parameters, this one uses a bare PLC- code and passes no short code.
            updateProv.AddUpdateExtensionParameter("PLC-CABQ",
                "Can the user pick bulk quantity from bulk location? (Y/N)", "PLC_FF", "CONVBOOL", "False", "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC_PBAH",
                "Allow ad hoc picking from bulk locations?", "PLC_FF", "CONVBOOL", "False", "PC_PBAH", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC_CDAP",
                "Choose dock on ad hoc picking?", "PLC_FF", "CONVBOOL", "False", "PC_CDAP", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-KPSI",
                "Ad hoc picking: Keep picking same item? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-KPSI", sequence: 1, grouping: "AdHocPicking");

            // This is the only parameter in the Picking grouping.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-KPSL",
                "Picking: Keep picking same location? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-KPSL", sequence: 0, grouping: "Picking");

            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AHIQ",
                "Ad hoc: Auto fill pick quantity? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-AHIQ", sequence: 1, grouping: "AdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-SLSA",
                "Alternate: Show locked quantity for current line? (Y/N)", "PLC_FF", "CONVBOOL", "True", "PC-SLSA", sequence: 0, grouping: "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-ASML",
                "Auto selection of moveable location during picking? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-ASML", sequence: 0, grouping: "NotAdHocPicking");
            // Stock order by uses the converter code CONVVV rather than the CONVVL used by the
            // other lists; its default, *DEFAULT*, is the first valid value below.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-SOB",
                "Stock order by", "PLC_FF", "CONVVV", "*DEFAULT*", "PC-SOB", sequence: 0, grouping: "NotAdHocPicking");
            updateProv.AddUpdateParameterValidValue("PC-SOB", "*DEFAULT*", "Default Order by");
            // This valid value is a literal list of quoted column names with an optional DESC,
            // escaped for C#, while the other two values are starred markers.
            updateProv.AddUpdateParameterValidValue("PC-SOB", "\"Quantity\", \"IsPickLoc\" DESC, \"LogUnitIdentKey_IsNull\" DESC, \"LogUnitIdentKey\", \"InternalKey\"", "Order by lowest quantity");
            updateProv.AddUpdateParameterValidValue("PC-SOB", "*BIGGEST PALLET FIRST*", "Order by Highest quantity, oldest LUID");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-PFSS",
                "Item picking: Force user to scan SSCC when stock is on SSCC? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-PFSS", sequence: 0, grouping: "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-AFQN",
                "Auto fill quantity (No packaging types)? (Y/N)", "PLC_FF", "CONVBOOL", "True", "PC-AFQN", sequence: 0, grouping: "NotAdHocPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-MSMS",
                "Multi picking: Set movable locations at start of picking? (Y/N)", "PLC_FF", "CONVBOOL", "True", "PC-MSMS", sequence: 0, grouping: "MultiPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-SILS",
                "Skip screen to identify the pick location? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-SILS", sequence: 0, grouping: "NotAdHocPicking");
            // Like the wave order-by parameter, this call sets the grouping by position and passes
            // no sequence.
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-MASW",
                "Multi picking: Allow to select wave? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-MASW", "MultiPicking");
            updateProv.AddUpdateExtensionParameter("PLC_FF.PC-OP1S",
                "Only pick on 1 SSCC? (Y/N)", "PLC_FF", "CONVBOOL", "False", "PC-OP1S", sequence: 1, grouping: "NotAdHocPicking");
            #endregion Parameters
        }

        /// <summary>
        /// Looks up the extension by code and creates one only when none exists; Code is set only
        /// on a new object. Name, extension type code and the type-and-assembly-name string of type
        /// are overwritten in both cases. A new object is added and an existing one updated.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            Fensanix.Foundation.Data.Sbo.Providers.TordeniaExtensionProvider extProv = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaExtensionProvider(conn);
            // Starts as null so that the finally block can run safely even if GetBO throws before
            // any object is assigned.
            Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaExtension ext = null;
            try
            {
                bool isNewExtension = false;
                ext = extProv.GetBO(code);
                if (ext == null)
                {
                    isNewExtension = true;
                    ext = extProv.GetNewBO();
                    ext.Code = code;
                }
                ext.Name = name;
                ext.ExtensionTypeCode = extensionTypeCode;
                ext.Type = Fensanix.Foundation.Reflection.ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNewExtension)
                {
                    extProv.AddBO(ext);
                    // Returning here keeps a newly added extension from also being passed to
                    // UpdateBO; the finally block still disposes it.
                    return;
                }
                extProv.UpdateBO(ext, false, false);
            }
            finally
            {
                // The business object is disposed on every path, including when AddBO or UpdateBO
                // throws.
                ext?.Dispose();
            }
        }

        /// <summary>
        /// Creates a new workflow script when none has the given name. An existing workflow is
        /// reused only if its object type is TORDENIA_WFSC; any other type is left untouched.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // The workflow lookup by name decides which script to use: a new one, an existing one,
            // or none.
            TordeniaWorkflow workflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            TordeniaWorkflowScriptProvider scriptProv = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript script = null;
            if (workflow == null)
            {
                script = scriptProv.GetNewBO();
                script.Name = name;
                // A new script is saved with only its name; the execution type and source are set
                // on it below, in the same way as for an existing script.
                scriptProv.AddBO(script);
            }
            else if (workflow.ObjType == "TORDENIA_WFSC")
            {
                // The script is loaded with the workflow's InternalKey, so the workflow and its
                // script share that key.
                script = scriptProv.GetBO(workflow.InternalKey);
            }
            if (script != null)
            {
                script.ExecutionType = executionType;
                // Runs after ExecutionType is set, so the compiled script is saved with the new
                // execution type.
                scriptProv.UpdateSourceFromFileAndCompile(script, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// tableScript is the file name below Scripts.Tables in the Cydetix assembly resources,
        /// including its extension.
        /// </summary>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            string sqlScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.Cydetix.SboCommands)), $"Fensanix.Sbo.Logex.Cydetix.Scripts.Tables.{tableScript}");
            // The script runs through SboRecordsetHelper on the given connection and uses this
            // program's logger.
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(Program.s_log, sqlScript, conn);
        }

        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            SboUserFieldMDProvider providerField = new SboUserFieldMDProvider(conn);
            try
            {
                // All the given types are passed to the provider in one call.
                providerField.AddUpdateUserFields(types);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads from Scripts.StoredProcedures in the Cydetix assembly; no extension is appended,
        /// so spScript must be the rest of the resource name, including its extension.
        /// </summary>
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            string sqlScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.Cydetix.SboCommands)), $"Fensanix.Sbo.Logex.Cydetix.Scripts.StoredProcedures.{spScript}");
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(Program.s_log, sqlScript, conn);
        }
    }
}

/*
 * Creates or updates the database objects and configuration records that the Garritix controllers
 * rely on, in four phases that each open their own connection from one connection string. The
 * first phase writes a user-defined table and object inside a transaction. The second creates
 * three glossary tables with no ambient transaction. The third adds user fields to OITM, OWOR and
 * the purchase order and business partner tables inside a transaction. The fourth writes extension
 * types, extensions, a property, parameters and valid values over a direct connection, also inside
 * a transaction. Each record helper looks its record up by key and then adds or updates it, so the
 * program can be run again over a database that already has the records.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Garritix.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Garritix.Data.Generators.PicklistController;
using Fensanix.Sbo.Logex.GARRITIX.Data.Generators.GarritixController;
using System;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Transactions;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.GARRITIX.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Garritix.Data;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Every phase opens a fresh connection from this string, and the extension phase first
        /// parses it into a connection string object.
        /// </summary>
        static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemoUS;ExtraDB=TORDENIA_SBODemoUS;UseTrusted=False;DbUserName=sa;DbPassword=pwd;UserName=manager;Password=pwd;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        /// <summary>
        /// Main logs failures through this logger, and the extension phase passes it to
        /// SboRecordsetHelper.RunQuery.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly Assembly s_garritixDataAssembly = typeof(SboCommands).Assembly;

        static string LOCATION_SCRIPTS = "Fensanix.Sbo.Logex.Garritix.Data.Scripts.";
        /// <summary>
        /// Runs all phases once. If a phase throws, the exception reaches the catch here and later
        /// phases do not run. A transaction scope that was left without Complete is not committed,
        /// but phases that already completed stay written.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // Sends log output at WARN level and above to the console, so the error logged
                // below is visible when the program runs from a console.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch(Exception ex)
            {
                // The exception is logged with an empty message and is not rethrown, so Main still
                // returns normally after a failure.
                s_log.Error("", ex);
            }
            // When a debugger is attached, the console waits for Enter so the output can be read
            // before the window closes.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Runs the phases in a fixed order: the table and object first, then the glossary tables,
        /// then the user fields, then the extension records. Each phase has its own connection and
        /// its own scope, so a failure rolls back only the phase that was running.
        /// </summary>
        private static void Execute()
        {
            // Opening the SboConnection inside this scope makes the table and object writes part
            // of one ambient transaction. They are committed only when Complete runs before the
            // scope is disposed.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    // the signed-in user, which the direct connection of the extensions looks up for its writes
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = conn.SboUserName;
                    DbTool dbTool = conn.DbTool;

                    // Both calls take the same type: the user-defined table is written first, then
                    // the user-defined object. Because they share one scope, neither is committed
                    // if the second call throws.
                    TordeniaDbVersionUpdaterProvider tordeniaDbVersionUpdateProvider = new TordeniaDbVersionUpdaterProvider(conn);
                    tordeniaDbVersionUpdateProvider.AddUpdateUserDefinedTable(typeof(TordeniaGarritixBinDeliveryAddress));
                    tordeniaDbVersionUpdateProvider.AddUpdateUserDefinedObject(typeof(TordeniaGarritixBinDeliveryAddress));

                    // Complete is the last step inside the using block, so any exception above
                    // leaves the scope uncompleted and nothing from this phase is committed.
                    transactionScope.Complete();
                }
            }

            // This connection is opened outside any TransactionScope, to match the
            // NotInTransaction table calls below.
            using (SboConnection conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();

                // Fields and Indices are combined as bit flags, so each call creates or updates
                // both the columns and the indexes of the table described by the given type.
                conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaGarritixGlossaryTable), DbTool.TableParts.Fields | DbTool.TableParts.Indices);
                conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaGarritixGlossaryItemsTable), DbTool.TableParts.Fields | DbTool.TableParts.Indices);
                conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaGarritixGlossaryBusinessPartnersTable), DbTool.TableParts.Fields | DbTool.TableParts.Indices);
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    // All user field definitions in this phase go through this one provider and
                    // commit together at the Complete below.
                    SboUserFieldMDProvider sboUserfieldMDProvider = new SboUserFieldMDProvider(conn);
                    // Defines a mandatory, non-null Float field on OITM with the Quantity subtype
                    // and default "0". FieldType is set again after construction to the same Float
                    // value the constructor was given.
                    SboColumnDefinitionAttribute sboFieldDefinitionItemMaxPalletQty = new SboColumnDefinitionAttribute("U_MaxPalletQty", "Maximum pallet quantity", Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Float);
                    sboFieldDefinitionItemMaxPalletQty.IsMandatory = true;
                    sboFieldDefinitionItemMaxPalletQty.CanBeNull = false;
                    sboFieldDefinitionItemMaxPalletQty.DefaultValue = "0";
                    sboFieldDefinitionItemMaxPalletQty.FieldType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Float;
                    sboFieldDefinitionItemMaxPalletQty.FieldSubType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Quantity;
                    sboUserfieldMDProvider.AddUpdateUserfield("OITM", sboFieldDefinitionItemMaxPalletQty);

                    // This overload also takes a size of 4 and the Time subtype. The field added
                    // to OWOR is mandatory, non-null and defaults to "0".
                    SboColumnDefinitionAttribute sboFieldDefinitionModTime = new SboColumnDefinitionAttribute("U_GT_ModTime", "Modification time", Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Float, 4, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Time);
                    sboFieldDefinitionModTime.IsMandatory = true;
                    sboFieldDefinitionModTime.CanBeNull = false;
                    sboFieldDefinitionModTime.DefaultValue = "0";
                    sboFieldDefinitionModTime.FieldType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Float;
                    sboFieldDefinitionModTime.FieldSubType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Time;
                    sboUserfieldMDProvider.AddUpdateUserfield("OWOR", sboFieldDefinitionModTime);

                    // The transmission fields the attachments uploader selects purchase orders and partners on.
                    sboUserfieldMDProvider.AddUpdateUserfield(TordeniaPurchaseOrderGarritixTable.NAME, new SboColumnDefinitionAttribute(TordeniaPurchaseOrderGarritixTable.Columns.TransmissionDate.NAME, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionDate.DESCR, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionDate.TYPE));
                    // The object initializer sets DefaultValue after construction.
                    // TransmissionDate on the line above is built without a size, subtype or
                    // default.
                    sboUserfieldMDProvider.AddUpdateUserfield(TordeniaPurchaseOrderGarritixTable.NAME, new SboColumnDefinitionAttribute(TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.NAME, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.DESCR, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.TYPE, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.SIZE, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.SUB_TYPE) { DefaultValue = TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStatus.DEFAULT_VALUE });
                    sboUserfieldMDProvider.AddUpdateUserfield(TordeniaPurchaseOrderGarritixTable.NAME, new SboColumnDefinitionAttribute(TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.NAME, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.DESCR, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.TYPE, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.SIZE, TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.SUB_TYPE) { DefaultValue = TordeniaPurchaseOrderGarritixTable.Columns.TransmissionStop.DEFAULT_VALUE });
                    // The business partner field follows the same pattern: name, description,
                    // type, size, subtype and default all come from the IsIntegratedPartner column
                    // constants.
                    sboUserfieldMDProvider.AddUpdateUserfield(TordeniaBusinessPartnerGarritixTable.NAME, new SboColumnDefinitionAttribute(TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.NAME, TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.DESCR, TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.TYPE, TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.SIZE, TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.SUB_TYPE) { DefaultValue = TordeniaBusinessPartnerGarritixTable.Columns.IsIntegratedPartner.DEFAULT_VALUE });

                    // Commits all of this phase's user fields at once. Until this line, a failure
                    // in any AddUpdateUserfield call leaves none of them committed.
                    transactionScope.Complete();
                }
            }
            Console.WriteLine("Extensions ...");
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The extension records go through a direct TordeniaDbConnection, not SboConnection,
                // because the extension providers below take that type; the connection string is
                // parsed into an object first.
                using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true)))
                {
                    // Every helper call below receives this one open connection, so their writes
                    // belong to the scope opened above.
                    tordeniaDbConnection.Open();
                    // Registers the two extensions under the IBC and PLCONTR extension types.
                    // Registering GARRITIX_IBPL does not select it; the query below checks which
                    // extension property PLCONTR currently uses.
                    AddUpdateExtension("GARRITIX_BCC", "GARRITIX bar code controller", typeof(Fensanix.Sbo.Logex.Garritix.Data.Generators.BarcodeController.GarritixBarcodeController), "IBC", tordeniaDbConnection);
                    AddUpdateExtension("GARRITIX_IBPL", "GARRITIX Iberia custom picklist controller", typeof(Fensanix.Sbo.Logex.Garritix.Data.Generators.PicklistController.GarritixIberiaPicklistController), "PLCONTR", tordeniaDbConnection);
                    // Builds a query that returns rows only when property PLCONTR is currently set
                    // to GARRITIX_IBPL.
                    string select = tordeniaDbConnection.DbTool.GetQueryBuilder().Select.EscTableColumnName("TORDENIA_PROP", "ExtensionCode").CRLF
                         .From.CRLF.EscTableName("TORDENIA_PROP").CRLF
                         .Where.CRLF.EscColumnName("Code").Eq.String_("PLCONTR").And.EscColumnName("ExtensionCode").Eq.String_("GARRITIX_IBPL").ToString();

                    // The recordset is disposed when this block ends, after the parameter writes
                    // that depend on its RecordCount.
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, select, tordeniaDbConnection))
                    {
                        // The picklist parameters are written only when GARRITIX_IBPL is the
                        // selected picklist controller; otherwise the whole block is skipped and
                        // none of these parameters or valid values exist.
                        if (rs.RecordCount > 0)
                        {
                            // With this six-argument overload, the general parameter code equals
                            // the parameter code and the sequence is 0. For example, PLC-CABU is
                            // written with general code PLC-CABU and sequence 0.
                            AddUpdateExtensionParameter("PLC-CABU", "Can the user pick full pallet from bulk location? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "True", tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-BULK", "Must the user first pick full pallet from bulk location? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "True", tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-FPFL", "Force the user to pick full pallet? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "True", tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-OIUD", "Only pick items on location on same or lower level as dock? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-CBAT", "Copy batch number when selecting alternate item? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", tordeniaDbConnection);
                            // Passes the general code explicitly, but with the same value as the
                            // parameter code, so the result matches the shorter overload.
                            AddUpdateExtensionParameter("PLC-MRBP", "Make picklist ready before print? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "True", "PLC-MRBP", tordeniaDbConnection);
                            // A null default is passed through unchanged to DefaultValue, so these
                            // two string parameters are written without a default.
                            AddUpdateExtensionParameter("PLC-CWDJ", "JOIN-sql for custom wave description for scanner", "GARRITIX_IBPL", "CONVSTR", null, tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-CWDF", "Custom wave description fields for scanner", "GARRITIX_IBPL", "CONVSTR", null, tordeniaDbConnection);

                            // From here on, parameter codes are prefixed with the extension code
                            // while the general code stays unprefixed. Valid values are keyed on
                            // the general code; here PC-PIOB, not GARRITIX_IBPL.PC-PIOB.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-CNIRI", "Copy non-inventory items to reserve invoice?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-CNIRI", tordeniaDbConnection);
                            // CONVVL parameters get their allowed values from the
                            // AddUpdateParameterValidValue calls that follow. The default
                            // FullLocationNoPick is the first of the three values written for
                            // PC-PIOB.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-PIOB", "Pick items order by", "GARRITIX_IBPL", "CONVVL", "FullLocationNoPick", "PC-PIOB", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-PIOB", "FullLocationNoPick", "Order by Full LUID, sequence, no location", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-PIOB", "FullPickedItemLocation", "Order by Full LUID, picked item, locationcode", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-PIOB", "SequenceLocationFullLUID", "Order by Sequence, location code, full LUID", tordeniaDbConnection);

                            // The eight-argument overload also sets Sequence; the values 0, 1, 2
                            // and 10 used in this block are passed through as given.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AAI", "Ad hoc alternate item? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-AAI", 0, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AAGPC", "Allow confirmation that ALL goods were picked", "GARRITIX_IBPL", "CONVBOOL", "True", "PC-AAGPC", 1, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AMSCC", "Auto move SSCC on a customer-collected related move", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-AMSCC", 1, tordeniaDbConnection);
                            // The default comes from the same constant class as the valid values
                            // registered below, so it always matches one of them:
                            // REQUIRES_NO_REASON.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-ERSFL", "Reason requirements when skipping first location (Ad hoc picking)", "GARRITIX_IBPL", "CONVVL", TordeniaPickListRequiresReasonCodes.REQUIRES_NO_REASON, "PC-ERSFL", 1, tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-ERSFL", TordeniaPickListRequiresReasonCodes.REQUIRES_NO_REASON, "No reason is necessary.", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-ERSFL", TordeniaPickListRequiresReasonCodes.REQUIRES_REASON_FREE_TEXT, "Requires user-entered reasontext", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-ERSFL", TordeniaPickListRequiresReasonCodes.REQUIRES_SELECTED_REASON, "Requires selected reason from list", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AMCS", "Allow multiple customers on SSCC?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-AMCS", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AFQ", "Auto fill quantity for packaging types?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-AFQ", tordeniaDbConnection);
                            // Enum ToString gives the member name, so the default is the text
                            // PriorityDueDateWaveKey, the same text the first PC-WOB valid value
                            // registers.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-WOB", "Wave order by", "GARRITIX_IBPL", "CONVVL", GarritixIberiaPicklistController.WaveOrderByOptions.PriorityDueDateWaveKey.ToString(), "PC-WOB", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-WOB", GarritixIberiaPicklistController.WaveOrderByOptions.PriorityDueDateWaveKey.ToString(), "Order by priority, due date, wave key", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-WOB", GarritixIberiaPicklistController.WaveOrderByOptions.DueDatePriorityWaveKey.ToString(), "Order by due date, priority, wave key", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-ASW", "Auto select the wave?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-ASW", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-ASI", "Auto select batch/BBD on picking?", "GARRITIX_IBPL", "CONVBOOL", "false", "PC-ASI", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AISP", "Allow to identify the SSCC to pick on?", "GARRITIX_IBPL", "CONVBOOL", "false", "PC-AISP", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-ASIP", "Allow to select the item to pick?", "GARRITIX_IBPL", "CONVBOOL", "false", "PC-ASIP", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-CITP", "Consolidate items to pick?", "GARRITIX_IBPL", "CONVBOOL", "false", "PC-CITP", tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-DSI", "Disable selection of items? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-DSI", tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-POROB", "Route picking picklist order by", "GARRITIX_IBPL", "CONVVL", "Priority-DueDate-DocEntry", "PC-POROB", tordeniaDbConnection);
                            // Writes one valid value for each field of
                            // TordeniaRoutePickingPickListOrderByCodes that has a Description
                            // attribute. The allowed values therefore follow that class rather
                            // than a list in this file.
                            AddUpdateParameterValidValues("PC-POROB", typeof(TordeniaRoutePickingPickListOrderByCodes), tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-CCOL", "Allow cycle count on alternate picking? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-CCOL", 0, tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-LWZU", "Lock wave by zone/user (Zone picking)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-LWZU", 2, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-OSUW", "Only show completely unlocked waves in case of zone picking?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-OSUW", 2, tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC_IPTI", "Time to show 'item is picked' message?", "GARRITIX_IBPL", "CONVINT", "0", "PC_IPTI", 0, tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC_PPTI", "Time to show pick/pack remarks on packing?", "GARRITIX_IBPL", "CONVINT", "-1", "PC_PPTI", 10, tordeniaDbConnection);
                            AddUpdateExtensionParameter("PLC-CABQ", "Can the user pick bulk quantity from bulk location? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", tordeniaDbConnection);

                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC_PBAH", "Allow ad hoc picking from bulk locations?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC_PBAH", 1, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC_CDAP", "Choose dock on ad hoc picking?", "GARRITIX_IBPL", "CONVBOOL", "False", "PC_CDAP", 1, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-KPSI", "Ad hoc picking: Keep picking same item? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-KPSI", 1, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-KPSL", "Picking: Keep picking same location? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-KPSL", 0, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-AHIQ", "Ad hoc: Auto fill pick quantity? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-AHIQ", 1, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-SLSA", "Alternate: Show locked quantity for current line? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-SLSA", 0, tordeniaDbConnection);
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-ASML", "Auto selection of moveable location during picking? (Y/N)", "GARRITIX_IBPL", "CONVBOOL", "False", "PC-ASML", 0, tordeniaDbConnection);
                            // PC-SOB uses the CONVVV convertor, and its default *DEFAULT* is also
                            // the first valid value registered for it below.
                            AddUpdateExtensionParameter("GARRITIX_IBPL.PC-SOB", "Stock order by", "GARRITIX_IBPL", "CONVVV", "*DEFAULT*", "PC-SOB", 0, tordeniaDbConnection);

                            AddUpdateParameterValidValue("PC-SOB", "*DEFAULT*", "Default Order by", tordeniaDbConnection);
                            AddUpdateParameterValidValue("PC-SOB", "*BIGGEST PALLET FIRST*", "Order by Highest quantity, oldest LUID", tordeniaDbConnection);
                            // Unlike the two marker values above, this valid value is a literal
                            // column list with double-quoted identifiers and a DESC direction,
                            // stored as the parameter value text.
                            AddUpdateParameterValidValue("PC-SOB", "\"Quantity\", \"IsPickLoc\" DESC, \"LogUnitIdentKey_IsNull\" DESC, \"LogUnitIdentKey\", \"InternalKey\"", "Order by lowest quantity", tordeniaDbConnection);
                        }
                    }

                    // The extension type is written before the extension that names it, and both
                    // are written before the property that refers to them. Each code the later
                    // records use is therefore already written in this transaction.
                    AddUpdateExtensionType("IWEGCTRL", "IWEGController - GARRITIX controller", typeof(IGarritixController), tordeniaDbConnection);
                    AddUpdateExtension("GARRITIX", "GARRITIX controller", typeof(GarritixController), "IWEGCTRL", tordeniaDbConnection);
                    // The property gets its default extension GARRITIX only when it is first
                    // created; on an update the extension already chosen is kept.
                    AddUpdateProperty("WEGCTRL", "GARRITIX controller", "IWEGCTRL", "GARRITIX", tordeniaDbConnection);
                    // These parameters belong to the GARRITIX extension and are written
                    // unconditionally, unlike the GARRITIX_IBPL block above, which depends on the
                    // query result.
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-UITR", "Update inventory transfer requests for full pallet refill? (Y/N)", "GARRITIX", "CONVBOOL", "False", "GARRITIX-UITR", tordeniaDbConnection);
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-CNSP", "Container reception: split mixed pallets? (Y/N)", "GARRITIX", "CONVBOOL", "True", "GARRITIX-CNSP", tordeniaDbConnection);
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-RPPA", "Recommend pallet to fill in during put away? (Y/N)", "GARRITIX", "CONVBOOL", "False", "GARRITIX-RPPA", tordeniaDbConnection);
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-CPRT", "Capture production time? (Y/N)", "GARRITIX", "CONVBOOL", "False", "GARRITIX-CPRT", tordeniaDbConnection);
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-PACR", "Create put away orders for container reception", "GARRITIX", "CONVBOOL", "False", "GARRITIX-PACR", tordeniaDbConnection);
                    AddUpdateExtensionParameter("GARRITIX.GARRITIX-CPRO", "Capture production operator? (Y/N)", "GARRITIX", "CONVBOOL", "False", "GARRITIX-CPRO", tordeniaDbConnection);

                    // Joins the same transaction as the records above, so it is committed only if
                    // every write in this phase succeeds.
                    AddUpdateExtension("WBESOINT", "SBO sales order im-/export for GARRITIX Benelux", typeof(SboSalesOrderInterface), "ISBOSRDR", tordeniaDbConnection);
                    // A single Complete covers every extension record in this phase. If any helper
                    // throws, all of them stay uncommitted.
                    transactionScope.Complete();
                }
            }
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Upserts the extension type keyed by code. Name and InterfaceType are overwritten on
        /// every run, and InterfaceType stores the interface as a type-and-assembly name string
        /// from ReflectionHelper. The finally disposes the business object whether the add or
        /// update succeeds or throws.
        /// </summary>
        public static void AddUpdateExtensionType(string code, string name, Type interfaceType, TordeniaDbConnection conn)
        {
            TordeniaExtensionTypeProvider extensionTypeProvider = new TordeniaExtensionTypeProvider(conn);
            TordeniaExtensionType extensionType = null;
            try
            {
                bool isNew = false;
                // A null result means no record has this code yet. Only then is a new object
                // created and its key set; an existing record keeps its key.
                extensionType = extensionTypeProvider.GetBO(code);
                if (extensionType == null)
                {
                    isNew = true;
                    extensionType = extensionTypeProvider.GetNewBO();
                    extensionType.Code = code;
                }
                extensionType.Name = name;
                extensionType.InterfaceType = ReflectionHelper.GetTypeAndAssemblyName(interfaceType);
                if (isNew)
                {
                    extensionTypeProvider.AddBO(extensionType);
                }
                else
                {
                    extensionTypeProvider.UpdateBO(extensionType);
                }
            }
            finally
            {
                if (extensionType != null)
                {
                    extensionType.Dispose();
                }
            }
        }

        /// <summary>
        /// Upserts the extension keyed by code, overwriting Name, ExtensionTypeCode and Type on
        /// each run. Type is the type-and-assembly name string of the class, produced by
        /// ReflectionHelper. Because the object is disposed in the finally block, it is released
        /// even when AddBO or UpdateBO throws.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnection conn)
        {
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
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
                    extensionProvider.UpdateBO(extension);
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
        /// Same as the five-argument overload with no default extension, so a newly created
        /// property gets no ExtensionCode from this call.
        /// </summary>
        private static void AddUpdateProperty(string code, string name, string extensionTypeCode, TordeniaDbConnection conn)
        {
            AddUpdateProperty(code, name, extensionTypeCode, null, conn);
        }
        /// <summary>
        /// Upserts a property keyed by code. Name and ExtensionTypeCode are written every time, but
        /// defaultNewExtensionCode is applied only when the property is created and only if it is
        /// non-empty. An update therefore keeps whatever extension is already selected; for
        /// example, a second run leaves a changed WEGCTRL value in place.
        /// </summary>
        public static void AddUpdateProperty(string code, string name, string extensionTypeCode, string defaultNewExtensionCode, TordeniaDbConnection conn)
        {
            TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
            TordeniaProperty property = null;
            try
            {
                bool isNew = false;
                property = propertyProvider.GetBO(code);
                if (property == null)
                {
                    isNew = true;
                    property = propertyProvider.GetNewBO();
                    property.Code = code;
                }
                property.Name = name;
                property.ExtensionTypeCode = extensionTypeCode;
                if (isNew)
                {
                    if (!String.IsNullOrEmpty(defaultNewExtensionCode))
                    {
                        property.ExtensionCode = defaultNewExtensionCode;
                    }
                    propertyProvider.AddBO(property);
                }
                else
                {
                    propertyProvider.UpdateBO(property);
                }
            }
            finally
            {
                if (property != null)
                {
                    property.Dispose();
                }
            }
        }

        /// <summary>
        /// Shortest overload: the general parameter code defaults to the parameter code itself, and
        /// the sequence defaults to 0 through the next overload.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, conn);
        }

        /// <summary>
        /// Adds the default sequence of 0 and forwards to the full overload.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, conn);
        }

        /// <summary>
        /// Upserts an extension parameter keyed by code. All other fields, including DefaultValue
        /// and Sequence, are overwritten on every run, so a default changed here replaces the
        /// stored default on the next run.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, TordeniaDbConnection conn)
        {
            TordeniaExtensionParameterProvider extensionParameterProvider = new TordeniaExtensionParameterProvider(conn);
            TordeniaExtensionParameter extensionParameter = null;
            try
            {
                bool isNew = false;
                extensionParameter = extensionParameterProvider.GetBO(code);
                if (extensionParameter == null)
                {
                    isNew = true;
                    extensionParameter = extensionParameterProvider.GetNewBO();
                    extensionParameter.Code = code;
                }
                extensionParameter.Name = name;
                extensionParameter.ExtensionCode = extensionCode;
                extensionParameter.ConvertorCode = convertorCode;
                extensionParameter.GeneralParameterCode = generalParameterCode;
                extensionParameter.DefaultValue = defaultValue;
                extensionParameter.Sequence = sequence;
                if (isNew)
                {
                    extensionParameterProvider.AddBO(extensionParameter);
                }
                else
                {
                    extensionParameterProvider.UpdateBO(extensionParameter);
                }
            }
            finally
            {
                if (extensionParameter != null)
                {
                    extensionParameter.Dispose();
                }
            }
        }

        /// <summary>
        /// Upserts one allowed value for a parameter. The lookup key is the pair of parameter code
        /// and value, so the same value under two parameter codes gives two records. On an update
        /// only the description changes, because ParameterCode and ParameterValidValue are set only
        /// on a new record.
        /// </summary>
        public static void AddUpdateParameterValidValue(string parameterCode, string parameterValidValue, string parameterValidValueDescription, TordeniaDbConnection conn)
        {
            TordeniaParameterValidValuesProvider tordeniaParameterValidValueProvider = new TordeniaParameterValidValuesProvider(conn);
            TordeniaParameterValidValues tordeniaParameterValidValue = null;
            try
            {
                bool isNew = false;
                tordeniaParameterValidValue = tordeniaParameterValidValueProvider.GetParameterValidValue(parameterCode, parameterValidValue);
                if (tordeniaParameterValidValue == null)
                {
                    isNew = true;
                    tordeniaParameterValidValue = tordeniaParameterValidValueProvider.GetNewBO();
                    tordeniaParameterValidValue.ParameterCode = parameterCode;
                    tordeniaParameterValidValue.ParameterValidValue = parameterValidValue;
                }
                tordeniaParameterValidValue.ParameterValidValueDescription = parameterValidValueDescription;

                if (isNew)
                {
                    tordeniaParameterValidValueProvider.AddBO(tordeniaParameterValidValue);
                }
                else
                {
                    tordeniaParameterValidValueProvider.UpdateBO(tordeniaParameterValidValue);
                }
            }
            finally
            {
                if (tordeniaParameterValidValue != null)
                {
                    tordeniaParameterValidValue.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes a valid value for each field of the given type that carries a
        /// DescriptionAttribute. The field's value becomes the stored value and the attribute's
        /// text becomes its description. GetFields() without flags returns public fields only, and
        /// fields without the attribute are skipped.
        /// </summary>
        public static void AddUpdateParameterValidValues(string parameterCode, Type staticClassType, TordeniaDbConnection conn)
        {
            FieldInfo[] fields = staticClassType.GetFields();
            foreach (FieldInfo field in fields)
            {
                foreach (DescriptionAttribute descriptonAttribute in field.GetCustomAttributes(typeof(DescriptionAttribute), false))
                {
                    // GetValue(null) reads the field without an instance, which works for static
                    // fields, and the cast requires the field's value to be a string.
                    AddUpdateParameterValidValue(parameterCode, (string)field.GetValue(null), descriptonAttribute.Description, conn);
                }
            }
        }

        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            string schema;
            // On HANA, each {DB-SCHEMA} placeholder becomes the company schema name in double
            // quotes; on other server types the placeholder is left in the text.
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                schema = "HANA";
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else
            {
                schema = "MSSQL";
            }

            // Each pass handles the first marked block at or after the current position. A block
            // without a closing --?> stops the loop and the rest of the text is left as it is.
            int startIndex = query.IndexOf("--<?DB:");
            while (startIndex >= 0)
            {
                int endIndex = query.IndexOf("--?>", startIndex);
                if (endIndex < 0)
                {
                    break;
                }
                // Compares the characters right after --<?DB: with the schema tag. For example,
                // with MSSQL, the text A--<?DB:MSSQLx--?>B matches, because the five characters
                // after the marker are MSSQL.
                if (query.Substring(startIndex + "--<?DB:".Length, schema.Length) == schema)
                {
                    // Keeps only the block's content between the tag and --?>. The example
                    // A--<?DB:MSSQLx--?>B becomes AxB.
                    query = query.Substring(0, startIndex) + query.Substring(startIndex + "--<?DB:".Length + schema.Length, endIndex - startIndex - "--<?DB:".Length - schema.Length) + query.Substring(endIndex + "--?>".Length);
                    endIndex -= "--<?DB:".Length + schema.Length + "--?>".Length;
                }
                else
                {
                    // A block for another server type is removed together with its markers. With
                    // MSSQL, A--<?DB:HANAy--?>B becomes AB.
                    query = query.Substring(0, startIndex) + query.Substring(endIndex + "--?>".Length);
                    endIndex = startIndex;
                }
                startIndex = query.IndexOf("--<?DB:", endIndex);
            }

            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // replace IsNull to IfNull
                int isNullIndex = query.IndexOf("ISNULL(", StringComparison.OrdinalIgnoreCase);
                while (isNullIndex >= 0)
                {
                    int endOfIndexMark = isNullIndex + "ISNULL(".Length;
                    query = query.Substring(0, isNullIndex) + "IFNULL(" + query.Substring(endOfIndexMark);
                    isNullIndex = query.IndexOf("ISNULL(", endOfIndexMark, StringComparison.OrdinalIgnoreCase);
                }


                // replace parameters - change address with prefix
                int parameterIndex = query.IndexOf("@");
                while (parameterIndex >= 0)
                {
                    if (query[parameterIndex - 1] != '"' && Char.IsLetter(query[parameterIndex + 1]))
                    {
                        query = query.Substring(0, parameterIndex) + "p_" + query.Substring(parameterIndex + 1);
                    }

                    // Resuming two characters on skips the p_ just inserted, or the character
                    // after an @ that was left as it is.
                    parameterIndex = query.IndexOf("@", parameterIndex + 2);
                }
            }

            return query;
        }
    }
}

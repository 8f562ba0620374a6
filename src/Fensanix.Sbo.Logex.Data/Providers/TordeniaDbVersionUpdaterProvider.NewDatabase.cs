/*
 * Brings a newly created database up to the latest schema and seed data for this add-on, in one
 * long fixed sequence. It registers user-defined tables and then user-defined objects, and, when
 * `m_updateUDF` is true, adds user fields to the standard tables. It then creates the add-on's own
 * tables in two passes and seeds reference records. Configuration, extensions, parameter clones
 * and data scripts are written in separate transaction scopes, and on HANA the notification
 * procedure is recompiled. Workflow scripts are installed through a direct connection, and the
 * add-on credentials are recorded last. `m_updateUDF` is decided at the start, gates the
 * user-field step and is set to true once the scripts have run.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using System;
using System.Data;
using System.Reflection;
using System.Data.Common;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        /// <summary>
        /// Runs every step in order on `Connection`. Several steps depend on earlier ones: objects
        /// after tables, foreign keys after all tables, parameter tables before extensions, and
        /// extensions committed before their parameter values are cloned. Reordering the blocks can
        /// leave a step pointing at something that does not exist yet.
        /// </summary>
        private void UpdateNewDbToLatestVersion()
        {
            // `m_updateUDF` is a nullable flag, so the user is asked only when no earlier caller
            // has decided. The later `m_updateUDF.Value` throws InvalidOperationException if the
            // flag is still null, so `AskUserToUpdateUDF` must leave a value in it.
            if (!m_updateUDF.HasValue)
            {
                AskUserToUpdateUDF();
            }

            // Types whose user-defined tables are created or updated, one
            // `AddUpdateUserDefinedTable` call each, in array order. To add a table, append its
            // type here; if it also needs an object, add it to the object list below as well.
            Type[] anUDTBase = {
                                   typeof(Logex.Data.BusinessObjects.GS1MeasureType),
                                   typeof(Logex.Data.BusinessObjects.GS1Uom),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxTypeWarehouseAutomation),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxTypeByItem),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxesForWarehouseAutomation),
                                   typeof(Logex.Data.BusinessObjects.TordeniaCycleCountDuringOtherOperationsByDayFilter),
                                   typeof(Logex.Data.BusinessObjects.TordeniaDownTimeType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaDriver),
                                   typeof(Logex.Data.BusinessObjects.TordeniaEventAction),
                                   typeof(Logex.Data.BusinessObjects.TordeniaExpiryDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaFreightChargesDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemPickType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemSerialFormat),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLicensePlate),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLinkGS1UomMeasureType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLinkPackLineZone),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLocationType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaMeasureType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaPickListType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaPriority),
                                   typeof(Logex.Data.BusinessObjects.TordeniaScaleDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaSevesoClass),
                                   typeof(Logex.Data.BusinessObjects.TordeniaShippingQualityOption),
                                   typeof(Logex.Data.BusinessObjects.TordeniaThinClientScale),
                                   typeof(Logex.Data.BusinessObjects.TordeniaTrailerNumber),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserAuthorization),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserGroup),
                                   typeof(Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorization),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserItemGroup),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserItemPickType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserPickListType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserWarehouse),
                                   typeof(Logex.Data.BusinessObjects.TordeniaWarehouseSerialMoveMatrix),
                                   typeof(Logex.Data.BusinessObjects.TordeniaApplicationIdentifier),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBatchAttributeType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBatchAttributeValidValues),
                                   typeof(Logex.Data.BusinessObjects.TordeniaQualityType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaQualityValidValues),
                                   typeof(Logex.Data.BusinessObjects.TordeniaAllergenType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaShelfLifeBusinessPartner),
                                   typeof(Logex.Data.BusinessObjects.TordeniaVariableGTINConfiguration),

                                    typeof(Logex.Data.BusinessObjects.TordeniaPutAwayZone), 
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemStorageLocationType), 
                                    typeof(Logex.Data.BusinessObjects.TordeniaSequenceConfiguration),
                                    typeof(Logex.Data.BusinessObjects.TordeniaContainerShippingStatus),
                                    typeof(Logex.Data.BusinessObjects.TordeniaPort),
                                    typeof(Logex.Data.BusinessObjects.TordeniaHiddenFatClientButtons),
                                    typeof(Logex.Data.BusinessObjects.TordeniaScaleWeighResult),
                                    typeof(Logex.Data.BusinessObjects.TordeniaPackageDimensions),
                                    typeof(Logex.Data.BusinessObjects.TordeniaOseAttributeType),
                                    typeof(Logex.Data.BusinessObjects.TordeniaOseAttributeValidValues)
                               };

            // `total` and `i` are reused by all three progress loops and reset before each one.
            int total = anUDTBase.Length;
            int i = 0;
            foreach (var type in anUDTBase)
            {
                // Looks up the table name from `SboTableDefinitionAttribute`, including one
                // declared on a base class because inherit is true; only the first attribute found
                // is used.
                object[] att = type.GetCustomAttributes(typeof(SboTableDefinitionAttribute), true);
                // A type without the attribute still gets its table created; only the progress
                // line shows four spaces instead of a name.
                string name = att.Length > 0 ? ((SboTableDefinitionAttribute)att[0]).TableName : "    ";
                // The leading carriage return moves the cursor back so each step overwrites the
                // last. With i = 3, `{0,2}` prints " 3", and `{2,-20}` left-aligns the name in 20
                // characters so a shorter name covers a longer previous one.
                ConsoleWrite("\rCreating UDT {0,2}/{1} {2,-20}", ++i, total, name);
                AddUpdateUserDefinedTable(type);
            }
            // Ends the overwritten progress line so the next output starts on a fresh line.
            ConsoleWriteLine();

            // Runs only after every table in the first list exists. It holds the same types as the
            // table list except `GS1MeasureType` and `GS1Uom`, which get a table but no
            // user-defined object.
            Type[] anUDOBase = {
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxTypeWarehouseAutomation),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxTypeByItem),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBoxesForWarehouseAutomation),
                                   typeof(Logex.Data.BusinessObjects.TordeniaCycleCountDuringOtherOperationsByDayFilter),
                                   typeof(Logex.Data.BusinessObjects.TordeniaDownTimeType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaDriver),
                                   typeof(Logex.Data.BusinessObjects.TordeniaEventAction),
                                   typeof(Logex.Data.BusinessObjects.TordeniaExpiryDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaFreightChargesDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemPickType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemSerialFormat),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLicensePlate),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLinkGS1UomMeasureType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLinkPackLineZone),
                                   typeof(Logex.Data.BusinessObjects.TordeniaLocationType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaMeasureType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaPickListType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaPriority),
                                   typeof(Logex.Data.BusinessObjects.TordeniaScaleDefinition),
                                   typeof(Logex.Data.BusinessObjects.TordeniaSevesoClass),
                                   typeof(Logex.Data.BusinessObjects.TordeniaShippingQualityOption),
                                   typeof(Logex.Data.BusinessObjects.TordeniaThinClientScale),
                                   typeof(Logex.Data.BusinessObjects.TordeniaTrailerNumber),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserAuthorization),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserGroup),
                                   typeof(Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorization),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserItemGroup),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserItemPickType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserPickListType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaUserWarehouse),
                                   typeof(Logex.Data.BusinessObjects.TordeniaWarehouseSerialMoveMatrix),
                                   typeof(Logex.Data.BusinessObjects.TordeniaApplicationIdentifier),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBatchAttributeType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaBatchAttributeValidValues),
                                   typeof(Logex.Data.BusinessObjects.TordeniaQualityType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaQualityValidValues),
                                   typeof(Logex.Data.BusinessObjects.TordeniaAllergenType),
                                   typeof(Logex.Data.BusinessObjects.TordeniaShelfLifeBusinessPartner),
                                   typeof(Logex.Data.BusinessObjects.TordeniaVariableGTINConfiguration),

                                   typeof(Logex.Data.BusinessObjects.TordeniaPutAwayZone), 
                                   typeof(Logex.Data.BusinessObjects.TordeniaItemStorageLocationType), 
                                    typeof(Logex.Data.BusinessObjects.TordeniaSequenceConfiguration),
                                    typeof(Logex.Data.BusinessObjects.TordeniaContainerShippingStatus),
                                    typeof(Logex.Data.BusinessObjects.TordeniaPort),
                                    typeof(Logex.Data.BusinessObjects.TordeniaHiddenFatClientButtons),
                                    typeof(Logex.Data.BusinessObjects.TordeniaScaleWeighResult),
                                    typeof(Logex.Data.BusinessObjects.TordeniaPackageDimensions),
                                    typeof(Logex.Data.BusinessObjects.TordeniaOseAttributeType),
                                    typeof(Logex.Data.BusinessObjects.TordeniaOseAttributeValidValues)
                               };
            // Counter reset so the object progress restarts at 1 with the length of this list.
            total = anUDOBase.Length;
            i = 0;
            foreach (var type in anUDOBase)
            {
                object[] att = type.GetCustomAttributes(typeof(SboTableDefinitionAttribute), true);
                string name = att.Length > 0 ? ((SboTableDefinitionAttribute)att[0]).TableName : "    ";
                ConsoleWrite("\rCreating UDO {0,2}/{1} {2,-20}", ++i, total, name);
                // Registers the object for the type; it relies on the table created by the loop
                // above.
                AddUpdateUserDefinedObject(type);
            }
            ConsoleWriteLine();

            // User fields on the standard tables are touched only when the flag is true; the
            // tables, objects and everything after this block run either way.
            if (m_updateUDF.Value)
            {
                // Business object types mapped onto standard tables that receive this add-on's
                // user fields.
                Type[] availableTypes =
                    {
                        typeof(TordeniaAlternateCatNum),
                        typeof(TordeniaBusinessPartner),
                        typeof(TordeniaItem),
                        typeof(TordeniaPriceList),
                        typeof(TordeniaProductTree),
                        typeof(TordeniaProductTreeLine),
                        typeof(TordeniaProductionIssue),
                        typeof(TordeniaProductionIssueLine),
                        typeof(TordeniaProductionOrder),
                        typeof(TordeniaProductionOrderLine),
                        typeof(TordeniaProductionReceipt),
                        typeof(TordeniaProductionReceiptLine),
                        typeof(TordeniaPurchaseDeliveryNote),
                        typeof(TordeniaPurchaseDeliveryNoteLine),
                        typeof(TordeniaPurchaseOrderLine),
                        typeof(TordeniaPurchaseReturn),
                        typeof(TordeniaPurchaseReturnLine),
                        typeof(TordeniaResource),
                        typeof(TordeniaSalesDeliveryNote),
                        typeof(TordeniaSalesDeliveryNoteLine),
                        typeof(TordeniaSalesOrder),
                        typeof(TordeniaSalesOrderLine),
                        typeof(TordeniaSalesReturn),
                        typeof(TordeniaSalesReturnLine),
                        typeof(TordeniaShippingType),
                        typeof(TordeniaStockTaking),
                        typeof(TordeniaStockTransferLine),
                        typeof(TordeniaUser),
                        typeof(TordeniaUserLanguage),
                        typeof(TordeniaWarehouse),
                        typeof(TordeniaSalesInvoice),
                        typeof(TordeniaInventoryRevaluationInformationArray),
                        typeof(TordeniaInventoryRevaluationSnbLine),
                        typeof(TordeniaSalesDeliveryPackages)
                    };

                total = availableTypes.Length;
                i = 0;
                foreach (var type in availableTypes)
                {
                    // Same name lookup as in the table loop; four spaces when the type has no
                    // table attribute.
                    object[] att = type.GetCustomAttributes(typeof(SboTableDefinitionAttribute), true);
                    string name = att.Length > 0 ? ((SboTableDefinitionAttribute)att[0]).TableName : "    ";
                    // Unlike the table and object lines, the name here is not padded, so a shorter
                    // name can leave characters of the previous one visible.
                    ConsoleWrite("\rSAP table {0,2}/{1} {2} configuring UDF's", ++i, total, name);
                    // Each type is wrapped in a one-element array, so the fields are added table
                    // by table and the progress line advances per table instead of once for the
                    // whole batch.
                    AddUpdateUserFieldsNotInTransaction(new Type[] { type });
                }

                ConsoleWriteLine();

                // Provider for single user-field definitions, built on `SboConnection` and used
                // for fields that are not declared on the business object types above.
                var sboUserfieldMDProvider = new SboUserFieldMDProvider(SboConnection);
                // A one-character alpha field with default "N", read and written through
                // `SboBooleanConvertor`.
                var columnDefinitionAttribute = new SboColumnDefinitionAttribute("U_TORDENIA_AUTOGEN_PL", "Auto. generate pick list",
                    SboFieldType.Alpha, 1, SboFieldSubType.None)
                {
                    DefaultValue = "N",
                    SboBOColumnConverterType = typeof(SboBooleanConvertor)
                };
                // Added to table "OCTG" by literal name rather than through a table constant.
                sboUserfieldMDProvider.AddUpdateUserfield("OCTG", columnDefinitionAttribute);
                // The production order line a transfer request line asks components for (read and written by the production proposals).
                sboUserfieldMDProvider.AddUpdateUserfield(SboStockTransferRequestLineTable.NAME, new SboColumnDefinitionAttribute(TordeniaStockTransferRequestLineTable.Columns.ProductionOrderDocEntry.NAME,
                    TordeniaStockTransferRequestLineTable.Columns.ProductionOrderDocEntry.DESCR, TordeniaStockTransferRequestLineTable.Columns.ProductionOrderDocEntry.TYPE));
                // Companion to the doc-entry field: name, description and type come from the
                // `TordeniaStockTransferRequestLineTable` column constants.
                sboUserfieldMDProvider.AddUpdateUserfield(SboStockTransferRequestLineTable.NAME, new SboColumnDefinitionAttribute(TordeniaStockTransferRequestLineTable.Columns.ProductionOrderLineNum.NAME,
                    TordeniaStockTransferRequestLineTable.Columns.ProductionOrderLineNum.DESCR, TordeniaStockTransferRequestLineTable.Columns.ProductionOrderLineNum.TYPE));
            }

            // Taken from `Connection` before any transaction scope is open; inside the first scope
            // it is fetched again after the connection is enlisted.
            DbTool dbTool = Connection.DbTool;
            // The embedded view script is looked up in the assembly that contains `BranchInfo`, by
            // its full resource name.
            var targeAssembly = typeof(BranchInfo).Assembly;

            // The view is created before the table passes below.
            CreateUpdateView("TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG", targeAssembly, @"Fensanix.Foundation.Data.Sbo.Common.Scripts.Views.TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG.sql", Connection);

            // First pass: every table is created or updated without foreign keys. This lets a
            // table reference another table that comes later in TordeniaTables.
            for (int j = 0; j < TordeniaTables.Length; j++)
            {
                // Reads the public static `NAME` field of each table type by reflection. A type in
                // `TordeniaTables` without such a field makes `GetField` return null and the call
                // throws, stopping the upgrade.
                string name = TordeniaTables[j].GetField("NAME").GetValue(null).ToString();
                // Same carriage-return progress pattern; `{0,3}` right-aligns the counter in three
                // characters, so table 7 shows as "  7". The trailing spaces clear leftovers of
                // longer names.
                ConsoleWrite("\rUpgrading table {0,3}/{1} {2}          ", j + 1, TordeniaTables.Length, name);
                // The flags expression keeps every table part except foreign keys: All with the
                // ForeignKeys bit cleared.
                dbTool.CreateUpdateTableNotInTransaction(TordeniaTables[j], DbTool.TableParts.All & ~DbTool.TableParts.ForeignKeys);
            }
            ConsoleWriteLine();

            // Second pass, same order: only the foreign keys are added. By now every table in the
            // array exists, so a key can point to any of them.
            for (int j = 0; j < TordeniaTables.Length; j++)
            {
                // Same reflected name as in the first pass, used only for the progress line.
                string name = TordeniaTables[j].GetField("NAME").GetValue(null).ToString();
                ConsoleWrite("\rUpgrading table {0,3}/{1} {2} foreign keys          ", j + 1, TordeniaTables.Length, name);
                dbTool.CreateUpdateTableNotInTransaction(TordeniaTables[j], DbTool.TableParts.ForeignKeys);
            }
            ConsoleWriteLine();

            // Runs after both table passes.
            AlterTableType("TORDENIA_CDLP", true);

            // Seeds three pick list types: "S" and "C" with the four picking flags set, and "PRD",
            // the only one that also sets `UseForProduction`.
            TordeniaPickListType list = new TordeniaPickListType()
            {
                Code = "S",
                Name = "Standard",
                UseForPicking = true,
                UseForAdhocPicking = true,
                UseForMultiPicking = true,
                UseForZonePicking = true
            };
            // Each seed record is handed to `AddUpdateUserDefinedObjectData`, which relies on the
            // object registered in the loops above.
            AddUpdateUserDefinedObjectData(list);
            list = new TordeniaPickListType()
            {
                Code = "C",
                Name = "Cross-docking",
                UseForPicking = true,
                UseForAdhocPicking = true,
                UseForMultiPicking = true,
                UseForZonePicking = true
            };
            AddUpdateUserDefinedObjectData(list);
            list = new TordeniaPickListType()
            {
                Code = "PRD",
                Name = "Standard production",
                UseForPicking = true,
                UseForProduction = true,
                UseForAdhocPicking = true,
                UseForMultiPicking = true,
                UseForZonePicking = true
            };
            AddUpdateUserDefinedObjectData(list);

            // Three priorities: High gets the smallest `Sequence` (100), Normal 200 and Low 300.
            // Normal is the only one flagged `IsDefault`.
            TordeniaPriority priority = new TordeniaPriority() { Code = "Low", Name = "Low", Sequence = 300 };
            AddUpdateUserDefinedObjectData(priority);
            priority = new TordeniaPriority() { Code = "Normal", Name = "Normal", Sequence = 200, IsDefault = true };
            AddUpdateUserDefinedObjectData(priority);
            priority = new TordeniaPriority() { Code = "High", Name = "High", Sequence = 100 };
            AddUpdateUserDefinedObjectData(priority);

            // Seeds the authorization codes, one record per code.
            TordeniaUserAuthorization userAuth_stop_btn = new TordeniaUserAuthorization { Code = "PRD_FLOW_STOP_BTN", Name = "Stop button on production flow" };
            AddUpdateUserDefinedObjectData(userAuth_stop_btn);

            TordeniaUserAuthorization userAuth_on_hold = new TordeniaUserAuthorization { Code = "PRD_FLOW_ON_HOLD", Name = "On hold button on production flow" };
            AddUpdateUserDefinedObjectData(userAuth_on_hold);

            TordeniaUserAuthorization userAuth_proposal_close = new TordeniaUserAuthorization { Code = "PROPOSAL_CLOSE_BUTTON", Name = "Close pick list proposal button" };
            AddUpdateUserDefinedObjectData(userAuth_proposal_close);

            TordeniaUserAuthorization userAuth_picklist_close = new TordeniaUserAuthorization { Code = "PICK_LIST_CLOSE_BUTTON", Name = "Close pick list button" };
            AddUpdateUserDefinedObjectData(userAuth_picklist_close);

            // The three weigh-order authorizations share the "WO_OVERRULE_" prefix in their codes.
            TordeniaUserAuthorization userAuth_wo_overrule_scale_switch = new TordeniaUserAuthorization { Code = "WO_OVERRULE_SCALE_SWITCH", Name = "Weigh order: overrule switch scale" };
            AddUpdateUserDefinedObjectData(userAuth_wo_overrule_scale_switch);

            TordeniaUserAuthorization userAuth_wo_overrule_weight = new TordeniaUserAuthorization { Code = "WO_OVERRULE_WEIGHT", Name = "Weigh order: overrule weight" };
            AddUpdateUserDefinedObjectData(userAuth_wo_overrule_weight);

            TordeniaUserAuthorization userAuth_wo_overrule_default_scale = new TordeniaUserAuthorization { Code = "WO_OVERRULE_DEFAULT_SCALE", Name = "Weigh order: overrule default scale" };
            AddUpdateUserDefinedObjectData(userAuth_wo_overrule_default_scale);

            // Two user groups are seeded. Their codes begin with "01_" and "02_".
            TordeniaUserGroup userGroupAdmin = new TordeniaUserGroup() { Code = "01_ADMIN", Name = "Administration" };
            AddUpdateUserDefinedObjectData(userGroupAdmin);

            TordeniaUserGroup userGroupShopFloor = new TordeniaUserGroup() { Code = "02_SHPFLR", Name = "Shopfloor" };
            AddUpdateUserDefinedObjectData(userGroupShopFloor);

            // Application identifiers are written before the batch attribute types, whose `AI`
            // values refer to identifier numbers.
            AddUpdateApplicationIdentifiers();

            // `AI` is a string: `422.ToString()` gives "422". The value is read through the String
            // convertor.
            TordeniaBatchAttributeType batchAttributeCountryAttr = new TordeniaBatchAttributeType() { Code = "COUNTRY_OF_ORIGIN", Name = "Country of origin", Convertor = TordeniaValueConvertor.String, AI = 422.ToString() };
            AddUpdateUserDefinedObjectData(batchAttributeCountryAttr);

            // Same pattern with identifier 11, read through the Date convertor.
            TordeniaBatchAttributeType batchAttributeManDateAttr = new TordeniaBatchAttributeType() { Code = "MANUFACTURING_DATE", Name = "Manufacturing date", Convertor = TordeniaValueConvertor.Date, AI = 11.ToString() };
            AddUpdateUserDefinedObjectData(batchAttributeManDateAttr);

            // Fills the container shipping statuses before the transactional blocks start.
            AddContainerShippingStatus();

            // START OF DATA THAT NEEDS TO BE IN THE SAME TRANSACTION
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection was opened before this scope, so it is enlisted explicitly in the
                // ambient transaction the scope created. Without this, its commands would not be
                // part of the scope.
                Connection.EnlistTransaction(Transaction.Current);

                // Fetched again after enlisting, so table work in this block goes through the
                // enlisted connection.
                dbTool = Connection.DbTool;

                // Create table for quality status transitions
                dbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaQualityStatusTransitionTable));

                // The shipping quality options are written inside the transaction, so they are
                // kept only if the whole block reaches `Complete`.
                TordeniaShippingQualityOption shippingQuality = new TordeniaShippingQualityOption { Code = "RELEASED", Name = "Released" };
                AddUpdateUserDefinedObjectData(shippingQuality);
                shippingQuality = new TordeniaShippingQualityOption { Code = "CAN_USE_SUQ", Name = "Released or SUQ" };
                AddUpdateUserDefinedObjectData(shippingQuality);
                shippingQuality = new TordeniaShippingQualityOption { Code = "MUST_USE_SUQ", Name = "Shipping under quarantine" };
                AddUpdateUserDefinedObjectData(shippingQuality);

                // The convertors come first: the configuration entries of the prolog name them
                // (TORDENIA_CNFG.ConvertorCode).
                ConsoleWriteLine(@"	Adding convertors...");
                // Must run before `AddPrologCode`, as the existing note explains; moving it later
                // would let configuration entries name convertors that are not yet written.
                AddConvertor();

                // Only the first of these console messages is indented with a tab.
                ConsoleWriteLine(@"Initializing...");
                // Writes the prolog code.
                AddPrologCode();

                ConsoleWriteLine(@"	Adding report filters...");
                // Adds the print report filters in the same transaction.
                AddPrintReportFilter();

                // parameter tables
                CreateUpdateTableNotInTransaction(typeof(TordeniaExtensionParameterTable));
                // Both parameter tables must exist before `AddUpdateAllExtensions` writes
                // extensions and their parameters into them.
                CreateUpdateTableNotInTransaction(typeof(TordeniaParameterValueTable));

                //extensions and its parameters
                AddUpdateAllExtensions(true);

                // Marks the scope to commit when it is disposed. An exception before this line
                // leaves the scope uncompleted, so disposal rolls back every write in the block.
                scope.Complete();
            }

            // A separate transaction that starts only after the first one committed, so the
            // extension parameters it copies are already stored.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Same explicit enlistment as in the first block, for this new ambient
                // transaction.
                Connection.EnlistTransaction(Transaction.Current);

                // Each call pairs one of three extension-specific parameter set names with
                // "DEFAULT". All three stand or fall together.
                CloneParameterValues("___BOXPICKPACK_DEFAULT___", "DEFAULT");
                CloneParameterValues("___UNLOADMOVLOCTODOCK_DEFAULT___", "DEFAULT");
                CloneParameterValues("___ZONEBOXPICKPACK_DEFAULT___", "DEFAULT");

                scope.Complete();
            }
            // END OF DATA THAT NEEDS TO BE IN THE SAME TRANSACTION

            AddFeedbackConfigurationLine();
            // User queries and OSE types are added outside any scope, after both transactions have
            // committed.
            AddUserQueries();
            AddOseTypes();

            // Views and SP must be recreated since they may contain new columns
            AddUpdateViewsFunctionsSP();

            // Only on HANA: the notification procedure is probed and recompiled if the probe
            // fails. Other server types skip the whole block.
            if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // Any exception from the probe is caught without inspection and leads to the
                // recompile loop. The probe's own exception is not logged.
                try
                {
                    // The first argument tells the call whether the connection is a direct
                    // connection. "TORDENIA_TEST" with key "0" is a probe call.
                    Connection.DbTool.ExecuteStoredProc(Connection is TordeniaDbConnectionDirect, Connection.DbTool.SBO_SP_TransactionNotification, "TORDENIA_TEST", "T", "1", "InternalKey", "0");
                }
                catch
                {
                    // The attempt counter starts at 1, so the recompile runs at most
                    // TORDENIA_SP_INSTALL_MAX_RETRIES_HANA times.
                    int index = 1;

                    // Each failed recompile is logged. While attempts remain, a retry line such as
                    // "HANA compiler failed on attempt 1, retrying..." is printed and the counter
                    // advances.
                    while (true)
                    {
                        try
                        {
                            // The recompile targets "TORDENIA_SP_TransactionNotification" by its
                            // quoted name, while the probe called the procedure named by
                            // `SBO_SP_TransactionNotification`.
                            Connection.CreateCommand(@"ALTER PROCEDURE ""TORDENIA_SP_TransactionNotification"" RECOMPILE").ExecuteNonQuery();
                            // A successful recompile leaves the loop; nothing further is checked.
                            break;
                        }
                        catch (Exception ex)
                        {
                            s_log.Warn(null, ex);

                            // The bare `throw` rethrows the last recompile exception with its
                            // stack trace and aborts the rest of the upgrade, including workflow
                            // scripts and `TORDENIA_ADDON`.
                            if (index >= TORDENIA_SP_INSTALL_MAX_RETRIES_HANA)
                                throw;

                            ConsoleWriteLine("HANA compiler failed on attempt {0}, retrying...", index);
                        }

                        // Reached only after a failed attempt that still had retries left.
                        index++;
                    }
                }
            }

            // All data scripts and the CSV import share one transaction: if any of them throws,
            // none of their changes are kept.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Explicit enlistment again, as in the earlier scopes.
                Connection.EnlistTransaction(Transaction.Current);

                // Scripts run in the listed order, standard tables first and then the add-on's own
                // tables.
                RunDataManipulationSqlScript("OITM_UpdateStatements.sql");
                RunDataManipulationSqlScript("OCRD_UpdateStatements.sql");
                RunDataManipulationSqlScript("WOR1_UpdateStatements.sql");
                RunDataManipulationSqlScript("OSHP_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_INVD_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_LUID_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_MOLI_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_MVLI_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_OSCO_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_OSEL_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_PLHE_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_PLLI_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_PLPL_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_QYST_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_RPRT_UpdateStatements.sql");
                RunDataManipulationSqlScript("TORDENIA_RTLI_UpdateStatements.sql");
                // The type argument selects the object the CSV rows are imported into.
                this.ImportUserDefinedObjectData<TordeniaLinkGS1UomMeasureType>("@TORDENIA_LUMT_UpdateStatements.csv");
                
                // Commits the scripts and import together; nothing is committed if an earlier line
                // threw.
                scope.Complete();
            }

            // Mark database as UDF updated
            m_updateUDF = true;
            // Add/update SBO workflow scripts
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Unlike the earlier scopes, `Connection` is not enlisted here. The scripts are
                // written through a separate direct connection built from the same connection
                // string and opened inside the scope.
                using (TordeniaDbConnectionDirect myConnTmp = TordeniaDbConnectionMgr.GetDirectConnection(Connection.ConnectionStringObject))
                {
                    // The connection is opened before any script is written; each call below
                    // receives it as its last argument.
                    myConnTmp.Open();
                    // Each call passes the group "HOOK_FLOW", a script name and the file holding
                    // its source; to add a hook, add one more line in the same form.
                    AddUpdateWorkflowScript("HOOK_FLOW", "EnterPickingQuantityHookFlow",    "WorkflowScript_EnterPickingQuantityHookFlow.cs",                   myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "SalesDeliveryCreatedHookScript",  "WorkflowScript_SalesDeliveryCreatedHookScript.cs",                 myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterPickListPackedHookScript",   "WorkflowScript_AfterPickListPackedHookScript.cs",                  myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "SalesInvoiceCreatedHookScript",   "WorkflowScript_SalesInvoiceCreatedHookScript.cs",                  myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "EnterProduceQuantityHookFlow",    "WorkflowScript_EnterProduceQuantityHookFlow.cs",                   myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "BeforePickingWaveHookScript",     "WorkflowScript_BeforePickingWaveHookScript.cs",                    myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterSSCCLoadedHookScript",       "WorkflowScript_AfterSSCCLoadedHookScript.cs",                      myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterLogisticUnitFullHookScript", "WorkflowScript_AfterLogisticUnitFullHookScript.cs",                myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "GetLocationsForWalMoveHookScript","WorkflowScript_GetLocationsForWalMoveHookScript.cs",               myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "EnterPickListsForPackingHookScript","WorkflowScript_EnterPickListsForPackingHookScript.cs",            myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterLogisticUnitPackedHookScript", "WorkflowScript_AfterLogisticUnitPackedHookScript.cs",            myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterItemPickedHookScript",         "WorkflowScript_AfterItemPickedHookScript.cs",                      myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterSSCCIdentifiedForPutAwayHookScript", "WorkflowScript_AfterSSCCIdentifiedForPutAwayHookScript.cs",  myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "EnterSerialNumbersForFullPalletPickingHookScript", "WorkflowScript_EnterSerialNumbersForFullPalletPickingHookScript.cs",    myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "BeforeProductionOrderClosedHookScript",            "WorkflowScript_BeforeProductionOrderClosedHookScript.cs",             myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterQuantityProducedHookScript",                  "WorkflowScript_AfterQuantityProducedHookScript.cs",                   myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "BeforeSalesReturnAddedHookScript",                 "WorkflowScript_BeforeSalesReturnAddedHookScript.cs",                  myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "PickingAfterItemToPickIdentifiedHookScript",       "WorkflowScript_PickingAfterItemToPickIdentifiedHookScript.cs",        myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AdHocAfterItemToPickSelectedHookScript",           "WorkflowScript_AdHocAfterItemToPickSelectedHookScript.cs",            myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterLogisticUnitItemEnteredHookScript",           "WorkflowScript_AfterLogisticUnitItemEnteredHookScript.cs",            myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterProductionOrderSelectedProductionReceiptHookScript","WorkflowScript_AfterProductionOrderSelectedProductionReceiptHookScript.cs",  myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterLogisticUnitFinishedPackingHookScript",        "WorkflowScript_AfterLogisticUnitFinishedPackingHookScript.cs",       myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterSSCCIdentifiedForAdHocMoveHookScript",         "WorkflowScript_AfterSSCCIdentifiedForAdHocMoveHookScript.cs",        myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "ProcessWeaverHookScript",                           "WorkflowScript_ProcessWeaverHookScript.cs",                          myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "PutAwayDestinationLocationHookScript",              "WorkflowScript_PutAwayDestinationLocationHookScript.cs",             myConnTmp);
                    AddUpdateWorkflowScript("HOOK_FLOW", "AfterLogisticUnitItemEnteredProductionHookScript",  "WorkflowScript_AfterLogisticUnitItemEnteredProductionHookScript.cs", myConnTmp);
                    // `Complete` is called inside the inner using, so the scope is marked for
                    // commit before the direct connection is disposed.
                    scope.Complete();
                }
            }

            // A failure to create or fill TORDENIA_ADDON is logged and reported on the console but does
            // not stop the upgrade.
            try
            {
                // Creating the table and inserting the row share one try block. If the create
                // fails, the insert is skipped.
                Connection.CreateCommand(SboCommandsAddOn.GetQueryCreateAddOnTable()).ExecuteNonQuery();

                // The user name and password of the connection are stored only after
                // `PasswordEncrypt`.
                var encryptionConverter = new TordeniaStringEncryptionConvertor();
                // The last argument tells the insert query whether the server is HANA.
                Connection.CreateCommand(SboCommandsAddOn.GetQueryInsertIntoAddOnTable(encryptionConverter.PasswordEncrypt(Connection.ConnectionStringObject.DbUserName),
                                                            encryptionConverter.PasswordEncrypt(Connection.ConnectionStringObject.DbPassword),
                                                            Connection.ConnectionStringObject.ServerType == SboServerType.HANA)).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The exception is logged as a warning and a short message is printed; execution
                // continues with the survey entry.
                s_log.Warn(null, ex);

                ConsoleWriteLine("Cannot create table TORDENIA_ADDON");
            }

            // Last step; it runs whether or not the `TORDENIA_ADDON` block succeeded.
            CreateSurveyEntry();
        }
    }
}

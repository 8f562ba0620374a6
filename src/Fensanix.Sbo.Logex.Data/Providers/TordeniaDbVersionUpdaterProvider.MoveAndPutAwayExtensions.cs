/*
 * Sets up the extension and settings catalogue for a group of warehouse features. Each private
 * method names an extension type bound to a .NET type and the extensions that implement it. Many
 * then add a setting property that selects one of those extensions with a default, and
 * per-extension parameters that each carry a convertor, default text, setting key and group.
 * Within a method, later calls refer back by key to what earlier calls supplied, so the type key
 * comes first, then extensions, then properties and parameters, then the allowed values of choice
 * parameters. AddPutAwayGenerator alone queries the company record, and two methods take a flag
 * telling a new database from an upgraded one, which changes a default.
 */
using System;
using System.Data;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.ArchivingController;
using Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators;
using Fensanix.Sbo.Logex.Data.Generators.IncomingPaymentGenerators;
using Fensanix.Sbo.Logex.Data.Generators.MinimumCustomerStockLevelController;
using Fensanix.Sbo.Logex.Data.Generators.MoveController;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayOrderGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayProductionGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayReceiveFromWhsGenerator;
using Fensanix.Sbo.Logex.Data.Generators.ThreePLInvoicingController;
using Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        /// <summary>
        /// Sets up the move controller: the IMoveController type, DefaultMoveController as its one
        /// extension and as the default of the MoveController property, then its parameters and the
        /// allowed values of the partial ad hoc move type.
        /// </summary>
        private void AddMoveController()
        {
            // The same type constant is passed as parent in the extension call and as type in the
            // property call below, so the three calls stay linked only while they share this key.
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IMoveController, "IMoveController - Move controller", typeof(IMoveController));

            // DefaultMoveController is both added here and handed to the property below as its
            // default value, so changing the constant changes both together.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultMoveController, "Default Move Controller", typeof(DefaultMoveController), Constants.ExtensionTypes.IMoveController);

            // Property arguments are the key, the label, the extension type key and then the
            // default extension code.
            this.AddUpdateProperty(Constants.SettingProperties.MoveController, "Move controller", Constants.ExtensionTypes.IMoveController, Constants.ExtensionDefinitions.DefaultMoveController);

            // The parameter code is the extension code, a dot and the definition param name,
            // followed by label, owning extension, convertor, default text, setting param key and
            // group. false.ToString() yields "False", the text given as default to ConvertorBool,
            // which AddConvertor maps to SystemBooleanConvertor.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.AlwaysReturnToNextMove, "Return to next move when performing ad hoc move? (Y/N)", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.AlwaysReturnToNextMove, "General");
            // The default here is a translation key constant rather than display text.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.TranslateKeySelectEmptyLocation, "Translation key for 'Select empty location'?", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorString, Constants.SettingPropertyValues.TranslateKeySelectEmptyLocationForAdHoc, Constants.SettingParams.TranslateKeySelectEmptyLocation, "General");
            // Unlike the two parameters above, this one is placed in the literal group "AdHocMove"
            // instead of "General"; the groups in this method are literal strings, while later
            // methods use Constants.SettingParamGroups.General.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.AlwaysScanProduct, "Always scan product? (Y/N)", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.AlwaysScanProduct, "AdHocMove");
            
            // The default is the enum member name, e.g. PartialAdHocMoveType.STANDARD gives
            // "STANDARD", held through ConvertorValue, which AddConvertor maps to
            // SystemStringConvertor. The allowed values added at the end of this method use the
            // same ToString names, so this default matches one of them.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.PartialAdHocMoveType, "Partial AdHoc Move Type", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorValue, Enums.PartialAdHocMoveType.STANDARD.ToString(), Constants.SettingParams.PartialAdHocMoveType, "PartialAdHocMoveOnBeasIntegration");
            // Empty default for the custom view name; the "PartialAdHocMoveOnBeasIntegration"
            // group collects this parameter, the next two and the move type above.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.CustomViewName, "The Custom View Name", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorString, "", Constants.SettingParams.CustomViewName, "PartialAdHocMoveOnBeasIntegration");
            // The default order-by text quotes each column in double quotes, so it is written as
            // one C# string with escaped quotes: BaseType descending, then BaseEntry, BaseLine and
            // LockingKey with no direction given.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.ViewOrderByClause, "The Order By Clause of the View", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorString, "\"BaseType\" DESC, \"BaseEntry\", \"BaseLine\", \"LockingKey\"", Constants.SettingParams.ViewOrderByClause, "PartialAdHocMoveOnBeasIntegration");
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultMoveController + "." + Constants.SettingDefParams.ShowFreeStockFirst, "Show Free Stock First? (Y/N)", Constants.ExtensionDefinitions.DefaultMoveController, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.ShowFreeStockFirst, "PartialAdHocMoveOnBeasIntegration");


            // Allowed values are keyed by the setting param key, not by the definition code, so
            // they use Constants.SettingParams.PartialAdHocMoveType exactly as passed to the
            // parameter above. STANDARD, USE_DEFAULT_VIEW and USE_CUSTOM_VIEW each get a label.
            this.AddUpdateParameterValidValue(Constants.SettingParams.PartialAdHocMoveType, Enums.PartialAdHocMoveType.STANDARD.ToString(), "Standard - No moves allowed");
            this.AddUpdateParameterValidValue(Constants.SettingParams.PartialAdHocMoveType, Enums.PartialAdHocMoveType.USE_DEFAULT_VIEW.ToString(), "Use Default View - Reserved and older base documents first");
            this.AddUpdateParameterValidValue(Constants.SettingParams.PartialAdHocMoveType, Enums.PartialAdHocMoveType.USE_CUSTOM_VIEW.ToString(), "Use the Defined Custom View");
        }

        /// <summary>
        /// Adds the type, a single extension and a property whose default is that extension; no
        /// parameters follow.
        /// </summary>
        private void AddMinimumCustomerStockLevelController()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IMinimumCustomerStockLevelController, "IMinimumCustomerStockLevelController - Interface for the minimum customer stock levels", typeof(IMinimumCustomerStockLevelController));

            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultMinimumCustomerStockLevelsController, "Default Minimum Customer Stock Levels Controller", typeof(MinimumCustomerStockLevelController), Constants.ExtensionTypes.IMinimumCustomerStockLevelController);

            this.AddUpdateProperty(Constants.SettingProperties.MinimumCustomerStockLevelsController, "Minimum customer stock levels controller", Constants.ExtensionTypes.IMinimumCustomerStockLevelController, Constants.ExtensionDefinitions.DefaultMinimumCustomerStockLevelsController);
        }

        /// <summary>
        /// Adds the convertor extensions that the parameters in this file name as their value
        /// convertors: bool, int, double, image, string, password and datetime, plus two more codes
        /// backed by the string convertor.
        /// </summary>
        private void AddConvertor()
        {
            // The type key comes from ExtensionDefinitions rather than ExtensionTypes, and every
            // extension below names this same key as parent.
            this.AddUpdateExtensionType(Constants.ExtensionDefinitions.IConvertor, "IConvertor - Convert object to string and visa versa", typeof(IConvertor));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorBool, "IConvertor - Convert bool to string and vice versa", typeof(SystemBooleanConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorInt, "IConvertor - Convert int32 to string and vice versa", typeof(SystemInt32Convertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorDouble, "IConvertor - Convert double to string and vice versa", typeof(SystemDoubleConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorImage, "IConvertor - Convert image to string and vice versa", typeof(SystemDrawingImageConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorString, "IConvertor - Convert string to string and vice versa", typeof(SystemStringConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorPassword, "IConvertor - Convert password to string and vice versa", typeof(SystemPasswordConvertor), Constants.ExtensionDefinitions.IConvertor);
            // ConvertorValueValid and ConvertorValue (next line) are separate codes backed by the
            // same SystemStringConvertor type as ConvertorString. In this file, the parameters
            // that get a list of allowed values all use ConvertorValue.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorValueValid, "IConvertor - Convert string to string and vice versa", typeof(SystemStringConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorValue, "IConvertor - Convert string to string and vice versa", typeof(SystemStringConvertor), Constants.ExtensionDefinitions.IConvertor);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ConvertorDateTime, "IConvertor - Convert datetime to string and vice versa", typeof(SystemDateTimeConvertor), Constants.ExtensionDefinitions.IConvertor);
        }  
        
        /// <summary>
        /// Adds the print report filter type and six extensions. No property is created, so nothing
        /// here marks any filter as a default.
        /// </summary>
        private void AddPrintReportFilter()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IPrintReportFilter, "IPrintReportFilter - Filter that is used when printing reports", typeof(IPrintReportFilter));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterGeneratedLUID, "IPrintReportFilter - LUID generated printed", typeof(PrintReportFilterGeneratedLUID), Constants.ExtensionTypes.IPrintReportFilter);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterScripted, "IPrintReportFilter - Script", typeof(PrintReportFilterScripted), Constants.ExtensionTypes.IPrintReportFilter);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterCustomerCollect, "IPrintReportFilter - Customer collect", typeof(PrintReportFilterCustomerCollect), Constants.ExtensionTypes.IPrintReportFilter);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterNotForCustomerCollect, "IPrintReportFilter - Not for customer collect", typeof(PrintReportFilterNotForCustomerCollect), Constants.ExtensionTypes.IPrintReportFilter);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterWarehouseMoveMatrix, "Filter by Warehouse Move Matrix (UDT)", typeof(PrintReportFilterWarehouseMoveMatrix), Constants.ExtensionTypes.IPrintReportFilter);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.PrintReportFilterDocumentLine, "IPrintReportFilter - Document Line", typeof(PrintReportFilterDocumentLine), Constants.ExtensionTypes.IPrintReportFilter);
        }

        /// <summary>
        /// Chooses the default put-away order generator, then adds the type, three extensions and
        /// the property. A new database gets EmptyPutAwayOrderGenerator; an upgraded one takes the
        /// code stored on the company record when that code is non-empty.
        /// </summary>
        private void AddPutAwayGenerator(bool isNewDB)
        {
            // This is both the starting value and the fallback: it stays in effect for new
            // databases and for upgrades whose company field is null or empty.
            var putawayordergenerator = Constants.ExtensionDefinitions.EmptyPutAwayOrderGenerator;

            #region Business Rule : UPGRADE: Use the PutAwayForOrderGenerator defined in the company
            // The company lookup runs before any registration in this method, so if it throws,
            // none of the calls below run for this method.
            if (!isNewDB)
            {
                // The query is built from the connection's DbTool.
                DbQueryBuilder sqlQuery = SboCommands.GetCompanyPutAwayOrderGeneratorCode(this.Connection.DbTool);

                // The using block disposes the recordset both on normal exit and when one of the
                // cases below throws.
                using (ISboRecordset rsCompany = SboRecordsetHelper.RunQuery(s_log, sqlQuery, this.Connection))
                {
                    // Exactly one company row is expected. For example, 0 rows throws
                    // CompanyNotFound, 2 or more rows throw OnlyOneCompanyAllowed, and only a
                    // single row reaches the read.
                    switch (rsCompany.RecordCount)
                    {
                        case 0:
                            throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                        case 1:
                            // Reads the put-away order generator code field of that single row as
                            // a string.
                            string putawayordergeneratorFromCompany = rsCompany.GetTypedValue<string>(Constants.Fields.PutAwayOrderGeneratorCode);
                            // Null and "" both keep the empty generator. Any other text becomes
                            // the property default as it stands, including a code that is not one
                            // of the three added below.
                            if (!string.IsNullOrEmpty(putawayordergeneratorFromCompany))
                            {
                                putawayordergenerator = putawayordergeneratorFromCompany;
                            }
                            break;
                        default:
                            throw new FensanixException(FensanixErrors.OnlyOneCompanyAllowed(s_log));
                    }
                }
            }
            #endregion

            this.AddUpdateExtensionType(Constants.ExtensionTypes.IPutAwayOrderGenerator, "IPutAwayOrderGenerator - Interface used to generate put away orders", typeof(IPutAwayOrderGenerator));

            // The "default" definition is backed by TryMoveOfWholeLogisticUnitGenerator, while the
            // full-pallet definition two lines down uses AlwaysMoveOfWholeLogisticUnitGenerator.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultPutAwayOrderGenerator, "IPutAwayOrderGenerator - Generates put away orders", typeof(TryMoveOfWholeLogisticUnitGenerator), Constants.ExtensionTypes.IPutAwayOrderGenerator);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.EmptyPutAwayOrderGenerator, "IPutAwayOrderGenerator - Generates NO put away orders", typeof(NoPutAwayGenerator), Constants.ExtensionTypes.IPutAwayOrderGenerator);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultPutAwayGeneratorFullPallet, "IPutAwayOrderGenerator - Generates full pallet put away orders", typeof(AlwaysMoveOfWholeLogisticUnitGenerator), Constants.ExtensionTypes.IPutAwayOrderGenerator);

            // putawayordergenerator is either the empty-generator code or the non-empty company
            // value chosen above.
            this.AddUpdateProperty(Constants.SettingProperties.PutAwayOrderGenerator, "Put away for order generator", Constants.ExtensionTypes.IPutAwayOrderGenerator, putawayordergenerator);
        }

        /// <summary>
        /// Adds the type, one extension and a property that defaults to that extension.
        /// </summary>
        private void AddPutAwayProductionGenerator()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IPutAwayProductionGenerator, "IPutAwayProductionGenerator - Interface used to generate put away for production", typeof(IPutAwayProductionGenerator));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultPutAwayProductionGenerator, "IPutAwayProductionGenerator - Generates put away for production", typeof(PutAwayProductionGenerator), Constants.ExtensionTypes.IPutAwayProductionGenerator);

            this.AddUpdateProperty(Constants.SettingProperties.PutAwayProductionGenerator, "Put away for production generator", Constants.ExtensionTypes.IPutAwayProductionGenerator, Constants.ExtensionDefinitions.DefaultPutAwayProductionGenerator);
        }

        /// <summary>
        /// Sets up put away for receive from warehouse: the type, one extension, a property
        /// defaulting to it, then a mode parameter and its three allowed values.
        /// </summary>
        private void AddPutAwayReceiveFromWarehouseGenerator()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IPutAwayReceiveFromWhsGenerator, "IPutAwayReceiveFromWhsGenerator - Interface used to generate put away for receive from warehouse", typeof(PutAwayReceiveFromWhsGenerator));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultPutAwayReceiveFromWhsGenerator, "IPutAwayReceiveFromWhsGenerator - Generates put away for receive from warehouse", typeof(PutAwayReceiveFromWhsGenerator), Constants.ExtensionTypes.IPutAwayReceiveFromWhsGenerator);

            this.AddUpdateProperty(Constants.SettingProperties.PutAwayReceiveFromWhsGenerator, "Put away for receive from warehouse generator", Constants.ExtensionTypes.IPutAwayReceiveFromWhsGenerator, Constants.ExtensionDefinitions.DefaultPutAwayReceiveFromWhsGenerator);

            #region Algorithm parameters
            // The mode is a choice parameter (ConvertorValue) defaulting to
            // PutAwayGenerateModeDoNotGenerate, the first of the three allowed values below.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultPutAwayReceiveFromWhsGenerator + "." + Constants.SettingDefParams.PutAwayMode, "Put away generation",
              Constants.ExtensionDefinitions.DefaultPutAwayReceiveFromWhsGenerator, Constants.ExtensionDefinitions.ConvertorValue,
              Constants.SettingPropertyValues.PutAwayGenerateModeDoNotGenerate,
              Constants.SettingParams.PutAwayMode, Constants.SettingParamGroups.General);

            // The allowed values are tied to the parameter by Constants.SettingParams.PutAwayMode,
            // the same setting key passed above, and each stored value is paired with its label.
            this.AddUpdateParameterValidValue(Constants.SettingParams.PutAwayMode, Constants.SettingPropertyValues.PutAwayGenerateModeDoNotGenerate, "Do no generate");
            this.AddUpdateParameterValidValue(Constants.SettingParams.PutAwayMode, Constants.SettingPropertyValues.PutAwayGenerateModeGenerate, "Generate");
            this.AddUpdateParameterValidValue(Constants.SettingParams.PutAwayMode, Constants.SettingPropertyValues.PutAwayGenerateModeGenerateFullPallets, "Generate full pallet");
            #endregion
        }

        /// <summary>
        /// Adds the consumption algorithm type and the FEFO, silo and tank extensions, with one
        /// threshold parameter on the tank algorithm only; no property picks a default.
        /// </summary>
        private void AddConsumptionAlgorithm()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IConsumptionAlgorithm, "IConsumptionAlgorithm - Interface used to consume", typeof(IConsumptionAlgorithm));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.FefoConsumptionAlgorithm, "IConsumptionAlgorithm - FEFO (First to Expire, First Out)", typeof(FEFOConsummationAlgorithm), Constants.ExtensionTypes.IConsumptionAlgorithm);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.SiloConsumptionAlgorithm, "IConsumptionAlgorithm - Silo (bottom-layer)", typeof(SiloConsumptionAlgorithm), Constants.ExtensionTypes.IConsumptionAlgorithm);
            this.AddUpdateExtension(Constants.ExtensionDefinitions.TankConsumptionAlgorithm, "IConsumptionAlgorithm - Tank (multi-layer)", typeof(TankConsumptionAlgorithm), Constants.ExtensionTypes.IConsumptionAlgorithm);

            // This call uses the shorter overload: the literal code "SCA-CIBP" without the
            // extension-code prefix and with no separate setting param key. It belongs to
            // TankConsumptionAlgorithm and has the double default "1.0".
            this.AddUpdateExtensionParameter("SCA-CIBP", "Percent below which the inventory item is fully consumed",
                Constants.ExtensionDefinitions.TankConsumptionAlgorithm, Constants.ExtensionDefinitions.ConvertorDouble,
                "1.0", Constants.SettingParamGroups.General);
        }

        /// <summary>
        /// Add additional expenses
        /// </summary>   
        private void AddAdditionalExpenses()
        {
            // Adds only the type and one extension; unlike most sections, no property is created
            // to select the generator.
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IAdditionalExpensesGenerator, "IAdditionalExpensesGenerator - Interface used to generate additional expenses", typeof(IAdditionalExpensesGenerator));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultAdditionalExpensesGenerator, "AdditionalExpensesGenerator - Generates additional expenses", typeof(AdditionalExpensesGenerator), Constants.ExtensionTypes.IAdditionalExpensesGenerator);

        }

        private void AddOSEParameterSet()
        {
            // TordeniaParameterValue is registered both as the OSE parameter set type and as its only
            // extension.
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IOSEParameterSet, "IOSEParameterSet", typeof (TordeniaParameterValue));
            // No property or parameters follow, so this extension is the only entry added under
            // IOSEParameterSet here.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultPackingThinClientOSEParameterSet, "Packing ThinClient - ParameterSet", typeof (TordeniaParameterValue),
                Constants.ExtensionTypes.IOSEParameterSet);
        }

        /// <summary>
        /// Sets up archiving: a property with no default extension, the single ArchivingController
        /// extension, and six parameters. Their defaults are 730 days, three "False" archive-lookup
        /// flags, 10000 objects per transaction and "False" for a separate database.
        /// </summary>
        private void AddArchivingController()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IArchivingController, "IArchivingController", typeof (IArchivingController));

            // Here the property comes before the extension, and this three-argument call names no
            // default extension code.
            this.AddUpdateProperty(Constants.SettingProperties.ArchivingController, "Archiving Controller", Constants.ExtensionTypes.IArchivingController);

            this.AddUpdateExtension(Constants.ExtensionDefinitions.ArchivingController, "Archiving Controller", typeof (ArchivingController),
                Constants.ExtensionTypes.IArchivingController);

            // 730.ToString() gives "730", held through ConvertorInt; the label describes it as the
            // number of days data stays in the live database.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.DaysToKeepData,
                "Days to keep data in live database before moving to archive", Constants.ExtensionDefinitions.ArchivingController,
                Constants.ExtensionDefinitions.ConvertorInt, 730.ToString(), Constants.SettingParams.DaysToKeepData, Constants.SettingParamGroups.General);

            // This flag and the next two are archive-lookup switches, each defaulting to "False"
            // in the General group.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.AllowArchiveGeneralData,
                "General data lookup is allowed to use archive", Constants.ExtensionDefinitions.ArchivingController,
                Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.AllowArchiveGeneralData, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.AllowArchiveSalesDeliveryPickList,
                   "Sales Delivery PickList lookup is allowed to use archive", Constants.ExtensionDefinitions.ArchivingController,
                   Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.AllowArchiveSalesDeliveryPickList, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.AllowArchiveTraceabilityReport,
                  "Traceability Report is allowed to use archive", Constants.ExtensionDefinitions.ArchivingController,
                  Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.AllowArchiveTraceabilityReport, Constants.SettingParamGroups.General);

            // The default "10000" is held through ConvertorInt as the per-transaction object
            // limit.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.ArchiveMaximumAmountOfObjectsPerTransaction,
                  "Maximum amount of objects per transaction to archive", Constants.ExtensionDefinitions.ArchivingController,
                  Constants.ExtensionDefinitions.ConvertorInt, 10000.ToString(), Constants.SettingParams.ArchiveMaximumAmountOfObjectsPerTransaction, Constants.SettingParamGroups.General);

            // The separate-database switch defaults to "False".
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ArchivingController + "." + Constants.SettingDefParams.ArchiveUseSeparateDatabase,
                 "Use separate database", Constants.ExtensionDefinitions.ArchivingController,
                 Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.ArchiveUseSeparateDatabase, Constants.SettingParamGroups.General);
        }

        /// <summary>
        /// Sets up production batch numbers: one type and four extensions (default, empty,
        /// prefix-date-serial and format), each followed by its own parameters. All four extensions
        /// name the literal parent key "BATCH_G".
        /// </summary>
        private void AddBatchNumberProduction()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IBatchNumberGeneratorProduction, "IBatchNumberGeneratorProduction - Interface used to generate batch numbers for production", typeof(IBatchNumberGeneratorProduction));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.DefaultBatchNumberGeneratorProduction, "IBatchNumberGeneratorProduction - Generates batch number", typeof(DefaultBatchNumberGeneratorProduction), "BATCH_G");

            // Parameter codes in this method mix two styles: bare literals such as "BGP-CBU", and
            // codes built from the extension code, a dot and a suffix. Several extensions share
            // the setting key (the next-to-last argument); for example, ReceiptProductionChange is
            // also used by the prefix-date-serial and format extensions below.
            this.AddUpdateExtensionParameter("BGP-CBU",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.DefaultBatchNumberGeneratorProduction, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                Constants.SettingParams.ReceiptProductionChange, Constants.SettingParamGroups.General);

            // "BGPD-CUP" and the empty generator's "BGP-CBUP" below are different codes with the
            // same setting key, ChangeBatchNumberDuringProduction. The default here is "True",
            // while the empty generator's is "False".
            this.AddUpdateExtensionParameter("BGPD-CUP",
                "Can the user change the batch number during production? (Y/N)", Constants.ExtensionDefinitions.DefaultBatchNumberGeneratorProduction, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                Constants.SettingParams.ChangeBatchNumberDuringProduction, Constants.SettingParamGroups.General);

            // The code is the default generator's code followed by ".BGP-SCOP". The same suffix is
            // reused for the other three extensions, and the prefix keeps the four codes apart.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.DefaultBatchNumberGeneratorProduction + ".BGP-SCOP",
                "Save changed batch on production order? (Y/N)", Constants.ExtensionDefinitions.DefaultBatchNumberGeneratorProduction, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParams.SaveChangedBatchOnProductionOrder, Constants.SettingParamGroups.General);

            // The empty generator gets the during-production and save-on-order flags, both
            // "False", but no receipt-change flag.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.EmptyBatchNumberProduction, "IBatchNumberGeneratorProduction - Empty batch number", typeof(EmptyBatchNumberGeneratorProduction), "BATCH_G");

            this.AddUpdateExtensionParameter("BGP-CBUP",
                "Can the user change the batch number during production? (Y/N)", Constants.ExtensionDefinitions.EmptyBatchNumberProduction, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParams.ChangeBatchNumberDuringProduction, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.EmptyBatchNumberProduction + ".BGP-SCOP",
                "Save changed batch on production order? (Y/N)", Constants.ExtensionDefinitions.EmptyBatchNumberProduction, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParams.SaveChangedBatchOnProductionOrder, Constants.SettingParamGroups.General);

            // Besides the three change and save flags, the prefix-date-serial generator's
            // parameters hold the date format, the stored current date, the current serial, the
            // serial length and the prefix.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, "Generates prefix-date-serial batch number for production XXXYYYYSSSSS", typeof(PrefixDateSerialBatchNumberGeneratorProduction), "BATCH_G");

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + "." + Constants.SettingDefParams.ChangeBatchNumberProduction,
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                Constants.SettingParams.ReceiptProductionChange, Constants.SettingParamGroups.General);

            // Built with the SettingDefParams.ChangeBatchNumberDuringProduction suffix, whereas
            // the default generator used the literal "BGPD-CUP"; both map to the same setting key.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + "." + Constants.SettingDefParams.ChangeBatchNumberDuringProduction,
                "Can the user change the batch number during production? (Y/N)", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                Constants.SettingParams.ChangeBatchNumberDuringProduction, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-SCOP",
                "Save changed batch on production order? (Y/N)", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParams.SaveChangedBatchOnProductionOrder, Constants.SettingParamGroups.General);

            // Here the setting key is the bare literal "BGP-DF" while the code is prefixed; the
            // format extension below uses the same "BGP-DF" setting key with its own prefixed
            // code.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-DF",
                "The date format", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorString, "yy",
                "BGP-DF", Constants.SettingParamGroups.General);

            // The default is the clock formatted with "yy", i.e. the two-digit year at the moment
            // this updater runs, not a fixed value. The setting key "BGP-CD" is again shared with
            // the format extension.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-CD",
                "The current date", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorString, DateTime.Now.ToString("yy"),
                "BGP-CD", Constants.SettingParamGroups.General);

            // The serial starts at "0", and the next parameter sets its length to "4", both held
            // through ConvertorInt. The prefix that follows defaults to "".
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-S",
                "The current serial", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorInt, "0",
                "BGP-S", Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-SL",
                "The length of the serial", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorInt, "4",
                "BGP-SL", Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial + ".BGP-P",
                "The prefix", Constants.ExtensionDefinitions.BatchNumberProductionPrefixYearSerial, Constants.ExtensionDefinitions.ConvertorString, "",
                "BGP-P", Constants.SettingParamGroups.General);

            // The format-based generator gets the same three flags, then the date format "yy", the
            // stored update date, the sequential number and the format pattern.
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, "Generates batch number for production based on format", typeof(FormatBatchNumberGeneratorProduction), "BATCH_G");

            // Shares the ReceiptProductionChange setting key with the default and
            // prefix-date-serial generators, with default "True".
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + "." + Constants.SettingDefParams.ChangeBatchNumberProduction,
              "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
              Constants.SettingParams.ReceiptProductionChange, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + "." + Constants.SettingDefParams.ChangeBatchNumberDuringProduction,
               "Can the user change the batch number during production? (Y/N)", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
               Constants.SettingParams.ChangeBatchNumberDuringProduction, Constants.SettingParamGroups.General);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + ".BGP-SCOP",
             "Save changed batch on production order? (Y/N)", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
             Constants.SettingParams.SaveChangedBatchOnProductionOrder, Constants.SettingParamGroups.General);

            // Same "yy" default and "BGP-DF" setting key as the prefix-date-serial generator; only
            // the code prefix and the label differ.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + ".BGP-DF",
                "The date format to reset sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "yy",
                "BGP-DF", Constants.SettingParamGroups.General);

            // DateTime.Now.ToString("yy") again takes the two-digit year at run time.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + ".BGP-CD",
                    "The update date for sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, DateTime.Now.ToString("yy"),
                    "BGP-CD", Constants.SettingParamGroups.General);

            // The sequential number starts at "0" through ConvertorInt and uses the same "BGP-S"
            // setting key as the serial above.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + ".BGP-S",
                "The current sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorInt, "0",
                "BGP-S", Constants.SettingParamGroups.General);

            // The default pattern "[Line:2][DayOfYear:3][Date:yy]" is held as plain text through
            // ConvertorString. The reception and sales-return format generators default to
            // "[DayOfYear:3][Date:yy]", without the Line token.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat + ".BGP-F",
                "The format", Constants.ExtensionDefinitions.BatchNumberGeneratorProductionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "[Line:2][DayOfYear:3][Date:yy]",
                "BGP-F", Constants.SettingParamGroups.General);
        }

        /// <summary>
        /// Sets up reception batch numbers: the type, then five extensions (empty, year-serial,
        /// prefix-year-month-serial, year-month-day-sales-order and format), each with its
        /// parameters. newDB changes only the GS1-overwrite default of the year-serial extension.
        /// </summary>
        private void AddBatchNumberReception(bool newDB)
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IBatchNumberGeneratorReception, "IBatchNumberGeneratorReception - Interface used to generate batch numbers for reception", typeof(IBatchNumberGeneratorReception));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.EmptyBatchNumberReception, "IBatchNumberGeneratorReception - Generates empty batch number for reception", typeof(EmptyBatchNumberGeneratorReception), Constants.ExtensionTypes.IBatchNumberGeneratorReception);
            // Uses the shorter overload with no setting key; the empty generator's GS1 overwrite
            // flag defaults to "True".
            this.AddUpdateExtensionParameter("BGR-AGSB", "Must batch number be overwritten by scanned batch number of GS1 label? (Y/N)",
                Constants.ExtensionDefinitions.EmptyBatchNumberReception, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(), Constants.SettingParamGroups.General);            

            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, "IBatchNumberGeneratorReception - Generates year-serial batch number for reception YYYYSSSSS", typeof(YearSerialBatchNumberGeneratorReception), Constants.ExtensionTypes.IBatchNumberGeneratorReception);
            // The year-serial group uses the bare literal codes "BGR-CBU", "BGR-YS-Y", "BGR-YS-S"
            // and "BGR-YS-L", with no setting key argument.
            this.AddUpdateExtensionParameter("BGR-CBU",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParamGroups.General);
            // DateTime.Now.Year.ToString() gives the four-digit year at run time as text, held
            // through ConvertorInt. The month parameter further down works the same way, giving
            // "1" to "12" with no leading zero.
            this.AddUpdateExtensionParameter("BGR-YS-Y",
                "The current year", Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, Constants.ExtensionDefinitions.ConvertorInt, DateTime.Now.Year.ToString(),
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-YS-S",
                "The current serial", Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, Constants.ExtensionDefinitions.ConvertorInt, "0",
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-YS-L",
                "The length of the serial", Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, Constants.ExtensionDefinitions.ConvertorInt, "4",
                Constants.SettingParamGroups.General);
            // newDB picks the default: "True" for a new database and "False" for an upgrade, the
            // capitalised strings bool.ToString returns.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial + "." + Constants.SettingDefParams.BatchNumberGS1OverwriteByGs1, "Must batch number be overwritten by scanned batch number of GS1 label? (Y/N)",
                Constants.ExtensionDefinitions.BatchNumberReceptionYearSerial, Constants.ExtensionDefinitions.ConvertorBool, (newDB) ? true.ToString() : false.ToString(), 
                Constants.SettingParams.BatchNumberGS1OverwriteByGs1, Constants.SettingParamGroups.General);

            #region BatchNumberReceptionPrefixYearMonthSerial
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, "Generates prefix-year-month-serial batch number for reception XXXYYYYMMSSSSS", typeof(PrefixYearMonthSerialBatchNumberGeneratorReception), Constants.ExtensionTypes.IBatchNumberGeneratorReception);
            // "BGR-PCBU" and the other BGR-PS-* codes are bare literals like the year-serial ones.
            // The GS1 flag "BGR-PGSB" in this group defaults to "False" regardless of newDB.
            this.AddUpdateExtensionParameter("BGR-PCBU",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PS-Y",
                "The current year", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorInt, DateTime.Now.Year.ToString(),
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PS-S",
                "The current serial", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorInt, "0",
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PS-L",
                "The length of the serial", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorInt, "4",
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PS-P",
                "The prefix", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorString, "",
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PGSB", "Must batch number be overwritten by scanned batch number of GS1 label? (Y/N)",
                Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), 
                Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter("BGR-PS-M",
                "The current month", Constants.ExtensionDefinitions.BatchNumberReceptionPrefixYearMonthSerial, Constants.ExtensionDefinitions.ConvertorInt, DateTime.Now.Month.ToString(),
                Constants.SettingParamGroups.General);
            #endregion

            #region BatchNumberReceptionYearMonthDaySalesOrderNumber
            // Sets up the sales-order generator: a prefix and a default postfix, both with null
            // defaults, plus GS1 overwrite "False" and user change "True".
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber, "Prefix-year-month-day-salesordernum batch number for reception PPPYYYYMMDD-SSSSSS", typeof(YearMonthDaySalesOrderNumBatchNumberGeneratorReception), Constants.ExtensionTypes.IBatchNumberGeneratorReception);
            // null, not "", is passed as the default text for both string parameters here, unlike
            // the "" prefix defaults elsewhere in this file.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber + ".BGG-PRFX",
                "Prefix", Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber, Constants.ExtensionDefinitions.ConvertorString, null,
                "BGG-PRFX", Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber + ".BG-DSO-D",
                "Default postfix if no sales order link", Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber, Constants.ExtensionDefinitions.ConvertorString, null,
                "BG-DSO-D", Constants.SettingParamGroups.General);
            // Shares the BatchNumberGS1OverwriteByGs1 setting key with the year-serial and format
            // extensions; the code prefix differs for each extension.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber + "." + Constants.SettingDefParams.BatchNumberGS1OverwriteByGs1,
                "Must batch number be overwritten by batch number from scanned GS1 label? (Y/N)", Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(),
                Constants.SettingParams.BatchNumberGS1OverwriteByGs1, Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber + ".BGG-CBU",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberReceptionYearMonthDaySalesOrderNumber, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                "BGG-CBU", Constants.SettingParamGroups.General); 
            #endregion

            // Sets up the reception format generator: change flag "True", pattern
            // "[DayOfYear:3][Date:yy]", reset date format "yy", update date from the clock,
            // sequence "0" and GS1 overwrite "False".
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, "Generates batch number for reception based on format", typeof(FormatBatchNumberGeneratorReception), Constants.ExtensionTypes.IBatchNumberGeneratorReception);
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + ".BGR-CBUF",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(), "BGR-CBUF", Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + ".BGR-F",
                "The format", Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "[DayOfYear:3][Date:yy]",
                "BGR-F", Constants.SettingParamGroups.General);
            // "yy" as the reset date format, the same default as the production and sales-return
            // format generators.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + ".BGR-DF",
                "The date format to reset sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "yy",
                "BGR-DF", Constants.SettingParamGroups.General);
            // Like the other update-date defaults, this takes the two-digit year at the moment the
            // updater runs.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + ".BGR-CD",
                "The update date for sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, DateTime.Now.ToString("yy"),
                "BGR-CD", Constants.SettingParamGroups.General);
            // The sequential number starts at "0" under the literal setting key "BGR-S".
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + ".BGR-S",
                "The current sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorInt, "0",
                "BGR-S", Constants.SettingParamGroups.General);
            // Same setting key as the year-serial and sales-order GS1 flags, but the default here
            // is always "False", whatever newDB is.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat + "." + Constants.SettingDefParams.BatchNumberGS1OverwriteByGs1, "Must batch number be overwritten by scanned batch number of GS1 label? (Y/N)",
                Constants.ExtensionDefinitions.BatchNumberGeneratorReceptionByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, false.ToString(), Constants.SettingParams.BatchNumberGS1OverwriteByGs1, Constants.SettingParamGroups.General);
        }
        
        /// <summary>
        /// Adds only a type and a property without a default; no extension under
        /// IIncomingPaymentGenerator is added here.
        /// </summary>
        private void AddIncomingPayment()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IIncomingPaymentGenerator, "IIncomingPaymentGenerator - Interface used to generate incoming payments", typeof(IIncomingPaymentGenerator));
            this.AddUpdateProperty(Constants.SettingProperties.IncomingPaymentGenerator, "Incoming payment generator", Constants.ExtensionTypes.IIncomingPaymentGenerator);
        }

        /// <summary>
        /// Same shape as AddIncomingPayment: a type and a property with no default extension code.
        /// </summary>
        private void AddWarehouseAutomationController()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IWarehouseAutomationController, "IWarehouseAutomationController - Interface used for the warehouse automation messages", typeof(IWarehouseAutomationController));

            this.AddUpdateProperty(Constants.SettingProperties.WarehouseAutomationController, "Warehouse automation controller", Constants.ExtensionTypes.IWarehouseAutomationController);
        }

        /// <summary>
        /// Sets up sales-return batch numbers: the type, the format extension, a property
        /// defaulting to it, then five parameters. Each uses one of BGF_CBU, BGF, BGF_DF, BGF_CD
        /// and BGF_S as both its code suffix and its setting key.
        /// </summary>
        private void AddFormatBatchNumberSalesReturn()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IBatchNumberGeneratorSalesReturn, "IBatchNumberGeneratorSalesReturn - Interface used to generate batch numbers for sales return", typeof(IBatchNumberGeneratorSalesReturn));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, "Generates batch number for sales return based on format", typeof(FormatBatchNumberGeneratorSalesReturn), Constants.ExtensionTypes.IBatchNumberGeneratorSalesReturn);

            this.AddUpdateProperty(Constants.SettingProperties.BatchNumberSalesReturn, "Batchnumber generator for sales return", Constants.ExtensionTypes.IBatchNumberGeneratorSalesReturn, Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat);

            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat + ".BGF_CBU",
                "Can the user change the generated batch number? (Y/N)", Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorBool, true.ToString(),
                "BGF_CBU", Constants.SettingParamGroups.General);
            // Same default pattern as the reception format generator, without the Line token used
            // for production.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat + ".BGF",
                "The format", Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "[DayOfYear:3][Date:yy]",
                "BGF", Constants.SettingParamGroups.General);
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat + ".BGF_DF",
                "The date format to reset sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, "yy",
                "BGF_DF", Constants.SettingParamGroups.General);
            // The update date again defaults to the two-digit year at run time.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat + ".BGF_CD",
                "The update date for sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorString, DateTime.Now.ToString("yy"),
                "BGF_CD", Constants.SettingParamGroups.General);
            // The sequential number starts at "0" through ConvertorInt.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat + ".BGF_S",
                "The current sequential number", Constants.ExtensionDefinitions.BatchNumberGeneratorSalesReturnByBatchNumberFormat, Constants.ExtensionDefinitions.ConvertorInt, "0",
                "BGF_S", Constants.SettingParamGroups.General);
        }
                
        /// <summary>
        /// Sets up 3PL invoicing: the type, one extension, a property defaulting to it, then three
        /// parameters. Two are choice parameters with allowed values: storage duration (Day, Week,
        /// Month; default Day) and storage price calculation type (daily final stock or daily used
        /// locations; default daily final stock).
        /// </summary>
        private void AddThreePLInvoiceController()
        {
            this.AddUpdateExtensionType(Constants.ExtensionTypes.IThreePLInvoicingController, "IThreePLInvoicingController - 3PL Invoicing controller", typeof(IThreePLInvoicingController));
            this.AddUpdateExtension(Constants.ExtensionDefinitions.ThreePLInvoicing, "3PL Invoicing Controller", typeof(ThreePLInvoicingController), Constants.ExtensionTypes.IThreePLInvoicingController);

            this.AddUpdateProperty(Constants.SettingProperties.ThreePLInvoicingController, "3PL Invoicing controller", Constants.ExtensionTypes.IThreePLInvoicingController, Constants.ExtensionDefinitions.ThreePLInvoicing);

            // bool.TrueString is "True", the same text true.ToString() gives elsewhere.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ThreePLInvoicing + "." + Constants.SettingDefParams.Add3PLZeroPriceInvoiceLines, "Add zero-price lines to 3PL invoices? (Y/N)", 
                Constants.ExtensionDefinitions.ThreePLInvoicing, Constants.ExtensionDefinitions.ConvertorBool, bool.TrueString, Constants.SettingParams.Add3PLZeroPriceInvoiceLines, Constants.SettingParamGroups.General);
            // A choice parameter through ConvertorValue whose default is the Day value, the first
            // of the three allowed values below.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ThreePLInvoicing + "." + Constants.SettingDefParams.Invoicing3PLShortestInvoiceableStorageDurationId,
                "Shortest invoiceable storage duration", Constants.ExtensionDefinitions.ThreePLInvoicing, Constants.ExtensionDefinitions.ConvertorValue, 
                Constants.SettingPropertyValues.Invoicing3PLShortestInvoiceableStorageDurationDay, Constants.SettingParams.Invoicing3PLShortestInvoiceableStorageDurationId, Constants.SettingParamGroups.General);

            // Tied to the parameter above by Invoicing3PLShortestInvoiceableStorageDurationId, the
            // setting key passed there.
            this.AddUpdateParameterValidValue(Constants.SettingParams.Invoicing3PLShortestInvoiceableStorageDurationId, Constants.SettingPropertyValues.Invoicing3PLShortestInvoiceableStorageDurationDay, "Day");            
            this.AddUpdateParameterValidValue(Constants.SettingParams.Invoicing3PLShortestInvoiceableStorageDurationId, Constants.SettingPropertyValues.Invoicing3PLShortestInvoiceableStorageDurationWeek, "Week");
            this.AddUpdateParameterValidValue(Constants.SettingParams.Invoicing3PLShortestInvoiceableStorageDurationId, Constants.SettingPropertyValues.Invoicing3PLShortestInvoiceableStorageDurationMonth, "Month");

            // The setting key is the literal "3P_SPCT", and the allowed values below use the same
            // literal to attach to it.
            this.AddUpdateExtensionParameter(Constants.ExtensionDefinitions.ThreePLInvoicing + "." + Constants.SettingDefParams.StoragePriceCalculationType,
                "Storage price calculation type", Constants.ExtensionDefinitions.ThreePLInvoicing, Constants.ExtensionDefinitions.ConvertorValue,
                Constants.SettingPropertyValues.StoragePriceCalculationTypeDailyFinalStock, "3P_SPCT", Constants.SettingParamGroups.General);

            this.AddUpdateParameterValidValue("3P_SPCT", Constants.SettingPropertyValues.StoragePriceCalculationTypeDailyFinalStock, "Daily final stock");
            this.AddUpdateParameterValidValue("3P_SPCT", Constants.SettingPropertyValues.StoragePriceCalculationTypeDailyUsedLocations, "Daily used number of locations");
        }

        /// <summary>
        /// Adds six 3PL invoice item types: three inbound and three outbound counters, covering
        /// documents, document lines and line quantity. Every call passes null as the third
        /// argument, and the fourth argument is true only for InboundDocCount.
        /// </summary>
        private void AddThreePLInvoiceItemTypes()
        {
            #region Inbound counters
            // inbound doc counter: one per doc
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.InboundDocCount,
                Constants.ThreePLInvoicingItemTypesNames.InboundDocCount,
                null, true);

            // inbound doc line counter: one per doc line
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.InboundLineCount,
                Constants.ThreePLInvoicingItemTypesNames.InboundLineCount,
                null, false);

            // inbound item quantity for doc line counter
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.InboundLineItemQuantity,
                Constants.ThreePLInvoicingItemTypesNames.InboundLineItemQuantity,
                null, false);
            #endregion

            #region Outbound counters
            // outbound doc counter: one per doc
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.OutboundDocCount,
                Constants.ThreePLInvoicingItemTypesNames.OutboundDocCount,
                null, false);

            // outbound doc line counter: one per doc line
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.OutboundLineCount,
                Constants.ThreePLInvoicingItemTypesNames.OutboundLineCount,
                null, false);

            // outbound item quantity for doc line counter
            this.AddThreePLInvoiceItemType(Constants.ThreePLInvoicingItemTypes.OutboundLineItemQuantity,
                Constants.ThreePLInvoicingItemTypesNames.OutboundLineItemQuantity,
                null, false);
            #endregion
        }
    }
}

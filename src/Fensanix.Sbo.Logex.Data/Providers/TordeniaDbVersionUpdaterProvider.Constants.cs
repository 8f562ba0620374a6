/*
 * Collects, as compile-time constants and enums nested in the updater provider, the codes, literal
 * values and convertor names the updater needs. Most string constants alias a public code class,
 * so the stored text stays equal to what the readers compare against. The rest are literals that
 * must be kept in step by hand. SettingParams is built on SettingDefParams, so editing a
 * SettingDefParams member also changes the matching SettingParams member. Everything is private
 * and holds no state, so only the parts of this partial class can use it, and no call order
 * applies.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider
    {
        /// <summary>
        /// The codes the updater stores in the extension, property and parameter tables. They are
        /// the codes the rest of the product reads back, so each one points at the code class that
        /// holds it (TordeniaExtensionTypeCodes, TordeniaExtensionCodes,
        /// TordeniaExtensionParameterCodes, ...) or, where the readers use a literal, is that
        /// literal.
        /// </summary>
        private static class Constants
        {
            /// <summary>
            /// There is one group, General, held as a literal; Ordinal.General further down carries
            /// the same name for its sequence value.
            /// </summary>
            public static class SettingParamGroups
            {
                public const string General = "General";
            }

            /// <summary>
            /// Each extension type code is aliased from TordeniaExtensionTypeCodes. Because these
            /// are const, the value is copied in at compile time, so a changed code class takes
            /// effect here only once this class is rebuilt.
            /// </summary>
            public static class ExtensionTypes
            {
                public const string IAdditionalExpensesGenerator = TordeniaExtensionTypeCodes.IADDITIONALEXPENSESGENERATOR;
                public const string IArchivingController = TordeniaExtensionTypeCodes.IARCHIVINGCONTROLLER;
                public const string IBatchNumberGeneratorProduction = TordeniaExtensionTypeCodes.IBATCHNUMBERGENERATOR_PRODUCTION;
                public const string IBatchNumberGeneratorReception = TordeniaExtensionTypeCodes.IBATCHNUMBERGENERATOR_RECEPTION;
                public const string IBatchNumberGeneratorSalesReturn = TordeniaExtensionTypeCodes.IBATCHNUMBERGENERATOR_SALESRETURN;
                public const string IConsumptionAlgorithm = TordeniaExtensionTypeCodes.ICONSUMPTIONALGORITHM;
                public const string IIncomingPaymentGenerator = TordeniaExtensionTypeCodes.IINCOMINGPAYMENTGENERATOR;
                public const string IMinimumCustomerStockLevelController = TordeniaExtensionTypeCodes.IMINIMUMCUSTOMERSTOCKLEVELCONTROLLER;
                public const string IMoveController = TordeniaExtensionTypeCodes.IMOVECONTROLLER;
                public const string IOSEParameterSet = TordeniaExtensionTypeCodes.IOSE_PARAMETERSET;
                public const string IPrintReportFilter = TordeniaExtensionTypeCodes.IPRINTREPORTFILTER;
                public const string IPutAwayOrderGenerator = TordeniaExtensionTypeCodes.IPUTAWAYORDERGENERATOR;
                public const string IPutAwayProductionGenerator = TordeniaExtensionTypeCodes.IPUTAWAYPRODUCTIONGENERATOR;
                public const string IPutAwayReceiveFromWhsGenerator = TordeniaExtensionTypeCodes.IPUTAWAYRECEIVEFROMWAREHOUSEGENERATOR;
                public const string IThreePLInvoicingController = TordeniaExtensionTypeCodes.ITHREEPLINVOICINGCONTROLLER;
                public const string IWarehouseAutomationController = TordeniaExtensionTypeCodes.IWAREHOUSEAUTOMATIONCONTROLLER;
            }

            /// <summary>
            /// Extension codes. Apart from IConvertor, which takes its value from
            /// TordeniaExtensionTypeCodes, the convertor codes are literals and every other member
            /// aliases TordeniaExtensionCodes.
            /// </summary>
            public static class ExtensionDefinitions
            {
                // Convertors: the codes the parameter and config rows name as their convertor.
                public const string IConvertor = TordeniaExtensionTypeCodes.ICONVERTOR;
                /// <summary>
                /// Eight of these nine literals equal the member names of TordeniaParameterType, so
                /// that enum's ToString() yields the same text. CONVIMG has no enum member, so it
                /// cannot come from that enum.
                /// </summary>
                public const string ConvertorBool = "CONVBOOL";
                public const string ConvertorInt = "CONVINT";
                public const string ConvertorDouble = "CONVDBL";
                public const string ConvertorImage = "CONVIMG";
                public const string ConvertorString = "CONVSTR";
                public const string ConvertorPassword = "CONVPW";
                public const string ConvertorValue = "CONVVL";
                public const string ConvertorValueValid = "CONVVV";
                public const string ConvertorDateTime = "CONVDTTM";

                /// <summary>
                /// Several of the following codes share one extension type. For example, the
                /// default, empty, prefix-year-serial and format-based codes are all production
                /// batch number generators.
                /// </summary>
                public const string ArchivingController = TordeniaExtensionCodes.ARCHIVING_CONTROLLER;
                public const string DefaultAdditionalExpensesGenerator = TordeniaExtensionCodes.DEFAULT_ADDITIONAL_EXPENSES_GENERATOR;
                public const string DefaultBatchNumberGeneratorProduction = TordeniaExtensionCodes.DEFAULT_BATCH_NUMBER_GENERATOR_PRODUCTION;
                /// <summary>
                /// Empty generators sit beside the defaults for production batch numbers, reception
                /// batch numbers and put-away orders.
                /// </summary>
                public const string EmptyBatchNumberProduction = TordeniaExtensionCodes.EMPTY_BATCH_NUMBER_GENERATOR_PRODUCTION;
                public const string BatchNumberProductionPrefixYearSerial = TordeniaExtensionCodes.BATCH_NUMBER_GENERATOR_PRODUCTION_PREFIX_YEAR_SERIAL;
                public const string BatchNumberGeneratorProductionByBatchNumberFormat = TordeniaExtensionCodes.BATCH_NUMBER_GENERATOR_PRODUCTION_FORMAT;
                public const string EmptyBatchNumberReception = TordeniaExtensionCodes.EMPTY_BATCH_NUMBER_GENERATOR_RECEPTION;
                public const string BatchNumberReceptionYearSerial = TordeniaExtensionCodes.YEAR_SERIAL_BATCH_NUMBER_GENERATOR_RECEPTION;
                public const string BatchNumberReceptionPrefixYearMonthSerial = TordeniaExtensionCodes.PREFIX_YEAR_MONTH_SERIAL_BATCH_NUMBER_GENERATOR_RECEPTION;
                public const string BatchNumberReceptionYearMonthDaySalesOrderNumber = TordeniaExtensionCodes.YEAR_MONTH_DAY_SALESORDERNUM_BATCH_NUMBER_GENERATOR_RECEPTION;
                public const string BatchNumberGeneratorReceptionByBatchNumberFormat = TordeniaExtensionCodes.BATCH_NUMBER_GENERATOR_RECEPTION_FORMAT;
                public const string BatchNumberGeneratorSalesReturnByBatchNumberFormat = TordeniaExtensionCodes.BATCH_NUMBER_GENERATOR_SALESRETURN_FORMAT;
                public const string DefaultMinimumCustomerStockLevelsController = TordeniaExtensionCodes.DEFAULT_MINIMUM_CUSTOMER_STOCK_LEVEL_CONTROLLER;
                public const string DefaultMoveController = TordeniaExtensionCodes.DEFAULT_MOVE_CONTROLLER;
                public const string DefaultPackingThinClientOSEParameterSet = TordeniaExtensionCodes.PACKING_THINCLIENT_PARAMETERSET;
                public const string DefaultPutAwayOrderGenerator = TordeniaExtensionCodes.DEFAULT_PUT_AWAY_GENERATOR;
                public const string EmptyPutAwayOrderGenerator = TordeniaExtensionCodes.EMPTY_PUT_AWAY_GENERATOR;
                public const string DefaultPutAwayGeneratorFullPallet = TordeniaExtensionCodes.DEFAULT_FULL_PALLET_PUT_AWAY_GENERATOR;
                public const string DefaultPutAwayProductionGenerator = TordeniaExtensionCodes.DEFAULT_PUT_AWAY_PRODUCTION_GENERATOR;
                public const string DefaultPutAwayReceiveFromWhsGenerator = TordeniaExtensionCodes.DEFAULT_PUT_AWAY_RECEIVE_FROM_WAREHOUSE_GENERATOR;
                public const string FefoConsumptionAlgorithm = TordeniaExtensionCodes.FEFO_CONSUMPTION_ALGORITHM;
                public const string SiloConsumptionAlgorithm = TordeniaExtensionCodes.SILO_CONSUMPTION_ALGORITHM;
                public const string TankConsumptionAlgorithm = TordeniaExtensionCodes.TANK_CONSUMPTION_ALGORITHM;
                /// <summary>
                /// These six print report filter codes all belong to the single IPrintReportFilter
                /// type in ExtensionTypes.
                /// </summary>
                public const string PrintReportFilterGeneratedLUID = TordeniaExtensionCodes.PRINT_REPORT_FILTER_LUID_GENERATED;
                public const string PrintReportFilterScripted = TordeniaExtensionCodes.PRINT_REPORT_FILTER_SCRIPTED;
                public const string PrintReportFilterCustomerCollect = TordeniaExtensionCodes.PRINT_REPORT_FILTER_CUSTOMER_COLLECT;
                public const string PrintReportFilterNotForCustomerCollect = TordeniaExtensionCodes.PRINT_REPORT_FILTER_NOT_FOR_CUSTOMER_COLLECT;
                public const string PrintReportFilterWarehouseMoveMatrix = TordeniaExtensionCodes.PRINT_REPORT_FILTER_WAREHOUSE_MOVE_MATRIX;
                public const string PrintReportFilterDocumentLine = TordeniaExtensionCodes.PRINT_REPORT_FILTER_DOCUMENT_LINE;
                public const string ThreePLInvoicing = TordeniaExtensionCodes.THREEPL_INVOICING_CONTROLLER;
            }

            /// <summary>
            /// Property codes, as the providers read them (TordeniaPropertyProvider.GetBO and
            /// GetParameterValuesAsDictionary).
            /// </summary>
            public static class SettingProperties
            {
                /// <summary>
                /// Property codes are plain literals, not aliases, so the compiler links them to no
                /// reader; a renamed code must be changed in the readers by hand. The cycle count
                /// provider reads its own property, CCCTRL, the same way through
                /// GetParameterValuesAsDictionary.
                /// </summary>
                public const string ArchivingController = "ARCHCTRL";
                public const string BatchNumberSalesReturn = "BATCHSRC";
                public const string IncomingPaymentGenerator = "INPAYGE";
                public const string MinimumCustomerStockLevelsController = "MCSLCTRL";
                public const string MoveController = "MVCTRL";
                public const string PutAwayOrderGenerator = "PAOGEN";
                public const string PutAwayProductionGenerator = "PAPGEN";
                public const string PutAwayReceiveFromWhsGenerator = "PARGEN";
                /// <summary>
                /// This code begins with a digit, which a C# identifier cannot do, so it could not
                /// be held as an enum member name the way the convertor codes are.
                /// </summary>
                public const string ThreePLInvoicingController = "3PLCTRL";
                public const string WarehouseAutomationController = "WACONTR";
            }

            /// <summary>
            /// The part of a parameter code after "extension code + '.'".
            /// </summary>
            public static class SettingDefParams
            {
                /// <summary>
                /// Each member aliases TordeniaExtensionParameterCodes. SettingParams reuses most
                /// of them by name, so a changed code here flows into both classes.
                /// </summary>
                public const string Add3PLZeroPriceInvoiceLines = TordeniaExtensionParameterCodes.THREEPL_INVOICING_CONTROLLER_ADD_ZEROPRICE_LINES_TO_INVOICES;
                public const string AllowArchiveGeneralData = TordeniaExtensionParameterCodes.ARCHIVING_GENERAL_LOOKUP_ALLOWED;
                public const string AllowArchiveSalesDeliveryPickList = TordeniaExtensionParameterCodes.ARCHIVING_SALES_DELIVERY_PICKLIST_LOOKUP_ALLOWED;
                public const string AllowArchiveTraceabilityReport = TordeniaExtensionParameterCodes.ARCHIVING_TRACEABILITY_REPORT_LOOKUP_ALLOWED;
                /// <summary>
                /// The member name and the aliased constant differ, so look the code up by the
                /// right-hand constant rather than by the member name.
                /// </summary>
                public const string AlwaysReturnToNextMove = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_ADHOC_MOVE_MULTIPLE_MOVE_TASKS;
                public const string AlwaysScanProduct = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_ALWAYS_SCAN_PRODUCT;
                public const string ArchiveMaximumAmountOfObjectsPerTransaction = TordeniaExtensionParameterCodes.ARCHIVING_MAX_OBJECTS_PER_TRANSACTION;
                public const string ArchiveUseSeparateDatabase = TordeniaExtensionParameterCodes.ARCHIVING_USE_SEPARATE_DATABASE;
                public const string BatchNumberGS1OverwriteByGs1 = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_GENERAL_USE_GS1_BATCHNUMBER;
                /// <summary>
                /// These are the two production batch number change codes; SettingParams exposes
                /// the second one again as ReceiptProductionChange.
                /// </summary>
                public const string ChangeBatchNumberDuringProduction = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_PRODUCTION_CHANGE_BY_USER_DURING_PROD_GENERAL;
                public const string ChangeBatchNumberProduction = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_PRODUCTION_CHANGE_BY_USER_GENERAL;
                public const string CustomViewName = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_CUSTOM_VIEW_NAME;
                public const string DaysToKeepData = TordeniaExtensionParameterCodes.ARCHIVING_DAYS_TO_KEEP_LIVE;
                public const string Invoicing3PLShortestInvoiceableStorageDurationId = TordeniaExtensionParameterCodes.THREEPL_INVOICING_SHORTEST_INVOICEABLE_STORAGE_DURATION;
                public const string PartialAdHocMoveType = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_PARTIAL_ADHOC_MOVE_TYPE;
                /// <summary>
                /// This is bound to the move order generation type of the receive-from-warehouse
                /// put-away generator. The three PutAwayGenerateMode members of
                /// SettingPropertyValues come from the matching
                /// TordeniaPutAwayForReceiveFromWhsTypes class.
                /// </summary>
                public const string PutAwayMode = TordeniaExtensionParameterCodes.PUT_AWAY_RECEIVE_FROM_WHS_GENERATOR_MOVE_ORDER_GENERATION_TYPE;
                public const string ShowFreeStockFirst = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_FREE_STOCK_FIRST;
                public const string StoragePriceCalculationType = TordeniaExtensionParameterCodes.THREEPL_INVOICING_STORAGE_PRICE_CALCULATION_TYPE;
                public const string TranslateKeySelectEmptyLocation = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_TRANSLATION_KEY_EMPTY_LOCATION;
                public const string ViewOrderByClause = TordeniaExtensionParameterCodes.DEFAULT_MOVE_CONTROLLER_VIEW_ORDER_BY_CLAUSE;
            }

            /// <summary>
            /// General parameter codes: the codes the generators and controllers read with
            /// TordeniaParameterValueProvider.GetParameterValue.
            /// </summary>
            public static class SettingParams
            {
                /// <summary>
                /// Members reuse SettingDefParams by name, which keeps the two classes equal
                /// without repeating the code-class references. Editing a SettingDefParams member
                /// therefore changes its value here too.
                /// </summary>
                public const string Add3PLZeroPriceInvoiceLines = SettingDefParams.Add3PLZeroPriceInvoiceLines;
                public const string AllowArchiveGeneralData = SettingDefParams.AllowArchiveGeneralData;
                public const string AllowArchiveSalesDeliveryPickList = SettingDefParams.AllowArchiveSalesDeliveryPickList;
                public const string AllowArchiveTraceabilityReport = SettingDefParams.AllowArchiveTraceabilityReport;
                public const string AlwaysReturnToNextMove = SettingDefParams.AlwaysReturnToNextMove;
                public const string AlwaysScanProduct = SettingDefParams.AlwaysScanProduct;
                public const string ArchiveMaximumAmountOfObjectsPerTransaction = SettingDefParams.ArchiveMaximumAmountOfObjectsPerTransaction;
                public const string ArchiveUseSeparateDatabase = SettingDefParams.ArchiveUseSeparateDatabase;
                public const string BatchNumberGS1OverwriteByGs1 = SettingDefParams.BatchNumberGS1OverwriteByGs1;
                /// <summary>
                /// This is aliased straight from TordeniaExtensionParameterCodes rather than
                /// through SettingDefParams. It still holds the same code as
                /// SettingDefParams.ChangeBatchNumberDuringProduction, because both name the same
                /// constant.
                /// </summary>
                public const string ChangeBatchNumberDuringProduction = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_PRODUCTION_CHANGE_BY_USER_DURING_PROD_GENERAL;
                public const string CustomViewName = SettingDefParams.CustomViewName;
                public const string DaysToKeepData = SettingDefParams.DaysToKeepData;
                public const string Invoicing3PLShortestInvoiceableStorageDurationId = SettingDefParams.Invoicing3PLShortestInvoiceableStorageDurationId;
                public const string PartialAdHocMoveType = SettingDefParams.PartialAdHocMoveType;
                public const string PutAwayMode = SettingDefParams.PutAwayMode;
                /// <summary>
                /// This is the same code as SettingDefParams.ChangeBatchNumberProduction under
                /// another member name; SettingParams has no member called
                /// ChangeBatchNumberProduction.
                /// </summary>
                public const string ReceiptProductionChange = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_PRODUCTION_CHANGE_BY_USER_GENERAL;
                /// <summary>
                /// No SettingDefParams member aliases this code.
                /// </summary>
                public const string SaveChangedBatchOnProductionOrder = TordeniaExtensionParameterCodes.BATCHNUMBER_GENERATOR_PRODUCTION_SAVE_CHANGE_ON_PROD_ORDR;
                public const string ShowFreeStockFirst = SettingDefParams.ShowFreeStockFirst;
                public const string TranslateKeySelectEmptyLocation = SettingDefParams.TranslateKeySelectEmptyLocation;
                public const string ViewOrderByClause = SettingDefParams.ViewOrderByClause;
            }

            /// <summary>
            /// Stored parameter values (defaults and valid values).
            /// </summary>
            public static class SettingPropertyValues
            {
                /// <summary>
                /// These day, week and month durations match
                /// Invoicing3PLShortestInvoiceableStorageDurationId by name and come from
                /// TordeniaThreePLShortestInvoiceableStorageDurationCodes.
                /// </summary>
                public const string Invoicing3PLShortestInvoiceableStorageDurationDay = TordeniaThreePLShortestInvoiceableStorageDurationCodes.DAY;
                public const string Invoicing3PLShortestInvoiceableStorageDurationWeek = TordeniaThreePLShortestInvoiceableStorageDurationCodes.WEEK;
                public const string Invoicing3PLShortestInvoiceableStorageDurationMonth = TordeniaThreePLShortestInvoiceableStorageDurationCodes.MONTH;
                public const string PutAwayGenerateModeDoNotGenerate = TordeniaPutAwayForReceiveFromWhsTypes.DO_NOT_GENERATE;
                public const string PutAwayGenerateModeGenerate = TordeniaPutAwayForReceiveFromWhsTypes.GENERATE;
                public const string PutAwayGenerateModeGenerateFullPallets = TordeniaPutAwayForReceiveFromWhsTypes.GENERATE_FULL_PALLET;
                /// <summary>
                /// These two calculation types match SettingDefParams.StoragePriceCalculationType
                /// by name.
                /// </summary>
                public const string StoragePriceCalculationTypeDailyFinalStock = TordeniaThreePLStoragePriceCalculationTypeCodes.DAILY_FINAL_STOCK;
                public const string StoragePriceCalculationTypeDailyUsedLocations = TordeniaThreePLStoragePriceCalculationTypeCodes.DAILY_USED_LOCATION;
                /// <summary>
                /// This translation key is a literal rather than an alias, so the same text has to
                /// exist wherever the key is looked up.
                /// </summary>
                public const string TranslateKeySelectEmptyLocationForAdHoc = "MSG_BUTTON_SELECT_EMPTY_LOCATION_FOR_ADHOC";
            }

            /// <summary>
            /// ThreePLInvoicingItemTypesNames has a member of the same name for each of these six
            /// codes, holding its display text, so a type added here needs a name added there.
            /// </summary>
            public static class ThreePLInvoicingItemTypes
            {
                public const string InboundDocCount = TordeniaThreePLItemTypeCodes.INBOUND_DOC_COUNT;
                public const string InboundLineCount = TordeniaThreePLItemTypeCodes.INBOUND_LINE_COUNT;
                public const string InboundLineItemQuantity = TordeniaThreePLItemTypeCodes.INBOUND_ITEM_QUANTITY;
                public const string OutboundDocCount = TordeniaThreePLItemTypeCodes.OUTBOUND_DOC_COUNT;
                public const string OutboundLineCount = TordeniaThreePLItemTypeCodes.OUTBOUND_LINE_COUNT;
                public const string OutboundLineItemQuantity = TordeniaThreePLItemTypeCodes.OUTBOUND_ITEM_QUANTITY;
            }

            /// <summary>
            /// These display names are matched to ThreePLInvoicingItemTypes by member name only;
            /// nothing links the two at compile time.
            /// </summary>
            public static class ThreePLInvoicingItemTypesNames
            {
                public const string InboundDocCount = "Inbound document count";
                public const string InboundLineCount = "Inbound document line count";
                public const string InboundLineItemQuantity = "Inbound item quantity";
                public const string OutboundDocCount = "Outbound document count";
                public const string OutboundLineCount = "Outbound document line count";
                public const string OutboundLineItemQuantity = "Outbound item quantity";
            }

            /// <summary>
            /// Column names read from the updater's own queries.
            /// </summary>
            public static class Fields
            {
                /// <summary>
                /// This must equal the column alias written in the updater's query text, since the
                /// recordset column is read by this name.
                /// </summary>
                public const string PutAwayOrderGeneratorCode = "PutAwayOrderGeneratorCode";
            }
        }

        /// <summary>
        /// Like Constants, this class is private, so its enum is usable only within this partial
        /// class.
        /// </summary>
        private static class Enums
        {
            /// <summary>
            /// The names are the stored values (see TordeniaPartialAdhocMoveTypeCodes).
            /// </summary>
            public enum PartialAdHocMoveType
            {
                /// <summary>
                /// The members are numbered 0, 1 and 2 in order, so default(PartialAdHocMoveType)
                /// is STANDARD. Inserting a member in the middle shifts the numbers after it, which
                /// matters only where a number rather than a name is kept.
                /// </summary>
                STANDARD,
                USE_DEFAULT_VIEW,
                USE_CUSTOM_VIEW
            }
        }

        /// <summary>
        /// Convertor codes; the names are the stored codes.
        /// </summary>
        private enum TordeniaParameterType
        {
            /// <summary>
            /// CONVBOOL, the first member, is 0 and the enum's default. The members follow the
            /// order of the convertor literals in ExtensionDefinitions.
            /// </summary>
            CONVBOOL,
            CONVINT,
            CONVDBL,
            CONVSTR,
            CONVPW,
            CONVVL,
            CONVVV,
            CONVDTTM
        }

        /// <summary>
        /// Sequence of a parameter within its group.
        /// </summary>
        private static class Ordinal
        {
            /// <summary>
            /// Zero is the first position in a group, and no other ordinal is defined.
            /// </summary>
            public const int General = 0;
        }

        /// <summary>
        /// Replenishment stock order; the names are the values the replenishment generators read
        /// for "RG-SOB" (see TordeniaPickListStockOrderByCodes).
        /// </summary>
        private enum ReplenishmentStockOrder
        {
            /// <summary>
            /// FEFO comes first, so it is 0 and default(ReplenishmentStockOrder). FEFO_ITRI is a
            /// separate value of its own, not a flag added to FEFO, because plain enum members are
            /// distinct numbers.
            /// </summary>
            FEFO,
            FIFO,
            FEFO_ITRI
        }
    }
}

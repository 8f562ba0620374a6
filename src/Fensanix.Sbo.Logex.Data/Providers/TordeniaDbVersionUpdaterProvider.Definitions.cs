/*
 * Static set-up for the partial provider class, which derives from SboProvider. It holds a
 * class-wide logger, the foundation data SBO assembly with its embedded resource names read once,
 * a flag class for update options and a delegate for progress text. The nested Definitions class
 * builds resource name prefixes for script folders from assembly names and keeps the module name,
 * version numbers and grid ids as constants. TordeniaTables lists the table definition types, and
 * LogexDataSboAssembly gives the assembly those types live in.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Extensions;
using SAPbobsCOM;
using SevenZip;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        /// <summary>
        /// The logger is keyed to the declaring type, which is TordeniaDbVersionUpdaterProvider.
        /// Being static, it is shared by every instance and by all partial files of the class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The assembly that holds SboConnection. It must be assigned before
        /// m_foundationResourceNames reads it. C# runs field initializers in source order within
        /// one file, but across partial files the order is unspecified. Moving either field to
        /// another partial file could leave this null when the resource names are read.
        /// </summary>
        private static readonly Assembly s_foundationDataSboAssembly = typeof(SboConnection).Assembly;

        /// <summary>
        /// A plain carrier of option flags passed in by callers. Its public fields start as false,
        /// so callers must set each option they want turned on.
        /// </summary>
        public class TordeniaDbVersionUpdaterParameters
        {
            public bool UpgradeDatabase;

            public bool CreateUDFs;

            public bool UpdateLocalizations;

            public bool UpdateAddOnFiles;

            public bool ForceToInstallTransactionNotification;
        }

        /// <summary>
        /// Lets a caller receive progress text as plain strings. Nothing is returned to the
        /// updater.
        /// </summary>
        public delegate void ProgressMessageDelegate(string msg);

        /// <summary>
        /// Being static and private, these values are reachable only inside the provider. Its
        /// readonly fields are initialized at the latest on first access. Its const members are
        /// inlined and do not trigger that initialization.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// MethodBase.GetCurrentMethod() inside a static field initializer returns the type
            /// initializer of Definitions, so the name is that of the assembly that contains this
            /// code. The trailing dot lets a script file name be appended directly to form a full
            /// manifest resource name.
            /// </summary>
            public static readonly string LOCATION_VIEW_SCRIPTS =
                ReflectionHelper.GetAssemblyName(MethodBase.GetCurrentMethod()) + ".Scripts.Views.";

            /// <summary>
            /// Uses the same assembly-name prefix as the view scripts, with the stored procedure
            /// folder in place of the views folder.
            /// </summary>
            public static readonly string LOCATION_SP_SCRIPTS =
                ReflectionHelper.GetAssemblyName(MethodBase.GetCurrentMethod()) + ".Scripts.StoredProcedures.";

            /// <summary>
            /// Uses the same prefix rule for the table scripts folder.
            /// </summary>
            public static readonly string LOCATION_TABLE_SCRIPTS =
                ReflectionHelper.GetAssemblyName(MethodBase.GetCurrentMethod()) + ".Scripts.Tables.";

            /// <summary>
            /// Uses the same prefix rule for the data manipulation scripts folder.
            /// </summary>
            public static readonly string LOCATION_DATA_MANIPULATION_SCRIPTS =
                ReflectionHelper.GetAssemblyName(MethodBase.GetCurrentMethod()) + ".Scripts.DataManipulations.";

            /// <summary>
            /// Unlike the other locations, this one is built from the entry assembly of the running
            /// process, not from this library. Its value therefore changes with the executable that
            /// hosts the code.
            /// </summary>
            public static readonly string LOCATION_WORKFLOW_SCRIPTS =
                Assembly.GetEntryAssembly().GetName().Name + ".Scripts.WorkflowScripts.";

            /// <summary>
            /// The module name, kept as a compile-time constant, so its value is copied into any
            /// code that uses it.
            /// </summary>
            public const string MODULE_NAME = "Logex";

            /// <summary>
            /// The module database version number, kept as a compile-time constant. Code that reads
            /// it sees the value it was built with.
            /// </summary>
            public const int MODULE_DB_VERSION_NUMBER = 794;

            /// <summary>
            /// The branch version number is kept apart from MODULE_DB_VERSION_NUMBER and is set to
            /// zero here.
            /// </summary>
            public const int MODULE_BRANCH_VERSION_NUMBER = 0;

            /// <summary>
            /// Grid ids are kept as strings, not numbers. Each document kind has a pair of ids, and
            /// all four pairs here hold the same two values.
            /// </summary>
            public const string GOODS_ISSUE_GRID_ID = "13";
            public const string GOODS_ISSUE_GRID_WAREHOUSE_ID = "15";
            public const string GOODS_RECEIPT_GRID_ID = "13";
            public const string GOODS_RECEIPT_GRID_WAREHOUSE_ID = "15";
            public const string ISSUE_FOR_PRODUCTION_GRID_ID = "13";
            public const string ISSUE_FOR_PRODUCTION_GRID_WAREHOUSE_ID = "15";
            public const string RECEIPT_FROM_PRODUCTION_GRID_ID = "13";
            public const string RECEIPT_FROM_PRODUCTION_GRID_WAREHOUSE_ID = "15";

            /// <summary>
            /// Stands apart from the document grid pairs above, with a single id for the price
            /// lists grid.
            /// </summary>
            public const string PRICELISTS_GRID_ID = "3";
        }

        /// <summary>
        /// The table definition types this module knows about, kept in one static array that is
        /// built once. System.Type is written in full so that no type called Type in an imported
        /// namespace can make the name ambiguous.
        /// </summary>
        public static System.Type[] TordeniaTables { get; } =
        {
            typeof(TordeniaExtensionTypeTable),
            typeof(TordeniaExtensionTable),
            typeof(TordeniaHistoryTable),
            typeof(TordeniaHistoryConfigTable),
            typeof(TordeniaHistoryConfigLineTable),
            typeof(TordeniaNotificationQueueTable),
            typeof(TordeniaOseTypeTable),
            typeof(TordeniaOseGeneralTable),
            typeof(TordeniaOseStorageLocationGeneralTable),
            typeof(TordeniaOseBinTable),
            typeof(TordeniaOseStorageItemTable),
            typeof(TordeniaOseCompanyTable),
            typeof(TordeniaOseWarehouseTable),
            typeof(TordeniaOseWarehouseAutomationTable),
            typeof(TordeniaOseZoneTable),
            typeof(TordeniaOseDockTable),
            typeof(TordeniaOsePrinterTable),
            typeof(TordeniaOseThinClientTable),
            typeof(TordeniaThinClientWarehouseTable),
            typeof(TordeniaOsePackingLineTable),
            typeof(TordeniaOseProductionLineTable),
            typeof(TordeniaOseSiloTankTable),
            typeof(TordeniaOseCanBeLinedUpLocationTable),
            typeof(TordeniaOseMovableLocationTable),
            typeof(TordeniaThinClientUserTable),
            typeof(TordeniaOseWeighingRoomTable),
            typeof(TordeniaOseScaleTable),
            typeof(TordeniaOseScaleCommandTable),
            typeof(TordeniaOseAttributesTable),
            typeof(TordeniaOseAutomatedStorageTable),
            typeof(TordeniaOseAutomatedInOutLocationTable),
            typeof(TordeniaZoneTypeTable),
            typeof(TordeniaLinkZoneZoneTypeTable),
            typeof(TordeniaItemZoneTypeTable),
            typeof(TordeniaLogisticUnitIDTable),
            typeof(TordeniaSSCCTable),
            typeof(TordeniaInventoryDetailTable),
            typeof(TordeniaInventoryTotalTable),
            typeof(TordeniaInventoryLockingDetailTable),
            typeof(TordeniaInventoryLockingStatusTable),
            typeof(TordeniaTempInventoryLockingTable),
            typeof(TordeniaQualityStatusTable),
            typeof(TordeniaQualityStatusTransitionTable),
            typeof(TordeniaMoveOrderTable),
            typeof(TordeniaMoveOrderLineTable),
            typeof(TordeniaMoveTable),
            typeof(TordeniaMoveLineTable),
            typeof(TordeniaPickListTable),
            typeof(TordeniaPickListLineTable),
            typeof(TordeniaPickListDeliveryDataTable),
            typeof(TordeniaApplicationTypeTable),
            typeof(TordeniaLocalizationKeyTable),
            typeof(TordeniaLocalizationPropertyTable),
            typeof(TordeniaLocalizationValueTable),
            typeof(TordeniaShelfLifeItemBusinessPartnerTable),
            typeof(TordeniaRouteTemplateTable),
            typeof(TordeniaRouteTemplateLineTable),
            typeof(TordeniaRouteTable),
            typeof(TordeniaRouteLineTable),
            typeof(TordeniaPickListProposalTable),
            typeof(TordeniaPickListProposalLineTable),
            typeof(TordeniaPageSizeTable),
            typeof(TordeniaReportTable),
            typeof(TordeniaReportTypeTable),
            typeof(TordeniaPrintReportEventTable),
            typeof(TordeniaProductionOrderPreparedComponentTable),
            typeof(TordeniaProductionOrderStepListTable),
            typeof(TordeniaProductionOrderStepListLineTable),
            typeof(TordeniaWorkflowTable),
            typeof(TordeniaWorkflowScriptTable),
            typeof(TordeniaWorkflowWwfTable),
            typeof(TordeniaReasonTable),
            typeof(TordeniaDocumentLineLockTable),
            typeof(TordeniaSalesShippingTable),
            typeof(TordeniaSalesShippingLineTable),
            typeof(TordeniaLinkSalesDeliveryNoteLinePickListLineTable),
            typeof(TordeniaLinedUpLocationTable),
            typeof(TordeniaLinkPickListLastMoveTable),
            typeof(TordeniaItemTransactionalInfoTable),
            typeof(TordeniaWaveTable),
            typeof(TordeniaPickOperationTable),
            typeof(TordeniaLocationImageTable),
            typeof(TordeniaConfigTable),
            typeof(TordeniaInterfaceTypeTable),
            typeof(TordeniaInterfaceMonitorTable),
            typeof(TordeniaInterfaceMonitorLineTable),
            typeof(TordeniaCycleCountRegistrationTable),
            typeof(TordeniaCycleCountTable),
            typeof(TordeniaItemPackagingTypeTable),
            typeof(TordeniaItemTransactionalPackagingTypeTable),
            typeof(TordeniaPickListLockTable),
            typeof(TordeniaDocumentStartStopTimeTable),
            typeof(TordeniaWeightRegistrationTable),
            typeof(TordeniaWaveLockTable),
            typeof(TordeniaFilesTable),
            typeof(TordeniaAdvanceShippingNoticeTable),
            typeof(TordeniaSerialNumberTable),
            typeof(TordeniaSerialNumberLinkToDocumentTable),
            typeof(TordeniaContainerTable),
            typeof(TordeniaContainerLineTable),
            typeof(TordeniaAdvanceInventoryLockingTable),
            typeof(TordeniaQualityLogTable),
            typeof(TordeniaTimeRegistrationTable),
            typeof(TordeniaTimeRegistrationOperatorTable),
            typeof(TordeniaTimeRegistrationDownTimeTable),
            typeof(TordeniaProductionOrderBatchTable),
            typeof(TordeniaExtensionParameterTable),
            typeof(TordeniaParameterValueTable),
            typeof(TordeniaPropertyTable),
            typeof(TordeniaParameterValidValuesTable),
            typeof(TordeniaItemBatchAttributeTable),
            typeof(TordeniaItemTransactionalBatchAttributeTable),
            typeof(TordeniaLinkMasterLUIDTable),
            typeof(TordeniaCatchWeightBatchVarianceTable),
            typeof(TordeniaThreePLInvoicingConfigTable),
            typeof(TordeniaQualityValueTable),
            typeof(TordeniaTempAllowedItriKeyTable),
            typeof(TordeniaItemAllergenTable),
            typeof(TordeniaCachedDisallowedLocationForPickingTable),
            typeof(TordeniaLinkLocationPutAwayZoneTable),
            typeof(TordeniaWeightDetailsTable),
            typeof(TordeniaPODTable),
            typeof(TordeniaPODLineTable),
            typeof(TordeniaPODImageTable),
            typeof(TordeniaOverruleTable),
            typeof(TordeniaWeighOrderTable),
            typeof(TordeniaWeighOrderLineTable),
            typeof(TordeniaItemBusinessPartnerQualityStatusTable),
            typeof(TordeniaItemWarehouseDefaultLocationTable),
            typeof(TordeniaSerialNumberPoolTable),
            typeof(TordeniaItemCustomerMinimumStockTable),
            typeof(TordeniaPickingLogisticUnitTable),
            typeof(TordeniaPickingLogisticUnitLineTable),
            typeof(TordeniaCustomizationTable),
            typeof(TordeniaCustomizationLineTable),
            typeof(TordeniaLogTimeTable),
            typeof(TordeniaFeedbackTable),
            typeof(TordeniaFeedbackConfigurationTable),
            typeof(TordeniaClientUserDefaultScaleTable),
            typeof(TordeniaUserFeedbackLinkTable),
            typeof(TordeniaUserFeedbackRecordTable),
            typeof(TordeniaParameterValueHistoryTable),
            typeof(TordeniaCycleCountLogTable),
            typeof(TordeniaCycleCountLogLineTable),
            typeof(TordeniaItemUdfAvailabilityTable)
        };

        /// <summary>
        /// The assembly is identified through the type TordeniaUser. That type has to stay in the same
        /// assembly as the table definitions it stands for.
        /// </summary>
        public static Assembly LogexDataSboAssembly { get; } = typeof(TordeniaUser).Assembly;

        /// <summary>
        /// Reads the embedded resource names of the foundation assembly once, when the type is
        /// initialized. It depends on s_foundationDataSboAssembly, which is declared earlier in
        /// this file, having been assigned first.
        /// </summary>
        private static readonly string[] m_foundationResourceNames = s_foundationDataSboAssembly.GetManifestResourceNames();
    }
}

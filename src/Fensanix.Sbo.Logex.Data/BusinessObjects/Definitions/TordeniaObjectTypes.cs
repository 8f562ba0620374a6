/*
 * Lists the type codes of the add-on's own objects and tables as string constants. Most are
 * TORDENIA_ followed by a four-character stem. A few join other codes, carry another prefix or
 * mark an operation. Being const, each value is copied into the compiled code of every caller, so
 * a changed value only takes effect once those callers are rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// Object type codes for this add-on's user-defined objects and tables. Several values are
    /// shared with TordeniaInterfaceTypeCodes, for example TORDENIA_MVHE and TORDENIA_PLHE, and must stay equal to
    /// them.
    /// </summary>
    public static class TordeniaObjectTypes
	{
        public const string TordeniaItemZoneType = "TORDENIA_ITZT";
        public const string TordeniaInventoryLockingDetail = "TORDENIA_INLD";
        public const string TordeniaInventoryLockingStatus = "TORDENIA_INLS";
        public const string TordeniaLogisticUnitID = "TORDENIA_LUID";
        public const string TordeniaMove = "TORDENIA_MVHE";
        /// <summary>
        /// Equals TordeniaInterfaceTypeCodes.MOVE_ORDER; a change here needs the same change there.
        /// </summary>
        public const string TordeniaMoveOrder = "TORDENIA_MOHE";
		/// <summary>
		/// Joins TordeniaMoveOrder, an underscore and the value of TordeniaOseWarehouseAutomation.
		/// If either part changes, this string must change with it, or it names a pair that no
		/// longer exists.
		/// </summary>
		public const string TordeniaMoveOrderFromWAL = "TORDENIA_MOHE_TORDENIA_OSWA";
        /// <summary>
        /// From here to TordeniaOseZone, and in later Ose entries such as TORDENIA_OSPL or
        /// TORDENIA_OSWR, the stem starts with OS; the two letters after it tell the kinds apart.
        /// </summary>
        public const string TordeniaOse = "TORDENIA_OSEL";
        public const string TordeniaOseBin = "TORDENIA_OSBI";
        public const string TordeniaOseCompany = "TORDENIA_OSCO";
        public const string TordeniaOseDock = "TORDENIA_OSDO";
        public const string TordeniaOsePrinter = "TORDENIA_OSPR";
        public const string TordeniaOseStorageLocationGeneral = "TORDENIA_OSSL";
        public const string TordeniaOseThinClient = "TORDENIA_OSTC";
        public const string TordeniaOseType = "TORDENIA_OSET";
        public const string TordeniaOseWarehouse = "TORDENIA_OSWH";
        public const string TordeniaOseZone = "TORDENIA_OSZO";
        public const string TordeniaPrintReportEvent = "TORDENIA_PRRP";
        public const string TordeniaPageSize = "TORDENIA_PGSZ";
        public const string TordeniaQualityStatus = "TORDENIA_QYST";
        public const string TordeniaReport = "TORDENIA_RPRT";
        public const string TordeniaReportType = "TORDENIA_RPTY";
        /// <summary>
        /// Equals TordeniaInterfaceTypeCodes.ROUTE, and its RTHE stem is reused in the interface
        /// code POD_RTHE.
        /// </summary>
        public const string TordeniaRoute = "TORDENIA_RTHE";
		public const string TordeniaPickListProposal = "TORDENIA_PLPH";
		/// <summary>
		/// Close stems such as RTHE and RTTH, or PLHE and PLPH, differ in only two letters, so a
		/// slip in one can silently point at another object.
		/// </summary>
		public const string TordeniaRouteTemplate = "TORDENIA_RTTH";
		public const string TordeniaShelfLifeItemBusinessPartner = "TORDENIA_ICSL";
        public const string TordeniaWorkflow = "TORDENIA_WOFL";
        public const string TordeniaWorkflowScript = "TORDENIA_WFSC";
        public const string TordeniaWorkflowWwf = "TORDENIA_WFWW";
		public const string TordeniaSSCC = "TORDENIA_SSCC";
		/// <summary>
		/// Equals TordeniaInterfaceTypeCodes.PICK_LIST; its PLHE stem also appears in
		/// TordeniaUndoPicking and in the interface code WA.PLHE.
		/// </summary>
		public const string TordeniaPickList = "TORDENIA_PLHE";
		public const string TordeniaDocumentLineLock = "TORDENIA_DOLL";
		public const string TordeniaReason = "TORDENIA_REAS";
		public const string TordeniaProductionOrderStepList = "TORDENIA_PSLH";
		public const string TordeniaProductionOrderPreparedComponent = "TORDENIA_POPC";
		/// <summary>
		/// Entries named Link have stems such as DLPL, LZZT, LPLM and LLPZ that follow no single
		/// pattern from their names, so look each one up rather than derive it.
		/// </summary>
		public const string TordeniaLinkSalesDeliveryNoteLinePickListLine = "TORDENIA_DLPL";
		public const string TordeniaOseProductionLine = "TORDENIA_OSPL";
		public const string TordeniaZoneType = "TORDENIA_ZOTY";
		public const string TordeniaLinkZoneZoneType = "TORDENIA_LZZT";
		public const string TordeniaQualityStatusTransition = "TORDENIA_QSTT";
		public const string TordeniaOseSiloTank = "TORDENIA_OSST";
		public const string TordeniaLinedUpLocation = "TORDENIA_LIUP";
		public const string TordeniaOseMovableLocation = "TORDENIA_OSML";
		public const string TordeniaOsePackingLine = "TORDENIA_OSPA";
		public const string TordeniaLinkPickListLastMove = "TORDENIA_LPLM";
		public const string TordeniaItemTransactionalInfo = "TORDENIA_ITRI";
		public const string TordeniaWave = "TORDENIA_WAVE";
		public const string TordeniaPickOperation = "TORDENIA_PIOP";
		public const string TordeniaSalesShipping = "TORDENIA_SSHH";
		public const string TordeniaLocationImage = "TORDENIA_LOIM";
		public const string TordeniaConfig = "TORDENIA_CNFG";
		public const string TordeniaInterfaceType = "TORDENIA_INTY";
		public const string TordeniaInterfaceMonitor = "TORDENIA_IMHE";
		public const string TordeniaCycleCountRegistration = "TORDENIA_CCRE";
		/// <summary>
		/// The CYCO stem also forms the interface code WA.CYCO; the cycle count log near the end of
		/// the class uses CCLH instead.
		/// </summary>
		public const string TordeniaCycleCount = "TORDENIA_CYCO";
		public const string TordeniaItemPackagingType = "TORDENIA_IPTY";
		public const string TordeniaItemTransactionalPackagingType = "TORDENIA_ITPT";
		public const string TordeniaTempInventoryLocking = "TORDENIA_TINL";
		public const string TordeniaPickListLock = "TORDENIA_PLLO";
		public const string TordeniaLogging = "TORDENIA_LOGG";
		public const string TordeniaDocumentStartStopTime = "TORDENIA_DSST";
		/// <summary>
		/// This and TordeniaSerialNumber equal ADVANCE_SHIPPING_NOTICE and SERIAL_NUMBER in
		/// TordeniaInterfaceTypeCodes.
		/// </summary>
		public const string TordeniaAdvanceShippingNotice = "TORDENIA_ASND";
        public const string TordeniaSerialNumber = "TORDENIA_SENU";
		public const string TordeniaSerialNumberLinkToDocument = "TORDENIA_SELD";
		public const string TordeniaWeightRegistration = "TORDENIA_WREG";
		public const string TordeniaWeightDetail = "TORDENIA_WDET";
		public const string TordeniaContainer = "TORDENIA_COHE";
		public const string TordeniaAdvanceInventoryLocking = "TORDENIA_AINL";
		public const string TordeniaWaveLock = "TORDENIA_WALO";
		public const string TordeniaQualityLog = "TORDENIA_QLOG";
		public const string TordeniaProductionOrderBatch = "TORDENIA_POBA";
		public const string TordeniaTimeRegistration = "TORDENIA_TRHE";
		/// <summary>
		/// TordeniaMoveOrderFromWAL embeds this exact string, so renaming it means changing that
		/// value too.
		/// </summary>
		public const string TordeniaOseWarehouseAutomation = "TORDENIA_OSWA";
		public const string TordeniaOseAutomatedStorage = "TORDENIA_OSAS";
		public const string TordeniaItemBatchAttribute = "TORDENIA_IBAT";
		public const string TordeniaItemWarehouseDefaultLocation = "TORDENIA_ITWL";
		public const string TordeniaItemUdfAvailability = "TORDENIA_ITUL";
		public const string TordeniaItemTransactionalBatchAttribute = "TORDENIA_ITBA";
		/// <summary>
		/// This is the only stem here that starts with a digit, 3PIC.
		/// </summary>
		public const string Tordenia3PLConfigType = "TORDENIA_3PIC";
		public const string TordeniaQualityValue = "TORDENIA_QUVA";
		public const string TordeniaTempAllowedItriKey = "TORDENIA_TAIK";
		public const string TordeniaItemAllergen = "TORDENIA_ITAL";
		public const string TordeniaLinkLocationPutAwayZone = "TORDENIA_LLPZ";
		/// <summary>
		/// This is the only value with a leading @, the form of user table names such as
		/// GS1UomTable.NAME; a code without the @ will not equal it.
		/// </summary>
		public const string TordeniaPutAwayZone = "@TORDENIA_PAZO";
		/// <summary>
		/// POD objects use PD stems, PDHE and PDIM, while the interface code POD_ROUTE is built on
		/// the route stem RTHE instead.
		/// </summary>
		public const string TordeniaPOD = "TORDENIA_PDHE";
		public const string TordeniaPODImage = "TORDENIA_PDIM";
        public const string TordeniaOseWeighingRoom = "TORDENIA_OSWR";
        public const string TordeniaOseScale = "TORDENIA_OSSC";
        public const string TordeniaWeighOrder = "TORDENIA_WOHE";
        public const string TordeniaOverrule = "TORDENIA_OVER";
		/// <summary>
		/// Built from "UNDO_" plus the pick list code. The related pick list code is TORDENIA_PLHE.
		/// </summary>
		public const string TordeniaUndoPicking = "UNDO_TORDENIA_PLHE";
		/// <summary>
		/// This and AUTO_PO are operation markers rather than TORDENIA_ table stems.
		/// </summary>
		public const string TordeniaSkipPacking = "SKIP_PACK";
		public const string TordeniaAutoSelectPO = "AUTO_PO";
		public const string TordeniaItemBusinessPartnerQualityStatus = "TORDENIA_IBPQ";
        public const string TordeniaSerialNumberPool = "TORDENIA_SNPL";
        public const string TordeniaMinimumCustomerStockLevel = "TORDENIA_ICMS";
        public const string TordeniaPickingLogisticUnit = "TORDENIA_PILU";
        public const string TordeniaOseAttributes = "TORDENIA_OSAV";
        public const string TordeniaCustomization = "TORDENIA_CUHE";
        public const string TordeniaClientUserDefaultScale = "TORDENIA_CUDS";
        /// <summary>
        /// The two BEAS_ codes use their own prefix, not TORDENIA_.
        /// </summary>
        public const string BeasQualityStatusChange = "BEAS_QC";
        public const string BeasMove = "BEAS_MV";
        /// <summary>
        /// Comes after the BEAS_ codes yet uses the usual TORDENIA_ prefix.
        /// </summary>
        public const string TordeniaCycleCountLog = "TORDENIA_CCLH";
	}
}

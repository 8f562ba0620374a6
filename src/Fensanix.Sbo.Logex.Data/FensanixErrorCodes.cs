/*
 * Defines the error numbers of the Logex data layer as named compile-time integer constants on one
 * static class, so that calling code can refer to an error by name instead of by a literal number.
 * Every value lies between 3000000 and 3000521 and rises in the order of declaration, so no two
 * names share a number. The class holds no state and has no methods. C# copies each const value
 * into the referencing code at build time, so a changed number only reaches other assemblies once
 * they are rebuilt.
 */
namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and members are reached as
    /// FensanixErrorCodes.Name. Because every member is a const int, any of them can be a case
    /// label in a switch over an error number. Such a switch compiles only while no two labels
    /// share a value, and the ascending numbering here keeps that true.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// Each code is 3000000 plus a running offset. This first one has offset 0, and the last
        /// one, NoPickingInformationFound, has offset 521. To get the offset alone, subtract the
        /// base: for ItemNotFoundWithCode, 3000058 - 3000000 = 58.
        /// </summary>
        public const int OseAlreadyExistingWithCode = 3000000;
        /// <summary>
        /// The five Ose-prefixed codes from 3000000 to 3000004 are consecutive. The test 3000000
        /// &lt;= code &amp;&amp; code &lt;= 3000004 therefore matches exactly these names and no
        /// other constant in this class.
        /// </summary>
        public const int OseNotFoundWithCode = 3000001;
        public const int OseParentNotFound = 3000002;
        public const int OseTypeCodeNotFound = 3000003;
        public const int OseTypeNotFoundWithCode = 3000004;
        public const int NoOpenPOLineFoundForItemCode = 3000005; //From here on not reused old error numbers
        /// <summary>
        /// The three placement codes from 3000006 to 3000008 are also consecutive. A range test
        /// over them catches no other constant declared here.
        /// </summary>
        public const int StorageLocationCantExistUnderOtherStorageLocation = 3000006;
        public const int WarehouseCantExistUnderOtherWarehouse = 3000007;
        public const int StorageLocationCanOnlyExistUnderWarehouse = 3000008;
        /// <summary>
        /// Numbering jumps here from 3000008 to 3000012, so no name in this class holds 3000009,
        /// 3000010 or 3000011.
        /// </summary>
        public const int InvalidBaseTypeForMakingMove = 3000012;
        /// <summary>
        /// This code is three above the previous one, so 3000013 and 3000014 are not assigned to
        /// any name here either.
        /// </summary>
        public const int DefaultPrinterAlreadyExistsForPageSize = 3000015;
        public const int WindowsPrinterNameOfPrinterIsNotFilledIn = 3000016; //empty messagebox
        public const int PageSizeCodeOfReportIsNotFilledIn = 3000017; //empty messagebox
        public const int ReportTypeCodeOfReportIsNotFilledIn = 3000018; //empty messagebox
        public const int NameOfReportIsNotFilledIn = 3000019; //empty messagebox
        public const int PathOfReportIsNotFilledIn = 3000020; //empty messagebox
        /// <summary>
        /// The value 3000021, between PathOfReportIsNotFilledIn and this constant, belongs to no
        /// name in this class.
        /// </summary>
        public const int WorkflowTypeOfWorkflowIsNotFilledIn = 3000022; //empty messagebox
        public const int ReportPathOfCompanyIsNotFilledIn = 3000023;
        public const int ReportFoundWithSamePathAndPageSize = 3000024;
        public const int WorkflowFoundWithSameType = 3000025;
        public const int GoodsReceiptLabelReportHasIncorrectReportType = 3000026; //Dynamic
        public const int OnlyOneCompanyAllowed = 3000027;
        public const int CompanyNotFound = 3000028;
        public const int GoodsReceiptLabelReportNotFound = 3000029;
        /// <summary>
        /// The numbers 3000030 to 3000032 are skipped before this code, so a check over the range
        /// 3000026 to 3000033 would also cover three numbers that no constant here uses.
        /// </summary>
        public const int BusinessPartnerWithAddressAlreadyAddedToRoute = 3000033;
        /// <summary>
        /// Move orders have five lock-related names: already locked, not found by DocEntry, cannot
        /// lock closed, cannot unlock closed, and not found. They are split across 3000034–3000035
        /// and 3000050–3000052. The same five-name pattern recurs as one unbroken run for pick-list
        /// proposals (3000064–3000068) and pick lists (3000070–3000074).
        /// </summary>
        public const int MoveOrderAlreadyLocked = 3000034;
        public const int MoveOrderNotFoundWithDocEntry = 3000035;
        /// <summary>
        /// The numbers 3000036 to 3000039 are unassigned, and the not-found codes for reports, page
        /// sizes and report types start at 3000040.
        /// </summary>
        public const int ReportNotFoundWithCode = 3000040;
        public const int PageSizeNotFoundWithCode = 3000041;
        public const int ReportTypeNotFoundWithCode = 3000042;
        public const int NameOfWorkflowIsNotFilledIn = 3000043;
        public const int WorkflowNotFoundWithCode = 3000044;
        public const int PageSizeCodeOfPrinterIsNotFilledIn = 3000045;
        public const int PutAwayOrderGeneratorNotFoundWithCode = 3000046;
        public const int PutAwayOrderGeneratorHasIncorrectExtensionType = 3000047;
        public const int AllSrcLogUnitIDsAreNotEqualOrNotFilledIn = 3000048;
        public const int AllDestLogUnitIDsAreNotEqual = 3000049;
        /// <summary>
        /// These three values, 3000050 to 3000052, follow straight on from 3000049. They complete
        /// the move-order set begun at 3000034, which shows that codes sharing a subject are not
        /// always adjacent.
        /// </summary>
        public const int CannotLockClosedMoveOrder = 3000050;
        public const int CannotUnlockClosedMoveOrder = 3000051;
        public const int MoveOrderNotFound = 3000052;
        public const int OnlyOneSSCCRowAllowed = 3000053;
        /// <summary>
        /// SSCC codes do not form one contiguous range. Besides 3000053 to 3000056 there are
        /// 3000120, 3000121, 3000136, 3000137, 3000257, 3000329 and 3000382. Code that groups all
        /// SSCC errors must list each value rather than test a single range.
        /// </summary>
        public const int CurrentSSCCNotInRange = 3000054;
        public const int CurrentSSCCTooBig = 3000055;
        public const int NoSSCCDefined = 3000056;
        public const int ShelfLifeOfItemCanNotBeNegative = 3000057; //MessageBox with validation of number
        public const int ItemNotFoundWithCode = 3000058;
        public const int BusinessPartnerNotFoundWithCode = 3000059; //Also used by GoodsReceipt
        public const int ItemCodeOfShelfLifeNotFilledIn = 3000060;
        public const int CardCodeOfShelfLifeNotFilledIn = 3000061;
        public const int ShelfLifeOfItemBusinessPartnerCanNotBeNegative = 3000062; //MessageBox with validation of number
        public const int ShelfLifeForItemBusinessPartnerAlreadyExist = 3000063;
        /// <summary>
        /// The pick-list proposal set occupies the five consecutive values 3000064 to 3000068. A
        /// range test over them matches only these names.
        /// </summary>
        public const int PickListProposalAlreadyLocked = 3000064;
        public const int PickListProposalNotFoundWithDocEntry = 3000065;
        public const int CannotLockClosedPickListProposal = 3000066;
        public const int CannotUnlockClosedPickListProposal = 3000067;
        public const int PickListProposalNotFound = 3000068;
        public const int QualityStatusNotFound = 3000069;
        /// <summary>
        /// The pick-list set uses 3000070 to 3000074 and is separated from the proposal set by
        /// QualityStatusNotFound at 3000069. A range 3000064 to 3000074 would therefore also
        /// include that quality-status code.
        /// </summary>
        public const int PickListAlreadyLocked = 3000070;
        public const int PickListNotFoundWithDocEntry = 3000071;
        public const int CannotLockClosedPickList = 3000072;
        public const int CannotUnlockClosedPickList = 3000073;
        public const int PickListNotFound = 3000074;
        public const int InvalidAddressCodeForBusinessPartner = 3000075;
        /// <summary>
        /// The free-stock codes come in two pairs: 3000076 with 3000077, and 3000078 with 3000079.
        /// Each pair sets a shortage name beside a returns-more-than-one-row name. A third one-row
        /// name, FreeStockDetailForPickListReturnsMoreThanOneRow, sits far away at 3000255.
        /// </summary>
        public const int NotEnoughFreeStockForPickList = 3000076;
        public const int FreeStockForPickListReturnsMoreThanOneRow = 3000077;
        public const int NotEnoughFreeStockByLUIDForPickList = 3000078;
        public const int FreeStockByLUIDForPickListReturnsMoreThanOneRow = 3000079;
        public const int OseStorageLocationNotFoundWithCode = 3000080;
        public const int CodeOfOseStorageLocationAndOseBaseAreDifferent = 3000081;
        public const int CodeOfOseBaseAndOseGeneralAreDifferent = 3000082;
        public const int OseDockCanNotBeAPickLocation = 3000083;
        public const int RouteTemplateNotFound = 3000084;
        public const int LogisticUnitIdentNotFoundWithKey = 3000085;
        public const int OseHasNoWarehouse = 3000086;
        public const int PickListProposalLineCanNotBeUpdated = 3000087;
        public const int PickListLineCanNotBeUpdated = 3000088;
        public const int NotSupportedBaseTypeForPickListLine = 3000089;
        public const int ConsumerTypeNotSupportedByPickListProposalLine = 3000090;
        public const int ConsumerTypeNotSupportedByMoveOrderLine = 3000091;
        public const int MoveLineCanNotBeDeleted = 3000092;
        public const int MoveLineCanNotBeUpdated = 3000093;
        public const int NotSupportedBaseTypeForMoveLine = 3000094;
        public const int ConsumerTypeNotSupportedByPickListLine = 3000095;
        public const int WrongStatusForPickListLineWithNoStorLoc = 3000096;
        public const int QuantityDocumentLineLockBecomesNegative = 3000097;
        public const int NoDocumentLineLockFound = 3000098;
        public const int NotSupportedBaseTypeForPickListProposalLine = 3000099;
        public const int WrongStatusPickList = 3000100;
        public const int UnknownPickListStatus = 3000101;
        public const int CanOnlyAddPickListLineBaseOnNotReadyPickListLine = 3000102;
        /// <summary>
        /// This code takes 3000104, so 3000103, between 3000102 and here, belongs to no name in
        /// this class.
        /// </summary>
        public const int CanOnlyDeletePickListLineThatIsNotReady = 3000104;
        public const int NotEnoughFreeStockOfLogisticCarrier = 3000105;
        public const int ShippingLabelReportHasIncorrectReportType = 3000106; //Dynamic
        public const int PickListProposalAlreadyUsed = 3000107;
        public const int CannotSetPickListLineToPicked = 3000108;
        public const int StandardLoadingDockIsNotALoadingDock = 3000109; //MessageBox because validation of CheckBox
        public const int StandardDockDoesNotExistsOrIsInactive = 3000110; //Also used when dockcode is given on Route
        public const int CannotCloseClosedRoute = 3000111;
        public const int SrcLogUnitIDNotEqualDestLogUnitID = 3000112;
        public const int LogisticCarrierNotPartOfLogisticUnitMustBeStoredOnDefaultLocation = 3000113;
        public const int LogisticCarrierPartOfLogisticUnitCanNotBeStoredOnDefaultLocation = 3000114;
        public const int ItemCanNotBeStoredOnStorageLocation = 3000115;
        public const int StorageLocationCanNotBeFoundInWarehouse = 3000116;
        public const int StorageLocationCodeLogisticCarriersNotFilledInOnWarehouse = 3000117;
        public const int ItemCanNotBeStoredOnStorageLocationForLogisticCarriers = 3000118;
        public const int NewLoadingDockDoesNotBelongToSameWarehouse = 3000119;
        public const int StartSSCCRangeIsLargerThenEndSSCCRange = 3000120; //MessageBox for CheckForEmptyFields
        public const int SSCCValueIsNotValid = 3000121;
        public const int InventoryLockingStorageLocationCodeNotFilledIn = 3000122; //MessageBox for CheckForEmptyFields
        public const int InventoryLockingLUIDNotFilledIn = 3000123; //MessageBox for CheckForEmptyFields
        public const int InventoryLockingBatchnumberNotFilledIn = 3000124; //MessageBox for CheckForEmptyFields
        public const int InventoryLockingBestBeforeDateNotFilledIn = 3000125; //MessageBox for CheckForEmptyFields
        public const int InventoryLockingItemCodeNotFilledIn = 3000126; //MessageBox for CheckForEmptyFields
        public const int InventoryLockingQualityStatusCodeNotFilledIn = 3000127; //MessageBox for CheckForEmptyFields
        public const int InventoryGroupingLevelNotSupported = 3000128; //MessageBox for CheckForEmptyFields
        public const int StorageLocationAlreadyUsed = 3000129;
        public const int ItemLabelReportHasIncorrectReportType = 3000130; //Dynamic
        public const int ItemLabelOnItemNumberOfCopiesNotCorrect = 3000131; //Dynamic
        public const int NoPrinterFoundForDeviceIDLocationCodePageSizeCode = 3000132;
        public const int ItemCodeNotFilledInOnDocumentLine = 3000133;
        /// <summary>
        /// This constant keeps the value 3000134 wherever its name is used. The uses listed in the
        /// trailing note all depend on that number staying fixed.
        /// </summary>
        public const int ItemCanNotBeMovedBecauseItIsLocked = 3000134; //Also used in Transfer Draft, Json Service and Mobile SQL.
        public const int ReasonNotFound = 3000135; //Also used in Transfer Draft and Json Service
        public const int SSCCAlreadyExistsInSystem = 3000136;
        public const int InvalidChecksumSSCC = 3000137;
        public const int ProductionLineAlreadySetForProductionOrder = 3000138;
        public const int ProductionLineNotFoundWithCode = 3000139; //Also used in Json Service
        public const int UnknownLocationForProductionLine = 3000140;
        public const int UnknownOutputLocationForProductionLine = 3000141;
        public const int LocationForProductionLineCannotBeProductionLine = 3000142;
        public const int OutputLocationForProductionLineCannotBeProductionLine = 3000143;
        /// <summary>
        /// InOrOutputLocationNotSet, at 3000144, closes the production-line location run that
        /// starts at 3000138.
        /// </summary>
        public const int InOrOutputLocationNotSet = 3000144;

        /// <summary>
        /// The blank line above does not mark a break in numbering. ZoneTypeAlreadyAdded continues
        /// at 3000145, exactly one above 3000144.
        /// </summary>
        public const int ZoneTypeAlreadyAdded = 3000145;
        public const int BinItemAlreadyAdded = 3000146;
        public const int ItemCodeOfItemZoneTypeNotFilledIn = 3000147; //MessageBox for CheckForEmptyFields
        public const int ZoneTypeCodeOfItemZoneTypeNotFilledIn = 3000148; //MessageBox for CheckForEmptyFields
        public const int ZoneTypeNotFoundWithCode = 3000149;
        public const int ItemZoneTypeAlreadyExist = 3000150;
        /// <summary>
        /// The CannotDelete codes are spread out. 3000151 to 3000155 and 3000157 to 3000160 are
        /// interrupted by FensanixStoredProcedureIsNotInstalled at 3000156, further ones sit at
        /// 3000183 to 3000186 and 3000243, and CannotDeleteSystemConfig sits at 3000204.
        /// </summary>
        public const int CannotDeletePageSizeThatIsUsedByPrinter = 3000151;
        public const int CannotDeletePageSizeThatIsUsedByReport = 3000152;
        public const int CannotDeleteZoneTypeThatIsUsedByItem = 3000153;
        public const int CannotDeleteZoneTypeThatIsUsedByZone = 3000154;
        public const int CannotDeleteReportThatIsUsedByPrintEvent = 3000155;
        public const int FensanixStoredProcedureIsNotInstalled = 3000156;
        public const int CannotDeleteQualityStatusThatIsUsedByInventory = 3000157;
        public const int CannotDeleteQualityStatusThatIsUsedByDefaultCompanyStatus = 3000158;
        public const int CannotDeleteQualityStatusThatIsUsedByDefaultItemStatus = 3000159;
        public const int CannotDeleteQualityStatusThatIsUsedByQualityStatusTransition = 3000160;
        public const int QualityStatusChangeNotAllowed = 3000161;
        public const int MoveToDifferentWarehouse = 3000162;
        public const int SiloTankItemAlreadyAdded = 3000163;
        public const int UnknownParentProductionLine = 3000164;
        public const int CanBeLinedUpLocationAlreadyAdded = 3000165;
        public const int MinimumQuantityLargerThanMaximumQuantity = 3000166;
        public const int CanBeLinedUpLocationCannotBeLinedUp = 3000167;
        public const int LocationUsedForCanBeLinedUpLocation = 3000168;
        public const int LocationUsedByProductionLine = 3000169;
        /// <summary>
        /// Stock-shortage codes appear in many places, for example 3000076, 3000105, 3000170,
        /// 3000191, 3000230, 3000240, 3000291 and 3000501. Code that reacts to every shortage must
        /// name each constant.
        /// </summary>
        public const int NotEnoughStockForConsumption = 3000170;
        public const int MoveOnPickedLuidNotAllowed = 3000171;
        public const int StepListInvalidMultipleOutputsWithSameItemCode = 3000172;
        public const int MinimumAndReplenishQuantityLargerThanMaximumQuantity = 3000173;
        public const int ExtraDbNameNotFilledIn = 3000174; //MessageBox for CheckForEmptyFields
        public const int LinkPickListLastMoveQuantityBelowZero = 3000175;
        public const int ReportFilterScriptCompileError = 3000176;
        public const int ReportFilterScriptExecuteError = 3000177;
        public const int CannotUpgradeDBVersionOpenPickList = 3000178;
        public const int QuantityPerUomOrUomMayNotBeDifferentBetweenPicklistLineAndMoveLine = 3000179;
        public const int QuantityPerUomOrUomMayNotBeDifferentBetweenMoveOrderLineAndMoveLine = 3000180;
        public const int UnknownRestLocationForProductionLine = 3000181;
        public const int RestLocationForProductionLineCannotBeProductionLineItself = 3000182;
        public const int CannotDeleteReasonThatIsUsedByPickList = 3000183;
        public const int CannotDeleteReasonThatIsUsedByRoute = 3000184;
        public const int CannotDeleteReasonThatIsUsedByPurchaseReturn = 3000185;
        public const int CannotDeleteReasonThatIsUsedBySalesReturn = 3000186;
        public const int StandardDockNotDestinationForPickingOrDoesNotExists = 3000187; //MessageBox because validation of CheckBox
        public const int DestinationIsNotDestinationForPickingOrDoesNotExists = 3000188; //MessageBox because validation of CheckBox
        public const int WorkflowNotFoundWithName = 3000189;
        public const int PickListStilOpenWhenClosingPickListProposal = 3000190;
        /// <summary>
        /// NotEnoughFreeStock, at 3000191, is the one shortage name here without a qualifier. Its
        /// value still differs from the more specific ones at 3000076, 3000078 and 3000501, so
        /// comparing against it alone will not catch those.
        /// </summary>
        public const int NotEnoughFreeStock = 3000191;
        public const int QuantityOnProposalLineMoreThanOrderedQuantity = 3000192;
        public const int CannotCloseWaveWithOpenPickList = 3000193;
        public const int WaveAlreadyLocked = 3000194;
        public const int CannotLockClosedWave = 3000195;
        public const int WaveNotFound = 3000196;
        /// <summary>
        /// UnexpectedError holds the ordinary value 3000197, in the middle of the list rather than
        /// at a boundary such as 3000000. A range check over the block therefore cannot set it
        /// apart from specific errors; compare against this constant directly.
        /// </summary>
        public const int UnexpectedError = 3000197;
        public const int RouteLineOpenWhenClosingPickListProposal = 3000198;
        public const int PickListProposalClosedWhenCreatingPickList = 3000199;
        public const int QuantityNotRoundedCorrectly = 3000200;
        public const int QuantityToReleaseForPickListNotComplete = 3000201;
        public const int QualityStatusCodeNotAllowedOnProductionLine = 3000202;
        public const int InactiveStorageLocationUsedForInventory = 3000203;
        public const int CannotDeleteSystemConfig = 3000204;
        public const int FileNotFound = 3000205;
        public const int NoShipToAddressFoundForBP = 3000206;
        public const int IncorrectCountryImportedShipToAddressFoundForBP = 3000207;
        public const int IncorrectZipCodeImportedShipToAddressFoundForBP = 3000208;
        public const int IncorrectStreetImportedShipToAddressFoundForBP = 3000209;
        public const int IncorrectCityImportedShipToAddressFoundForBP = 3000210;
        public const int ItemCanNotBeStoredOnStorageLocationForReturnableItems = 3000211;
        public const int AnotherProductionOrderActiveOnProductionLine = 3000212;
        public const int StillItemsToLineUp = 3000213;
        public const int EndlessLoopDetected = 3000214;
        public const int CannotFindProductionOrderForIngredientThatNeedsToBeProduced = 3000215;
        public const int DifferentWarehousesWhenCreatingWave = 3000216;
        public const int RestLocationForProductionLineCannotBeProductionLine = 3000217;
        public const int MoveFromOrToLostAndFoundLocationOnlyAllowedForTypeCycleCounting = 3000218;
        public const int LockedLocationCannotBeLockedByAnotherUser = 3000219;
        public const int SkippingCountIsNotAllowed = 3000220;
        public const int UnknownCycleCountType = 3000221;
        public const int StorageLocationCanNotBeTheLostAndFoundLocationInWarehouse = 3000222;
        public const int CannotMoveFromOrToLockedLocation = 3000223;
        public const int LostAndFoundLocationCannotBePickLocation = 3000224;
        public const int InactiveStorageLocationUsedForLostAndFound = 3000225;
        public const int InactiveStorageLocationUsedForLogisticCarriers = 3000226;
        public const int InactiveStorageLocationUsedForReturnableItems = 3000227;
        public const int NoLostAndFoundLocationSet = 3000228;
        public const int CountedLocationCannotBeProcessedBecauseActivePicklistLocksStock = 3000229;
        public const int NotEnoughStockToPerformIssue = 3000230;
        public const int DuplicatedBarcodeInItemPackagingType = 3000231;
        public const int DuplicatedBarcodeInItem = 3000232;
        /// <summary>
        /// The TempInventoryLocking names use 3000233 to 3000237 for five fields. None of them
        /// pairs with InventoryLockingLUIDNotFilledIn at 3000123, so mapping between the two sets
        /// by position would misalign after the item-code entry.
        /// </summary>
        public const int TempInventoryLockingStorageLocationCodeNotFilledIn = 3000233;
        public const int TempInventoryLockingBatchnumberNotFilledIn = 3000234;
        public const int TempInventoryLockingBestBeforeDateNotFilledIn = 3000235;
        public const int TempInventoryLockingItemCodeNotFilledIn = 3000236;
        public const int TempInventoryLockingQualityStatusCodeNotFilledIn = 3000237;
        public const int PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument = 3000238;
        public const int ContactPersonNotFound = 3000239;
        public const int NotEnoughFreeStockToChangeBatchNumberForPickList = 3000240;
        public const int ChangingBatchNumberForPickListIsNotAllowedBecauseOtherBatchIsAlreadyPicked = 3000241;
        public const int CannotPackQuantity = 3000242;
        public const int CannotDeleteItemPackagingTypeBecauseItIsUsed = 3000243;
        public const int InvalidQuantityOrPrice = 3000244; //Handy Production Order Charges
        public const int PackagingTypeAlreadyUsedAsUOM = 3000245;
        public const int WarehouseTransferNotAllowed = 3000246;
        public const int WarehouseNotFilledIn = 3000247;
        public const int LocationNotAllowed = 3000248;
        public const int ItriShouldBeSetForStockLevelDetail = 3000249;
        public const int ItriCannotBeSet = 3000250;
        public const int ItriDoesNotBelongToItem = 3000251;
        public const int AllDestinationLocationsShouldBeTheSame = 3000252;
        public const int AllDestinationLUIDsShouldBeTheSame = 3000253;
        public const int CombinationSupplierPalletNumberItemBatchDoesNotExist = 3000254;
        public const int FreeStockDetailForPickListReturnsMoreThanOneRow = 3000255;
        public const int NotSupportedObjectTypeForLookUp = 3000256;
        public const int LoadedSSCCCannotBeMoved = 3000257;
        public const int SAPCrystalReportsNotFound = 3000258;
        public const int AutoLineUpNoLocationFound = 3000259;
        public const int ItriShouldBeSetForItem = 3000260;
        public const int SerialNumberNotValidForPickList = 3000261;
        public const int SerialNumberAlreadyLinkedToPickList = 3000262;
        public const int NotSupportedObjectTypeForLineLookUp = 3000263;
        /// <summary>
        /// Four declarations here omit the space before the equals sign. C# ignores that
        /// whitespace, so the values 3000264 to 3000267 still follow the running order.
        /// </summary>
        public const int SerialNumberAlreadyInStock= 3000264;
        public const int SerialNumberQuantityDoesNotMatch= 3000265;
        public const int SerialNumberForRangeShouldBeNumeric= 3000266;
        public const int SerialNumberInStockWithAnotherItri= 3000267;
        public const int ItemCodeNotFilledIn = 3000268;
        public const int SerialNumberInStockWithAnotherWhs = 3000269;
        public const int SerialNumberNotValidForMove = 3000270;
        public const int PickListLinesAlreadyShipped = 3000271;
        public const int SerialNumberNotValid = 3000272;
        public const int MaximumSerialNumberInStockIsReached = 3000273;
        public const int ItemDoesNotSupportSerialNumbers = 3000274;
        public const int LocationIsRequired = 3000275;
        public const int SerialNumberNotLinkedToDocument = 3000276;
        public const int ItriNotFound = 3000277;
        public const int SerialNumbersCannotBeLinkedToMoveOrderWhenNoSerialNumbersNeedToBeAsked = 3000278;
        public const int QuantityOnProposalCannotExceedTheOpenQuantityOnInvoice = 3000279;
        public const int OSEStorageLocationCannotChangeWarehouse = 3000280;
        public const int SerialNumbersCannotBeLinkedToMoveWhenNoSerialNumbersNeedToBeAsked = 3000281;
        public const int BaseDocumentUsedInOtherContainer = 3000282;
        public const int SerialNumberRangeNotFound = 3000283;
        public const int BaseDocumentUsedMoreThanOnceInContainer = 3000284;
        public const int QualityStatusCodeNotAllowed = 3000285;
        public const int ReceivingMoreThanOrderedNotAllowed = 3000286;
        public const int WaveItemAlreadyLocked = 3000287;
        public const int UnableToPickFullQuantity = 3000288;
        public const int DocumentHasNoLines = 3000289;
        public const int FormatBatchNuberGeneratorFailed = 3000290;
        public const int NotEnoughFreeStockAdHocAlternatePicking = 3000291;
        public const int NotEnoughFreeLockingsAdHocAlternatePicking = 3000292;
        public const int CombinationLockedLUIDNeededLUIDDoesNotExist = 3000293;
        public const int NeededLUIDForProposalIsLocked = 3000294;
        public const int LUIDShouldBeSetForSerialNumberTrackingLocation = 3000295;
        public const int LUIDShouldNotBeSetForSerialNumberWithoutTrackingLocation = 3000296;
        public const int SerialNumberInStockWithAnotherLUID = 3000297;
        public const int SerialNumbersCanOnlyBeLinkedToOpenUnchangedDocument = 3000298;
        public const int SerialNumbersLinkedMoreThanQuantityOnDocument = 3000299;
        public const int ProductionOrderCannotBeStartedBeforeWeighingComponents = 3000300;
        public const int SerialNumberDoesNotMatchFormat = 3000301;
        public const int SerialNumberLinkDataIncorrect = 3000302;
        public const int SerialNumbersLinkedToPickListButScannedSerialNumberNotInList = 3000303;
        public const int SerialNumbersLinkedToPickListSoNoConsolidationIsAllowed = 3000304;
        public const int LinkedSerialNumbersDoNotMatchLockedQuantity = 3000305;
        public const int SerialNumberInStockNotAllowedWhenCreatingNewStock = 3000306;
        public const int SerialNumberWasNotPartOfBaseDocument = 3000307;
        public const int SerialNumberMoveToOtherLUIDNotAllowedBecauseOfLink = 3000308;
        public const int SerialNumberLinkMultipleBatchesNotAllowed = 3000309;
        public const int SerialNumberLinkCannotBeMoreThanOpenQuantity = 3000310;
        public const int LinkedSerialNumbersDoNotMatchDocumentQuantity = 3000311;
        public const int QualityStatusCodeNotAllowedOnPickLocation = 3000312;
        public const int StorageLocationsCanNotBeMovedToAnotherWarehouseWhileHavingInventory = 3000313;
        public const int StorageLocationsCanNotBeMovedToAnotherWarehouseWhileReferencedByCurrentWarehouse = 3000314;
        public const int SerialNumberLinkAlreadyLinkedToDocument = 3000315;
        public const int SerialNumberForRangeAmountDigitsShouldBeEqual = 3000316;
        public const int SerialNumberForRangePrefixDoesNotMatch = 3000317;
        public const int SerialNumberImportCountIncorrect = 3000318;
        public const int BBDCannotBeChangedDuplicateBatchFound = 3000319;
        public const int StopTimeRegistrationIncorrectBaseDocument = 3000320;
        public const int NotSupportedBaseTypeForObject = 3000321;
        public const int UnknownInputLocationForLocation = 3000322;
        public const int InputOutputLocationNotSet = 3000323;
        public const int InputLocationsAreTheSame = 3000324;
        public const int InternalBatchNumberCannotBeChangedDuplicateBatchFound = 3000325;
        public const int UnknownOutputLocationForLocation = 3000326;
        public const int OutputAndInputLocationsAreTheSame = 3000327;
        public const int LoadingMoreThanWhatIsAllowed = 3000328;
        public const int PickedSSCCCannotBeMovedToWAL = 3000329;
        /// <summary>
        /// The thirteen values from 3000330 to 3000342 each name a warehouse-automation location
        /// rule, so 3000330 &lt;= code &amp;&amp; code &lt;= 3000342 matches exactly them. The
        /// related direct-move and transfer codes at 3000344 to 3000347 come after
        /// CannotClosePickList at 3000343.
        /// </summary>
        public const int LogisticCarriersStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation = 3000330;
        public const int LostAndFoundStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation = 3000331;
        public const int ReturnableItemStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation = 3000332;
        public const int LocationForProductionLineCannotExistAsLocationForWarehouseAutomation = 3000333;
        public const int OutputLocationForProductionLineCannotExistAsLocationForWarehouseAutomation = 3000334;
        public const int RestLocationForProductionLineCannotExistAsLocationForWarehouseAutomation = 3000335;
        public const int InputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse = 3000336;
        public const int InputLocationForWarehouseAutomationCannotExistAsLocationForProductLine = 3000337;
        public const int InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForWarehouse = 3000338;
        public const int InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForProductLine = 3000339;
        public const int OutputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse = 3000340;
        public const int OutputLocationForWarehouseAutomationCannotExistAsLocationForProductLine = 3000341;
        public const int StorageLocationCodeForPickListLineCannotExistAsLocationForWarehouseAutomation = 3000342;
        public const int CannotClosePickList = 3000343;
        public const int DirectMoveToWALocationIsNotAllowed = 3000344;
        public const int DirectMoveFromWALocationIsNotAllowed = 3000345;
        public const int MoveToInputWithBoxRequiresBoxCode = 3000346;
        public const int WhsTransferOrderDoesNotAllowMoveToFromWALocation = 3000347;
        public const int PickListAlreadyLockedForPacking = 3000348;
        public const int PickListProposalForMoveNeedsMoveToLocations = 3000349;
        public const int MixedProposalTypesWhenCreatingWave = 3000350;
        public const int AllMoveOrderLinesShouldHaveTheSameSourceStorageLocation = 3000351;
        public const int QuantityPackedMoreThanQuantityPicked = 3000352;
        public const int PickingPickListLineAlreadyPicked = 3000353;
        public const int CannotCreatePickListProposalForFrozenBusinessPartner = 3000354;
        public const int CannotCreatePickListForFrozenBusinessPartner = 3000355;
        public const int PickListProposalCanOnlyBeCreatedIfWarehouseIsSet = 3000356;
        public const int PickListProposalCanOnlyBeCreatedIfProductionLineIsSet = 3000357;
        public const int PickListForProductionNotForCompleteQuantity = 3000358;
        public const int PickListForProductionNotReleased = 3000359;
        public const int DifferentPickObjectTypesWhenCreatingWave = 3000360;
        public const int SboWarehouseAssignedMustBeUnique = 3000361;
        /// <summary>
        /// The ASN codes 3000362 to 3000365 are continued by 3000372. The six batch and
        /// best-before-date presence codes at 3000366 to 3000371 lie between them, so a range
        /// 3000362 to 3000372 would include those six as well.
        /// </summary>
        public const int CannotProcessASNMessageForClosedLines = 3000362;
        public const int CannotProcessASNMessageForNotExistingDocEntries = 3000363;
        public const int CannotProcessASNMessagSupplierPalletNumberAlreadyHasStock = 3000364;
        public const int CannotProcessASNMessageForNotExistingDocEntriesOrLineNums = 3000365;
        /// <summary>
        /// These six codes form three pairs in which the even value names a required value that was
        /// not provided and the odd value names a value provided where none applies. For example,
        /// 3000366 and 3000367 cover the batch number, and 3000370 and 3000371 cover the
        /// best-before date.
        /// </summary>
        public const int ItemHasBatchnumberNoBatchnumberProvided = 3000366;
        public const int ItemHasNoBatchnumberBatchnumberProvided = 3000367;
        public const int ItemHasInternalBatchnumberNoInternalBatchnumberProvided = 3000368;
        public const int ItemHasNoInternalBatchnumberInternalBatchnumberProvided = 3000369;
        public const int ItemHasBBDNoBBDProvided = 3000370;
        public const int ItemHasNoBBDBBDProvided = 3000371;
        public const int CannotProcessASNMessageIfTotalQtyInASNExceedsOrderQty = 3000372;
        public const int ItemNotFoundInDocument = 3000373;
        public const int ProductLineNeedsToBeSet = 3000374;
        public const int CannotUseLuidWithStockAsMasterLuid = 3000375;
        public const int CannotUseSubLuidAsMasterLuid = 3000376;
        /// <summary>
        /// CannotUseLuidWithStockAsMasterLuid, CannotUseSubLuidAsMasterLuid, this code and the next
        /// one run from 3000375 to 3000378. The later master-LUID codes at 3000397, 3000407 and
        /// 3000408 to 3000411 stand apart from them.
        /// </summary>
        public const int CannotMoveStockToMasterLuid = 3000377;
        public const int MoveOfMasterLogisticUnitCanOnlyBeFull = 3000378;
        public const int BatchAttributeValueNotInCorrectFormat = 3000379;
        public const int QuantityUom2ShouldBeSetForCatchWeightItem = 3000380;
        public const int SboWarehouseDoesNotExist = 3000381;
        public const int PackedSSCCCannotBeMovedToAnotherWarehouse = 3000382;
        public const int ProductionOrderIsNotDissasembly = 3000383;
        public const int LocationHasStockWithQualityStatusThatIsNotAllowed = 3000384;
        public const int QualityValueNotInCorrectFormat = 3000385;
        public const int QualityValueNotInValidValueList = 3000386;
        public const int DestinationLocationForPickListNotFound = 3000387;
        public const int ExtensionIsNotSet = 3000388;
        public const int BatchNumberNotFound = 3000389;
        public const int InvalidQuantityForBatch = 3000390;
        public const int TotalNeededColumnNotEqualsZero = 3000391;
        public const int WrongStatusPickListLineForQuantity = 3000392;
        public const int SetCustomerCollectIsNotAllowed = 3000393;
        public const int QuantityUom2CannotBeSetForNonCatchWeightItem = 3000394;
        public const int PickListWarehouseDoesNotMatchRouteWarehouse = 3000395;

        /// <summary>
        /// The blank line above is again no numbering break.
        /// BatchNotAllowedForBatchAttributesForPicking continues at 3000396, one above
        /// PickListWarehouseDoesNotMatchRouteWarehouse at 3000395.
        /// </summary>
        public const int BatchNotAllowedForBatchAttributesForPicking = 3000396;
        public const int CannotMoveSubLUIDOutOfPackedMasterLUID = 3000397;
        public const int DuplicatePutAwayZoneOnOSE = 3000398;
        public const int DuplicatePutAwayZoneSequenceOnOSE = 3000399;
        public const int SerialNumberQuantityDoesNotMatchLinkQuantity = 3000400;
        public const int ProductionOrderLineNotFound = 3000401;
        public const int WorkflowNotSelected = 3000402;
        public const int QuantityTooSmallToHaveQuantityUom2ForCatchWeightItem = 3000403;
        public const int SerialNumbersDoNotExist = 3000404;
        public const int SerialNumbersAlreadyUsed = 3000405;
        public const int CycleCountProcessNoPrice = 3000406;
        public const int CannotMoveNoLUIDToMasterLUID = 3000407;
        public const int MoveOrderSourceMasterLUIDNotAllowedForStockLevel = 3000408;
        public const int MoveOrderSourceMasterLUIDMandatory = 3000409;
        public const int MoveOrderMasterLUIDFieldShouldBeEmpty = 3000410;
        public const int MoveOrderDuplicatedMasterLUID = 3000411;
        public const int ContainerHasOrdersFromDifferentBusinessPartners = 3000412;
        public const int ContainerCardCodeCannotBeEnteredForRoute = 3000413;
        /// <summary>
        /// The catch-weight codes are not adjacent. They sit at 3000380, 3000394, 3000403 and here
        /// at 3000414, so each has to be named on its own.
        /// </summary>
        public const int WeightForCatchWeightIsNotWithinTolerance = 3000414;
        public const int ContainerQuantityPerUomDifferent = 3000415;
        public const int ContainerOpenQuantityExceeded = 3000416;
        public const int SerialNumberNotInStock = 3000417;
        public const int WorkflowAlreadyExists = 3000418;
        public const int QuantityAndNumberOfUomDecimalsAreNotCompatibleForPickListProposalLine = 3000419;
        public const int LocationForWeighingRoomCannotBeWeighingRoom = 3000420;
        public const int UnknownLocationForWeighingRoom = 3000421;
        public const int LocationForWeighingRoomCannotExistAsLocationForWarehouseAutomation = 3000422;
        public const int ConsumerTypeNotSupportedByWeighOrderLine = 3000423;
        public const int UndoPickingIncorrectPickListLineStatus = 3000424;
        public const int TrackNoTooLong = 3000425;
        public const int CurrentStockMoreThanMaxQuantity = 3000426;
        public const int CurrentStockLessThanMinQuantity = 3000427;
        public const int UndoPickingSerialNumberMoveNotAllowedBecauseNOLinkedPicklist = 3000428;
        public const int AnotherUserCreatedProposalForSameSalesOrderSameTime = 3000429;
        public const int QuantityShouldBeANonNegativeNumber = 3000430;
        public const int CashRegisterPackingNotEnoughFreeStockForScannedBarcodes = 3000431;
        public const int CashRegisterPackingNotEnoughFreeStockForSerialNumber = 3000432;
        /// <summary>
        /// NoMatchingRecordsFound at 3000433 ends its run, and the next block after the blank line
        /// starts right at 3000434 with no gap.
        /// </summary>
        public const int NoMatchingRecordsFound = 3000433;

        public const int AllTheFieldsAreMandatory = 3000434; //for Generating Serial Numbers
        public const int FieldIsMandatory = 3000435;
        /// <summary>
        /// The run 3000434 to 3000458 is one unbroken sequence of 25 values. Reordering names
        /// inside it or inserting one without renumbering would give two names the same number or
        /// leave a hole.
        /// </summary>
        public const int ObjectIsClosed = 3000436;
        public const int DoesntStartWithPrefix = 3000437;
        public const int DoesntEndWithSuffix = 3000438;
        public const int IsShorterThanLength = 3000439;
        public const int IsLongerThanLength = 3000440;
        public const int ContainsDisallowedCharacters = 3000441;
        public const int NotEnoughSerialNumberForLength = 3000442;
        public const int SumOfPrefixSuffixLengthsIsGreaterOrEqualToTotalLength = 3000443;
        public const int NumberOfSerialNumbersShouldBeMoreThanZero = 3000444;
        public const int DuplicatedSerialNumbersInTheFile = 3000445;
        public const int SerialNumberMayOnlyContainDigitsAndCapitalLetters = 3000446;
        public const int SerialNumberAlreadyExistsCantBeImported = 3000447;
        public const int NotEnoughSerialNumbersInThePool = 3000448;
        public const int NumberOfSelectedLinesForLuidDoesntMatchTheTordeniaQuantityOfTheDocumentLine = 3000449;
        public const int NumberOfSelectedLinesForBatchNumberDoesntMatchTheTordeniaQuantityOfTheDocumentLine = 3000450;
        public const int NumberOfSelectedLinesDoesntMatchTheQuantityOfTheDocumentLine = 3000451;
        public const int SerialNumberIsReservedForAnotherDocument = 3000452;
        public const int SerialNumberIsNotAvailable = 3000453;
        public const int SerialNumberIsAlreadyInPool = 3000454;
        public const int NoRowSelected = 3000455;
        public const int DuplicatedVerificationCodeFound = 3000456;
        public const int CodeUsedAsVerificationCode = 3000457;
        public const int BusinessObjectHasNoRows = 3000458;

        /// <summary>
        /// Numbering resumes at 3000459 after the blank line, directly following
        /// BusinessObjectHasNoRows at 3000458.
        /// </summary>
        public const int OseAttributeValueNotInCorrectFormat = 3000459;
        public const int OseAttributeValueNotInValidValueList = 3000460;
        public const int OseAttributeCannotBeDeletedBecauseOfParent = 3000461;
        public const int DefaultInputLocationIsNotCorrect = 3000462;
        public const int FoldersAreNotCorrectlySet = 3000463;
        public const int InputLocationMustBeDefined = 3000464;
        public const int BinIsUsedInASRS = 3000465;
        public const int LocationIsAlreadyAdded = 3000466;

        /// <summary>
        /// BatchNumberNotFoundForItem, at 3000467, is the highest value before the jump to 3000501.
        /// That jump leaves 3000468 to 3000500 unused by any name in this class.
        /// </summary>
        public const int BatchNumberNotFoundForItem = 3000467;

		/// <summary>
		/// The six InventoryLocking_ names fill 3000501 to 3000506, and the codes below them
		/// continue at 3000507. A seventh value added to this run would collide with
		/// CannotUpdateClosedPickList unless it took an unused number such as one between 3000468
		/// and 3000500.
		/// </summary>
		public const int InventoryLocking_NotEnoughFreeStock = 3000501;
		public const int InventoryLocking_MultipleSalesDocumentsFilledIn = 3000502;
		public const int InventoryLocking_NoOpenSalesOrderLineNotFound = 3000503;
		public const int InventoryLocking_NoOpenSalesInvoiceLineNotFound = 3000504;
		public const int InventoryLocking_NoCardCode = 3000505;
		public const int InventoryLocking_QuantityToLockTooLarge = 3000506;

        /// <summary>
        /// CannotUpdateClosedPickList starts at 3000507, directly after the last InventoryLocking_
        /// value 3000506. The pick-list update and picking codes then run without gaps to 3000521.
        /// </summary>
        public const int CannotUpdateClosedPickList = 3000507;
        public const int CannotUpdatePickList = 3000508;
        public const int CannotChangeDestLocationForProductionPickList = 3000509;
        public const int InvalidDestLocationForPickList = 3000510;
        public const int AnotherUserChangedThePickList = 3000511;
        public const int NoOpenPickListLineFoundToUpdate = 3000512;
        public const int PickingQuantityDiscrepancy = 3000513;
        public const int CannotPickBecauseOfLineStatus  = 3000514;
            
        /// <summary>
        /// The blank line above is once more no break in numbering. CannotOverpickPickListLine
        /// continues at 3000515, one above 3000514.
        /// </summary>
        public const int CannotOverpickPickListLine = 3000515;
        public const int CannotSkipPickListLineWhichIsAlreadyPicked = 3000516;
        public const int CannotUpdateMultiplePickListLines = 3000517;
        public const int NoValidQuantityForPicking = 3000518;
        /// <summary>
        /// The two skip-picking reason codes are adjacent: 3000519 for a missing reason code and
        /// 3000520 for missing free text. A caller that needs either one can test for both values.
        /// </summary>
        public const int SkipPickingMissingReasonCode = 3000519;
        public const int SkipPickingMissingReasonFreeText = 3000520;
        /// <summary>
        /// This is the highest value, 3000521, so a new constant following the running order would
        /// take 3000522. Such values stay far below the int limit of 2147483647, so no numbering
        /// here can overflow.
        /// </summary>
        public const int NoPickingInformationFound = 3000521;
    }
}

// Stand-in for the ERP host's DI API: its enumerations, with the members the code uses. Where the code
// stores a value or compares it with the database (object types, languages, yes/no), the member has the
// host's number; the others only need to be distinct.
namespace SAPbobsCOM
{
    /// <summary>Object types; the numbers are the host's object type codes (ObjType in its tables).</summary>
    public enum BoObjectTypes
    {
        boObjectTypeNULL = -1,
        oChartOfAccounts = 1,
        oBusinessPartners = 2,
        oItems = 4,
        oPriceLists = 6,
        oSpecialPrices = 7,
        oUsers = 12,
        oInvoices = 13,
        oCreditNotes = 14,
        oDeliveryNotes = 15,
        oReturns = 16,
        oOrders = 17,
        oPurchaseInvoices = 18,
        oPurchaseCreditNotes = 19,
        oPurchaseDeliveryNotes = 20,
        oPurchaseReturns = 21,
        oPurchaseOrders = 22,
        oQuotations = 23,
        oIncomingPayments = 24,
        oVendorPayments = 46,
        oShippingTypes = 49,
        oInventoryGenEntry = 59,
        oInventoryGenExit = 60,
        oWarehouses = 64,
        oProductTrees = 66,
        oStockTransfer = 67,
        oAlternateCatNum = 73,
        oDrafts = 112,
        oUserFields = 152,
        oUserTables = 153,
        oPickLists = 156,
        oQueryCategories = 163,
        oFormattedSearches = 170,
        oAttachments2 = 221,
        oUserQueries = 171,
        oProductionOrders = 202,
        oUserObjectsMD = 206,
        oUserPermissionTree = 231,
        oStockTaking = 250,
        BoRecordset = 300,
        oUserLanguages = 301,
        BoBridge = 305,
        oBridge = BoBridge,
        oInventoryTransferRequest = 1250000001,
        oStockTransferRequest = oInventoryTransferRequest,
    }

    public enum BoYesNoEnum
    {
        tNO = 0,
        tYES = 1,
    }

    /// <summary>Languages; the numbers are the host's language codes, as the UI API's BoLanguages has them.</summary>
    public enum BoSuppLangs
    {
        ln_Null = -1,
        ln_Hebrew = 1,
        ln_Spanish_Ar = 2,
        ln_English = 3,
        ln_Polish = 5,
        ln_English_Sg = 6,
        ln_Spanish_Pa = 7,
        ln_English_Gb = 8,
        ln_German = 9,
        ln_Serbian = 10,
        ln_Danish = 11,
        ln_Norwegian = 12,
        ln_Italian = 13,
        ln_Hungarian = 14,
        ln_Chinese = 15,
        ln_Dutch = 16,
        ln_Finnish = 17,
        ln_Greek = 18,
        ln_Portuguese = 19,
        ln_Swedish = 20,
        ln_English_Cy = 21,
        ln_French = 22,
        ln_Spanish = 23,
        ln_Russian = 24,
        ln_Spanish_La = 25,
        ln_Czech_Cz = 26,
        ln_Slovak_Sk = 27,
        ln_Korean_Kr = 28,
        ln_Portuguese_Br = 29,
        ln_Japanese_Jp = 30,
        ln_Turkish_Tr = 31,
        ln_Arabic = 32,
        ln_Ukrainian_Ua = 33,
        ln_TrdtnlChinese_Hk = 35,
    }

    public enum BoDataServerTypes
    {
        dst_MSSQL = 1,
        dst_DB_2 = 2,
        dst_SYBASE = 3,
        dst_MSSQL2005 = 4,
        dst_MAXDB = 5,
        dst_MSSQL2008 = 6,
        dst_MSSQL2012 = 7,
        dst_MSSQL2014 = 8,
        dst_HANADB = 9,
        dst_MSSQL2016 = 10,
        dst_MSSQL2017 = 11,
        dst_MSSQL2019 = 15,
        dst_MSSQL2022 = 16,
    }

    public enum BoFieldTypes
    {
        db_Alpha = 0,
        db_Memo = 1,
        db_Numeric = 2,
        db_Date = 3,
        db_Float = 4,
    }

    /// <summary>Field sub types; the numbers are the characters the host stores for them.</summary>
    public enum BoFldSubTypes
    {
        st_None = 0,
        st_Phone = 35,
        st_Percentage = 37,
        st_Address = 63,
        st_Link = 66,
        st_Image = 73,
        st_Measurement = 77,
        st_Price = 80,
        st_Quantity = 81,
        st_Rate = 82,
        st_Sum = 83,
        st_Time = 84,
    }

    public enum BoWfTransOpt
    {
        wf_RollBack = 0,
        wf_Commit = 1,
    }

    public enum BoXmlExportTypes
    {
        xet_AllNodes = 0,
        xet_ValidNodesOnly = 1,
        xet_NodesAsProperties = 2,
        xet_ExportImportMode = 3,
    }

    public enum BoCardTypes
    {
        cCustomer = 0,
        cSupplier = 1,
        cLid = 2,
    }

    public enum BoDocSpecialLineType
    {
        dslt_Text = 0,
        dslt_Subtotal = 1,
        dst_Text = dslt_Text,
    }

    public enum BoStatus
    {
        bost_Open = 0,
        bost_Close = 1,
        bost_Paid = 2,
        bost_Delivered = 3,
    }

    public enum BoDocumentStatus
    {
        bost_Open = 0,
        bost_Close = 1,
    }

    public enum BoDefaultBatchStatus
    {
        dbs_Released = 0,
        dbs_NotAccessible = 1,
        dbs_Locked = 2,
        dbsReleased = dbs_Released,
        dbsLocked = dbs_Locked,
    }

    public enum BoAdEpnsTaxTypes
    {
        aext_NormalTax = 0,
        aext_NoTax = 1,
        aext_UseTax = 2,
    }

    /// <summary>Date templates; the numbers are the host's date format codes.</summary>
    public enum BoDateTemplate
    {
        dt_DDMMYY = 0,
        dt_DDMMCCYY = 1,
        dt_MMDDYY = 2,
        dt_MMDDCCYY = 3,
        dt_CCYYMMDD = 4,
        dt_DDMonthYYYY = 5,
        dt_YYMMDD = 6,
    }

    public enum BoTimeTemplate
    {
        tt_24H = 0,
        tt_12H = 1,
    }

    public enum BoIssueMethod
    {
        im_Backflush = 0,
        im_Manual = 1,
    }

    public enum BoManageMethod
    {
        bomm_OnEveryTransaction = 0,
        bomm_OnReleaseOnly = 1,
    }

    public enum BoTransactionTypeEnum
    {
        botrntComplete = 0,
        botrntReject = 1,
    }

    public enum BoUPTOptions
    {
        bou_FullReadNone = 0,
        bou_FullNone = 1,
        bou_ReadNone = 2,
        bou_FullRead = 3,
    }

    public enum BoPermission
    {
        boper_Full = 0,
        boper_ReadOnly = 1,
        boper_None = 2,
    }

    public enum BoAddressType
    {
        bo_ShipTo = 0,
        bo_BillTo = 1,
    }

    public enum BoUTBTableType
    {
        bott_NoObject = 0,
        bott_MasterData = 1,
        bott_MasterDataLines = 2,
        bott_Document = 3,
        bott_DocumentLines = 4,
        bott_NoObjectAutoIncrement = 5,
    }

    public enum BoUDOObjType
    {
        boud_MasterData = 0,
        boud_Document = 1,
    }

    public enum BoProductionOrderStatusEnum
    {
        boposPlanned = 0,
        boposReleased = 1,
        boposClosed = 2,
        boposCancelled = 3,
    }

    public enum BoProductionOrderTypeEnum
    {
        bopotStandard = 0,
        bopotSpecial = 1,
        bopotDisassembly = 2,
    }

    public enum BoItemTreeTypes
    {
        iNotATree = 0,
        iAssemblyTree = 1,
        iSalesTree = 2,
        iProductionTree = 3,
        iTemplateTree = 4,
        iIngredient = 5,
    }

    public enum BoProductionOrderOriginEnum
    {
        bopooManual = 0,
        bopooMRP = 1,
        bopooSalesOrder = 2,
    }

    /// <summary>Kinds of production order lines; the numbers are the host's object type codes of items and resources.</summary>
    public enum ProductionItemType
    {
        pit_Text = -18,
        pit_Item = 4,
        pit_Resource = 290,
    }

    /// <summary>The base document of an inventory transfer line.</summary>
    public enum InvBaseDocTypeEnum
    {
        Default = 0,
        Empty = 1,
        PurchaseDeliveryNotes = 2,
        InventoryGeneralEntry = 3,
        WarehouseTransfers = 4,
        InventoryTransferRequest = 5,
    }

    public enum BoRcptTypes
    {
        rCustomer = 0,
        rAccount = 1,
        rSupplier = 2,
    }

    /// <summary>Documents a payment pays; the numbers are the host's object type codes.</summary>
    public enum BoRcptInvTypes
    {
        it_AllTransactions = -1,
        it_Invoice = 13,
        it_CredItnote = 14,
        it_PurchaseInvoice = 18,
        it_PurchaseCreditNote = 19,
        it_JournalEntry = 30,
        it_APCorrectionInvoice = 163,
    }

    public enum BoFormattedSearchActionEnum
    {
        bofsaNone = 0,
        bofsaValidValues = 1,
        bofsaQuery = 2,
    }

    public enum BoMsgPriorities
    {
        pr_Low = 0,
        pr_Normal = 1,
        pr_High = 2,
    }

    /// <summary>Document object codes of a production order's relations (the host's object type codes).</summary>
    public enum BoRelationshipTypes
    {
        rtProdOrder = 202,
    }

    /// <summary>The services CompanyService.GetBusinessService creates.</summary>
    public enum ServiceTypes
    {
        BarCodesService,
        BatchNumberDetailsService,
        MessagesService,
        ResourcesService,
        ResourceService = ResourcesService,
        SerialNumberDetailsService,
        UnitOfMeasurementGroupsService,
        UnitOfMeasurementsService,
    }

    public enum BarCodesServiceDataInterfaces
    {
        bcsBarCode,
        bcsBarCodeParams,
    }

    public enum BatchNumberDetailsServiceDataInterfaces
    {
        bndsBatchNumberDetailParams,
    }

    public enum SerialNumberDetailsServiceDataInterfaces
    {
        sndsSerialNumberDetailParams,
        snsSerialNumberDetailParams = sndsSerialNumberDetailParams,
    }

    public enum GeneralServiceDataInterfaces
    {
        gsGeneralData,
        gsGeneralDataParams,
    }

    public enum MessagesServiceDataInterfaces
    {
        msdiMessage,
    }

    public enum ResourcesServiceDataInterfaces
    {
        rsResource,
        rsResourceParams,
    }

    public enum UnitOfMeasurementGroupsServiceDataInterfaces
    {
        uomgsUnitOfMeasurementGroup,
        uomgsUnitOfMeasurementGroupParams,
    }

    public enum UnitOfMeasurementsServiceDataInterfaces
    {
        uomsdiUnitOfMeasurement,
        uomsdiUnitOfMeasurementParams,
    }
}

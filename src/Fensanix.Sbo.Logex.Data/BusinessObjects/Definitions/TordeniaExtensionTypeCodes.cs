namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	/// <summary>
	/// Adds this add-on's extension type codes to the inherited set, so callers can reach both sets
	/// through one class. Each code is a stored key that picks which implementation plugs into an
	/// extension point. Codes must stay unique across this class and its base, and a code already
	/// stored in a database should not be renamed.
	/// </summary>
	public class TordeniaExtensionTypeCodes : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.TordeniaExtensionTypeCodes
	{
		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.ArchivingController
		/// </summary>
		public const string IARCHIVINGCONTROLLER = "ARCHCTRL";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.PrintReportFilter
		/// used for applicability of Print Report Filter
		/// </summary>
		public const string IPRINTREPORTFILTER = "P_RPT_FI";

		/// <summary>
		/// Type code of TordeniaPutAwayOrderGenerator
		/// </summary>
		public const string IPUTAWAYORDERGENERATOR = "PA_ORD_G";

		/// <summary>
		/// Type code of Consumption Algorithm
		/// </summary>
		public const string ICONSUMPTIONALGORITHM = "CONS_ALG";

		/// <summary>
		/// Type code of IOSE_ParameterSet_Impl
		/// </summary>
		public const string IOSE_PARAMETERSET = "IOSE_PS";

		/// <summary>
		/// Type code of TordeniaPickingForProductionController
		/// </summary>
		public const string IPICKINGFORPRODUCTIONCONTROLLER = "PI_PRD_C";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.BatchNumberGenerator_Production
		/// </summary>
		public const string IBATCHNUMBERGENERATOR_PRODUCTION = "BATCH_G";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.BBDGenerator
		/// </summary>
		public const string IBESTBEFOREDATEGENERATOR = "BBD_G";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.ReplenishmentGenerator
		/// </summary>
		public const string IREPLENISHMENTGENERATOR = "REPL_G";

		/// <summary>
		/// Type code of TordeniaOpenSalesOrderController
		/// </summary>
		public const string IOPENSALESORDERCONTROLLER = "OS_ORD_C";

		/// <summary>
		/// Type code of PickListProposalGenerator
		/// </summary>
		public const string IPICKLISTPROPOSALGENERATOR = "PLP_GEN";

		/// <summary>
		/// Type code of TordeniaAdditionalExpensesGenerator
		/// </summary>
		public const string IADDITIONALEXPENSESGENERATOR = "AEXP_GEN";

		/// <summary>
		/// Type code of TordeniaSalesDeliveryNoteGenerator
		/// </summary>
		public const string ISALESDELIVERYNOTEGENERATOR = "SDN_GEN";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.BatchNumberGenerator_Reception
		/// </summary>
		public const string IBATCHNUMBERGENERATOR_RECEPTION = "BATCH_RE";

		/// <summary>
		/// Type code of TordeniaPickListController
		/// </summary>
		public const string IPICKLISTCONTROLLER = "PLCONTR";

		/// <summary>
		/// Type code of TordeniaQualityStatusReceptionController
		/// </summary>
		public const string IQUALITYSTATUSRECEPTIONCONTROLLER = "QSRCTRL";

		/// <summary>
		/// Type code of TordeniaInterface_SboSalesOrder_Impl
		/// </summary>
		public const string IINTERFACING_SBOSALESORDER = "ISBOSRDR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport_Impl (delevieries)
		/// </summary>
		public const string IINTERFACING_SBOSALESDELIVERY = "ISBOSDLN";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObject.CoreImpls.TordeniaInterface_TordeniaDocument_Impl
		/// </summary>
		public const string IINTERFACING_PMXSTOCK = "IPSTOCK";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObject.CoreImpls.TordeniaInterface_TordeniaDocumentStockQualityStatusChange_Impl
		/// </summary>
		public const string IINTERFACING_PMXSTOCKQSCHANGE = "IPSTKQSC";

		/// <summary>
		/// Type code of TordeniaInterface_ReportMailer_Impl
		/// </summary>
		public const string IINTERFACING_REPORTMAILER = "IREPMAIL";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseOrder_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASEORDER = "ISBOPURO";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseDelivery_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASEDELIVERY = "ISBOPDLN";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseInvoice_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASEINVOICE = "ISBOPINV";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseCredirNote_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASECREDITNOTE = "ISBOPCN";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseReturn_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASERETURN = "ISBOPRTN";

		/// <summary>
		/// Type code of TordeniaInterface_SboPurchaseReturn_2_Impl
		/// </summary>
		public const string IINTERFACING_SBOPURCHASERETURN2 = "ISBOPRTN2";

		/// <summary>
		/// Type code of TordeniaPurchaseDeliveryGeneratorImpl
		/// </summary>
		public const string IPURCHASEDELIVERYGENERATOR = "IPDN_GE";

		/// <summary>
		/// Type code of TordeniaSampleGeneratorImpl
		/// </summary>
		public const string ISAMPLEGENERATOR = "ISMPL_GE";

		/// <summary>
		/// Type code of the cycle count controller extension.
		/// </summary>
		public const string ICYCLECOUNTCONTROLLER = "C_C_C";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport2_Impl (delevieries on sales order without picking list)
		/// </summary>
		public const string IINTERFACING_SBOSALESDELIVERY2 = "ISBOSDL2";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport_I_Impl (goods receipt)
		/// </summary>
		public const string IINTERFACING_SBOGOODSRECEIPT = "ISBOGR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport_J_Impl (goods issue)
		/// </summary>
		public const string IINTERFACING_SBOGOODSISSUE = "ISBOGI";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport_R_Impl (sales return) 
		/// </summary>
		public const string IINTERFACING_SBOSALESRETURN = "ISBOSR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SboInExport2_R_Impl (sales return)
		/// </summary>
		public const string IINTERFACING_SBOSALESRETURN2 = "ISBOSR2";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.TordeniaSerialNumberController
		/// </summary>
		public const string ISERIALNUMBERCONTROLLER = "SNCONTR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_TordeniaMoveOrder_Impl
		/// </summary>
		public const string IINTERFACING_PMXMOVEORDER = "IPMXMO";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.IncomingPaymentGenerator
		/// </summary>
		public const string IINCOMINGPAYMENTGENERATOR = "IPAY_G";

		/// <summary>
		/// Type code of TordeniaProductionController
		/// </summary>
		public const string IPRODUCTIONCONTROLLER = "IPRD_C";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_TordeniaMove_Impl
		/// </summary>
		public const string IINTERFACING_PMXMOVE = "IPMXMV";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboSalesInvoice_Impl
		/// </summary>
		public const string IINTERFACING_SBOSALESINVOICE = "ISBOSINV";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboIncomingPayment_Impl
		/// </summary>
		public const string IINTERFACING_SBOINCOMINGPAYMENT = "ISBOIPAY";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboSalesCreditNote_Impl
		/// </summary>
		public const string IINTERFACING_SBOSALESCREDITNOTE = "ISBOSCN";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboBusinessPartner_Impl
		/// </summary>
		public const string IINTERFACING_SBOBUSINESSPARTNER = "ISBOBP";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.SSCC_Impl
		/// </summary>
		public const string ICONTAINERMANAGEMENTCONTROLLER = "CMCONTR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboItemMasterData_Impl
		/// </summary>
		public const string IINTERFACING_SBOITEMMASTERDATA = "ISBOIMD";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.PickListRobot
		/// </summary>
		public const string IPICKLISTROBOT = "PLRBT";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.TordeniaFreightChargesController
		/// </summary>
		public const string IFREIGHTCHARGESCONTROLLER = "FC_C";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboProductionIssue_Impl
		/// </summary>
		public const string IINTERFACING_SBOPRODUCTIONISSUE = "ISBOPRDI";

		/// <summary>
		/// Type code of Fensanix.Sbo.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboProductionReceipt_Impl
		/// </summary>
		public const string IINTERFACING_SBOPRODUCTIONRECEIPT = "ISBOPRDR";

		/// <summary>
		/// Type code of TordeniaOnReleaseOfRouteController
		/// </summary>
		public const string IONRELEASEOFROUTECONTROLLER = "RR_C";

		/// <summary>
		/// Type code of TordeniaOnSalesDeliveryCreationController
		/// </summary>
		public const string IONSALESDELIVERYCREATIONCONTROLLER = "SD_C";

		/// <summary>
		/// Type code of TordeniaDocumentSeriesController
		/// </summary>
		public const string IDOCUMENTSERIESCONTROLLER = "DS_C";

		/// <summary>
		/// Type code of IBarcodeController_Impl
		/// </summary>
		public const string IBARCODECONTROLLER = "IBC";

		/// <summary>
		/// Type code of TordeniaSalesReturnGeneratorImpl
		/// </summary>
		public const string ISALESRETURNGENERATOR = "SR_GEN";

		/// <summary>
		/// Type code of ITordeniaInterface_TordeniaSerialNumbers_Impl
		/// </summary>
		public const string IINTERFACING_PMXSERIALNUMBERS = "IPMXSN";

		/// <summary>
		/// Type code of IBestBeforeDateReceptionGeneratorImpl
		/// </summary>
		public const string IBESTBEFOREDATERECEPTIONGENERATOR = "IBBDRPG";

		/// <summary>
		/// Type code of WarehouseAutomationController
		/// </summary>
		public const string IWAREHOUSEAUTOMATIONCONTROLLER = "WACONTR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.BatchNumberGenerator_SalesReturn
		/// </summary>
		public const string IBATCHNUMBERGENERATOR_SALESRETURN = "BATCH_SR";

		/// <summary>
		/// Type code of ITordeniaInterface_TordeniaAdvShipNotice_Impl
		/// </summary>
		public const string IADVANCESHIPPINGNOTICE_INTERFACE = "IPMXASN";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpl.TordeniaMoveController
		/// </summary>
		public const string IMOVECONTROLLER = "IMVCONTR";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.TordeniaInterface_SboWarehouseTransfer_Impl (stock transfer)
		/// </summary>
		public const string IINTERFACING_SBOWHSTRANSFER = "ISBOWT";
		
		/// <summary>
		/// Type code of ThreePLInvoicingController
		/// </summary>
		public const string ITHREEPLINVOICINGCONTROLLER = "I3PLCTRL";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.TordeniaInterface_TordeniaPickList_Impl
		/// </summary>
		public const string IINTERFACING_PMXPICKLIST = "IPMXPL";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.InventoryController
		/// </summary>
		public const string IINVENTORYCONTROLLER = "IINVCTRL";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.RouteController
		/// </summary>
		public const string IROUTECONTROLLER = "IRTCTRL";

		/// <summary>
		/// Type code of TordeniaStockAllocationScreenController
		/// </summary>
		public const string ISTOCKALLOCATIONSCREENCONTROLLER = "ISASCTRL";

		/// <summary>
		/// Type code of TordeniaPickListProposalManagerController
		/// </summary>
		public const string IPICKLISTPROPOSALMANAGERCONTROLLER = "IPPMCTRL";

		/// <summary>
		/// Type code of Fensanix.Sbo.Logex.Data.BusinessObjects.CoreImpls.LocationController
		/// </summary>
		public const string ILOCATIONCONTROLLER = "LCONTR";
		/// <summary>
		/// Type codes of further controllers and generators, named after the extension point each
		/// one identifies. The same uniqueness rule applies as for the documented codes above.
		/// </summary>
		public const string ICHECKSCONTROLLER = "ICCTRL";
		public const string IPODCONTROLLER = "IPODCTRL";
		public const string ICREATEDELIVERYCONTROLLER = "ICDCTRL";
		public const string IPACKINGCONTROLLER = "IPCTRL";
		public const string IONCONSUMEFORPRODUCTIONCONTROLLER = "ICPCTRL";
		public const string IOPENDOCUMENTSCREENCONTROLLER = "IODOCTRL";
		public const string IRECEIVEFROMWHSCONTROLLER = "RFWCONTR";
		public const string IPUTAWAYPRODUCTIONGENERATOR = "PA_PRO_G";
		public const string IPUTAWAYRECEIVEFROMWAREHOUSEGENERATOR = "PA_RFW_G";
		public const string ITRACKANDTRACECONTROLLER = "ITAT_C";
		public const string IMINIMUMCUSTOMERSTOCKLEVELCONTROLLER = "IMCSL_C";
		public const string IINVOICECONTROLLER = "IIVCTRL";
	}
}

/*
 * Holds company-wide settings as a mutable bag of properties: report path, label report codes and
 * copy counts, default quality status codes, generator and controller codes, picking and storage
 * switches, and display options. Each property reads and writes its own private field with no
 * validation or side effect. A new instance therefore has null strings and label codes, zero copy
 * counts and false flags until a caller fills them in.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
	/// <summary>
	/// Not marked [Serializable], unlike TordeniaItemInfo and ReportParameter, so serializers that
	/// require that attribute reject it.
	/// </summary>
	public class TordeniaOseCompanyInfo
	{
		private string m_companyName;
		private string m_reportPath;
		/// <summary>
		/// Label codes are nullable, so an unset code stays distinct from code 0. The matching copy
		/// counts are plain ints that start at 0.
		/// </summary>
		private int? m_goodsReceiptLabelCode;
		private int m_numberOfCopiesGoodsReceiptLabel;
		private int? m_shippingLabelCode;
		private int m_numberOfCopiesShippingLabel;
		private string m_defaultQualityStatusCodeProduction;
		private string m_defaultQuarantinedQualityStatusCodeReception;
		private string m_defaultReleasedQualityStatusCodeReception;
		private string m_defaultQualityStatusCodeSalesReturn;
		/// <summary>
		/// Generator and controller settings are kept as code strings. Nothing here resolves them
		/// or checks them against anything.
		/// </summary>
		private string m_putAwayOrderGenerator;
		private string m_qualityStatusCodeForLogisticCarriers;
		private string m_pickForProductionController;
		private string m_bestBeforeDateGeneratorCodeProduction;
		/// <summary>
		/// Two independent flags; setting one does not change the other.
		/// </summary>
		private bool m_areLogisticCarriersStoredOnOneLocation;
		private bool m_moveAllLogisticCarriersToStorLocOnReception;
		private int? m_itemLabelCode;
		private string m_additionalExpensesGeneratorCode;
		private string m_locationCodeWrongCountColli;
		/// <summary>
		/// A plain string, stored without any format check.
		/// </summary>
		private string m_sboLicenseServerAddress;
		private bool m_allowOverPicking;
		private bool m_allowPickListProposalExceedOrderedQuantity;
		private string m_qualityStatusCodeForReturnableItems;
		private bool m_doNotLockStockOnPicking;
		private string m_qualityStatusCodeForCycleCounting;
		private string m_pointOfIssue;
		private bool m_embedNETFormsInSBOForms;
		private bool m_checkToAddReturnableItems;
		private bool m_enableIsFensanixManagedForItems;
		private bool m_enableTimeLoggingToTable;
		private bool m_autoSelectCompany;
		private bool m_autoExpandCompany;
        /// <summary>
        /// Declared last, though its property sits next to PutAwayOrderGenerator.
        /// </summary>
        private string m_putAwayProductionGenerator;

		public string CompanyName 
		{
			get { return m_companyName; }
			set { m_companyName = value; }
		}

		/// <summary>
		/// ReportPath is held exactly as given; nothing joins, trims or checks it.
		/// </summary>
		public string ReportPath 
		{
			get { return m_reportPath; }
			set { m_reportPath = value; }
		}

		/// <summary>
		/// A company-level label code with no copy count beside it. Items keep their own
		/// ItemLabelReportKey and NumberOfCopiesItemLabel in TordeniaItemInfo.
		/// </summary>
		public int? ItemLabelCode
		{
			get { return m_itemLabelCode; }
			set { m_itemLabelCode = value; }
		}

		public string PutAwayOrderGenerator
		{
			get { return m_putAwayOrderGenerator; }
			set { m_putAwayOrderGenerator = value; }
		}

        public string PutAwayProductionGenerator
        {
            get { return m_putAwayProductionGenerator; }
            set { m_putAwayProductionGenerator = value; }
        }

		public string PickForProductionController
		{
			get { return m_pickForProductionController; }
			set { m_pickForProductionController = value; }
		}

		/// <summary>
		/// Copy counts accept any int, including 0 or a negative number; no minimum is applied
		/// here.
		/// </summary>
		public int NumberOfCopiesGoodsReceiptLabel
		{
			get { return m_numberOfCopiesGoodsReceiptLabel; }
			set { m_numberOfCopiesGoodsReceiptLabel = value; }
		}

		public int? GoodsReceiptLabelCode
		{
			get { return m_goodsReceiptLabelCode; }
			set { m_goodsReceiptLabelCode = value; }
		}

		public int NumberOfCopiesShippingLabel
		{
			get { return m_numberOfCopiesShippingLabel; }
			set { m_numberOfCopiesShippingLabel = value; }
		}

		public int? ShippingLabelCode
		{
			get { return m_shippingLabelCode; }
			set { m_shippingLabelCode = value; }
		}

        /// <summary>
        /// Company-level default quality status codes. TordeniaItemInfo has matching per-item codes, so
        /// callers that prefer the item value can fall back to these.
        /// </summary>
        public string DefaultQualityStatusCodeProduction
		{
			get { return m_defaultQualityStatusCodeProduction; }
			set { m_defaultQualityStatusCodeProduction = value; }
		}

        public string DefaultQuarantinedQualityStatusCodeReception
		{
			get { return m_defaultQuarantinedQualityStatusCodeReception; }
			set { m_defaultQuarantinedQualityStatusCodeReception = value; }
		}

        public string DefaultReleasedQualityStatusCodeReception
		{
			get { return m_defaultReleasedQualityStatusCodeReception; }
			set { m_defaultReleasedQualityStatusCodeReception = value; }
		}

        public string DefaultQualityStatusCodeSalesReturn
		{
			get { return m_defaultQualityStatusCodeSalesReturn; }
			set { m_defaultQualityStatusCodeSalesReturn = value; }
		}

		/// <summary>
		/// Single codes for logistic carriers, returnable items and cycle counting, kept separate
		/// from the four Default codes above.
		/// </summary>
		public string QualityStatusCodeForLogisticCarriers
		{
			get { return m_qualityStatusCodeForLogisticCarriers; }
			set { m_qualityStatusCodeForLogisticCarriers = value; }
		}

		public string BestBeforeDateGeneratorCodeProduction
		{
			get { return m_bestBeforeDateGeneratorCodeProduction; }
			set { m_bestBeforeDateGeneratorCodeProduction = value; }
		}

		public bool AreLogisticCarriersStoredOnOneLocation
		{
			get { return m_areLogisticCarriersStoredOnOneLocation; }
			set { m_areLogisticCarriersStoredOnOneLocation = value; }
		}

		public bool MoveAllLogisticCarriersToStorLocOnReception
		{
			get { return m_moveAllLogisticCarriersToStorLocOnReception; }
			set { m_moveAllLogisticCarriersToStorLocOnReception = value; }
		}

		public string AdditionalExpensesGeneratorCode
		{
			get { return m_additionalExpensesGeneratorCode; }
			set { m_additionalExpensesGeneratorCode = value; }
		}

		/// <summary>
		/// LocationCodeWrongCountColli holds a location code as a plain string, null when unset.
		/// </summary>
		public string LocationCodeWrongCountColli
		{
			get { return m_locationCodeWrongCountColli; }
			set { m_locationCodeWrongCountColli = value; }
		}

		public string SboLicenseServerAddress
		{
			get { return m_sboLicenseServerAddress; }
			set { m_sboLicenseServerAddress = value; }
		}

		/// <summary>
		/// AllowOverPicking and AllowPickListProposalExceedOrderedQuantity are stored
		/// independently; neither setter touches the other flag.
		/// </summary>
		public bool AllowOverPicking
		{
			get { return m_allowOverPicking; }
			set { m_allowOverPicking = value; }
		}

		public bool AllowPickListProposalExceedOrderedQuantity
		{
			get { return m_allowPickListProposalExceedOrderedQuantity; }
			set { m_allowPickListProposalExceedOrderedQuantity = value; }
        }

		public string QualityStatusCodeForReturnableItems
		{
			get { return m_qualityStatusCodeForReturnableItems; }
			set { m_qualityStatusCodeForReturnableItems = value; }
		}

		/// <summary>
		/// Named in the negative: the false default means the do-not-lock option is off.
		/// </summary>
		public bool DoNotLockStockOnPicking
		{
			get { return m_doNotLockStockOnPicking; }
			set { m_doNotLockStockOnPicking = value; }
		}

		public string QualityStatusCodeForCycleCounting
		{
			get { return m_qualityStatusCodeForCycleCounting; }
			set { m_qualityStatusCodeForCycleCounting = value; }
		}

		/// <summary>
		/// PointOfIssue is a free string, with null as its unset value.
		/// </summary>
		public string PointOfIssue
		{
			get { return m_pointOfIssue; }
			set { m_pointOfIssue = value; }
		}

		public bool EmbedNETFormsInSBOForms
		{
			get { return m_embedNETFormsInSBOForms; }
			set { m_embedNETFormsInSBOForms = value; }
		}

		public bool CheckToAddReturnableItems
		{
			get { return m_checkToAddReturnableItems; }
			set { m_checkToAddReturnableItems = value; }
        }

		/// <summary>
		/// EnableIsFensanixManagedForItems is a company switch. The per-item IsManagedByFensanix in
		/// TordeniaItemInfo is stored separately and is not set from it here.
		/// </summary>
		public bool EnableIsFensanixManagedForItems
		{
			get { return m_enableIsFensanixManagedForItems; }
			set { m_enableIsFensanixManagedForItems = value; }
		}

		public bool EnableTimeLoggingToTable
		{
			get { return m_enableTimeLoggingToTable; }
			set { m_enableTimeLoggingToTable = value; }
		}
		
		/// <summary>
		/// AutoSelectCompany and AutoExpandCompany are separate flags with no link between them.
		/// </summary>
		public bool AutoSelectCompany
		{
			get { return m_autoSelectCompany; }
			set { m_autoSelectCompany = value; }
		}
		
		public bool AutoExpandCompany
		{
			get { return m_autoExpandCompany; }
			set { m_autoExpandCompany = value; }
		}
	}
}

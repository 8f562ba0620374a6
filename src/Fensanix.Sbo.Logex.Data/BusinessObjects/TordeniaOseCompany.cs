/*
 * Holds one company's logistics settings as a business object whose properties map to table
 * columns through SboColumnDefinition attributes, with TordeniaOseCompanyProvider named as its
 * provider and SboBooleanConvertor or TordeniaStringEncryptionConvertor attached to some columns.
 * ReadXml and WriteXml give it a separate IXmlSerializable form. WriteXml emits the base class
 * content and then three child elements in a fixed order, and ReadXml reads the base content and
 * then tests for those elements in that same order. Each test looks only at the node the reader is
 * on at that point, so if LanguageCode came before ReportPath, only LanguageCode would be read.
 * Properties outside that XML set keep the value they had before ReadXml.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Company-wide settings record: one per company, so the TordeniaOse attribute marks it as keyed by
	/// no company, warehouse or storage location code. Each mapped property is a column of
	/// TORDENIA_OSCO, but only ReportPath, LogisticCarriersStoredOnOneStorLoc and LanguageCode travel
	/// through XML.
	/// </summary>
	[Serializable]
	[SboObjectType("TORDENIA_OSCO")]
	[SboTableDefinition("TORDENIA_OSCO")]
	[SboBusinessObject(typeof(TordeniaOseCompanyProvider), true)]
	[TordeniaOse(false, false, false)]
	public class TordeniaOseCompany : TordeniaOseBase, IXmlSerializable
	{
		/// <summary>
		/// ReadXml assigns m_reportPath, m_logisticCarriersStoredOnOneStorLoc and m_languageCode
		/// directly, so property setters are bypassed while reading XML.
		/// </summary>
		private string m_reportPath;
		/// <summary>
		/// Label codes are int? and can be null, while the matching copy counts are plain int and
		/// start at 0.
		/// </summary>
		private int? m_goodsReceiptLabelCode;
		private bool m_goodsReceiptRequiresSupplierRef;
		private int m_numberOfCopiesGoodsReceiptLabel;
		private int m_languageCode;
		private int? m_shippingLabelCode;
		private int m_numberOfCopiesShippingLabel;
		private bool m_logisticCarriersStoredOnOneStorLoc;
		private bool m_moveAllLogisticCarriersToStorLocOnReception;
		private string m_companyLogoLocation;
		private int? m_itemLabelCode;
		private int m_numberOfCopiesItemLabel;
		private string m_defaultQualityStatusCodeProduction;
		private string m_defaultQuarantinedQualityStatusCodeReception;
		private string m_defaultReleasedQualityStatusCodeReception;
		private string m_defaultQualityStatusCodeSalesReturn;
		private string m_defaultQualityStatusCodeCycleCounting;
		private string m_putAwayOrderGeneratorCode;
		private string m_pickingForProductionControllerCode;
		private string m_qualityStatusCodeForLogisticCarriersOnStorageLocation;
		private string m_dbUserName;
		private string m_dbPassword;
		private string m_bestBeforeDateGeneratorCodeProduction;
		private string m_replenishmentGeneratorCode;
		private string m_additionalExpensesGeneratorCode;
		private bool m_autoMoveAfterPacking;
		private bool m_selectDriverOnLoading;
		private bool m_selectLicensePlateOnLoading;
		private bool m_afterPickingCountColli;
		private int m_numberOfRetriesForCountingColli;
		private string m_locationCodeWrongCountColli;
		private string m_sboLicenseServerAddress;
		private bool m_allowOverPicking;
		private string m_coresuiteReportPath;
		private bool m_selectTrailerNumberOnLoading;
		/// <summary>
		/// Root element name that ReadXml requires before reading anything. WriteXml does not write
		/// this element, so whatever wraps its output must use this name for ReadXml to read it
		/// back.
		/// </summary>
		public const string OBJECT_NAME = "TordeniaOseCompany";
		/// <summary>
		/// ReadXml and WriteXml share these element-name constants, so editing one changes both
		/// sides at once.
		/// </summary>
		private const string REPORTPATH_NAME = "ReportPath";
		private const string LOGISTICCARRIERSSTOREDONONESTORLOC_NAME = "LogisticCarriersStoredOnOneStorLoc";
		private const string LANGUAGECODE_NAME = "LanguageCode";

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object before it
		/// calls ReadXml. Every field starts at its default of null, false or 0.
		/// </summary>
		public TordeniaOseCompany() { }

		/// <summary>
		/// One of the three XML-carried values. WriteXml writes a null path as an empty element,
		/// and ReadXml then reads it back as an empty string, not null.
		/// </summary>
		[SboColumnDefinition("ReportPath", CanBeNull = false)]
		public string ReportPath
		{
			get { return m_reportPath; }
			set { m_reportPath = value; }
		}

		[SboColumnDefinition("CrystalReportConnectionName", CanBeNull = true)]
		public string CrystalReportConnectionName
		{
			get; set;
		}

		[SboColumnDefinition("PutAwayOrderGeneratorCode", CanBeNull = true)]
		public string PutAwayOrderGeneratorCode
		{
			get { return m_putAwayOrderGeneratorCode; }
			set { m_putAwayOrderGeneratorCode = value; }
		}


		[SboColumnDefinition("NumberOfCopiesGRLbl", CanBeNull = false)]
		public int NumberOfCopiesGoodsReceiptLabel
		{
			get { return m_numberOfCopiesGoodsReceiptLabel; }
			set { m_numberOfCopiesGoodsReceiptLabel = value; }
		}

		[SboColumnDefinition("GRLblCode")]
		public int? GoodsReceiptLabelCode
		{
			get { return m_goodsReceiptLabelCode; }
			set { m_goodsReceiptLabelCode = value; }
		}

		/// <summary>
		/// Every bool column in this class is paired with SboBooleanConvertor, which sits between
		/// the bool property and the column's stored value.
		/// </summary>
		[SboColumnDefinition("GRReqSupplierRef", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool GoodsReceiptRequiresSupplierRef
		{
			get { return m_goodsReceiptRequiresSupplierRef; }
			set { m_goodsReceiptRequiresSupplierRef = value; }
		}

		[SboColumnDefinition("GRAutoPrintItemLabels", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool GoodsReceiptAutoPrintItemLabels { get; set; }

		[SboColumnDefinition("LanguageCode", CanBeNull = false)]
		public int LanguageCode
		{
			get { return m_languageCode; }
			set { m_languageCode = value; }
		}

		[SboColumnDefinition("NumberOfCopiesSHLbl", CanBeNull = false)]
		public int NumberOfCopiesShippingLabel
		{
			get { return m_numberOfCopiesShippingLabel; }
			set { m_numberOfCopiesShippingLabel = value; }
		}

		[SboColumnDefinition("SHLblCode")]
		public int? ShippingLabelCode
		{
			get { return m_shippingLabelCode; }
			set { m_shippingLabelCode = value; }
		}

		/// <summary>
		/// Its XML element takes the name held in LOGISTICCARRIERSSTOREDONONESTORLOC_NAME, not this
		/// property's name, so renaming the property leaves the XML unchanged.
		/// </summary>
		[SboColumnDefinition("LogCarOn1Loc", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool LogisticCarriersStoredOnOneStorageLocation
		{
			get { return m_logisticCarriersStoredOnOneStorLoc; }
			set { m_logisticCarriersStoredOnOneStorLoc = value; }
		}

		[SboColumnDefinition("MoveAllLogCarOnReception", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool MoveAllLogisticCarriersToStorLocOnReception
		{
			get { return m_moveAllLogisticCarriersToStorLocOnReception; }
			set { m_moveAllLogisticCarriersToStorLocOnReception = value; }
		}

		[SboColumnDefinition("CompLogoLoc")]
		public string CompanyLogoLocation
		{
			get { return m_companyLogoLocation; }
			set { m_companyLogoLocation = value; }
		}

		[SboColumnDefinition("NumberOfCopiesITMLbl", CanBeNull = false)]
		public int NumberOfCopiesItemLabel
		{
			get { return m_numberOfCopiesItemLabel; }
			set { m_numberOfCopiesItemLabel = value; }
		}

		[SboColumnDefinition("ITMLblCode")]
		public int? ItemLabelCode
		{
			get { return m_itemLabelCode; }
			set { m_itemLabelCode = value; }
		}

		/// <summary>
		/// Returns null, as IXmlSerializable implementations are expected to; no schema describes
		/// the XML form.
		/// </summary>
		public override XmlSchema GetSchema()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			// If the root is not a TordeniaOseCompany element, nothing is consumed and every field
			// stays unchanged.
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.LocalName != OBJECT_NAME)
			{
				return;
			}

			// Base content is read first because WriteXml writes it first. The checks below only
			// match if the base read leaves the reader on this class's first element.
			base.ReadXml(reader);

			// Each block runs only when the current node is exactly that element, so a missing
			// element is skipped and its field keeps its prior value.
			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == REPORTPATH_NAME))
			{
				// ReadElementContentAsString consumes the whole element, end tag included, and
				// returns "" for an empty element.
				m_reportPath = reader.ReadElementContentAsString();
				ReadUntilNextElement(reader);
			}

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == LOGISTICCARRIERSSTOREDONONESTORLOC_NAME))
			{
				string
				logisticCarriersStoredOnOneStorLocString = reader.ReadElementContentAsString();
				// Only "1" or any casing of "true" gives true. Anything else, such as "yes", "0"
				// or an empty element, gives false rather than keeping the old value.
				m_logisticCarriersStoredOnOneStorLoc = logisticCarriersStoredOnOneStorLocString == "1" || logisticCarriersStoredOnOneStorLocString.ToLower() == "true";
				ReadUntilNextElement(reader);
			}

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == LANGUAGECODE_NAME))
			{
				// Convert.ToInt32 parses the text as an integer, so "3" becomes 3. Non-numeric
				// text such as "abc", or an empty element, throws FormatException and leaves the
				// field unchanged.
				m_languageCode = Convert.ToInt32(reader.ReadElementContentAsString());
				ReadUntilNextElement(reader);
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			// Base content first, then the three elements in the order ReadXml checks for them;
			// reordering these writes makes ReadXml skip elements.
			base.WriteXml(writer);

			writer.WriteElementString(REPORTPATH_NAME, m_reportPath);
			// bool.ToString() writes "True" or "False", and ReadXml's lowered comparison with
			// "true" reads these back correctly.
			writer.WriteElementString(LOGISTICCARRIERSSTOREDONONESTORLOC_NAME, m_logisticCarriersStoredOnOneStorLoc.ToString());
			// The integer is written as text, e.g. 3 becomes "3", which ReadXml's Convert.ToInt32
			// turns back into 3.
			writer.WriteElementString(LANGUAGECODE_NAME, m_languageCode.ToString());
		}

		[SboColumnDefinition("DefaultQSCodeProduction")]
		public string DefaultQualityStatusCodeProduction
		{
			get { return m_defaultQualityStatusCodeProduction; }
			set { m_defaultQualityStatusCodeProduction = value; }
		}

		/// <summary>
		/// Its column is DefaultQSCodeReception, without "Quarantined", while the released
		/// counterpart below uses DefaultReleasedQSCodeReception.
		/// </summary>
		[SboColumnDefinition("DefaultQSCodeReception")]
		public string DefaultQuarantinedQualityStatusCodeReception
		{
			get { return m_defaultQuarantinedQualityStatusCodeReception; }
			set { m_defaultQuarantinedQualityStatusCodeReception = value; }
		}

		[SboColumnDefinition("DefaultReleasedQSCodeReception")]
		public string DefaultReleasedQualityStatusCodeReception
		{
			get { return m_defaultReleasedQualityStatusCodeReception; }
			set { m_defaultReleasedQualityStatusCodeReception = value; }
		}

		[SboColumnDefinition("DefaultQSCodeSalesReturn")]
		public string DefaultQualityStatusCodeSalesReturn
		{
			get { return m_defaultQualityStatusCodeSalesReturn; }
			set { m_defaultQualityStatusCodeSalesReturn = value; }
		}

		[SboColumnDefinition("DefaultQSCodeCycleCounting")]
		public string DefaultQualityStatusCodeCycleCounting
		{
			get { return m_defaultQualityStatusCodeCycleCounting; }
			set { m_defaultQualityStatusCodeCycleCounting = value; }
		}

		[SboColumnDefinition("QSCodeForLogisticCarriers")]
		public string QualityStatusCodeForLogisticCarriersOnStorageLocation
		{
			get { return m_qualityStatusCodeForLogisticCarriersOnStorageLocation; }
			set { m_qualityStatusCodeForLogisticCarriersOnStorageLocation = value; }
		}

		/// <summary>
		/// Stored through TordeniaStringEncryptionConvertor, so the column holds the converted form
		/// while this property holds the plain value.
		/// </summary>
		[SboColumnDefinition("DbPassword", SboBOColumnConverterType = typeof(TordeniaStringEncryptionConvertor))]
		public string DbPassword
		{
			get { return m_dbPassword; }
			set { m_dbPassword = value; }
		}

		/// <summary>
		/// Goes through the same encryption converter as DbPassword, so the user name column also
		/// holds the converted form.
		/// </summary>
		[SboColumnDefinition("DbUserName", SboBOColumnConverterType = typeof(TordeniaStringEncryptionConvertor))]
		public string DbUserName
		{
			get { return m_dbUserName; }
			set { m_dbUserName = value; }
		}

		[SboColumnDefinition("PickingForProductionControllerCode", CanBeNull = true)]
		public string PickingForProductionControllerCode
		{
			get { return m_pickingForProductionControllerCode; }
			set { m_pickingForProductionControllerCode = value; }
		}

		[SboColumnDefinition("BestBeforeDateGeneratorCode", CanBeNull = true)]
		public string BestBeforeDateGeneratorCodeProduction
		{
			get { return m_bestBeforeDateGeneratorCodeProduction; }
			set { m_bestBeforeDateGeneratorCodeProduction = value; }
		}

		[SboColumnDefinition("ReplenishmentGeneratorCode", CanBeNull = true)]
		public string ReplenishmentGeneratorCode
		{
			get { return m_replenishmentGeneratorCode; }
			set { m_replenishmentGeneratorCode = value; }
		}

		[SboColumnDefinition("AdditionalExpensesGeneratorCode", CanBeNull = true)]
		public string AdditionalExpensesGeneratorCode
		{
			get { return m_additionalExpensesGeneratorCode; }
			set { m_additionalExpensesGeneratorCode = value; }
		}

		// do not save to table 
		public bool AutoMoveAfterPacking
		{
			get
			{
				return true;
			}
			set
			{
				m_autoMoveAfterPacking = value;
			}
		}

		[SboColumnDefinition("SelectDriverOnLoading", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool SelectDriverOnLoading
		{
			get { return m_selectDriverOnLoading; }
			set { m_selectDriverOnLoading = value; }
		}

		[SboColumnDefinition("SelectLicensePlateOnLoading", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool SelectLicensePlateOnLoading
		{
			get { return m_selectLicensePlateOnLoading; }
			set { m_selectLicensePlateOnLoading = value; }
		}

		[SboColumnDefinition("SelectTrailerNumberOnLoading", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool SelectTrailerNumberOnLoading
		{
			get { return m_selectTrailerNumberOnLoading; }
			set { m_selectTrailerNumberOnLoading = value; }
		}

		[SboColumnDefinition("AfterPickingCountColli", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AfterPickingCountColli
		{
			get { return m_afterPickingCountColli; }
			set { m_afterPickingCountColli = value; }
		}

		[SboColumnDefinition("NumberOfRetriesForCountingColli")]
		public int NumberOfRetriesForCountingColli
		{
			get { return m_numberOfRetriesForCountingColli; }
			set { m_numberOfRetriesForCountingColli = value; }
		}

		[SboColumnDefinition("LocationCodeWrongCountColli")]
		public string LocationCodeWrongCountColli
		{
			get { return m_locationCodeWrongCountColli; }
			set { m_locationCodeWrongCountColli = value; }
		}

		[SboColumnDefinition("SboLicenseServerAddress")]
		public string SboLicenseServerAddress
		{
			get { return m_sboLicenseServerAddress; }
			set { m_sboLicenseServerAddress = value; }
		}

		[SboColumnDefinition("AllowOverPicking", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AllowOverPicking
		{
			get { return m_allowOverPicking; }
			set { m_allowOverPicking = value; }
		}

		[SboColumnDefinition("AllowOverPickingCustomerCollect", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AllowOverPickingCustomerCollect { get; set; }

		[SboColumnDefinition("AllowPickListProposalExceedOrderedQuantity", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AllowPickListProposalExceedOrderedQuantity { get; set; }

		[SboColumnDefinition("QSCodeForReturnableItems")]
		public string QualityStatusCodeForReturnableItem { get; set; }

		/// <summary>
		/// Declared non-nullable like ReportPath, but unlike ReportPath this path is neither
		/// written nor read by the XML methods.
		/// </summary>
		[SboColumnDefinition("CoresuiteReportPath", CanBeNull = false)]
		public string CoresuiteReportPath
		{
			get { return m_coresuiteReportPath; }
			set { m_coresuiteReportPath = value; }
		}

		[SboColumnDefinition("DoNotLockStockOnPicking", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool DoNotLockStockOnPicking { get; set; }

		[SboColumnDefinition("UseInventoryReturnableItems", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool UseInventoryReturnableItems { get; set; }

		[SboColumnDefinition("SetVatGroupReturnableItems", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool SetVatGroupReturnableItems { get; set; }

		[SboColumnDefinition("DisableItemSelectionInFlows", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool DisableItemSelectionInFlows { get; set; }

		[SboColumnDefinition("EmbedNETFormsInSBOForms", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool EmbedNETFormsInSBOForms { get; set; }

		[SboColumnDefinition("CheckToAddReturnableItems", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool CheckToAddReturnableItems { get; set; }

		[SboColumnDefinition("EnableIsFensanixManagedForItems", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool EnableIsFensanixManagedForItems { get; set; }

		[SboColumnDefinition("UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM { get; set; }

		[SboColumnDefinition("EnableTimeLoggingToTable", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool EnableTimeLoggingToTable { get; set; }

		[SboColumnDefinition("AutoSelectCompany", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AutoSelectCompany { get; set; }

		[SboColumnDefinition("AutoExpandCompany", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool AutoExpandCompany { get; set; }
	}
}

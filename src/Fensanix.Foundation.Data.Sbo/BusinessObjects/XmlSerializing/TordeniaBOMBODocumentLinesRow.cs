/*
 * Holds one document line as a flat record for XmlSerializer. String columns are plain get/set
 * fields. Each numeric column is kept in a nullable long or double behind a non-nullable property
 * that reads 0 while unset. Three members work together for each numeric column: the setter stores
 * the value and raises a private _shouldSerialize flag, the XmlIgnore {Name}Specified property
 * reports whether the field holds a value and clears it when set to false, and the virtual
 * ShouldSerialize{Name} method returns true once the flag is up. XmlIgnore aliases with readable
 * names forward to the U_TORDENIA_ properties, so each value reaches the XML under one element
 * name only. UserFields is a lazily created dictionary that is kept out of the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
	/// <summary>
	/// There is no explicit constructor, so a new row starts with every nullable field null, every
	/// flag false and userFields null. Every numeric getter then reads 0L or 0.0, every Specified
	/// property reads false, and every string column reads null.
	/// </summary>
	public class TordeniaBOMBODocumentLinesRow
	{
		/// <summary>
		/// Stays null until the UserFields getter is first read. Nothing else in the class assigns
		/// it, so it never goes back to null once created.
		/// </summary>
		private TordeniaDictionary<string, object> userFields;

		/// <summary>
		/// The flags below are raised only by the setter of their own property, and no code in the
		/// class lowers them. Setting {Name}Specified to false nulls the field but leaves the flag
		/// up. A value cleared that way therefore still makes ShouldSerialize{Name} return true.
		/// </summary>
		private bool _shouldSerializeU_TORDENIA_SHLF;

		private bool _shouldSerializeU_TORDENIA_FREE;

		private bool _shouldSerializeU_TORDENIA_PATQ;

		private bool _shouldSerializeU_TORDENIA_U2TU;

		private bool _shouldSerializeU_TORDENIA_QTY2;

		private bool _shouldSerializeU_TORDENIA_IQTY;

		private bool _shouldSerializeU_TORDENIA_PRDL;

		private bool _shouldSerializeU_TORDENIA_PRDE;

		private bool _shouldSerializeU_TORDENIA_PRDR;

		private bool _shouldSerializeU_TORDENIA_PRDB;

		private bool _shouldSerializeU_TORDENIA_BALI;

		private bool _shouldSerializeU_TORDENIA_BAEN;

		private bool _shouldSerializeU_TORDENIA_RIPI;

		/// <summary>
		/// The flags are listed roughly in reverse order of their properties. Order has no effect,
		/// because each flag is read only by its own ShouldSerialize method and written only by its
		/// own setter.
		/// </summary>
		private bool _shouldSerializeNCMCode;

		private bool _shouldSerializeGrossTotalFC;

		private bool _shouldSerializeGrossTotal;

		private bool _shouldSerializeGrossPrice;

		private bool _shouldSerializeHSNEntry;

		private bool _shouldSerializeSACEntry;

		private bool _shouldSerializeTransportMode;

		private bool _shouldSerializeIncoterms;

		private bool _shouldSerializeParentLineNum;

		private bool _shouldSerializeInventoryQuantity;

		private bool _shouldSerializeUoMEntry;

		private bool _shouldSerializeRetirementAPC;

		private bool _shouldSerializeRetirementQuantity;

		private bool _shouldSerializeShortages;

		private bool _shouldSerializeDefectAndBreakup;

		private bool _shouldSerializeSurpluses;

		private bool _shouldSerializeDocEntry;

		private bool _shouldSerializeActualBaseLine;

		private bool _shouldSerializeActualBaseEntry;

		private bool _shouldSerializeAgreementRowNumber;

		private bool _shouldSerializeAgreementNo;

		private bool _shouldSerializeRequiredQuantity;

		private bool _shouldSerializeLocationCode;

		private bool _shouldSerializeGrossProfitTotalBasePrice;

		private bool _shouldSerializeGrossBase;

		private bool _shouldSerializeGrossBuyPrice;

		private bool _shouldSerializePackageQuantity;

		private bool _shouldSerializeUnitPrice;

		private bool _shouldSerializeUsage;

		private bool _shouldSerializeRowTotalFC;

		private bool _shouldSerializeExciseAmount;

		private bool _shouldSerializeTaxTotal;

		private bool _shouldSerializeTaxPercentagePerRow;

		private bool _shouldSerializeLineTotal;

		private bool _shouldSerializeUnitsOfMeasurment;

		private bool _shouldSerializeCorrInvAmountToDiffAcct;

		private bool _shouldSerializeCorrInvAmountToStock;

		private bool _shouldSerializeShippingMethod;

		private bool _shouldSerializeWidth2Unit;

		private bool _shouldSerializeWidth2;

		private bool _shouldSerializeWidth1Unit;

		private bool _shouldSerializeWidth1;

		private bool _shouldSerializeVolumeUnit;

		private bool _shouldSerializeVolume;

		private bool _shouldSerializeBaseLine;

		private bool _shouldSerializeBaseEntry;

		private bool _shouldSerializeBaseType;

		private bool _shouldSerializeFactor4;

		private bool _shouldSerializeFactor3;

		private bool _shouldSerializeFactor2;

		private bool _shouldSerializeFactor1;

		private bool _shouldSerializeWeight2Unit;

		private bool _shouldSerializeWeight2;

		private bool _shouldSerializeWeight1Unit;

		private bool _shouldSerializeWeight1;

		private bool _shouldSerializeLengh2Unit;

		private bool _shouldSerializeLengh2;

		private bool _shouldSerializeLengh1Unit;

		private bool _shouldSerializeLengh1;

		private bool _shouldSerializeHeight2Unit;

		private bool _shouldSerializeHeight2;

		private bool _shouldSerializeHight1Unit;

		private bool _shouldSerializeHeight1;

		private bool _shouldSerializeCommisionPercent;

		private bool _shouldSerializeSalesPersonCode;

		private bool _shouldSerializeDiscountPercent;

		private bool _shouldSerializeRate;

		private bool _shouldSerializePriceAfterVAT;

		private bool _shouldSerializePrice;

		private bool _shouldSerializeQuantity;

		private bool _shouldSerializeLineNum;

		/// <summary>
		/// Nullable backing fields for the numeric columns. Null means the value was never assigned
		/// or was cleared through {Name}Specified = false. The public getters turn null into 0L or
		/// 0.0, so only HasValue, seen through Specified, tells an unset column from a stored zero.
		/// </summary>
		private long? lineNumField;

		/// <summary>
		/// String backing fields hold exactly what was assigned, null and empty text included. Only
		/// U_beas_ver, at the end of the class, changes its input before storing it.
		/// </summary>
		private string itemCodeField;

		private string itemDescriptionField;

		private double? quantityField;

		private string shipDateField;

		private double? priceField;

		private double? priceAfterVATField;

		private string currencyField;

		private double? rateField;

		private double? discountPercentField;

		private string vendorNumField;

		private string serialNumField;

		private string warehouseCodeField;

		private long? salesPersonCodeField;

		private double? commisionPercentField;

		private string treeTypeField;

		private string accountCodeField;

		private string useBaseUnitsField;

		private string supplierCatNumField;

		private string costingCodeField;

		private string projectCodeField;

		private string barCodeField;

		private string vatGroupField;

		private double? height1Field;

		private long? hight1UnitField;

		private double? height2Field;

		private long? height2UnitField;

		private double? lengh1Field;

		private long? lengh1UnitField;

		private double? lengh2Field;

		private long? lengh2UnitField;

		private double? weight1Field;

		private long? weight1UnitField;

		private double? weight2Field;

		private long? weight2UnitField;

		private double? factor1Field;

		private double? factor2Field;

		private double? factor3Field;

		private double? factor4Field;

		private long? baseTypeField;

		private long? baseEntryField;

		private long? baseLineField;

		private double? volumeField;

		private long? volumeUnitField;

		private double? width1Field;

		private long? width1UnitField;

		private double? width2Field;

		private long? width2UnitField;

		private string addressField;

		private string taxCodeField;

		private string taxTypeField;

		private string taxLiableField;

		private string backOrderField;

		private string freeTextField;

		private long? shippingMethodField;

		private string correctionInvoiceItemField;

		private double? corrInvAmountToStockField;

		private double? corrInvAmountToDiffAcctField;

		private string wTLiableField;

		private string deferredTaxField;

		private string measureUnitField;

		private double? unitsOfMeasurmentField;

		private double? lineTotalField;

		private double? taxPercentagePerRowField;

		private double? taxTotalField;

		private string consumerSalesForecastField;

		private double? exciseAmountField;

		private string countryOrgField;

		private string sWWField;

		private string transactionTypeField;

		private string distributeExpenseField;

		private string shipToCodeField;

		private double? rowTotalFCField;

		private string cFOPCodeField;

		private string cSTCodeField;

		private long? usageField;

		private string taxOnlyField;

		private double? unitPriceField;

		private string lineStatusField;

		private double? packageQuantityField;

		private string lineTypeField;

		private string cOGSCostingCodeField;

		private string cOGSAccountCodeField;

		private string changeAssemlyBoMWarehouseField;

		private double? grossBuyPriceField;

		private long? grossBaseField;

		private double? grossProfitTotalBasePriceField;

		private string costingCode2Field;

		private string costingCode3Field;

		private string costingCode4Field;

		private string costingCode5Field;

		private string itemDetailsField;

		private long? locationCodeField;

		private string actualDeliveryDateField;

		private string exLineNoField;

		private string requiredDateField;

		private double? requiredQuantityField;

		private string cOGSCostingCode2Field;

		private string cOGSCostingCode3Field;

		private string cOGSCostingCode4Field;

		private string cOGSCostingCode5Field;

		private string cSTforIPIField;

		private string cSTforPISField;

		private string cSTforCOFINSField;

		private string creditOriginCodeField;

		private string withoutInventoryMovementField;

		private long? agreementNoField;

		private long? agreementRowNumberField;

		private string shipToDescriptionField;

		private long? actualBaseEntryField;

		private long? actualBaseLineField;

		private long? docEntryField;

		private double? surplusesField;

		private double? defectAndBreakupField;

		private double? shortagesField;

		private string considerQuantityField;

		private string partialRetirementField;

		private double? retirementQuantityField;

		private double? retirementAPCField;

		private string thirdPartyField;

		private string expenseTypeField;

		private string receiptNumberField;

		private string expenseOperationTypeField;

		private string federalTaxIDField;

		private long? uoMEntryField;

		private double? inventoryQuantityField;

		private long? parentLineNumField;

		private long? incotermsField;

		private long? transportModeField;

		private string changeInventoryQuantityIndependentlyField;

		private string freeOfChargeBPField;

		private long? sACEntryField;

		private long? hSNEntryField;

		private double? grossPriceField;

		private double? grossTotalField;

		private double? grossTotalFCField;

		private long? nCMCodeField;

		private string enableReturnCostField;

		/// <summary>
		/// The U_TORDENIA_ backing fields are written only by their U_ properties. Where an
		/// XmlIgnore alias exists, it forwards through that property and keeps no copy of its own,
		/// so the alias and the U_ name always read the same value.
		/// </summary>
		private string u_TORDENIA_LOCOField;

		private string u_TORDENIA_QYSCField;

		private double? u_TORDENIA_RIPIField;

		private string u_TORDENIA_ISLCField;

		private string u_TORDENIA_ISWAField;

		private string u_TORDENIA_QUANField;

		private string u_TORDENIA_BATCField;

		private string u_TORDENIA_BAT2Field;

		private string u_TORDENIA_BBDTField;

		private string u_TORDENIA_LUIDField;

		private string u_TORDENIA_BATYField;

		private long? u_TORDENIA_BAENField;

		private long? u_TORDENIA_BALIField;

		private string u_TORDENIA_SENUField;

		private long? u_TORDENIA_PRDBField;

		private long? u_TORDENIA_PRDRField;

		private long? u_TORDENIA_PRDEField;

		private long? u_TORDENIA_PRDLField;

		private string u_TORDENIA_SSCCField;

		private string u_TORDENIA_EX3PField;

		private string u_TORDENIA_PQY2Field;

		private double? u_TORDENIA_IQTYField;

		private double? u_TORDENIA_QTY2Field;

		private string u_TORDENIA_UOM2Field;

		private string u_TORDENIA_SULRField;

		private string u_TORDENIA_RSNCField;

		private string u_TORDENIA_UFTXField;

		private string u_TORDENIA_SPNRField;

		private double? u_TORDENIA_U2TUField;

		private string u_TORDENIA_AMBAField;

		private string u_TORDENIA_SQOPField;

		private double? u_TORDENIA_PATQField;

		private string u_TORDENIA_PATYField;

		private string u_TORDENIA_BAC1Field;

		private string u_TORDENIA_BAV1Field;

		private string u_TORDENIA_BAC2Field;

		private string u_TORDENIA_BAV2Field;

		private string u_TORDENIA_BAC3Field;

		private string u_TORDENIA_BAV3Field;

		private string u_TORDENIA_MQU2Field;

		private double? u_TORDENIA_FREEField;

		private long? u_TORDENIA_SHLFField;

		private string u_TORDENIA_SLOCField;

		private string u_TORDENIA_SQSCField;

		private string u_TORDENIA_SLUIField;

		private string u_TORDENIA_MLUIField;

		private string u_TORDENIA_RLCOField;

		/// <summary>
		/// This is the only string field whose setter rewrites input: whitespace-only text is
		/// stored as null rather than as given.
		/// </summary>
		private string u_beas_verField;

		/// <summary>
		/// XmlIgnore keeps the dictionary out of the serialized row. Entries placed here never
		/// reach the XML through this class.
		/// </summary>
		[XmlIgnore]
		public TordeniaDictionary<string, object> UserFields
		{
			get
			{
				// Lazy creation lets callers add entries without a null check. Reading the
				// property just to inspect it still allocates an empty dictionary the first time.
				if (userFields == null)
				{
					userFields = new TordeniaDictionary<string, object>();
				}
				return userFields;
			}
		}

		/// <summary>
		/// Reads 0L both when never set and when set to 0. Only LineNumSpecified tells the two
		/// cases apart.
		/// </summary>
		public long LineNum
		{
			get
			{
				if (lineNumField.HasValue)
				{
					return lineNumField.Value;
				}
				return 0L;
			}
			set
			{
				lineNumField = value;
				// The flag goes up on every assignment, zero included. From this point on,
				// ShouldSerializeLineNum returns true without looking at the field.
				_shouldSerializeLineNum = true;
			}
		}

		/// <summary>
		/// The getter mirrors HasValue on the backing field. The setter acts only on false. Setting
		/// it to true does nothing, because there is no value to restore. A true written back after
		/// the element has been read, as XmlSerializer may do, therefore leaves the field exactly
		/// as the LineNum setter left it.
		/// </summary>
		[XmlIgnore]
		public bool LineNumSpecified
		{
			get
			{
				return lineNumField.HasValue;
			}
			set
			{
				// On false, only the field is nulled. _shouldSerializeLineNum stays up, so the
				// getter drops to 0L while ShouldSerializeLineNum keeps returning true.
				if (!value)
				{
					lineNumField = null;
				}
			}
		}

		/// <summary>
		/// String columns like this have no Specified or ShouldSerialize partner. XmlSerializer
		/// leaves a null string out of the output and writes an empty string as an empty element,
		/// so null and "" produce different XML.
		/// </summary>
		public string ItemCode
		{
			get
			{
				return itemCodeField;
			}
			set
			{
				itemCodeField = value;
			}
		}

		public string ItemDescription
		{
			get
			{
				return itemDescriptionField;
			}
			set
			{
				itemDescriptionField = value;
			}
		}

		/// <summary>
		/// Trace: on a fresh row Quantity reads 0.0 and QuantitySpecified is false. After Quantity
		/// = 0, the field holds 0.0, QuantitySpecified is true and the flag is up. After Quantity =
		/// 12.5, the getter returns 12.5. Nothing links this value to InventoryQuantity,
		/// RequiredQuantity or PackageQuantity.
		/// </summary>
		public double Quantity
		{
			get
			{
				if (quantityField.HasValue)
				{
					return quantityField.Value;
				}
				return 0.0;
			}
			set
			{
				quantityField = value;
				// The flag is raised for every double, including 0.0, -0.0 and NaN. The stored
				// value is never examined here.
				_shouldSerializeQuantity = true;
			}
		}

		/// <summary>
		/// Trace: with Quantity = 4 and then QuantitySpecified = false, the field becomes null and
		/// Quantity reads 0.0. ShouldSerializeQuantity still returns true because the flag stays
		/// raised.
		/// </summary>
		[XmlIgnore]
		public bool QuantitySpecified
		{
			get
			{
				return quantityField.HasValue;
			}
			set
			{
				// Only false is acted on. QuantitySpecified = true on a null field leaves it null,
				// so the getter still reads false afterwards.
				if (!value)
				{
					quantityField = null;
				}
			}
		}

		/// <summary>
		/// Kept as text. No date parsing or format check happens here, so whatever string the
		/// caller assigns is what gets written.
		/// </summary>
		public string ShipDate
		{
			get
			{
				return shipDateField;
			}
			set
			{
				shipDateField = value;
			}
		}

		/// <summary>
		/// Price, PriceAfterVAT, UnitPrice, GrossPrice and GrossBuyPrice each have their own field
		/// and flag. None is derived from another inside this class, so setting Price = 10 leaves
		/// PriceAfterVAT unset and reading 0.0.
		/// </summary>
		public double Price
		{
			get
			{
				if (priceField.HasValue)
				{
					return priceField.Value;
				}
				return 0.0;
			}
			set
			{
				priceField = value;
				_shouldSerializePrice = true;
			}
		}

		[XmlIgnore]
		public bool PriceSpecified
		{
			get
			{
				return priceField.HasValue;
			}
			set
			{
				if (!value)
				{
					priceField = null;
				}
			}
		}

		/// <summary>
		/// Set independently of Price. No VAT percentage is applied here, so Price = 100 together
		/// with PriceAfterVAT = 0 is stored exactly as given.
		/// </summary>
		public double PriceAfterVAT
		{
			get
			{
				if (priceAfterVATField.HasValue)
				{
					return priceAfterVATField.Value;
				}
				return 0.0;
			}
			set
			{
				priceAfterVATField = value;
				_shouldSerializePriceAfterVAT = true;
			}
		}

		[XmlIgnore]
		public bool PriceAfterVATSpecified
		{
			get
			{
				return priceAfterVATField.HasValue;
			}
			set
			{
				if (!value)
				{
					priceAfterVATField = null;
				}
			}
		}

		/// <summary>
		/// Free text with no check against any currency list. The Rate property is not tied to it.
		/// </summary>
		public string Currency
		{
			get
			{
				return currencyField;
			}
			set
			{
				currencyField = value;
			}
		}

		/// <summary>
		/// A double with no range check. Rate = 0 is stored, flagged and written like any other
		/// value. It is not treated as "no rate".
		/// </summary>
		public double Rate
		{
			get
			{
				if (rateField.HasValue)
				{
					return rateField.Value;
				}
				return 0.0;
			}
			set
			{
				rateField = value;
				_shouldSerializeRate = true;
			}
		}

		[XmlIgnore]
		public bool RateSpecified
		{
			get
			{
				return rateField.HasValue;
			}
			set
			{
				if (!value)
				{
					rateField = null;
				}
			}
		}

		/// <summary>
		/// Stored as given, with no clamping, so 150 or -5 pass through unchanged. Its
		/// ShouldSerialize method decides only from the flag and the zero test, never from the
		/// range.
		/// </summary>
		public double DiscountPercent
		{
			get
			{
				if (discountPercentField.HasValue)
				{
					return discountPercentField.Value;
				}
				return 0.0;
			}
			set
			{
				discountPercentField = value;
				_shouldSerializeDiscountPercent = true;
			}
		}

		[XmlIgnore]
		public bool DiscountPercentSpecified
		{
			get
			{
				return discountPercentField.HasValue;
			}
			set
			{
				if (!value)
				{
					discountPercentField = null;
				}
			}
		}

		public string VendorNum
		{
			get
			{
				return vendorNumField;
			}
			set
			{
				vendorNumField = value;
			}
		}

		public string SerialNum
		{
			get
			{
				return serialNumField;
			}
			set
			{
				serialNumField = value;
			}
		}

		public string WarehouseCode
		{
			get
			{
				return warehouseCodeField;
			}
			set
			{
				warehouseCodeField = value;
			}
		}

		/// <summary>
		/// A long column. Unset reads 0L, which cannot be told apart from an assigned 0 without
		/// SalesPersonCodeSpecified.
		/// </summary>
		public long SalesPersonCode
		{
			get
			{
				if (salesPersonCodeField.HasValue)
				{
					return salesPersonCodeField.Value;
				}
				return 0L;
			}
			set
			{
				salesPersonCodeField = value;
				_shouldSerializeSalesPersonCode = true;
			}
		}

		[XmlIgnore]
		public bool SalesPersonCodeSpecified
		{
			get
			{
				return salesPersonCodeField.HasValue;
			}
			set
			{
				if (!value)
				{
					salesPersonCodeField = null;
				}
			}
		}

		/// <summary>
		/// A double kept apart from SalesPersonCode. Setting one does not raise the other's flag,
		/// so a row may carry a commission without a sales person, or the reverse.
		/// </summary>
		public double CommisionPercent
		{
			get
			{
				if (commisionPercentField.HasValue)
				{
					return commisionPercentField.Value;
				}
				return 0.0;
			}
			set
			{
				commisionPercentField = value;
				_shouldSerializeCommisionPercent = true;
			}
		}

		[XmlIgnore]
		public bool CommisionPercentSpecified
		{
			get
			{
				return commisionPercentField.HasValue;
			}
			set
			{
				if (!value)
				{
					commisionPercentField = null;
				}
			}
		}

		/// <summary>
		/// Plain string. Its value does not influence any of the numeric flags or ShouldSerialize
		/// methods in this class.
		/// </summary>
		public string TreeType
		{
			get
			{
				return treeTypeField;
			}
			set
			{
				treeTypeField = value;
			}
		}

		public string AccountCode
		{
			get
			{
				return accountCodeField;
			}
			set
			{
				accountCodeField = value;
			}
		}

		public string UseBaseUnits
		{
			get
			{
				return useBaseUnitsField;
			}
			set
			{
				useBaseUnitsField = value;
			}
		}

		public string SupplierCatNum
		{
			get
			{
				return supplierCatNumField;
			}
			set
			{
				supplierCatNumField = value;
			}
		}

		/// <summary>
		/// CostingCode and CostingCode2 through CostingCode5 are five unrelated strings. Filling
		/// CostingCode5 does not require the lower-numbered ones to be set.
		/// </summary>
		public string CostingCode
		{
			get
			{
				return costingCodeField;
			}
			set
			{
				costingCodeField = value;
			}
		}

		public string ProjectCode
		{
			get
			{
				return projectCodeField;
			}
			set
			{
				projectCodeField = value;
			}
		}

		public string BarCode
		{
			get
			{
				return barCodeField;
			}
			set
			{
				barCodeField = value;
			}
		}

		public string VatGroup
		{
			get
			{
				return vatGroupField;
			}
			set
			{
				vatGroupField = value;
			}
		}

		/// <summary>
		/// Each dimension and its unit are separate properties with separate flags. Height1 = 2.5
		/// leaves Hight1Unit unset, so Hight1UnitSpecified stays false and Hight1Unit reads 0L.
		/// </summary>
		public double Height1
		{
			get
			{
				if (height1Field.HasValue)
				{
					return height1Field.Value;
				}
				return 0.0;
			}
			set
			{
				height1Field = value;
				_shouldSerializeHeight1 = true;
			}
		}

		[XmlIgnore]
		public bool Height1Specified
		{
			get
			{
				return height1Field.HasValue;
			}
			set
			{
				if (!value)
				{
					height1Field = null;
				}
			}
		}

		/// <summary>
		/// XmlSerializer pairs Hight1UnitSpecified and ShouldSerializeHight1Unit with this property
		/// by exact name. Renaming any one of the three without the others breaks that pairing.
		/// </summary>
		public long Hight1Unit
		{
			get
			{
				if (hight1UnitField.HasValue)
				{
					return hight1UnitField.Value;
				}
				return 0L;
			}
			set
			{
				hight1UnitField = value;
				_shouldSerializeHight1Unit = true;
			}
		}

		/// <summary>
		/// The same pattern as the other Specified properties, but spelled to match Hight1Unit, not
		/// Height1Unit. A Height1UnitSpecified would not be paired with this column.
		/// </summary>
		[XmlIgnore]
		public bool Hight1UnitSpecified
		{
			get
			{
				return hight1UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					hight1UnitField = null;
				}
			}
		}

		public double Height2
		{
			get
			{
				if (height2Field.HasValue)
				{
					return height2Field.Value;
				}
				return 0.0;
			}
			set
			{
				height2Field = value;
				_shouldSerializeHeight2 = true;
			}
		}

		[XmlIgnore]
		public bool Height2Specified
		{
			get
			{
				return height2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					height2Field = null;
				}
			}
		}

		public long Height2Unit
		{
			get
			{
				if (height2UnitField.HasValue)
				{
					return height2UnitField.Value;
				}
				return 0L;
			}
			set
			{
				height2UnitField = value;
				_shouldSerializeHeight2Unit = true;
			}
		}

		[XmlIgnore]
		public bool Height2UnitSpecified
		{
			get
			{
				return height2UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					height2UnitField = null;
				}
			}
		}

		/// <summary>
		/// Lengh1, Lengh1Unit, Lengh2 and Lengh2Unit keep their spelling in every related member
		/// name. The Specified and ShouldSerialize partners must stay spelled the same way to be
		/// found.
		/// </summary>
		public double Lengh1
		{
			get
			{
				if (lengh1Field.HasValue)
				{
					return lengh1Field.Value;
				}
				return 0.0;
			}
			set
			{
				lengh1Field = value;
				_shouldSerializeLengh1 = true;
			}
		}

		[XmlIgnore]
		public bool Lengh1Specified
		{
			get
			{
				return lengh1Field.HasValue;
			}
			set
			{
				if (!value)
				{
					lengh1Field = null;
				}
			}
		}

		public long Lengh1Unit
		{
			get
			{
				if (lengh1UnitField.HasValue)
				{
					return lengh1UnitField.Value;
				}
				return 0L;
			}
			set
			{
				lengh1UnitField = value;
				_shouldSerializeLengh1Unit = true;
			}
		}

		[XmlIgnore]
		public bool Lengh1UnitSpecified
		{
			get
			{
				return lengh1UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					lengh1UnitField = null;
				}
			}
		}

		public double Lengh2
		{
			get
			{
				if (lengh2Field.HasValue)
				{
					return lengh2Field.Value;
				}
				return 0.0;
			}
			set
			{
				lengh2Field = value;
				_shouldSerializeLengh2 = true;
			}
		}

		[XmlIgnore]
		public bool Lengh2Specified
		{
			get
			{
				return lengh2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					lengh2Field = null;
				}
			}
		}

		public long Lengh2Unit
		{
			get
			{
				if (lengh2UnitField.HasValue)
				{
					return lengh2UnitField.Value;
				}
				return 0L;
			}
			set
			{
				lengh2UnitField = value;
				_shouldSerializeLengh2Unit = true;
			}
		}

		[XmlIgnore]
		public bool Lengh2UnitSpecified
		{
			get
			{
				return lengh2UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					lengh2UnitField = null;
				}
			}
		}

		/// <summary>
		/// A double weight with its own flag. Weight1Unit is a separate long, so a weight can be
		/// stored without a unit and serialized on its own.
		/// </summary>
		public double Weight1
		{
			get
			{
				if (weight1Field.HasValue)
				{
					return weight1Field.Value;
				}
				return 0.0;
			}
			set
			{
				weight1Field = value;
				_shouldSerializeWeight1 = true;
			}
		}

		[XmlIgnore]
		public bool Weight1Specified
		{
			get
			{
				return weight1Field.HasValue;
			}
			set
			{
				if (!value)
				{
					weight1Field = null;
				}
			}
		}

		public long Weight1Unit
		{
			get
			{
				if (weight1UnitField.HasValue)
				{
					return weight1UnitField.Value;
				}
				return 0L;
			}
			set
			{
				weight1UnitField = value;
				_shouldSerializeWeight1Unit = true;
			}
		}

		[XmlIgnore]
		public bool Weight1UnitSpecified
		{
			get
			{
				return weight1UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					weight1UnitField = null;
				}
			}
		}

		public double Weight2
		{
			get
			{
				if (weight2Field.HasValue)
				{
					return weight2Field.Value;
				}
				return 0.0;
			}
			set
			{
				weight2Field = value;
				_shouldSerializeWeight2 = true;
			}
		}

		[XmlIgnore]
		public bool Weight2Specified
		{
			get
			{
				return weight2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					weight2Field = null;
				}
			}
		}

		public long Weight2Unit
		{
			get
			{
				if (weight2UnitField.HasValue)
				{
					return weight2UnitField.Value;
				}
				return 0L;
			}
			set
			{
				weight2UnitField = value;
				_shouldSerializeWeight2Unit = true;
			}
		}

		[XmlIgnore]
		public bool Weight2UnitSpecified
		{
			get
			{
				return weight2UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					weight2UnitField = null;
				}
			}
		}

		/// <summary>
		/// Factor1 through Factor4 are four independent doubles. Nothing in this class multiplies
		/// them together or into Quantity, so any product must be computed by the caller.
		/// </summary>
		public double Factor1
		{
			get
			{
				if (factor1Field.HasValue)
				{
					return factor1Field.Value;
				}
				return 0.0;
			}
			set
			{
				factor1Field = value;
				_shouldSerializeFactor1 = true;
			}
		}

		[XmlIgnore]
		public bool Factor1Specified
		{
			get
			{
				return factor1Field.HasValue;
			}
			set
			{
				if (!value)
				{
					factor1Field = null;
				}
			}
		}

		public double Factor2
		{
			get
			{
				if (factor2Field.HasValue)
				{
					return factor2Field.Value;
				}
				return 0.0;
			}
			set
			{
				factor2Field = value;
				_shouldSerializeFactor2 = true;
			}
		}

		[XmlIgnore]
		public bool Factor2Specified
		{
			get
			{
				return factor2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					factor2Field = null;
				}
			}
		}

		public double Factor3
		{
			get
			{
				if (factor3Field.HasValue)
				{
					return factor3Field.Value;
				}
				return 0.0;
			}
			set
			{
				factor3Field = value;
				_shouldSerializeFactor3 = true;
			}
		}

		[XmlIgnore]
		public bool Factor3Specified
		{
			get
			{
				return factor3Field.HasValue;
			}
			set
			{
				if (!value)
				{
					factor3Field = null;
				}
			}
		}

		public double Factor4
		{
			get
			{
				if (factor4Field.HasValue)
				{
					return factor4Field.Value;
				}
				return 0.0;
			}
			set
			{
				factor4Field = value;
				_shouldSerializeFactor4 = true;
			}
		}

		[XmlIgnore]
		public bool Factor4Specified
		{
			get
			{
				return factor4Field.HasValue;
			}
			set
			{
				if (!value)
				{
					factor4Field = null;
				}
			}
		}

		/// <summary>
		/// BaseType, BaseEntry and BaseLine are stored separately. Setting one neither requires nor
		/// sets the others, so a row can carry BaseEntry = 15 while BaseType is unset and reads 0L.
		/// </summary>
		public long BaseType
		{
			get
			{
				if (baseTypeField.HasValue)
				{
					return baseTypeField.Value;
				}
				return 0L;
			}
			set
			{
				baseTypeField = value;
				_shouldSerializeBaseType = true;
			}
		}

		/// <summary>
		/// Reads false until BaseType is assigned. Clearing it with false nulls the field but keeps
		/// the flag, as with the other numeric columns.
		/// </summary>
		[XmlIgnore]
		public bool BaseTypeSpecified
		{
			get
			{
				return baseTypeField.HasValue;
			}
			set
			{
				if (!value)
				{
					baseTypeField = null;
				}
			}
		}

		public long BaseEntry
		{
			get
			{
				if (baseEntryField.HasValue)
				{
					return baseEntryField.Value;
				}
				return 0L;
			}
			set
			{
				baseEntryField = value;
				_shouldSerializeBaseEntry = true;
			}
		}

		[XmlIgnore]
		public bool BaseEntrySpecified
		{
			get
			{
				return baseEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					baseEntryField = null;
				}
			}
		}

		public long BaseLine
		{
			get
			{
				if (baseLineField.HasValue)
				{
					return baseLineField.Value;
				}
				return 0L;
			}
			set
			{
				baseLineField = value;
				_shouldSerializeBaseLine = true;
			}
		}

		[XmlIgnore]
		public bool BaseLineSpecified
		{
			get
			{
				return baseLineField.HasValue;
			}
			set
			{
				if (!value)
				{
					baseLineField = null;
				}
			}
		}

		/// <summary>
		/// A double with its own flag. VolumeUnit is not set alongside it, and nothing here derives
		/// it from the width, height or length columns.
		/// </summary>
		public double Volume
		{
			get
			{
				if (volumeField.HasValue)
				{
					return volumeField.Value;
				}
				return 0.0;
			}
			set
			{
				volumeField = value;
				_shouldSerializeVolume = true;
			}
		}

		[XmlIgnore]
		public bool VolumeSpecified
		{
			get
			{
				return volumeField.HasValue;
			}
			set
			{
				if (!value)
				{
					volumeField = null;
				}
			}
		}

		public long VolumeUnit
		{
			get
			{
				if (volumeUnitField.HasValue)
				{
					return volumeUnitField.Value;
				}
				return 0L;
			}
			set
			{
				volumeUnitField = value;
				_shouldSerializeVolumeUnit = true;
			}
		}

		[XmlIgnore]
		public bool VolumeUnitSpecified
		{
			get
			{
				return volumeUnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					volumeUnitField = null;
				}
			}
		}

		/// <summary>
		/// Width1, Width1Unit, Width2 and Width2Unit are four independent nullable columns. Each
		/// one reads 0 until it is assigned.
		/// </summary>
		public double Width1
		{
			get
			{
				if (width1Field.HasValue)
				{
					return width1Field.Value;
				}
				return 0.0;
			}
			set
			{
				width1Field = value;
				_shouldSerializeWidth1 = true;
			}
		}

		[XmlIgnore]
		public bool Width1Specified
		{
			get
			{
				return width1Field.HasValue;
			}
			set
			{
				if (!value)
				{
					width1Field = null;
				}
			}
		}

		public long Width1Unit
		{
			get
			{
				if (width1UnitField.HasValue)
				{
					return width1UnitField.Value;
				}
				return 0L;
			}
			set
			{
				width1UnitField = value;
				_shouldSerializeWidth1Unit = true;
			}
		}

		[XmlIgnore]
		public bool Width1UnitSpecified
		{
			get
			{
				return width1UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					width1UnitField = null;
				}
			}
		}

		public double Width2
		{
			get
			{
				if (width2Field.HasValue)
				{
					return width2Field.Value;
				}
				return 0.0;
			}
			set
			{
				width2Field = value;
				_shouldSerializeWidth2 = true;
			}
		}

		[XmlIgnore]
		public bool Width2Specified
		{
			get
			{
				return width2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					width2Field = null;
				}
			}
		}

		public long Width2Unit
		{
			get
			{
				if (width2UnitField.HasValue)
				{
					return width2UnitField.Value;
				}
				return 0L;
			}
			set
			{
				width2UnitField = value;
				_shouldSerializeWidth2Unit = true;
			}
		}

		[XmlIgnore]
		public bool Width2UnitSpecified
		{
			get
			{
				return width2UnitField.HasValue;
			}
			set
			{
				if (!value)
				{
					width2UnitField = null;
				}
			}
		}

		/// <summary>
		/// Plain string, passed through unchanged. Null is left out of the XML and an empty string
		/// becomes an empty element.
		/// </summary>
		public string Address
		{
			get
			{
				return addressField;
			}
			set
			{
				addressField = value;
			}
		}

		public string TaxCode
		{
			get
			{
				return taxCodeField;
			}
			set
			{
				taxCodeField = value;
			}
		}

		public string TaxType
		{
			get
			{
				return taxTypeField;
			}
			set
			{
				taxTypeField = value;
			}
		}

		public string TaxLiable
		{
			get
			{
				return taxLiableField;
			}
			set
			{
				taxLiableField = value;
			}
		}

		public string BackOrder
		{
			get
			{
				return backOrderField;
			}
			set
			{
				backOrderField = value;
			}
		}

		public string FreeText
		{
			get
			{
				return freeTextField;
			}
			set
			{
				freeTextField = value;
			}
		}

		/// <summary>
		/// A long column, unlike the string columns ShipToCode and ShipToDescription. Unset reads
		/// 0L.
		/// </summary>
		public long ShippingMethod
		{
			get
			{
				if (shippingMethodField.HasValue)
				{
					return shippingMethodField.Value;
				}
				return 0L;
			}
			set
			{
				shippingMethodField = value;
				_shouldSerializeShippingMethod = true;
			}
		}

		[XmlIgnore]
		public bool ShippingMethodSpecified
		{
			get
			{
				return shippingMethodField.HasValue;
			}
			set
			{
				if (!value)
				{
					shippingMethodField = null;
				}
			}
		}

		public string CorrectionInvoiceItem
		{
			get
			{
				return correctionInvoiceItemField;
			}
			set
			{
				correctionInvoiceItemField = value;
			}
		}

		/// <summary>
		/// CorrInvAmountToStock and CorrInvAmountToDiffAcct are separate doubles. The class neither
		/// splits one amount between them nor checks that they add up to anything.
		/// </summary>
		public double CorrInvAmountToStock
		{
			get
			{
				if (corrInvAmountToStockField.HasValue)
				{
					return corrInvAmountToStockField.Value;
				}
				return 0.0;
			}
			set
			{
				corrInvAmountToStockField = value;
				_shouldSerializeCorrInvAmountToStock = true;
			}
		}

		[XmlIgnore]
		public bool CorrInvAmountToStockSpecified
		{
			get
			{
				return corrInvAmountToStockField.HasValue;
			}
			set
			{
				if (!value)
				{
					corrInvAmountToStockField = null;
				}
			}
		}

		public double CorrInvAmountToDiffAcct
		{
			get
			{
				if (corrInvAmountToDiffAcctField.HasValue)
				{
					return corrInvAmountToDiffAcctField.Value;
				}
				return 0.0;
			}
			set
			{
				corrInvAmountToDiffAcctField = value;
				_shouldSerializeCorrInvAmountToDiffAcct = true;
			}
		}

		[XmlIgnore]
		public bool CorrInvAmountToDiffAcctSpecified
		{
			get
			{
				return corrInvAmountToDiffAcctField.HasValue;
			}
			set
			{
				if (!value)
				{
					corrInvAmountToDiffAcctField = null;
				}
			}
		}

		/// <summary>
		/// WTLiable, DeferredTax, TaxLiable and TaxOnly are plain strings with no Specified
		/// partner. Any value, including null, is stored as given.
		/// </summary>
		public string WTLiable
		{
			get
			{
				return wTLiableField;
			}
			set
			{
				wTLiableField = value;
			}
		}

		public string DeferredTax
		{
			get
			{
				return deferredTaxField;
			}
			set
			{
				deferredTaxField = value;
			}
		}

		public string MeasureUnit
		{
			get
			{
				return measureUnitField;
			}
			set
			{
				measureUnitField = value;
			}
		}

		/// <summary>
		/// A double column named UnitsOfMeasurment. Its Specified and ShouldSerialize partners use
		/// the same spelling, which XmlSerializer needs in order to find them.
		/// </summary>
		public double UnitsOfMeasurment
		{
			get
			{
				if (unitsOfMeasurmentField.HasValue)
				{
					return unitsOfMeasurmentField.Value;
				}
				return 0.0;
			}
			set
			{
				unitsOfMeasurmentField = value;
				_shouldSerializeUnitsOfMeasurment = true;
			}
		}

		[XmlIgnore]
		public bool UnitsOfMeasurmentSpecified
		{
			get
			{
				return unitsOfMeasurmentField.HasValue;
			}
			set
			{
				if (!value)
				{
					unitsOfMeasurmentField = null;
				}
			}
		}

		/// <summary>
		/// Not computed from Quantity and Price. A LineTotal of 0 assigned on purpose is still
		/// written, because the setter raises the flag whatever value it stores.
		/// </summary>
		public double LineTotal
		{
			get
			{
				if (lineTotalField.HasValue)
				{
					return lineTotalField.Value;
				}
				return 0.0;
			}
			set
			{
				lineTotalField = value;
				_shouldSerializeLineTotal = true;
			}
		}

		[XmlIgnore]
		public bool LineTotalSpecified
		{
			get
			{
				return lineTotalField.HasValue;
			}
			set
			{
				if (!value)
				{
					lineTotalField = null;
				}
			}
		}

		/// <summary>
		/// Stored without range checking, so 19 and 0.19 are both kept exactly as given. TaxTotal
		/// is not recomputed from it.
		/// </summary>
		public double TaxPercentagePerRow
		{
			get
			{
				if (taxPercentagePerRowField.HasValue)
				{
					return taxPercentagePerRowField.Value;
				}
				return 0.0;
			}
			set
			{
				taxPercentagePerRowField = value;
				_shouldSerializeTaxPercentagePerRow = true;
			}
		}

		[XmlIgnore]
		public bool TaxPercentagePerRowSpecified
		{
			get
			{
				return taxPercentagePerRowField.HasValue;
			}
			set
			{
				if (!value)
				{
					taxPercentagePerRowField = null;
				}
			}
		}

		/// <summary>
		/// An independent double. Setting TaxPercentagePerRow or LineTotal does not update it, and
		/// it does not update them.
		/// </summary>
		public double TaxTotal
		{
			get
			{
				if (taxTotalField.HasValue)
				{
					return taxTotalField.Value;
				}
				return 0.0;
			}
			set
			{
				taxTotalField = value;
				_shouldSerializeTaxTotal = true;
			}
		}

		[XmlIgnore]
		public bool TaxTotalSpecified
		{
			get
			{
				return taxTotalField.HasValue;
			}
			set
			{
				if (!value)
				{
					taxTotalField = null;
				}
			}
		}

		public string ConsumerSalesForecast
		{
			get
			{
				return consumerSalesForecastField;
			}
			set
			{
				consumerSalesForecastField = value;
			}
		}

		/// <summary>
		/// The same nullable pattern as the other amounts. Reads 0.0 until assigned, and
		/// ExciseAmountSpecified tells unset from zero.
		/// </summary>
		public double ExciseAmount
		{
			get
			{
				if (exciseAmountField.HasValue)
				{
					return exciseAmountField.Value;
				}
				return 0.0;
			}
			set
			{
				exciseAmountField = value;
				_shouldSerializeExciseAmount = true;
			}
		}

		[XmlIgnore]
		public bool ExciseAmountSpecified
		{
			get
			{
				return exciseAmountField.HasValue;
			}
			set
			{
				if (!value)
				{
					exciseAmountField = null;
				}
			}
		}

		public string CountryOrg
		{
			get
			{
				return countryOrgField;
			}
			set
			{
				countryOrgField = value;
			}
		}

		public string SWW
		{
			get
			{
				return sWWField;
			}
			set
			{
				sWWField = value;
			}
		}

		public string TransactionType
		{
			get
			{
				return transactionTypeField;
			}
			set
			{
				transactionTypeField = value;
			}
		}

		public string DistributeExpense
		{
			get
			{
				return distributeExpenseField;
			}
			set
			{
				distributeExpenseField = value;
			}
		}

		public string ShipToCode
		{
			get
			{
				return shipToCodeField;
			}
			set
			{
				shipToCodeField = value;
			}
		}

		/// <summary>
		/// RowTotalFC, GrossTotal and GrossTotalFC each keep their own field. None is converted
		/// from another using Rate inside this class.
		/// </summary>
		public double RowTotalFC
		{
			get
			{
				if (rowTotalFCField.HasValue)
				{
					return rowTotalFCField.Value;
				}
				return 0.0;
			}
			set
			{
				rowTotalFCField = value;
				_shouldSerializeRowTotalFC = true;
			}
		}

		[XmlIgnore]
		public bool RowTotalFCSpecified
		{
			get
			{
				return rowTotalFCField.HasValue;
			}
			set
			{
				if (!value)
				{
					rowTotalFCField = null;
				}
			}
		}

		public string CFOPCode
		{
			get
			{
				return cFOPCodeField;
			}
			set
			{
				cFOPCodeField = value;
			}
		}

		public string CSTCode
		{
			get
			{
				return cSTCodeField;
			}
			set
			{
				cSTCodeField = value;
			}
		}

		/// <summary>
		/// A long column that reads 0L while unset. Clearing it through UsageSpecified = false
		/// leaves ShouldSerializeUsage returning true if Usage was ever assigned.
		/// </summary>
		public long Usage
		{
			get
			{
				if (usageField.HasValue)
				{
					return usageField.Value;
				}
				return 0L;
			}
			set
			{
				usageField = value;
				_shouldSerializeUsage = true;
			}
		}

		[XmlIgnore]
		public bool UsageSpecified
		{
			get
			{
				return usageField.HasValue;
			}
			set
			{
				if (!value)
				{
					usageField = null;
				}
			}
		}

		public string TaxOnly
		{
			get
			{
				return taxOnlyField;
			}
			set
			{
				taxOnlyField = value;
			}
		}

		/// <summary>
		/// Separate from Price. Assigning UnitPrice = 9.99 leaves Price untouched, and the two
		/// flags move independently.
		/// </summary>
		public double UnitPrice
		{
			get
			{
				if (unitPriceField.HasValue)
				{
					return unitPriceField.Value;
				}
				return 0.0;
			}
			set
			{
				unitPriceField = value;
				_shouldSerializeUnitPrice = true;
			}
		}

		[XmlIgnore]
		public bool UnitPriceSpecified
		{
			get
			{
				return unitPriceField.HasValue;
			}
			set
			{
				if (!value)
				{
					unitPriceField = null;
				}
			}
		}

		public string LineStatus
		{
			get
			{
				return lineStatusField;
			}
			set
			{
				lineStatusField = value;
			}
		}

		/// <summary>
		/// A double, so fractional package counts such as 2.5 are stored unchanged. Quantity is not
		/// divided into packages here.
		/// </summary>
		public double PackageQuantity
		{
			get
			{
				if (packageQuantityField.HasValue)
				{
					return packageQuantityField.Value;
				}
				return 0.0;
			}
			set
			{
				packageQuantityField = value;
				_shouldSerializePackageQuantity = true;
			}
		}

		[XmlIgnore]
		public bool PackageQuantitySpecified
		{
			get
			{
				return packageQuantityField.HasValue;
			}
			set
			{
				if (!value)
				{
					packageQuantityField = null;
				}
			}
		}

		public string LineType
		{
			get
			{
				return lineTypeField;
			}
			set
			{
				lineTypeField = value;
			}
		}

		public string COGSCostingCode
		{
			get
			{
				return cOGSCostingCodeField;
			}
			set
			{
				cOGSCostingCodeField = value;
			}
		}

		public string COGSAccountCode
		{
			get
			{
				return cOGSAccountCodeField;
			}
			set
			{
				cOGSAccountCodeField = value;
			}
		}

		public string ChangeAssemlyBoMWarehouse
		{
			get
			{
				return changeAssemlyBoMWarehouseField;
			}
			set
			{
				changeAssemlyBoMWarehouseField = value;
			}
		}

		public double GrossBuyPrice
		{
			get
			{
				if (grossBuyPriceField.HasValue)
				{
					return grossBuyPriceField.Value;
				}
				return 0.0;
			}
			set
			{
				grossBuyPriceField = value;
				_shouldSerializeGrossBuyPrice = true;
			}
		}

		[XmlIgnore]
		public bool GrossBuyPriceSpecified
		{
			get
			{
				return grossBuyPriceField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossBuyPriceField = null;
				}
			}
		}

		/// <summary>
		/// A long, while the neighbouring GrossBuyPrice and GrossProfitTotalBasePrice are doubles.
		/// Assigning a fractional number needs a cast by the caller.
		/// </summary>
		public long GrossBase
		{
			get
			{
				if (grossBaseField.HasValue)
				{
					return grossBaseField.Value;
				}
				return 0L;
			}
			set
			{
				grossBaseField = value;
				_shouldSerializeGrossBase = true;
			}
		}

		[XmlIgnore]
		public bool GrossBaseSpecified
		{
			get
			{
				return grossBaseField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossBaseField = null;
				}
			}
		}

		public double GrossProfitTotalBasePrice
		{
			get
			{
				if (grossProfitTotalBasePriceField.HasValue)
				{
					return grossProfitTotalBasePriceField.Value;
				}
				return 0.0;
			}
			set
			{
				grossProfitTotalBasePriceField = value;
				_shouldSerializeGrossProfitTotalBasePrice = true;
			}
		}

		[XmlIgnore]
		public bool GrossProfitTotalBasePriceSpecified
		{
			get
			{
				return grossProfitTotalBasePriceField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossProfitTotalBasePriceField = null;
				}
			}
		}

		/// <summary>
		/// One of four additional costing-code strings. Like CostingCode, it is stored without
		/// validation.
		/// </summary>
		public string CostingCode2
		{
			get
			{
				return costingCode2Field;
			}
			set
			{
				costingCode2Field = value;
			}
		}

		public string CostingCode3
		{
			get
			{
				return costingCode3Field;
			}
			set
			{
				costingCode3Field = value;
			}
		}

		public string CostingCode4
		{
			get
			{
				return costingCode4Field;
			}
			set
			{
				costingCode4Field = value;
			}
		}

		public string CostingCode5
		{
			get
			{
				return costingCode5Field;
			}
			set
			{
				costingCode5Field = value;
			}
		}

		public string ItemDetails
		{
			get
			{
				return itemDetailsField;
			}
			set
			{
				itemDetailsField = value;
			}
		}

		/// <summary>
		/// A long column that reads 0L while unset. It has no link to the string WarehouseCode or
		/// to U_TORDENIA_LOCO.
		/// </summary>
		public long LocationCode
		{
			get
			{
				if (locationCodeField.HasValue)
				{
					return locationCodeField.Value;
				}
				return 0L;
			}
			set
			{
				locationCodeField = value;
				_shouldSerializeLocationCode = true;
			}
		}

		[XmlIgnore]
		public bool LocationCodeSpecified
		{
			get
			{
				return locationCodeField.HasValue;
			}
			set
			{
				if (!value)
				{
					locationCodeField = null;
				}
			}
		}

		/// <summary>
		/// Stored as text. RequiredDate and ShipDate follow the same rule, and none of the three is
		/// compared with another.
		/// </summary>
		public string ActualDeliveryDate
		{
			get
			{
				return actualDeliveryDateField;
			}
			set
			{
				actualDeliveryDateField = value;
			}
		}

		public string ExLineNo
		{
			get
			{
				return exLineNoField;
			}
			set
			{
				exLineNoField = value;
			}
		}

		public string RequiredDate
		{
			get
			{
				return requiredDateField;
			}
			set
			{
				requiredDateField = value;
			}
		}

		/// <summary>
		/// A double distinct from Quantity. RequiredQuantity = 3 with Quantity unset is kept
		/// exactly as assigned.
		/// </summary>
		public double RequiredQuantity
		{
			get
			{
				if (requiredQuantityField.HasValue)
				{
					return requiredQuantityField.Value;
				}
				return 0.0;
			}
			set
			{
				requiredQuantityField = value;
				_shouldSerializeRequiredQuantity = true;
			}
		}

		[XmlIgnore]
		public bool RequiredQuantitySpecified
		{
			get
			{
				return requiredQuantityField.HasValue;
			}
			set
			{
				if (!value)
				{
					requiredQuantityField = null;
				}
			}
		}

		/// <summary>
		/// COGSCostingCode through COGSCostingCode5 mirror the CostingCode strings by name only.
		/// Nothing copies values between the two sets.
		/// </summary>
		public string COGSCostingCode2
		{
			get
			{
				return cOGSCostingCode2Field;
			}
			set
			{
				cOGSCostingCode2Field = value;
			}
		}

		public string COGSCostingCode3
		{
			get
			{
				return cOGSCostingCode3Field;
			}
			set
			{
				cOGSCostingCode3Field = value;
			}
		}

		public string COGSCostingCode4
		{
			get
			{
				return cOGSCostingCode4Field;
			}
			set
			{
				cOGSCostingCode4Field = value;
			}
		}

		public string COGSCostingCode5
		{
			get
			{
				return cOGSCostingCode5Field;
			}
			set
			{
				cOGSCostingCode5Field = value;
			}
		}

		public string CSTforIPI
		{
			get
			{
				return cSTforIPIField;
			}
			set
			{
				cSTforIPIField = value;
			}
		}

		public string CSTforPIS
		{
			get
			{
				return cSTforPISField;
			}
			set
			{
				cSTforPISField = value;
			}
		}

		public string CSTforCOFINS
		{
			get
			{
				return cSTforCOFINSField;
			}
			set
			{
				cSTforCOFINSField = value;
			}
		}

		public string CreditOriginCode
		{
			get
			{
				return creditOriginCodeField;
			}
			set
			{
				creditOriginCodeField = value;
			}
		}

		public string WithoutInventoryMovement
		{
			get
			{
				return withoutInventoryMovementField;
			}
			set
			{
				withoutInventoryMovementField = value;
			}
		}

		/// <summary>
		/// AgreementNo and AgreementRowNumber are separate longs. Setting the row number alone is
		/// allowed and raises only its own flag.
		/// </summary>
		public long AgreementNo
		{
			get
			{
				if (agreementNoField.HasValue)
				{
					return agreementNoField.Value;
				}
				return 0L;
			}
			set
			{
				agreementNoField = value;
				_shouldSerializeAgreementNo = true;
			}
		}

		[XmlIgnore]
		public bool AgreementNoSpecified
		{
			get
			{
				return agreementNoField.HasValue;
			}
			set
			{
				if (!value)
				{
					agreementNoField = null;
				}
			}
		}

		public long AgreementRowNumber
		{
			get
			{
				if (agreementRowNumberField.HasValue)
				{
					return agreementRowNumberField.Value;
				}
				return 0L;
			}
			set
			{
				agreementRowNumberField = value;
				_shouldSerializeAgreementRowNumber = true;
			}
		}

		[XmlIgnore]
		public bool AgreementRowNumberSpecified
		{
			get
			{
				return agreementRowNumberField.HasValue;
			}
			set
			{
				if (!value)
				{
					agreementRowNumberField = null;
				}
			}
		}

		public string ShipToDescription
		{
			get
			{
				return shipToDescriptionField;
			}
			set
			{
				shipToDescriptionField = value;
			}
		}

		/// <summary>
		/// ActualBaseEntry and ActualBaseLine have their own fields and do not fall back to
		/// BaseEntry or BaseLine when unset. Unset, they read 0L.
		/// </summary>
		public long ActualBaseEntry
		{
			get
			{
				if (actualBaseEntryField.HasValue)
				{
					return actualBaseEntryField.Value;
				}
				return 0L;
			}
			set
			{
				actualBaseEntryField = value;
				_shouldSerializeActualBaseEntry = true;
			}
		}

		[XmlIgnore]
		public bool ActualBaseEntrySpecified
		{
			get
			{
				return actualBaseEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					actualBaseEntryField = null;
				}
			}
		}

		public long ActualBaseLine
		{
			get
			{
				if (actualBaseLineField.HasValue)
				{
					return actualBaseLineField.Value;
				}
				return 0L;
			}
			set
			{
				actualBaseLineField = value;
				_shouldSerializeActualBaseLine = true;
			}
		}

		[XmlIgnore]
		public bool ActualBaseLineSpecified
		{
			get
			{
				return actualBaseLineField.HasValue;
			}
			set
			{
				if (!value)
				{
					actualBaseLineField = null;
				}
			}
		}

		/// <summary>
		/// Kept like any other numeric column. DocEntry = 0 assigned explicitly is flagged and
		/// serialized, while a never-assigned DocEntry also reads 0L but has DocEntrySpecified
		/// false.
		/// </summary>
		public long DocEntry
		{
			get
			{
				if (docEntryField.HasValue)
				{
					return docEntryField.Value;
				}
				return 0L;
			}
			set
			{
				docEntryField = value;
				_shouldSerializeDocEntry = true;
			}
		}

		[XmlIgnore]
		public bool DocEntrySpecified
		{
			get
			{
				return docEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					docEntryField = null;
				}
			}
		}

		/// <summary>
		/// Surpluses, DefectAndBreakup and Shortages are three independent doubles. The class does
		/// not balance them against Quantity.
		/// </summary>
		public double Surpluses
		{
			get
			{
				if (surplusesField.HasValue)
				{
					return surplusesField.Value;
				}
				return 0.0;
			}
			set
			{
				surplusesField = value;
				_shouldSerializeSurpluses = true;
			}
		}

		[XmlIgnore]
		public bool SurplusesSpecified
		{
			get
			{
				return surplusesField.HasValue;
			}
			set
			{
				if (!value)
				{
					surplusesField = null;
				}
			}
		}

		public double DefectAndBreakup
		{
			get
			{
				if (defectAndBreakupField.HasValue)
				{
					return defectAndBreakupField.Value;
				}
				return 0.0;
			}
			set
			{
				defectAndBreakupField = value;
				_shouldSerializeDefectAndBreakup = true;
			}
		}

		[XmlIgnore]
		public bool DefectAndBreakupSpecified
		{
			get
			{
				return defectAndBreakupField.HasValue;
			}
			set
			{
				if (!value)
				{
					defectAndBreakupField = null;
				}
			}
		}

		public double Shortages
		{
			get
			{
				if (shortagesField.HasValue)
				{
					return shortagesField.Value;
				}
				return 0.0;
			}
			set
			{
				shortagesField = value;
				_shouldSerializeShortages = true;
			}
		}

		[XmlIgnore]
		public bool ShortagesSpecified
		{
			get
			{
				return shortagesField.HasValue;
			}
			set
			{
				if (!value)
				{
					shortagesField = null;
				}
			}
		}

		public string ConsiderQuantity
		{
			get
			{
				return considerQuantityField;
			}
			set
			{
				considerQuantityField = value;
			}
		}

		public string PartialRetirement
		{
			get
			{
				return partialRetirementField;
			}
			set
			{
				partialRetirementField = value;
			}
		}

		/// <summary>
		/// A double column. PartialRetirement, a string, does not gate whether this value is stored
		/// or written.
		/// </summary>
		public double RetirementQuantity
		{
			get
			{
				if (retirementQuantityField.HasValue)
				{
					return retirementQuantityField.Value;
				}
				return 0.0;
			}
			set
			{
				retirementQuantityField = value;
				_shouldSerializeRetirementQuantity = true;
			}
		}

		[XmlIgnore]
		public bool RetirementQuantitySpecified
		{
			get
			{
				return retirementQuantityField.HasValue;
			}
			set
			{
				if (!value)
				{
					retirementQuantityField = null;
				}
			}
		}

		public double RetirementAPC
		{
			get
			{
				if (retirementAPCField.HasValue)
				{
					return retirementAPCField.Value;
				}
				return 0.0;
			}
			set
			{
				retirementAPCField = value;
				_shouldSerializeRetirementAPC = true;
			}
		}

		[XmlIgnore]
		public bool RetirementAPCSpecified
		{
			get
			{
				return retirementAPCField.HasValue;
			}
			set
			{
				if (!value)
				{
					retirementAPCField = null;
				}
			}
		}

		public string ThirdParty
		{
			get
			{
				return thirdPartyField;
			}
			set
			{
				thirdPartyField = value;
			}
		}

		public string ExpenseType
		{
			get
			{
				return expenseTypeField;
			}
			set
			{
				expenseTypeField = value;
			}
		}

		public string ReceiptNumber
		{
			get
			{
				return receiptNumberField;
			}
			set
			{
				receiptNumberField = value;
			}
		}

		public string ExpenseOperationType
		{
			get
			{
				return expenseOperationTypeField;
			}
			set
			{
				expenseOperationTypeField = value;
			}
		}

		/// <summary>
		/// Stored verbatim, with no format check on the identifier text.
		/// </summary>
		public string FederalTaxID
		{
			get
			{
				return federalTaxIDField;
			}
			set
			{
				federalTaxIDField = value;
			}
		}

		/// <summary>
		/// A long column that reads 0L while unset. It is independent of the string MeasureUnit and
		/// the double UnitsOfMeasurment.
		/// </summary>
		public long UoMEntry
		{
			get
			{
				if (uoMEntryField.HasValue)
				{
					return uoMEntryField.Value;
				}
				return 0L;
			}
			set
			{
				uoMEntryField = value;
				_shouldSerializeUoMEntry = true;
			}
		}

		[XmlIgnore]
		public bool UoMEntrySpecified
		{
			get
			{
				return uoMEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					uoMEntryField = null;
				}
			}
		}

		/// <summary>
		/// Independent of Quantity. The ChangeInventoryQuantityIndependently string does not gate
		/// this setter, so the value is stored whatever that string holds.
		/// </summary>
		public double InventoryQuantity
		{
			get
			{
				if (inventoryQuantityField.HasValue)
				{
					return inventoryQuantityField.Value;
				}
				return 0.0;
			}
			set
			{
				inventoryQuantityField = value;
				_shouldSerializeInventoryQuantity = true;
			}
		}

		[XmlIgnore]
		public bool InventoryQuantitySpecified
		{
			get
			{
				return inventoryQuantityField.HasValue;
			}
			set
			{
				if (!value)
				{
					inventoryQuantityField = null;
				}
			}
		}

		/// <summary>
		/// A long that reads 0L while unset. A real parent line number of 0 can only be told from
		/// "no parent" through ParentLineNumSpecified.
		/// </summary>
		public long ParentLineNum
		{
			get
			{
				if (parentLineNumField.HasValue)
				{
					return parentLineNumField.Value;
				}
				return 0L;
			}
			set
			{
				parentLineNumField = value;
				_shouldSerializeParentLineNum = true;
			}
		}

		[XmlIgnore]
		public bool ParentLineNumSpecified
		{
			get
			{
				return parentLineNumField.HasValue;
			}
			set
			{
				if (!value)
				{
					parentLineNumField = null;
				}
			}
		}

		/// <summary>
		/// Incoterms and TransportMode are independent longs, each with its own flag.
		/// </summary>
		public long Incoterms
		{
			get
			{
				if (incotermsField.HasValue)
				{
					return incotermsField.Value;
				}
				return 0L;
			}
			set
			{
				incotermsField = value;
				_shouldSerializeIncoterms = true;
			}
		}

		[XmlIgnore]
		public bool IncotermsSpecified
		{
			get
			{
				return incotermsField.HasValue;
			}
			set
			{
				if (!value)
				{
					incotermsField = null;
				}
			}
		}

		public long TransportMode
		{
			get
			{
				if (transportModeField.HasValue)
				{
					return transportModeField.Value;
				}
				return 0L;
			}
			set
			{
				transportModeField = value;
				_shouldSerializeTransportMode = true;
			}
		}

		[XmlIgnore]
		public bool TransportModeSpecified
		{
			get
			{
				return transportModeField.HasValue;
			}
			set
			{
				if (!value)
				{
					transportModeField = null;
				}
			}
		}

		/// <summary>
		/// Just a string column. No property in this class reads it to decide anything.
		/// </summary>
		public string ChangeInventoryQuantityIndependently
		{
			get
			{
				return changeInventoryQuantityIndependentlyField;
			}
			set
			{
				changeInventoryQuantityIndependentlyField = value;
			}
		}

		public string FreeOfChargeBP
		{
			get
			{
				return freeOfChargeBPField;
			}
			set
			{
				freeOfChargeBPField = value;
			}
		}

		/// <summary>
		/// SACEntry and HSNEntry follow the same nullable-long pattern. Assigning one leaves the
		/// other unset.
		/// </summary>
		public long SACEntry
		{
			get
			{
				if (sACEntryField.HasValue)
				{
					return sACEntryField.Value;
				}
				return 0L;
			}
			set
			{
				sACEntryField = value;
				_shouldSerializeSACEntry = true;
			}
		}

		[XmlIgnore]
		public bool SACEntrySpecified
		{
			get
			{
				return sACEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					sACEntryField = null;
				}
			}
		}

		public long HSNEntry
		{
			get
			{
				if (hSNEntryField.HasValue)
				{
					return hSNEntryField.Value;
				}
				return 0L;
			}
			set
			{
				hSNEntryField = value;
				_shouldSerializeHSNEntry = true;
			}
		}

		[XmlIgnore]
		public bool HSNEntrySpecified
		{
			get
			{
				return hSNEntryField.HasValue;
			}
			set
			{
				if (!value)
				{
					hSNEntryField = null;
				}
			}
		}

		/// <summary>
		/// Separate from Price and UnitPrice. Assigning GrossPrice raises only
		/// _shouldSerializeGrossPrice.
		/// </summary>
		public double GrossPrice
		{
			get
			{
				if (grossPriceField.HasValue)
				{
					return grossPriceField.Value;
				}
				return 0.0;
			}
			set
			{
				grossPriceField = value;
				_shouldSerializeGrossPrice = true;
			}
		}

		[XmlIgnore]
		public bool GrossPriceSpecified
		{
			get
			{
				return grossPriceField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossPriceField = null;
				}
			}
		}

		/// <summary>
		/// Not summed from line values. GrossTotal holds only what the caller assigned, or 0.0 when
		/// unset.
		/// </summary>
		public double GrossTotal
		{
			get
			{
				if (grossTotalField.HasValue)
				{
					return grossTotalField.Value;
				}
				return 0.0;
			}
			set
			{
				grossTotalField = value;
				_shouldSerializeGrossTotal = true;
			}
		}

		[XmlIgnore]
		public bool GrossTotalSpecified
		{
			get
			{
				return grossTotalField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossTotalField = null;
				}
			}
		}

		public double GrossTotalFC
		{
			get
			{
				if (grossTotalFCField.HasValue)
				{
					return grossTotalFCField.Value;
				}
				return 0.0;
			}
			set
			{
				grossTotalFCField = value;
				_shouldSerializeGrossTotalFC = true;
			}
		}

		[XmlIgnore]
		public bool GrossTotalFCSpecified
		{
			get
			{
				return grossTotalFCField.HasValue;
			}
			set
			{
				if (!value)
				{
					grossTotalFCField = null;
				}
			}
		}

		/// <summary>
		/// NCMCodeSpecified is declared after EnableReturnCost, away from this property.
		/// XmlSerializer finds it by name, not by position, so the gap does not change the pairing.
		/// </summary>
		public long NCMCode
		{
			get
			{
				if (nCMCodeField.HasValue)
				{
					return nCMCodeField.Value;
				}
				return 0L;
			}
			set
			{
				nCMCodeField = value;
				_shouldSerializeNCMCode = true;
			}
		}

		public string EnableReturnCost
		{
			get
			{
				return enableReturnCostField;
			}
			set
			{
				enableReturnCostField = value;
			}
		}

		/// <summary>
		/// Paired with NCMCode by name. Its getter and setter follow the same HasValue and
		/// clear-on-false rules as the other Specified properties.
		/// </summary>
		[XmlIgnore]
		public bool NCMCodeSpecified
		{
			get
			{
				return nCMCodeField.HasValue;
			}
			set
			{
				if (!value)
				{
					nCMCodeField = null;
				}
			}
		}

		/// <summary>
		/// Second name for U_TORDENIA_LOCO. XmlIgnore keeps the value from being written twice under two
		/// element names.
		/// </summary>
		[XmlIgnore]
		public string StorageLocationCode
		{
			// This alias has no field of its own. Reading it runs the U_TORDENIA_LOCO getter, so
			// both names always return the same string.
			get
			{
				return U_TORDENIA_LOCO;
			}
			set
			{
				U_TORDENIA_LOCO = value;
			}
		}

		/// <summary>
		/// The serialized name for the storage location string. A value assigned through
		/// StorageLocationCode lands in this property's field and is written under this element
		/// name.
		/// </summary>
		public string U_TORDENIA_LOCO
		{
			get
			{
				return u_TORDENIA_LOCOField;
			}
			set
			{
				u_TORDENIA_LOCOField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_QYSC, so only the U_ element appears in the XML.
		/// </summary>
		[XmlIgnore]
		public string QualityStatusCode
		{
			get
			{
				return U_TORDENIA_QYSC;
			}
			set
			{
				U_TORDENIA_QYSC = value;
			}
		}

		/// <summary>
		/// Written to XML under this name. QualityStatusCode forwards here, so both read the same
		/// value.
		/// </summary>
		public string U_TORDENIA_QYSC
		{
			get
			{
				return u_TORDENIA_QYSCField;
			}
			set
			{
				u_TORDENIA_QYSCField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_RIPI. Its setter goes through U_TORDENIA_RIPI, so it raises the same
		/// flag, and reading it gives 0.0 while unset.
		/// </summary>
		[XmlIgnore]
		public double ReturnableItemsPriceForOneItem
		{
			get
			{
				return U_TORDENIA_RIPI;
			}
			set
			{
				U_TORDENIA_RIPI = value;
			}
		}

		/// <summary>
		/// Trace: ReturnableItemsPriceForOneItem = 1.5 calls this setter, so the field becomes 1.5
		/// and _shouldSerializeU_TORDENIA_RIPI goes up. Both names then read 1.5.
		/// </summary>
		public double U_TORDENIA_RIPI
		{
			get
			{
				if (u_TORDENIA_RIPIField.HasValue)
				{
					return u_TORDENIA_RIPIField.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_RIPIField = value;
				_shouldSerializeU_TORDENIA_RIPI = true;
			}
		}

		/// <summary>
		/// Clearing through false nulls the shared field, so ReturnableItemsPriceForOneItem also
		/// reads 0.0 afterwards. The flag stays up.
		/// </summary>
		[XmlIgnore]
		public bool U_TORDENIA_RIPISpecified
		{
			get
			{
				return u_TORDENIA_RIPIField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_RIPIField = null;
				}
			}
		}

		public string U_TORDENIA_ISLC
		{
			get
			{
				return u_TORDENIA_ISLCField;
			}
			set
			{
				u_TORDENIA_ISLCField = value;
			}
		}

		/// <summary>
		/// Also reached through the IsWaste alias declared further down. Both names store into
		/// u_TORDENIA_ISWAField.
		/// </summary>
		public string U_TORDENIA_ISWA
		{
			get
			{
				return u_TORDENIA_ISWAField;
			}
			set
			{
				u_TORDENIA_ISWAField = value;
			}
		}

		/// <summary>
		/// A string alias of U_TORDENIA_QUAN. It is unrelated to the double Quantity property, so
		/// setting one leaves the other unchanged.
		/// </summary>
		[XmlIgnore]
		public string TordeniaQuantity
		{
			get
			{
				return U_TORDENIA_QUAN;
			}
			set
			{
				U_TORDENIA_QUAN = value;
			}
		}

		public string U_TORDENIA_QUAN
		{
			get
			{
				return u_TORDENIA_QUANField;
			}
			set
			{
				u_TORDENIA_QUANField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_BATC. Only the U_ element is serialized.
		/// </summary>
		[XmlIgnore]
		public string BatchNumber1
		{
			get
			{
				return U_TORDENIA_BATC;
			}
			set
			{
				U_TORDENIA_BATC = value;
			}
		}

		/// <summary>
		/// Serialized under this name. BatchNumber1 forwards here, while BatchNumber2 goes to
		/// U_TORDENIA_BAT2, so the two batch values never overwrite each other.
		/// </summary>
		public string U_TORDENIA_BATC
		{
			get
			{
				return u_TORDENIA_BATCField;
			}
			set
			{
				u_TORDENIA_BATCField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_BAT2, kept apart from BatchNumber1.
		/// </summary>
		[XmlIgnore]
		public string BatchNumber2
		{
			get
			{
				return U_TORDENIA_BAT2;
			}
			set
			{
				U_TORDENIA_BAT2 = value;
			}
		}

		public string U_TORDENIA_BAT2
		{
			get
			{
				return u_TORDENIA_BAT2Field;
			}
			set
			{
				u_TORDENIA_BAT2Field = value;
			}
		}

		/// <summary>
		/// Alias of U_TORDENIA_BBDT, kept out of the XML by XmlIgnore. The value stays text with no
		/// date parsing, as with ShipDate.
		/// </summary>
		[XmlIgnore]
		public string BestBeforeDate
		{
			get
			{
				return U_TORDENIA_BBDT;
			}
			set
			{
				U_TORDENIA_BBDT = value;
			}
		}

		public string U_TORDENIA_BBDT
		{
			get
			{
				return u_TORDENIA_BBDTField;
			}
			set
			{
				u_TORDENIA_BBDTField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_LUID. Only the U_ element is serialized.
		/// </summary>
		[XmlIgnore]
		public string LogisticUnitIdentificationKey
		{
			get
			{
				return U_TORDENIA_LUID;
			}
			set
			{
				U_TORDENIA_LUID = value;
			}
		}

		public string U_TORDENIA_LUID
		{
			get
			{
				return u_TORDENIA_LUIDField;
			}
			set
			{
				u_TORDENIA_LUIDField = value;
			}
		}

		/// <summary>
		/// TordeniaBaseType, declared just below, reads and writes this same field. Its declared
		/// position has no effect on the forwarding.
		/// </summary>
		public string U_TORDENIA_BATY
		{
			get
			{
				return u_TORDENIA_BATYField;
			}
			set
			{
				u_TORDENIA_BATYField = value;
			}
		}

		/// <summary>
		/// A string alias of U_TORDENIA_BATY, declared after its target. It is unrelated to the long
		/// BaseType property.
		/// </summary>
		[XmlIgnore]
		public string TordeniaBaseType
		{
			get
			{
				return U_TORDENIA_BATY;
			}
			set
			{
				U_TORDENIA_BATY = value;
			}
		}

		/// <summary>
		/// No friendlier alias exists. U_TORDENIA_BAEN and U_TORDENIA_BALI are flagged separately and read 0L
		/// when unset.
		/// </summary>
		public long U_TORDENIA_BAEN
		{
			get
			{
				if (u_TORDENIA_BAENField.HasValue)
				{
					return u_TORDENIA_BAENField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_BAENField = value;
				_shouldSerializeU_TORDENIA_BAEN = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_BAENSpecified
		{
			get
			{
				return u_TORDENIA_BAENField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_BAENField = null;
				}
			}
		}

		/// <summary>
		/// Independent of U_TORDENIA_BAEN. Setting both raises two separate flags, and clearing one
		/// through its Specified property leaves the other untouched.
		/// </summary>
		public long U_TORDENIA_BALI
		{
			get
			{
				if (u_TORDENIA_BALIField.HasValue)
				{
					return u_TORDENIA_BALIField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_BALIField = value;
				_shouldSerializeU_TORDENIA_BALI = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_BALISpecified
		{
			get
			{
				return u_TORDENIA_BALIField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_BALIField = null;
				}
			}
		}

		/// <summary>
		/// Plain string with no alias, stored as given. It is unrelated to the SerialNum column.
		/// </summary>
		public string U_TORDENIA_SENU
		{
			get
			{
				return u_TORDENIA_SENUField;
			}
			set
			{
				u_TORDENIA_SENUField = value;
			}
		}

		/// <summary>
		/// XmlIgnore long alias of U_TORDENIA_PRDB. Assigning it raises the U_TORDENIA_PRDB flag, and reading
		/// it gives 0L while unset.
		/// </summary>
		[XmlIgnore]
		public long ProductionBatch
		{
			// Forwards to U_TORDENIA_PRDB in both directions. ProductionBatch = 42 therefore
			// leaves U_TORDENIA_PRDBSpecified true and U_TORDENIA_PRDB reading 42.
			get
			{
				return U_TORDENIA_PRDB;
			}
			set
			{
				U_TORDENIA_PRDB = value;
			}
		}

		/// <summary>
		/// A string alias of U_TORDENIA_ISWA, not a bool. The text is passed through unchanged.
		/// </summary>
		[XmlIgnore]
		public string IsWaste
		{
			get
			{
				return U_TORDENIA_ISWA;
			}
			set
			{
				U_TORDENIA_ISWA = value;
			}
		}

		/// <summary>
		/// The long behind ProductionBatch. It is declared after the IsWaste alias, which does not
		/// affect how either alias forwards.
		/// </summary>
		public long U_TORDENIA_PRDB
		{
			get
			{
				if (u_TORDENIA_PRDBField.HasValue)
				{
					return u_TORDENIA_PRDBField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_PRDBField = value;
				_shouldSerializeU_TORDENIA_PRDB = true;
			}
		}

		/// <summary>
		/// Shared with ProductionBatch through the common field. Clearing it makes ProductionBatch
		/// read 0L, while the flag stays up.
		/// </summary>
		[XmlIgnore]
		public bool U_TORDENIA_PRDBSpecified
		{
			get
			{
				return u_TORDENIA_PRDBField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_PRDBField = null;
				}
			}
		}

		/// <summary>
		/// XmlIgnore long alias of U_TORDENIA_PRDR. It shares that property's field and flag.
		/// </summary>
		[XmlIgnore]
		public long ProductionRun
		{
			get
			{
				return U_TORDENIA_PRDR;
			}
			set
			{
				U_TORDENIA_PRDR = value;
			}
		}

		/// <summary>
		/// The long behind ProductionRun. It keeps its own field and flag, apart from
		/// U_TORDENIA_PRDB.
		/// </summary>
		public long U_TORDENIA_PRDR
		{
			get
			{
				if (u_TORDENIA_PRDRField.HasValue)
				{
					return u_TORDENIA_PRDRField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_PRDRField = value;
				_shouldSerializeU_TORDENIA_PRDR = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_PRDRSpecified
		{
			get
			{
				return u_TORDENIA_PRDRField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_PRDRField = null;
				}
			}
		}

		/// <summary>
		/// U_TORDENIA_PRDE and U_TORDENIA_PRDL have no alias and are reached only through these names.
		/// </summary>
		public long U_TORDENIA_PRDE
		{
			get
			{
				if (u_TORDENIA_PRDEField.HasValue)
				{
					return u_TORDENIA_PRDEField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_PRDEField = value;
				_shouldSerializeU_TORDENIA_PRDE = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_PRDESpecified
		{
			get
			{
				return u_TORDENIA_PRDEField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_PRDEField = null;
				}
			}
		}

		/// <summary>
		/// Like U_TORDENIA_PRDE, it reads 0L while unset and has its own flag. No alias reaches it.
		/// </summary>
		public long U_TORDENIA_PRDL
		{
			get
			{
				if (u_TORDENIA_PRDLField.HasValue)
				{
					return u_TORDENIA_PRDLField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_PRDLField = value;
				_shouldSerializeU_TORDENIA_PRDL = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_PRDLSpecified
		{
			get
			{
				return u_TORDENIA_PRDLField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_PRDLField = null;
				}
			}
		}

		/// <summary>
		/// String alias of U_TORDENIA_SSCC. Length and check digit are not validated here.
		/// </summary>
		[XmlIgnore]
		public string SSCC
		{
			get
			{
				return U_TORDENIA_SSCC;
			}
			set
			{
				U_TORDENIA_SSCC = value;
			}
		}

		/// <summary>
		/// The serialized name for the SSCC value. Any text, including an empty string, is stored
		/// as given.
		/// </summary>
		public string U_TORDENIA_SSCC
		{
			get
			{
				return u_TORDENIA_SSCCField;
			}
			set
			{
				u_TORDENIA_SSCCField = value;
			}
		}

		public string U_TORDENIA_EX3P
		{
			get
			{
				return u_TORDENIA_EX3PField;
			}
			set
			{
				u_TORDENIA_EX3PField = value;
			}
		}

		/// <summary>
		/// String alias of U_TORDENIA_PQY2. It is separate from the double U_TORDENIA_QTY2, and the two are
		/// not kept in step.
		/// </summary>
		[XmlIgnore]
		public string TordeniaQuantityUOM2
		{
			get
			{
				return U_TORDENIA_PQY2;
			}
			set
			{
				U_TORDENIA_PQY2 = value;
			}
		}

		/// <summary>
		/// Holds text, while U_TORDENIA_QTY2 holds a double. Setting TordeniaQuantityUOM2 = "5"
		/// leaves U_TORDENIA_QTY2 reading 0.0.
		/// </summary>
		public string U_TORDENIA_PQY2
		{
			get
			{
				return u_TORDENIA_PQY2Field;
			}
			set
			{
				u_TORDENIA_PQY2Field = value;
			}
		}

		/// <summary>
		/// A double with the usual pattern: it reads 0.0 while unset, its setter raises a flag, and
		/// U_TORDENIA_IQTYSpecified reports whether a value is held.
		/// </summary>
		public double U_TORDENIA_IQTY
		{
			get
			{
				if (u_TORDENIA_IQTYField.HasValue)
				{
					return u_TORDENIA_IQTYField.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_IQTYField = value;
				_shouldSerializeU_TORDENIA_IQTY = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_IQTYSpecified
		{
			get
			{
				return u_TORDENIA_IQTYField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_IQTYField = null;
				}
			}
		}

		/// <summary>
		/// Double quantity kept apart from the string U_TORDENIA_PQY2 and from U_TORDENIA_UOM2.
		/// </summary>
		public double U_TORDENIA_QTY2
		{
			get
			{
				if (u_TORDENIA_QTY2Field.HasValue)
				{
					return u_TORDENIA_QTY2Field.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_QTY2Field = value;
				_shouldSerializeU_TORDENIA_QTY2 = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_QTY2Specified
		{
			get
			{
				return u_TORDENIA_QTY2Field.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_QTY2Field = null;
				}
			}
		}

		/// <summary>
		/// Plain string. It is not checked against U_TORDENIA_MQU2 or MeasureUnit.
		/// </summary>
		public string U_TORDENIA_UOM2
		{
			get
			{
				return u_TORDENIA_UOM2Field;
			}
			set
			{
				u_TORDENIA_UOM2Field = value;
			}
		}

		public string U_TORDENIA_SULR
		{
			get
			{
				return u_TORDENIA_SULRField;
			}
			set
			{
				u_TORDENIA_SULRField = value;
			}
		}

		public string U_TORDENIA_RSNC
		{
			get
			{
				return u_TORDENIA_RSNCField;
			}
			set
			{
				u_TORDENIA_RSNCField = value;
			}
		}

		public string U_TORDENIA_UFTX
		{
			get
			{
				return u_TORDENIA_UFTXField;
			}
			set
			{
				u_TORDENIA_UFTXField = value;
			}
		}

		public string U_TORDENIA_SPNR
		{
			get
			{
				return u_TORDENIA_SPNRField;
			}
			set
			{
				u_TORDENIA_SPNRField = value;
			}
		}

		/// <summary>
		/// A double stored as given. No conversion between U_TORDENIA_QTY2 and any other quantity
		/// happens here.
		/// </summary>
		public double U_TORDENIA_U2TU
		{
			get
			{
				if (u_TORDENIA_U2TUField.HasValue)
				{
					return u_TORDENIA_U2TUField.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_U2TUField = value;
				_shouldSerializeU_TORDENIA_U2TU = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_U2TUSpecified
		{
			get
			{
				return u_TORDENIA_U2TUField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_U2TUField = null;
				}
			}
		}

		public string U_TORDENIA_AMBA
		{
			get
			{
				return u_TORDENIA_AMBAField;
			}
			set
			{
				u_TORDENIA_AMBAField = value;
			}
		}

		public string U_TORDENIA_SQOP
		{
			get
			{
				return u_TORDENIA_SQOPField;
			}
			set
			{
				u_TORDENIA_SQOPField = value;
			}
		}

		/// <summary>
		/// Reads 0.0 when unset, the same as an assigned zero. Use U_TORDENIA_PATQSpecified to tell them
		/// apart.
		/// </summary>
		public double U_TORDENIA_PATQ
		{
			get
			{
				if (u_TORDENIA_PATQField.HasValue)
				{
					return u_TORDENIA_PATQField.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_PATQField = value;
				_shouldSerializeU_TORDENIA_PATQ = true;
			}
		}

		/// <summary>
		/// The only way to tell an unset U_TORDENIA_PATQ from an assigned 0.0, because the getter
		/// returns 0.0 for both.
		/// </summary>
		[XmlIgnore]
		public bool U_TORDENIA_PATQSpecified
		{
			get
			{
				return u_TORDENIA_PATQField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_PATQField = null;
				}
			}
		}

		public string U_TORDENIA_PATY
		{
			get
			{
				return u_TORDENIA_PATYField;
			}
			set
			{
				u_TORDENIA_PATYField = value;
			}
		}

		/// <summary>
		/// The U_TORDENIA_BAC1/BAV1 through BAC3/BAV3 pairs are six independent strings. Nothing
		/// checks that a BAC value has a matching BAV value.
		/// </summary>
		public string U_TORDENIA_BAC1
		{
			get
			{
				return u_TORDENIA_BAC1Field;
			}
			set
			{
				u_TORDENIA_BAC1Field = value;
			}
		}

		public string U_TORDENIA_BAV1
		{
			get
			{
				return u_TORDENIA_BAV1Field;
			}
			set
			{
				u_TORDENIA_BAV1Field = value;
			}
		}

		public string U_TORDENIA_BAC2
		{
			get
			{
				return u_TORDENIA_BAC2Field;
			}
			set
			{
				u_TORDENIA_BAC2Field = value;
			}
		}

		public string U_TORDENIA_BAV2
		{
			get
			{
				return u_TORDENIA_BAV2Field;
			}
			set
			{
				u_TORDENIA_BAV2Field = value;
			}
		}

		public string U_TORDENIA_BAC3
		{
			get
			{
				return u_TORDENIA_BAC3Field;
			}
			set
			{
				u_TORDENIA_BAC3Field = value;
			}
		}

		public string U_TORDENIA_BAV3
		{
			get
			{
				return u_TORDENIA_BAV3Field;
			}
			set
			{
				u_TORDENIA_BAV3Field = value;
			}
		}

		public string U_TORDENIA_MQU2
		{
			get
			{
				return u_TORDENIA_MQU2Field;
			}
			set
			{
				u_TORDENIA_MQU2Field = value;
			}
		}

		/// <summary>
		/// Double flagged independently of the other U_TORDENIA_ numerics.
		/// </summary>
		public double U_TORDENIA_FREE
		{
			get
			{
				if (u_TORDENIA_FREEField.HasValue)
				{
					return u_TORDENIA_FREEField.Value;
				}
				return 0.0;
			}
			set
			{
				u_TORDENIA_FREEField = value;
				_shouldSerializeU_TORDENIA_FREE = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_FREESpecified
		{
			get
			{
				return u_TORDENIA_FREEField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_FREEField = null;
				}
			}
		}

		/// <summary>
		/// A long that reads 0L while unset. U_TORDENIA_SHLFSpecified and
		/// ShouldSerializeU_TORDENIA_SHLF follow the same rules as the other numeric columns.
		/// </summary>
		public long U_TORDENIA_SHLF
		{
			get
			{
				if (u_TORDENIA_SHLFField.HasValue)
				{
					return u_TORDENIA_SHLFField.Value;
				}
				return 0L;
			}
			set
			{
				u_TORDENIA_SHLFField = value;
				_shouldSerializeU_TORDENIA_SHLF = true;
			}
		}

		[XmlIgnore]
		public bool U_TORDENIA_SHLFSpecified
		{
			get
			{
				return u_TORDENIA_SHLFField.HasValue;
			}
			set
			{
				if (!value)
				{
					u_TORDENIA_SHLFField = null;
				}
			}
		}

		/// <summary>
		/// U_TORDENIA_SLOC, SQSC and SLUI are plain strings with no alias. They are stored and
		/// written as given.
		/// </summary>
		public string U_TORDENIA_SLOC
		{
			get
			{
				return u_TORDENIA_SLOCField;
			}
			set
			{
				u_TORDENIA_SLOCField = value;
			}
		}

		public string U_TORDENIA_SQSC
		{
			get
			{
				return u_TORDENIA_SQSCField;
			}
			set
			{
				u_TORDENIA_SQSCField = value;
			}
		}

		public string U_TORDENIA_SLUI
		{
			get
			{
				return u_TORDENIA_SLUIField;
			}
			set
			{
				u_TORDENIA_SLUIField = value;
			}
		}

		/// <summary>
		/// XmlIgnore alias of U_TORDENIA_MLUI. It is separate from LogisticUnitIdentificationKey.
		/// </summary>
		[XmlIgnore]
		public string MasterLogisticUnitIdentificationKey
		{
			get
			{
				return U_TORDENIA_MLUI;
			}
			set
			{
				U_TORDENIA_MLUI = value;
			}
		}

		/// <summary>
		/// The serialized name behind MasterLogisticUnitIdentificationKey. It is separate from
		/// U_TORDENIA_LUID, so the two keys can differ.
		/// </summary>
		public string U_TORDENIA_MLUI
		{
			get
			{
				return u_TORDENIA_MLUIField;
			}
			set
			{
				u_TORDENIA_MLUIField = value;
			}
		}

		public string U_TORDENIA_RLCO
		{
			get
			{
				return u_TORDENIA_RLCOField;
			}
			set
			{
				u_TORDENIA_RLCOField = value;
			}
		}

		/// <summary>
		/// The only string column whose setter normalises input and whose Specified property is
		/// computed from the text itself.
		/// </summary>
		public string U_beas_ver
		{
			get
			{
				return u_beas_verField;
			}
			set
			{
				// The null test keeps null as null, and IsNullOrWhiteSpace catches "" and "   ".
				// Example: "  " is stored as null, "1.0" is stored unchanged, and " 1.0 " keeps
				// its spaces because nothing is trimmed.
				if (value != null && string.IsNullOrWhiteSpace(value))
				{
					u_beas_verField = null;
				}
				else
				{
					u_beas_verField = value;
				}
			}
		}

		/// <summary>
		/// Unlike the numeric Specified properties, this tests the string content rather than
		/// HasValue. Setting it to true does nothing, and setting it to false nulls the field.
		/// </summary>
		[XmlIgnore]
		public bool U_beas_verSpecified
		{
			get
			{
				// Because the setter already turns blank text into null, this check mostly sees
				// either null (false) or non-blank text (true).
				return !string.IsNullOrWhiteSpace(u_beas_verField);
			}
			set
			{
				if (!value)
				{
					u_beas_verField = null;
				}
			}
		}

		/// <summary>
		/// Decides whether LineNum is written. The method is virtual, so a derived row type can
		/// replace this rule for one column without touching the others.
		/// </summary>
		public virtual bool ShouldSerializeLineNum()
		{
			// Once LineNum has been assigned, any value including 0, the answer is true without
			// looking at the field.
			if (_shouldSerializeLineNum)
			{
				return true;
			}
			long? num = lineNumField;
			// The inner test is true only when the field holds exactly 0. Trace: field null gives
			// !(true && false) = true. Field 0 with the flag down gives false. Field 7 gives true.
			// Only the zero-with-flag-down case returns false.
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// Same rule for Quantity. An explicit Quantity = 0 is flagged by the setter and is
		/// therefore returned as true.
		/// </summary>
		public virtual bool ShouldSerializeQuantity()
		{
			if (_shouldSerializeQuantity)
			{
				return true;
			}
			double? num = quantityField;
			// For doubles the comparison is == 0.0, so -0.0 also counts as zero while NaN does
			// not. Reaching this line requires the flag to be down.
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializePrice()
		{
			if (_shouldSerializePrice)
			{
				return true;
			}
			double? num = priceField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializePriceAfterVAT()
		{
			if (_shouldSerializePriceAfterVAT)
			{
				return true;
			}
			double? num = priceAfterVATField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeRate()
		{
			if (_shouldSerializeRate)
			{
				return true;
			}
			double? num = rateField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeDiscountPercent()
		{
			if (_shouldSerializeDiscountPercent)
			{
				return true;
			}
			double? num = discountPercentField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeSalesPersonCode()
		{
			if (_shouldSerializeSalesPersonCode)
			{
				return true;
			}
			long? num = salesPersonCodeField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeCommisionPercent()
		{
			if (_shouldSerializeCommisionPercent)
			{
				return true;
			}
			double? num = commisionPercentField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Each dimension decides on its own. ShouldSerializeHeight1 can return true while
		/// ShouldSerializeHight1Unit returns something else.
		/// </summary>
		public virtual bool ShouldSerializeHeight1()
		{
			if (_shouldSerializeHeight1)
			{
				return true;
			}
			double? num = height1Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeHight1Unit()
		{
			if (_shouldSerializeHight1Unit)
			{
				return true;
			}
			long? num = hight1UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeHeight2()
		{
			if (_shouldSerializeHeight2)
			{
				return true;
			}
			double? num = height2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeHeight2Unit()
		{
			if (_shouldSerializeHeight2Unit)
			{
				return true;
			}
			long? num = height2UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeLengh1()
		{
			if (_shouldSerializeLengh1)
			{
				return true;
			}
			double? num = lengh1Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeLengh1Unit()
		{
			if (_shouldSerializeLengh1Unit)
			{
				return true;
			}
			long? num = lengh1UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeLengh2()
		{
			if (_shouldSerializeLengh2)
			{
				return true;
			}
			double? num = lengh2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeLengh2Unit()
		{
			if (_shouldSerializeLengh2Unit)
			{
				return true;
			}
			long? num = lengh2UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWeight1()
		{
			if (_shouldSerializeWeight1)
			{
				return true;
			}
			double? num = weight1Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWeight1Unit()
		{
			if (_shouldSerializeWeight1Unit)
			{
				return true;
			}
			long? num = weight1UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWeight2()
		{
			if (_shouldSerializeWeight2)
			{
				return true;
			}
			double? num = weight2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWeight2Unit()
		{
			if (_shouldSerializeWeight2Unit)
			{
				return true;
			}
			long? num = weight2UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeFactor1()
		{
			if (_shouldSerializeFactor1)
			{
				return true;
			}
			double? num = factor1Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeFactor2()
		{
			if (_shouldSerializeFactor2)
			{
				return true;
			}
			double? num = factor2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeFactor3()
		{
			if (_shouldSerializeFactor3)
			{
				return true;
			}
			double? num = factor3Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeFactor4()
		{
			if (_shouldSerializeFactor4)
			{
				return true;
			}
			double? num = factor4Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Uses only _shouldSerializeBaseType and baseTypeField. It does not consult BaseEntry or
		/// BaseLine.
		/// </summary>
		public virtual bool ShouldSerializeBaseType()
		{
			if (_shouldSerializeBaseType)
			{
				return true;
			}
			long? num = baseTypeField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeBaseEntry()
		{
			if (_shouldSerializeBaseEntry)
			{
				return true;
			}
			long? num = baseEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeBaseLine()
		{
			if (_shouldSerializeBaseLine)
			{
				return true;
			}
			long? num = baseLineField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeVolume()
		{
			if (_shouldSerializeVolume)
			{
				return true;
			}
			double? num = volumeField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeVolumeUnit()
		{
			if (_shouldSerializeVolumeUnit)
			{
				return true;
			}
			long? num = volumeUnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWidth1()
		{
			if (_shouldSerializeWidth1)
			{
				return true;
			}
			double? num = width1Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWidth1Unit()
		{
			if (_shouldSerializeWidth1Unit)
			{
				return true;
			}
			long? num = width1UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWidth2()
		{
			if (_shouldSerializeWidth2)
			{
				return true;
			}
			double? num = width2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeWidth2Unit()
		{
			if (_shouldSerializeWidth2Unit)
			{
				return true;
			}
			long? num = width2UnitField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeShippingMethod()
		{
			if (_shouldSerializeShippingMethod)
			{
				return true;
			}
			long? num = shippingMethodField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeCorrInvAmountToStock()
		{
			if (_shouldSerializeCorrInvAmountToStock)
			{
				return true;
			}
			double? num = corrInvAmountToStockField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeCorrInvAmountToDiffAcct()
		{
			if (_shouldSerializeCorrInvAmountToDiffAcct)
			{
				return true;
			}
			double? num = corrInvAmountToDiffAcctField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeUnitsOfMeasurment()
		{
			if (_shouldSerializeUnitsOfMeasurment)
			{
				return true;
			}
			double? num = unitsOfMeasurmentField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// A LineTotal set to 0 on purpose returns true here through the flag. That keeps an
		/// explicit zero apart from a never-touched column with a stored 0.
		/// </summary>
		public virtual bool ShouldSerializeLineTotal()
		{
			if (_shouldSerializeLineTotal)
			{
				return true;
			}
			double? num = lineTotalField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeTaxPercentagePerRow()
		{
			if (_shouldSerializeTaxPercentagePerRow)
			{
				return true;
			}
			double? num = taxPercentagePerRowField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeTaxTotal()
		{
			if (_shouldSerializeTaxTotal)
			{
				return true;
			}
			double? num = taxTotalField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeExciseAmount()
		{
			if (_shouldSerializeExciseAmount)
			{
				return true;
			}
			double? num = exciseAmountField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeRowTotalFC()
		{
			if (_shouldSerializeRowTotalFC)
			{
				return true;
			}
			double? num = rowTotalFCField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeUsage()
		{
			if (_shouldSerializeUsage)
			{
				return true;
			}
			long? num = usageField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeUnitPrice()
		{
			if (_shouldSerializeUnitPrice)
			{
				return true;
			}
			double? num = unitPriceField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializePackageQuantity()
		{
			if (_shouldSerializePackageQuantity)
			{
				return true;
			}
			double? num = packageQuantityField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossBuyPrice()
		{
			if (_shouldSerializeGrossBuyPrice)
			{
				return true;
			}
			double? num = grossBuyPriceField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossBase()
		{
			if (_shouldSerializeGrossBase)
			{
				return true;
			}
			long? num = grossBaseField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossProfitTotalBasePrice()
		{
			if (_shouldSerializeGrossProfitTotalBasePrice)
			{
				return true;
			}
			double? num = grossProfitTotalBasePriceField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeLocationCode()
		{
			if (_shouldSerializeLocationCode)
			{
				return true;
			}
			long? num = locationCodeField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeRequiredQuantity()
		{
			if (_shouldSerializeRequiredQuantity)
			{
				return true;
			}
			double? num = requiredQuantityField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeAgreementNo()
		{
			if (_shouldSerializeAgreementNo)
			{
				return true;
			}
			long? num = agreementNoField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeAgreementRowNumber()
		{
			if (_shouldSerializeAgreementRowNumber)
			{
				return true;
			}
			long? num = agreementRowNumberField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeActualBaseEntry()
		{
			if (_shouldSerializeActualBaseEntry)
			{
				return true;
			}
			long? num = actualBaseEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeActualBaseLine()
		{
			if (_shouldSerializeActualBaseLine)
			{
				return true;
			}
			long? num = actualBaseLineField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// Setting DocEntrySpecified = false after an assignment nulls the field, but this still
		/// returns true because the flag is never lowered.
		/// </summary>
		public virtual bool ShouldSerializeDocEntry()
		{
			if (_shouldSerializeDocEntry)
			{
				return true;
			}
			long? num = docEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeSurpluses()
		{
			if (_shouldSerializeSurpluses)
			{
				return true;
			}
			double? num = surplusesField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeDefectAndBreakup()
		{
			if (_shouldSerializeDefectAndBreakup)
			{
				return true;
			}
			double? num = defectAndBreakupField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeShortages()
		{
			if (_shouldSerializeShortages)
			{
				return true;
			}
			double? num = shortagesField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeRetirementQuantity()
		{
			if (_shouldSerializeRetirementQuantity)
			{
				return true;
			}
			double? num = retirementQuantityField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeRetirementAPC()
		{
			if (_shouldSerializeRetirementAPC)
			{
				return true;
			}
			double? num = retirementAPCField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeUoMEntry()
		{
			if (_shouldSerializeUoMEntry)
			{
				return true;
			}
			long? num = uoMEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// Independent of ShouldSerializeQuantity. Each quantity column is judged by its own flag
		/// and field.
		/// </summary>
		public virtual bool ShouldSerializeInventoryQuantity()
		{
			if (_shouldSerializeInventoryQuantity)
			{
				return true;
			}
			double? num = inventoryQuantityField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeParentLineNum()
		{
			if (_shouldSerializeParentLineNum)
			{
				return true;
			}
			long? num = parentLineNumField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeIncoterms()
		{
			if (_shouldSerializeIncoterms)
			{
				return true;
			}
			long? num = incotermsField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeTransportMode()
		{
			if (_shouldSerializeTransportMode)
			{
				return true;
			}
			long? num = transportModeField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeSACEntry()
		{
			if (_shouldSerializeSACEntry)
			{
				return true;
			}
			long? num = sACEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeHSNEntry()
		{
			if (_shouldSerializeHSNEntry)
			{
				return true;
			}
			long? num = hSNEntryField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossPrice()
		{
			if (_shouldSerializeGrossPrice)
			{
				return true;
			}
			double? num = grossPriceField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossTotal()
		{
			if (_shouldSerializeGrossTotal)
			{
				return true;
			}
			double? num = grossTotalField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeGrossTotalFC()
		{
			if (_shouldSerializeGrossTotalFC)
			{
				return true;
			}
			double? num = grossTotalFCField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Paired with NCMCode and NCMCodeSpecified by name, even though those two members are not
		/// declared next to each other.
		/// </summary>
		public virtual bool ShouldSerializeNCMCode()
		{
			if (_shouldSerializeNCMCode)
			{
				return true;
			}
			long? num = nCMCodeField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// Also reached when ReturnableItemsPriceForOneItem is assigned, since that alias sets
		/// U_TORDENIA_RIPI and raises this flag.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_RIPI()
		{
			if (_shouldSerializeU_TORDENIA_RIPI)
			{
				return true;
			}
			// Reached only when neither U_TORDENIA_RIPI nor its alias has ever been assigned on
			// this row.
			double? num = u_TORDENIA_RIPIField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Looks only at U_TORDENIA_BAEN. Assigning U_TORDENIA_BALI does not make this return true
		/// through the flag.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_BAEN()
		{
			if (_shouldSerializeU_TORDENIA_BAEN)
			{
				return true;
			}
			long? num = u_TORDENIA_BAENField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeU_TORDENIA_BALI()
		{
			if (_shouldSerializeU_TORDENIA_BALI)
			{
				return true;
			}
			long? num = u_TORDENIA_BALIField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// ProductionBatch writes through U_TORDENIA_PRDB, so assigning the alias makes this return
		/// true.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_PRDB()
		{
			if (_shouldSerializeU_TORDENIA_PRDB)
			{
				return true;
			}
			long? num = u_TORDENIA_PRDBField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// ProductionRun writes through U_TORDENIA_PRDR, so assigning the alias raises this flag too.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_PRDR()
		{
			if (_shouldSerializeU_TORDENIA_PRDR)
			{
				return true;
			}
			long? num = u_TORDENIA_PRDRField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		/// <summary>
		/// Reachable only through U_TORDENIA_PRDE itself, since no alias forwards to it.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_PRDE()
		{
			if (_shouldSerializeU_TORDENIA_PRDE)
			{
				return true;
			}
			long? num = u_TORDENIA_PRDEField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeU_TORDENIA_PRDL()
		{
			if (_shouldSerializeU_TORDENIA_PRDL)
			{
				return true;
			}
			long? num = u_TORDENIA_PRDLField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}

		public virtual bool ShouldSerializeU_TORDENIA_IQTY()
		{
			if (_shouldSerializeU_TORDENIA_IQTY)
			{
				return true;
			}
			double? num = u_TORDENIA_IQTYField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Judges only the double U_TORDENIA_QTY2. The string U_TORDENIA_PQY2, or its alias
		/// TordeniaQuantityUOM2, plays no part.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_QTY2()
		{
			if (_shouldSerializeU_TORDENIA_QTY2)
			{
				return true;
			}
			double? num = u_TORDENIA_QTY2Field;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeU_TORDENIA_U2TU()
		{
			if (_shouldSerializeU_TORDENIA_U2TU)
			{
				return true;
			}
			double? num = u_TORDENIA_U2TUField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// Same rule as the other numerics. An explicit U_TORDENIA_PATQ = 0 returns true through
		/// the flag, even though the getter reads 0.0 either way.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_PATQ()
		{
			if (_shouldSerializeU_TORDENIA_PATQ)
			{
				return true;
			}
			double? num = u_TORDENIA_PATQField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		public virtual bool ShouldSerializeU_TORDENIA_FREE()
		{
			if (_shouldSerializeU_TORDENIA_FREE)
			{
				return true;
			}
			double? num = u_TORDENIA_FREEField;
			return !(num.GetValueOrDefault() == 0.0 && num.HasValue);
		}

		/// <summary>
		/// The last of the ShouldSerialize methods. It follows the same flag-first rule and reads
		/// only u_TORDENIA_SHLFField.
		/// </summary>
		public virtual bool ShouldSerializeU_TORDENIA_SHLF()
		{
			if (_shouldSerializeU_TORDENIA_SHLF)
			{
				return true;
			}
			long? num = u_TORDENIA_SHLFField;
			return !(num.GetValueOrDefault() == 0 && num.HasValue);
		}
	}
}

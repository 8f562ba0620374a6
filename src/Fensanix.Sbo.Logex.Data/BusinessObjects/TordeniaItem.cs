/*
 * Exposes the custom U_TORDENIA_ user-defined fields of an SAP Business One item master record as
 * typed properties on top of SboItem. Each property reads and writes one field through the
 * inherited string-keyed indexer and converts the value on the way. Y/N flags become bool, Numeric
 * fields become int, Float fields become double, and text fields become string. Coded fields go
 * through a convertor class to and from an enum. Next to each accessor, the SboColumnDefinition
 * attribute records that field's name, label, type, size, subtype, linked table, mandatory flag,
 * default and convertor. The class adds no fields of its own, so the properties share only the
 * underlying item and can be read or set in any order.
 */
using System;
using System.ComponentModel;
using System.Globalization;


using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.GS1;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents the combination of the set standard and custom item master fields.
    /// </summary>
    public class TordeniaItem : SboItem
    {
        /// <summary>
        /// Passes the given IItems object to SboItem, and every property below reads and writes
        /// through the inherited indexer. Because the constructor is protected internal, only this
        /// assembly or a derived type can call it, so other code cannot wrap an IItems object in a
        /// TordeniaItem directly.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaItem(IItems item) : base(item) { }

        /// <summary>
        /// The Description attribute supplies a component-model description for the property. It is
        /// separate from the column label in SboColumnDefinition, the two texts can differ, and
        /// neither changes what the accessors do.
        /// </summary>
        [Description("Indicates whether this item has a best before date.")]
        [SboColumnDefinition("U_TORDENIA_HBBD", "Article with Best Before Date?", SboFieldType.Alpha, 1, IsMandatory = true, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool HasBestBeforeDate
        {
            // Only the exact string "Y" reads as true. Equals is called on the literal, so a null
            // field gives false instead of throwing. "y", "N", an empty string, or a non-string
            // value such as a boxed char also give false. Every other Y/N flag in this class uses
            // the same test.
            get { return "Y".Equals(this["U_TORDENIA_HBBD"]) ? true : false; }
            // Writes only "Y" or "N", so any value set here reads back unchanged through the
            // getter; the declared default N plays no part in it.
            set { this["U_TORDENIA_HBBD"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// The declared default 0 is metadata only and the getter never consults it.
        /// Convert.ToInt32 turns a null field into 0 anyway, so a blank field and a stored zero
        /// read the same.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SLID", "Shelf life of article in days", SboFieldType.Numeric, DefaultValue = "0")]
        public int ShelfLifeInDays
        {
            // Convert.ToInt32 accepts any convertible stored value. A string such as "30" is
            // parsed with the current culture. A double is rounded to the nearest whole number,
            // with halves going to the even one, so 2.5 gives 2 and 3.5 gives 4. Text that is not
            // a number throws FormatException.
            get { return Convert.ToInt32(this["U_TORDENIA_SLID"]); }
            // The int is stored boxed as given, with no range check, so a negative day count is
            // accepted.
            set { this["U_TORDENIA_SLID"] = value; }
        }

        /// <summary>
        /// Not declared mandatory, unlike HasBestBeforeDate; either way a blank field reads as
        /// false through the "Y" test.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RETR", "Is article returnable item?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsReturnableItem
        {
            get { return "Y".Equals(this["U_TORDENIA_RETR"]) ? true : false; }
            set { this["U_TORDENIA_RETR"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Holds up to 50 characters of item code as plain text. No LinkedTable is declared, so the
        /// attribute ties the code to no other table, and the accessors do not check that the code
        /// exists.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ICRI", "Article code not inv.ret.item", SboFieldType.Alpha, 50)]
        public string ItemCodeReturnableItemNotInventory
        {
            // The invariant culture matters only when the stored value is not already a string.
            // For string content, and for null, which comes back as an empty string, the result is
            // the same as the culture-less overload used by other text properties.
            get { return Convert.ToString(this["U_TORDENIA_ICRI"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_ICRI"] = value; }
        }

        /// <summary>
        /// IsLogisticCarrier and IsLogisticUnit are separate columns, so nothing in these accessors
        /// stops both from being true for the same item.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LOCA", "Is article logistic carrier?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsLogisticCarrier
        {
            get { return "Y".Equals(this["U_TORDENIA_LOCA"]) ? true : false; }
            set { this["U_TORDENIA_LOCA"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_LOUN", "Is article logistic unit?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsLogisticUnit
        {
            get { return "Y".Equals(this["U_TORDENIA_LOUN"]) ? true : false; }
            set { this["U_TORDENIA_LOUN"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_ILRP", "Label report key", SboFieldType.Numeric)]
        public int? ItemLabelReportKey
        {
            // A value that is not a boxed int, such as a cleared field, reads as null. Unlike the
            // Convert-based getters, there is no conversion from other numeric or string types
            // here.
            get { return this["U_TORDENIA_ILRP"] is int ? SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_ILRP"]) : (int?)null; }
            // The conditional is typed int?, so a key is stored as a boxed int and a missing key
            // as null. On reading, the getter's is-int test maps that null back to null, while an
            // explicit 0 comes back as a key of 0.
            set { this["U_TORDENIA_ILRP"] = value.HasValue ? value.Value : (int?)null; }
        }

        [SboColumnDefinition("U_TORDENIA_ILRC", "Label report # copies", SboFieldType.Numeric)]
        public int ItemLabelReportNumberOfCopies
        {
            // A blank field reads as 0 copies through Convert.ToInt32. Unlike ItemLabelReportKey,
            // this property cannot tell a missing value from zero.
            get { return Convert.ToInt32(this["U_TORDENIA_ILRC"]); }
            set { this["U_TORDENIA_ILRC"] = value; }
        }

        /// <summary>
        /// Purchase-return and sales-return reasons are kept in two flags, U_TORDENIA_NRSN and
        /// U_TORDENIA_NRSR. Setting one leaves the other as it was.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_NRSN", "Needs reason for return?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool NeedsReasonForPurchaseReturn
        {
            get { return "Y".Equals(this["U_TORDENIA_NRSN"]) ? true : false; }
            set { this["U_TORDENIA_NRSN"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_NRSR", "Needs reason for sales return?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool NeedsReasonForSalesReturn
        {
            get { return "Y".Equals(this["U_TORDENIA_NRSR"]) ? true : false; }
            set { this["U_TORDENIA_NRSR"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// The five quality status properties from here on each hold a code of up to eight
        /// characters as plain text. The accessors enforce neither that size nor any list of valid
        /// codes.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QSPR", "Quality status Production", SboFieldType.Alpha, 8)]
        public string QualityStatusCodeProduction
        {
            // Convert.ToString without a format provider uses the current culture, which changes
            // the result only if the field holds a non-string value such as a number.
            get { return Convert.ToString(this["U_TORDENIA_QSPR"]); }
            set { this["U_TORDENIA_QSPR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_QSCR", "Quarantined quality status reception", SboFieldType.Alpha, 8)]
        public string QuarantinedQualityStatusCodeReception
        {
            get { return Convert.ToString(this["U_TORDENIA_QSCR"]); }
            set { this["U_TORDENIA_QSCR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_QSRC", "Quality status reception controller", SboFieldType.Alpha, 8)]
        public string QualityStatusCodeReceptionController
        {
            get { return Convert.ToString(this["U_TORDENIA_QSRC"]); }
            set { this["U_TORDENIA_QSRC"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_RQSR", "Released quality status reception", SboFieldType.Alpha, 8)]
        public string ReleasedQualityStatusCodeReception
        {
            get { return Convert.ToString(this["U_TORDENIA_RQSR"]); }
            set { this["U_TORDENIA_RQSR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_QSSR", "Quality stat. sal.return", SboFieldType.Alpha, 8)]
        public string QualityStatusCodeSalesReturn
        {
            get { return Convert.ToString(this["U_TORDENIA_QSSR"]); }
            set { this["U_TORDENIA_QSSR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SBCP", "Scan base component?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool ScanBaseComponent
        {
            get { return "Y".Equals(this["U_TORDENIA_SBCP"]) ? true : false; }
            set { this["U_TORDENIA_SBCP"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// The accessors below create the same convertor type the attribute names. Reads and writes
        /// therefore pass through one mapping between the stored character and
        /// TordeniaBarcodeTypes.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BCTY", "Barcode type", SboFieldType.Alpha, 1, DefaultValue = "G", SboBOColumnConverterType = typeof(TordeniaBarcodeTypeConvertor))]
        public TordeniaBarcodeTypes BarcodeType
        {
            get
            {
                // A fresh convertor is created on every read and every write instead of being kept
                // in a field, so this class holds no convertor instance between calls.
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                // The cast unboxes the object returned by ConvertColumnToBOProperty. A null result
                // throws NullReferenceException, and a value of an unrelated type throws
                // InvalidCastException.
                return (TordeniaBarcodeTypes)c.ConvertColumnToBOProperty(this["U_TORDENIA_BCTY"]);
            }
            set
            {
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                // The convertor's result goes through Convert.ToString, so the field always
                // receives text, matching its one-character Alpha declaration. A null result is
                // written as an empty string.
                this["U_TORDENIA_BCTY"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        [SboColumnDefinition("U_TORDENIA_EXDP", "Expiry def. for production", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_EXDE")]
        public string ExpiryDefinitionCodeForProduction
        {
            get { return Convert.ToString(this["U_TORDENIA_EXDP"]); }
            set { this["U_TORDENIA_EXDP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_EXDR", "Expiry def. for reception", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_EXDE")]
        public string ExpiryDefinitionCodeForReception
        {
            get { return Convert.ToString(this["U_TORDENIA_EXDR"]); }
            set { this["U_TORDENIA_EXDR"] = value; }
        }

        /// <summary>
        /// Uses the same convertor and declared default as BarcodeType but has its own column. The
        /// purchase barcode type can therefore be set apart from both BarcodeType and
        /// SalesBarcodeType.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PBCT", "Purchase barcode type", SboFieldType.Alpha, 1, DefaultValue = "G", SboBOColumnConverterType = typeof(TordeniaBarcodeTypeConvertor))]
        public TordeniaBarcodeTypes PurchaseBarcodeType
        {
            get
            {
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                return (TordeniaBarcodeTypes)c.ConvertColumnToBOProperty(this["U_TORDENIA_PBCT"]);
            }
            set
            {
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                this["U_TORDENIA_PBCT"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Declared as 16 characters. The text is not checked against PurchaseBarcodeType here, so
        /// a barcode and its type can be changed independently and may disagree.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PBCO", "Purchase barcode", SboFieldType.Alpha, 16)]
        public string PurchaseBarcode
        {
            get { return Convert.ToString(this["U_TORDENIA_PBCO"]); }
            set { this["U_TORDENIA_PBCO"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SBCT", "Sales barcode type", SboFieldType.Alpha, 1, DefaultValue = "G", SboBOColumnConverterType = typeof(TordeniaBarcodeTypeConvertor))]
        public TordeniaBarcodeTypes SalesBarcodeType
        {
            get
            {
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                return (TordeniaBarcodeTypes)c.ConvertColumnToBOProperty(this["U_TORDENIA_SBCT"]);
            }
            set
            {
                TordeniaBarcodeTypeConvertor c = new TordeniaBarcodeTypeConvertor();
                this["U_TORDENIA_SBCT"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Follows the same 16-character declaration as PurchaseBarcode, and these accessors do not
        /// validate its content against SalesBarcodeType.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SBCO", "Sales barcode", SboFieldType.Alpha, 16)]
        public string SalesBarcode
        {
            get { return Convert.ToString(this["U_TORDENIA_SBCO"]); }
            set { this["U_TORDENIA_SBCO"] = value; }
        }

        [Description("Indicates whether this item needs to print an item label during reception.")]
        [SboColumnDefinition("U_TORDENIA_PILR", "Print label at reception?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool PrintItemLabelReception
        {
            get { return "Y".Equals(this["U_TORDENIA_PILR"]) ? true : false; }
            set { this["U_TORDENIA_PILR"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Mandatory integer with default 0 for the first unit's decimals; Uom2Decimals holds the
        /// same for UOM2. Neither value is range-checked when set.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UOMD", "Uom decimals", SboFieldType.Numeric, DefaultValue = "0", IsMandatory = true)]
        public int UomDecimals
        {
            get { return Convert.ToInt32(this["U_TORDENIA_UOMD"]); }
            set { this["U_TORDENIA_UOMD"] = value; }
        }

        /// <summary>
        /// Up to 20 characters naming the second unit. Uom2Decimals, DefaultQuantityUom2ToUom and
        /// Uom2GS1MeasureType relate to it, yet none of their accessors checks that UOM2 is filled
        /// in.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UOM2", "Uom2", SboFieldType.Alpha, 20)]
        public string UOM2
        {
            get { return Convert.ToString(this["U_TORDENIA_UOM2"]); }
            set { this["U_TORDENIA_UOM2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UM2D", "Uom2 decimals", SboFieldType.Numeric, DefaultValue = "0", IsMandatory = true)]
        public int Uom2Decimals
        {
            get { return Convert.ToInt32(this["U_TORDENIA_UM2D"]); }
            set { this["U_TORDENIA_UM2D"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_DQLU", "Default qty on log. unit", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double DefaultQuantityOnLogUnit
        {
            get { return Convert.ToDouble(this["U_TORDENIA_DQLU"]); }
            set { this["U_TORDENIA_DQLU"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_DQU2", "Def qty in Uom2", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double DefaultQuantityUom2ToUom
        {
            get { return Convert.ToDouble(this["U_TORDENIA_DQU2"]); }
            set { this["U_TORDENIA_DQU2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_HBN2", "Has second batch number?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool HasSecondBatchNumber
        {
            get { return "Y".Equals(this["U_TORDENIA_HBN2"]) ? true : false; }
            set { this["U_TORDENIA_HBN2"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_SEVE", "Seveso class code", SboFieldType.Alpha, 8)]
        public string SevesoClass
        {
            get { return Convert.ToString(this["U_TORDENIA_SEVE"]); }
            set { this["U_TORDENIA_SEVE"] = value; }
        }

        /// <summary>
        /// Sample quantity is a Quantity-subtype Float read as double. A blank field gives 0, the
        /// same as an explicit zero sample.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SQTY", "Sample quantity", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double SampleQuantity
        {
            get { return Convert.ToDouble(this["U_TORDENIA_SQTY"]); }
            set { this["U_TORDENIA_SQTY"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_ALUS", "Auto. oplijning selectie", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AutoLineUpSelection
        {
            get { return "Y".Equals(this["U_TORDENIA_ALUS"]) ? true : false; }
            set { this["U_TORDENIA_ALUS"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_PREM", "Packing remarks", SboFieldType.Memo, 10)]
        public string PackingRemarks
        {
            get { return Convert.ToString(this["U_TORDENIA_PREM"]); }
            set { this["U_TORDENIA_PREM"] = value; }
        }

        /// <summary>
        /// The Image subtype marks this 200-character Alpha field for image content. The property
        /// only passes the stored text through and loads no image.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PIMG", "Packing image", SboFieldType.Alpha, 200, SboFieldSubType.Image)]
        public string PackingImage
        {
            get { return Convert.ToString(this["U_TORDENIA_PIMG"]); }
            set { this["U_TORDENIA_PIMG"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PURM", "Purchase remark", SboFieldType.Memo, 254)]
        public string PurchaseRemark
        {
            get { return Convert.ToString(this["U_TORDENIA_PURM"]); }
            set { this["U_TORDENIA_PURM"] = value; }
        }

        /// <summary>
        /// This property returns and accepts the stored text directly, without turning it into a
        /// bool as the Y/N flags do. Callers compare the string themselves, and any string they
        /// assign is stored unchanged.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PURP", "Show purchase remark pop-up", SboFieldType.Alpha, 1, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public string PurchaseRemarkPopup
        {
            get { return Convert.ToString(this["U_TORDENIA_PURP"]); }
            set { this["U_TORDENIA_PURP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SARM", "Sales remark", SboFieldType.Memo, 254)]
        public string SalesRemark
        {
            get { return Convert.ToString(this["U_TORDENIA_SARM"]); }
            set { this["U_TORDENIA_SARM"] = value; }
        }

        /// <summary>
        /// Handled like PurchaseRemarkPopup: raw text in and raw text out, with no Y/N conversion.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SARP", "Show sales remark pop-up", SboFieldType.Alpha, 1, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public string SalesRemarkPopup
        {
            get { return Convert.ToString(this["U_TORDENIA_SARP"]); }
            set { this["U_TORDENIA_SARP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_VIDE", "Vendor item descr.", SboFieldType.Alpha, 100)]
        public string VendorItemDescr
        {
            get { return Convert.ToString(this["U_TORDENIA_VIDE"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_VIDE"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_CUDE", "Custom item descr. Updated automatically!", SboFieldType.Alpha, 254)]
        public string CustomItemDescr
        {
            get { return Convert.ToString(this["U_TORDENIA_CUDE"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_CUDE"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_HNVA", "Does the item have no value?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool HasNoValue
        {
            get { return "Y".Equals(this["U_TORDENIA_HNVA"]) ? true : false; }
            set { this["U_TORDENIA_HNVA"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_LSPT", "Lowest sellable packaging type", SboFieldType.Alpha, 8)]
        public string LowestSellablePackagingType
        {
            get { return Convert.ToString(this["U_TORDENIA_LSPT"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_LSPT"] = value; }
        }

        /// <summary>
        /// One of the flags declared with default Y instead of N. The getter does not apply that
        /// default, so a field with no value reads as false, not true; only a stored "Y" makes it
        /// true.
        /// </summary>
        [Description("Indicates whether this item allows multiple batches on sales document.")]
        [SboColumnDefinition("U_TORDENIA_AMBS", "Allow multiple batches on sales document", SboFieldType.Alpha, 1, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowMultipleBatchesOnSalesDocument
        {
            get { return "Y".Equals(this["U_TORDENIA_AMBS"]) ? true : false; }
            set { this["U_TORDENIA_AMBS"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_PRMR", "Production remarks", SboFieldType.Memo, 254)]
        public string ProductionRemarks
        {
            get { return Convert.ToString(this["U_TORDENIA_PRMR"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_PRMR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_DLCS", "Default logistic carrier picking", SboFieldType.Alpha, 50)]
        public string DefaultLogisticCarrierPicking
        {
            get { return Convert.ToString(this["U_TORDENIA_DLCS"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_DLCS"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_DLCP", "Default logistic carrier production", SboFieldType.Alpha, 50)]
        public string DefaultLogisticCarrierProduction
        {
            get { return Convert.ToString(this["U_TORDENIA_DLCP"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_DLCP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SLDR", "Reception: Shelf life of article in days", SboFieldType.Numeric, DefaultValue = "0")]
        public int ShelfLifeInDaysReception
        {
            get { return Convert.ToInt32(this["U_TORDENIA_SLDR"]); }
            set { this["U_TORDENIA_SLDR"] = value; }
        }

        /// <summary>
        /// HasSerialNumber and TrackLocationSerialNumber are separate columns. These accessors do
        /// not require the first to be true before the second is set.
        /// </summary>
        [Description("Indicates whether this item has a serial number.")]
        [SboColumnDefinition("U_TORDENIA_HSER", "Article with serial number?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool HasSerialNumber
        {
            get { return "Y".Equals(this["U_TORDENIA_HSER"]) ? true : false; }
            set { this["U_TORDENIA_HSER"] = value ? "Y" : "N"; }
        }

        [Description("Indicates whether to keep track of the location of the serial number.")]
        [SboColumnDefinition("U_TORDENIA_TLSN", "Track location serial number?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool TrackLocationSerialNumber
        {
            get { return "Y".Equals(this["U_TORDENIA_TLSN"]) ? true : false; }
            set { this["U_TORDENIA_TLSN"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Declared mandatory with default Y, as is CreateSsccOnReception. As with every flag here,
        /// the getter still returns false unless the field holds exactly "Y".
        /// </summary>
        [Description("Indicates whether this item is managed by Fensanix.")]
        [SboColumnDefinition("U_TORDENIA_IMBP", "Is Fensanix Managed Item?", SboFieldType.Alpha, 1, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsManagedByFensanix
        {
            get { return "Y".Equals(this["U_TORDENIA_IMBP"]) ? true : false; }
            set { this["U_TORDENIA_IMBP"] = value ? "Y" : "N"; }
        }

        [Description("Indicates whether the stock for this item is allowed to be locked in advance.")]
        [SboColumnDefinition("U_TORDENIA_ASLA", "Allow stock to be locked in advance?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowToLockStockInAdvance
        {
            get { return "Y".Equals(this["U_TORDENIA_ASLA"]) ? true : false; }
            set { this["U_TORDENIA_ASLA"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Percentages here are whole numbers because the property is an int: 5 can be set, but 2.5
        /// cannot. CatchWeightTolerancePercentage is a double and can hold fractions.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_APPP", "The additional quantity picking for production (Percentage)", SboFieldType.Numeric, DefaultValue = "0")]
        public int AdditionalPickForProductionPercentage
        {
            get { return Convert.ToInt32(this["U_TORDENIA_APPP"]); }
            set { this["U_TORDENIA_APPP"] = value; }
        }

        /// <summary>
        /// Also a whole-number percentage with default 0. The accessors do not tie it to
        /// AdditionalPickForProductionPercentage or DefaultProductionQuantity.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_APDP", "The allowed deviation for production (Percentage)", SboFieldType.Numeric, DefaultValue = "0")]
        public int AllowedProductionDeviationPercentage
        {
            get { return Convert.ToInt32(this["U_TORDENIA_APDP"]); }
            set { this["U_TORDENIA_APDP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_DPQT", "The default production quantity", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double DefaultProductionQuantity
        {
            get { return Convert.ToDouble(this["U_TORDENIA_DPQT"]); }
            set { this["U_TORDENIA_DPQT"] = value; }
        }

        [Description("Indicates whether this item needs to print an item label during picking.")]
        [SboColumnDefinition("U_TORDENIA_PILP", "Print label during picking?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool PrintItemLabelPicking
        {
            get { return "Y".Equals(this["U_TORDENIA_PILP"]) ? true : false; }
            set { this["U_TORDENIA_PILP"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Both replenishment quantities are plain doubles. Nothing in these accessors relates the
        /// monthly sales estimate to the quantity on pick locations.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RQPL", "The quantity on pick locations (replenishment)", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double ReplenishmentQuantityOnPickLocations
        {
            get { return Convert.ToDouble(this["U_TORDENIA_RQPL"]); }
            set { this["U_TORDENIA_RQPL"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_ESQM", "The estimated sales quantity by month (replenishment)", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double EstimatedSalesQuantityByMonth
        {
            get { return Convert.ToDouble(this["U_TORDENIA_ESQM"]); }
            set { this["U_TORDENIA_ESQM"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PITY", "Pick Type", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_IPIT")]
        public string PickType
        {
            get { return Convert.ToString(this["U_TORDENIA_PITY"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_PITY"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SNFO", "Serial number format", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_ISFT")]
        public string SerialNumberFormat
        {
            get { return Convert.ToString(this["U_TORDENIA_SNFO"]); }
            set { this["U_TORDENIA_SNFO"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PTY2", "Pick Type 2", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_IPIT")]
        public string PickType2
        {
            get { return Convert.ToString(this["U_TORDENIA_PTY2"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_PTY2"] = value; }
        }


        [Description("Indicates whether this item is used for time registration.")]
        [SboColumnDefinition("U_TORDENIA_UFTR", "Use for time registration?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForTimeRegistration
        {
            get { return "Y".Equals(this["U_TORDENIA_UFTR"]) ? true : false; }
            set { this["U_TORDENIA_UFTR"] = value ? "Y" : "N"; }
        }

        [Description("Ask quantity on item label printing.")]
        [SboColumnDefinition("U_TORDENIA_AQIL", "Ask quantity on item label printing?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskQtyOnItemLabelPrinting
        {
            get { return "Y".Equals(this["U_TORDENIA_AQIL"]) ? true : false; }
            set { this["U_TORDENIA_AQIL"] = value ? "Y" : "N"; }
        }

        [Description("Use in WA functionality?")]
        [SboColumnDefinition("U_TORDENIA_UWAF", "Use in WA functionality?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseInWarehouseAutomationFunctionality
        {
            get { return "Y".Equals(this["U_TORDENIA_UWAF"]) ? true : false; }
            set { this["U_TORDENIA_UWAF"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_BUPQ", "Bulk pick qty", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double BulkPickQuantity
        {
            get { return Convert.ToDouble(this["U_TORDENIA_BUPQ"]); }
            set { this["U_TORDENIA_BUPQ"] = value; }
        }

        [Description("Indicates whether for this an SSCC has te be created during reception.")]
        [SboColumnDefinition("U_TORDENIA_CSOR", "Requires creation SSSC on reception?", SboFieldType.Alpha, 1, DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CreateSsccOnReception
        {
            get { return "Y".Equals(this["U_TORDENIA_CSOR"]) ? true : false; }
            set { this["U_TORDENIA_CSOR"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_3PIP", "3PL inbound price per inventory unit", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ThreePLInboundPrice
        {
            get { return Convert.ToDouble(this["U_TORDENIA_3PIP"]); }
            set { this["U_TORDENIA_3PIP"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_3POP", "3PL outbound price per inventory unit", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ThreePLOutboundPrice
        {
            get { return Convert.ToDouble(this["U_TORDENIA_3POP"]); }
            set { this["U_TORDENIA_3POP"] = value; }
        }
        /// <summary>
        /// Kept apart from PrintItemLabelReception and PrintItemLabelPicking. These accessors do
        /// not make any of the three label flags depend on another.
        /// </summary>
        [Description("Indicates whether this item will print item labels by packaging type.")]
        [SboColumnDefinition("U_TORDENIA_PIBP", "Print item labels by packaging type?", SboFieldType.Alpha, 1, IsMandatory = true, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool PrintItemLabelsByPackagingType
        {
            get { return "Y".Equals(this["U_TORDENIA_PIBP"]) ? true : false; }
            set { this["U_TORDENIA_PIBP"] = value ? "Y" : "N"; }
        }

        [Description("Indicates whether this the non-inventory item will be placed on the pick list (proposal).")]
        [SboColumnDefinition("U_TORDENIA_NIOP", "Add non inventory item on pick list?", SboFieldType.Alpha, 1, IsMandatory = true, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AddNonInventoryItemOnPickList
        {
            get { return "Y".Equals(this["U_TORDENIA_NIOP"]) ? true : false; }
            set { this["U_TORDENIA_NIOP"] = value ? "Y" : "N"; }
        }

        [Description("Force serial number scanning during cycle count?")]
        [SboColumnDefinition("U_TORDENIA_FSNC", "Force serial number scanning during cycle count?", SboFieldType.Alpha, 1, IsMandatory = true, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool ForceSerialNumberCycleCount
        {
            get { return "Y".Equals(this["U_TORDENIA_FSNC"]) ? true : false; }
            set { this["U_TORDENIA_FSNC"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_ISLT", "Item location type", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_ISLT")]
        public string ItemStorageLocationType
        {
            get { return Convert.ToString(this["U_TORDENIA_ISLT"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_ISLT"] = value; }
        }

        /// <summary>
        /// Coded field mapped by TordeniaWeighStrategyConvertor with declared default O. The
        /// accessors follow the same create, convert and cast steps as BarcodeType, with the same
        /// failures on a null or mismatched result.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_WOST", "Weigh Order Strategy", SboFieldType.Alpha, 1, DefaultValue = "O", SboBOColumnConverterType = typeof(TordeniaWeighStrategyConvertor))]
        public TordeniaWeighStrategy WeighOrderStrategy
        {
            get
            {
                TordeniaWeighStrategyConvertor c = new TordeniaWeighStrategyConvertor();
                return (TordeniaWeighStrategy)c.ConvertColumnToBOProperty(this["U_TORDENIA_WOST"]);
            }
            set
            {
                TordeniaWeighStrategyConvertor c = new TordeniaWeighStrategyConvertor();
                this["U_TORDENIA_WOST"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Weight capture at reception and weight capture at production are two independent flags.
        /// Neither accessor consults IsCatchWeightItem.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_WCRE", "Weight capture needed during reception?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool WeighCaptureNeeded
        {
            get { return "Y".Equals(this["U_TORDENIA_WCRE"]) ? true : false; }
            set { this["U_TORDENIA_WCRE"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_WCPR", "Weight capture needed during production?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool WeighCaptureNeededProduction
        {
            get { return "Y".Equals(this["U_TORDENIA_WCPR"]) ? true : false; }
            set { this["U_TORDENIA_WCPR"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Mandatory coded field with default C, mapped by
        /// TordeniaRemainingQuantityByDefaultConvertor. The convertor is created with var, but the
        /// steps match the other enum properties.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RQBD", "Remaining quantity by default", SboFieldType.Alpha, 1, DefaultValue = "C", SboBOColumnConverterType = typeof(TordeniaRemainingQuantityByDefaultConvertor), IsMandatory = true)]
        public TordeniaRemainingQuantityByDefault RemainingQuantityByDefault
        {
            get
            {
                var c = new TordeniaRemainingQuantityByDefaultConvertor();
                return (TordeniaRemainingQuantityByDefault)c.ConvertColumnToBOProperty(this["U_TORDENIA_RQBD"]);
            }
            set
            {
                var c = new TordeniaRemainingQuantityByDefaultConvertor();
                this["U_TORDENIA_RQBD"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// The catch-weight settings that follow are separate columns: tolerance, price
        /// calculations, per-case scanning and case quantity. None of their accessors reads
        /// IsCatchWeightItem, so they can be set whether or not this flag is true.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_ICAW", "Is catch weight item?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
        public bool IsCatchWeightItem
        {
            get { return "Y".Equals(this["U_TORDENIA_ICAW"]) ? true : false; }
            set { this["U_TORDENIA_ICAW"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the GS1 type of the uom.
        /// </summary>
        /// <value>
        /// The uom GS1 type.
        /// </value>
        [SboColumnDefinition("U_TORDENIA_UMMT", "GS1 Type for uom", SboFieldType.Alpha, 8, DefaultValue = "37", SboBOColumnConverterType = typeof(TordeniaGS1MeasureTypeConvertor))]
        public TordeniaItemGS1MeasureType UomGS1MeasureType
        {
            get
            {
                // Both GS1 measure-type properties use TordeniaGS1MeasureTypeConvertor but are
                // declared with different defaults. Each is stored in its own eight-character
                // column, so each unit keeps its own type.
                var c = new TordeniaGS1MeasureTypeConvertor();
                return (TordeniaItemGS1MeasureType)c.ConvertColumnToBOProperty(this["U_TORDENIA_UMMT"]);
            }
            set
            {
                var c = new TordeniaGS1MeasureTypeConvertor();
                this["U_TORDENIA_UMMT"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Gets or sets the GS1 type of the uom2.
        /// </summary>
        /// <value>
        /// The uom2 GS1 type.
        /// </value>
        [SboColumnDefinition("U_TORDENIA_U2MT", "GS1 Type for uom2", SboFieldType.Alpha, 8, DefaultValue = "31", SboBOColumnConverterType = typeof(TordeniaGS1MeasureTypeConvertor))]
        public TordeniaItemGS1MeasureType Uom2GS1MeasureType
        {
            get
            {
                var c = new TordeniaGS1MeasureTypeConvertor();
                return (TordeniaItemGS1MeasureType)c.ConvertColumnToBOProperty(this["U_TORDENIA_U2MT"]);
            }
            set
            {
                var c = new TordeniaGS1MeasureTypeConvertor();
                this["U_TORDENIA_U2MT"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// UomToUseForInventoryTransitions, UomToUseForPurchase and UomToUseForSales share
        /// TordeniaUomToUseConvertor and the declared default 1. Each has its own column, so each
        /// flow can select its unit separately.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UMIT", "Uom For Inv. Trans.", SboFieldType.Alpha, 1, DefaultValue = "1", SboBOColumnConverterType = typeof(TordeniaUomToUseConvertor))]
        public TordeniaUomToUse UomToUseForInventoryTransitions
        {
            get
            {
                var c = new TordeniaUomToUseConvertor();
                return (TordeniaUomToUse)c.ConvertColumnToBOProperty(this["U_TORDENIA_UMIT"]);
            }
            set
            {
                var c = new TordeniaUomToUseConvertor();
                this["U_TORDENIA_UMIT"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        [SboColumnDefinition("U_TORDENIA_UMPU", "Uom For purchase", SboFieldType.Alpha, 1, DefaultValue = "1", SboBOColumnConverterType = typeof(TordeniaUomToUseConvertor))]
        public TordeniaUomToUse UomToUseForPurchase
        {
            get
            {
                var c = new TordeniaUomToUseConvertor();
                return (TordeniaUomToUse)c.ConvertColumnToBOProperty(this["U_TORDENIA_UMPU"]);
            }
            set
            {
                var c = new TordeniaUomToUseConvertor();
                this["U_TORDENIA_UMPU"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        [SboColumnDefinition("U_TORDENIA_UMSA", "Uom For Sales", SboFieldType.Alpha, 1, DefaultValue = "1", SboBOColumnConverterType = typeof(TordeniaUomToUseConvertor))]
        public TordeniaUomToUse UomToUseForSales
        {
            get
            {
                var c = new TordeniaUomToUseConvertor();
                return (TordeniaUomToUse)c.ConvertColumnToBOProperty(this["U_TORDENIA_UMSA"]);
            }
            set
            {
                var c = new TordeniaUomToUseConvertor();
                this["U_TORDENIA_UMSA"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Stock correction for the first unit and for UOM2 are separate flags. Setting one leaves
        /// the other unchanged.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_CSUM", "Correct stock uom?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CorrectStockForUOM
        {
            get { return "Y".Equals(this["U_TORDENIA_CSUM"]) ? true : false; }
            set { this["U_TORDENIA_CSUM"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_CSU2", "Correct stock uom2?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CorrectStockForUOM2
        {
            get { return "Y".Equals(this["U_TORDENIA_CSU2"]) ? true : false; }
            set { this["U_TORDENIA_CSU2"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_DQUM", "Def weight for piece", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double DefaultWeightForPiece
        {
            get { return Convert.ToDouble(this["U_TORDENIA_DQUM"]); }
            set { this["U_TORDENIA_DQUM"] = value; }
        }

        /// <summary>
        /// Mandatory Float with the Percentage subtype and default 0. Being a double, it can hold a
        /// fraction such as 2.5, unlike the int percentages above.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_CWTO", "Tolerance (%) for catch weight", SboFieldType.Float, 0, SboFieldSubType.Percentage, IsMandatory = true, DefaultValue = "0")]
        public double CatchWeightTolerancePercentage
        {
            get { return Convert.ToDouble(this["U_TORDENIA_CWTO"]); }
            set { this["U_TORDENIA_CWTO"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PCSA", "Price calculation for sales", SboFieldType.Alpha, 1, DefaultValue = "P", SboBOColumnConverterType = typeof(TordeniaCatchWeightPriceCalculationConvertor), IsMandatory = true)]
        public TordeniaCatchWeightPriceCalculation PriceCalculationForSales
        {
            // The convertor is created inline and used at once. The result is the same as the
            // two-step form in the other enum properties, including the cast failure on a null or
            // mismatched value.
            get { return (TordeniaCatchWeightPriceCalculation)new TordeniaCatchWeightPriceCalculationConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_PCSA"]); }
            set { this["U_TORDENIA_PCSA"] = Convert.ToString(new TordeniaCatchWeightPriceCalculationConvertor().ConvertBOPropertyToColumn(value)); }
        }

        [SboColumnDefinition("U_TORDENIA_PCPU", "Price calculation for purchase", SboFieldType.Alpha, 1, DefaultValue = "P", SboBOColumnConverterType = typeof(TordeniaCatchWeightPriceCalculationConvertor), IsMandatory = true)]
        public TordeniaCatchWeightPriceCalculation PriceCalculationForPurchase
        {
            // Purchase and sales price calculation share a convertor and a declared default but
            // are stored in separate columns, so they can differ.
            get { return (TordeniaCatchWeightPriceCalculation)new TordeniaCatchWeightPriceCalculationConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_PCPU"]); }
            set { this["U_TORDENIA_PCPU"] = Convert.ToString(new TordeniaCatchWeightPriceCalculationConvertor().ConvertBOPropertyToColumn(value)); }
        }

        [SboColumnDefinition("U_TORDENIA_CWSC", "Scan weight for each case? (Catch weight)", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
        public bool CatchWeightScanWeightForEachCase
        {
            // Per-case weight scanning is separate from CatchWeightQuantityInCase. The accessors
            // do not require a case quantity when this flag is true.
            get { return "Y".Equals(this["U_TORDENIA_CWSC"]) ? true : false; }
            set { this["U_TORDENIA_CWSC"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_CWQC", "Quantity in case (catch weight)", SboFieldType.Float, 0, SboFieldSubType.Quantity, IsMandatory = true, DefaultValue = "0")]
        public double CatchWeightQuantityInCase
        {
            get { return Convert.ToDouble(this["U_TORDENIA_CWQC"]); }
            set { this["U_TORDENIA_CWQC"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_PRWD", "Record weight details during picking?", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
        public bool PickingRecordWeightDetails
        {
            // Recording weight details during picking is its own flag. It is not derived from
            // IsCatchWeightItem or from the weight-capture flags for reception and production.
            get { return "Y".Equals(this["U_TORDENIA_PRWD"]) ? true : false; }
            set { this["U_TORDENIA_PRWD"] = value ? "Y" : "N"; }
        }
    }
}

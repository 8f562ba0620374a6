/*
 * Holds one line of a stock-transfer document as a flat set of standard fields and U_-prefixed
 * user fields, and converts it to and from XML through one shared XmlSerializer. Each numeric
 * property's setter raises a private flag. The matching public ShouldSerialize method, which
 * XmlSerializer finds by name, writes the element when that flag is raised or the value is
 * nonzero. String properties carry no flag and rely on the serializer's own handling of null.
 * Serialize and SaveToFile turn the current values into text or a file; the static Deserialize and
 * LoadFromFile overloads build a new row, and their bool-returning forms catch any exception and
 * hand it back through an out parameter.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// XmlSerializer creates instances through the implicit parameterless constructor. Every
    /// property starts at its default, null for strings and zero for numbers, with every flag
    /// false. A fresh row therefore serializes to the root element alone, with no field elements,
    /// until something is assigned.
    /// </summary>
    public class TordeniaStockTransferBOMBOLinesRow {
        
        /// <summary>
        /// Each flag belongs to one numeric property and turns true the first time that property's
        /// setter runs, including when XmlSerializer sets the property while reading an element.
        /// Nothing in this class clears a flag again, so a value that has once been assigned stays
        /// in the output even after it is set back to zero.
        /// </summary>
        private bool _shouldSerializeU_TORDENIA_DR_BAT_LINENUM;
        
        private bool _shouldSerializeU_TORDENIA_DR_SAL_LINENUM;
        
        private bool _shouldSerializeU_ToPick;
        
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
        
        private bool _shouldSerializeInventoryQuantity;
        
        private bool _shouldSerializeUoMEntry;
        
        private bool _shouldSerializeUnitPrice;
        
        private bool _shouldSerializeBaseEntry;
        
        private bool _shouldSerializeBaseLine;
        
        private bool _shouldSerializeUnitsOfMeasurment;
        
        private bool _shouldSerializeFactor4;
        
        private bool _shouldSerializeFactor3;
        
        private bool _shouldSerializeFactor2;
        
        private bool _shouldSerializeFactor;
        
        private bool _shouldSerializeDiscountPercent;
        
        private bool _shouldSerializeRate;
        
        private bool _shouldSerializePrice;
        
        private bool _shouldSerializeQuantity;
        
        private bool _shouldSerializeLineNum;
        
        /// <summary>
        /// Backing values for the public properties below. No setter validates, converts or trims
        /// what it stores.
        /// </summary>
        private long m_lineNum;
        
        private string m_itemCode;
        
        private string m_itemDescription;
        
        private double m_quantity;
        
        private double m_price;
        
        private string m_currency;
        
        private double m_rate;
        
        private double m_discountPercent;
        
        private string m_vendorNum;
        
        private string m_serialNumber;
        
        private string m_warehouseCode;
        
        private string m_fromWarehouseCode;
        
        private string m_projectCode;
        
        private double m_factor;
        
        private double m_factor2;
        
        private double m_factor3;
        
        private double m_factor4;

        private string m_distributionRule;

        private string m_distributionRule2;

        private string m_distributionRule3;

        private string m_distributionRule4;

        private string m_distributionRule5;
        
        private string m_useBaseUnits;
        
        private string m_measureUnit;
        
        private double m_unitsOfMeasurment;
        
        private string m_baseType;
        
        private long m_baseLine;
        
        private long m_baseEntry;
        
        private double m_unitPrice;
        
        private long m_uoMEntry;
        
        private double m_inventoryQuantity;
        
        private string m_u_TORDENIA_LOCO;
        
        private string m_u_TORDENIA_QYSC;
        
        private double m_u_TORDENIA_RIPI;
        
        private string m_u_TORDENIA_ISLC;
        
        private string m_u_TORDENIA_ISWA;
        
        private string m_u_TORDENIA_QUAN;
        
        private string m_u_TORDENIA_BATC;
        
        private string m_u_TORDENIA_BAT2;
        
        private string m_u_TORDENIA_BBDT;
        
        private string m_u_TORDENIA_LUID;
        
        private string m_u_TORDENIA_BATY;
        
        private long m_u_TORDENIA_BAEN;
        
        private long m_u_TORDENIA_BALI;
        
        private string m_u_TORDENIA_SENU;
        
        private long m_u_TORDENIA_PRDB;
        
        private long m_u_TORDENIA_PRDR;
        
        private long m_u_TORDENIA_PRDE;
        
        private long m_u_TORDENIA_PRDL;
        
        private string m_u_TORDENIA_SSCC;
        
        private string m_u_TORDENIA_EX3P;
        
        private double m_u_TORDENIA_IQTY;
        
        private string m_u_TORDENIA_PQY2;
        
        private double m_u_TORDENIA_QTY2;
        
        private string m_u_TORDENIA_UOM2;
        
        private string m_u_TORDENIA_SULR;
        
        private string m_u_TORDENIA_RSNC;
        
        private string m_u_TORDENIA_UFTX;
        
        private string m_u_TORDENIA_SPNR;
        
        private double m_u_TORDENIA_U2TU;
        
        private string m_u_TORDENIA_AMBA;
        
        private string m_u_TORDENIA_SQOP;
        
        private double m_u_TORDENIA_PATQ;
        
        private string m_u_TORDENIA_PATY;
        
        private string m_u_TORDENIA_SLOC;
        
        private string m_u_TORDENIA_SQSC;
        
        private string m_u_TORDENIA_SLUI;
        
        private string m_u_TORDENIA_MLUI;
        
        private string m_u_TORDENIA_BAC1;
        
        private string m_u_TORDENIA_BAV1;
        
        private string m_u_TORDENIA_BAC2;
        
        private string m_u_TORDENIA_BAV2;
        
        private string m_u_TORDENIA_BAC3;
        
        private string m_u_TORDENIA_BAV3;
        
        private string m_u_TORDENIA_MQU2;
        
        private double m_u_TORDENIA_FREE;
        
        private long m_u_TORDENIA_SHLF;
        
        private string m_u_TORDENIA_RLCO;
        
        private double m_u_ToPick;
        
        private string m_u_TORDENIA_DR_SENU;
        
        private long m_u_TORDENIA_DR_SAL_LINENUM;
        
        private long m_u_TORDENIA_DR_BAT_LINENUM;
        
        private string m_u_TORDENIA_DR_COMMENTS;
        
        /// <summary>
        /// Every numeric setter has this shape: store the value, then mark it for output, so an
        /// explicit zero still reaches the XML. Example: a new row leaves LineNum at 0 and
        /// unmarked, so no LineNum element is written. After LineNum = 0, the flag is true and a
        /// LineNum element holding 0 is written.
        /// </summary>
        public long LineNum {
            get {
                return this.m_lineNum;
            }
            set {
                this.m_lineNum = value;
                // Without this line, an assigned zero would look unset to ShouldSerializeLineNum
                // and its element would be dropped from the output.
                this._shouldSerializeLineNum = true;
            }
        }

        /// <summary>
        /// String properties have no flag and no ShouldSerialize method. XmlSerializer skips an
        /// element whose string is null and writes an empty element for an empty string, so setting
        /// a value to null removes it from the output.
        /// </summary>
        public string ItemCode {
            get {
                return this.m_itemCode;
            }
            set {
                this.m_itemCode = value;
            }
        }
        
        public string ItemDescription {
            get {
                return this.m_itemDescription;
            }
            set {
                this.m_itemDescription = value;
            }
        }
        
        /// <summary>
        /// No attribute overrides the names, so XmlSerializer names each element after its
        /// property. Renaming a numeric property changes the XML and also requires renaming its
        /// ShouldSerialize method, or the pairing is lost without any error.
        /// </summary>
        public double Quantity {
            get {
                return this.m_quantity;
            }
            set {
                this.m_quantity = value;
                this._shouldSerializeQuantity = true;
            }
        }
        
        public double Price {
            get {
                return this.m_price;
            }
            set {
                this.m_price = value;
                this._shouldSerializePrice = true;
            }
        }
        
        public string Currency {
            get {
                return this.m_currency;
            }
            set {
                this.m_currency = value;
            }
        }
        
        public double Rate {
            get {
                return this.m_rate;
            }
            set {
                this.m_rate = value;
                this._shouldSerializeRate = true;
            }
        }
        
        public double DiscountPercent {
            get {
                return this.m_discountPercent;
            }
            set {
                this.m_discountPercent = value;
                this._shouldSerializeDiscountPercent = true;
            }
        }
        
        public string VendorNum {
            get {
                return this.m_vendorNum;
            }
            set {
                this.m_vendorNum = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.m_serialNumber;
            }
            set {
                this.m_serialNumber = value;
            }
        }
        
        public string WarehouseCode {
            get {
                return this.m_warehouseCode;
            }
            set {
                this.m_warehouseCode = value;
            }
        }
        
        public string FromWarehouseCode {
            get {
                return this.m_fromWarehouseCode;
            }
            set {
                this.m_fromWarehouseCode = value;
            }
        }
        
        public string ProjectCode {
            get {
                return this.m_projectCode;
            }
            set {
                this.m_projectCode = value;
            }
        }
        
        /// <summary>
        /// Factor through Factor4 are independent doubles, each with its own flag, so setting one
        /// marks only that one for output.
        /// </summary>
        public double Factor {
            get {
                return this.m_factor;
            }
            set {
                this.m_factor = value;
                this._shouldSerializeFactor = true;
            }
        }
        
        public double Factor2 {
            get {
                return this.m_factor2;
            }
            set {
                this.m_factor2 = value;
                this._shouldSerializeFactor2 = true;
            }
        }
        
        public double Factor3 {
            get {
                return this.m_factor3;
            }
            set {
                this.m_factor3 = value;
                this._shouldSerializeFactor3 = true;
            }
        }
        
        public double Factor4 {
            get {
                return this.m_factor4;
            }
            set {
                this.m_factor4 = value;
                this._shouldSerializeFactor4 = true;
            }
        }

        /// <summary>
        /// The five distribution-rule strings are stored and written independently of one another;
        /// nothing here fills one from another.
        /// </summary>
        public string DistributionRule {
            get {
                return this.m_distributionRule;
            }
            set {
                this.m_distributionRule = value;
            }
        }

        public string DistributionRule2 {
            get {
                return this.m_distributionRule2;
            }
            set {
                this.m_distributionRule2 = value;
            }
        }

        public string DistributionRule3 {
            get {
                return this.m_distributionRule3;
            }
            set {
                this.m_distributionRule3 = value;
            }
        }

        public string DistributionRule4 {
            get {
                return this.m_distributionRule4;
            }
            set {
                this.m_distributionRule4 = value;
            }
        }

        public string DistributionRule5 {
            get {
                return this.m_distributionRule5;
            }
            set {
                this.m_distributionRule5 = value;
            }
        }
        
        public string UseBaseUnits {
            get {
                return this.m_useBaseUnits;
            }
            set {
                this.m_useBaseUnits = value;
            }
        }
        
        public string MeasureUnit {
            get {
                return this.m_measureUnit;
            }
            set {
                this.m_measureUnit = value;
            }
        }
        
        public double UnitsOfMeasurment {
            get {
                return this.m_unitsOfMeasurment;
            }
            set {
                this.m_unitsOfMeasurment = value;
                this._shouldSerializeUnitsOfMeasurment = true;
            }
        }
        
        public string BaseType {
            get {
                return this.m_baseType;
            }
            set {
                this.m_baseType = value;
            }
        }
        
        /// <summary>
        /// BaseLine and BaseEntry have separate flags, so the XML can carry either one without the
        /// other. A zero in either is written only after an explicit assignment.
        /// </summary>
        public long BaseLine {
            get {
                return this.m_baseLine;
            }
            set {
                this.m_baseLine = value;
                this._shouldSerializeBaseLine = true;
            }
        }
        
        public long BaseEntry {
            get {
                return this.m_baseEntry;
            }
            set {
                this.m_baseEntry = value;
                this._shouldSerializeBaseEntry = true;
            }
        }
        
        public double UnitPrice {
            get {
                return this.m_unitPrice;
            }
            set {
                this.m_unitPrice = value;
                this._shouldSerializeUnitPrice = true;
            }
        }
        
        public long UoMEntry {
            get {
                return this.m_uoMEntry;
            }
            set {
                this.m_uoMEntry = value;
                this._shouldSerializeUoMEntry = true;
            }
        }
        
        public double InventoryQuantity {
            get {
                return this.m_inventoryQuantity;
            }
            set {
                this.m_inventoryQuantity = value;
                this._shouldSerializeInventoryQuantity = true;
            }
        }
        
        /// <summary>
        /// The U_-prefixed properties follow the same two patterns as the standard ones: strings
        /// pass straight through, and the long and double ones carry flags.
        /// </summary>
        public string U_TORDENIA_LOCO {
            get {
                return this.m_u_TORDENIA_LOCO;
            }
            set {
                this.m_u_TORDENIA_LOCO = value;
            }
        }
        
        public string U_TORDENIA_QYSC {
            get {
                return this.m_u_TORDENIA_QYSC;
            }
            set {
                this.m_u_TORDENIA_QYSC = value;
            }
        }
        
        public double U_TORDENIA_RIPI {
            get {
                return this.m_u_TORDENIA_RIPI;
            }
            set {
                this.m_u_TORDENIA_RIPI = value;
                this._shouldSerializeU_TORDENIA_RIPI = true;
            }
        }
        
        public string U_TORDENIA_ISLC {
            get {
                return this.m_u_TORDENIA_ISLC;
            }
            set {
                this.m_u_TORDENIA_ISLC = value;
            }
        }
        
        public string U_TORDENIA_ISWA {
            get {
                return this.m_u_TORDENIA_ISWA;
            }
            set {
                this.m_u_TORDENIA_ISWA = value;
            }
        }
        
        public string U_TORDENIA_QUAN {
            get {
                return this.m_u_TORDENIA_QUAN;
            }
            set {
                this.m_u_TORDENIA_QUAN = value;
            }
        }
        
        public string U_TORDENIA_BATC {
            get {
                return this.m_u_TORDENIA_BATC;
            }
            set {
                this.m_u_TORDENIA_BATC = value;
            }
        }
        
        public string U_TORDENIA_BAT2 {
            get {
                return this.m_u_TORDENIA_BAT2;
            }
            set {
                this.m_u_TORDENIA_BAT2 = value;
            }
        }
        
        public string U_TORDENIA_BBDT {
            get {
                return this.m_u_TORDENIA_BBDT;
            }
            set {
                this.m_u_TORDENIA_BBDT = value;
            }
        }
        
        public string U_TORDENIA_LUID {
            get {
                return this.m_u_TORDENIA_LUID;
            }
            set {
                this.m_u_TORDENIA_LUID = value;
            }
        }
        
        /// <summary>
        /// The TordeniaBaseType alias reads and writes this property directly, so the two names can
        /// never hold different values.
        /// </summary>
        public string U_TORDENIA_BATY {
            get {
                return this.m_u_TORDENIA_BATY;
            }
            set {
                this.m_u_TORDENIA_BATY = value;
            }
        }
        
        /// <summary>
        /// TordeniaBaseEntry goes through this setter, so both names share one value and one output
        /// flag.
        /// </summary>
        public long U_TORDENIA_BAEN {
            get {
                return this.m_u_TORDENIA_BAEN;
            }
            set {
                this.m_u_TORDENIA_BAEN = value;
                this._shouldSerializeU_TORDENIA_BAEN = true;
            }
        }
        
        /// <summary>
        /// TordeniaBaseLine goes through this setter, so both names share one value and one output
        /// flag.
        /// </summary>
        public long U_TORDENIA_BALI {
            get {
                return this.m_u_TORDENIA_BALI;
            }
            set {
                this.m_u_TORDENIA_BALI = value;
                this._shouldSerializeU_TORDENIA_BALI = true;
            }
        }
        
        public string U_TORDENIA_SENU {
            get {
                return this.m_u_TORDENIA_SENU;
            }
            set {
                this.m_u_TORDENIA_SENU = value;
            }
        }
        
        /// <summary>
        /// The four PRD long fields each have their own flag, so assigning one of them marks only
        /// that one for output.
        /// </summary>
        public long U_TORDENIA_PRDB {
            get {
                return this.m_u_TORDENIA_PRDB;
            }
            set {
                this.m_u_TORDENIA_PRDB = value;
                this._shouldSerializeU_TORDENIA_PRDB = true;
            }
        }
        
        public long U_TORDENIA_PRDR {
            get {
                return this.m_u_TORDENIA_PRDR;
            }
            set {
                this.m_u_TORDENIA_PRDR = value;
                this._shouldSerializeU_TORDENIA_PRDR = true;
            }
        }
        
        public long U_TORDENIA_PRDE {
            get {
                return this.m_u_TORDENIA_PRDE;
            }
            set {
                this.m_u_TORDENIA_PRDE = value;
                this._shouldSerializeU_TORDENIA_PRDE = true;
            }
        }
        
        public long U_TORDENIA_PRDL {
            get {
                return this.m_u_TORDENIA_PRDL;
            }
            set {
                this.m_u_TORDENIA_PRDL = value;
                this._shouldSerializeU_TORDENIA_PRDL = true;
            }
        }
        
        public string U_TORDENIA_SSCC {
            get {
                return this.m_u_TORDENIA_SSCC;
            }
            set {
                this.m_u_TORDENIA_SSCC = value;
            }
        }
        
        public string U_TORDENIA_EX3P {
            get {
                return this.m_u_TORDENIA_EX3P;
            }
            set {
                this.m_u_TORDENIA_EX3P = value;
            }
        }
        
        public double U_TORDENIA_IQTY {
            get {
                return this.m_u_TORDENIA_IQTY;
            }
            set {
                this.m_u_TORDENIA_IQTY = value;
                this._shouldSerializeU_TORDENIA_IQTY = true;
            }
        }
        
        public string U_TORDENIA_PQY2 {
            get {
                return this.m_u_TORDENIA_PQY2;
            }
            set {
                this.m_u_TORDENIA_PQY2 = value;
            }
        }
        
        public double U_TORDENIA_QTY2 {
            get {
                return this.m_u_TORDENIA_QTY2;
            }
            set {
                this.m_u_TORDENIA_QTY2 = value;
                this._shouldSerializeU_TORDENIA_QTY2 = true;
            }
        }
        
        public string U_TORDENIA_UOM2 {
            get {
                return this.m_u_TORDENIA_UOM2;
            }
            set {
                this.m_u_TORDENIA_UOM2 = value;
            }
        }
        
        public string U_TORDENIA_SULR {
            get {
                return this.m_u_TORDENIA_SULR;
            }
            set {
                this.m_u_TORDENIA_SULR = value;
            }
        }
        
        public string U_TORDENIA_RSNC {
            get {
                return this.m_u_TORDENIA_RSNC;
            }
            set {
                this.m_u_TORDENIA_RSNC = value;
            }
        }
        
        public string U_TORDENIA_UFTX {
            get {
                return this.m_u_TORDENIA_UFTX;
            }
            set {
                this.m_u_TORDENIA_UFTX = value;
            }
        }
        
        public string U_TORDENIA_SPNR {
            get {
                return this.m_u_TORDENIA_SPNR;
            }
            set {
                this.m_u_TORDENIA_SPNR = value;
            }
        }
        
        public double U_TORDENIA_U2TU {
            get {
                return this.m_u_TORDENIA_U2TU;
            }
            set {
                this.m_u_TORDENIA_U2TU = value;
                this._shouldSerializeU_TORDENIA_U2TU = true;
            }
        }
        
        public string U_TORDENIA_AMBA {
            get {
                return this.m_u_TORDENIA_AMBA;
            }
            set {
                this.m_u_TORDENIA_AMBA = value;
            }
        }
        
        public string U_TORDENIA_SQOP {
            get {
                return this.m_u_TORDENIA_SQOP;
            }
            set {
                this.m_u_TORDENIA_SQOP = value;
            }
        }
        
        public double U_TORDENIA_PATQ {
            get {
                return this.m_u_TORDENIA_PATQ;
            }
            set {
                this.m_u_TORDENIA_PATQ = value;
                this._shouldSerializeU_TORDENIA_PATQ = true;
            }
        }
        
        public string U_TORDENIA_PATY {
            get {
                return this.m_u_TORDENIA_PATY;
            }
            set {
                this.m_u_TORDENIA_PATY = value;
            }
        }
        
        public string U_TORDENIA_SLOC {
            get {
                return this.m_u_TORDENIA_SLOC;
            }
            set {
                this.m_u_TORDENIA_SLOC = value;
            }
        }
        
        public string U_TORDENIA_SQSC {
            get {
                return this.m_u_TORDENIA_SQSC;
            }
            set {
                this.m_u_TORDENIA_SQSC = value;
            }
        }
        
        public string U_TORDENIA_SLUI {
            get {
                return this.m_u_TORDENIA_SLUI;
            }
            set {
                this.m_u_TORDENIA_SLUI = value;
            }
        }
        
        public string U_TORDENIA_MLUI {
            get {
                return this.m_u_TORDENIA_MLUI;
            }
            set {
                this.m_u_TORDENIA_MLUI = value;
            }
        }
        
        public string U_TORDENIA_BAC1 {
            get {
                return this.m_u_TORDENIA_BAC1;
            }
            set {
                this.m_u_TORDENIA_BAC1 = value;
            }
        }
        
        public string U_TORDENIA_BAV1 {
            get {
                return this.m_u_TORDENIA_BAV1;
            }
            set {
                this.m_u_TORDENIA_BAV1 = value;
            }
        }
        
        public string U_TORDENIA_BAC2 {
            get {
                return this.m_u_TORDENIA_BAC2;
            }
            set {
                this.m_u_TORDENIA_BAC2 = value;
            }
        }
        
        public string U_TORDENIA_BAV2 {
            get {
                return this.m_u_TORDENIA_BAV2;
            }
            set {
                this.m_u_TORDENIA_BAV2 = value;
            }
        }
        
        public string U_TORDENIA_BAC3 {
            get {
                return this.m_u_TORDENIA_BAC3;
            }
            set {
                this.m_u_TORDENIA_BAC3 = value;
            }
        }
        
        public string U_TORDENIA_BAV3 {
            get {
                return this.m_u_TORDENIA_BAV3;
            }
            set {
                this.m_u_TORDENIA_BAV3 = value;
            }
        }
        
        public string U_TORDENIA_MQU2 {
            get {
                return this.m_u_TORDENIA_MQU2;
            }
            set {
                this.m_u_TORDENIA_MQU2 = value;
            }
        }
        
        public double U_TORDENIA_FREE {
            get {
                return this.m_u_TORDENIA_FREE;
            }
            set {
                this.m_u_TORDENIA_FREE = value;
                this._shouldSerializeU_TORDENIA_FREE = true;
            }
        }
        
        public long U_TORDENIA_SHLF {
            get {
                return this.m_u_TORDENIA_SHLF;
            }
            set {
                this.m_u_TORDENIA_SHLF = value;
                this._shouldSerializeU_TORDENIA_SHLF = true;
            }
        }
        
        public string U_TORDENIA_RLCO {
            get {
                return this.m_u_TORDENIA_RLCO;
            }
            set {
                this.m_u_TORDENIA_RLCO = value;
            }
        }
        
        /// <summary>
        /// A double with its own flag, handled exactly like the U_TORDENIA numeric fields despite
        /// its different prefix.
        /// </summary>
        public double U_ToPick {
            get {
                return this.m_u_ToPick;
            }
            set {
                this.m_u_ToPick = value;
                this._shouldSerializeU_ToPick = true;
            }
        }
        
        public string U_TORDENIA_DR_SENU {
            get {
                return this.m_u_TORDENIA_DR_SENU;
            }
            set {
                this.m_u_TORDENIA_DR_SENU = value;
            }
        }
        
        /// <summary>
        /// As with LineNum, this value is written when it is nonzero or after any assignment, so a
        /// deliberate 0 survives serialization.
        /// </summary>
        public long U_TORDENIA_DR_SAL_LINENUM {
            get {
                return this.m_u_TORDENIA_DR_SAL_LINENUM;
            }
            set {
                this.m_u_TORDENIA_DR_SAL_LINENUM = value;
                this._shouldSerializeU_TORDENIA_DR_SAL_LINENUM = true;
            }
        }
        
        public long U_TORDENIA_DR_BAT_LINENUM {
            get {
                return this.m_u_TORDENIA_DR_BAT_LINENUM;
            }
            set {
                this.m_u_TORDENIA_DR_BAT_LINENUM = value;
                this._shouldSerializeU_TORDENIA_DR_BAT_LINENUM = true;
            }
        }
        
        /// <summary>
        /// The XML writer escapes characters such as &lt; and &amp; in this text, and the reader
        /// restores them when the row is read back.
        /// </summary>
        public string U_TORDENIA_DR_COMMENTS {
            get {
                return this.m_u_TORDENIA_DR_COMMENTS;
            }
            set {
                this.m_u_TORDENIA_DR_COMMENTS = value;
            }
        }
        
        /// <summary>
        /// This alias is not written to XML; the value is serialized only once, under U_TORDENIA_BATY.
        /// </summary>
        [XmlIgnore()]
        public string TordeniaBaseType {
            get {
                return this.U_TORDENIA_BATY;
            }
            set {
                this.U_TORDENIA_BATY = value;
            }
        }
        
        /// <summary>
        /// This alias goes through the U_TORDENIA_BAEN setter, so assigning here also marks U_TORDENIA_BAEN
        /// for output, even when the value is zero.
        /// </summary>
        [XmlIgnore()]
        public long TordeniaBaseEntry {
            get {
                return this.U_TORDENIA_BAEN;
            }
            set {
                this.U_TORDENIA_BAEN = value;
            }
        }
        
        /// <summary>
        /// This alias goes through the U_TORDENIA_BALI setter, so assigning here also marks U_TORDENIA_BALI
        /// for output, even when the value is zero.
        /// </summary>
        [XmlIgnore()]
        public long TordeniaBaseLine {
            get {
                return this.U_TORDENIA_BALI;
            }
            set {
                this.U_TORDENIA_BALI = value;
            }
        }
        
        /// <summary>
        /// One serializer serves every instance and every static load method. It is built on first
        /// use, so the cost of creating it is paid once, and once set it is not replaced.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    // The factory builds a serializer for this type with no root or namespace
                    // overrides, so element names come straight from the public property names,
                    // and members marked XmlIgnore are left out.
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(TordeniaStockTransferBOMBOLinesRow));
                }
                return serializer;
            }
        }
        
        /// <summary>
        /// XmlSerializer calls a public bool method named ShouldSerialize plus the property name
        /// before it writes that property, and omits the element when the method returns false.
        /// These methods apply that hook to each numeric property written to XML. They are virtual,
        /// so a subclass can change when an element is written.
        /// </summary>
        public virtual bool ShouldSerializeLineNum() {
            if (this._shouldSerializeLineNum) {
                return true;
            }
            // The result is true once the setter has run, and otherwise true only for a nonzero
            // value. A row read from XML without a LineNum element keeps both the flag false and
            // the value 0, so serializing it again omits the element again.
            return (this.m_lineNum != 0);
        }
        
        /// <summary>
        /// For doubles the test is an exact comparison with 0. Both 0.0 and -0.0 count as zero,
        /// while NaN and any tiny value such as 1e-9 count as set and are written.
        /// </summary>
        public virtual bool ShouldSerializeQuantity() {
            if (this._shouldSerializeQuantity) {
                return true;
            }
            return (this.m_quantity != 0);
        }
        
        public virtual bool ShouldSerializePrice() {
            if (this._shouldSerializePrice) {
                return true;
            }
            return (this.m_price != 0);
        }
        
        public virtual bool ShouldSerializeRate() {
            if (this._shouldSerializeRate) {
                return true;
            }
            return (this.m_rate != 0);
        }
        
        public virtual bool ShouldSerializeDiscountPercent() {
            if (this._shouldSerializeDiscountPercent) {
                return true;
            }
            return (this.m_discountPercent != 0);
        }
        
        public virtual bool ShouldSerializeFactor() {
            if (this._shouldSerializeFactor) {
                return true;
            }
            return (this.m_factor != 0);
        }
        
        public virtual bool ShouldSerializeFactor2() {
            if (this._shouldSerializeFactor2) {
                return true;
            }
            return (this.m_factor2 != 0);
        }
        
        public virtual bool ShouldSerializeFactor3() {
            if (this._shouldSerializeFactor3) {
                return true;
            }
            return (this.m_factor3 != 0);
        }
        
        public virtual bool ShouldSerializeFactor4() {
            if (this._shouldSerializeFactor4) {
                return true;
            }
            return (this.m_factor4 != 0);
        }
        
        public virtual bool ShouldSerializeUnitsOfMeasurment() {
            if (this._shouldSerializeUnitsOfMeasurment) {
                return true;
            }
            return (this.m_unitsOfMeasurment != 0);
        }
        
        /// <summary>
        /// This is checked independently of ShouldSerializeBaseEntry, so each base reference
        /// appears or not on its own.
        /// </summary>
        public virtual bool ShouldSerializeBaseLine() {
            if (this._shouldSerializeBaseLine) {
                return true;
            }
            return (this.m_baseLine != 0);
        }
        
        public virtual bool ShouldSerializeBaseEntry() {
            if (this._shouldSerializeBaseEntry) {
                return true;
            }
            return (this.m_baseEntry != 0);
        }
        
        public virtual bool ShouldSerializeUnitPrice() {
            if (this._shouldSerializeUnitPrice) {
                return true;
            }
            return (this.m_unitPrice != 0);
        }
        
        public virtual bool ShouldSerializeUoMEntry() {
            if (this._shouldSerializeUoMEntry) {
                return true;
            }
            return (this.m_uoMEntry != 0);
        }
        
        public virtual bool ShouldSerializeInventoryQuantity() {
            if (this._shouldSerializeInventoryQuantity) {
                return true;
            }
            return (this.m_inventoryQuantity != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_RIPI() {
            if (this._shouldSerializeU_TORDENIA_RIPI) {
                return true;
            }
            return (this.m_u_TORDENIA_RIPI != 0);
        }
        
        /// <summary>
        /// The XmlIgnore alias has no ShouldSerialize method of its own, so this method alone
        /// decides whether the shared value is written.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_BAEN() {
            if (this._shouldSerializeU_TORDENIA_BAEN) {
                return true;
            }
            return (this.m_u_TORDENIA_BAEN != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_BALI() {
            if (this._shouldSerializeU_TORDENIA_BALI) {
                return true;
            }
            return (this.m_u_TORDENIA_BALI != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_PRDB() {
            if (this._shouldSerializeU_TORDENIA_PRDB) {
                return true;
            }
            return (this.m_u_TORDENIA_PRDB != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_PRDR() {
            if (this._shouldSerializeU_TORDENIA_PRDR) {
                return true;
            }
            return (this.m_u_TORDENIA_PRDR != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_PRDE() {
            if (this._shouldSerializeU_TORDENIA_PRDE) {
                return true;
            }
            return (this.m_u_TORDENIA_PRDE != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_PRDL() {
            if (this._shouldSerializeU_TORDENIA_PRDL) {
                return true;
            }
            return (this.m_u_TORDENIA_PRDL != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_IQTY() {
            if (this._shouldSerializeU_TORDENIA_IQTY) {
                return true;
            }
            return (this.m_u_TORDENIA_IQTY != 0);
        }
        
        /// <summary>
        /// Each of these methods reads only its own flag and field, so no method's result depends
        /// on another property.
        /// </summary>
        public virtual bool ShouldSerializeU_TORDENIA_QTY2() {
            if (this._shouldSerializeU_TORDENIA_QTY2) {
                return true;
            }
            return (this.m_u_TORDENIA_QTY2 != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_U2TU() {
            if (this._shouldSerializeU_TORDENIA_U2TU) {
                return true;
            }
            return (this.m_u_TORDENIA_U2TU != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_PATQ() {
            if (this._shouldSerializeU_TORDENIA_PATQ) {
                return true;
            }
            return (this.m_u_TORDENIA_PATQ != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_FREE() {
            if (this._shouldSerializeU_TORDENIA_FREE) {
                return true;
            }
            return (this.m_u_TORDENIA_FREE != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_SHLF() {
            if (this._shouldSerializeU_TORDENIA_SHLF) {
                return true;
            }
            return (this.m_u_TORDENIA_SHLF != 0);
        }
        
        public virtual bool ShouldSerializeU_ToPick() {
            if (this._shouldSerializeU_ToPick) {
                return true;
            }
            return (this.m_u_ToPick != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_DR_SAL_LINENUM() {
            if (this._shouldSerializeU_TORDENIA_DR_SAL_LINENUM) {
                return true;
            }
            return (this.m_u_TORDENIA_DR_SAL_LINENUM != 0);
        }
        
        public virtual bool ShouldSerializeU_TORDENIA_DR_BAT_LINENUM() {
            if (this._shouldSerializeU_TORDENIA_DR_BAT_LINENUM) {
                return true;
            }
            return (this.m_u_TORDENIA_DR_BAT_LINENUM != 0);
        }
        
        /// <summary>
        /// Writes the row through an XmlWriter into a memory buffer, then decodes those bytes back
        /// into a string with the same encoding. settings.Encoding controls both the bytes produced
        /// and the encoding named in the XML declaration. The returned text therefore declares the
        /// encoding that was passed in, even though it is now a .NET string.
        /// </summary>
        public virtual string Serialize(System.Text.Encoding encoding) {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Encoding = encoding;
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, settings);
                // The shared serializer calls the ShouldSerialize methods during this step. Only
                // marked or nonzero numeric fields and non-null strings appear in the output.
                TordeniaStockTransferBOMBOLinesRow.Serializer.Serialize(xmlWriter, this);
                // Writing leaves the stream position at the end of the data. Without rewinding,
                // ReadToEnd would return an empty string.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                // Reading with the same encoding that produced the bytes keeps the text intact.
                // The reader consumes a leading byte order mark instead of returning it as a
                // character.
                streamReader = new System.IO.StreamReader(memoryStream, encoding);
                return streamReader.ReadToEnd();
            }
            finally {
                // Disposing the reader also disposes the memory stream it wraps, and the second
                // dispose that follows does nothing more. If serialization throws before the
                // reader exists, the separate check still disposes the stream.
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Serializes current TordeniaStockTransferBOMBOLinesRow object into an XML encoded string
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize() {
            // Encoding.Unicode is UTF-16 little-endian, so the declaration in the returned text
            // names utf-16.
            return this.Serialize(System.Text.Encoding.Unicode);
        }
        
        /// <summary>
        /// Deserializes workflow markup into an TordeniaStockTransferBOMBOLinesRow object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOLinesRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOLinesRow obj, out System.Exception exception) {
            // Both outs are assigned before the try. On failure, obj is null and exception holds
            // whatever was thrown, such as an ArgumentNullException for null input or an
            // InvalidOperationException for malformed XML or an unexpected root element.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOLinesRow);
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <summary>
        /// Discards the exception, leaving only the true or false result and obj, which is null on
        /// failure.
        /// </summary>
        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOLinesRow obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <summary>
        /// Any exception reaches the caller directly, and the StringReader is disposed on both the
        /// success and the failure path.
        /// </summary>
        public static TordeniaStockTransferBOMBOLinesRow Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                // The input is already text, so an encoding named in its XML declaration does not
                // change how its characters are read. A root element that does not match this type
                // makes the serializer throw before the cast runs.
                return ((TordeniaStockTransferBOMBOLinesRow)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an TordeniaStockTransferBOMBOLinesRow object
        /// </summary>
        /// <param name="s">Stream object that stores a workflow object</param>
        /// <returns>Output TordeniaStockTransferBOMBOLinesRow object</returns>
        public static TordeniaStockTransferBOMBOLinesRow Deserialize(System.IO.Stream s) {
            // The serializer reads from the stream's current position and works out the text
            // encoding from the bytes and the XML declaration, not from any value the caller
            // supplies.
            return ((TordeniaStockTransferBOMBOLinesRow)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Returns false and hands back the exception instead of throwing. A failure while the XML
        /// is built leaves any existing file untouched, because the file is opened only after the
        /// text exists.
        /// </summary>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        /// <summary>
        /// Unicode here matches the default in the LoadFromFile overloads, so a file saved and
        /// loaded through the defaults uses one encoding at both ends.
        /// </summary>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            return this.SaveToFile(fileName, System.Text.Encoding.Unicode, out exception);
        }
        
        /// <summary>
        /// Serializes current TordeniaStockTransferBOMBOLinesRow object into file
        /// </summary>
        /// <param name="fileName">name of the file to save object to</param>
        public virtual void SaveToFile(string fileName) {
            // Exceptions from serialization or from file creation reach the caller; the overloads
            // with an out exception return a bool instead.
            this.SaveToFile(fileName, System.Text.Encoding.Unicode);
        }
        
        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding) {
            System.IO.StreamWriter streamWriter = null;
            try {
                // Building the text first means a serialization failure throws before the file is
                // created or truncated.
                string xmlString = this.Serialize(encoding);
                // With append set to false, the call creates the file or replaces its existing
                // content. The writer emits the encoding's byte order mark when the encoding has
                // one, as Unicode does.
                streamWriter = new StreamWriter(fileName, false, encoding);
                // WriteLine adds a line terminator after the XML. The loader reads it back as
                // trailing whitespace, which the XML parser accepts after the root element.
                streamWriter.WriteLine(xmlString);
                // Close flushes the buffered text into the file. The Dispose in the finally block
                // repeats this without effect and also covers the path where WriteLine throws.
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    streamWriter.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an TordeniaStockTransferBOMBOLinesRow object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOLinesRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out TordeniaStockTransferBOMBOLinesRow obj, out System.Exception exception) {
            // Both outs start out null. Any failure, such as a missing file or malformed XML,
            // returns false with the exception instead of throwing.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOLinesRow);
            try {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOLinesRow obj, out System.Exception exception) {
            return LoadFromFile(fileName, System.Text.Encoding.Unicode, out obj, out exception);
        }
        
        /// <summary>
        /// Discards the exception, so callers see only false and a null obj when loading fails.
        /// </summary>
        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOLinesRow obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <summary>
        /// Throws on any failure, unlike the bool-returning overloads above.
        /// </summary>
        public static TordeniaStockTransferBOMBOLinesRow LoadFromFile(string fileName) {
            return LoadFromFile(fileName, System.Text.Encoding.Unicode);
        }
        
        public static TordeniaStockTransferBOMBOLinesRow LoadFromFile(string fileName, System.Text.Encoding encoding) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                // FileMode.Open with read access throws when the file does not exist and never
                // creates one.
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // This StreamReader constructor also detects a byte order mark, and a mark that is
                // found overrides the given encoding. A UTF-8 file with a mark therefore still
                // loads when Unicode is passed.
                sr = new System.IO.StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                // Both the reader and the file are closed before parsing, so the file is released
                // while Deserialize runs.
                sr.Close();
                file.Close();
                // Parsing goes through Deserialize(string), so its exceptions reach the caller
                // unchanged.
                return Deserialize(xmlString);
            }
            finally {
                // These Dispose calls cover early failures, such as the file open succeeding and
                // ReadToEnd then throwing. On the normal path they follow the explicit Close calls
                // and do nothing more.
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
}

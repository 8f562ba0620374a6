namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="BOMBORow14")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="BOMBORow14")]
    public class TordeniaBOMBODocumentWitholdingTaxDataRow {
        
        private System.Nullable<double> wTAmountSysField;

        private bool _shouldSerializeWTAmountSys;

        private System.Nullable<double> wTAmountFCField;

        private bool _shouldSerializeWTAmountFC;

        private System.Nullable<double> wTAmountField;

        private bool _shouldSerializeWTAmount;

        private System.Nullable<double> taxableAmountinSysField;

        private bool _shouldSerializeTaxableAmountinSys;

        private System.Nullable<double> taxableAmountFCField;

        private bool _shouldSerializeTaxableAmountFC;

        private System.Nullable<double> taxableAmountField;

        private bool _shouldSerializeTaxableAmount;

        private System.Nullable<double> appliedWTAmountSysField;

        private bool _shouldSerializeAppliedWTAmountSys;

        private System.Nullable<double> appliedWTAmountFCField;

        private bool _shouldSerializeAppliedWTAmountFC;

        private System.Nullable<double> appliedWTAmountField;

        private bool _shouldSerializeAppliedWTAmount;

        private System.Nullable<long> lineNumField;

        private bool _shouldSerializeLineNum;

        private System.Nullable<long> baseDocEntryField;

        private bool _shouldSerializeBaseDocEntry;

        private System.Nullable<long> baseDocLineField;

        private bool _shouldSerializeBaseDocLine;

        private System.Nullable<long> baseDocTypeField;

        private bool _shouldSerializeBaseDocType;

        private string wTCodeField;
        
        /// <remarks/>
        public string WTCode {
            get {
                return this.wTCodeField;
            }
            set {
                this.wTCodeField = value;
            }
        }
        
        /// <remarks/>
        public double WTAmountSys {
            get {
                if (this.wTAmountSysField.HasValue) {
                    return this.wTAmountSysField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.wTAmountSysField = value;
                this._shouldSerializeWTAmountSys = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountSysSpecified {
            get {
                return this.wTAmountSysField.HasValue;
            }
            set {
                if (value == false) {
                    this.wTAmountSysField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double WTAmountFC {
            get {
                if (this.wTAmountFCField.HasValue)
                {
                    return this.wTAmountFCField.Value;
                }
                else
                {
                    return 0F;
                }
            }
            set {
                this.wTAmountFCField = value;
                this._shouldSerializeWTAmountFC = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountFCSpecified {
            get {
                return this.wTAmountFCField.HasValue;
            }
            set {
                if (value == false) {
                    this.wTAmountFCField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double WTAmount {
            get {
                if (this.wTAmountField.HasValue) {
                    return this.wTAmountField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.wTAmountField = value;
                this._shouldSerializeWTAmount = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountSpecified {
            get {
                return this.wTAmountField.HasValue;
            }
            set {
                if (value == false) {
                    this.wTAmountField = new System.Nullable<double>();
                }
            }
        }
        
        /// <remarks/>
        public double TaxableAmountinSys {
            get {
                if (this.taxableAmountinSysField.HasValue) {
                    return this.taxableAmountinSysField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.taxableAmountinSysField = value;
                this._shouldSerializeTaxableAmountinSys = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountinSysSpecified {
            get {
                return this.taxableAmountinSysField.HasValue;
            }
            set {
                if (value == false) {
                    this.taxableAmountinSysField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double TaxableAmountFC {
            get {
                if (this.taxableAmountFCField.HasValue)
                {
                    return this.taxableAmountFCField.Value;
                }
                else
                {
                    return 0F;
                }
            }
            set {
                this.taxableAmountFCField = value;
                this._shouldSerializeTaxableAmountFC = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountFCSpecified {
            get {
                return this.taxableAmountFCField.HasValue;
            }
            set {
                if (value == false) {
                    this.taxableAmountFCField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double TaxableAmount {
            get {
                if (this.taxableAmountField.HasValue) {
                    return this.taxableAmountField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.taxableAmountField = value;
                this._shouldSerializeTaxableAmount = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountSpecified {
            get {
                return this.taxableAmountField.HasValue;
            }
            set {
                if (value == false) {
                    this.taxableAmountField = new System.Nullable<double>();
                }
            }
        }
        
        /// <remarks/>
        public double AppliedWTAmountSys {
            get {
                if (this.appliedWTAmountSysField.HasValue) {
                    return this.appliedWTAmountSysField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.appliedWTAmountSysField = value;
                this._shouldSerializeAppliedWTAmountSys = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppliedWTAmountSysSpecified {
            get {
                return this.appliedWTAmountSysField.HasValue;
            }
            set {
                if (value == false) {
                    this.appliedWTAmountSysField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double AppliedWTAmountFC {
            get {
                if (this.appliedWTAmountFCField.HasValue)
                {
                    return this.appliedWTAmountFCField.Value;
                }
                else
                {
                    return 0F;
                }
            }
            set {
                this.appliedWTAmountFCField = value;
                this._shouldSerializeAppliedWTAmountFC = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppliedWTAmountFCSpecified {
            get {
                return this.appliedWTAmountFCField.HasValue;
            }
            set {
                if (value == false) {
                    this.appliedWTAmountFCField = new System.Nullable<double>();
                }
            }
        }

        /// <remarks/>
        public double AppliedWTAmount {
            get {
                if (this.appliedWTAmountField.HasValue) {
                    return this.appliedWTAmountField.Value;
                }
                else {
                    return 0F;
                }
            }
            set {
                this.appliedWTAmountField = value;
                this._shouldSerializeAppliedWTAmount = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppliedWTAmountSpecified {
            get {
                return this.appliedWTAmountField.HasValue;
            }
            set {
                if (value == false) {
                    this.appliedWTAmountField = new System.Nullable<double>();
                }
            }
        }
        
        /// <remarks/>
        public long LineNum {
            get {
                if (this.lineNumField.HasValue) {
                    return this.lineNumField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.lineNumField = value;
                this._shouldSerializeLineNum = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumSpecified {
            get {
                return this.lineNumField.HasValue;
            }
            set {
                if (value == false) {
                    this.lineNumField = new System.Nullable<long>();
                }
            }
        }
        
        /// <remarks/>
        public long BaseDocEntry {
            get {
                if (this.baseDocEntryField.HasValue) {
                    return this.baseDocEntryField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.baseDocEntryField = value;
                this._shouldSerializeBaseDocEntry = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseDocEntrySpecified {
            get {
                return this.baseDocEntryField.HasValue;
            }
            set {
                if (value == false) {
                    this.baseDocEntryField = new System.Nullable<long>();
                }
            }
        }
        
        /// <remarks/>
        public long BaseDocLine {
            get {
                if (this.baseDocLineField.HasValue) {
                    return this.baseDocLineField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.baseDocLineField = value;
                this._shouldSerializeBaseDocLine = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseDocLineSpecified {
            get {
                return this.baseDocLineField.HasValue;
            }
            set {
                if (value == false) {
                    this.baseDocLineField = new System.Nullable<long>();
                }
            }
        }

        /// <remarks/>
        public long BaseDocType {
            get {
                if (this.baseDocTypeField.HasValue)
                {
                    return this.baseDocTypeField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set {
                this.baseDocTypeField = value;
                this._shouldSerializeBaseDocType = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseDocTypeSpecified
        {
            get
            {
                return this.baseDocTypeField.HasValue;
            }
            set
            {
                if (value == false)
                {
                    this.baseDocTypeField = new System.Nullable<long>();
                }
            }
        }

        public virtual bool ShouldSerializeWTAmountSys() {
            return ((this._shouldSerializeWTAmountSys == true) 
                        || (this.wTAmountSysField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeWTAmountFC() {
            return ((this._shouldSerializeWTAmountFC == true)
                        || (this.wTAmountFCField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeWTAmount() {
            return ((this._shouldSerializeWTAmount == true) 
                        || (this.wTAmountField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeTaxableAmountinSys() {
            return ((this._shouldSerializeTaxableAmountinSys == true) 
                        || (this.taxableAmountinSysField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeTaxableAmountFC() {
            return ((this._shouldSerializeTaxableAmountFC == true)
                        || (this.taxableAmountFCField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeTaxableAmount() {
            return ((this._shouldSerializeTaxableAmount == true) 
                        || (this.taxableAmountField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeAppliedWTAmountSys() {
            return ((this._shouldSerializeAppliedWTAmountSys == true) 
                        || (this.appliedWTAmountSysField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeAppliedWTAmountFC() {
            return ((this._shouldSerializeAppliedWTAmountFC == true)
                        || (this.appliedWTAmountFCField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeAppliedWTAmount() {
            return ((this._shouldSerializeAppliedWTAmount == true) 
                        || (this.appliedWTAmountField.Equals(0D) != true));
        }
        
        public virtual bool ShouldSerializeLineNum() {
            return ((this._shouldSerializeLineNum == true) 
                        || (this.lineNumField.Equals(0L) != true));
        }
        
        public virtual bool ShouldSerializeBaseDocEntry() {
            return ((this._shouldSerializeBaseDocEntry == true) 
                        || (this.baseDocEntryField.Equals(0L) != true));
        }
        
        public virtual bool ShouldSerializeBaseDocLine() {
            return ((this._shouldSerializeBaseDocLine == true) 
                        || (this.baseDocLineField.Equals(0L) != true));
        }

        public virtual bool ShouldSerializeBaseDocType()
        {
            return ((this._shouldSerializeBaseDocType == true)
                        || (this.baseDocTypeField.Equals(0L) != true));
        }

    }
}

/*
 * Holds one withholding-tax row for XML serialization. Nine numeric values (six amounts, two rates
 * and a line number) live in nullable fields, and one identifier is a plain string. Each numeric
 * value has a getter that turns null into 0, a setter that stores the value and raises a matching
 * flag, an XmlIgnore'd Specified property that reports or clears presence, and a virtual
 * ShouldSerialize method that returns true once the flag is set or the field is nonzero. An
 * element is written when its field holds a value and either the flag is set or the value is
 * nonzero. The amounts are stored independently, and nothing converts or sums between the plain,
 * FC and Sys variants.
 */
#pragma warning disable 1591

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    
    
    public partial class TordeniaBOMBODocumentWithholdingTaxDataWTXRow
    {
        
        /// <summary>
        /// One flag per numeric property. Each is set on assignment and never cleared here.
        /// </summary>
        private bool _shouldSerializeExemptRate;
        
        private bool _shouldSerializeLineNum;
        
        private bool _shouldSerializeRate;
        
        private bool _shouldSerializeTaxableAmount;
        
        private bool _shouldSerializeTaxableAmountFC;
        
        /// <summary>
        /// The nine flags match the nine nullable fields one to one. Each is read only inside its
        /// own ShouldSerialize method.
        /// </summary>
        private bool _shouldSerializeTaxableAmountinSys;
        
        private bool _shouldSerializeWTAmount;
        
        private bool _shouldSerializeWTAmountFC;
        
        private bool _shouldSerializeWTAmountSys;
        
        /// <summary>
        /// The three WT amounts and the three taxable amounts each sit in a separate nullable
        /// double. Null means never assigned, or cleared through the Specified property.
        /// </summary>
        private System.Nullable<double> wTAmountSysField;

        private System.Nullable<double> wTAmountFCField;

        private System.Nullable<double> wTAmountField;

        private System.Nullable<double> taxableAmountinSysField;

        private System.Nullable<double> taxableAmountFCField;

        private System.Nullable<double> taxableAmountField;

        private System.Nullable<double> rateField;

        /// <summary>
        /// lineNumField is the only nullable long here; the other eight numeric fields are doubles.
        /// </summary>
        private System.Nullable<long> lineNumField;

        /// <summary>
        /// wTAbsIdField has no flag and no Specified partner. As a string, null is its only unset
        /// state.
        /// </summary>
        private string wTAbsIdField;

        private System.Nullable<double> exemptRateField;
        
        /// <summary>
        /// An unset amount reads as 0. Use WTAmountSysSpecified to tell "no amount" from a real
        /// zero withholding.
        /// </summary>
        public double WTAmountSys
        {
            get
            {
                // HasValue is tested before Value because Value throws on an empty Nullable. Null
                // yields the literal 0, converted to 0.0.
                if ((this.wTAmountSysField.HasValue == true))
                {
                    return this.wTAmountSysField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.wTAmountSysField = value;
                // This ensures an explicitly assigned 0 amount is still serialized.
                this._shouldSerializeWTAmountSys = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountSysSpecified
        {
            get
            {
                return this.wTAmountSysField.HasValue;
            }
            // Only false clears the amount, and the assigned flag remains as it was.
            set
            {
                if ((value == false))
                {
                    this.wTAmountSysField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// WTAmountFC follows the WTAmountSys pattern exactly: assignment stores the value and sets
        /// _shouldSerializeWTAmountFC.
        /// </summary>
        public double WTAmountFC
        {
            get
            {
                if ((this.wTAmountFCField.HasValue == true))
                {
                    return this.wTAmountFCField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.wTAmountFCField = value;
                this._shouldSerializeWTAmountFC = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountFCSpecified
        {
            get
            {
                return this.wTAmountFCField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.wTAmountFCField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// Trace: WTAmount = 12.5 makes the getter, WTAmountSpecified and ShouldSerializeWTAmount
        /// return 12.5, true and true. WTAmountSpecified = false then gives 0.0, false and still
        /// true, so the element is dropped.
        /// </summary>
        public double WTAmount
        {
            get
            {
                if ((this.wTAmountField.HasValue == true))
                {
                    return this.wTAmountField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.wTAmountField = value;
                this._shouldSerializeWTAmount = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WTAmountSpecified
        {
            get
            {
                return this.wTAmountField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.wTAmountField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// Note the spelling "inSys", unlike WTAmountSys. The serialized element name follows the
        /// property name as it stands.
        /// </summary>
        public double TaxableAmountinSys
        {
            get
            {
                if ((this.taxableAmountinSysField.HasValue == true))
                {
                    return this.taxableAmountinSysField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxableAmountinSysField = value;
                this._shouldSerializeTaxableAmountinSys = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountinSysSpecified
        {
            get
            {
                return this.taxableAmountinSysField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.taxableAmountinSysField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// Stored separately from TaxableAmount and TaxableAmountinSys. Setting one leaves the
        /// others null until they are assigned.
        /// </summary>
        public double TaxableAmountFC
        {
            get
            {
                if ((this.taxableAmountFCField.HasValue == true))
                {
                    return this.taxableAmountFCField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxableAmountFCField = value;
                this._shouldSerializeTaxableAmountFC = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountFCSpecified
        {
            get
            {
                return this.taxableAmountFCField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.taxableAmountFCField = new System.Nullable<double>();
                }
            }
        }
        
        public double TaxableAmount
        {
            get
            {
                if ((this.taxableAmountField.HasValue == true))
                {
                    return this.taxableAmountField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxableAmountField = value;
                this._shouldSerializeTaxableAmount = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableAmountSpecified
        {
            get
            {
                return this.taxableAmountField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.taxableAmountField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// An unset Rate reads as 0.0, which looks the same as a zero rate. RateSpecified separates
        /// them.
        /// </summary>
        public double Rate
        {
            get
            {
                if ((this.rateField.HasValue == true))
                {
                    return this.rateField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Any double is accepted, of any size or sign. No range is enforced on the rate.
                this.rateField = value;
                this._shouldSerializeRate = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateSpecified
        {
            get
            {
                return this.rateField.HasValue;
            }
            set
            {
                // Setting false empties rateField but leaves _shouldSerializeRate set, so the
                // Specified check alone keeps the element out.
                if ((value == false))
                {
                    this.rateField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// An unset LineNum reads as 0, so line 0 and no line give the same getter result.
        /// </summary>
        public long LineNum
        {
            get
            {
                if ((this.lineNumField.HasValue == true))
                {
                    return this.lineNumField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // The long is stored without checks, so a negative line number is kept as given.
                this.lineNumField = value;
                this._shouldSerializeLineNum = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumSpecified
        {
            get
            {
                return this.lineNumField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.lineNumField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// WTAbsId is a string, and it is written whenever it is non-null.
        /// </summary>
        public string WTAbsId
        {
            get
            {
                return this.wTAbsIdField;
            }
            set
            {
                // Stored unchanged. An empty string stays empty rather than being turned into
                // null.
                this.wTAbsIdField = value;
            }
        }
        
        /// <summary>
        /// An unset ExemptRate reads as 0.0. Use ExemptRateSpecified to tell them apart.
        /// </summary>
        public double ExemptRate
        {
            get
            {
                if ((this.exemptRateField.HasValue == true))
                {
                    return this.exemptRateField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Assigning stores the rate and sets _shouldSerializeExemptRate, so even 0.0 is
                // written afterwards.
                this.exemptRateField = value;
                this._shouldSerializeExemptRate = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExemptRateSpecified
        {
            get
            {
                return this.exemptRateField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.exemptRateField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// XmlSerializer writes the element only when this method and WTAmountSysSpecified both
        /// allow it.
        /// </summary>
        public virtual bool ShouldSerializeWTAmountSys()
        {
            if ((this._shouldSerializeWTAmountSys == true))
            {
                return true;
            }
            // When the field is null, the lifted comparison gives true. The Specified getter is
            // what keeps an unset amount out of the output.
            return (this.wTAmountSysField != 0);
        }
        
        /// <summary>
        /// Returns true after any WTAmountFC assignment. Otherwise null != 0 is true for an empty
        /// field, and a stored value is compared with 0.0.
        /// </summary>
        public virtual bool ShouldSerializeWTAmountFC()
        {
            if ((this._shouldSerializeWTAmountFC == true))
            {
                return true;
            }
            return (this.wTAmountFCField != 0);
        }
        
        public virtual bool ShouldSerializeWTAmount()
        {
            if ((this._shouldSerializeWTAmount == true))
            {
                return true;
            }
            return (this.wTAmountField != 0);
        }
        
        /// <summary>
        /// Same rule, applied to taxableAmountinSysField. The "inSys" spelling must match the
        /// property name for XmlSerializer to pair this method with TaxableAmountinSys.
        /// </summary>
        public virtual bool ShouldSerializeTaxableAmountinSys()
        {
            if ((this._shouldSerializeTaxableAmountinSys == true))
            {
                return true;
            }
            return (this.taxableAmountinSysField != 0);
        }
        
        public virtual bool ShouldSerializeTaxableAmountFC()
        {
            if ((this._shouldSerializeTaxableAmountFC == true))
            {
                return true;
            }
            return (this.taxableAmountFCField != 0);
        }
        
        /// <summary>
        /// Virtual like the others, so an override in a derived class changes what XmlSerializer
        /// decides for TaxableAmount.
        /// </summary>
        public virtual bool ShouldSerializeTaxableAmount()
        {
            if ((this._shouldSerializeTaxableAmount == true))
            {
                return true;
            }
            // A stored NaN compares unequal to 0 and returns true.
            return (this.taxableAmountField != 0);
        }
        
        public virtual bool ShouldSerializeRate()
        {
            if ((this._shouldSerializeRate == true))
            {
                return true;
            }
            // Both a stored 0.0 and a stored -0.0 compare equal to 0 and yield false, unless the
            // rate was assigned through the property.
            return (this.rateField != 0);
        }
        
        public virtual bool ShouldSerializeLineNum()
        {
            if ((this._shouldSerializeLineNum == true))
            {
                return true;
            }
            // This is a long comparison and works the same way: a null field gives true, and
            // LineNumSpecified suppresses the output.
            return (this.lineNumField != 0);
        }
        
        public virtual bool ShouldSerializeExemptRate()
        {
            if ((this._shouldSerializeExemptRate == true))
            {
                return true;
            }
            // The flag check above makes an assigned 0.0 exempt rate serializable. The comparison
            // alone would return false for it.
            return (this.exemptRateField != 0);
        }
    }
}

#pragma warning restore 1591

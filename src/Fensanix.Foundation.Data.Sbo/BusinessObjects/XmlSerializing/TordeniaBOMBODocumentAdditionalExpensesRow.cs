/*
 * Models one additional-expense row of a document for XmlSerializer. Each numeric member pairs a
 * nullable backing field with a Specified property and a ShouldSerialize method, so an unset
 * number can be told apart from a zero. Writing a value through a property stores it and raises a
 * private per-member flag. The ShouldSerialize methods read that flag first and then fall back to
 * the stored value. Setting a Specified property to false clears the stored value but leaves the
 * flag as it was. String members have no such tracking and are left out by the serializer only
 * when null.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentAdditionalExpensesRow
    {
        /// <summary>
        /// One flag per tracked numeric member. Only that member's setter sets it to true, and
        /// nothing in this class resets it. The matching ShouldSerialize method returns true as
        /// soon as its flag is set, so a value assigned through the property, even zero, is
        /// written.
        /// </summary>
        bool _shouldSerializeLineGross;
        bool _shouldSerializeLineNum;
        bool _shouldSerializeBaseDocType;
        bool _shouldSerializeBaseDocLine;
        bool _shouldSerializeBaseDocEntry;
        bool _shouldSerializeEqualizationTaxSum;
        bool _shouldSerializeEqualizationTaxPercent;
        bool _shouldSerializeDeductibleTaxSum;
        bool _shouldSerializeTaxSum;
        bool _shouldSerializeTaxPercent;
        bool _shouldSerializeLineTotal;
        bool _shouldSerializeExpenseCode;
        /// <summary>
        /// Numeric backing fields are nullable. Null means the member was never set or was cleared
        /// through its Specified property, and the public getter reports that state as 0. Callers
        /// who must tell unset from zero read the Specified property instead.
        /// </summary>
        private long? expenseCodeField;

        private double? lineTotalField;

        /// <summary>
        /// String members are stored exactly as given, with no trimming or presence flag.
        /// XmlSerializer omits a null one and writes an empty string as an empty element.
        /// </summary>
        private string remarksField;

        private string distributionMethodField;

        private string taxLiableField;

        private string vatGroupField;

        private double? taxPercentField;

        private double? taxSumField;

        private double? deductibleTaxSumField;

        private string taxCodeField;

        private string taxTypeField;

        private double? equalizationTaxPercentField;

        private double? equalizationTaxSumField;

        private long? baseDocEntryField;

        private long? baseDocLineField;

        private long? baseDocTypeField;

        private long? lineNumField;

        private string lastPurchasePriceField;

        private string stockField;

        private string wTLiableField;

        private string distributionRuleField;

        private string projectField;

        private string distributionRule2Field;

        private string distributionRule3Field;

        private string distributionRule4Field;

        private string distributionRule5Field;

        private double? lineGrossField;

        public long ExpenseCode
        {
            get
            {
                // An unset code and a code of 0 both read as 0L here, so ExpenseCode == 0 alone
                // does not show whether a code was assigned.
                if (this.expenseCodeField.HasValue)
                {
                    return this.expenseCodeField.Value;
                }
                else
                {
                    return 0L;
                }
            }
            // Assigning any value, including 0, marks the member as explicitly set.
            // ShouldSerializeExpenseCode relies on this to keep a zero code in the XML.
            set
            {
                this.expenseCodeField = value;
                _shouldSerializeExpenseCode = true;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag from being written as an element of its own. XmlSerializer
        /// still recognises the Name plus Specified pattern, uses it when deciding whether
        /// ExpenseCode is written, and sets it after reading the element.
        /// </summary>
        [XmlIgnore()]
        public bool ExpenseCodeSpecified
        {
            get
            {
                return this.expenseCodeField.HasValue;
            }
            // Only false has an effect: it nulls the field, so the getter reports false. Assigning
            // true, as the serializer does after reading the element, keeps whatever the
            // ExpenseCode setter already stored. The _shouldSerializeExpenseCode flag is not
            // touched here.
            set
            {
                if((value == false))
                {
                    this.expenseCodeField = null;
                }
            }
        }

        /// <summary>
        /// Same nullable pattern as ExpenseCode, with a double. An unset total reads as 0, and
        /// setting 0.0 still marks it as assigned.
        /// </summary>
        public double LineTotal
        {
            get
            {
                if (this.lineTotalField.HasValue)
                {
                    return this.lineTotalField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.lineTotalField = value;
                _shouldSerializeLineTotal = true;
            }
        }

        /// <summary>
        /// Setting LineTotalSpecified to false drops the stored total. The getter then falls back
        /// to 0, and this property reads false.
        /// </summary>
        [XmlIgnore()]
        public bool LineTotalSpecified
        {
            get
            {
                return this.lineTotalField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.lineTotalField = null;
                }
            }
        }

        public string Remarks
        {
            get
            {
                return this.remarksField;
            }
            set
            {
                this.remarksField = value;
            }
        }

        public string DistributionMethod
        {
            get
            {
                return this.distributionMethodField;
            }
            set
            {
                this.distributionMethodField = value;
            }
        }

        public string TaxLiable
        {
            get
            {
                return this.taxLiableField;
            }
            set
            {
                this.taxLiableField = value;
            }
        }

        public string VatGroup
        {
            get
            {
                return this.vatGroupField;
            }
            set
            {
                this.vatGroupField = value;
            }
        }

        /// <summary>
        /// The percentage is stored exactly as passed. This class does not check its range or
        /// relate it to TaxSum or LineTotal.
        /// </summary>
        public double TaxPercent
        {
            get
            {
                if (this.taxPercentField.HasValue)
                {
                    return this.taxPercentField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxPercentField = value;
                _shouldSerializeTaxPercent = true;
            }
        }

        [XmlIgnore()]
        public bool TaxPercentSpecified
        {
            get
            {
                return this.taxPercentField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.taxPercentField = null;
                }
            }
        }

        /// <summary>
        /// TaxSum is tracked separately from TaxPercent. Setting one neither fills nor marks the
        /// other.
        /// </summary>
        public double TaxSum
        {
            get
            {
                if (this.taxSumField.HasValue)
                {
                    return this.taxSumField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxSumField = value;
                _shouldSerializeTaxSum = true;
            }
        }

        [XmlIgnore()]
        public bool TaxSumSpecified
        {
            get
            {
                return this.taxSumField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.taxSumField = null;
                }
            }
        }

         /// <summary>
         /// Follows the same pattern as TaxSum. Its ShouldSerialize method below reaches the same
         /// result through explicit branches.
         /// </summary>
         public double DeductibleTaxSum
        {
            get
            {
                if (this.deductibleTaxSumField.HasValue)
                {
                    return this.deductibleTaxSumField.Value;
                }
                else
                {
                    return 0;
                }
            }
             set
            {
                this.deductibleTaxSumField = value;
                _shouldSerializeDeductibleTaxSum = true;
            }
        }

        [XmlIgnore()]
        public bool DeductibleTaxSumSpecified
        {
            get
            {
                return this.deductibleTaxSumField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.deductibleTaxSumField = null;
                }
            }
        }

        /// <summary>
        /// Tax code and tax type are free strings. Unlike the numeric members, they carry no
        /// Specified or ShouldSerialize pair.
        /// </summary>
        public string TaxCode
        {
            get
            {
                return this.taxCodeField;
            }
            set
            {
                this.taxCodeField = value;
            }
        }

        public string TaxType
        {
            get
            {
                return this.taxTypeField;
            }
            set
            {
                this.taxTypeField = value;
            }
        }

        /// <summary>
        /// The equalization percentage and sum are independent nullable members, each with its own
        /// flag, like the regular tax pair.
        /// </summary>
        public double EqualizationTaxPercent
        {
            get
            {
                if (this.equalizationTaxPercentField.HasValue)
                {
                    return this.equalizationTaxPercentField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.equalizationTaxPercentField = value;
                _shouldSerializeEqualizationTaxPercent = true;
            }
        }

        [XmlIgnore()]
        public bool EqualizationTaxPercentSpecified
        {
            get
            {
                return this.equalizationTaxPercentField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.equalizationTaxPercentField = null;
                }
            }
        }

        public double EqualizationTaxSum
        {
            get
            {
                if (this.equalizationTaxSumField.HasValue)
                {
                    return this.equalizationTaxSumField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.equalizationTaxSumField = value;
                _shouldSerializeEqualizationTaxSum = true;
            }
        }

        [XmlIgnore()]
        public bool EqualizationTaxSumSpecified
        {
            get
            {
                return this.equalizationTaxSumField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.equalizationTaxSumField = null;
                }
            }
        }

        /// <summary>
        /// The three base-document members are tracked independently. Assigning BaseDocEntry does
        /// not mark or fill BaseDocLine or BaseDocType.
        /// </summary>
        public long BaseDocEntry
        {
            get
            {
                if (this.baseDocEntryField.HasValue)
                {
                    return this.baseDocEntryField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.baseDocEntryField = value;
                _shouldSerializeBaseDocEntry = true;
            }
        }

        [XmlIgnore()]
        public bool BaseDocEntrySpecified
        {
            get
            {
                return this.baseDocEntryField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.baseDocEntryField = null;
                }
            }
        }

        public long BaseDocLine
        {
            get
            {
                if (this.baseDocLineField.HasValue)
                {
                    return this.baseDocLineField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.baseDocLineField = value;
                _shouldSerializeBaseDocLine = true;
            }
        }

        [XmlIgnore()]
        public bool BaseDocLineSpecified
        {
            get
            {
                return this.baseDocLineField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.baseDocLineField = null;
                }
            }
        }

        public long BaseDocType
        {
            get
            {
                if (this.baseDocTypeField.HasValue)
                {
                    return this.baseDocTypeField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.baseDocTypeField = value;
                _shouldSerializeBaseDocType = true;
            }
        }

        /// <summary>
        /// This uses the full attribute name, but it is the same XmlIgnore attribute applied to the
        /// other Specified properties.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseDocTypeSpecified
        {
            get
            {
                return this.baseDocTypeField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.baseDocTypeField = null;
                }
            }
        }

        /// <summary>
        /// LineNum reads as 0 both when unset and when set to 0. Only LineNumSpecified and the flag
        /// distinguish the two cases.
        /// </summary>
        public long LineNum
        {
            get
            {
                if (this.lineNumField.HasValue)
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
                this.lineNumField = value;
                _shouldSerializeLineNum = true;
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
                if((value == false))
                {
                    this.lineNumField = null;
                }
            }
        }

        /// <summary>
        /// Held as a string, not a number, so the assigned text is written unchanged and no numeric
        /// default of 0 applies.
        /// </summary>
        public string LastPurchasePrice
        {
            get
            {
                return this.lastPurchasePriceField;
            }
            set
            {
                this.lastPurchasePriceField = value;
            }
        }

        public string Stock
        {
            get
            {
                return this.stockField;
            }
            set
            {
                this.stockField = value;
            }
        }

        public string WTLiable
        {
            get
            {
                return this.wTLiableField;
            }
            set
            {
                this.wTLiableField = value;
            }
        }

        /// <summary>
        /// DistributionRule through DistributionRule5 are independent plain strings. No ordering or
        /// fill rule links them.
        /// </summary>
        public string DistributionRule
        {
            get
            {
                return this.distributionRuleField;
            }
            set
            {
                this.distributionRuleField = value;
            }
        }

        public string Project
        {
            get
            {
                return this.projectField;
            }
            set
            {
                this.projectField = value;
            }
        }

        public string DistributionRule2
        {
            get
            {
                return this.distributionRule2Field;
            }
            set
            {
                this.distributionRule2Field = value;
            }
        }

        public string DistributionRule3
        {
            get
            {
                return this.distributionRule3Field;
            }
            set
            {
                this.distributionRule3Field = value;
            }
        }

        public string DistributionRule4
        {
            get
            {
                return this.distributionRule4Field;
            }
            set
            {
                this.distributionRule4Field = value;
            }
        }

        public string DistributionRule5
        {
            get
            {
                return this.distributionRule5Field;
            }
            set
            {
                this.distributionRule5Field = value;
            }
        }

        /// <summary>
        /// Gross line amount, handled with the same nullable and flag pattern as LineTotal.
        /// </summary>
        public double LineGross
        {
            get
            {
                if (this.lineGrossField.HasValue)
                {
                    return this.lineGrossField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.lineGrossField = value;
                _shouldSerializeLineGross = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineGrossSpecified
        {
            get
            {
                return this.lineGrossField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.lineGrossField = null;
                }
            }
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Returns true when the flag is set. Otherwise it returns false only if the field holds
        /// 0L. Trace: never set gives null, HasValue is false, so the result is true; a stored 5
        /// gives true; a stored 0 with the flag unset gives false.
        /// </summary>
        public virtual bool ShouldSerializeExpenseCode()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeExpenseCode) return true;
            return !(this.expenseCodeField.HasValue && this.expenseCodeField.Value == 0L);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Uses exact equality with 0d. A stored -0.0 counts as zero and is skipped when the flag
        /// is unset, while NaN or 1e-12 do not equal zero and are written.
        /// </summary>
        public virtual bool ShouldSerializeLineTotal()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeLineTotal) return true;
            return !(this.lineTotalField.HasValue && this.lineTotalField.Value == 0d);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule as ShouldSerializeLineTotal, applied to taxPercentField and its flag.
        /// </summary>
        public virtual bool ShouldSerializeTaxPercent()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeTaxPercent) return true;
            return !(this.taxPercentField.HasValue && this.taxPercentField.Value == 0d);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule, applied to taxSumField and its flag.
        /// </summary>
        public virtual bool ShouldSerializeTaxSum()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeTaxSum) return true;
            return !(this.taxSumField.HasValue && this.taxSumField.Value == 0d);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule as the other double members, written as separate branches. default(double) is
        /// 0.0, so a stored zero with the flag unset returns false, and every other case, including
        /// null, returns true.
        /// </summary>
        public virtual bool ShouldSerializeDeductibleTaxSum()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeDeductibleTaxSum)
                return true;
            if (deductibleTaxSumField.HasValue && deductibleTaxSumField.Value == default(double))
            {
                return false;
            }

            return true;
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same flag-then-zero rule, applied to the equalization percentage.
        /// </summary>
        public virtual bool ShouldSerializeEqualizationTaxPercent()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeEqualizationTaxPercent) return true;
            return !(this.equalizationTaxPercentField.HasValue && this.equalizationTaxPercentField.Value == 0d);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same flag-then-zero rule, applied to the equalization sum.
        /// </summary>
        public virtual bool ShouldSerializeEqualizationTaxSum()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeEqualizationTaxSum) return true;
            return !(this.equalizationTaxSumField.HasValue && this.equalizationTaxSumField.Value == 0d);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule for a long member. With the flag unset, only a stored 0L returns false.
        /// </summary>
        public virtual bool ShouldSerializeBaseDocEntry()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeBaseDocEntry) return true;
            return !(this.baseDocEntryField.HasValue && this.baseDocEntryField.Value == 0L);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule, applied to baseDocLineField.
        /// </summary>
        public virtual bool ShouldSerializeBaseDocLine()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeBaseDocLine) return true;
            return !(this.baseDocLineField.HasValue && this.baseDocLineField.Value == 0L);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule, applied to baseDocTypeField.
        /// </summary>
        public virtual bool ShouldSerializeBaseDocType()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeBaseDocType) return true;
            return !(this.baseDocTypeField.HasValue && this.baseDocTypeField.Value == 0L);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        /// <summary>
        /// Same rule, applied to lineNumField.
        /// </summary>
        public virtual bool ShouldSerializeLineNum()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeLineNum) return true;
            return !(this.lineNumField.HasValue && this.lineNumField.Value == 0L);
        }

#pragma warning disable CS3015 // Type has a member that is not CLS-compliant
        public virtual bool ShouldSerializeLineGross()
#pragma warning restore CS3015 // Type has a member that is not CLS-compliant
        {
            if (_shouldSerializeLineGross) return true;
            // As with LineTotal, only an exact 0d stored without the flag suppresses the gross
            // amount.
            return !(this.lineGrossField.HasValue && this.lineGrossField.Value == 0d);
        }
    }
}

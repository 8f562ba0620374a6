/*
 * Models one tax-jurisdiction row of a document expense for XmlSerializer. The jurisdiction code
 * is a plain string. The type, amount, document entry, line number and row sequence each pair a
 * nullable field with a setter-raised flag, a Specified property and a ShouldSerialize method.
 * Assigning a value, even zero, marks it for output. A Specified property set to false clears only
 * the value, leaving the flag as it was.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentExpenseTaxJurisdictionsRow
    {
        /// <summary>
        /// Per-member flags. Each is set only by its property's setter and is never reset in this
        /// class.
        /// </summary>
        bool _shouldSerializeRowSequence;
        bool _shouldSerializeLineNumber;
        bool _shouldSerializeDocEntry;
        bool _shouldSerializeTaxAmount;
        bool _shouldSerializeJurisdictionType;
        /// <summary>
        /// The code is a string with no flag, so only null keeps it out of the XML.
        /// </summary>
        private string jurisdictionCodeField;
        /// <summary>
        /// Null in these nullable fields means unset or cleared. The getters map that state to 0.
        /// </summary>
        private long? jurisdictionTypeField;
        private double? taxAmountField;
        private long? docEntryField;
        private long? lineNumberField;
        private long? rowSequenceField;

        public string JurisdictionCode
        {
            get
            {
                return this.jurisdictionCodeField;
            }
            set
            {
                this.jurisdictionCodeField = value;
            }
        }

        /// <summary>
        /// JurisdictionType reads 0 both when unset and when assigned 0. Use
        /// JurisdictionTypeSpecified to tell them apart.
        /// </summary>
        public long JurisdictionType
        {
            get
            {
                if (this.jurisdictionTypeField.HasValue)
                {
                    return this.jurisdictionTypeField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.jurisdictionTypeField = value;
                _shouldSerializeJurisdictionType = true;
            }
        }

        /// <summary>
        /// Setting false nulls the type. Setting true leaves the value stored by the setter in
        /// place.
        /// </summary>
        [XmlIgnore()]
        public bool JurisdictionTypeSpecified
        {
            get
            {
                return this.jurisdictionTypeField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.jurisdictionTypeField = null;
                }
            }
        }

        /// <summary>
        /// The tax amount is a double stored as passed, with no rounding or sign check.
        /// </summary>
        public double TaxAmount
        {
            get
            {
                if (this.taxAmountField.HasValue)
                {
                    return this.taxAmountField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.taxAmountField = value;
                _shouldSerializeTaxAmount = true;
            }
        }

        [XmlIgnore()]
        public bool TaxAmountSpecified
        {
            get
            {
                return this.taxAmountField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.taxAmountField = null;
                }
            }
        }

        /// <summary>
        /// DocEntry, LineNumber and RowSequence are set independently. No member fills or checks
        /// another.
        /// </summary>
        public long DocEntry
        {
            get
            {
                if (this.docEntryField.HasValue)
                {
                    return this.docEntryField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.docEntryField = value;
                _shouldSerializeDocEntry = true;
            }
        }

        [XmlIgnore()]
        public bool DocEntrySpecified
        {
            get
            {
                return this.docEntryField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.docEntryField = null;
                }
            }
        }

        /// <summary>
        /// Same nullable pattern as DocEntry.
        /// </summary>
        public long LineNumber
        {
            get
            {
                if (this.lineNumberField.HasValue)
                {
                    return this.lineNumberField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.lineNumberField = value;
                _shouldSerializeLineNumber = true;
            }
        }

        [XmlIgnore()]
        public bool LineNumberSpecified
        {
            get
            {
                return this.lineNumberField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.lineNumberField = null;
                }
            }
        }

        /// <summary>
        /// Same nullable pattern as DocEntry.
        /// </summary>
        public long RowSequence
        {
            get
            {
                if (this.rowSequenceField.HasValue)
                {
                    return this.rowSequenceField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.rowSequenceField = value;
                _shouldSerializeRowSequence = true;
            }
        }

        [XmlIgnore()]
        public bool RowSequenceSpecified
        {
            get
            {
                return this.rowSequenceField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.rowSequenceField = null;
                }
            }
        }

        public virtual bool ShouldSerializeJurisdictionType()
        {
            // Flag set gives true. Otherwise a null type gives true, and a stored 0L gives false.
            if (_shouldSerializeJurisdictionType) return true;
            return !(this.jurisdictionTypeField.HasValue && this.jurisdictionTypeField.Value == 0L);
        }

        public virtual bool ShouldSerializeTaxAmount()
        {
            if (_shouldSerializeTaxAmount) return true;
            // Compares exactly with 0d. A stored -0.0 without the flag is suppressed, while NaN or
            // any nonzero amount is written.
            return !(this.taxAmountField.HasValue && this.taxAmountField.Value == 0d);
        }

        public virtual bool ShouldSerializeDocEntry()
        {
            if (_shouldSerializeDocEntry) return true;
            // Same rule, applied to docEntryField.
            return !(this.docEntryField.HasValue && this.docEntryField.Value == 0L);
        }

        public virtual bool ShouldSerializeLineNumber()
        {
            if (_shouldSerializeLineNumber) return true;
            // Same rule, applied to lineNumberField.
            return !(this.lineNumberField.HasValue && this.lineNumberField.Value == 0L);
        }

        public virtual bool ShouldSerializeRowSequence()
        {
            if (_shouldSerializeRowSequence) return true;
            // Same rule, applied to rowSequenceField.
            return !(this.rowSequenceField.HasValue && this.rowSequenceField.Value == 0L);
        }
    }
}

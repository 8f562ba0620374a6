/*
 * Models one batch-number row for XmlSerializer. Identifiers and dates are plain strings, and the
 * numeric members use nullable fields with flags, Specified properties and ShouldSerialize
 * methods. A numeric setter stores the value and raises its flag. The matching ShouldSerialize
 * method returns true for a flagged value and otherwise suppresses only a stored zero. U_beas_ver
 * has its own rule: whitespace-only input is stored as null, and its Specified property reports
 * whether real text is present.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentBatchNumbersRow
    {
        /// <summary>
        /// One flag per numeric member. The setter sets it, and nothing in this class clears it,
        /// not even the Specified setters.
        /// </summary>
        bool _shouldSerializeTrackingNoteLine;
        bool _shouldSerializeTrackingNote;
        bool _shouldSerializeBaseLineNumber;
        bool _shouldSerializeQuantity;
        private string batchNumberField;
        private string manufacturerSerialNumberField;
        private string internalSerialNumberField;
        /// <summary>
        /// The date fields are strings, so the class applies no date parsing or format. Whatever
        /// text is assigned is written back unchanged.
        /// </summary>
        private string expiryDateField;
        private string manufacturingDateField;
        private string addmisionDateField;
        private string locationField;
        private string notesField;
        /// <summary>
        /// Nullable numeric fields. Null means unset or cleared, and the getters report it as 0.
        /// </summary>
        private double? quantityField;
        private long? baseLineNumberField;
        private long? trackingNoteField;
        private long? trackingNoteLineField;
        private string u_beas_verField;

        public string BatchNumber
        {
            get
            {
                return this.batchNumberField;
            }
            set
            {
                this.batchNumberField = value;
            }
        }

        public string ManufacturerSerialNumber
        {
            get
            {
                return this.manufacturerSerialNumberField;
            }
            set
            {
                this.manufacturerSerialNumberField = value;
            }
        }

        public string InternalSerialNumber
        {
            get
            {
                return this.internalSerialNumberField;
            }
            set
            {
                this.internalSerialNumberField = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                return this.expiryDateField;
            }
            set
            {
                this.expiryDateField = value;
            }
        }

        public string ManufacturingDate
        {
            get
            {
                return this.manufacturingDateField;
            }
            set
            {
                this.manufacturingDateField = value;
            }
        }

        public string AddmisionDate
        {
            get
            {
                return this.addmisionDateField;
            }
            set
            {
                this.addmisionDateField = value;
            }
        }

        public string Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }

        public string Notes
        {
            get
            {
                return this.notesField;
            }
            set
            {
                this.notesField = value;
            }
        }

        /// <summary>
        /// Quantity reads 0 both when unset and when set to 0. QuantitySpecified or the flag tells
        /// the two apart.
        /// </summary>
        public double Quantity
        {
            get
            {
                if (this.quantityField.HasValue)
                {
                    return this.quantityField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.quantityField = value;
                _shouldSerializeQuantity = true;
            }
        }

        /// <summary>
        /// Setting false clears the stored quantity. Setting true changes nothing, because the
        /// Quantity setter has already stored the value.
        /// </summary>
        [XmlIgnore()]
        public bool QuantitySpecified
        {
            get
            {
                return this.quantityField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.quantityField = null;
                }
            }
        }

        /// <summary>
        /// The base line number is tracked independently of the tracking-note pair below.
        /// </summary>
        public long BaseLineNumber
        {
            get
            {
                if (this.baseLineNumberField.HasValue)
                {
                    return this.baseLineNumberField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.baseLineNumberField = value;
                _shouldSerializeBaseLineNumber = true;
            }
        }

        [XmlIgnore()]
        public bool BaseLineNumberSpecified
        {
            get
            {
                return this.baseLineNumberField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.baseLineNumberField = null;
                }
            }
        }

        /// <summary>
        /// TrackingNote and TrackingNoteLine each have their own field and flag. Setting one does
        /// not mark the other.
        /// </summary>
        public long TrackingNote
        {
            get
            {
                if (this.trackingNoteField.HasValue)
                {
                    return this.trackingNoteField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.trackingNoteField = value;
                _shouldSerializeTrackingNote = true;
            }
        }

        [XmlIgnore()]
        public bool TrackingNoteSpecified
        {
            get
            {
                return this.trackingNoteField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.trackingNoteField = null;
                }
            }
        }

        public long TrackingNoteLine
        {
            get
            {
                if (this.trackingNoteLineField.HasValue)
                {
                    return this.trackingNoteLineField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.trackingNoteLineField = value;
                _shouldSerializeTrackingNoteLine = true;
            }
        }

        [XmlIgnore()]
        public bool TrackingNoteLineSpecified
        {
            get
            {
                return this.trackingNoteLineField.HasValue;
            }
            set
            {
                if((value == false))
                {
                    this.trackingNoteLineField = null;
                }
            }
        }

        public string U_beas_ver
        {
            get
            {
                return this.u_beas_verField;
            }
            set
            {
                // Null is stored as null. Otherwise the trimmed copy is used only to test for
                // whitespace: "   " becomes null, but " 7 " is stored with its spaces kept,
                // because value rather than trimmed is assigned.
                if (value != null)
                {
                    var trimmed = value.Trim();
                    if (trimmed.Length == 0)
                    {
                        this.u_beas_verField = null;
                    }
                    else
                    {
                        this.u_beas_verField = value;
                    }
                }
                else
                {
                    this.u_beas_verField = value;
                }
            }
        }

        /// <summary>
        /// Reports false for null, empty or whitespace text. Given the setter, a stored value is
        /// either null or contains at least one non-whitespace character.
        /// </summary>
        [XmlIgnore()]
        public bool U_beas_verSpecified
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.u_beas_verField);
            }
            set
            {
                // Only false has an effect. It drops the stored text, so the element is no longer
                // considered specified.
                if(value == false)
                {
                    this.u_beas_verField = null;
                }
            }
        }

        /// <summary>
        /// Returns true if the flag is set. Otherwise it returns false only for a stored 0d. A null
        /// quantity gives true.
        /// </summary>
        public virtual bool ShouldSerializeQuantity()
        {
            if (_shouldSerializeQuantity) return true;
            return !(this.quantityField.HasValue && this.quantityField.Value == 0d);
        }

        /// <summary>
        /// Same flag-then-zero rule for a long member. Only a stored 0L without the flag returns
        /// false.
        /// </summary>
        public virtual bool ShouldSerializeBaseLineNumber()
        {
            if (_shouldSerializeBaseLineNumber) return true;
            return !(this.baseLineNumberField.HasValue && this.baseLineNumberField.Value == 0L);
        }

        /// <summary>
        /// Same rule, applied to trackingNoteField.
        /// </summary>
        public virtual bool ShouldSerializeTrackingNote()
        {
            if (_shouldSerializeTrackingNote) return true;
            return !(this.trackingNoteField.HasValue && this.trackingNoteField.Value == 0L);
        }

        /// <summary>
        /// Same rule, applied to trackingNoteLineField.
        /// </summary>
        public virtual bool ShouldSerializeTrackingNoteLine()
        {
            if (_shouldSerializeTrackingNoteLine) return true;
            return !(this.trackingNoteLineField.HasValue && this.trackingNoteLineField.Value == 0L);
        }
    }
}

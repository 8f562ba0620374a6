/*
 * Holds one serial-number row of a document as a plain property bag, shaped for XmlSerializer,
 * with string fields for serial numbers, dates, location, notes and batch, and nullable numeric
 * fields for system serial number, base line number, quantity and tracking note and line. Each
 * numeric property gets three cooperating members: a getter that reports 0 when no value is held,
 * an XmlIgnore'd Specified property that reports presence and can clear the value, and a
 * ShouldSerialize method that combines a private "was set" flag with the stored value. Warning
 * 1591 (missing XML doc comment) is turned off for the public members.
 */
#pragma warning disable 1591

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    
    
    public partial class TordeniaBOMBODocumentSerialNumbersRow
    {
        
        /// <summary>
        /// These five flags are only ever set to true, by the matching numeric setter, and this
        /// class never clears them, so a value later removed through its Specified property still
        /// leaves its flag true.
        /// </summary>
        private bool _shouldSerializeTrackingNoteLine;
        
        private bool _shouldSerializeTrackingNote;
        
        private bool _shouldSerializeQuantity;
        
        private bool _shouldSerializeBaseLineNumber;
        
        private bool _shouldSerializeSystemSerialNumber;
        
        /// <summary>
        /// String fields are stored exactly as assigned, with no trimming, null handling or
        /// parsing.
        /// </summary>
        private string manufacturerSerialNumberField;

        private string internalSerialNumberField;

        /// <summary>
        /// Date-like values are kept as raw text, and this class never checks their format.
        /// </summary>
        private string expiryDateField;

        private string manufactureDateField;

        private string receptionDateField;

        private string warrantyStartField;

        private string warrantyEndField;

        private string locationField;

        private string notesField;

        private string batchIDField;

        /// <summary>
        /// A null here means no value was supplied, which the public getter cannot show because it
        /// reports that case as 0.
        /// </summary>
        private System.Nullable<long> systemSerialNumberField;

        private System.Nullable<long> baseLineNumberField;

        private System.Nullable<double> quantityField;

        private System.Nullable<long> trackingNoteField;

        private System.Nullable<long> trackingNoteLineField;
        
        private string u_beas_verField;
        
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
        
        public string ManufactureDate
        {
            get
            {
                return this.manufactureDateField;
            }
            set
            {
                this.manufactureDateField = value;
            }
        }
        
        public string ReceptionDate
        {
            get
            {
                return this.receptionDateField;
            }
            set
            {
                this.receptionDateField = value;
            }
        }
        
        public string WarrantyStart
        {
            get
            {
                return this.warrantyStartField;
            }
            set
            {
                this.warrantyStartField = value;
            }
        }
        
        public string WarrantyEnd
        {
            get
            {
                return this.warrantyEndField;
            }
            set
            {
                this.warrantyEndField = value;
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
        
        public string BatchID
        {
            get
            {
                return this.batchIDField;
            }
            set
            {
                this.batchIDField = value;
            }
        }
        
        /// <summary>
        /// Reading cannot tell unset from an explicit 0, because both return 0. Check
        /// SystemSerialNumberSpecified to tell them apart.
        /// </summary>
        public long SystemSerialNumber
        {
            get
            {
                if ((this.systemSerialNumberField.HasValue == true))
                {
                    return this.systemSerialNumberField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Assigning any value, 0 included, stores it and marks the flag, so
                // ShouldSerializeSystemSerialNumber returns true from then on.
                this.systemSerialNumberField = value;
                this._shouldSerializeSystemSerialNumber = true;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this helper out of the XML. It follows the XmlSerializer XxxSpecified
        /// naming pattern, and its getter is true exactly when the backing field holds a value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemSerialNumberSpecified
        {
            get
            {
                return this.systemSerialNumberField.HasValue;
            }
            set
            {
                // Only false has an effect, resetting the field to null. Assigning true cannot
                // create a value, so the field stays as it was.
                if ((value == false))
                {
                    this.systemSerialNumberField = new System.Nullable<long>();
                }
            }
        }
        
        public long BaseLineNumber
        {
            get
            {
                if ((this.baseLineNumberField.HasValue == true))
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
                this._shouldSerializeBaseLineNumber = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseLineNumberSpecified
        {
            get
            {
                return this.baseLineNumberField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.baseLineNumberField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the long properties, with a double: unset reads as 0.0, and setting 0.0
        /// still counts as set.
        /// </summary>
        public double Quantity
        {
            get
            {
                if ((this.quantityField.HasValue == true))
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
                this._shouldSerializeQuantity = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified
        {
            get
            {
                return this.quantityField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.quantityField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// TrackingNote and TrackingNoteLine follow the same get-as-0, set-and-flag pattern as
        /// SystemSerialNumber.
        /// </summary>
        public long TrackingNote
        {
            get
            {
                if ((this.trackingNoteField.HasValue == true))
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
                this._shouldSerializeTrackingNote = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrackingNoteSpecified
        {
            get
            {
                return this.trackingNoteField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.trackingNoteField = new System.Nullable<long>();
                }
            }
        }
        
        public long TrackingNoteLine
        {
            get
            {
                if ((this.trackingNoteLineField.HasValue == true))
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
                this._shouldSerializeTrackingNoteLine = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrackingNoteLineSpecified
        {
            get
            {
                return this.trackingNoteLineField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.trackingNoteLineField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// Unlike the other strings, this value is normalized on assignment, and it has a Specified
        /// companion instead of a ShouldSerialize method.
        /// </summary>
        public string U_beas_ver
        {
            get
            {
                return this.u_beas_verField;
            }
            set
            {
                // The trailing "&& true" is constant, so the test is just non-null and
                // whitespace-only. For example, "   " is stored as null, null stays null, and "3"
                // is stored unchanged.
                if ((((value != null) 
                            && (string.IsNullOrWhiteSpace(value) == true)) 
                            && true))
                {
                    this.u_beas_verField = null;
                }
                else
                {
                    this.u_beas_verField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool U_beas_verSpecified
        {
            get
            {
                // True only for text with at least one non-whitespace character, so an empty or
                // blank value counts as not specified.
                return (string.IsNullOrWhiteSpace(this.u_beas_verField) == false);
            }
            set
            {
                if ((value == false))
                {
                    this.u_beas_verField = null;
                }
            }
        }
        
        /// <summary>
        /// Returns true as soon as the flag is set. Otherwise it compares the nullable field with 0
        /// through C#'s lifted operator: null != 0 gives true, 7 != 0 gives true, and only a stored
        /// 0 gives false.
        /// </summary>
        public virtual bool ShouldSerializeSystemSerialNumber()
        {
            if ((this._shouldSerializeSystemSerialNumber == true))
            {
                return true;
            }
            return (this.systemSerialNumberField != 0);
        }
        
        public virtual bool ShouldSerializeBaseLineNumber()
        {
            if ((this._shouldSerializeBaseLineNumber == true))
            {
                return true;
            }
            // With the flag false, the field is usually still null because the setter always
            // raises the flag, so this comparison then returns true.
            return (this.baseLineNumberField != 0);
        }
        
        public virtual bool ShouldSerializeQuantity()
        {
            if ((this._shouldSerializeQuantity == true))
            {
                return true;
            }
            // Quantity compares a nullable double with 0, so a stored 0.0 gives false and null
            // gives true.
            return (this.quantityField != 0);
        }
        
        public virtual bool ShouldSerializeTrackingNote()
        {
            if ((this._shouldSerializeTrackingNote == true))
            {
                return true;
            }
            return (this.trackingNoteField != 0);
        }
        
        public virtual bool ShouldSerializeTrackingNoteLine()
        {
            if ((this._shouldSerializeTrackingNoteLine == true))
            {
                return true;
            }
            return (this.trackingNoteLineField != 0);
        }
    }
}

#pragma warning restore 1591

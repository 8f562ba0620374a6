/*
 * Holds one tax jurisdiction row of a document line in a shape System.Xml.Serialization can read
 * and write. Every numeric value lives in a nullable field, so an unassigned value stays distinct
 * from zero. Each numeric value has three parts: the value property, which reads 0 when nothing is
 * stored; an XmlIgnore'd ...Specified property that reports presence and can clear it; and a
 * ShouldSerialize... method that also checks a private flag raised by the value setter.
 * JurisdictionCode is a plain string with none of these companions.
 */
using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentLineTaxJurisdictionsRow {
        /// <summary>
        /// The five flags are raised only by the matching value setters, and nothing here lowers
        /// them, so a flag stays true even after the ...Specified setter clears its value.
        /// </summary>
        private bool _shouldSerializeRowSequence;
        private bool _shouldSerializeLineNumber;
        private bool _shouldSerializeDocEntry;
        private bool _shouldSerializeTaxAmount;
        private bool _shouldSerializeJurisdictionType;
        private string jurisdictionCodeField;
        /// <summary>
        /// Null means no value was assigned or read; the public getters turn null into 0.
        /// </summary>
        private Nullable<Int64> jurisdictionTypeField;
        private Nullable<double> taxAmountField;
        private Nullable<Int64> docEntryField;
        private Nullable<Int64> lineNumberField;
        private Nullable<Int64> rowSequenceField;
        
        public string JurisdictionCode {
            get {
                return this.jurisdictionCodeField;
            }
            set {
                this.jurisdictionCodeField = value;
            }
        }
        
        /// <summary>
        /// A read of 0 can mean either an assigned 0 or no value at all; JurisdictionTypeSpecified
        /// tells the two apart.
        /// </summary>
        public Int64 JurisdictionType {
            get {
                if ((this.jurisdictionTypeField.HasValue == true)) {
                    return this.jurisdictionTypeField.Value;
                }
                else {
                    return default(Int64);
                }
            }
            set {
                // Any assignment, 0 included, stores a value and raises the flag.
                this.jurisdictionTypeField = value;
                this._shouldSerializeJurisdictionType = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JurisdictionTypeSpecified {
            get {
                return this.jurisdictionTypeField.HasValue;
            }
            set {
                // Only false has an effect, resetting the value to null; true is ignored, so
                // presence can come back only through the JurisdictionType setter.
                if ((value == false)) {
                    this.jurisdictionTypeField = new Nullable<Int64>();
                }
            }
        }
        
        /// <summary>
        /// TaxAmount, DocEntry, LineNumber and RowSequence repeat the JurisdictionType pattern,
        /// with double storage here and Int64 for the rest.
        /// </summary>
        public double TaxAmount {
            get {
                if ((this.taxAmountField.HasValue == true)) {
                    return this.taxAmountField.Value;
                }
                else {
                    return default(double);
                }
            }
            set {
                this.taxAmountField = value;
                this._shouldSerializeTaxAmount = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxAmountSpecified {
            get {
                return this.taxAmountField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.taxAmountField = new Nullable<double>();
                }
            }
        }
        
        public Int64 DocEntry {
            get {
                if ((this.docEntryField.HasValue == true)) {
                    return this.docEntryField.Value;
                }
                else {
                    return default(Int64);
                }
            }
            set {
                this.docEntryField = value;
                this._shouldSerializeDocEntry = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocEntrySpecified {
            get {
                return this.docEntryField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.docEntryField = new Nullable<Int64>();
                }
            }
        }
        
        public Int64 LineNumber {
            get {
                if ((this.lineNumberField.HasValue == true)) {
                    return this.lineNumberField.Value;
                }
                else {
                    return default(Int64);
                }
            }
            set {
                this.lineNumberField = value;
                this._shouldSerializeLineNumber = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumberSpecified {
            get {
                return this.lineNumberField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.lineNumberField = new Nullable<Int64>();
                }
            }
        }
        
        public Int64 RowSequence {
            get {
                if ((this.rowSequenceField.HasValue == true)) {
                    return this.rowSequenceField.Value;
                }
                else {
                    return default(Int64);
                }
            }
            set {
                this.rowSequenceField = value;
                this._shouldSerializeRowSequence = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RowSequenceSpecified {
            get {
                return this.rowSequenceField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.rowSequenceField = new Nullable<Int64>();
                }
            }
        }
        /// <summary>
        /// Returns true as soon as the setter has run once. Otherwise the lifted == on the nullable
        /// decides, and null is not equal to 0.
        /// </summary>
        public virtual bool ShouldSerializeJurisdictionType() {
            if (_shouldSerializeJurisdictionType) {
                return true;
            }
            // Traced: a null field gives null == 0 false, so the method returns true; a field
            // holding 0 with the flag clear gives 0 == 0 true, so it returns false; a field
            // holding 5 returns true.
            return !(jurisdictionTypeField == 0);
        }
        public virtual bool ShouldSerializeTaxAmount() {
            if (_shouldSerializeTaxAmount) {
                return true;
            }
            // The comparison is on double, so a stored -0.0 also equals 0 here.
            return !(taxAmountField == 0);
        }
        /// <summary>
        /// DocEntry, LineNumber and RowSequence follow the same flag-then-compare rule on Int64
        /// fields.
        /// </summary>
        public virtual bool ShouldSerializeDocEntry() {
            if (_shouldSerializeDocEntry) {
                return true;
            }
            return !(docEntryField == 0);
        }
        public virtual bool ShouldSerializeLineNumber() {
            if (_shouldSerializeLineNumber) {
                return true;
            }
            return !(lineNumberField == 0);
        }
        public virtual bool ShouldSerializeRowSequence() {
            if (_shouldSerializeRowSequence) {
                return true;
            }
            return !(rowSequenceField == 0);
        }
    }
}

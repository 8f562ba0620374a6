/*
 * Holds one package of a document for XmlSerializer: a number, a type string, a unit count and two
 * SSCC strings, plus a bag of user fields that never reaches XML. Number and Units use the
 * nullable-field pattern: a getter that reads 0 when empty, a ...Specified property, and a
 * ShouldSerialize... method backed by a flag that the setter raises. MasterSSCC and SSCC are
 * aliases that forward to the U_TORDENIA_ properties, which own the stored strings.
 */
using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentPackagesRow {
        /// <summary>
        /// Created on the first read of UserFields, so a row that is never read through that
        /// property keeps this null.
        /// </summary>
        private TordeniaDictionary<string, object> userFields;
        private bool _shouldSerializeUnits;
        private bool _shouldSerializeNumber;
        private Nullable<long> numberField;
        private string typeField;
        private Nullable<long> unitsField;
        /// <summary>
        /// Written through either the alias or the U_TORDENIA_ property; both names reach this one
        /// field.
        /// </summary>
        private string u_TORDENIA_MSSCField;
        private string u_TORDENIA_SSCCField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TordeniaDictionary<string, object> UserFields {
            get {
                // Lazy creation lets callers add entries straight away without a null check; the
                // property has no setter, so the instance cannot be replaced from outside.
                if ((this.userFields == null)) {
                    this.userFields = new TordeniaDictionary<string, object>();
                }
                return this.userFields;
            }
        }
        
        /// <summary>
        /// Reads 0 when unassigned; NumberSpecified tells that apart from an assigned 0.
        /// </summary>
        public long Number {
            get {
                if ((this.numberField.HasValue == true)) {
                    return this.numberField.Value;
                }
                else {
                    return default(long);
                }
            }
            set {
                this.numberField = value;
                this._shouldSerializeNumber = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberSpecified {
            get {
                return this.numberField.HasValue;
            }
            set {
                // Only false acts, resetting Number to null; the _shouldSerializeNumber flag stays
                // as it was.
                if ((value == false)) {
                    this.numberField = new Nullable<Int64>();
                }
            }
        }
        
        /// <summary>
        /// Plain string with no presence tracking; XmlSerializer leaves a null reference out of the
        /// output by default.
        /// </summary>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public long Units {
            get {
                if ((this.unitsField.HasValue == true)) {
                    return this.unitsField.Value;
                }
                else {
                    return default(Int64);
                }
            }
            set {
                this.unitsField = value;
                this._shouldSerializeUnits = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified {
            get {
                return this.unitsField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.unitsField = new Nullable<Int64>();
                }
            }
        }
        
        /// <summary>
        /// Alias with no storage of its own; reads and writes go to U_TORDENIA_MSSC. It is
        /// XmlIgnore, so only the U_TORDENIA_MSSC element appears in XML, and renaming that
        /// property changes the XML name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string MasterSSCC {
            get {
                return this.U_TORDENIA_MSSC;
            }
            set {
                this.U_TORDENIA_MSSC = value;
            }
        }
        
        public string U_TORDENIA_MSSC {
            get {
                return this.u_TORDENIA_MSSCField;
            }
            set {
                this.u_TORDENIA_MSSCField = value;
            }
        }
        
        /// <summary>
        /// Alias of U_TORDENIA_SSCC, kept out of XML for the same reason as MasterSSCC.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string SSCC {
            get {
                return this.U_TORDENIA_SSCC;
            }
            set {
                this.U_TORDENIA_SSCC = value;
            }
        }
        
        public string U_TORDENIA_SSCC {
            get {
                return this.u_TORDENIA_SSCCField;
            }
            set {
                this.u_TORDENIA_SSCCField = value;
            }
        }
        public virtual bool ShouldSerializeNumber() {
            if (_shouldSerializeNumber) {
                return true;
            }
            // A null field is not equal to 0, so this returns true even with the flag clear; only
            // a stored 0 with the flag clear returns false.
            return !(numberField == 0);
        }
        public virtual bool ShouldSerializeUnits() {
            if (_shouldSerializeUnits) {
                return true;
            }
            // Units follows the same flag-then-compare rule as Number.
            return !(unitsField == 0);
        }
    }
}

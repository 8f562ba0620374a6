/*
 * Holds one item line inside a package for XmlSerializer, keeping each numeric value in a nullable
 * field so that "not assigned" differs from 0. PackageNumber, Quantity, UoMEntry and
 * UnitsOfMeasurement each pair a value property, which reads 0 when empty, with an XmlIgnore'd
 * ...Specified property and a ShouldSerialize... method. The value setter both stores the number
 * and raises a private flag that the ShouldSerialize method checks first. ItemCode is a plain
 * string with no presence tracking.
 */
using System;
using System.Xml.Serialization;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentPackageItemsRow {
        /// <summary>
        /// Set by the value setters and never reset here; clearing a value through a ...Specified
        /// property leaves its flag true.
        /// </summary>
        private bool _shouldSerializeUnitsOfMeasurement;
        private bool _shouldSerializeUoMEntry;
        private bool _shouldSerializeQuantity;
        private bool _shouldSerializePackageNumber;
        /// <summary>
        /// long and Int64 are the same type; double is used for Quantity and UnitsOfMeasurement.
        /// </summary>
        private Nullable<long> packageNumberField;
        private string itemCodeField;
        private Nullable<double> quantityField;
        private Nullable<long> uoMEntryField;
        private Nullable<double> unitsOfMeasurementField;
        
        /// <summary>
        /// Returns 0 when the field is null, so callers that need to know whether a number was
        /// given must read PackageNumberSpecified.
        /// </summary>
        public long PackageNumber {
            get {
                if (this.packageNumberField.HasValue) {
                    return this.packageNumberField.Value;
                }
                else {
                    return default(long);
                }
            }
            set {
                this.packageNumberField = value;
                this._shouldSerializePackageNumber = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackageNumberSpecified {
            get {
                return this.packageNumberField.HasValue;
            }
            set {
                // Setting false empties the field; setting true does nothing, since there is no
                // value to restore.
                if (value == false) {
                    this.packageNumberField = new Nullable<long>();
                }
            }
        }
        
        public string ItemCode {
            get {
                return this.itemCodeField;
            }
            set {
                this.itemCodeField = value;
            }
        }
        
        public double Quantity {
            get {
                if (this.quantityField.HasValue) {
                    return this.quantityField.Value;
                }
                else {
                    return default(double);
                }
            }
            set {
                // Storing 0 still counts as an assignment: the field becomes non-null and the flag
                // is raised.
                this.quantityField = value;
                this._shouldSerializeQuantity = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get {
                return this.quantityField.HasValue;
            }
            set {
                if (value == false) {
                    this.quantityField = new Nullable<double>();
                }
            }
        }
        
        public long UoMEntry {
            get {
                if (this.uoMEntryField.HasValue) {
                    return this.uoMEntryField.Value;
                }
                else {
                    return default(long);
                }
            }
            set {
                this.uoMEntryField = value;
                this._shouldSerializeUoMEntry = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UoMEntrySpecified {
            get {
                return this.uoMEntryField.HasValue;
            }
            set {
                if (value == false) {
                    this.uoMEntryField = new Nullable<long>();
                }
            }
        }

        public double UnitsOfMeasurement {
            get {
                if (this.unitsOfMeasurementField.HasValue) {
                    return this.unitsOfMeasurementField.Value;
                } else {
                    return default(double);
                }
            }
            set {
                this.unitsOfMeasurementField = value;
                this._shouldSerializeUnitsOfMeasurement = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsOfMeasurementSpecified {
            get {
                return this.unitsOfMeasurementField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.unitsOfMeasurementField = new Nullable<double>();
                }
            }
        }
        /// <summary>
        /// Checks the flag first; if it is clear, the lifted comparison on the nullable field
        /// decides.
        /// </summary>
        public virtual bool ShouldSerializePackageNumber() {
            if (_shouldSerializePackageNumber) {
                return true;
            }
            // Example: a null field gives null == 0 false, so the method returns true; a field
            // holding 0 with the flag clear returns false; a field holding 12 returns true.
            return !(packageNumberField == 0);
        }
        public virtual bool ShouldSerializeQuantity() {
            if (_shouldSerializeQuantity) {
                return true;
            }
            return !(quantityField == 0);
        }
        public virtual bool ShouldSerializeUoMEntry() {
            if (_shouldSerializeUoMEntry) {
                return true;
            }
            return !(uoMEntryField == 0);
        }
        /// <summary>
        /// UnitsOfMeasurement compares a double against 0, so 0.0 and -0.0 both count as zero.
        /// </summary>
        public virtual bool ShouldSerializeUnitsOfMeasurement() {
            if (_shouldSerializeUnitsOfMeasurement) {
                return true;
            }
            return !(unitsOfMeasurementField == 0);
        }
    }
}

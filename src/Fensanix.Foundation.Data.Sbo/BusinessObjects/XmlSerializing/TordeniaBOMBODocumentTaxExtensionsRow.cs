/*
 * Holds one tax-extension row as an XML-serializable object. Most members are string properties
 * that store and return their field unchanged, and five numeric properties keep their value in a
 * nullable field so that "not set" can be told apart from 0. For each numeric property, four
 * members share that field: the getter maps null to 0, the setter stores the value and raises a
 * flag, the XmlIgnore'd Specified property reports or clears presence, and a virtual
 * ShouldSerialize method returns true once the flag is set or the field is nonzero. XmlSerializer
 * consults both the Specified property and the ShouldSerialize method while writing. No call order
 * is required, but clearing through Specified after an assignment leaves that property's flag set.
 */
#pragma warning disable 1591

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    
    
    public partial class TordeniaBOMBODocumentTaxExtensionsRow
    {
        
        /// <summary>
        /// These flags record that a numeric property was assigned. Nothing in this class resets
        /// them.
        /// </summary>
        private bool _shouldSerializeMainUsage;
        
        /// <summary>
        /// The five flags match the five nullable fields one to one, for example this flag with
        /// grossWeightField. Each flag is read only inside its own ShouldSerialize method.
        /// </summary>
        private bool _shouldSerializeGrossWeight;
        
        private bool _shouldSerializeNetWeight;
        
        private bool _shouldSerializeShipUnitNo;
        
        private bool _shouldSerializePackQuantity;
        
        /// <summary>
        /// The numbering jumps from TaxId9 to TaxId12, and no TaxId10 or TaxId11 members exist in
        /// this class.
        /// </summary>
        private string taxId0Field;

        private string taxId1Field;

        private string taxId2Field;

        private string taxId3Field;

        private string taxId4Field;

        private string taxId5Field;

        private string taxId6Field;

        private string taxId7Field;

        private string taxId8Field;

        private string taxId9Field;

        private string stateField;

        private string countyField;

        private string incotermsField;

        private string vehicleField;

        private string vehicleStateField;

        private string nFRefField;

        private string carrierField;

        /// <summary>
        /// Null here means PackQuantity was never assigned or was cleared through
        /// PackQuantitySpecified. The getter, the Specified property and
        /// ShouldSerializePackQuantity all read this one field.
        /// </summary>
        private System.Nullable<long> packQuantityField;

        private string packDescriptionField;

        private string brandField;

        private System.Nullable<long> shipUnitNoField;

        /// <summary>
        /// Both weights are nullable doubles, so an assigned 0.0 is held as a real value and stays
        /// distinguishable from null.
        /// </summary>
        private System.Nullable<double> netWeightField;

        private System.Nullable<double> grossWeightField;

        /// <summary>
        /// Fields ending in S and B form two parallel address blocks. The shown code treats them
        /// identically.
        /// </summary>
        private string streetSField;

        private string blockSField;

        private string buildingSField;

        private string citySField;

        private string zipCodeSField;

        private string countySField;

        private string stateSField;

        private string countrySField;

        private string streetBField;

        private string blockBField;

        private string buildingBField;

        private string cityBField;

        private string zipCodeBField;

        private string countyBField;

        private string stateBField;

        private string countryBField;

        private string importOrExportField;

        /// <summary>
        /// mainUsageField is the fifth nullable field, declared among the strings. It follows the
        /// same unset-versus-zero pattern as packQuantityField and shipUnitNoField.
        /// </summary>
        private System.Nullable<long> mainUsageField;

        private string globalLocationNumberSField;

        private string globalLocationNumberBField;

        /// <summary>
        /// taxId12Field and taxId13Field are ordinary strings like taxId0Field through taxId9Field.
        /// The numbers in the names have no effect on how they are stored.
        /// </summary>
        private string taxId12Field;

        private string taxId13Field;

        private string billOfEntryNoField;

        private string billOfEntryDateField;

        private string originalBillOfEntryNoField;

        private string originalBillOfEntryDateField;

        private string importOrExportTypeField;

        private string portCodeField;
        
        /// <summary>
        /// String setters store their input as is. Empty strings are kept and still produce an
        /// element, unlike U_beas_ver in the serial-number row.
        /// </summary>
        public string TaxId0
        {
            // Returns null until something is assigned. XmlSerializer leaves out an element whose
            // string value is null, so an untouched TaxId0 produces no output.
            get
            {
                return this.taxId0Field;
            }
            set
            {
                this.taxId0Field = value;
            }
        }
        
        public string TaxId1
        {
            get
            {
                return this.taxId1Field;
            }
            set
            {
                this.taxId1Field = value;
            }
        }
        
        public string TaxId2
        {
            get
            {
                return this.taxId2Field;
            }
            set
            {
                this.taxId2Field = value;
            }
        }
        
        public string TaxId3
        {
            get
            {
                return this.taxId3Field;
            }
            set
            {
                this.taxId3Field = value;
            }
        }
        
        public string TaxId4
        {
            get
            {
                return this.taxId4Field;
            }
            set
            {
                this.taxId4Field = value;
            }
        }
        
        public string TaxId5
        {
            get
            {
                return this.taxId5Field;
            }
            set
            {
                this.taxId5Field = value;
            }
        }
        
        public string TaxId6
        {
            get
            {
                return this.taxId6Field;
            }
            set
            {
                this.taxId6Field = value;
            }
        }
        
        public string TaxId7
        {
            get
            {
                return this.taxId7Field;
            }
            set
            {
                this.taxId7Field = value;
            }
        }
        
        public string TaxId8
        {
            get
            {
                return this.taxId8Field;
            }
            set
            {
                this.taxId8Field = value;
            }
        }
        
        public string TaxId9
        {
            get
            {
                return this.taxId9Field;
            }
            set
            {
                this.taxId9Field = value;
            }
        }
        
        /// <summary>
        /// State and County here are separate from StateS, StateB, CountyS and CountyB in the two
        /// address blocks. Setting one never touches the others.
        /// </summary>
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }
        
        public string County
        {
            get
            {
                return this.countyField;
            }
            set
            {
                this.countyField = value;
            }
        }
        
        public string Incoterms
        {
            get
            {
                return this.incotermsField;
            }
            set
            {
                this.incotermsField = value;
            }
        }
        
        public string Vehicle
        {
            get
            {
                return this.vehicleField;
            }
            set
            {
                this.vehicleField = value;
            }
        }
        
        public string VehicleState
        {
            get
            {
                return this.vehicleStateField;
            }
            set
            {
                this.vehicleStateField = value;
            }
        }
        
        /// <summary>
        /// NFRef, Carrier, Vehicle and VehicleState are independent plain strings. None of them
        /// checks or fills another.
        /// </summary>
        public string NFRef
        {
            get
            {
                return this.nFRefField;
            }
            set
            {
                this.nFRefField = value;
            }
        }
        
        public string Carrier
        {
            get
            {
                return this.carrierField;
            }
            set
            {
                this.carrierField = value;
            }
        }
        
        /// <summary>
        /// An unset PackQuantity reads as 0. PackQuantitySpecified distinguishes unset from an
        /// explicit 0.
        /// </summary>
        public long PackQuantity
        {
            get
            {
                // Value throws on an empty Nullable, so HasValue is tested first. For null, the
                // literal 0 is returned instead.
                if ((this.packQuantityField.HasValue == true))
                {
                    return this.packQuantityField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Any long, including 0 or a negative number, becomes a stored value.
                // PackQuantitySpecified therefore turns true after every assignment.
                this.packQuantityField = value;
                // The flag forces ShouldSerializePackQuantity to true even when the assigned value
                // is 0.
                this._shouldSerializePackQuantity = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackQuantitySpecified
        {
            get
            {
                // True exactly when packQuantityField holds a value. For example, after
                // PackQuantity = 0 this returns true while the getter also returns 0.
                return this.packQuantityField.HasValue;
            }
            // Assigning false discards the stored quantity. Assigning true has no effect.
            set
            {
                if ((value == false))
                {
                    // new Nullable<long>() is the empty value, so afterwards the getter returns 0
                    // and PackQuantitySpecified returns false.
                    this.packQuantityField = new System.Nullable<long>();
                }
            }
        }
        
        public string PackDescription
        {
            get
            {
                return this.packDescriptionField;
            }
            set
            {
                this.packDescriptionField = value;
            }
        }
        
        public string Brand
        {
            get
            {
                return this.brandField;
            }
            set
            {
                this.brandField = value;
            }
        }
        
        /// <summary>
        /// Same pattern as PackQuantity. Trace: ShipUnitNo = 3 sets the field to 3 and the flag to
        /// true. ShipUnitNoSpecified = false then empties the field, so the getter gives 0 and the
        /// element is left out, even though ShouldSerializeShipUnitNo still returns true.
        /// </summary>
        public long ShipUnitNo
        {
            get
            {
                if ((this.shipUnitNoField.HasValue == true))
                {
                    return this.shipUnitNoField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.shipUnitNoField = value;
                this._shouldSerializeShipUnitNo = true;
            }
        }
        
        /// <summary>
        /// When XmlSerializer reads a ShipUnitNo element, it assigns the property, which stores the
        /// value and sets the flag. Its later assignment of true here is ignored and is not needed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipUnitNoSpecified
        {
            get
            {
                return this.shipUnitNoField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.shipUnitNoField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// Weights are doubles, and an unset weight reads as 0.0.
        /// </summary>
        public double NetWeight
        {
            get
            {
                if ((this.netWeightField.HasValue == true))
                {
                    return this.netWeightField.Value;
                }
                else
                {
                    // The int literal 0 converts to 0.0, so an unset weight and an assigned 0.0
                    // read back identically.
                    return 0;
                }
            }
            set
            {
                this.netWeightField = value;
                // An explicit 0.0 weight is still written, because the flag is set regardless of
                // the value.
                this._shouldSerializeNetWeight = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NetWeightSpecified
        {
            get
            {
                return this.netWeightField.HasValue;
            }
            // Clearing with false drops the value, but _shouldSerializeNetWeight stays true if it
            // was set before.
            set
            {
                if ((value == false))
                {
                    this.netWeightField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// Any double is stored as given, including negative values, NaN or infinity. Nothing here
        /// compares GrossWeight with NetWeight.
        /// </summary>
        public double GrossWeight
        {
            get
            {
                if ((this.grossWeightField.HasValue == true))
                {
                    return this.grossWeightField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.grossWeightField = value;
                this._shouldSerializeGrossWeight = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrossWeightSpecified
        {
            get
            {
                // Reports presence only. A stored 0.0 still counts as present and returns true.
                return this.grossWeightField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    // Clearing empties only grossWeightField. NetWeight and its flag keep their
                    // state.
                    this.grossWeightField = new System.Nullable<double>();
                }
            }
        }
        
        /// <summary>
        /// StreetS through CountryS are eight plain string properties that mirror StreetB through
        /// CountryB one for one. Each stores and returns its own field, with no copying between the
        /// blocks.
        /// </summary>
        public string StreetS
        {
            get
            {
                return this.streetSField;
            }
            set
            {
                this.streetSField = value;
            }
        }
        
        public string BlockS
        {
            get
            {
                return this.blockSField;
            }
            set
            {
                this.blockSField = value;
            }
        }
        
        public string BuildingS
        {
            get
            {
                return this.buildingSField;
            }
            set
            {
                this.buildingSField = value;
            }
        }
        
        public string CityS
        {
            get
            {
                return this.citySField;
            }
            set
            {
                this.citySField = value;
            }
        }
        
        /// <summary>
        /// The postal code is held as text, so leading zeros and letters are kept exactly as
        /// assigned.
        /// </summary>
        public string ZipCodeS
        {
            get
            {
                return this.zipCodeSField;
            }
            set
            {
                this.zipCodeSField = value;
            }
        }
        
        public string CountyS
        {
            get
            {
                return this.countySField;
            }
            set
            {
                this.countySField = value;
            }
        }
        
        public string StateS
        {
            get
            {
                return this.stateSField;
            }
            set
            {
                this.stateSField = value;
            }
        }
        
        public string CountryS
        {
            get
            {
                return this.countrySField;
            }
            set
            {
                this.countrySField = value;
            }
        }
        
        public string StreetB
        {
            get
            {
                return this.streetBField;
            }
            set
            {
                this.streetBField = value;
            }
        }
        
        public string BlockB
        {
            get
            {
                return this.blockBField;
            }
            set
            {
                this.blockBField = value;
            }
        }
        
        public string BuildingB
        {
            get
            {
                return this.buildingBField;
            }
            set
            {
                this.buildingBField = value;
            }
        }
        
        public string CityB
        {
            get
            {
                return this.cityBField;
            }
            set
            {
                this.cityBField = value;
            }
        }
        
        public string ZipCodeB
        {
            get
            {
                return this.zipCodeBField;
            }
            set
            {
                this.zipCodeBField = value;
            }
        }
        
        public string CountyB
        {
            get
            {
                return this.countyBField;
            }
            set
            {
                this.countyBField = value;
            }
        }
        
        public string StateB
        {
            get
            {
                return this.stateBField;
            }
            set
            {
                this.stateBField = value;
            }
        }
        
        public string CountryB
        {
            get
            {
                return this.countryBField;
            }
            set
            {
                this.countryBField = value;
            }
        }
        
        /// <summary>
        /// ImportOrExport and ImportOrExportType are independent strings. A value in one neither
        /// constrains nor fills the other.
        /// </summary>
        public string ImportOrExport
        {
            get
            {
                return this.importOrExportField;
            }
            set
            {
                this.importOrExportField = value;
            }
        }
        
        /// <summary>
        /// An unset MainUsage reads as 0, just like an explicit 0.
        /// </summary>
        public long MainUsage
        {
            get
            {
                if ((this.mainUsageField.HasValue == true))
                {
                    return this.mainUsageField.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // The value and the flag are set together. After MainUsage = 0, both
                // MainUsageSpecified and ShouldSerializeMainUsage return true, and an element with
                // 0 is written.
                this.mainUsageField = value;
                this._shouldSerializeMainUsage = true;
            }
        }
        
        /// <summary>
        /// Setting false after an assignment omits the element, because presence is read from the
        /// field while the flag stays true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MainUsageSpecified
        {
            get
            {
                return this.mainUsageField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.mainUsageField = new System.Nullable<long>();
                }
            }
        }
        
        /// <summary>
        /// Stored as a string with no check of length or digits. GlobalLocationNumberS and
        /// GlobalLocationNumberB follow the same S/B split as the address blocks.
        /// </summary>
        public string GlobalLocationNumberS
        {
            get
            {
                return this.globalLocationNumberSField;
            }
            set
            {
                this.globalLocationNumberSField = value;
            }
        }
        
        public string GlobalLocationNumberB
        {
            get
            {
                return this.globalLocationNumberBField;
            }
            set
            {
                this.globalLocationNumberBField = value;
            }
        }
        
        /// <summary>
        /// TaxId12 and TaxId13 behave exactly like TaxId0 to TaxId9: plain strings with no
        /// validation.
        /// </summary>
        public string TaxId12
        {
            get
            {
                return this.taxId12Field;
            }
            set
            {
                this.taxId12Field = value;
            }
        }
        
        public string TaxId13
        {
            get
            {
                return this.taxId13Field;
            }
            set
            {
                this.taxId13Field = value;
            }
        }
        
        public string BillOfEntryNo
        {
            get
            {
                return this.billOfEntryNoField;
            }
            set
            {
                this.billOfEntryNoField = value;
            }
        }
        
        /// <summary>
        /// Dates here are plain strings. No format is checked or converted.
        /// </summary>
        public string BillOfEntryDate
        {
            get
            {
                return this.billOfEntryDateField;
            }
            set
            {
                this.billOfEntryDateField = value;
            }
        }
        
        /// <summary>
        /// The original bill-of-entry number and date are fields separate from BillOfEntryNo and
        /// BillOfEntryDate. Assigning one pair never updates the other.
        /// </summary>
        public string OriginalBillOfEntryNo
        {
            get
            {
                return this.originalBillOfEntryNoField;
            }
            set
            {
                this.originalBillOfEntryNoField = value;
            }
        }
        
        public string OriginalBillOfEntryDate
        {
            get
            {
                return this.originalBillOfEntryDateField;
            }
            set
            {
                this.originalBillOfEntryDateField = value;
            }
        }
        
        public string ImportOrExportType
        {
            get
            {
                return this.importOrExportTypeField;
            }
            set
            {
                this.importOrExportTypeField = value;
            }
        }
        
        public string PortCode
        {
            get
            {
                return this.portCodeField;
            }
            set
            {
                this.portCodeField = value;
            }
        }
        
        /// <summary>
        /// The element is written only if this method and PackQuantitySpecified both allow it.
        /// </summary>
        public virtual bool ShouldSerializePackQuantity()
        {
            if ((this._shouldSerializePackQuantity == true))
            {
                return true;
            }
            // A null field is unequal to 0 under lifted comparison, so this returns true and
            // PackQuantitySpecified does the suppressing.
            return (this.packQuantityField != 0);
        }
        
        /// <summary>
        /// Returns true after any ShipUnitNo assignment. Otherwise the nullable comparison decides;
        /// for example, a null field gives null != 0, which is true.
        /// </summary>
        public virtual bool ShouldSerializeShipUnitNo()
        {
            if ((this._shouldSerializeShipUnitNo == true))
            {
                return true;
            }
            return (this.shipUnitNoField != 0);
        }
        
        public virtual bool ShouldSerializeNetWeight()
        {
            // The flag is checked first so that an assigned 0.0 is reported as serializable. The
            // comparison below alone would return false for 0.0.
            if ((this._shouldSerializeNetWeight == true))
            {
                return true;
            }
            // A stored 0.0 that was never assigned through the property yields false, which omits
            // it.
            return (this.netWeightField != 0);
        }
        
        /// <summary>
        /// Same rule as ShouldSerializeNetWeight, applied to grossWeightField.
        /// </summary>
        public virtual bool ShouldSerializeGrossWeight()
        {
            if ((this._shouldSerializeGrossWeight == true))
            {
                return true;
            }
            // A stored NaN compares unequal to 0 and yields true, like any nonzero weight.
            return (this.grossWeightField != 0);
        }
        
        /// <summary>
        /// The same assigned-or-nonzero rule applies, with the same lifted-null result.
        /// </summary>
        public virtual bool ShouldSerializeMainUsage()
        {
            // Virtual, so a derived class can replace this rule, and XmlSerializer then gets the
            // override's answer for MainUsage.
            if ((this._shouldSerializeMainUsage == true))
            {
                return true;
            }
            return (this.mainUsageField != 0);
        }
    }
}

#pragma warning restore 1591

using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// SAP business object class for product tree line.
    /// </summary>
    public class TordeniaProductTreeLine : SboProductTreeLine
    {
        #region Constructor

        /// <summary>
        /// Creates an empty <see cref="TordeniaProductTreeLine"/> instance.
        /// </summary>
        public TordeniaProductTreeLine()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BCMP.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BCMP", "Is base component?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsBaseComponent
        {
            // Only an exact uppercase "Y" reads as true; "y", null, an empty value or any other
            // text reads as false. The setter always writes "Y" or "N", matching the one-character
            // column and its "N" default.
            get { return "Y".Equals(this["U_TORDENIA_BCMP"]) ? true : false; }
            set { this["U_TORDENIA_BCMP"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_HBLU.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_HBLU", "Has to be lined up?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
        public bool HasToBeLinedUp
        {
            // Same rule as IsBaseComponent: anything other than exactly "Y", including null, gives
            // false.
            get { return "Y".Equals(this["U_TORDENIA_HBLU"]) ? true : false; }
            set { this["U_TORDENIA_HBLU"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_QTYTOLPCT.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QTYTOLPCT", "Qty tolerance %", SboFieldType.Float, FieldSubType = SboFieldSubType.Percentage)]
        public double QuantityTolerancePercentage
        {
            get { return Convert.ToDouble(this["U_TORDENIA_QTYTOLPCT"]); }
            set { this["U_TORDENIA_QTYTOLPCT"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_OPTI.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_OPTI", "Is the item optional?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor), IsMandatory = true)]
        public bool Optional
        {
            // Only an exact "Y" marks the item optional; a lowercase or missing value counts as
            // mandatory.
            get { return "Y".Equals(this["U_TORDENIA_OPTI"]) ? true : false; }
            set { this["U_TORDENIA_OPTI"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_OWORSTARTCOND.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_OWORSTARTCOND", "Prod. order start condition", SboFieldType.Alpha, 1, SboFieldSubType.None, IsMandatory = true, DefaultValue = "N", SboBOColumnConverterType = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaProdOrderStartConditionComponentConvertor))]
        public string OrderStartCondition
        {
            // The raw one-character code is returned as stored, not run through the converter
            // named in the attribute, so callers compare against the stored code. Convert.ToString
            // turns null into an empty string.
            get { return Convert.ToString(this["U_TORDENIA_OWORSTARTCOND"]); }
            set { this["U_TORDENIA_OWORSTARTCOND"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BBDO.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BBDO", "Best before date option", SboFieldType.Alpha, 1, SboFieldSubType.None, IsMandatory = true, DefaultValue = "D", SboBOColumnConverterType = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickProdBestBeforeDateOptionConvertor))]
        public TordeniaPickProdBestBeforeDateOption BestBeforeDateOption
        {
            get 
            { 
                // A new converter is made on each read and write so the property does not rely on
                // the converter the attribute declares; the stored one-letter code, "D" by
                // default, maps to the enum value.
                Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickProdBestBeforeDateOptionConvertor convertor
                    = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickProdBestBeforeDateOptionConvertor();
                // The cast fails with InvalidCastException if the converter returns anything other
                // than a TordeniaPickProdBestBeforeDateOption.
                return (TordeniaPickProdBestBeforeDateOption)convertor.ConvertColumnToBOProperty(this["U_TORDENIA_BBDO"]);
            }
            set 
            {
                Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickProdBestBeforeDateOptionConvertor convertor
                    = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaPickProdBestBeforeDateOptionConvertor();
                // The converter's result is stored as text because the column is a one-character
                // string field.
                this["U_TORDENIA_BBDO"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_APLU.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_APLU", "Allow to pick for line up?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowToPickForLineUp
        {
            // Only an exact "Y" allows picking for line up; null or any other value reads as
            // false.
            get { return "Y".Equals(this["U_TORDENIA_APLU"]) ? true : false; }
            set { this["U_TORDENIA_APLU"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_WENE.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_WENE", "Weighing needed?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool WeighingNeeded
        {
            // Only an exact "Y" means weighing is needed; null or any other value reads as false.
            get { return "Y".Equals(this["U_TORDENIA_WENE"]) ? true : false; }
            set { this["U_TORDENIA_WENE"] = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_WOBQ.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_WOBQ", "Weigh order batch quantity", SboFieldType.Numeric)]
        public int WeighOrderBatchQuantity
        {
            // Convert.ToInt32 gives 0 for a null column value and throws OverflowException for a
            // value outside the Int32 range.
            get { return Convert.ToInt32(this["U_TORDENIA_WOBQ"]); }
            set { this["U_TORDENIA_WOBQ"] = value; }
        }


        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAC1.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC1", "Batch attribute 1", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode1
        {
            // Convert.ToString turns null into an empty string, so an unset attribute code reads
            // as "" and never as null. The code is meant to match an entry in @TORDENIA_BATT.
            get { return Convert.ToString(this["U_TORDENIA_BAC1"]); }
            set { this["U_TORDENIA_BAC1"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAV1.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV1", "Batch attribute value 1", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string BatchAttributeValue1
        {
            // The value pairs with BatchAttributeCode1 and is at most 254 characters; null reads
            // back as an empty string.
            get { return Convert.ToString(this["U_TORDENIA_BAV1"]); }
            set { this["U_TORDENIA_BAV1"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAC2.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC2", "Batch attribute 2", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode2
        {
            // Same pairing and null rule as attribute 1, here for BatchAttributeValue2.
            get { return Convert.ToString(this["U_TORDENIA_BAC2"]); }
            set { this["U_TORDENIA_BAC2"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAV2.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV2", "Batch attribute value 2", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string BatchAttributeValue2
        {
            get { return Convert.ToString(this["U_TORDENIA_BAV2"]); }
            set { this["U_TORDENIA_BAV2"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAC3.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC3", "Batch attribute 3", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode3
        {
            get { return Convert.ToString(this["U_TORDENIA_BAC3"]); }
            set { this["U_TORDENIA_BAC3"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of column U_TORDENIA_BAV3.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV3", "Batch attribute value 3", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string BatchAttributeValue3
        {
            get { return Convert.ToString(this["U_TORDENIA_BAV3"]); }
            set { this["U_TORDENIA_BAV3"] = value; }
        }

        #endregion
    }
}

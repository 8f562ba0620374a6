/*
 * Extends the purchase order and its line with user-defined fields, each read and written through
 * the object's string-keyed indexer under the same column name its attribute declares. The order
 * is typed over the line class so its lines expose these fields. Quantity and unit getters go
 * through Convert, while most text and base-reference getters go through
 * SboHelper.GetValueCanBeNull. The three base-reference setters skip null, so they never clear a
 * stored value.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Sbo.Logex.Data.Providers;
    using System;

    /// <summary>
    /// Generic argument of the order class below; each property maps to one line user field.
    /// </summary>
    public class TordeniaPurchaseOrderLine : SboPurchaseOrderLine
    {
        public TordeniaPurchaseOrderLine()
        { }

        [SboColumnDefinition("U_TORDENIA_IQTY"
                            , "Input quantity"
                            , SboFieldType.Float
                            , fieldSize: 0, fieldSubType: SboFieldSubType.Quantity)]
        public double InputQuantity
        {
            get { return Convert.ToDouble(this["U_TORDENIA_IQTY"]); }
            set { this["U_TORDENIA_IQTY"] = value; }
        }

        /// <summary>
        /// Kept as memo text of up to 254 characters, unlike the numeric QuantityUOM2 below.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PQY2"
                            , "Tordenia quantity uom2"
                            , SboFieldType.Memo
                            , 254)]
        public String TordeniaQuantityUOM2
        {
            // Convert.ToString turns a null field into an empty string, so this getter never
            // returns null, unlike the SboHelper-based getters further down.
            get { return Convert.ToString(this["U_TORDENIA_PQY2"]); }
            set { this["U_TORDENIA_PQY2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_QTY2"
                            , "Qty for uom2"
                            , SboFieldType.Float
                            , fieldSize: 0, fieldSubType: SboFieldSubType.Quantity)]
        public double QuantityUOM2
        {
            get { return Convert.ToDouble(this["U_TORDENIA_QTY2"]); }
            set { this["U_TORDENIA_QTY2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UOM2"
                            , "Uom 2"
                            , SboFieldType.Alpha
                            , 20)]
        public String Uom2
        {
            // Convert.ToString again, so an unset unit reads as an empty string.
            get { return Convert.ToString(this["U_TORDENIA_UOM2"]); }
            set { this["U_TORDENIA_UOM2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SULR"
                            , "Supplier line ref."
                            , SboFieldType.Alpha
                            , 40)]
        public string SupplierLineRef
        {
            // The indexer value is cast to string before GetValueCanBeNull, so the stored value
            // must be a string or null for the cast to succeed.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SULR"]); }
            set { this["U_TORDENIA_SULR"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_BBDT"
                            , "Best before date"
                            , SboFieldType.Memo
                            , 254)]
        public string BestBeforeDate
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BBDT"]); }
            set { this["U_TORDENIA_BBDT"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_BATC"
                            , "1st batch number"
                            , SboFieldType.Memo)]
        public string TordeniaBatchNumber1
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BATC"]); }
            set { this["U_TORDENIA_BATC"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_BAT2"
                            , "2nd batch number"
                            , SboFieldType.Memo)]
        public string TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BAT2"]); }
            set { this["U_TORDENIA_BAT2"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SENU"
                            , "TORDENIA Serial number"
                            , SboFieldType.Memo
                            , 254)]
        public string TordeniaSerialNumber
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SENU"]); }
            set { this["U_TORDENIA_SENU"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_BATY"
                            , "The tordenia base type"
                            , SboFieldType.Alpha
                            , 20)]
        public string TordeniaBaseType
        {
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_BATY"]); }
            // Assigning null writes nothing rather than clearing the field: setting X and then
            // null leaves X stored.
            set { if (value != null) this["U_TORDENIA_BATY"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_BAEN"
                            , "The tordenia base entry"
                            , SboFieldType.Numeric
                            , 11)]
        public int? TordeniaBaseEntry
        {
            // The unboxing cast to int needs the stored value to be a boxed Int32 before
            // GetValueCanBeNull receives it.
            get { return SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_BAEN"]); }
            // As with TordeniaBaseType, null writes nothing and the previous entry stays; only a
            // value with HasValue is unwrapped and stored.
            set { if (value.HasValue) this["U_TORDENIA_BAEN"] = value.Value; }
        }

        [SboColumnDefinition("U_TORDENIA_BALI"
                            , "The tordenia base line"
                            , SboFieldType.Numeric
                            , 11)]
        public int? TordeniaBaseLine
        {
            get { return SboHelper.GetValueCanBeNull((int)this["U_TORDENIA_BALI"]); }
            // Same rule as TordeniaBaseEntry: a null assignment leaves the stored base line
            // unchanged.
            set { if (value.HasValue) this["U_TORDENIA_BALI"] = value.Value; }
        }
    }

    /// <summary>
    /// Purchase order whose lines are typed as TordeniaPurchaseOrderLine so the line user fields are
    /// reachable.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaPurchaseOrderProvider), false)]
    public class TordeniaPurchaseOrder : SboPurchaseOrder<TordeniaPurchaseOrderLine>
    {
        /// <summary>
        /// Order-level flag in a one-character Alpha column defaulting to N, matching the two
        /// values the setter writes.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_INFC"
                            , "Is the order interfaced?"
                            , SboFieldType.Alpha
                            , 1
                            , DefaultValue = "N"
                            , SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsInterfaced
        {
            // Only the exact string Y reads as true; N, null, a lowercase y or any other content
            // all read as false.
            get { return "Y".Equals(this["U_TORDENIA_INFC"]) ? true : false; }
            // Writes Y or N, so a value set here reads back the same through the getter.
            set { this["U_TORDENIA_INFC"] = value ? "Y" : "N"; }
        }

        #region Constructor
        public TordeniaPurchaseOrder()
        { }

        #endregion

    }

}

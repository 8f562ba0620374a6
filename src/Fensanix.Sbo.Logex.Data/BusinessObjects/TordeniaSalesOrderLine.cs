namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Utilities;

    /// <summary>
    /// Represents Fensanix sales order line
    /// </summary>
    public class TordeniaSalesOrderLine : SboSalesOrderLine
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaSalesOrderLine()
            : base()
        {
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets supplier pallet number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SPNR", "Supplier pallet number",
            SboFieldType.Alpha, 100)]
        public string SupplierPalletNumber
        {
            get
            { return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_SPNR"]); }

            set
            { base["U_TORDENIA_SPNR"] = value; }
        }

        /// <summary>
        /// Gets or sets input quantity
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_IQTY", "Input quantity",
            SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double InputQuantity
        {
            get
            {
                return Convert.ToDouble(base["U_TORDENIA_IQTY"]);
            }

            set
            {
                base["U_TORDENIA_IQTY"] = value;
            }
        }

        /// <summary>
        /// Gets or sets TORDENIA uom
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PQY2", "Tordenia quantity uom2",
            SboFieldType.Memo, 254)]
        public string TordeniaQuantityUOM2
        {
            get
            {
                // Convert.ToString turns null into an empty string, so callers never see null
                // here.
                return Convert.ToString(base["U_TORDENIA_PQY2"]);
            }

            set
            {
                base["U_TORDENIA_PQY2"] = value;
            }
        }

        /// <summary>
        /// Gets or sets quantity for Uom 2
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QTY2", "Qty for uom2",
           SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double QuantityUOM2
        {
            get
            {
                return Convert.ToDouble(base["U_TORDENIA_QTY2"]);
            }

            set
            {
                base["U_TORDENIA_QTY2"] = value;
            }
        }

        /// <summary>
        /// Gets or sets UOM 2
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UOM2", "Uom 2",
            SboFieldType.Alpha, 20)]
        public string Uom2
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_UOM2"]);
            }

            set
            {
                base["U_TORDENIA_UOM2"] = value;
            }
        }

        /// <summary>
        /// Gets or sets UOM 2 to UOM factor
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_U2TU", "Uom2 to Uom factor",
           SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double Uom2ToUomFactor
        {
            get
            {
                // Factor between Uom2 and the base unit; for example 12 means one Uom2 equals 12
                // base units. A zero stored value reads as 0, so any division by it must be
                // guarded by the caller.
                return Convert.ToDouble(base["U_TORDENIA_U2TU"]);
            }

            set
            {
                base["U_TORDENIA_U2TU"] = value;
            }
        }

        /// <summary>
        /// Gets or sets allow multiple batches
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "Y", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AllowMultipleBatches
        {
            get
            {
                // Only Y counts as true, so an empty field reads as false even though the column
                // default is Y.
                return SboBooleanType.Y.Equals(this["U_TORDENIA_AMBA"]);
            }
            set
            {
                this["U_TORDENIA_AMBA"] = value ? SboBooleanType.Y : SboBooleanType.N;
            }
        }

        /// <summary>
        /// Gets or sets shipping quality option
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SQOP", "Shipping quality option",
            SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_SQOP")]
        public string ShippingQualityOption
        {
            get
            {
                // Empty values come back as null, unlike the batch attribute fields which return
                // an empty string.
                return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_SQOP"]);
            }

            set
            {
                base["U_TORDENIA_SQOP"] = value;
            }
        }

        /// <summary>
        /// Gets or sets packaging type quantity
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PATQ", "Packaging type quantity",
           SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double PackagingTypeQuantity
        {
            get
            {
                return Convert.ToDouble(base["U_TORDENIA_PATQ"]);
            }

            set
            {
                base["U_TORDENIA_PATQ"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the stock quantities, as the delivery line keeps them
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
        public string TordeniaQuantity
        {
            get { return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_QUAN"]); }
            set { base["U_TORDENIA_QUAN"] = value; }
        }

        /// <summary>
        /// Gets or sets the 1st batch numbers
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BATC", "1st batch number", SboFieldType.Memo)]
        public string TordeniaBatchNumber1
        {
            get { return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_BATC"]); }
            set { base["U_TORDENIA_BATC"] = value; }
        }

        /// <summary>
        /// Gets or sets the 2nd batch numbers
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Memo)]
        public string TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_BAT2"]); }
            set { base["U_TORDENIA_BAT2"] = value; }
        }

        /// <summary>
        /// Gets or sets the best before dates
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public string BestBeforeDate
        {
            get { return SboHelper.GetValueCanBeNull((string)base["U_TORDENIA_BBDT"]); }
            set { base["U_TORDENIA_BBDT"] = value; }
        }

        /// <summary>
        /// Gets or sets the packaging type
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PATY", "Packaging type",
            SboFieldType.Alpha, 20)]
        public string PackagingType
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_PATY"]);
            }

            set
            {
                base["U_TORDENIA_PATY"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute code 1
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC1", "Batch attribute 1",
           SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode1
        {
            get
            {
                // Each code links to the batch attribute table; codes 1 to 3 pair with values 1 to
                // 3 by number.
                return Convert.ToString(base["U_TORDENIA_BAC1"]);
            }

            set
            {
                base["U_TORDENIA_BAC1"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute value 1
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV1", "Batch attribute value 1",
           SboFieldType.Alpha, 254)]
        public string BatchAttributeValue1
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_BAV1"]);
            }

            set
            {
                base["U_TORDENIA_BAV1"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute code 2
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC2", "Batch attribute 2",
           SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode2
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_BAC2"]);
            }

            set
            {
                base["U_TORDENIA_BAC2"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute value 2
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV2", "Batch attribute value 2",
           SboFieldType.Alpha, 254)]
        public string BatchAttributeValue2
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_BAV2"]);
            }

            set
            {
                base["U_TORDENIA_BAV2"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute code 3
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAC3", "Batch attribute 3",
           SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_BATT")]
        public string BatchAttributeCode3
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_BAC3"]);
            }

            set
            {
                base["U_TORDENIA_BAC3"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch attribute value 3
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAV3", "Batch attribute value 3",
           SboFieldType.Alpha, 254)]
        public string BatchAttributeValue3
        {
            get
            {
                return Convert.ToString(base["U_TORDENIA_BAV3"]);
            }

            set
            {
                base["U_TORDENIA_BAV3"] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether Minimum Quantiy Uom 2 is required?
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_MQU2", "Minimum quantity uom 2 required?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool MinimumQuantityUom2Required
        {
            get
            {
                // Same Y-only rule as the other flags; the column default is N.
                return SboBooleanType.Y.Equals(this["U_TORDENIA_MQU2"]);
            }
            set
            {
                this["U_TORDENIA_MQU2"] = value ? SboBooleanType.Y : SboBooleanType.N;
            }
        }

        /// <summary>
        /// Gets or sets free stock quantity
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_FREE", "TORDENIA free stock",
            SboFieldType.Float, 0, SboFieldSubType.Quantity)]
        public double FreeStock
        {
            get
            { return Convert.ToDouble(base["U_TORDENIA_FREE"]); }

            set
            { base["U_TORDENIA_FREE"] = value; }
        }

        /// <summary>
        /// Gets or sets shelf life field (in days)
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SHLF", "Shelf life", SboFieldType.Numeric, 11)]
        public int ShelfLife
        {
            get
            {
                // Shelf life in days; an unset field reads as 0.
                return Convert.ToInt32(base["U_TORDENIA_SHLF"]);
            }

            set
            {
                base["U_TORDENIA_SHLF"] = value;
            }
        }
        #endregion
    }
}

using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Exctends the default SAP business object TordeniaProductionIssueLine
    /// </summary>
    public class TordeniaProductionIssueLine
        : SboProductionIssueLine
    {
        /// <summary>
        /// The default constructor
        /// </summary>
        public TordeniaProductionIssueLine()
            : base()
        { }

        /// <summary>
        /// Gets or sets the value of the Storage location code user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Storage location code user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_LOCO", "Storage location code", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String StorageLocationCode
        {
            get
            {
                // The column may be unset, so the helper is used rather than a cast; callers must
                // handle a null location code.
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_LOCO"]));
            }
            set
            {
                this["U_TORDENIA_LOCO"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Quality status code user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Quality status code user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String QualityStatusCode
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_QYSC"]));
            }
            set
            {
                this["U_TORDENIA_QYSC"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Ret.Items.Price(One) In Local Currency user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Ret.Items.Price(One) In Local Currency user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_RIPI", "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public Double ReturnableItemsPriceForOneItem
        {
            get
            {
                return Convert.ToDouble(this["U_TORDENIA_RIPI"]);
            }
            set
            {
                this["U_TORDENIA_RIPI"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Is logistic carrier? user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Is logistic carrier? user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_ISLC", "Is logistic carrier?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsLogisticCarrier
        {
            get
            {
                // Only an exact "Y" reads as true; "N", null, lower-case "y" or any other value
                // all read as false.
                return "Y".Equals(this["U_TORDENIA_ISLC"]) ? true : false;
            }
            set
            {
                // Writes the same "Y"/"N" pair the column definition and its default of "N" use,
                // so reads and writes stay symmetric.
                this["U_TORDENIA_ISLC"] = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Gets or sets the value of the Is waste? user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Is waste? user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_ISWA", "Is waste?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsWaste
        {
            get
            {
                // As with IsLogisticCarrier, anything other than an exact "Y" is treated as not
                // waste.
                return "Y".Equals(this["U_TORDENIA_ISWA"]) ? true : false;
            }
            set
            {
                this["U_TORDENIA_ISWA"] = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Gets or sets the value of the Tordenia quantity user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Tordenia quantity user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
        public String TordeniaQuantity
        {
            get
            {
                // The quantity is kept as text in a memo column, so callers parse it themselves
                // and must handle null.
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_QUAN"]));
            }
            set
            {
                this["U_TORDENIA_QUAN"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the 1st batch number user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the 1st batch number user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_BATC", "1st batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber1
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_BATC"]));
            }
            set
            {
                this["U_TORDENIA_BATC"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the 2nd batch number user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the 2nd batch number user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber2
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_BAT2"]));
            }
            set
            {
                this["U_TORDENIA_BAT2"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the Best before date user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Best before date user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String BestBeforeDate
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_BBDT"]));
            }
            set
            {
                this["U_TORDENIA_BBDT"] = value;
            }
        }

        /// <summary>
        /// Temporary field to hold luid's
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LUID", "LUID's", SboFieldType.Memo)]
        public String LogisticUnitIdentificationKey
        {
            get
            {
                // Several LUIDs may be held in this one memo text; the code does not parse them,
                // so the format is up to the callers.
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_LUID"]));
            }
            set
            {
                this["U_TORDENIA_LUID"] = value;
            }
        }

        /// <summary>
        /// The tordenia base type
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BATY", "The tordenia base type", SboFieldType.Alpha, 20, SboFieldSubType.None)]
        public String TordeniaBaseType
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_BATY"]));
            }
            set
            {
                // A null assignment is ignored, so once set, the base type cannot be cleared
                // through this property.
                if (value != null)
                {
                    this["U_TORDENIA_BATY"] = value;
                }
            }
        }

        /// <summary>
        /// The tordenia base entry
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAEN", "The tordenia base entry", SboFieldType.Numeric, 11, SboFieldSubType.None)]
        public Int32? TordeniaBaseEntry
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToInt32(this["U_TORDENIA_BAEN"]));
            }
            set
            {
                // Null is skipped rather than written, so assigning null leaves the previous base
                // entry in place.
                if (value != null)
                {
                    this["U_TORDENIA_BAEN"] = value.Value;
                }
            }
        }

        /// <summary>
        /// The tordenia base line
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BALI", "The tordenia base line", SboFieldType.Numeric, 11, SboFieldSubType.None)]
        public Int32? TordeniaBaseLine
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToInt32(this["U_TORDENIA_BALI"]));
            }
            set
            {
                // Same rule as TordeniaBaseEntry: null never clears the stored base line.
                if (value != null)
                {
                    this["U_TORDENIA_BALI"] = value.Value;
                }
            }
        }

        /// <summary>
        /// The tordenia serial number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SENU", "TORDENIA Serial number", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String TordeniaSerialNumber
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_SENU"]));
            }
            set
            {
                this["U_TORDENIA_SENU"] = value;
            }
        }

        /// <summary>
        /// The production batch
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PRDB", "The Production batch", SboFieldType.Numeric)]
        public int ProductionBatch
        {
            get
            {
                // An unset production batch reads as 0, so 0 cannot be told apart from no batch.
                return Convert.ToInt32(this["U_TORDENIA_PRDB"]);
            }
            set
            {
                this["U_TORDENIA_PRDB"] = value;
            }
        }
    }
}

using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Exctends the default SAP business object TordeniaProductionReceiptLine
    /// </summary>
    public class TordeniaProductionReceiptLine
        : SboProductionReceiptLine, ITordeniaProductionReceiptLine
    {
        /// <summary>
        /// The default constructor
        /// </summary>
        public TordeniaProductionReceiptLine()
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
                // May return null when the line has no storage location recorded.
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
                // A null or DBNull price converts to 0.
                return Convert.ToDouble(this["U_TORDENIA_RIPI"]);
            }
            set
            {
                this["U_TORDENIA_RIPI"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Production run user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Production run user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_PRDR", "The production run", SboFieldType.Numeric)]
        public int ProductionRun
        {
            get
            {
                // An unset production run reads as 0.
                return Convert.ToInt32(this["U_TORDENIA_PRDR"]);
            }
            set
            {
                this["U_TORDENIA_PRDR"] = value;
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
                // Only an exact "Y" counts as true; every other stored value reads as false.
                return "Y".Equals(this["U_TORDENIA_ISLC"]) ? true : false;
            }
            set
            {
                this["U_TORDENIA_ISLC"] = value ? "Y" : "N";
            }
        }

        /// <summary>
        /// Gets or sets the value of the Production document entry user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Production document entry user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_PRDE", "The PRD doc entry", SboFieldType.Numeric)]
        public Int32? ProductionOrderDocEntry
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToInt32(this["U_TORDENIA_PRDE"]));
            }
            set
            {
                // Unlike the base entry and base line setters, null here is written through, so
                // the production order link can be cleared.
                if (value != null)
                {
                    this["U_TORDENIA_PRDE"] = value.Value;
                }
                else
                {
                    // Null is stored explicitly so a previously linked production order entry is
                    // removed.
                    this["U_TORDENIA_PRDE"] = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the Production line number user field (UDF).
        /// </summary>
        /// <value>
        /// The value of the Production line number user field (UDF).
        /// </value>
        [SboColumnDefinition("U_TORDENIA_PRDL", "The PRD line num", SboFieldType.Numeric)]
        public Int32? ProductionOrderLineNum
        {
            get
            {
                return SboHelper.GetValueCanBeNull(Convert.ToInt32(this["U_TORDENIA_PRDL"]));
            }
            set
            {
                if (value != null)
                {
                    this["U_TORDENIA_PRDL"] = value.Value;
                }
                else
                {
                    // Clears the stored line number together with the document entry, so a stale
                    // order line cannot remain.
                    this["U_TORDENIA_PRDL"] = null;
                }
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
                return SboHelper.GetValueCanBeNull(Convert.ToString(this["U_TORDENIA_LUID"]));
            }
            set
            {
                this["U_TORDENIA_LUID"] = value;
            }
        }

        /// <summary>
        /// The tordenia base type.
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
                if (value != null)
                {
                    // Null is ignored, so the base type keeps its previous value.
                    this["U_TORDENIA_BATY"] = value;
                }
            }
        }

        /// <summary>
        /// The tordenia base entry.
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
                if (value != null)
                {
                    // Null leaves the old base entry untouched; on this class only the production
                    // order fields can be cleared.
                    this["U_TORDENIA_BAEN"] = value.Value;
                }
            }
        }

        /// <summary>
        /// The tordenia base line.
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
                if (value != null)
                {
                    // Null leaves the old base line untouched.
                    this["U_TORDENIA_BALI"] = value.Value;
                }
            }
        }

        /// <summary>
        /// The tordenia serial number.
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
        /// The production batch.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PRDB", "The Production batch", SboFieldType.Numeric)]
        public int ProductionBatch
        {
            get
            {
                // Reads 0 when the batch column is unset.
                return Convert.ToInt32(this["U_TORDENIA_PRDB"]);
            }
            set
            {
                this["U_TORDENIA_PRDB"] = value;
            }
        }

        /// <summary>
        /// Explicit interface member, so code working through ITordeniaProductionReceiptLine reads and
        /// writes the inherited document line Quantity.
        /// </summary>
        double ITordeniaProductionReceiptLine.Quantity
        {
            get
            {
                return this.Quantity;
            }
            set
            {
                this.Quantity = value;
            }
        }
    }
}

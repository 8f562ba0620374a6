/*
 * Adds user-defined columns to a purchase delivery line. Each property reads and writes its
 * U_TORDENIA_ column through the base indexer instead of a backing field. Most text columns are
 * read with a string cast and then passed through SboHelper.GetValueCanBeNull. The two flags are
 * stored as the strings "Y" or "N", and the returnable item price is stored as a double.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    ///<summary> Purchase Delivery Line Object </summary>
    public class TordeniaPurchaseDeliveryNoteLine : SboPurchaseDeliveryNoteLine
    {
        /// <summary>
        /// TordeniaPurchaseDeliveryNoteLine class constructor.
        /// </summary>
        public TordeniaPurchaseDeliveryNoteLine() : base()
        { }

        /// <summary> Storage Location Code </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_LOCO", "Storage location code", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String StorageLocationCode
        {
            get
            {
                // The cast needs the stored value to be a string or null; any other type throws
                // InvalidCastException before GetValueCanBeNull runs.
                return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_LOCO"]);
            }
            set
            {
                // The value is written as given, with no trimming and no length check against the
                // 254-character column definition.
                this["U_TORDENIA_LOCO"] = value;
            }
        }


        /// <summary> Best Before Date </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_BBDT", "Best before date", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String BestBeforeDate
        {
            get
            {
                // The date is kept as text, so nothing here parses or checks its format; callers
                // must interpret the string themselves.
                return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_BBDT"]);
            }
            set
            {
                this["U_TORDENIA_BBDT"] = value;
            }
        }

        /// <summary>
        /// LUID
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_LUID", "LUID's", SboFieldType.Memo)]
        public string LogisticUnitIdentificationKey   
        {
            // This column is declared as Memo with no explicit size, unlike the 254-length text
            // columns around it.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LUID"]); }
            set { this["U_TORDENIA_LUID"] = value; }
        }
        
        /// <summary>
        /// SSCC
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_SSCC", "SSCC's", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public string SSCC
        {
            // Unlike the neighbouring text properties, this getter returns the cast value directly
            // without GetValueCanBeNull, so it yields exactly what the indexer holds.
            get { return (string)this["U_TORDENIA_SSCC"]; }
            set { this["U_TORDENIA_SSCC"] = value; }
        }

        /// <summary> Quality Status Code </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String QualityStatusCode
        {
            get
            {
                return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_QYSC"]);
            }
            set
            {
                this["U_TORDENIA_QYSC"] = value;
            }
        }

        /// <summary>
        /// ReturnableItemsPriceForOneItem
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_RIPI", "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ReturnableItemsPriceForOneItem
        {
            get { return Convert.ToDouble(this["U_TORDENIA_RIPI"]); }
            // The double is stored as is; nothing here rounds it to price precision.
            set { this["U_TORDENIA_RIPI"] = value; }
        }

        /// <summary>
        /// Is logistic carrier?
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_ISLC", "Is logistic carrier?", SboFieldType.Alpha, 1,
            SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsLogisticCarrier
        {
            // Only an exact, case-sensitive "Y" gives true; "N", "y", null or any other value
            // reads as false.
            get { return "Y".Equals(this["U_TORDENIA_ISLC"]) ? true : false; }
            // Writes only "Y" or "N", which fits the one-character Alpha column and its "N"
            // default.
            set { this["U_TORDENIA_ISLC"] = value ? "Y" : "N"; }
        }

        /// <summary> Tordenia quantity </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
        public String TordeniaQuantity
        {
            // The quantity is stored as text rather than as a number, so any arithmetic needs the
            // caller to parse it first.
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_QUAN"]); }
            set { this["U_TORDENIA_QUAN"] = value; }
        }

        /// <summary> 1st batch number </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_BATC", "1st batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber1
        {
            // The first and second batch numbers are separate columns, so setting one leaves the
            // other unchanged.
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_BATC"]); }
            set { this["U_TORDENIA_BATC"] = value; }
        }

        /// <summary> 2nd batch number </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_BAT2"]); }
            set { this["U_TORDENIA_BAT2"] = value; }
        }

        /// <summary> TORDENIA Serial number </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_SENU", "TORDENIA Serial number", SboFieldType.Memo, 254, SboFieldSubType.None)]
        public String TordeniaSerialNumber
        {
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_SENU"]); }
            set { this["U_TORDENIA_SENU"] = value; }
        }

        /// <summary>
        /// Exclude from 3PL calculation?
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_EX3P",
            "Exclude from 3PL calculation?",
            SboFieldType.Alpha,
            1,
            SboFieldSubType.None,
            DefaultValue = "N",
            SboBOColumnConverterType = typeof(SboBooleanConvertor),
            IsMandatory = true)]
        public Boolean ExcludeFromThreePLCalculation
        {
            // Reads the same way as IsLogisticCarrier, so only "Y" is true. The attribute marks
            // this column as mandatory with a default of "N".
            get { return "Y".Equals(this["U_TORDENIA_EX3P"]) ? true : false; }
            set { this["U_TORDENIA_EX3P"] = value ? "Y" : "N"; }
        }

        /// <summary> Tordenia quantity uom 2</summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_PQY2", "Tordenia quantity uom2", SboFieldType.Memo)]
        public String TordeniaQuantityUOM2
        {
            // This is the quantity in the second unit of measure, kept as text like TordeniaQuantity.
            get { return SboHelper.GetValueCanBeNull((String)this["U_TORDENIA_PQY2"]); }
            set { this["U_TORDENIA_PQY2"] = value; }
        }
    }
}

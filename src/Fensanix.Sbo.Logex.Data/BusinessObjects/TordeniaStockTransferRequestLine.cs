/*
 * Adds typed properties for user fields to the stock transfer request line. Each property reads
 * and writes the base class indexer under a name from the nested FieldNames class, and the same
 * constant feeds the SboColumnDefinition attribute that describes the column. Getters differ in
 * how they turn a stored value into a result: some go through Convert, which maps a null field to
 * an empty string or zero, while others cast to string and hand the value to
 * SboHelper.GetValueCanBeNull. The class keeps no state of its own beyond what the indexer holds.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Fensanix wrapper class for SAP B1 stock transfer reqeust line.
    /// </summary>
    public class TordeniaStockTransferRequestLine : SboStockTransferRequestLine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaStockTransferRequestLine"/> class.
        /// </summary>
        public TordeniaStockTransferRequestLine()
        {
        }

        /// <summary>
        /// Fensanix column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_SLOC, "Source Storage location code", SboFieldType.Memo, 254)]
        public String SourceStorageLocationCode
        {
            // Convert.ToString gives an empty string rather than null when the field holds null,
            // so callers of this getter get "" for an unset source location.
            get { return Convert.ToString(this[FieldNames.U_TORDENIA_SLOC]); }
            // The setter writes the value straight through, null included, so what is read back
            // differs from what was written when null is assigned.
            set { this[FieldNames.U_TORDENIA_SLOC] = value; }
        }

        /// <summary>
        /// Fensanix column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_SQSC, "Source quality status code", SboFieldType.Memo, 254)]
        public String SourceQualityStatusCode
        {
            // Same Convert.ToString pattern as the source location: a null field reads as an empty
            // string.
            get { return Convert.ToString(this[FieldNames.U_TORDENIA_SQSC]); }
            set { this[FieldNames.U_TORDENIA_SQSC] = value; }
        }

        /// <summary>
        /// Fensanix column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_SLUI, "The source LUID", SboFieldType.Memo, 254)]
        public String SourceLogisticUnitIdentificationKey
        {
            get { return Convert.ToString(this[FieldNames.U_TORDENIA_SLUI]); }
            set { this[FieldNames.U_TORDENIA_SLUI] = value; }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BATY, "The tordenia base type", SboFieldType.Alpha, 20)]
        public String TordeniaBaseType
        {
            // The cast to string throws InvalidCastException if the field holds a non-string
            // object, while a null passes the cast and reaches the helper unchanged.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_BATY]); }
            set
            {
                // A null assignment is dropped and the previous value stays in the field, so this
                // property cannot be cleared by assigning null.
                if (value != null)
                {
                    this[FieldNames.U_TORDENIA_BATY] = value;
                }
            }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BAEN, "The tordenia base entry", SboFieldType.Numeric, 11)]
        public Int32? TordeniaBaseEntry
        {
            // Although the property is nullable, the getter goes through Convert.ToInt32, which
            // yields 0 for a null field, so reads return 0 rather than null; a stored "42" is
            // parsed to 42.
            get { return Convert.ToInt32(this[FieldNames.U_TORDENIA_BAEN]); }
            // The setter stores the nullable as given, so a null written here still reads back as
            // 0 through the getter above.
            set { this[FieldNames.U_TORDENIA_BAEN] = value; }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BALI, "The tordenia base line", SboFieldType.Numeric, 11)]
        public Int32 TordeniaBaseLine
        {
            // Convert.ToInt32 rounds a floating value to the nearest integer with halves going to
            // the even neighbour, so a stored 2.5 reads as 2 and 3.5 as 4.
            get { return Convert.ToInt32(this[FieldNames.U_TORDENIA_BALI]); }
            set { this[FieldNames.U_TORDENIA_BALI] = value; }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_LOCO, "Storage location code", SboFieldType.Memo, 254)]
        public String StorageLocationCode
        {
            // Same cast-then-helper read as TordeniaBaseType, but this setter has no null guard,
            // so null is written through.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_LOCO]); }
            set { this[FieldNames.U_TORDENIA_LOCO] = value; }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_QYSC, "Quality status code", SboFieldType.Memo, 254)]
        public String QualityStatusCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_QYSC]); }
            set { this[FieldNames.U_TORDENIA_QYSC] = value; }
        }

        /// <summary>
        /// Tordenia column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_RIPI, "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ReturnableItemsPriceForOneItem
        {
            get { return Convert.ToDouble(this[FieldNames.U_TORDENIA_RIPI]); }
            set { this[FieldNames.U_TORDENIA_RIPI] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_QUAN, "Tordenia quantity", SboFieldType.Memo)]
        public String TordeniaQuantity
        {
            // The quantity is kept as text in a memo field and the getter does no parsing, so
            // turning it into a number is left to callers.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_QUAN]); }
            set { this[FieldNames.U_TORDENIA_QUAN] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_PQY2, "Tordenia quantity uom2", SboFieldType.Memo)]
        public String TordeniaQuantityUOM2
        {
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_PQY2]); }
            set { this[FieldNames.U_TORDENIA_PQY2] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BATC, "1st batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber1
        {
            // The two batch number fields use separate user fields and are read independently,
            // each through the cast-then-helper pattern.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_BATC]); }
            set { this[FieldNames.U_TORDENIA_BATC] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BAT2, "2nd batch number", SboFieldType.Memo)]
        public String TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_BAT2]); }
            set { this[FieldNames.U_TORDENIA_BAT2] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_BBDT, "Best before date", SboFieldType.Memo, 254)]
        public String BestBeforeDate
        {
            // The best before date is stored as text rather than as a date type, so its format is
            // whatever the writer used; nothing here parses or checks it.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_BBDT]); }
            set { this[FieldNames.U_TORDENIA_BBDT] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_LUID, "LUID's", SboFieldType.Memo)]
        public String LogisticUnitIdentificationKey
        {
            // The memo field has no length given, unlike the 254 set on the other memo columns.
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_LUID]); }
            set { this[FieldNames.U_TORDENIA_LUID] = value; }
        }

        /// <summary>
        /// Tordenia column.
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_SENU, "TORDENIA Serial number", SboFieldType.Memo, 254)]
        public String TordeniaSerialNumber
        {
            get { return SboHelper.GetValueCanBeNull((string)this[FieldNames.U_TORDENIA_SENU]); }
            set { this[FieldNames.U_TORDENIA_SENU] = value; }
        }

        /// <summary>
        /// Fensanix column
        /// </summary>
        [SboColumnDefinition(FieldNames.U_TORDENIA_MLUI, "The master LUID", SboFieldType.Memo, 254)]
        public String MasterLogisticUnitIdentificationKey
        {
            // Like the source fields, this reads through Convert.ToString, so a null master LUID
            // comes back as an empty string, unlike the helper-based getters.
            get { return Convert.ToString(this[FieldNames.U_TORDENIA_MLUI]); }
            set { this[FieldNames.U_TORDENIA_MLUI] = value; }
        }

        /// <summary>
        /// Names of the user fields this line maps.
        /// </summary>
        private static class FieldNames
        {
            /// <summary>
            /// Attribute arguments must be compile-time constants, so these const names let each
            /// SboColumnDefinition and its indexer access share one spelling; each value equals its
            /// constant's name.
            /// </summary>
            public const string U_TORDENIA_BAEN = "U_TORDENIA_BAEN";
            public const string U_TORDENIA_BALI = "U_TORDENIA_BALI";
            public const string U_TORDENIA_BAT2 = "U_TORDENIA_BAT2";
            public const string U_TORDENIA_BATC = "U_TORDENIA_BATC";
            public const string U_TORDENIA_BATY = "U_TORDENIA_BATY";
            public const string U_TORDENIA_BBDT = "U_TORDENIA_BBDT";
            public const string U_TORDENIA_LOCO = "U_TORDENIA_LOCO";
            public const string U_TORDENIA_LUID = "U_TORDENIA_LUID";
            public const string U_TORDENIA_MLUI = "U_TORDENIA_MLUI";
            public const string U_TORDENIA_PQY2 = "U_TORDENIA_PQY2";
            public const string U_TORDENIA_QUAN = "U_TORDENIA_QUAN";
            public const string U_TORDENIA_QYSC = "U_TORDENIA_QYSC";
            public const string U_TORDENIA_RIPI = "U_TORDENIA_RIPI";
            public const string U_TORDENIA_SENU = "U_TORDENIA_SENU";
            public const string U_TORDENIA_SLOC = "U_TORDENIA_SLOC";
            public const string U_TORDENIA_SLUI = "U_TORDENIA_SLUI";
            public const string U_TORDENIA_SQSC = "U_TORDENIA_SQSC";
        }
    }
}

/*
 * Wraps an SAP Business One stock transfer (IStockTransfer from SAPbobsCOM) and its lines with
 * typed properties over user-defined fields, and each property reads and writes its field through
 * the base indexer this[...]. The header is built only through its protected internal constructor,
 * which hands the document and the new-document flag to SboStockTransfer.
 * TordeniaStockTransferLine is the generic argument, so the base class works with that line type.
 * The getters differ in how they read a missing value: some pass a string cast to
 * SboHelper.GetValueCanBeNull, some use Convert.ToString, and numeric ones use Convert calls.
 * Several setters skip the write when the value is null.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object wrapper for a Stock Transfer.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaStockTransferProvider), false)]
    public class TordeniaStockTransfer : SboStockTransfer<TordeniaStockTransferLine>
    {
        /// <summary>
        /// Initializes a new instance of this type based on the given IStockTransfer.
        /// </summary>
        /// <param name="doc">The stock transfer.</param>
        /// <param name="isNewDocument">If false a reference can be given. If false the doc must not be null.</param>
        [CLSCompliant(false)]
        protected internal TordeniaStockTransfer(IStockTransfer doc, bool isNewDocument) : base(doc, isNewDocument) { }

        /// <summary>
        /// The driver name
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DRNA", "The name of the driver", SboFieldType.Alpha, 100)]
        public string DriverName
        {
            // The string cast requires the stored field to be a string or null; the same
            // precondition holds for every getter of this form in both classes.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_DRNA"]); }
            // Writes the value as given, null included; nothing here checks it against the
            // 100-character length in the column definition.
            set { this["U_TORDENIA_DRNA"] = value; }
        }

        /// <summary>
        /// The license plate
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LIPL", "The license plate", SboFieldType.Alpha, 100, CanBeNull = true)]
        public string LicensePlate
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LIPL"]); }
            set { this["U_TORDENIA_LIPL"] = value; }
        }

        /// <summary>
        /// The trailer number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_TRNR", "The trailer number", SboFieldType.Alpha, 100, CanBeNull = true)]
        public string TrailerNumber
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_TRNR"]); }
            set { this["U_TORDENIA_TRNR"] = value; }
        }

        /// <summary>
        /// The return date
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_REDA", "Return date", SboFieldType.Date, CanBeNull = true)]
        public DateTime? ReturnDate
        {
            // Returns null unless the stored value is already a boxed DateTime. For example, a
            // null field or a date held as a string yields null and is not parsed.
            get { return this["U_TORDENIA_REDA"] is DateTime ? (DateTime?)Convert.ToDateTime(this["U_TORDENIA_REDA"]) : null; }
            // Assigning null passes a null object to the indexer, and a set value is passed boxed
            // as DateTime.
            set { this["U_TORDENIA_REDA"] = value; }
        }
    }

    /// <summary>
    /// Business object wrapper for a Stock Transfer document line.
    /// </summary>
    public class TordeniaStockTransferLine : SboStockTransferLine
    {

        ///<summary>
        /// The source storage location code
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_SLOC", "Source Storage location code", SboFieldType.Alpha, 254)]
        public string SourceStorageLocationCode
        {
            // Convert.ToString returns an empty string, not null, for a null field, so callers
            // must test for empty here. The same holds for SourceQualityStatusCode,
            // SourceLogisticUnitIdentificationKey and MasterLogisticUnitIdentificationKey.
            get { return Convert.ToString(this["U_TORDENIA_SLOC"]); }
            set { this["U_TORDENIA_SLOC"] = value; }
        }
        ///<summary>
        /// The source quality status code
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_SQSC", "Source quality status code", SboFieldType.Alpha, 254)]
        public string SourceQualityStatusCode
        {
            get { return Convert.ToString(this["U_TORDENIA_SQSC"]); }
            set { this["U_TORDENIA_SQSC"] = value; }
        }

        ///<summary>
        /// The source LUID
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_SLUI", "The source LUID", SboFieldType.Alpha, 254)]
        public string SourceLogisticUnitIdentificationKey
        {
            // Reads a null field as an empty string, the same way as SourceStorageLocationCode.
            get { return Convert.ToString(this["U_TORDENIA_SLUI"]); }
            set { this["U_TORDENIA_SLUI"] = value; }
        }

        /// <summary>
        /// The tordenia base type
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BATY", "The tordenia base type", SboFieldType.Alpha, 20)]
        public string TordeniaBaseType
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BATY"]); }
            // Null assignments are ignored and the earlier value stays. For example, setting "A"
            // and then null leaves "A" in the field.
            set { if(value != null) this["U_TORDENIA_BATY"] = value; }
        }

        /// <summary>
        /// The tordenia base entry
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAEN", "The tordenia base entry", SboFieldType.Numeric, 11)]
        public int? TordeniaBaseEntry
        {
            get { return Convert.ToInt32(this["U_TORDENIA_BAEN"]); }
            set { this["U_TORDENIA_BAEN"] = value; }
        }

        /// <summary>
        /// The tordenia base line
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BALI", "The tordenia base line", SboFieldType.Numeric, 11)]
        public int TordeniaBaseLine
        {
            // Convert.ToInt32 reads a null field as 0, so an unset base line and a base line of 0
            // read the same.
            get { return Convert.ToInt32(this["U_TORDENIA_BALI"]); }
            set { this["U_TORDENIA_BALI"] = value; }
        }

        ///<summary>
        /// The storage location code
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_LOCO", "Storage location code", SboFieldType.Alpha, 254)]
        public string StorageLocationCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LOCO"]); }
            set { this["U_TORDENIA_LOCO"] = value; }
        }
        ///<summary>
        /// The quality status code
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Alpha, 254)]
        public string QualityStatusCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QYSC"]); }
            set { this["U_TORDENIA_QYSC"] = value; }
        }

        /// <summary>
        /// The returnable items price for one item
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RIPI", "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ReturnableItemsPriceForOneItem
        {
            get { return Convert.ToDouble(this["U_TORDENIA_RIPI"]); }
            set { this["U_TORDENIA_RIPI"] = value; }
        }

        /// <summary>
        /// The tordenia quantity (UOM1)
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Alpha)]
        public string TordeniaQuantity
        {
            // The quantity sits in an alpha column and is returned as the stored text, not parsed
            // as a number; the UOM2 quantity below is read the same way.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]); }
            set { this["U_TORDENIA_QUAN"] = value; }
        }

        /// <summary>
        /// The tordenia quantity (UOM2)
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PQY2", "Tordenia quantity uom2", SboFieldType.Alpha)]
        public string TordeniaQuantityUOM2
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_PQY2"]); }
            set { this["U_TORDENIA_PQY2"] = value; }
        }

        ///<summary>
        /// The batch number
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_BATC", "1st batch number", SboFieldType.Alpha)]
        public string TordeniaBatchNumber1
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BATC"]); }
            set { this["U_TORDENIA_BATC"] = value; }
        }

        ///<summary>
        /// The batch number
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Alpha)]
        public string TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BAT2"]); }
            set { this["U_TORDENIA_BAT2"] = value; }
        }

        ///<summary>
        /// Best before date
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Alpha, 254)]
        public string BestBeforeDate
        {
            // Returned as stored text from an alpha column of up to 254 characters, not as a
            // DateTime as with ReturnDate on the header.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BBDT"]); }
            set { this["U_TORDENIA_BBDT"] = value; }
        }

        ///<summary>
        /// LUID's
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_LUID", "LUID's", SboFieldType.Alpha)]
        public string LogisticUnitIdentificationKey
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LUID"]); }
            set { this["U_TORDENIA_LUID"] = value; }
        }

        ///<summary>
        /// The serial number
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_SENU", "TORDENIA Serial number", SboFieldType.Alpha, 254)]
        public string TordeniaSerialNumber
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SENU"]); }
            set { this["U_TORDENIA_SENU"] = value; }
        }

        ///<summary>
        /// The master LUID
        ///</summary>
        [SboColumnDefinition("U_TORDENIA_MLUI", "The master LUID", SboFieldType.Alpha, 254)]
        public string MasterLogisticUnitIdentificationKey
        {
            // As with the other Convert.ToString getters, a null field reads as an empty string.
            get { return Convert.ToString(this["U_TORDENIA_MLUI"]); }
            set { this["U_TORDENIA_MLUI"] = value; }
        }

        /// <summary>
        /// The reason code.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RSNC", "Reason code. Reference to TORDENIA_REAS.Code.", SboFieldType.Alpha, 8)]
        public string ReasonCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_RSNC"]); }
            set
            {
                // Skips the write only when both the current value, read back through the getter,
                // and the new value are null. For example, null over null writes nothing, null
                // over "R1" writes null, and "R1" over null writes "R1".
                if (ReasonCode != null || value != null)
                    this["U_TORDENIA_RSNC"] = value;
            }
        }

        /// <summary>
        /// The reason's extra information.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UFTX", "The reason's extra information", SboFieldType.Alpha, 254)]
        public string ReasonFreeText
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_UFTX"]); }
            set
            {
                // Same guard as ReasonCode: every set first reads the current value, and only null
                // over null is skipped.
                if (ReasonFreeText != null || value != null)
                    this["U_TORDENIA_UFTX"] = value;
            }
        }


        /// <summary>
        /// The reason location code
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RLCO", "The reason location code", SboFieldType.Alpha, 50)]
        public string ReasonLocationCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_RLCO"]); }
            set
            {
                // Same null-over-null guard as ReasonCode and ReasonFreeText, so assigning null to
                // an unset field leaves it untouched.
                if (ReasonLocationCode != null || value != null)
                    this["U_TORDENIA_RLCO"] = value;
            }
        }
    }
}

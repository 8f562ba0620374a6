using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    #region Business Object Item

    /// <summary>
    /// SAP business object class for sales return document item.
    /// Derived class from <see cref="SboSalesReturnLine"/> class.
    /// </summary>
    public class TordeniaSalesReturnLine : SboSalesReturnLine
    {
        #region Constructor

        /// <summary>
        /// Creates an empty <see cref="TordeniaSalesReturnLine"/> instance and initializes column values to default.
        /// </summary>
        [System.CLSCompliant(false)]
        public TordeniaSalesReturnLine()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the U_TORDENIA_LOCO (storage location code).
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LOCO", "Storage location code", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string StorageLocationCode
        {
            // The string cast throws if the column holds something that is not a string;
            // GetValueCanBeNull decides whether an empty value comes back as null.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LOCO"]); }
            set { this["U_TORDENIA_LOCO"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_QYSC (quality status code)
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QYSC", "Quality status code", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string QualityStatusCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QYSC"]); }
            set { this["U_TORDENIA_QYSC"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_RIPI (ret.items.price)
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RIPI", "Ret.Items.Price", SboFieldType.Float, 0, SboFieldSubType.Price)]
        public double ReturnableItemsPriceForOneItem
        {
            // A null price column reads as 0.
            get { return Convert.ToDouble(this["U_TORDENIA_RIPI"]); }
            set { this["U_TORDENIA_RIPI"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_RSNC (reason for the return).
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RSNC", "Reason code. Reference to TORDENIA_REAS.Code.", SboFieldType.Alpha, 8, SboFieldSubType.None)]
        public string ReasonCode
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_RSNC"]); }
            // The write is skipped only when both the old and the new value are null; clearing a
            // set code is still written.
            set { if (ReasonCode != null || value != null) this["U_TORDENIA_RSNC"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_UFTX (user can type info for the return reason).
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UFTX", "The reason's extra information", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string ReasonFreeText
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_UFTX"]); }
            // Same guard as ReasonCode: only a null-over-null write is skipped.
            set { if (ReasonFreeText != null || value != null) this["U_TORDENIA_UFTX"] = value; }
        }

        /// <summary>
        /// Gets or sets the upmx quantity
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Alpha)]
        public string TordeniaQuantity
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]); }
            set { this["U_TORDENIA_QUAN"] = value; }
        }

        /// <summary>
        /// Gets or sets the 1st batch number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BATC", "1st batch number", SboFieldType.Alpha)]
        public string TordeniaBatchNumber1
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BATC"]); }
            set { this["U_TORDENIA_BATC"] = value; }
        }

        /// <summary>
        /// Gets or sets the 2nd batch number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BAT2", "2nd batch number", SboFieldType.Alpha)]
        public string TordeniaBatchNumber2
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BAT2"]); }
            set { this["U_TORDENIA_BAT2"] = value; }
        }

        /// <summary>
        /// Gets or sets the best before date
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_BBDT", "Best before date", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string BestBeforeDate
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_BBDT"]); }
            set { this["U_TORDENIA_BBDT"] = value; }
        }

        /// <summary>
        /// Gets or sets the LUID
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LUID", "LUID's", SboFieldType.Alpha)]
        public string LogisticUnitIdentificationKey
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_LUID"]); }
            set { this["U_TORDENIA_LUID"] = value; }
        }

        /// <summary>
        /// Gets or sets the upmx serial number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SENU", "TORDENIA Serial number", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string TordeniaSerialNumber
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SENU"]); }
            set { this["U_TORDENIA_SENU"] = value; }
        }
        #endregion
    }
    #endregion
}

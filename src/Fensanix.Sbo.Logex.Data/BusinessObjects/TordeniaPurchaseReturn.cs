using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    #region Business Object

    /// <summary>
    /// SAP business object class for purchase return document.
    /// Derived class from <see cref="SboPurchaseReturn"/> class.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaPurchaseReturnProvider), false)]
    public class TordeniaPurchaseReturn : SboPurchaseReturn<TordeniaPurchaseReturnLine>
    {
        #region Constructor

        /// <summary>
        /// Creates an empty <see cref="TordeniaPurchaseReturn"/> instance and initializes column values to default.
        /// </summary>
        public TordeniaPurchaseReturn()
            : base()
        {
        }
        #endregion
    }

    #endregion

    #region Business Object Item

    /// <summary>
    /// SAP business object class for purchase return document item.
    /// Derived class from <see cref="SboPurchaseReturnLine"/> class.
    /// </summary>
    public class TordeniaPurchaseReturnLine : SboPurchaseReturnLine
    {
        #region Constructor

        /// <summary>
        /// Creates an empty <see cref="TordeniaPurchaseReturnLine"/> instance and initializes column values to default.
        /// </summary>
        public TordeniaPurchaseReturnLine()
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
            // The string cast throws InvalidCastException if the column holds a value that is not
            // a string. GetValueCanBeNull decides whether an empty value is returned as null.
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
            get { return Convert.ToDouble(this["U_TORDENIA_RIPI"]); }
            set { this["U_TORDENIA_RIPI"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_RSNC (reason for the return).
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RSNC", "Reason code. Reference to TORDENIA_REAS.Code.", SboFieldType.Alpha, 8, SboFieldSubType.None)]
        public string ReasonCode
        {
            // Readers of this column may get null, so callers must check for null before using the
            // code.
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_RSNC"]); }
            // The write is skipped only when the current value and the new value are both null, so
            // the column is never set just to put null over null. Any other change, including
            // clearing a set code to null, is written. The column holds at most 8 characters.
            set { if (ReasonCode != null || value != null) this["U_TORDENIA_RSNC"] = value; }
        }

        /// <summary>
        /// Gets or sets the U_TORDENIA_UFTX (user can type info for the return reason).
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_UFTX", "The reason's extra information", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        public string ReasonFreeText
        {
            get { return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_UFTX"]); }
            // Same guard as ReasonCode: a null-over-null write is skipped, while a null that
            // clears existing text is still written.
            set { if (ReasonFreeText != null || value != null) this["U_TORDENIA_UFTX"] = value; }
        }

        /// <summary>
        /// Gets or sets the upmx quantity
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Alpha)]
        public string TordeniaQuantity
        {
            // The quantity is kept as text, not as a number; callers have to parse it themselves.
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
            // The best before date is kept as free text, so no date format is checked here.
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

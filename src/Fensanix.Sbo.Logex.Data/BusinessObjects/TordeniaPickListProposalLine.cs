using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents the BO for the pick list proposal lines.
    /// </summary>
    [SboTableDefinitionAttribute("TORDENIA_PLPL", TableDefType = typeof(TordeniaPickListProposalLineTable))]
    public class TordeniaPickListProposalLine : TordeniaDocumentLine
    {
        /// <summary>
        /// Nullable because a line need not reference transactional item info; the column is
        /// written as null when unset.
        /// </summary>
        private int? m_itemTransactionalInfoKey;
        /// <summary>
        /// Null when the proposed stock is not on a logistic unit.
        /// </summary>
        private int? m_LogisticUnitIdentificationKey;
        private string m_qualityStatusCode;
        /// <summary>
        /// Non-nullable enum with no initializer, so a new line starts at the enum's default member
        /// until set from the database or by CloneDetailsFrom.
        /// </summary>
        private TordeniaPickListProposalStockStatus m_fullStockStatus;
        private TordeniaPickListProposalStockStatus m_notExpiredStockStatus;
        private double m_pickListQuantity;
        private TordeniaInventoryLockingLevel m_invLockLevel;
        private bool m_forceBatch;
        private bool m_isSampleOrder;

        /// <summary>
        /// Public field, not a property, and carries no column attribute, so it is never read from
        /// or written to the table and is lost on reload.
        /// </summary>
        public double? QuantityForTempLock;

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPickListProposalLine"/> class.
        /// </summary>
        public TordeniaPickListProposalLine()
            : base()
        {

        }

        /// <summary>
        /// The item description.
        /// </summary>
        [SboColumnDefinitionAttribute("Dscription")]
        public new string ItemDescription
        {
            // Redeclared with "new" only to attach the "Dscription" column mapping; storage stays
            // in the base class.
            get { return base.ItemDescription; }
            // Setter is protected internal, so outside this assembly the description can only come
            // from loading or from CloneDetailsFrom.
            protected internal set { base.ItemDescription = value; }
        }

        /// <summary>
        /// Gets or sets the ItemTransactionalInfoKey.
        /// </summary>
        /// <value>The value of the ItemTransactionalInfoKey. </value>
        [SboColumnDefinitionAttribute("ItemTransactionalInfoKey")]
        public int? ItemTransactionalInfoKey
        {
            get { return this.m_itemTransactionalInfoKey; }
            set { this.m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Gets or sets the LogisticUnitIdentKey.
        /// </summary>
        /// <value>The value of the  <see cref="LogisticUnitIdentKey"/>. </value>
        [SboColumnDefinitionAttribute("LogUnitIdentKey")]
        public int? LogisticUnitIdentKey
        {
            get { return this.m_LogisticUnitIdentificationKey; }
            set { this.m_LogisticUnitIdentificationKey = value; }
        }

        /// <summary>
        /// Gets or sets the QualityStatusCode.
        /// The unique identifier if the item quality status (code).
        /// </summary>
        /// <value>The <see cref="QualityStatusCode"/> value. </value>
        [SboColumnDefinitionAttribute("QualityStatusCode")]
        public string QualityStatusCode
        {
            get { return this.m_qualityStatusCode; }
            set { this.m_qualityStatusCode = value; }
        }

        /// <summary>
        /// Gets or sets the FullStockStatus.
        /// </summary>
        /// <value>The <see cref="FullStockStatus "/> value. </value>
        [SboColumnDefinitionAttribute("FullStockStatus", SboBOColumnConverterType = typeof(TordeniaPickListProposalStockStatusConvertor), CanBeNull = false)]
        public TordeniaPickListProposalStockStatus FullStockStatus
        {
            get { return this.m_fullStockStatus; }
            // Protected internal setter: callers outside the assembly read the status but cannot
            // set it directly.
            protected internal set { this.m_fullStockStatus = value; }
        }

        /// <summary>
        /// Gets or sets the NotExpiredStockStatus.
        /// </summary>
        /// <value>The <see cref="NotExpiredStockStatus "/> value. </value>
        [SboColumnDefinitionAttribute("NotExpiredStockStatus", SboBOColumnConverterType = typeof(TordeniaPickListProposalStockStatusConvertor), CanBeNull = false)]
        public TordeniaPickListProposalStockStatus NotExpiredStockStatus
        {
            get { return this.m_notExpiredStockStatus; }
            protected internal set { this.m_notExpiredStockStatus = value; }
        }

        /// <summary>
        /// Gets or sets the PickListQuantity.
        /// </summary>
        /// <value>The <see cref="PickListQuantity"/> value. </value>
        [SboColumnDefinitionAttribute("PickListQuantity")]
        public double PickListQuantity
        {
            // A plain double with no rounding; comparisons against Quantity or OpenQuantity are
            // subject to floating point error.
            get { return this.m_pickListQuantity; }
            set { this.m_pickListQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the IsSampleOrder.
        /// </summary>
        /// <value>The <see cref="IsSampleOrder "/> value. </value>
        [SboColumnDefinitionAttribute("IsSampleOrder", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IsSampleOrder
        {
            get { return this.m_isSampleOrder; }
            set { m_isSampleOrder = value; }
        }

        /// <summary>
        /// CanBeNull = false means a value is always written, so the enum default lands in the
        /// column when nothing was assigned.
        /// </summary>
        [SboColumnDefinitionAttribute("InvLockLevel", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaInventoryLockingLevelConvertor))]
        public TordeniaInventoryLockingLevel InventoryLockingLevel
        {
            get { return this.m_invLockLevel; }
            set { this.m_invLockLevel = value; }
        }

        /// <summary>
        /// Gets or sets the ForceBatch.
        /// </summary>
        /// <value>The <see cref="ForceBatch "/> value. </value>
        [SboColumnDefinitionAttribute("ForceBatch", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool ForceBatch
        {
            get { return this.m_forceBatch; }
            set { this.m_forceBatch = value; }
        }

        /// <summary>
        /// Gets or sets the MinimumQuantityUom2Required.
        /// </summary>
        /// <value>The <see cref="MinimumQuantityUom2Required"/> value.</value>
        [SboColumnDefinitionAttribute("MinimumQuantityUom2Required", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool MinimumQuantityUom2Required { get; set; }

        /// <summary>
        /// Gets or sets the ListOfSerialNumbers.
        /// </summary>
        /// <value>The <see cref="ListOfSerialNumbers"/> value.</value>
        public Collection<SerialNumberInfo> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Sets the pick list line number.
        /// </summary>
        /// <param name="lineNum">The value for the line number.</param>
        public void SetLineNum(int lineNum)
        {
            // LineNum is set only through this method, which lets callers renumber proposal lines.
            this.LineNum = lineNum;
        }

        /// <summary>
        /// Cloning the TordeniaPickListProposalLine record from the income proposal line.
        /// </summary>
        /// <param name="otherLine">The income proposal line.</param>
        public void CloneDetailsFrom(TordeniaPickListProposalLine otherLine)
        {
            // LineNum, PickListQuantity, IsSampleOrder and QuantityForTempLock are not copied, so
            // the target keeps its own values for them.
            this.BaseType = otherLine.BaseType;
            this.BaseEntry = otherLine.BaseEntry;
            this.BaseLine = otherLine.BaseLine;
            this.ItemCode = otherLine.ItemCode;
            this.ItemDescription = otherLine.ItemDescription;
            this.ItemTransactionalInfoKey = otherLine.ItemTransactionalInfoKey;
            this.LogisticUnitIdentKey = otherLine.LogisticUnitIdentKey;
            this.QualityStatusCode = otherLine.QualityStatusCode;
            this.InventoryLockingLevel = otherLine.InventoryLockingLevel;
            this.Quantity = otherLine.Quantity;
            this.Uom = otherLine.Uom;
            this.QuantityPerUom = otherLine.QuantityPerUom;
            this.QuantityUom2 = otherLine.QuantityUom2;
            this.Uom2 = otherLine.Uom2;
            this.OpenQuantity = otherLine.OpenQuantity;
            this.OpenQuantityUom2 = otherLine.OpenQuantityUom2;
            this.FullStockStatus = otherLine.FullStockStatus;
            this.NotExpiredStockStatus = otherLine.NotExpiredStockStatus;
            this.LineStatus = otherLine.LineStatus;
            this.ForceBatch = otherLine.ForceBatch;
            this.MinimumQuantityUom2Required = otherLine.MinimumQuantityUom2Required;
            // The collection reference is shared, not copied; adding to or removing from it on one
            // line changes the other line as well.
            this.ListOfSerialNumbers = otherLine.ListOfSerialNumbers;
        }
    }
}

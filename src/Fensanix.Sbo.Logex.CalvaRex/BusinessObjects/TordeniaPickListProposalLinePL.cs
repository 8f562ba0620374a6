/*
 * Holds one line of a picklist proposal stored in the TORDENIA_PLPL table: the base document line
 * plus item tracking keys, quality status, two stock statuses, a picklist quantity, an inventory
 * lock level and several Y/N flags. Each mapped property wraps a backing field or auto-property,
 * and its SboColumnDefinition names the column and, for enums and booleans, the convertor between
 * the stored value and the property type. ListOfSerialNumbers and QuantityForTempLock have no
 * column attribute. CloneDetailsFrom copies another line's fields onto this one, and SetLineNum
 * sets the line number separately.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using PDataConvertors = Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects
{
    /// <summary>
    /// Maps onto the TORDENIA_PLPL table using the proposal line table definition, so every
    /// SboColumnDefinition name must match a column of that table.
    /// </summary>
    [SboTableDefinition( "TORDENIA_PLPL", TableDefType = typeof( TordeniaPickListProposalLineTable ) )]
    public class TordeniaPickListProposalLinePL : Foundation.Data.Sbo.BusinessObjects.TordeniaDocumentLine
    {
        #region Privates

        private int? m_itemTransactionalInfoKey;
        private int? m_LogisticUnitIdentificationKey;
        private string m_qualityStatusCode;
        private TordeniaPickListProposalStockStatus m_fullStockStatus;
        private TordeniaPickListProposalStockStatus m_notExpiredStockStatus;
        private double m_pickListQuantity;
        private TordeniaInventoryLockingLevel m_invLockLevel;
        private bool m_forceBatch;
        private bool m_isSampleOrder;
        #endregion

        public TordeniaPickListProposalLinePL()
        {

        }

        
        /// <summary>
        /// Hides the base ItemDescription with new so it can carry the Dscription column attribute.
        /// The value still lives in the base property, and the setter is narrowed to protected
        /// internal.
        /// </summary>
        [SboColumnDefinition("Dscription")]
        public new string ItemDescription
        {
            get
            {
                return base.ItemDescription;
            }
            protected internal set
            {
                base.ItemDescription = value;
            }
        }

        [SboColumnDefinition( "ItemTransactionalInfoKey" )]
        public int? ItemTransactionalInfoKey
        {
            get
            {
                return m_itemTransactionalInfoKey;
            }
            set
            {
                m_itemTransactionalInfoKey = value;
            }
        }

        [SboColumnDefinition( "LogUnitIdentKey" )]
        public int? LogisticUnitIdentKey
        {
            get
            {
                return m_LogisticUnitIdentificationKey;
            }
            set
            {
                m_LogisticUnitIdentificationKey = value;
            }
        }

        [SboColumnDefinition( "QualityStatusCode" )]
        public string QualityStatusCode
        {
            get
            {
                return m_qualityStatusCode;
            }
            set
            {
                m_qualityStatusCode = value;
            }
        }
        /// <summary>
        /// Read and written through the stock status convertor with CanBeNull = false. The setter
        /// is protected internal, as for NotExpiredStockStatus, so only code in this assembly or a
        /// derived class can set it.
        /// </summary>
        [SboColumnDefinition( "FullStockStatus", SboBOColumnConverterType = typeof( TordeniaPickListProposalStockStatusConvertor ), CanBeNull = false ) ]
        public TordeniaPickListProposalStockStatus FullStockStatus
        {
            get
            {
                return m_fullStockStatus;
            }
            protected internal set
            {
                m_fullStockStatus = value;
            }
        }

        [SboColumnDefinition( "NotExpiredStockStatus", SboBOColumnConverterType = typeof( TordeniaPickListProposalStockStatusConvertor ), CanBeNull = false ) ]
        public TordeniaPickListProposalStockStatus NotExpiredStockStatus
        {
            get
            {
                return m_notExpiredStockStatus;
            }
            protected internal set
            {
                m_notExpiredStockStatus = value;
            }
        }

        /// <summary>
        /// A plain double column that CloneDetailsFrom does not copy, so on a newly created line
        /// that receives a clone it stays 0.
        /// </summary>
        [SboColumnDefinition( "PickListQuantity" )]
        public double PickListQuantity
        {
            get
            {
                return m_pickListQuantity;
            }
            set
            {
                m_pickListQuantity = value;
            }
        }

        /// <summary>
        /// Uses TordeniaInventoryLockingLevelConvertor with CanBeNull = false. Unlike the two stock
        /// statuses, its setter is public.
        /// </summary>
        [SboColumnDefinition( "InvLockLevel", CanBeNull = false, SboBOColumnConverterType = typeof( TordeniaInventoryLockingLevelConvertor ) )]
        public TordeniaInventoryLockingLevel InventoryLockingLevel
        {
            get
            {
                return m_invLockLevel;
            }
            set
            {
                m_invLockLevel = value;
            }
        }

        /// <summary>
        /// Stored through SboBooleanConvertor with CanBeNull = false, as are IsSampleOrder and
        /// MinimumQuantityUom2Required.
        /// </summary>
        [SboColumnDefinition("ForceBatch", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool ForceBatch {
            get {
                return m_forceBatch;
            }
            set {
                m_forceBatch = value;
            }
        }

        [SboColumnDefinition( "IsSampleOrder", SboBOColumnConverterType = typeof( SboBooleanConvertor ), CanBeNull = false )]
        public bool IsSampleOrder
        {
            get
            {
                return m_isSampleOrder;
            }
            set
            {
                m_isSampleOrder = value;
            }
        }


        [SboColumnDefinition( "MinimumQuantityUom2Required", SboBOColumnConverterType = typeof( SboBooleanConvertor ), CanBeNull = false )]
        public bool MinimumQuantityUom2Required
        {
            get;
            set;
        }

        public Collection<SerialNumberInfo> ListOfSerialNumbers {
            get;
            set;
        }

        /// <summary>
        /// A public nullable field that starts as null; it is neither mapped to a column nor copied
        /// by CloneDetailsFrom.
        /// </summary>
        public double? QuantityForTempLock;

        /// <summary>
        /// CloneDetailsFrom does not copy LineNum, so a line filled from another keeps its own
        /// number until this is called.
        /// </summary>
        public void SetLineNum(int lineNum)
        {
            this.LineNum = lineNum;
        }

        /// <summary>
        /// Copies the base document references, item data, tracking keys, quantities and units in
        /// both measures, stock statuses, line status and two flags from otherLine. Among the
        /// members shown, it leaves out LineNum, PickListQuantity, IsSampleOrder and
        /// QuantityForTempLock. A null otherLine throws NullReferenceException on the first read.
        /// </summary>
        public void CloneDetailsFrom(TordeniaPickListProposalLinePL otherLine)
        {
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
            // This assigns the same collection reference, so adding or removing serial numbers on
            // either line changes both.
            this.ListOfSerialNumbers = otherLine.ListOfSerialNumbers;
        }
    }
}

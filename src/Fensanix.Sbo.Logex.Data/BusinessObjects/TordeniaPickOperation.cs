namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Class for Pick Operation record.
    /// </summary>
    [SboObjectType("TORDENIA_PIOP")]
    [SboTableDefinition("TORDENIA_PIOP")]
    [SboBusinessObject(typeof(TordeniaPickOperationProvider), true)]
    public class TordeniaPickOperation : TordeniaDataInternalKey
    {
        /// <summary>
        /// Nullable in the CLR type while the column is declared CanBeNull = false, so a null here
        /// can fail on save.
        /// </summary>
        private int? m_executedByUser;
        /// <summary>
        /// Setter is protected internal, so only this assembly or subclasses can change the
        /// operation type.
        /// </summary>
        private TordeniaPickOperationType m_pickOperationType;
        /// <summary>
        /// Required link to the pick list; the line number alone does not identify a line.
        /// </summary>
        private int m_pickListDocEntry;
        private int? m_pickListLineNum;
        /// <summary>
        /// Stays null until a stock transfer or goods departure has been created for the operation.
        /// </summary>
        private int? m_moveDocEntry;
        private int? m_moveLineNum;
        private string m_itemCode;
        private int? m_itri;
        /// <summary>
        /// Snapshot taken at operation time; it is not recalculated when the pick list changes
        /// later.
        /// </summary>
        private double? m_remainingQuantityToPick;
        /// <summary>
        /// Free-text column; the format of multiple codes is set by whoever writes it.
        /// </summary>
        private string m_suggestedLocationCodes;
        private string m_pickLocationCode;

        /// <summary>
        /// User the operation was executed by.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.ExecutedByUser), CanBeNull = false)]
        public int? ExecutedByUser
        {
            get { return this.m_executedByUser; }
            set { this.m_executedByUser = value; }
        }

        /// <summary>
        /// The type of operation.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.PickOperationType), CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaPickOperationTypeConvertor))]
        public TordeniaPickOperationType PickOperationType
        {
            get { return this.m_pickOperationType; }
            protected internal set { this.m_pickOperationType = value; }
        }

        /// <summary>
        /// Doc entry of the pick list the operation was executed for.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.PickListDocEntry), CanBeNull = false)]
        public int PickListDocEntry
        {
            get { return this.m_pickListDocEntry; }
            set { this.m_pickListDocEntry = value; }
        }

        /// <summary>
        /// Line number of the pick list the operation was executed for.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.PickListLineNum), CanBeNull = true)]
        public int? PickListLineNum
        {
            get { return this.m_pickListLineNum; }
            set { this.m_pickListLineNum = value; }
        }

        /// <summary>
        /// Doc entry of created stock transfer/goods departure.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.MoveDocEntry), CanBeNull = true)]
        public int? MoveDocEntry
        {
            get { return this.m_moveDocEntry; }
            set { this.m_moveDocEntry = value; }
        }

        /// <summary>
        /// Line number of created stock transfer/goods departure.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.MoveLineNum), CanBeNull = true)]
        public int? MoveLineNum
        {
            get { return this.m_moveLineNum; }
            set { this.m_moveLineNum = value; }
        }

        /// <summary>
        /// Item code of the picked item.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.ItemCode))]
        public string ItemCode
        {
            get { return this.m_itemCode; }
            set { this.m_itemCode = value; }
        }

        /// <summary>
        /// Item transaction info ID of the picked item.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.Itri), CanBeNull = true)]
        public int? Itri
        {
            get { return this.m_itri; }
            set { this.m_itri = value; }
        }

        /// <summary>
        /// Suggested location codes at the time of the operation.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.SuggestedLocationCodes), CanBeNull = true)]
        public string SuggestedLocationCodes
        {
            get { return this.m_suggestedLocationCodes; }
            set { this.m_suggestedLocationCodes = value; }
        }

        /// <summary>
        /// Location the pick operation was executed on.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.PickLocationCode), CanBeNull = true)]
        public string PickLocationCode
        {
            get { return this.m_pickLocationCode; }
            set { this.m_pickLocationCode = value; }
        }

        /// <summary>
        /// Remaining quantity to pick on the pick list line at the time of the operation.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.RemainingQuantityToPick), CanBeNull = true)]
        public double? RemainingQuantityToPick
        {
            get { return this.m_remainingQuantityToPick; }
            set { this.m_remainingQuantityToPick = value; }
        }

        /// <summary>
        /// User selected reason code.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.ReasonCode))]
        public string ReasonCode { get; set; }

        /// <summary>
        /// User filled free text reason.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.PickOperationTable.ReasonFreeText))]
        public string ReasonFreeText { get; set; }
    }
}

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Wave class.
    /// </summary>
    [SboObjectType("TORDENIA_WAVE")]
    [SboTableDefinition("TORDENIA_WAVE")]
    [SboBusinessObject(typeof(TordeniaWaveProvider), true)]
    public class TordeniaWave : TordeniaDataInternalKey
    {
        /// <summary>
        /// Persisted to the TORDENIA_WAVE table; column names come from DatabaseStructure.Wave via
        /// nameof, so renaming those members renames the columns.
        /// </summary>
        private string m_description;
        private int m_priority;
        /// <summary>
        /// Non-nullable; an unset due date saves as DateTime.MinValue.
        /// </summary>
        private DateTime m_dueDate;
        /// <summary>
        /// Null means the wave is not locked by anyone.
        /// </summary>
        private int? m_lockBy;
        /// <summary>
        /// Both boolean columns are stored via SboBooleanConvertor and are never null.
        /// </summary>
        private bool m_sameDelivery;
        /// <summary>
        /// Persisted through TordeniaDocumentStatusConvertor, not as the enum's integer.
        /// </summary>
        private TordeniaDocumentStatus m_docStatus;
        private bool m_itemLabelsPrinted;

        /// <summary>
        /// Wave description.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.Description))]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Wave document status.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.DocStatus), CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentStatusConvertor))]
        public TordeniaDocumentStatus DocStatus
        {
            get { return m_docStatus; }
            set { m_docStatus = value; }
        }

        /// <summary>
        /// Wave priority.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.Priority), CanBeNull = false)]
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Wave due date.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.DueDate), CanBeNull = false)]
        public DateTime DueDate
        {
            get { return m_dueDate; }
            set { m_dueDate = value; }
        }

        /// <summary>
        /// Wave lock by. 
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.LockedBy))]
        public int? LockedBy
        {
            get { return m_lockBy; }
            set { m_lockBy = value; }
        }

        /// <summary>
        /// Same delivery
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.SameDelivery), CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool SameDelivery
        {
            get { return m_sameDelivery; }
            set { m_sameDelivery = value; }
        }

        /// <summary>
        /// Item labels printed.
        /// </summary>
        [SboColumnDefinition(nameof(DatabaseStructure.Wave.ItemLabelsPrinted), CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool ItemLabelsPrinted
        {
            get { return m_itemLabelsPrinted; }
            set { m_itemLabelsPrinted = value; }
        }
    }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing of the completed cycle count.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaCycleCountProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    [SboObjectType("TORDENIA_CYCO")]
    [SboTableDefinition("TORDENIA_CYCO")]
    public class TordeniaCycleCount : TordeniaDataInternalKey
    {
        /// <summary>
        /// difference
        /// </summary>
        private double m_difference;
        /// <summary>
        /// This is required, so an unset difference is 0. SkippedCount is what tells a skipped
        /// count apart from a completed count with zero difference.
        /// </summary>
        [SboColumnDefinition("Difference", CanBeNull = false)]
        public double Difference
        {
            get { return m_difference; }
            set { m_difference = value; }
        }

        private bool m_skippedCount;
        /// <summary>
        /// skipped count
        /// </summary>
        [SboColumnDefinition("SkippedCount", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool SkippedCount
        {
            get { return m_skippedCount; }
            set { m_skippedCount = value; }
        }

        /// <summary>
        /// Storage location hierarchy code
        /// </summary>
        private string m_storageLocationCode;
        [SboColumnDefinition("StorLocCode")]
        public string StorageLocationCode
        {
            get { return m_storageLocationCode; }
            set { m_storageLocationCode = value; }
        }

        /// <summary>
        /// Type of the set other operation for the cycle count operation
        /// </summary>
        private TordeniaOtherOperationForCycleCountType m_otherOperationType;
        /// <summary>
        /// Stored in the BaseType column rather than one named after the property, and converted
        /// through TordeniaOtherOperationForCycleCountTypeConvertor. No CanBeNull rule is declared
        /// for it.
        /// </summary>
        [SboColumnDefinition("BaseType", SboBOColumnConverterType = typeof(TordeniaOtherOperationForCycleCountTypeConvertor))]
        public TordeniaOtherOperationForCycleCountType OtherOperationType
        {
            get { return m_otherOperationType; }
            set { m_otherOperationType = value; }
        }

        /// <summary>
        /// Cycle count type
        /// </summary>
        private string m_cycleCountType;
        [SboColumnDefinition("CycleCountType")]
        public string CycleCountType
        {
            get { return m_cycleCountType; }
            set { m_cycleCountType = value; }
        }

        /// <summary>
        /// Skip reason code
        /// </summary>
        [SboColumnDefinition("SkipReasonCode")]
        public string SkipReasonCode { get; set; }

        /// <summary>
        /// Skip reason free text
        /// </summary>
        private string m_skipReasonFreeText;
        /// <summary>
        /// SkipReasonCode and SkipReasonFreeText are both optional, and nothing in this class ties
        /// them to SkippedCount.
        /// </summary>
        [SboColumnDefinition("SkipReasonFreeText")]
        public string SkipReasonFreeText
        {
            get { return m_skipReasonFreeText; }
            set { m_skipReasonFreeText = value; }
        }
    }
}

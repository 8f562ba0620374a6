using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Cycle count log line.
    /// </summary>
    [SboTableDefinition("TORDENIA_CCLL", TableDefType = typeof(TordeniaCycleCountLogLineTable))]
    public class TordeniaCycleCountLogLine : TordeniaDocumentLine
    {
        /// <summary>
        /// Backing field so that the setter can freeze the line once it is Closed or Discarded.
        /// </summary>
        private TordeniaCycleCountLogLineStatusCodes m_status;

        public TordeniaCycleCountLogLine()
        {
        }

        /// <summary>
        /// Key of the cycle count log that the line belongs to. Following definition is readonly.
        /// </summary>
        [SboColumnDefinition("ParentKey", CanBeNull = true)]
        public int? ParentKey { get; set; }

        /// <summary>
        /// Batch number, accepted as either internal or supplier's.
        /// </summary>
        [SboColumnDefinition("BatchNumber", CanBeNull = true)]
        public string BatchNumber { get; set; }

        /// <summary>
        /// Internal batch number. For scanning.
        /// </summary>
        [SboColumnDefinition("InternalBatchNumber", CanBeNull = true)]
        public string BatchNumber2 { get; set; }

        /// <summary>
        /// Best before date of the batch.
        /// </summary>
        [SboColumnDefinition("BestBeforeDate", CanBeNull = true)]
        public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Stock quantity when locating.
        /// </summary>
        [SboColumnDefinition("CurrentStock", CanBeNull = false)]
        public double CurrentStock { get; set; }

        /// <summary>
        /// Stock quantity in UoM 2 when locating.
        /// </summary>
        [SboColumnDefinition("CurrentStockUom2", CanBeNull = true)]
        public double? CurrentStockInUom2 { get; set; }

        /// <summary>
        /// Handheld key.
        /// </summary>
        [SboColumnDefinition("DeviceID", CanBeNull = false)]
        public string DeviceID { get; set; }

        /// <summary>
        /// Stock quantity difference.
        /// </summary>
        [SboColumnDefinition("Difference", CanBeNull = false)]
        public double Difference { get; set; }

        /// <summary>
        /// Stock quantity difference in UoM2.
        /// </summary>
        [SboColumnDefinition("DifferenceUom2", CanBeNull = true)]
        public double? DifferenceInUom2 { get; set; }

        /// <summary>
        /// Status type information:
        /// O - Open; Line can be modified, closed, discarded or deleted.
        /// D - Discarded; Line can be modified.
        /// C - Closed; Line is ready and InventoryGenEntry can be performed.
        /// </summary>
        [SboColumnDefinition("Status", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaCycleCountLogLineStatusConvertor))]
        public TordeniaCycleCountLogLineStatusCodes Status
        {
            // The line status is read straight from the backing field.
            get
            {
                return m_status;
            }
            // After the line is Closed or Discarded, any new value is dropped silently. The
            // Discarded note above says a discarded line can still be modified; that applies to
            // other fields, not to this status.
            set
            {
                // Only the current value is tested, so an Open line can move into either final
                // status, and nothing can move it back out.
                if (m_status != TordeniaCycleCountLogLineStatusCodes.Closed && m_status != TordeniaCycleCountLogLineStatusCodes.Discarded)
                {
                    m_status = value;
                }
            }
        }

        /// <summary>
        /// Stock's quality status code.
        /// </summary>
        [SboColumnDefinition("QualityStatusCode", CanBeNull = false)]
        public string QualityStatusCode { get; set; }

        /// <summary>
        /// Stock's serial numbers.
        /// </summary>
        [SboColumnDefinition("SerialNumbers", CanBeNull = true)]
        public string SerialNumbers { get; set; }

        /// <summary>
        /// Stock's SSCC code.
        /// </summary>
        [SboColumnDefinition("SSCC", CanBeNull = true)]
        public string SSCC { get; set; }

        /// <summary>
        /// Defines what additional info is used to generate the inventory gen entry.
        /// Defines the items identification, batch handling, location (serialized container), quality status and target quantity.
        /// </summary>
        [SboColumnDefinition("ProcessedDifferences", CanBeNull = false)]
        public string ProcessedDifferences { get; set; }

        /// <summary>
        /// Defines what additional info is used to generate the inventory gen entry in UoM 2.
        /// Defines the items identification, batch handling, location (serialized container), quality status and target quantity in UoM 2.
        /// </summary>
        [SboColumnDefinition("ProcessedDifferencesUom2", CanBeNull = true)]
        public string ProcessedDifferencesInUom2 { get; set; }

        /// <summary>
        /// Overridden for SboColumnDefinition.
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public override double Quantity
        {
            // Stored quantity is always derived as counted stock plus difference, for example 10 +
            // (-3) = 7. Values set through the property are ignored when read here.
            get
            {
                return CurrentStock + Difference;
            }
            // A value written here goes to the base field only; this getter never reads it back,
            // so setting Quantity has no visible effect through this property.
            set
            {
                base.Quantity = value;
            }
        }

        /// <summary>
        /// Overridden for SboColumnDefinition.
        /// </summary>
        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public override double? QuantityUom2
        {
            // Missing UoM 2 values count as zero, so the result is never null even though the
            // column allows null. For example, null + 2 gives 2, and null + null gives 0.
            get
            {
                return CurrentStockInUom2.GetValueOrDefault() + DifferenceInUom2.GetValueOrDefault();
            }
            set
            {
                base.QuantityUom2 = value;
            }
        }
    }
}

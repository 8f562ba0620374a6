/*
 * Represents a reason code master data record in the TORDENIA_REAS table. It holds a sequence
 * number and boolean flags that mark the processes the reason applies to: picking, shipping, sales
 * and purchase returns, quality changes, purchase receipts, direct cycle counts, zone types,
 * containers and deviations from the standard process. A further flag says whether free text is
 * required. Every flag is a non-nullable column converted by SboBooleanConvertor, and
 * TordeniaReasonProvider is registered as the provider for the type.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_REAS")]
    [SboTableDefinition("TORDENIA_REAS")]
    [SboBusinessObject(typeof(TordeniaReasonProvider), true)]
    public class TordeniaReason : TordeniaUserTableMasterData
    {
        public TordeniaReason()
            : base()
        {
        }

        /// <summary>
        /// The property is a plain int, so it reads as 0 when never set.
        /// </summary>
        private int m_sequenceNumber;
        [SboColumnDefinition("SequenceNumber", CanBeNull = true)]
        public int SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        }

        private bool m_useForPicking;
        /// <summary>
        /// Each flag is a separate column, so one reason may have any combination of them set.
        /// </summary>
        [SboColumnDefinition("UseForPicking", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForPicking
        {
            get { return m_useForPicking; }
            set { m_useForPicking = value; }
        }

        private bool m_useForShipping;
        [SboColumnDefinition("UseForShipping", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForShipping
        {
            get { return m_useForShipping; }
            set { m_useForShipping = value; }
        }

        private bool m_useForSalesRetour;
        [SboColumnDefinition("UseForSalesRetour", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForSalesRetour
        {
            get { return m_useForSalesRetour; }
            set { m_useForSalesRetour = value; }
        }

        private bool m_useForPurchaseRetour;
        [SboColumnDefinition("UseForPurchaseRetour", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForPurchaseRetour
        {
            get { return m_useForPurchaseRetour; }
            set { m_useForPurchaseRetour = value; }
        }

        private bool m_useForQualityStatusChange;
        [SboColumnDefinition("UseForQualityStatusChange", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForQualityStatusChange
        {
            get { return m_useForQualityStatusChange; }
            set { m_useForQualityStatusChange = value; }
        }

        /// <summary>
        /// The auto-properties from here on map to columns the same way as the field-backed
        /// properties above.
        /// </summary>
        [SboColumnDefinition("UseForPurchaseReceipt", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForPurchaseReceipt { get; set; }

        [SboColumnDefinition("UseForDirectCycleCount", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForDirectCycleCount { get; set; }

        [SboColumnDefinition("UseForZoneType", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForZoneType { get; set; }

        [SboColumnDefinition("UseForContainer", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForContainer { get; set; }

        [SboColumnDefinition("UseWhenDeviatingFromStandardProcess", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseWhenDeviatingFromStandardProcess { get; set; }

        /// <summary>
        /// Like the other flags, this is false unless set.
        /// </summary>
        [SboColumnDefinition("RequiresFreeText", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool RequiresFreeText { get; set; }

        /// <summary>
        /// The only flag given an explicit FieldSize, of 1, for its column.
        /// </summary>
        [SboColumnDefinition("UseForQuality", CanBeNull = false, FieldSize = 1, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForQuality { get; set; }
    }
}

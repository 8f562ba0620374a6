/*
 * Describes the header of a container document, stored in TORDENIA_COHE. The header record is
 * handled by TordeniaContainerProvider, and the generic base class supplies the
 * TordeniaContainerLine rows. Every property is a plain get/set with no validation or derived
 * values. The column attributes alone set each column's name, whether it may be null and which
 * convertor encodes it. Column names come either from string literals or from shared XmlNames
 * constants. Because of that, changing one of those constants also renames the column mapped here.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Container header document whose lines are TordeniaContainerLine rows in TORDENIA_COLI.
    /// </summary>
    [SboObjectType("TORDENIA_COHE")]
    [SboTableDefinition("TORDENIA_COHE")]
    [SboBusinessObject(typeof(TordeniaContainerProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)] 
    public class TordeniaContainer : TordeniaBasicDocument<TordeniaContainerLine>
    {
        #region Fields
        private string m_containerCode;
        private string m_containerDescription;
        /// <summary>
        /// A non-nullable enum, so a new container starts at the enum's zero value until a status
        /// is assigned.
        /// </summary>
        private TordeniaContainerStatus m_containerStatus;
        /// <summary>
        /// Departure and arrival are set independently, and nothing in this class relates one to
        /// the other.
        /// </summary>
        private DateTime? m_estimatedDateOfDeparture;
        private DateTime? m_estimatedDateOfArrival;
        /// <summary>
        /// Capacity limits are plain doubles, so an unset limit reads as 0, not null.
        /// </summary>
        private double m_maxVolume;
        private TordeniaContainerType m_containerType;
        /// <summary>
        /// Unit codes are stored as int references; their meaning lies outside this class.
        /// </summary>
        private int m_unitCode;
        /// <summary>
        /// A unit reference kept apart from UnitCode, so weight can carry its own unit code
        /// independently of the other limits.
        /// </summary>
        private int m_weightUnitCode;
        private double m_maxWeight;
        /// <summary>
        /// No currency or unit field sits beside this limit in this class.
        /// </summary>
        private double m_maxPrice;
        #endregion

        #region Public Properties
        /// <summary>
        /// ContainerCode and VoyageDays are the only columns here declared CanBeNull = false. The
        /// setter itself still accepts null.
        /// </summary>
        [SboColumnDefinition("ContainerCode", CanBeNull = false)]
        public string ContainerCode
        {
            get { return m_containerCode; }
            set { m_containerCode = value; }
        }

        [SboColumnDefinition("ContainerDescription")]
        public string ContainerDescription
        {
            get { return m_containerDescription; }
            set { m_containerDescription = value; }
        }

        /// <summary>
        /// Status, type and delivery type go through their own convertors, so the stored column
        /// holds the converter's encoding, not the enum's numeric value.
        /// </summary>
        [SboColumnDefinition("ContainerStatus", SboBOColumnConverterType = typeof(TordeniaContainerStatusConvertor))]
        public TordeniaContainerStatus ContainerStatus
        {
            get { return m_containerStatus; }
            set { m_containerStatus = value; }
        }
        
        /// <summary>
        /// Unlike ContainerStatus, the column name comes from an XmlNames constant rather than a
        /// literal.
        /// </summary>
        [SboColumnDefinition(XmlNames.ContainerType, SboBOColumnConverterType = typeof(TordeniaContainerTypeConvertor))]
        public TordeniaContainerType ContainerType
        {
            get { return m_containerType; }
            set { m_containerType = value; }
        }

        /// <summary>
        /// Date columns explicitly allow null so unknown dates are stored empty instead of a
        /// default date.
        /// </summary>
        [SboColumnDefinition(XmlNames.EstimatedDateOfDeparture, CanBeNull = true)]
        public DateTime? EstimatedDateOfDeparture
        {
            get { return m_estimatedDateOfDeparture; }
            set { m_estimatedDateOfDeparture = value; }
        }

        [SboColumnDefinition(XmlNames.EstimatedDateOfArrival, CanBeNull = true)]
        public DateTime? EstimatedDateOfArrival
        {
            get { return m_estimatedDateOfArrival; }
            set { m_estimatedDateOfArrival = value; }
        }

        [SboColumnDefinition(XmlNames.MaxVolume)]
        public double MaxVolume
        {
            get { return m_maxVolume; }
            set { m_maxVolume = value; }
        }

        [SboColumnDefinition(XmlNames.UnitCode)]
        public int UnitCode
        {
            get { return m_unitCode; }
            set { m_unitCode = value; }
        }

        [SboColumnDefinition(XmlNames.WeightUnitCode)]
        public int WeightUnitCode
        {
            get { return m_weightUnitCode; }
            set { m_weightUnitCode = value; }
        }

        [SboColumnDefinition(XmlNames.MaxWeight)]
        public double MaxWeight
        {
            get { return m_maxWeight; }
            set { m_maxWeight = value; }
        }

        [SboColumnDefinition(XmlNames.MaxPrice)]
        public double MaxPrice
        {
            get { return m_maxPrice; }
            set { m_maxPrice = value; }
        }

        /// <summary>
        /// Auto-properties from here on have no backing field. They are still mapped purely by
        /// their column attributes, like the field-backed ones above.
        /// </summary>
        [SboColumnDefinition(XmlNames.CardCode)]
        public string CardCode { get; set; }

        [SboColumnDefinition("ExpeditionNumber")]
        public string ExpeditionNumber { get; set; }


        #region Loading Manifest

        /// <summary>
        /// A non-nullable int, so a manifest with no package count set stores 0.
        /// </summary>
        [SboColumnDefinition("NumberOfPackages")]
        public int NumberOfPackages { get; set; }

        /// <summary>
        /// Nullable, unlike NumberOfPackages which defaults to 0.
        /// </summary>
        [SboColumnDefinition("ShippingType")]
        public Int32? ShippingType { get; set; }

        [SboColumnDefinition(XmlNames.IncidentType)]
        public string IncidentType { get; set; }

        /// <summary>
        /// This enum is not nullable either, so an unset delivery type is its zero value passed
        /// through the convertor.
        /// </summary>
        [SboColumnDefinition(XmlNames.DeliveryType, SboBOColumnConverterType = typeof(TordeniaContainerDeliveryTypeConvertor))]
        public TordeniaContainerDeliveryType DeliveryType { get; set; }

        [SboColumnDefinition(XmlNames.PortOfOrigin)]
        public string PortOfOrigin { get; set; }

        [SboColumnDefinition(XmlNames.PortOfDestination)]
        public string PortOfDestination { get; set; }


        /// <summary>
        /// Kept as a free string with no convertor, unlike ContainerStatus, so any text is stored
        /// as given.
        /// </summary>
        [SboColumnDefinition(XmlNames.ShippingStatus)]
        public string ShippingStatus { get; set; }

        /// <summary>
        /// A separate date from EstimatedDateOfArrival. Each is stored in its own nullable column
        /// and neither is copied into the other.
        /// </summary>
        [SboColumnDefinition(XmlNames.ETAPort, CanBeNull = true)]
        public DateTime? ETAPort { get; set; }

        [SboColumnDefinition(XmlNames.ReportEmptyDate, CanBeNull = true)]
        public DateTime? ReportEmptyDate { get; set; }

        [SboColumnDefinition(XmlNames.ActualDehireDate, CanBeNull = true)]
        public DateTime? ActualDehireDate { get; set; }

        [SboColumnDefinition(XmlNames.ActualArrivalDateToPort, CanBeNull = true)]
        public DateTime? ActualArrivalDateToPort { get; set; }

        [SboColumnDefinition(XmlNames.ActualDeliveryDate, CanBeNull = true)]
        public DateTime? ActualDeliveryDate { get; set; }

        /// <summary>
        /// Non-null int, so an unset voyage length is stored as 0.
        /// </summary>
        [SboColumnDefinition(XmlNames.VoyageDays, CanBeNull = false)]
        public Int32 VoyageDays { get; set; }

        /// <summary>
        /// Marked CanBeNull = true explicitly, whereas the port and incident strings above leave
        /// nullability to the attribute's default.
        /// </summary>
        [SboColumnDefinition(XmlNames.BillOfLadingNumber, CanBeNull = true)]
        public string BillOfLadingNumber { get; set; }

        [SboColumnDefinition(XmlNames.PODReference, CanBeNull = true)]
        public string PODReference { get; set; }

        #endregion

        #endregion
    }
}

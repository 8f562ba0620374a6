/*
 * Keeps column names as compile-time string constants, each equal to its own identifier, so code
 * names a column through a checked symbol rather than a repeated literal.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Column names shared by the business objects that map their columns by these constants; each
    /// name is the column name as it stands in the table definition XML.
    /// </summary>
    internal static class XmlNames
    {
        /// <summary>
        /// Names are in ordinal order, upper case before lower case, which is why ETAPort precedes
        /// EstimatedDateOfArrival; keeping that order makes duplicates easy to spot.
        /// </summary>
        public const string ActualArrivalDateToPort = "ActualArrivalDateToPort";
        public const string ActualDehireDate = "ActualDehireDate";
        public const string ActualDeliveryDate = "ActualDeliveryDate";
        /// <summary>
        /// TordeniaTempInventoryLocking writes BaseEntry, BaseLine and BaseType as its own literals
        /// and does not read these constants, so editing a value here leaves its mapping unchanged.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string BillOfLadingNumber = "BillOfLadingNumber";
        /// <summary>
        /// CardCode also appears as a literal in TordeniaTempInventoryLocking, independent of this
        /// constant.
        /// </summary>
        public const string CardCode = "CardCode";
        public const string ContainerType = "ContainerType";
        public const string DeliveryType = "DeliveryType";
        public const string ETAPort = "ETAPort";
        public const string EstimatedDateOfArrival = "EstimatedDateOfArrival";
        public const string EstimatedDateOfDeparture = "EstimatedDateOfDeparture";
        public const string IncidentType = "IncidentType";
        public const string MaxPrice = "MaxPrice";
        public const string MaxVolume = "MaxVolume";
        public const string MaxWeight = "MaxWeight";
        public const string OpenQuantity = "OpenQuantity";
        public const string PODReference = "PODReference";
        public const string PortOfDestination = "PortOfDestination";
        public const string PortOfOrigin = "PortOfOrigin";
        public const string PutAwayZone = "PutAwayZone";
        public const string QualityLogOperationCode = "QualityLogOperationCode";
        public const string QualityLogOperationType = "QualityLogOperationType";
        public const string QuantityPerUom = "QuantityPerUom";
        public const string ReasonCode = "ReasonCode";
        public const string ReasonFreeText = "ReasonFreeText";
        public const string ReportEmptyDate = "ReportEmptyDate";
        public const string ReservationBaseEntry = "ReservationBaseEntry";
        public const string ReservationBaseType = "ReservationBaseType";
        public const string ShippingStatus = "ShippingStatus";
        public const string TordeniaWhsCode = "TordeniaWhsCode";
        public const string UnitCode = "UnitCode";
        public const string VoyageDays = "VoyageDays";
        /// <summary>
        /// Being const, each value is compiled into the code that uses it; as the class is
        /// internal, rebuilding this assembly picks up a changed value.
        /// </summary>
        public const string WeightUnitCode = "WeightUnitCode";
    }
}

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Tordenia Container business object definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocument2Table.Columns))]
    public class TordeniaContainerTable
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_COHE";

        /// <summary>
        /// The table description shown to the user.
        /// </summary>
        public const string DESCR = "Container header. This is a Fensanix basic document.";

        /// <summary>
        /// The archived table name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_COHE";

        /// <summary>
        /// The table definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_COHE"" objectName=""TordeniaContainer"" descr=""Container header. This is a Fensanix basic document."" archivable=""true""><inherits>TordeniaDocument2</inherits><columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" /><columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" /><columnDef name=""ContainerCode"" type=""NVARCHAR"" length=""50"" propertyName=""ContainerCode"" descr=""The Container Code"" /><columnDef name=""ContainerDescription"" type=""NVARCHAR"" length=""254"" propertyName=""ContainerDescription"" descr=""The Container Description"" /><columnDef name=""ContainerType"" type=""NVARCHAR"" length=""20"" propertyName=""ContainerType"" descr=""The type of container"" /><columnDef name=""ContainerStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""ContainerStatus"" descr=""The status of the container"" /><columnDef name=""EstimatedDateOfDeparture"" type=""TIMESTAMP"" nullable=""true"" propertyName=""EstimatedDateOfDeparture"" descr=""The estimated date of departure"" /><columnDef name=""EstimatedDateOfArrival"" type=""TIMESTAMP"" nullable=""true"" propertyName=""EstimatedDateOfArrival"" descr=""The estimated date of arrival"" /><columnDef name=""MaxVolume"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""MaxVolume"" descr=""The maximum volume of the container"" /><columnDef name=""UnitCode"" type=""INTEGER"" propertyName=""UnitCode"" descr=""The unit code of the volume of the container"" /><columnDef name=""MaxWeight"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""MaxWeight"" descr=""The maximum weight of the container"" /><columnDef name=""WeightUnitCode"" type=""INTEGER"" propertyName=""WeightUnitCode"" descr=""The weight unit code of the volume of the container"" /><columnDef name=""MaxPrice"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""MaxPrice"" descr=""The maximum price of the container"" /><columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" nullable=""true"" propertyName=""CardCode"" descr=""The card code. Reference to OCRD.CardCode"" /><columnDef name=""NumberOfPackages"" type=""INTEGER"" default=""0"" propertyName=""NumberOfPackages"" descr=""Number of packages"" /><columnDef name=""ShippingType"" type=""INTEGER"" nullable=""true"" propertyName=""ShippingType"" descr=""Shipping type. Reference to OSHP.TrnspCode"" /><columnDef name=""ExpeditionNumber"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ExpeditionNumber"" descr=""Expedition number"" /><columnDef name=""IncidentType"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""IncidentType"" descr=""Incident type. Reference to TORDENIA_REAS.Code"" /><columnDef name=""ShippingStatus"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ShippingStatus"" descr=""Shipping status. Reference to @TORDENIA_CSST.Code"" /><columnDef name=""PortOfOrigin"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""PortOfOrigin"" descr=""Port of origin. Reference to @TORDENIA_PORT.Code"" /><columnDef name=""PortOfDestination"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""PortOfDestination"" descr=""Port of destination. Reference to @TORDENIA_PORT.Code"" /><columnDef name=""DeliveryType"" type=""CHAR"" length=""1"" default=""N"" propertyName=""DeliveryType"" descr=""The delivery type. N - Normal, E - Express"" /><columnDef name=""ETAPort"" type=""TIMESTAMP"" nullable=""true"" propertyName=""ETAPort"" descr=""The estimated date at port"" /><columnDef name=""ReportEmptyDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""ReportEmptyDate"" descr=""The date the container was declared empty"" /><columnDef name=""ActualDehireDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""ActualDehireDate"" descr=""The date the container was dehired"" /><columnDef name=""BillOfLadingNumber"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""BillOfLadingNumber"" descr=""Bill of lading number."" /><columnDef name=""PODReference"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""PODReference"" descr=""Proof of delivery reference number."" /><columnDef name=""VoyageDays"" type=""INTEGER"" default=""0"" propertyName=""VoyageDays"" descr=""Number of days for the voyage."" /><columnDef name=""ActualArrivalDateToPort"" type=""TIMESTAMP"" nullable=""true"" propertyName=""ActualArrivalDateToPort"" descr=""The actual date of arrival to port."" /><columnDef name=""ActualDeliveryDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""ActualDeliveryDate"" descr=""The actual delivery date."" /><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""IncidentType"" to=""Code"" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDocument2Table);

        /// <summary>
        /// The Tordenia Container business object column definitions.
        /// </summary>
        public class Columns : TordeniaDocument2Table.Columns
        {
            /// <summary>
            /// Single-character status column with a default of O, where O means open and C means
            /// closed. Its length and default must match the DocStatus columnDef in TableDefXml.
            /// </summary>
            public class DocStatus
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DocStatus";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The document status. O - Open, C - Closed";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ObjType' information.
            /// </summary>
            public class ObjType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ObjType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ContainerCode' information.
            /// </summary>
            public class ContainerCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ContainerCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The Container Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ContainerDescription' information.
            /// </summary>
            public class ContainerDescription
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ContainerDescription";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The Container Description";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 254;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ContainerType' information.
            /// </summary>
            public class ContainerType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ContainerType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The type of container";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ContainerStatus' information.
            /// </summary>
            public class ContainerStatus
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ContainerStatus";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The status of the container";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'EstimatedDateOfDeparture' information.
            /// </summary>
            public class EstimatedDateOfDeparture
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "EstimatedDateOfDeparture";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The estimated date of departure";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'EstimatedDateOfArrival' information.
            /// </summary>
            public class EstimatedDateOfArrival
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "EstimatedDateOfArrival";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The estimated date of arrival";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'MaxVolume' information.
            /// </summary>
            public class MaxVolume
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "MaxVolume";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The maximum volume of the container";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'UnitCode' information.
            /// </summary>
            public class UnitCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UnitCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The unit code of the volume of the container";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'MaxWeight' information.
            /// </summary>
            public class MaxWeight
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "MaxWeight";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The maximum weight of the container";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'WeightUnitCode' information.
            /// </summary>
            public class WeightUnitCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "WeightUnitCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The weight unit code of the volume of the container";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'MaxPrice' information.
            /// </summary>
            public class MaxPrice
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "MaxPrice";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The maximum price of the container";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'CardCode' information.
            /// </summary>
            public class CardCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "CardCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The card code. Reference to OCRD.CardCode";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 15;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'NumberOfPackages' information.
            /// </summary>
            public class NumberOfPackages
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "NumberOfPackages";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Number of packages";

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ShippingType' information.
            /// </summary>
            public class ShippingType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ShippingType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Shipping type. Reference to OSHP.TrnspCode";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ExpeditionNumber' information.
            /// </summary>
            public class ExpeditionNumber
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ExpeditionNumber";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Expedition number";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'IncidentType' information.
            /// </summary>
            public class IncidentType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IncidentType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Incident type. Reference to TORDENIA_REAS.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ShippingStatus' information.
            /// </summary>
            public class ShippingStatus
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ShippingStatus";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Shipping status. Reference to @TORDENIA_CSST.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'PortOfOrigin' information.
            /// </summary>
            public class PortOfOrigin
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "PortOfOrigin";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Port of origin. Reference to @TORDENIA_PORT.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'PortOfDestination' information.
            /// </summary>
            public class PortOfDestination
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "PortOfDestination";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Port of destination. Reference to @TORDENIA_PORT.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'DeliveryType' information.
            /// </summary>
            public class DeliveryType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DeliveryType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The delivery type. N - Normal, E - Express";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ETAPort' information.
            /// </summary>
            public class ETAPort
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ETAPort";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The estimated date at port";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ReportEmptyDate' information.
            /// </summary>
            public class ReportEmptyDate
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ReportEmptyDate";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The date the container was declared empty";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ActualDehireDate' information.
            /// </summary>
            public class ActualDehireDate
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ActualDehireDate";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The date the container was dehired";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'BillOfLadingNumber' information.
            /// </summary>
            public class BillOfLadingNumber
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "BillOfLadingNumber";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Bill of lading number.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 254;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'PODReference' information.
            /// </summary>
            public class PODReference
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "PODReference";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Proof of delivery reference number.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 254;
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'VoyageDays' information.
            /// </summary>
            public class VoyageDays
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "VoyageDays";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Number of days for the voyage.";

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "0";
            }


            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ActualArrivalDateToPort' information.
            /// </summary>
            public class ActualArrivalDateToPort
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ActualArrivalDateToPort";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The actual date of arrival to port.";
            }

            /// <summary>
            /// The <see cref="TordeniaContainerTable"/> business object column 'ActualDeliveryDate' information.
            /// </summary>
            public class ActualDeliveryDate
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ActualDeliveryDate";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The actual delivery date.";
            }
        }
    }
}

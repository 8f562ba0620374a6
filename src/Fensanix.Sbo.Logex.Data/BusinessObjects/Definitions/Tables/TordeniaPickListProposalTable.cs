using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Picklist proposals
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentTable.Columns))]
    public class TordeniaPickListProposalTable
    {
        /// <summary>The table name</summary>
        public const string NAME = "TORDENIA_PLPH";

        /// <summary>The table description</summary>
        public const string DESCR = "List of picklist proposals";

        /// <summary>The archive table name</summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PLPH";

        /// <summary>The table definition as xml</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PLPH\" objectName=\"TordeniaPickListProposal\" descr=\"List of picklist proposals\" archivable=\"true\"><inherits>TordeniaDocument</inherits><columnDef name=\"ObjType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"ObjType\" descr=\"The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)\" /><columnDef name=\"DocStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"DocStatus\" descr=\"The document status. O - Open, C - Closed\" /><columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" propertyName=\"CardCode\" descr=\"Reference to OCRD.CardCode\" /><columnDef name=\"DestStorLocCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"DestinationStorageLocation\" descr=\"The storage location where the items have to be stored after picking/packing. Reference to TORDENIA_OSSL.Code\" /><columnDef name=\"ShipToCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ShipToCode\" descr=\"The address code where there the items have to be shipped to. This is copied from the sales order.\" /><columnDef name=\"ShipToAddress\" type=\"NVARCHAR\" length=\"255\" nullable=\"true\" propertyName=\"ShipToAddress\" descr=\"The address where there the items have to be shipped to. This is copied from the sales order.\" /><columnDef name=\"FullStockStatus\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"FullStockStatus\" descr=\"The inventory status of the items that are on the picklist proposal. N-Non of the items on the picklist proposal are in stock, P-Some of the items on the picklist proposal are in stock, A-All items on the picklist proposal are in stock.\" /><columnDef name=\"NotExpiredStockStatus\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"NotExpiredStockStatus\" descr=\"The inventory status of the items using the shelflife that are on the picklist proposal. N-Non of the items on the picklist proposal checking the shelflife are in stock, P-Some of the items on the picklist proposal checking the shelflife are in stock, A-All items on the picklist proposal checking the shelflife are in stock.\" /><columnDef name=\"DueDate\" type=\"TIMESTAMP\" propertyName=\"DueDate\" descr=\"The date the picklist proposal must be picked.\" /><columnDef name=\"PickPackRemarks\" type=\"NVARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"PickPackRemarks\" descr=\"Pick and pack remarks\" /><columnDef name=\"Remarks\" type=\"NVARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"Remarks\" descr=\"Remarks specific for this picklist proposal that are used internally\" /><columnDef name=\"RouteLineDocEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"RouteLineDocEntry\" descr=\"The route this picklist proposal belongs to. Reference to TORDENIA_RTHE.DocEntry\" /><columnDef name=\"RouteLineLineNum\" type=\"INTEGER\" nullable=\"true\" propertyName=\"RouteLineLineNum\" descr=\"The route line this picklist proposal belongs to. Reference to TORDENIA_RTLI.LineNum\" /><columnDef name=\"IsCustomerCollect\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsCustomerCollect\" descr=\"Is the customer collecting the goods\" /><columnDef name=\"PickListType\" type=\"NVARCHAR\" length=\"50\" default=\"S\" propertyName=\"PickListType\" descr=\"PickList type\" /><columnDef name=\"ShippingID\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ShippingID\" descr=\"Combined Shipping ID\" /><columnDef name=\"MoveToWarehouse\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"MoveToWarehouse\" descr=\"The destination warehouse for the move\" /><columnDef name=\"MoveToLocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"MoveToLocationCode\" descr=\"The destination location for the move\" /><columnDef name=\"PickObjType\" type=\"NVARCHAR\" length=\"20\" default=\"Sales\" propertyName=\"PickObjType\" descr=\"Pick object type\" /><columnDef name=\"CardName\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"CardName\" descr=\"Copy of OCRD.CardName\" /><foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"DestStorLocCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_RTLI\" flags=\"Default\"><column from=\"RouteLineDocEntry\" to=\"DocEntry\" /><column from=\"RouteLineLineNum\" to=\"LineNum\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSWH\" flags=\"Default\"><column from=\"MoveToWarehouse\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_OSEL\" flags=\"Default\"><column from=\"MoveToLocationCode\" to=\"Code\" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaPickListProposalTable() { }

        /// <summary>Pointer to the inherited class</summary>
        public static Type InheritedType = typeof(TordeniaDocumentTable);

        /// <summary>
        /// The list of columns in the picklist proposal table
        /// </summary>
        public class Columns : TordeniaDocumentTable.Columns
        {
            /// <summary>
            /// The columns of the <see cref="TordeniaPickListProposalTable" /> table
            /// </summary>
            public Columns() { }

            /// <summary>
            /// The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)
            /// </summary>
            public class ObjType
            {
                /// <summary>The column name</summary>
                public const string NAME = "ObjType";

                /// <summary>The column description</summary>
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The document status. O - Open, C - Closed
            /// </summary>
            public class DocStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "DocStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "The document status. O - Open, C - Closed";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// Reference to OCRD.CardCode
            /// </summary>
            public class CardCode
            {
                /// <summary>The column name</summary>
                public const string NAME = "CardCode";

                /// <summary>The column description</summary>
                public const string DESCR = "Reference to OCRD.CardCode";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 15;
            }

            /// <summary>
            /// The storage location where the items have to be stored after picking/packing. Reference to TORDENIA_OSSL.Code
            /// </summary>
            public class DestinationStorageLocation
            {
                /// <summary>The column name</summary>
                public const string NAME = "DestStorLocCode";

                /// <summary>The column description</summary>
                public const string DESCR = "The storage location where the items have to be stored after picking/packing. Reference to TORDENIA_OSSL.Code";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The address code where there the items have to be shipped to. This is copied from the sales order.
            /// </summary>
            public class ShipToCode
            {
                /// <summary>The column name</summary>
                public const string NAME = "ShipToCode";

                /// <summary>The column description</summary>
                public const string DESCR = "The address code where there the items have to be shipped to. This is copied from the sales order.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The address where there the items have to be shipped to. This is copied from the sales order.
            /// </summary>
            public class ShipToAddress
            {
                /// <summary>The column name</summary>
                public const string NAME = "ShipToAddress";

                /// <summary>The column description</summary>
                public const string DESCR = "The address where there the items have to be shipped to. This is copied from the sales order.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 255;
            }

            /// <summary>
            /// The inventory status of the items that are on the picklist proposal. N-Non of the items on the picklist proposal are in stock, P-Some of the items on the picklist proposal are in stock, A-All items on the picklist proposal are in stock.
            /// </summary>
            public class FullStockStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "FullStockStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "The inventory status of the items that are on the picklist proposal. N-Non of the items on the picklist proposal are in stock, P-Some of the items on the picklist proposal are in stock, A-All items on the picklist proposal are in stock.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The inventory status of the items using the shelflife that are on the picklist proposal. N-Non of the items on the picklist proposal checking the shelflife are in stock, P-Some of the items on the picklist proposal checking the shelflife are in stock, A-All items on the picklist proposal checking the shelflife are in stock.
            /// </summary>
            public class NotExpiredStockStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "NotExpiredStockStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "The inventory status of the items using the shelflife that are on the picklist proposal. N-Non of the items on the picklist proposal checking the shelflife are in stock, P-Some of the items on the picklist proposal checking the shelflife are in stock, A-All items on the picklist proposal checking the shelflife are in stock.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The date the picklist proposal must be picked.
            /// </summary>
            public class DueDate
            {
                /// <summary>The column name</summary>
                public const string NAME = "DueDate";

                /// <summary>The column description</summary>
                public const string DESCR = "The date the picklist proposal must be picked.";
            }

            /// <summary>
            /// Pick and pack remarks
            /// </summary>
            public class PickPackRemarks
            {
                /// <summary>The column name</summary>
                public const string NAME = "PickPackRemarks";

                /// <summary>The column description</summary>
                public const string DESCR = "Pick and pack remarks";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = -1;
            }

            /// <summary>
            /// Remarks specific for this picklist proposal that are used internally
            /// </summary>
            public class Remarks
            {
                /// <summary>The column name</summary>
                public const string NAME = "Remarks";

                /// <summary>The column description</summary>
                public const string DESCR = "Remarks specific for this picklist proposal that are used internally";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = -1;
            }

            /// <summary>
            /// The route this picklist proposal belongs to. Reference to TORDENIA_RTHE.DocEntry
            /// </summary>
            public class RouteLineDocEntry
            {
                /// <summary>The column name</summary>
                public const string NAME = "RouteLineDocEntry";

                /// <summary>The column description</summary>
                public const string DESCR = "The route this picklist proposal belongs to. Reference to TORDENIA_RTHE.DocEntry";
            }

            /// <summary>
            /// The route line this picklist proposal belongs to. Reference to TORDENIA_RTLI.LineNum
            /// </summary>
            public class RouteLineLineNum
            {
                /// <summary>The column name</summary>
                public const string NAME = "RouteLineLineNum";

                /// <summary>The column description</summary>
                public const string DESCR = "The route line this picklist proposal belongs to. Reference to TORDENIA_RTLI.LineNum";
            }

            /// <summary>
            /// Is the customer collecting the goods
            /// </summary>
            public class IsCustomerCollect
            {
                /// <summary>The column name</summary>
                public const string NAME = "IsCustomerCollect";

                /// <summary>The column description</summary>
                public const string DESCR = "Is the customer collecting the goods";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// PickList type
            /// </summary>
            public class PickListType
            {
                /// <summary>The column name</summary>
                public const string NAME = "PickListType";

                /// <summary>The column description</summary>
                public const string DESCR = "PickList type";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "S";
            }

            /// <summary>
            /// Combined Shipping ID
            /// </summary>
            public class ShippingID
            {
                /// <summary>The column name</summary>
                public const string NAME = "ShippingID";

                /// <summary>The column description</summary>
                public const string DESCR = "Combined Shipping ID";
            }

            /// <summary>
            /// The destination warehouse for the move
            /// </summary>
            public class MoveToWarehouse
            {
                /// <summary>The column name</summary>
                public const string NAME = "MoveToWarehouse";

                /// <summary>The column description</summary>
                public const string DESCR = "The destination warehouse for the move";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The destination location for the move
            /// </summary>
            public class MoveToLocationCode
            {
                /// <summary>The column name</summary>
                public const string NAME = "MoveToLocationCode";

                /// <summary>The column description</summary>
                public const string DESCR = "The destination location for the move";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Pick object type
            /// </summary>
            public class PickObjType
            {
                /// <summary>The column name</summary>
                public const string NAME = "PickObjType";

                /// <summary>The column description</summary>
                public const string DESCR = "Pick object type";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 20;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "Sales";
            }

            /// <summary>
            /// Copy of OCRD.CardName
            /// </summary>
            public class CardName
            {
                /// <summary>The column name</summary>
                public const string NAME = "CardName";

                /// <summary>The column description</summary>
                public const string DESCR = "Copy of OCRD.CardName";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 100;
            }
        }
    }
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The lines of the picklist proposals table for LogEx
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
    public class TordeniaPickListProposalLineTable
    {
        /// <summary>The table name</summary>
        public const string NAME = "TORDENIA_PLPL";
        
        /// <summary>The table description</summary>
        public const string DESCR = "The lines of the picklist proposals";

        /// <summary>The archive table name</summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PLPL";

        /// <summary>The table definition as xml</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PLPL\" objectName=\"TordeniaPickListProposalLine\" descr=\"The lines of the picklist proposals\" archivable=\"true\"><primaryKey clustered=\"false\" /><inherits>TordeniaDocumentLine</inherits><columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"BaseType\" descr=\"The type of the document this line is linking to.\" /><columnDef name=\"BaseEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseEntry\" descr=\"The docentry of the document this line is linking to.\" /><columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"The linenum of the document line this line is linking to.\" /><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemCode\" descr=\"The item code. Reference to OITM.ItemCode\" /><columnDef name=\"Dscription\" type=\"NVARCHAR\" length=\"200\" nullable=\"true\" propertyName=\"ItemDescription\" descr=\"The description of the item involved\" /><columnDef name=\"OpenQty\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"OpenQty\" descr=\"The quantity that is still open on the line\" /><columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"Quantity\" descr=\"Quantity of items measured in Uom\" /><columnDef name=\"Uom\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom\" descr=\"Unit-of-measurement for this entry\" /><columnDef name=\"QuantityPerUom\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityPerUom\" descr=\"Quantity of items per Uom\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" /><columnDef name=\"LineStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"LineStatus\" descr=\"Status of the line: O - Open, C - Closed\" /><columnDef name=\"LogUnitIdentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LogisticUnitIdentKey\" descr=\"The logistic unit that is reserved. Reference to TORDENIA_LUID.InternalKey\" /><columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"The quality status of the item that is reserved. Reference to TORDENIA_QYST.Code\" /><columnDef name=\"FullStockStatus\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"FullStockStatus\" descr=\"The inventory status of the item. N-Nothing of this item is in stock, P-Some of the items are in stock, A-All items are in stock.\" /><columnDef name=\"NotExpiredStockStatus\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"NotExpiredStockStatus\" descr=\"The inventory status checking the shelflife of the item. N-Nothing of this item checking the shelflife is in stock, P-Some of the items checking the shelflife are in stock, A-All items checking the shelflife are in stock.\" /><columnDef name=\"PickListQuantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"PickListQuantity\" descr=\"The quantity where a picklist is already for generated\" /><columnDef name=\"InvLockLevel\" type=\"CHAR\" length=\"1\" default=\"D\" propertyName=\"InvLockLevel\" descr=\"The level the inventory is locked. This level determs also the fields that are filled in. If you have locking on quality status level then the fields storage location, item transaction information key and logistic unit key will not be filled in. D - Detail locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey, logisticUnitKey and storageLocationCode; L - Logistic unit locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey and logisticUnitKey; B - Item transaction information key locking. Locking is done on itemCode, qualityStatusCode and itemTransInfoKey; Q - Quality locking. Locking is done on itemCode and qualityStatusCode\" /><columnDef name=\"SupplierPalletNumber\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"SupplierPalletNumber\" descr=\"Not used anymore\" /><columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"Quantity of items measured in Uom2\" /><columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"The secondary unit-of-measurement\" /><columnDef name=\"OpenQtyUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"OpenQtyUom2\" descr=\"The quantity that is still open on the line for the second UOM.\" /><columnDef name=\"ItemTransactionalInfoKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" /><columnDef name=\"ForceBatch\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"ForceBatch\" descr=\"Force to pick the proposed batch\" /><columnDef name=\"IsSampleOrder\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsSampleOrder\" descr=\"Is for a sample order\" /><columnDef name=\"MinimumQuantityUom2Required\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"MinimumQuantityUom2Required\" descr=\"Is a minimum quantity Uom2 required?\" /><foreignKey referencedTable=\"TORDENIA_PLPH\" flags=\"Default\"><column from=\"DocEntry\" to=\"DocEntry\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\"><column from=\"LogUnitIdentKey\" to=\"InternalKey\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\"><column from=\"ItemTransactionalInfoKey\" to=\"InternalKey\" /></foreignKey><index unique=\"true\"><column name=\"DocEntry\" /><column name=\"LineNum\" /></index><index><column name=\"BaseEntry\" /><column name=\"BaseLine\" /><includeColumn name=\"DocEntry\" /><includeColumn name=\"LineNum\" /></index></TableDefXml>";
        
        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaPickListProposalLineTable() { }

        /// <summary>Pointer to the inherited class</summary>
        public static Type InheritedType = typeof(TordeniaDocumentLineTable);

        /// <summary>
        /// The list of columns in the picklist proposals table
        /// </summary>
        public class Columns : TordeniaDocumentLineTable.Columns
        {
            /// <summary>
            /// The columns of the <see cref="TordeniaPickListProposalLineTable" /> table
            /// </summary>
            public Columns() { }

            /// <summary>
            /// The type of the document this line is linking to.
            /// </summary>
            public class BaseType
            {
                /// <summary>The column name</summary>
                public const string NAME = "BaseType";

                /// <summary>The column description</summary>
                public const string DESCR = "The type of the document this line is linking to.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The docentry of the document this line is linking to.
            /// </summary>
            public class BaseEntry
            {
                /// <summary>The column name</summary>
                public const string NAME = "BaseEntry";

                /// <summary>The column description</summary>
                public const string DESCR = "The docentry of the document this line is linking to.";
            }

            /// <summary>
            /// The linenum of the document line this line is linking to.
            /// </summary>
            public class BaseLine
            {
                /// <summary>The column name</summary>
                public const string NAME = "BaseLine";

                /// <summary>The column description</summary>
                public const string DESCR = "The linenum of the document line this line is linking to.";
            }

            /// <summary>
            /// The item code. Reference to OITM.ItemCode
            /// </summary>
            public class ItemCode
            {
                /// <summary>The column name</summary>
                public const string NAME = "ItemCode";

                /// <summary>The column description</summary>
                public const string DESCR = "The item code. Reference to OITM.ItemCode";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The description of the item involved
            /// </summary>
            public class ItemDescription
            {
                /// <summary>The column name</summary>
                public const string NAME = "Dscription";

                /// <summary>The column description</summary>
                public const string DESCR = "The description of the item involved";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 200;
            }

            /// <summary>
            /// The quantity that is still open on the line
            /// </summary>
            public class OpenQty
            {
                /// <summary>The column name</summary>
                public const string NAME = "OpenQty";

                /// <summary>The column description</summary>
                public const string DESCR = "The quantity that is still open on the line";
            }

            /// <summary>
            /// Quantity of items measured in Uom
            /// </summary>
            public class Quantity
            {
                /// <summary>The column name</summary>
                public const string NAME = "Quantity";

                /// <summary>The column description</summary>
                public const string DESCR = "Quantity of items measured in Uom";
            }

            /// <summary>
            /// Unit-of-measurement for this entry
            /// </summary>
            public class Uom
            {
                /// <summary>The column name</summary>
                public const string NAME = "Uom";

                /// <summary>The column description</summary>
                public const string DESCR = "Unit-of-measurement for this entry";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// Quantity of items per Uom
            /// </summary>
            public class QuantityPerUom
            {
                /// <summary>The column name</summary>
                public const string NAME = "QuantityPerUom";

                /// <summary>The column description</summary>
                public const string DESCR = "Quantity of items per Uom";
            }

            /// <summary>
            /// Version of the record, increased on update
            /// </summary>
            public class Version
            {
                /// <summary>The column name</summary>
                public const string NAME = "Version";

                /// <summary>The column description</summary>
                public const string DESCR = "Version of the record, increased on update";
            }

            /// <summary>
            /// Status of the line: O - Open, C - Closed
            /// </summary>
            public class LineStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "LineStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "Status of the line: O - Open, C - Closed";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The logistic unit that is reserved. Reference to TORDENIA_LUID.InternalKey
            /// </summary>
            public class LogisticUnitIdentKey
            {
                /// <summary>The column name</summary>
                public const string NAME = "LogUnitIdentKey";

                /// <summary>The column description</summary>
                public const string DESCR = "The logistic unit that is reserved. Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>
            /// The quality status of the item that is reserved. Reference to TORDENIA_QYST.Code
            /// </summary>
            public class QualityStatusCode
            {
                /// <summary>The column name</summary>
                public const string NAME = "QualityStatusCode";

                /// <summary>The column description</summary>
                public const string DESCR = "The quality status of the item that is reserved. Reference to TORDENIA_QYST.Code";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The inventory status of the item. N-Nothing of this item is in stock, P-Some of the items are in stock, A-All items are in stock.
            /// </summary>
            public class FullStockStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "FullStockStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "The inventory status of the item. N-Nothing of this item is in stock, P-Some of the items are in stock, A-All items are in stock.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The inventory status checking the shelflife of the item. N-Nothing of this item checking the shelflife is in stock, P-Some of the items checking the shelflife are in stock, A-All items checking the shelflife are in stock.
            /// </summary>
            public class NotExpiredStockStatus
            {
                /// <summary>The column name</summary>
                public const string NAME = "NotExpiredStockStatus";

                /// <summary>The column description</summary>
                public const string DESCR = "The inventory status checking the shelflife of the item. N-Nothing of this item checking the shelflife is in stock, P-Some of the items checking the shelflife are in stock, A-All items checking the shelflife are in stock.";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The quantity where a picklist is already for generated
            /// </summary>
            public class PickListQuantity
            {
                /// <summary>The column name</summary>
                public const string NAME = "PickListQuantity";

                /// <summary>The column description</summary>
                public const string DESCR = "The quantity where a picklist is already for generated";
            }
            
            /// <summary>
            /// The level the inventory is locked
            /// </summary>
            public class InvLockLevel
            {
                /// <summary>The column name</summary>
                public const string NAME = "InvLockLevel";

                /// <summary>The column description</summary>
                public const string DESCR = "The level the inventory is locked. This level determs also the fields that are filled in. If you have locking on quality status level then the fields storage location, item transaction information key and logistic unit key will not be filled in. D - Detail locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey, logisticUnitKey and storageLocationCode; L - Logistic unit locking. Locking is done on itemCode, qualityStatusCode, itemTransInfoKey and logisticUnitKey; B - Item transaction information key locking. Locking is done on itemCode, qualityStatusCode and itemTransInfoKey; Q - Quality locking. Locking is done on itemCode and qualityStatusCode";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "D";
            }

            /// <summary>
            /// Not used anymore
            /// </summary>
            public class SupplierPalletNumber
            {
                /// <summary>The column name</summary>
                public const string NAME = "SupplierPalletNumber";

                /// <summary>The column description</summary>
                public const string DESCR = "Not used anymore";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 100;
            }

            /// <summary>
            /// Quantity of items measured in Uom2
            /// </summary>
            public class QuantityUom2
            {
                /// <summary>The column name</summary>
                public const string NAME = "QuantityUom2";

                /// <summary>The column description</summary>
                public const string DESCR = "Quantity of items measured in Uom2";
            }

            /// <summary>
            /// The secondary unit-of-measurement
            /// </summary>
            public class Uom2
            {
                /// <summary>The column name</summary>
                public const string NAME = "Uom2";

                /// <summary>The column description</summary>
                public const string DESCR = "The secondary unit-of-measurement";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The quantity that is still open on the line for the second UOM.
            /// </summary>
            public class OpenQtyUom2
            {
                /// <summary>The column name</summary>
                public const string NAME = "OpenQtyUom2";

                /// <summary>The column description</summary>
                public const string DESCR = "The quantity that is still open on the line for the second UOM.";
            }
            
            /// <summary>
            /// Item transactional information
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                /// <summary>The column name</summary>
                public const string NAME = "ItemTransactionalInfoKey";

                /// <summary>The column description</summary>
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// Force to pick the proposed batch
            /// </summary>
            public class ForceBatch
            {
                /// <summary>The column name</summary>
                public const string NAME = "ForceBatch";

                /// <summary>The column description</summary>
                public const string DESCR = "Force to pick the proposed batch";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Is for a sample order
            /// </summary>
            public class IsSampleOrder
            {
                /// <summary>The column name</summary>
                public const string NAME = "IsSampleOrder";

                /// <summary>The column description</summary>
                public const string DESCR = "Is for a sample order";

                /// <summary>The column length. Set to -1 for column without length</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Is a minimum quantity Uom2 required?
            /// </summary>
            public class MinimumQuantityUom2Required
            {
                /// <summary>
                /// The column name
                /// </summary>
                public const string NAME = "MinimumQuantityUom2Required";

                /// <summary>
                /// The column description
                /// </summary>
                public const string DESCR = "Is a minimum quantity Uom2 required?";

                /// <summary>
                /// The column length. Set to -1 for column without length
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value of the column
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}

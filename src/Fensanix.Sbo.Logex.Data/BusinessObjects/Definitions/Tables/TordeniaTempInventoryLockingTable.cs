namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using System.Linq;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_TINL.
    /// <br /><br />
    /// Table description : Temp Inventory locking
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaTempInventoryLockingTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_TINL";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "Temp Inventory locking";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_TINL\" objectName=\"TordeniaTempInventoryLocking\" descr=\"Temp Inventory locking\">" +
                                            "<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
                                            "<columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"BaseType\" descr=\"Code for the type of document causing the inventory lock\" />" +
                                            "<columnDef name=\"BaseEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseEntry\" descr=\"DocEntry of the document causing the inventory lock\" />" +
                                            "<columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"LineNum for the line in the document linked to the inventory lock\" />" +
                                            "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" />" +
                                            "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"The quantity that is locked\" />" +
                                            "<columnDef name=\"SerialNum\" type=\"NVARCHAR\" length=\"17\" nullable=\"true\" propertyName=\"SerialNum\" descr=\"Serial number\" />" +
                                            "<columnDef name=\"LogUnitIdentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LogUnitIdentKey\" descr=\"Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey\" />" +
                                            "<columnDef name=\"InvLockStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"InvLockStatusCode\" descr=\"Inventory locking status. Reference to TORDENIA_INLS.Code \" />" +
                                            "<columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"Quality status code. Reference to TORDENIA_QYST.Code\" />" +
                                            "<columnDef name=\"StorLocCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"StorLocCode\" descr=\"Storage location code. Reference to TORDENIA_OSSL.Code\" />" +
                                            "<columnDef name=\"InvLockLevel\" type=\"CHAR\" length=\"1\" default=\"D\" propertyName=\"InvLockLevel\" descr=\"Scope of the lock : Q - item + quality, B - Q + batch1 + batch2 + best before date, L - B+LUID, D - L + storage location\" />" +
                                            "<columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"The quantity 2 that is locked. Only used if an article has 2 uoms.\" />" +
                                            "<columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"The UOM2. Only used if an article has 2 uoms.\" />" +
                                            "<columnDef name=\"ItemTransactionalInfoKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemTransactionalInfoKey\" descr=\"Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey\" />" +
                                            "<columnDef name=\"TordeniaWhsCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"TordeniaWhsCode\" descr=\"The tordenia warehouse code. Reference to TORDENIA_OSWH.Code\" />" +
                                            "<columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" nullable=\"true\" propertyName=\"CardCode\" descr=\"The card code.\" />" +
                                            "<columnDef name=\"CardName\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"CardName\" descr=\"The card name.\" />" +
                                            "<columnDef name=\"IsSystem\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"IsSystem\" descr=\"Is System Lock Or Manual Lock\" />" +
                                            "<columnDef name=\"LockedByType\" type=\"NVARCHAR\" length=\"20\" propertyName=\"LockedByType\" descr=\"The locked by type.\" />" +
                                            "<columnDef name=\"LockedByEntry\" type=\"INTEGER\" propertyName=\"LockedByEntry\" descr=\"The locked by doc entry.\" />" +
                                            "<columnDef name=\"LockedByLine\" type=\"INTEGER\" propertyName=\"LockedByLine\" descr=\"The locked by doc line.\" />" +
                                            "<foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\"><column from=\"LogUnitIdentKey\" to=\"InternalKey\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"StorLocCode\" to=\"Code\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\"><column from=\"ItemTransactionalInfoKey\" to=\"InternalKey\" /></foreignKey>" +
                                            "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>Definition of column Base type.</summary>
            public class BaseType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Code for the type of document causing the inventory lock";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Base entry.</summary>
            public class BaseEntry
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseEntry";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "DocEntry of the document causing the inventory lock";
            }

            /// <summary>Definition of column Base line.</summary>
            public class BaseLine
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "BaseLine";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "LineNum for the line in the document linked to the inventory lock";
            }

            /// <summary>Definition of column Item code.</summary>
            public class ItemCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ItemCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to OITM.ItemCode";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Quantity.</summary>
            public class Quantity
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Quantity";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The quantity that is locked";
            }

            /// <summary>Definition of column Serial num.</summary>
            public class SerialNum
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "SerialNum";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Serial number";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 17;
            }

            /// <summary>Definition of column Log unit ident key.</summary>
            public class LogUnitIdentKey
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LogUnitIdentKey";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>Definition of column Inv lock status code.</summary>
            public class InvLockStatusCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "InvLockStatusCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Inventory locking status. Reference to TORDENIA_INLS.Code ";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 8;
            }

            /// <summary>Definition of column Quality status code.</summary>
            public class QualityStatusCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "QualityStatusCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 8;
            }

            /// <summary>Definition of column Stor loc code.</summary>
            public class StorLocCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "StorLocCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Inv lock level.</summary>
            public class InvLockLevel
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "InvLockLevel";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Scope of the lock : Q - item + quality, B - Q + batch1 + batch2 + best before date, L - B+LUID, D - L + storage location";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "D";
            }

            /// <summary>Definition of column Quantity uom2.</summary>
            public class QuantityUom2
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "QuantityUom2";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The quantity 2 that is locked. Only used if an article has 2 uoms.";
            }

            /// <summary>Definition of column Uom2.</summary>
            public class Uom2
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Uom2";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The UOM2. Only used if an article has 2 uoms.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Item transactional info key.</summary>
            public class ItemTransactionalInfoKey
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ItemTransactionalInfoKey";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>Definition of column Tordenia whs code.</summary>
            public class TordeniaWhsCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "TordeniaWhsCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The tordenia warehouse code. Reference to TORDENIA_OSWH.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Card code.</summary>
            public class CardCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "CardCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The card code.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 15;
            }

            /// <summary>Definition of column Card name.</summary>
            public class CardName
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "CardName";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The card name.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 100;
            }

            /// <summary>Definition of column Is system.</summary>
            public class IsSystem
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "IsSystem";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Is System Lock Or Manual Lock";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 1;

                /// <summary>The default value of the column.</summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>Definition of column Locked by type.</summary>
            public class LockedByType
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LockedByType";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The locked by type.";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 20;
            }

            /// <summary>Definition of column Locked by entry.</summary>
            public class LockedByEntry
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LockedByEntry";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The locked by doc entry.";
            }

            /// <summary>Definition of column Locked by line.</summary>
            public class LockedByLine
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LockedByLine";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "The locked by doc line.";
            }
        }
    }
}

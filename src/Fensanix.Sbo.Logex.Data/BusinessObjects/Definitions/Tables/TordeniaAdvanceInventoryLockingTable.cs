/*
 * Describes the TORDENIA_AINL table in two parallel forms: the TableDefXml string, which lists
 * every column with its SQL type, size and nullability, and the nested Columns classes, whose
 * constants repeat each column's name, description and length for use in code. The base columns
 * come from TordeniaDataInternalKeyColumnsV2Table, which is named both in the XML inherits element
 * and in InheritedType. Columns derives from the base Columns, so the base column constants and
 * this table's own constants are reached through one type. Nothing ties the two forms together, so
 * changing a column means editing both the XML and its constant class.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaAdvanceInventoryLockingTable
    {
        public const string NAME = "TORDENIA_AINL";
        public const string DESCR = "Advance inventory locking";
        /// <summary>
        /// ItemCode, Quantity and Sequence have no nullable attribute, while Uom, CardCode,
        /// CardName and SboWhsCode are marked nullable="true". No index is declared for this table.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_AINL\" objectName=\"TordeniaAdvanceInventoryLocking\" descr=\"Advance inventory locking\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" /><columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"The quantity\" /><columnDef name=\"Uom\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"Uom\" descr=\"The uom\" /><columnDef name=\"Sequence\" type=\"INTEGER\" propertyName=\"Sequence\" descr=\"The sequence\" /><columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" nullable=\"true\" propertyName=\"CardCode\" descr=\"The card code\" /><columnDef name=\"CardName\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" propertyName=\"CardName\" descr=\"The card name\" /><columnDef name=\"SboWhsCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"SboWhsCode\" descr=\"Warehouse code\" /></TableDefXml>";

        /// <summary>
        /// Must name the same base as the XML inherits element, TordeniaDataInternalKeyColumnsV2.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// LENGTH 50 equals length="50" in TableDefXml, and every LENGTH below has to equal its
            /// columnDef in the same way.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// There is no LENGTH because the column is DECIMAL(19,6): it holds up to 13 digits
            /// before the decimal point and 6 after, for example 1234567890123.123456.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "The quantity";
            }

            public class Uom
            {
                public const string NAME = "Uom";
                public const string DESCR = "The uom";
                public const int LENGTH = 8;
            }

            /// <summary>
            /// This is an INTEGER column, so like Quantity it has no LENGTH constant.
            /// </summary>
            public class Sequence
            {
                public const string NAME = "Sequence";
                public const string DESCR = "The sequence";
            }

            public class CardCode
            {
                public const string NAME = "CardCode";
                public const string DESCR = "The card code";
                public const int LENGTH = 15;
            }

            public class CardName
            {
                public const string NAME = "CardName";
                public const string DESCR = "The card name";
                public const int LENGTH = 100;
            }

            public class SboWhsCode
            {
                public const string NAME = "SboWhsCode";
                public const string DESCR = "Warehouse code";
                public const int LENGTH = 8;
            }
        }
    }
}

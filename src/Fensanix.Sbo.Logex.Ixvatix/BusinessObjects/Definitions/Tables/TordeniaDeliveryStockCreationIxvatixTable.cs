/*
 * Describes the TORDENIA_Q_DESC table in three parallel forms: name and description constants, an
 * XML definition giving each column's type, size and nullability, and nested classes holding each
 * column's name, description and, for text columns, its length. The XML inherits the same base
 * column set that InheritedType points to. The nested Columns class derives from the base Columns,
 * so base and own column names are both reached through one type. Nothing here ties the XML to the
 * nested classes, so a column change has to be made in both.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Ixvatix.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema of TORDENIA_Q_DESC. The name, lengths and column names here must match the business
    /// object attributes and the raw SQL in SboCommands.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaDeliveryStockCreationIxvatixTable
    {
        /// <summary>
        /// Equals the name attribute in TableDefXml; changing one without the other leaves them out
        /// of step.
        /// </summary>
        public const string NAME = "TORDENIA_Q_DESC";
        public const string DESCR = "Delivery stock creation";

        /// <summary>
        /// Points to the same base table that the XML names in its inherits element. It is a static
        /// field rather than a constant because it holds a Type.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// Drives table creation. Only LUID may be null in the XML; the other columns are non-null
        /// through the business object attributes.
        /// </summary>
        public const string TableDefXml = 
            "<TableDefXml name=\"TORDENIA_Q_DESC\" objectName=\"TordeniaDeliveryStockCreationIxvatix\" descr=\"Delivery stock creation\">" +
                "<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
                "<columnDef name=\"SalesOrderDocEntry\" type=\"INTEGER\" propertyName=\"SalesOrderDocEntry\" descr=\"Reference to RDR1.DocEntry\" /> " +
                "<columnDef name=\"SalesOrderLineNum\" type=\"INTEGER\" nullable=\"false\" propertyName=\"SalesOrderLineNum\" descr=\"Reference to RDR1.LineNum\" />" +
                "<columnDef name=\"PickListDocEntry\" type=\"INTEGER\" propertyName=\"PickListDocEntry\" descr=\"Reference to TORDENIA_PLHE.DocEntry\" />" +
                "<columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"Quantity\" />" +
                "<columnDef name=\"OpenQuantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"OpenQuantity\" descr=\"Open quantity\" />" +
                "<columnDef name=\"LocationCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"LocationCode\" descr=\"The location where the items will be stored\" />" +
                "<columnDef name=\"LUID\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LUID\" descr=\"The LUID where the items will be stored\" />" +
                "<columnDef name=\"LineStatus\" type=\"NVARCHAR\" length=\"1\" propertyName=\"LineStatus\" descr=\"Line status\" />" + 
            "</TableDefXml>";

        /// <summary>
        /// Name constants for use in queries; they are inherited from the base internal-key
        /// columns.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Each nested class holds one column's constants. NAME equals both the name and the
            /// propertyName of the matching columnDef, and DESCR equals its descr.
            /// </summary>
            public class SalesOrderDocEntry
            {
                public const string NAME = "SalesOrderDocEntry";
                public const string DESCR = "Reference to RDR1.DocEntry";
            }

            public class SalesOrderLineNum
            {
                public const string NAME = "SalesOrderLineNum";
                public const string DESCR = "Reference to RDR1.LineNum";
            }

            public class PickListDocEntry
            {
                public const string NAME = "PickListDocEntry";
                public const string DESCR = "Reference to TORDENIA_PLHE.DocEntry";
            }

            /// <summary>
            /// Quantity and OpenQuantity are DECIMAL with precision 19 and scale 6 in the XML,
            /// which allows 13 digits before the point and 6 after; for example, 1234.5 is stored
            /// as 1234.500000.
            /// </summary>
            public class Quantity
            {
                public const string NAME = "Quantity";
                public const string DESCR = "Quantity";
            }

            public class OpenQuantity
            {
                public const string NAME = "OpenQuantity";
                public const string DESCR = "Open quantity";
            }

            public class LocationCode
            {
                public const string NAME = "LocationCode";
                public const string DESCR = "The location where the items will be stored";
                /// <summary>
                /// Matches length="50" on the LocationCode columnDef, so the two must change
                /// together.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// Has no LENGTH because it is an INTEGER column; it is the only columnDef that sets
            /// nullable="true".
            /// </summary>
            public class LUID
            {
                public const string NAME = "LUID";
                public const string DESCR = "The LUID where the items will be stored";
            }

            public class LineStatus
            {
                public const string NAME = "LineStatus";
                public const string DESCR = "Line status";
                /// <summary>
                /// Matches length="1" in the XML, so a status is a single character.
                /// </summary>
                public const int LENGTH = 1;
            }
        }
    }
}

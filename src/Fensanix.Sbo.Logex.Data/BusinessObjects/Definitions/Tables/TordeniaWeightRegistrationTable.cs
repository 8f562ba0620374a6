/*
 * Describes the internal table TORDENIA_WREG, which holds weight data tied to a document, an
 * optional line and an item, with gross, net and tare quantities and the scale details. The full
 * definition lives in TableDefXml, which inherits the TordeniaDataInternalKeyColumnsV2 columns and
 * indexes DocEntry. The nested Columns classes repeat only each column's name, its description
 * and, for text columns, its length. InheritedType names the same V2 base, and Columns derives
 * from that base's Columns, so inherited key columns resolve through it too.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaWeightRegistration.table.xml"
    // The attribute points at the V2 internal key Columns rather than at this table's own Columns.
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
#line hidden
    public class TordeniaWeightRegistrationTable
    {
#line 1 "TordeniaWeightRegistration.table.xml"
        public const string NAME = "TORDENIA_WREG";
#line hidden

#line 1 "TordeniaWeightRegistration.table.xml"
        public const string DESCR = "Weight registration";
#line hidden

#line 1 "TordeniaWeightRegistration.table.xml"
        /// <summary>
        /// Column types, nullability and the index exist only in this string. ObjType, DocEntry,
        /// ItemCode and Uom are declared without nullable. LineNum, the three quantities,
        /// ScaleCode, LoadCellNr and AlibiMemoryID are nullable. The single index is on DocEntry,
        /// so lookups of all rows for one document can use it.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WREG\" objectName=\"TordeniaWeightRegistration\" descr=\"Weight registr" +
            "ation\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ObjType\"" +
            " type=\"NVARCHAR\" length=\"32\" propertyName=\"ObjType\" descr=\"Object type\" /><column" +
            "Def name=\"DocEntry\" type=\"INTEGER\" propertyName=\"DocEntry\" descr=\"Doc entry\" /><c" +
            "olumnDef name=\"LineNum\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LineNum\" des" +
            "cr=\"Line number\" /><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propert" +
            "yName=\"ItemCode\" descr=\"Item code\" /><columnDef name=\"Uom\" type=\"NVARCHAR\" length" +
            "=\"20\" propertyName=\"Uom\" descr=\"Uom\" /><columnDef name=\"GrossQuantity\" type=\"D" +
            "ECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"GrossQuantity\" d" +
            "escr=\"Gross quantity\" /><columnDef name=\"NetQuantity\" type=\"DECIMAL\" precision=" +
            "\"19\" scale=\"6\" nullable=\"true\" propertyName=\"NetQuantity\" descr=\"Net quantity" +
            "\" /><columnDef name=\"TareQuantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nul" +
            "lable=\"true\" propertyName=\"TareQuantity\" descr=\"Tare quantity\" /><columnDef name=" +
            "\"ScaleCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"ScaleCode\"" +
            " descr=\"Scale code\" /><columnDef name=\"LoadCellNr\" type=\"INTEGER\" nullable=\"true" +
            "\" propertyName=\"LoadCellNr\" descr=\"Load cell nr\" /><columnDef name=\"AlibiMemoryID" +
            "\" type=\"INTEGER\" nullable=\"true\" propertyName=\"AlibiMemoryID\" descr=\"Alibi memor" +
            "y ID\" /><index><column name=\"DocEntry\" /></index></TableDefXml>";
#line hidden

#line 1 "TordeniaWeightRegistration.table.xml"
        /// <summary>
        /// The inherits element of TableDefXml, this field and the base of Columns all name the V2
        /// internal key definition. Changing one of them without the others leaves the three out of
        /// step.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table);
#line hidden
#region Columns

#line 11 "TordeniaWeightRegistration.table.xml"
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table.Columns
#line hidden
        {
#line 1 "TordeniaWeightRegistration.table.xml"
            public Columns()
#line hidden
            {
            }
#line 16 "TordeniaWeightRegistration.table.xml"
            /// <summary>
            /// The nested classes are plain classes holding constants. NAME equals the column name
            /// in TableDefXml for each one, so it can be used directly in a query.
            /// </summary>
            public class ObjType
#line hidden
            {
#line 16 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "ObjType";
#line hidden

#line 16 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Object type";
#line hidden

                /// <summary>
                /// Matches length 32 of the NVARCHAR ObjType column in TableDefXml.
                /// </summary>
                public const int LENGTH = 32;
            }
#line 17 "TordeniaWeightRegistration.table.xml"
            /// <summary>
            /// DocEntry and LineNum are INTEGER columns, so no LENGTH is declared. DocEntry is
            /// required, while LineNum is nullable.
            /// </summary>
            public class DocEntry
#line hidden
            {
#line 17 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "DocEntry";
#line hidden

#line 17 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Doc entry";
#line hidden
            }
#line 18 "TordeniaWeightRegistration.table.xml"
            public class LineNum
#line hidden
            {
#line 18 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "LineNum";
#line hidden

#line 18 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Line number";
#line hidden
            }
#line 19 "TordeniaWeightRegistration.table.xml"
            public class ItemCode
#line hidden
            {
#line 19 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "ItemCode";
#line hidden

#line 19 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Item code";
#line hidden

                /// <summary>
                /// Matches NVARCHAR length 50 in TableDefXml, so a 51-character item code does not
                /// fit.
                /// </summary>
                public const int LENGTH = 50;
            }
#line 20 "TordeniaWeightRegistration.table.xml"
            public class Uom
#line hidden
            {
#line 20 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "Uom";
#line hidden

#line 20 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Uom";
#line hidden

                /// <summary>
                /// Matches NVARCHAR length 20 in TableDefXml.
                /// </summary>
                public const int LENGTH = 20;
            }
#line 21 "TordeniaWeightRegistration.table.xml"
            /// <summary>
            /// The three quantities are DECIMAL with precision 19 and scale 6. That allows 19
            /// digits in total with 6 after the point, so the largest magnitude is
            /// 9999999999999.999999, with 13 digits before the point. All three are nullable, and
            /// nothing in these definitions ties net to gross minus tare.
            /// </summary>
            public class GrossQuantity
#line hidden
            {
#line 21 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "GrossQuantity";
#line hidden

#line 21 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Gross quantity";
#line hidden
            }
#line 22 "TordeniaWeightRegistration.table.xml"
            public class NetQuantity
#line hidden
            {
#line 22 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "NetQuantity";
#line hidden

#line 22 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Net quantity";
#line hidden
            }
#line 23 "TordeniaWeightRegistration.table.xml"
            public class TareQuantity
#line hidden
            {
#line 23 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "TareQuantity";
#line hidden

#line 23 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Tare quantity";
#line hidden
            }
#line 24 "TordeniaWeightRegistration.table.xml"
            public class ScaleCode
#line hidden
            {
#line 24 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "ScaleCode";
#line hidden

#line 24 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Scale code";
#line hidden

                /// <summary>
                /// Matches NVARCHAR length 8 in TableDefXml, so a nine-character scale code does
                /// not fit.
                /// </summary>
                public const int LENGTH = 8;
            }
#line 25 "TordeniaWeightRegistration.table.xml"
            /// <summary>
            /// LoadCellNr and AlibiMemoryID are nullable INTEGER columns, so neither carries a
            /// LENGTH.
            /// </summary>
            public class LoadCellNr
#line hidden
            {
#line 25 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "LoadCellNr";
#line hidden

#line 25 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Load cell nr";
#line hidden
            }
#line 26 "TordeniaWeightRegistration.table.xml"
            public class AlibiMemoryID
#line hidden
            {
#line 26 "TordeniaWeightRegistration.table.xml"
                public const string NAME = "AlibiMemoryID";
#line hidden

#line 26 "TordeniaWeightRegistration.table.xml"
                public const string DESCR = "Alibi memory ID";
#line hidden
            }
        }
#line 31 "TordeniaWeightRegistration.table.xml"
#endregion
#line hidden
    }
}

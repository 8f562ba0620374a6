/*
 * Constants that describe the "Link picklist line heatcode" user table: its name, its description
 * and four user columns. Each column has a column name, description, field type, size and subtype.
 * The attributes on TordeniaLinkPicklistLineHeatCodes read these constants, so changing a value
 * here changes the table and object that Program registers from that class.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.IxneTor.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLinkPicklistLineHeatCodesTable
    {
        public const string NAME = "@TORDENIA_EVBERA_PLLC";
        public const string DESCR = "Link picklist line heatcode";

        public class Columns : SboUserTableMasterDataColumns
        {
            public Columns() : base()
            {
            }

            public static class HeatCode
            {
                /// <summary>
                /// Alpha column of up to 100 characters, bound to the string HeatCode property.
                /// </summary>
                public const string NAME = "U_HeatCode";
                public const string DESCR = "HeatCode";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class PicklistDocEntry
            {
                /// <summary>
                /// Column names differ from the nested class names: PicklistDocEntry maps to
                /// U_DocEntry and PicklistLineNum to U_LineNum. The business object properties bind
                /// through these NAME constants.
                /// </summary>
                public const string NAME = "U_DocEntry";
                public const string DESCR = "DocEntry";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                /// <summary>
                /// The numeric columns here are size 11 and back int properties;
                /// TordeniaHeatCodeProvider stores -1 in the line and supervisor columns when no
                /// value is given.
                /// </summary>
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class PicklistLineNum
            {
                public const string NAME = "U_LineNum";
                public const string DESCR = "LineNum";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class SuperVisor
            {
                public const string NAME = "U_SuperVisor";
                public const string DESCR = "Supervisor";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}

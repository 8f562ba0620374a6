/*
 * Describes TORDENIA_ZOTY, a master data list of zone types, each with two one-character flags
 * that default to N. TableDefXml inherits TordeniaUserTableMasterDataV1, sets the length of Code
 * to 50 through a columnRedef, and adds NeedsReason and ShowZoneType. Columns derives from the V1
 * master data Columns and redeclares Code, so the changed LENGTH is visible next to the inherited
 * constants. InheritedType names the same V1 base.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaZoneType.table.xml"
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
#line hidden
	public class TordeniaZoneTypeTable
	{
#line 1 "TordeniaZoneType.table.xml"
        public const string NAME = "TORDENIA_ZOTY";
#line hidden

#line 1 "TordeniaZoneType.table.xml"
        public const string DESCR = "List of zone types";
#line hidden

#line 1 "TordeniaZoneType.table.xml"
        /// <summary>
        /// The columnRedef changes only the length of Code. Its type and other settings come from
        /// the V1 master data definition.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_ZOTY\" objectName=\"TordeniaZoneType\" descr=\"List of zone types\"" +
            "><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\"" +
            " /><columnDef name=\"NeedsReason\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=" +
            "\"NeedsReason\" descr=\"If the zone type needs a reason to be entered\" /><columnDef n" +
            "ame=\"ShowZoneType\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"ShowZoneType\" d" +
            "escr=\"If ZoneType is to be shown\" /></TableDefXml>";
#line hidden

#line 1 "TordeniaZoneType.table.xml"
        /// <summary>
        /// The inherits element, this field and the base of Columns all name the V1 master data
        /// definition and have to change together.
        /// </summary>
        public static Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table);
#line hidden

#region Columns

#line 11 "TordeniaZoneType.table.xml"
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table.Columns
#line hidden
        {
#line 1 "TordeniaZoneType.table.xml"
            public Columns()
#line hidden
            {
            }
#line 12 "TordeniaZoneType.table.xml"
            /// <summary>
            /// new hides the inherited Code type. Because this class derives from it, Code.NAME
            /// still comes from the base, while Code.LENGTH resolves to 50 here, hiding any LENGTH
            /// the base declares.
            /// </summary>
            public new class Code : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table.Columns.Code
#line hidden
            {
                public const int LENGTH = 50;
            }
#line 13 "TordeniaZoneType.table.xml"
            /// <summary>
            /// NeedsReason and ShowZoneType are both CHAR columns of length 1 with a default of N.
            /// A zone type inserted without them stores N for both, and any value longer than one
            /// character does not fit.
            /// </summary>
            public class NeedsReason
#line hidden
            {
#line 13 "TordeniaZoneType.table.xml"
                public const string NAME = "NeedsReason";
#line hidden

#line 13 "TordeniaZoneType.table.xml"
                public const string DESCR = "If the zone type needs a reason to be entered";
#line hidden

                public const int LENGTH = 1;

#line 13 "TordeniaZoneType.table.xml"
                /// <summary>
                /// Mirrors the default attribute in TableDefXml, so the two have to change
                /// together.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
#line hidden
            }
#line 14 "TordeniaZoneType.table.xml"
            public class ShowZoneType
#line hidden
            {
#line 14 "TordeniaZoneType.table.xml"
                public const string NAME = "ShowZoneType";
#line hidden

#line 14 "TordeniaZoneType.table.xml"
                public const string DESCR = "If ZoneType is to be shown";
#line hidden

                public const int LENGTH = 1;

#line 14 "TordeniaZoneType.table.xml"
                /// <summary>
                /// Same default as NeedsReason, taken from the ShowZoneType column in TableDefXml.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
#line hidden
            }
        }
#line 18 "TordeniaZoneType.table.xml"
#endregion
#line hidden
	}
}

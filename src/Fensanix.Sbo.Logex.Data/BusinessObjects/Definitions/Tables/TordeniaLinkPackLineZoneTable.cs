/*
 * Declares the constants for a user table named @TORDENIA_LPLZ, which pairs a pack line code with
 * a zone code. Nothing here runs. Callers read NAME, DESCR and LOG_TABLE_NAME from the outer
 * class. They read the per-column NAME, DESCR, TYPE, LENGTH and SUB_TYPE from the static classes
 * under Columns. Columns derives from SboUserTableMasterDataColumns, so members of that base are
 * reachable through the same path as the two added columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaLinkPackLineZone.table.xml"
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
#line hidden
    public class TordeniaLinkPackLineZoneTable
    {
#line 1 "TordeniaLinkPackLineZone.table.xml"
        /// <summary>
        /// The leading @ is part of the constant itself. The log table in LOG_TABLE_NAME has the
        /// same suffix under a different prefix, so only these two constants tie the pair together.
        /// No rule in this class derives one name from the other.
        /// </summary>
        public const string NAME =  "@TORDENIA_LPLZ";
#line hidden

#line 1 "TordeniaLinkPackLineZone.table.xml"
        public const string DESCR =  "Link PackLine To Zone Table";
#line hidden

#line 1 "TordeniaLinkPackLineZone.table.xml"
        public const string LOG_TABLE_NAME = "@APMX_LPLZ";
#line hidden

			#region Constructors and destructors

			public TordeniaLinkPackLineZoneTable ()
			{
			}

			#endregion

#region Columns

#line 15 "TordeniaLinkPackLineZone.table.xml"
        /// <summary>
        /// A reference such as Columns.PackLineCode.NAME and any member inherited from
        /// SboUserTableMasterDataColumns both resolve through this one class.
        /// </summary>
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns
#line hidden
        {
#line 1 "TordeniaLinkPackLineZone.table.xml"
            public Columns()
#line hidden
            {
            }
#line 17 "TordeniaLinkPackLineZone.table.xml"
            /// <summary>
            /// PackLineCode and ZoneCode use the same shape: an Alpha value of up to 50 characters
            /// with no sub type. A 51-character code is longer than the declared LENGTH.
            /// </summary>
            public static class PackLineCode
#line hidden
			{
#line 17 "TordeniaLinkPackLineZone.table.xml"
				public const string NAME = "U_PackLineCode";
#line hidden

#line 17 "TordeniaLinkPackLineZone.table.xml"
				public const string DESCR = "Code of the packline";
#line hidden

#line 17 "TordeniaLinkPackLineZone.table.xml"
				public const SboFieldType TYPE = SboFieldType.Alpha;
#line hidden

#line 17 "TordeniaLinkPackLineZone.table.xml"
				public const int LENGTH = 50;
#line hidden

#line 17 "TordeniaLinkPackLineZone.table.xml"
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
#line hidden
            }
#line 18 "TordeniaLinkPackLineZone.table.xml"
            public static class ZoneCode
#line hidden
			{
#line 18 "TordeniaLinkPackLineZone.table.xml"
				public const string NAME = "U_ZoneCode";
#line hidden

#line 18 "TordeniaLinkPackLineZone.table.xml"
				public const string DESCR = "Code of the zone";
#line hidden

#line 18 "TordeniaLinkPackLineZone.table.xml"
				public const SboFieldType TYPE = SboFieldType.Alpha;
#line hidden

#line 18 "TordeniaLinkPackLineZone.table.xml"
				public const int LENGTH = 50;
#line hidden

#line 18 "TordeniaLinkPackLineZone.table.xml"
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
#line hidden
            }
        }
#line 21 "TordeniaLinkPackLineZone.table.xml"
#endregion
#line hidden
    }
}

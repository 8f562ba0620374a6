/*
 * Names the user table @TORDENIA_UAUT, its description and its log table @APMX_UAUT. It exposes a
 * Columns class that adds nothing to SboUserTableMasterDataColumns, so every column reference
 * through TordeniaUserAuthorizationTable.Columns resolves to an inherited member.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaUserAuthorization.table.xml"
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
#line hidden
    public class TordeniaUserAuthorizationTable
    {
#line 1 "TordeniaUserAuthorization.table.xml"
        public const string NAME =  "@TORDENIA_UAUT";
#line hidden

#line 1 "TordeniaUserAuthorization.table.xml"
        public const string DESCR =  "User Authorization Definitions Table";
#line hidden

#line 1 "TordeniaUserAuthorization.table.xml"
        public const string LOG_TABLE_NAME = "@APMX_UAUT";
#line hidden

			#region Constructors and destructors

			public TordeniaUserAuthorizationTable ()
			{
			}

			#endregion

#region Columns

#line 13 "TordeniaUserAuthorization.table.xml"
        /// <summary>
        /// No column classes are declared, so the table offers only what the base Columns provides.
        /// </summary>
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns
#line hidden
        {
#line 1 "TordeniaUserAuthorization.table.xml"
            public Columns()
#line hidden
            {
            }
        }
#line 15 "TordeniaUserAuthorization.table.xml"
#endregion
#line hidden
    }
}

/*
 * Declares the constants for the user group table @TORDENIA_USGR and its log table @APMX_USGR,
 * plus a Columns class derived from SboUserTableMasterDataColumns. The layout matches the user
 * authorization table: table-level constants sit on the outer class, and column-level ones sit on
 * the nested Columns class.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaUserGroup.table.xml"
    // Holds only the standard master data columns. @TORDENIA_UGAU refers to its codes.
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
#line hidden
    public class TordeniaUserGroupTable
    {
#line 1 "TordeniaUserGroup.table.xml"
        public const string NAME =  "@TORDENIA_USGR";
#line hidden

#line 1 "TordeniaUserGroup.table.xml"
        public const string DESCR =  "User group for TORDENIA";
#line hidden

#line 1 "TordeniaUserGroup.table.xml"
        public const string LOG_TABLE_NAME = "@APMX_USGR";
#line hidden

			#region Constructors and destructors

			public TordeniaUserGroupTable ()
			{
			}

			#endregion

#region Columns

#line 13 "TordeniaUserGroup.table.xml"
        /// <summary>
        /// Nothing is redeclared, so every column lookup through this class falls through to an
        /// inherited member.
        /// </summary>
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns
#line hidden
        {
#line 1 "TordeniaUserGroup.table.xml"
            public Columns()
#line hidden
            {
            }
        }
#line 15 "TordeniaUserGroup.table.xml"
#endregion
#line hidden
    }
}

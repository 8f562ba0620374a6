/*
 * Defines a user table that links user groups to authorizations, using only constants: the table
 * name, its description, its log table name and three column definitions. Its Columns class
 * extends the standard master data columns, so each row has those base columns as well as the two
 * codes and the value. Both code columns name a linked table, while the value column is a single
 * character. Other code reads these constants to create or query the table; nothing here keeps
 * state or runs logic.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
#line 1 "TordeniaUserGroupAuthorization.table.xml"
    // Link table between user groups and authorizations, with one value per pair.
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
#line hidden
    public class TordeniaUserGroupAuthorizationTable
    {
#line 1 "TordeniaUserGroupAuthorization.table.xml"
        /// <summary>
        /// Name under which other code creates and reads this table.
        /// </summary>
        public const string NAME =  "@TORDENIA_UGAU";
#line hidden

#line 1 "TordeniaUserGroupAuthorization.table.xml"
        public const string DESCR =  "Link Usergroup To Authorization Table";
#line hidden

#line 1 "TordeniaUserGroupAuthorization.table.xml"
        /// <summary>
        /// Change history goes to this separate table, so renaming either constant breaks the link
        /// between data and its log.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_UGAU";
#line hidden

			#region Constructors and destructors

			public TordeniaUserGroupAuthorizationTable ()
			{
			}

			#endregion

#region Columns

#line 15 "TordeniaUserGroupAuthorization.table.xml"
        /// <summary>
        /// Derives from the same master data columns that the class attribute names, so the base
        /// columns come from there and only the three nested classes are added.
        /// </summary>
        public class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns
#line hidden
        {
#line 1 "TordeniaUserGroupAuthorization.table.xml"
            public Columns()
#line hidden
            {
            }
#line 17 "TordeniaUserGroupAuthorization.table.xml"
            public static class UserAuthorizationCode
#line hidden
			{
#line 17 "TordeniaUserGroupAuthorization.table.xml"
				public const string NAME = "U_UserAuthCode";
#line hidden

#line 17 "TordeniaUserGroupAuthorization.table.xml"
				public const string DESCR = "UserAuthorizationCode";
#line hidden

#line 17 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldType TYPE = SboFieldType.Alpha;
#line hidden

#line 17 "TordeniaUserGroupAuthorization.table.xml"
				/// <summary>
				/// This width constant is named SIZE, while the pack line table calls it LENGTH, so
				/// code that reads widths must use the name each class defines.
				/// </summary>
				public const int SIZE = 50;
#line hidden

#line 17 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
#line hidden

#line 17 "TordeniaUserGroupAuthorization.table.xml"
				/// <summary>
				/// Names the authorization table whose codes this column refers to.
				/// </summary>
				public const string LINKED_TABLE = "@TORDENIA_UAUT";
#line hidden
            }
#line 18 "TordeniaUserGroupAuthorization.table.xml"
            public static class UserGroupCode
#line hidden
			{
#line 18 "TordeniaUserGroupAuthorization.table.xml"
				public const string NAME = "U_UserGroupCode";
#line hidden

#line 18 "TordeniaUserGroupAuthorization.table.xml"
				public const string DESCR = "UserGroupCode";
#line hidden

#line 18 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldType TYPE = SboFieldType.Alpha;
#line hidden

#line 18 "TordeniaUserGroupAuthorization.table.xml"
				public const int SIZE = 50;
#line hidden

#line 18 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
#line hidden

#line 18 "TordeniaUserGroupAuthorization.table.xml"
				/// <summary>
				/// Names the user group table whose codes this column refers to.
				/// </summary>
				public const string LINKED_TABLE = "@TORDENIA_USGR";
#line hidden
            }
#line 19 "TordeniaUserGroupAuthorization.table.xml"
            /// <summary>
            /// One character that defaults to E, which is used when a link is created without a
            /// value.
            /// </summary>
            public static class Value
#line hidden
			{
#line 19 "TordeniaUserGroupAuthorization.table.xml"
				public const string NAME = "U_Value";
#line hidden

#line 19 "TordeniaUserGroupAuthorization.table.xml"
				public const string DESCR = "Value";
#line hidden

#line 19 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldType TYPE = SboFieldType.Alpha;
#line hidden

#line 19 "TordeniaUserGroupAuthorization.table.xml"
				/// <summary>
				/// One character fits only a single code letter, such as the default below.
				/// </summary>
				public const int SIZE = 1;
#line hidden

#line 19 "TordeniaUserGroupAuthorization.table.xml"
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
#line hidden

#line 19 "TordeniaUserGroupAuthorization.table.xml"
				public const string DEFAULT_VALUE = "E";
#line hidden
            }
        }
#line 22 "TordeniaUserGroupAuthorization.table.xml"
#endregion
#line hidden
    }
}

/*
 * Declares, as constants, the table name, description and column layout of the user table
 * @TORDENIA_HFCB, which lists hidden Fat Client buttons. Each row pairs a button key and a title
 * key with a user group and a calling workflow, plus an Active flag. Each nested class under
 * Columns holds one field's database name, description, SBO field type, size and, for user fields,
 * sub-type. The attribute names SboUserTableMasterDataColumns as the column description type.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Hidden Fat Client buttons.
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public class TordeniaHiddenFatClientButtonsTable
	{
		/// <summary>
		/// The leading '@' marks an SBO user-defined table, and the Columns entries whose names
		/// start with U_ are its user fields.
		/// </summary>
		public const string NAME = "@TORDENIA_HFCB";
		public const string DESCR = "Hidden Fat Client buttons.";
		public class Columns
		{
			public class Active
			{
				public const string NAME = "U_Active";
				public const string DESCR = "Active";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				/// <summary>
				/// New rows are stored with 'Y' unless another value is given, and SIZE 1 allows
				/// only a single-character flag.
				/// </summary>
				public const string DEFAULT_VALUE = "Y";
			}

			public static class ButtonKey
			{
				public const string NAME = "U_TORDENIA_ButtonKey";
				public const string DESCR = "Button key";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class Code
			{
				/// <summary>
				/// Code and Name have no U_ prefix and no SUB_TYPE because they are the table's
				/// built-in key and name columns, not user fields.
				/// </summary>
				public const string NAME = "Code";
				public const string DESCR = "Code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
			}

			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "Name";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
			}

			public static class TitleKey
			{
				public const string NAME = "U_TORDENIA_TitleKey";
				public const string DESCR = "Title key";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class UserGroup
			{
				public const string NAME = "U_TORDENIA_USGR";
				public const string DESCR = "User group";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class Workflow
			{
				public const string NAME = "U_TORDENIA_Workflow";
				public const string DESCR = "Calling workflow";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
		}
	}
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Definition of the SAP table for master data.
	///</summary>	
	public class SboUserTableMasterDataColumns
	{
		/// <summary>
		/// These column definitions describe user-defined master data tables, and there is no table
		/// NAME here. The classes carry TYPE, SIZE and DESCR values, which are metadata a caller
		/// could use when registering fields. Canceled is limited to SIZE 1 for the values N or Y,
		/// Code to 50 characters and Name to 100.
		/// </summary>
		public SboUserTableMasterDataColumns() { }

		///<summary>
		///Definition of the column 'Canceled'
		///</summary>
		public static class Canceled
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME        = "Canceled";

			///<summary>
			///Column definition
			///</summary>
			public const string DESCR       = "Is the record canceled? N - Not canceled, Y - Canceled";

			///<summary>
			///Column type
			///</summary>
			public const SboFieldType TYPE  = SboFieldType.Alpha;

			///<summary>
			///Column maximal length
			///</summary>
			public const int SIZE = 1;
		}

		///<summary>
		///Definition of the column 'Code'.
		///</summary>
		public static class Code
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Code";

			///<summary>
			///Column definition
			///</summary>
			public const string DESCR = "Code"; 

			///<summary>
			///Column definition
			///</summary>
			public const string LONG_DESCR = "Default SAP: A unique record ID (primary key)"; 

			///<summary>
			///Column type
			///</summary>
			public const SboFieldType TYPE = SboFieldType.Alpha;

			///<summary>
			///Column maximal length
			///</summary>
			public const int SIZE = 50;

			/// <summary>
			/// SUB_TYPE None pairs with TYPE Alpha and SIZE 50 to describe Code as a plain
			/// alphanumeric field.
			/// </summary>
			public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
		}

		///<summary>
		///Definition of the column 'CreateDate'
		///</summary>
		public static class CreateDate
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CreateDate";

			///<summary>
			///Description
			///</summary>
			public const string DESCR = "Default SAP: Date the record was created";
		}

		///<summary>
		///Definition of the column 'CreateTime'
		///</summary>
		public static class CreateTime
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CreateTime";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: Time the record was created";
		}

		///<summary>
		///Definition of the column 'DataSource'
		///</summary>
		public static class DataSource
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "DataSource";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: Specifies the data source of the record, which can be one of the following: I - UI, O - Observer, P - Implementation DLL, U – Upgrade, M – Import, A - Auto summary, D - Data document, N - Unknown";
		}

		///<summary>
		///Definition of the column 'DocEntry'
		///</summary>
		public static class DocEntry
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "DocEntry";

			///<summary>
			///Column definition
			///</summary>
			public const string DESCR = "Default SAP: An automatically generated sequence number"; 

			///<summary>
			///Column type
			///</summary>
			public const SboFieldType TYPE = SboFieldType.Numeric;
		}

		///<summary>
		///Definition of the column 'LogInst'
		///</summary>
		public static class LogInst
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "LogInst";

			///<summary>
			///Column definition
			///</summary>
			public const string DESCR = "Default SAP: This field is used in the history table for this table (if the Log service was specified when registering the UDO). The field is a sequence number indicating a revision in the master data table of the record with the specified Code. In the master data table, this field is set to null."; 
		}

		///<summary>
		///Definition of the column 'Name'
		///</summary>
		public static class Name
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Name";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Name";

			///<summary>
			///Column definition
			///</summary>
			public const string LONG_DESCR = "Default SAP: A record name"; 

			///<summary>
			///Column type
			///</summary>
			public const SboFieldType TYPE = SboFieldType.Alpha;

			///<summary>
			///Column maximal length
			///</summary>
			public const int SIZE = 100;
		}

		///<summary>
		///Definition of the column 'Object'
		///</summary>
		public static class Object
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Object";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: The UDO that created this record"; 

			///<summary>
			///Column type
			///</summary>
			public const SboFieldType TYPE = SboFieldType.Alpha;
		}

		///<summary>
		///Definition of the column 'Transfered'
		///</summary>
		public static class Transfered
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Transfered";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: Specifies whether the record was transferred in a year transfer. N - Not transferred, Y - Transferred";
		}

		///<summary>
		///Definition of the column 'UpdateDate'
		///</summary>
		public static class UpdateDate
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "UpdateDate";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: Date the record was last updated"; 
		}

		///<summary>
		///Definition of the column 'UpdateTime'
		///</summary>
		public static class UpdateTime
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "UpdateTime";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: Time the record was last updated";
		}

		///<summary>
		///Definition of the column 'UserSign'
		///</summary>
		public static class UserSign
		{
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "UserSign";

			///<summary>
			///Column description
			///</summary>
			public const string DESCR = "Default SAP: The number of the user who last updated the record"; 
		}
	}
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales packages table.
	///</summary> 
	public class SboSalesDeliveryPackagesTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "DLN7";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesDeliveryPackagesTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// Each column here carries both NAME and a DESCR text. DESCR is a separate
			/// human-readable string and is not the column name, so queries must use NAME.
			/// PackageType maps to PackageTyp, and LogInstance maps to LogInstanc.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains unique key identifying the linked document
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
				public const string DESCR = "Unique key identifying the linked document";
			}

			///<summary>
			///Contains log instance
			///</summary>
			public static class LogInstance
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "LogInstanc";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Log instance";
			}

			///<summary>
			///Contains object type
			///</summary>
			public static class ObjType
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "ObjType";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Object type";
			}

			///<summary>
			///Contains unique key identifying the package
			///</summary>
			public static class PackageNum
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "PackageNum";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Unique key identifying the package";
			}

			///<summary>
			///Contains unique key identifying the package type
			///</summary>
			public static class PackageType
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "PackageTyp";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Unique key identifying the package type";
			}

			///<summary>
			///Contains weight
			///</summary>
			public static class Weight
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "Weight";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Weight";
			}

			///<summary>
			///Contains weight unit
			///</summary>
			public static class WeightUnit
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "WeightUnit";

				///<summary>
				///Column definition
				///</summary>
				public const string DESCR = "Weight unit";
			}
		}// Columns
	} 
}

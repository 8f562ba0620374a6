namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{	
	///<summary>
	///Table definition of the SAP uom group table.
	///</summary> 
	public class SboUomGroupTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OUGP";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboUomGroupTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// The class names use the "Upg" prefix, whereas the column names
			/// use "Ugp", as the line table's UgpEntry does.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the base unit of measurement for the unit of measure group T0.ToParent.
			///</summary>
			public static class BaseUom
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseUom";
			}

			///<summary>
			///Contains the unit of measurement code T0.ToParent.
			///</summary>
			public static class UpgCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UgpCode";
			}

			///<summary>
			///Contains the unit of measurement group's unique key T0.ToParent.
			///</summary>
			public static class UpgEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UgpEntry";
			}

			///<summary>
			///Contains the unit of measurement group name T0.ToParent.
			///</summary>
			public static class UpgName
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UgpName";
			}
		}
	}
}

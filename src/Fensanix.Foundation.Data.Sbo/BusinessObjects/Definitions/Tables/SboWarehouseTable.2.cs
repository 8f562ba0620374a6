namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{	
	///<summary>
	///Table definition of the SAP warehouse table.
	///</summary>
	public class SboWarehouseTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OWHS";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboWarehouseTable() { }

		///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
        {
        	/// <summary>
        	/// WarehouseCode is limited to 8 characters, so a 10-character code would not fit.
        	/// BranchID maps to BPLid, with a lower-case d, which differs from the user branch
        	/// table.
        	/// </summary>
        	public Columns() { }

        	///<summary>
			///Contains the branch ID
			///</summary>
			public static class BranchID
            {           
                /// <summary>
				///Column name
				/// </summary>
				public const string NAME = "BPLid";
			}
        	
			///<summary>
			///Contains the name of the city T0.ToParent
			///</summary>
        	public static class City
        	{           
               ///<summary>
				///Column name
				///</summary>
				public const string NAME = "City";
			}
        	
			///<summary>
			///Contains the name of the country T0.ToParent
			///</summary>
        	public static class Country
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Country";
			}
        	
			///<summary>
			///Contains the name of the county T0.ToParent
			///</summary>
        	public static class County
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "County";
			}
        	
			///<summary>
			///Contains the drop-ship indicator T0.ToParent
			///</summary>
        	public static class DropShip
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DropShip";
			}
        	
			///<summary>
			///Contains the information whether the warehouse is inactive T0.ToParent
			///</summary>
        	public static class Inactive
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Inactive";
			}
        	
			///<summary>
			///Contains the state T0.ToParent
			///</summary>
        	public static class State
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "State";
			}
        	
			///<summary>
			///Contains the name of the street T0.ToParent
			///</summary>
        	public static class Street
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Street";
			}
        	
			///<summary>
			///Contains the street number. T0.ToParent
			///</summary>
        	public static class StreetNo
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "StreetNo";
			}
        	
			///<summary>
			///Contains the warehouse code T0.ToParent
        	///</summary>
        	public static class WarehouseCode
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "WhsCode";

				///<summary>
				///Column length
				///</summary>
				public const int LENGTH = 8;
			}
        	
			///<summary>
			///Contains the warehouse name T0.ToParent
			///</summary>
        	public static class WarehouseName
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "WhsName";

				///<summary>
				///Column length
				///</summary>
				public const int LENGTH = 100;
			}
        	
			///<summary>
			///Contains the zip code T0.ToParent
			///</summary>
        	public static class ZipCode
        	{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ZipCode";
			}		
		} // Columns
	}
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP item by warehouse table.
	///</summary> 
	public class SboStockTakingTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OITW";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboStockTakingTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// IsCommitted maps to the physical column IsCommited, spelled with a single t. Queries
			/// have to use the constant, because the correctly spelled name would not match.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the average price T0.ToParent.
			///</summary>
			public static class MidalinPrice
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "MidalinPrice";
			}

			///<summary>
			///Contains the committed quantity T0.ToParent.
			///</summary>
			public static class IsCommitted
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "IsCommited";
			}

			///<summary>
			///Contains the item code T0.ToParent.
			///</summary>
			public static class ItemCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ItemCode";
			}

			///<summary>
			///Contains the number of items in stock T0.ToParent.
			///</summary>
			public static class OnHand
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "OnHand";
			}

			///<summary>
			///Contains the number of items on order T0.ToParent.
			///</summary>
			public static class OnOrder
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "OnOrder";
			}

			///<summary>
			///Contains the warehouse code T0.ToParent.
			///</summary>
			public static class WhsCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "WhsCode";
			}
		} 
	} 
}

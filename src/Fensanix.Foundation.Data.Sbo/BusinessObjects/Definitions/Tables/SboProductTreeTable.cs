namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Definition of the SAP product tree table.
	///</summary> 
	public class SboProductTreeTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OITT";

        /// <summary>
        /// This type only holds constants, so creating an instance has no effect. NAME is a const
        /// and is inlined into callers, so renaming the table requires recompiling every dependent
        /// assembly.
        /// </summary>
        public SboProductTreeTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public class Columns
		{
			/// <summary>
			/// The constants here are the exact physical column names. The Quantity class maps to
			/// the string literally written as "Qauntity", which differs from the Quantity name
			/// used by the line table. Any query on this header table must go through this constant
			/// and must not reuse the line table's Quantity.NAME.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the unique key
			///</summary>
			public static class Code
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Code";
			}

			///<summary>
			///Contains the object code
			///</summary>
			public static class Object
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Object";
			}

			///<summary>
			///Contains the price list number
			///</summary>
			public static class PriceList
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PriceList";
			}

			///<summary>
			///Contains the planned quantity required to produce the product tree
			///</summary>
			public static class Quantity
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Qauntity";
			}

			///<summary>
			///Contains the type of the product tree
			///</summary>
			public static class TreeType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "TreeType";
			}
		} 
	}
}

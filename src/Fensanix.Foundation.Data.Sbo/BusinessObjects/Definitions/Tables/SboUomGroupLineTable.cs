namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP uom group table.
	///</summary> 
	public class SboUomGroupLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "UGP1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboUomGroupLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// AltQty and BaseQty relate the alternate unit to the base unit. For example, AltQty 1
			/// with BaseQty 12 would mean one alternate unit equals 12 base units. UgpEntry and
			/// UomEntry are the keys that join this table to the group table and the unit table.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the alternate quantity in the selected alternate unit of measurement T0.ToParent.
			///</summary>
			public static class AltQty
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "AltQty";
			}

			///<summary>
			///Contains the base quantity T0.ToParent.
			///</summary>
			public static class BaseQty
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseQty";
			}

			///<summary>
			///Contains the item's unit of measurement unique key T0.ToParent.
			///</summary>
			public static class UgpEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UgpEntry";
			}

			///<summary>
			///Contains the unit of measurement's unique key T0.ToParent.
			///</summary>
			public static class UomEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UomEntry";
			}
		} 
	} 
}

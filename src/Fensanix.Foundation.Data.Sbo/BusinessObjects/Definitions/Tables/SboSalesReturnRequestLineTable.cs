namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Ilne definition of the SAP sales return request table.
	///</summary> 
	public class SboSalesReturnRequestLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RRR1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesReturnRequestLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with DiscPrcnt, DropShip, NumPerMsr and PackQty.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the discount percentage T0.ToParent.
			///</summary>
			public static class DiscPrcnt
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DiscPrcnt";
			}

			///<summary>
			/// Contains customer's or vendor's drop-ship method.
			/// </summary>
			public static class DropShip
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DropShip";
			}

			///<summary>
			///Contains the conversion factor for the base unit of measure T0.ToParent.
			///</summary>
			public static class NumPerMsr
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumPerMsr";
			}

			///<summary>
			///Contains the quantity per package T0.ToParent.
			///</summary>
			public static class PackQty
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PackQty";
			}
		} //Columns: SboDocumentLineColumns 
	} 
}

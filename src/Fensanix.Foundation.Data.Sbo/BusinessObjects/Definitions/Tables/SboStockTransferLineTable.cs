namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP stock transfer table.
	///</summary> 
	public class SboStockTransferLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "WTR1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboStockTransferLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public class Columns : SboDocumentLineColumns
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with FromWareHouse, which maps to FromWhsCod.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the warehouse from which the items are to be transferred T0.ToParent.
			///</summary>
			public static class FromWareHouse
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "FromWhsCod";
			}
		}
	} 
}

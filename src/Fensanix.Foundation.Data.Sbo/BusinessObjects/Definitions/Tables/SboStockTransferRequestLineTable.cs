namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP stock transfer request table.
	///</summary> 
	public class SboStockTransferRequestLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "WTQ1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboStockTransferRequestLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboStockTransferLineTable.Columns 
		{
			/// <summary>
			/// This inherits SboStockTransferLineTable.Columns, so it exposes the same column names
			/// as the transfer line table, including FromWareHouse. Adding a column there also adds
			/// it here.
			/// </summary>
			public Columns() { }
		} 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP stock transfer request table.
	///</summary> 
	public class SboStockTransferRequestTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OWTQ";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboStockTransferRequestTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public class Columns : SboStockTransferTable.Columns
		{
			/// <summary>
			/// This inherits SboStockTransferTable.Columns, so the request header shares every
			/// transfer header column name. Changes to that list apply here as well.
			/// </summary>
			public Columns() { }
		}
	} 
}

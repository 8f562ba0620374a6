namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Definition of the special line of the SAP sales order table.
	///</summary>
	public class SboSalesOrderSpecialLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RDR10";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesOrderSpecialLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentSpecialLineColumns 
		{
			/// <summary>
			/// All columns come from SboDocumentSpecialLineColumns, and only the table NAME is
			/// specific here.
			/// </summary>
			public Columns() { }
		} 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Definition of the special line of the SAP sales invoice table.
	///</summary>
	public class SboSalesInvoiceSpecialLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "INV10";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesInvoiceSpecialLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentSpecialLineColumns 
		{
			/// <summary>
			/// All columns come from SboDocumentSpecialLineColumns, and the body adds nothing.
			/// </summary>
			public Columns() { }
		} 
	} 
}

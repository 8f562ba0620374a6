namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales invoice tax extension table.
	///</summary>
	public class SboSalesInvoiceTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "INV12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesInvoiceTaxExtensionTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboTaxExtensionColumns 
		{
			/// <summary>
			/// All columns come from SboTaxExtensionColumns, and only the table NAME is specific
			/// here.
			/// </summary>
			public Columns() { }
		} 
	} 
}

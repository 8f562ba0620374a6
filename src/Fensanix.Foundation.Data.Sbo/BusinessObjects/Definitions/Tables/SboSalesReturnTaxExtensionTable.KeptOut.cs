namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP sales return tax extension table.
	///</summary> 
	public class SboSalesReturnTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RDN12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesReturnTaxExtensionTable() { }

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
	} //SboSalesReturnTaxExtensionTable
}

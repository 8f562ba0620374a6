namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales credit note tax extension table.
	///</summary> 
	public class SboSalesCreditNoteTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RIN12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesCreditNoteTaxExtensionTable() { }

        ///<summary>
		///Columns definitions.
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

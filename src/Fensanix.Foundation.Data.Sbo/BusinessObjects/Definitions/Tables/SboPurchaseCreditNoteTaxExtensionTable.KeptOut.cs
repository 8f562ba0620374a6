namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP purchase credit note tax extension table.
	///</summary> 
	public class SboPurchaseCreditNoteTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RPC12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseCreditNoteTaxExtensionTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboTaxExtensionColumns 
		{
			/// <summary>
			/// All columns come from SboTaxExtensionColumns, and the body adds none. The table
			/// differs from the other tax extension tables only in NAME.
			/// </summary>
			public Columns() { }
		} 
	} 
}

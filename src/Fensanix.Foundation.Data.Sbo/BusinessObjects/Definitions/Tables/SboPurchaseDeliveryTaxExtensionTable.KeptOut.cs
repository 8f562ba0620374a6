namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP purchase delivery tax extension table.
	///</summary> 
	public class SboPurchaseDeliveryTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "PDN12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseDeliveryTaxExtensionTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboTaxExtensionColumns 
		{
			/// <summary>
			/// All columns come from SboTaxExtensionColumns, and only the table NAME differs from
			/// the sibling tax extension tables.
			/// </summary>
			public Columns() { }
		} 
	} 
}

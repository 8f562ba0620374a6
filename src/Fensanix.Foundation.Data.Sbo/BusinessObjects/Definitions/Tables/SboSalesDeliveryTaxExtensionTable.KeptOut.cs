namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales delivery tax extension table.
	///</summary> 
	public class SboSalesDeliveryTaxExtensionTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "DLN12";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesDeliveryTaxExtensionTable() { }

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

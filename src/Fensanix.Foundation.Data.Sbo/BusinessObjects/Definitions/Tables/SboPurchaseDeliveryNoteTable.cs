namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP purchase delivery note table.
	///</summary> 
	public class SboPurchaseDeliveryNoteTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OPDN";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseDeliveryNoteTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentColumns 
		{
			/// <summary>
			/// This extends SboDocumentColumns with SupplierRef only. SupplierRef maps to
			/// NumAtCard.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the identification number as the customer or creditor T0.ToParent.
			///</summary>
			public static class SupplierRef
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumAtCard";
			}
		} //Columns: SboDocumentColumns 
	} 
}

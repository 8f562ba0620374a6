namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP purchase credit note table.
	///</summary> 
	public class SboPurchaseCreditNoteLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RPC1";

		///<summary>
		///Table description
		///</summary>
		public const string DESCR = "Purchase credit note line";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseCreditNoteLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// Columns inherits SboDocumentLineColumns. Nested classes declared in the base can
			/// therefore be reached through this Columns name as well, and only PackQty is added
			/// here.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the quantity per package T0.ToParent.
			///</summary>
			public static class PackQty
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PackQty";
			}
		} //Columns: SboDocumentLineColumns 
	} 
}

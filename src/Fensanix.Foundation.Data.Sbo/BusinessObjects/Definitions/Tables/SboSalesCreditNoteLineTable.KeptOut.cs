namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP sales credit note table.
	///</summary> 
	public class SboSalesCreditNoteLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RIN1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesCreditNoteLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with NoInvtryMv and PackQty.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the no inventory movement check box value T0.ToParent.
			///</summary>
			public static class NoInvtryMv
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NoInvtryMv";
			}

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
		} 
	} 
}

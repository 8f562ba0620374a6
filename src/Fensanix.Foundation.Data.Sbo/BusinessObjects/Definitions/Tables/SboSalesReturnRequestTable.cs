namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales return request table.
	///</summary> 
	public class SboSalesReturnRequestTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "ORRR";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesReturnRequestTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentColumns 
		{
			/// <summary>
			/// This extends SboDocumentColumns with three header columns.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the payment terms group number T0.ToParent.
			///</summary>
			public static class PaymentTermsGroupNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "GroupNum";
			}

			///<summary>
			///Contains the Pick and Pack remarks T0.ToParent.
			///</summary>
			public static class PickPackRemarks
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PickRmrk";
			}

			///<summary>
			///Contains the code for determining the default carrier (shipping company) T0.ToParent.
			///</summary>
			public static class TrnspCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "TrnspCode";
			}
		} //Columns: SboDocumentColumns 
	} 
}

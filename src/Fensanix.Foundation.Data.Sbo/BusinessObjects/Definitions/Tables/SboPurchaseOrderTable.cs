namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP purchase order table.
	///</summary> 
	public class SboPurchaseOrderTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OPOR";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseOrderTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentColumns 
		{
			/// <summary>
			/// Canceled derives from SboDocumentColumns.Canceled and redeclares NAME with "new".
			/// That hides the base constant, so PurchaseOrderTable.Columns.Canceled.NAME resolves
			/// to the string declared here. Code that reads the base class directly still gets the
			/// base value.
			/// </summary>
			public Columns() { }

			///<summary>
			///Document status.
			///</summary>
			public class Canceled : SboDocumentColumns.Canceled
			{           
                ///<summary>
				///Column name
				///</summary>
				public new const string NAME = "CANCELED";
			}

			///<summary>
			///Contains the primary delivery address T0.ToParent.
			///</summary>
			public static class Address2
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Address2";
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

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP purchase invoice table.
	///</summary> 
	public class SboPurchaseInvoiceTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OPCH";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseInvoiceTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentColumns 
		{
			/// <summary>
			/// This extends SboDocumentColumns. IsReserveInvoice maps to the physical column isIns,
			/// so queries must use the constant rather than the class name.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the inventory status T0.ToParent.
			///</summary>
			public static class InventoryStatus
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "InvntSttus";
			}

			///<summary>
			///Contains the infor whether invoice is a reserve invoice T0.ToParent.
			///</summary>
			public static class IsReserveInvoice
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "isIns";
			}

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

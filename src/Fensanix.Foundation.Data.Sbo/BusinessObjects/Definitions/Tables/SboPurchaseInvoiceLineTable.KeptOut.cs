namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP purchase invoice table.
	///</summary> 
	public class SboPurchaseInvoiceLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "PCH1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboPurchaseInvoiceLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with InventoryStatus, NumPerMsr and PackQty.
			/// Those three are reachable only through this derived name.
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
			///Contains the conversion factor for the base unit of measure T0.ToParent.
			///</summary>
			public static class NumPerMsr
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumPerMsr";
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
		} //Columns: SboDocumentLineColumns 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP Sales Invoice table.
	///</summary>
	public class SboSalesInvoiceLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "INV1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesInvoiceLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with NumPerMsr and PackQty.
			/// </summary>
			public Columns() { }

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
		} 
	} 
}

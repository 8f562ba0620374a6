namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{		
	///<summary>
	///Line definition of the SAP Sales Order table.
	///</summary>
	public class SboSalesOrderLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RDR1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesOrderLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentLineColumns 
		{
			/// <summary>
			/// This extends SboDocumentLineColumns with DiscPrcnt, DropShip, NumPerMsr and PackQty.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the discount percentage T0.ToParent.
			///</summary>
			public static class DiscPrcnt
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DiscPrcnt";
			}

			///<summary>
			///Contains customer's or vendor's drop-ship method T0.ToParent.
			///</summary>
			public static class DropShip
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DropShip";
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
		} 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP Sales Delivery table.
	///</summary>
	public class SboSalesDeliveryNoteTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "ODLN";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesDeliveryNoteTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns : SboDocumentColumns 
		{
			/// <summary>
			/// This extends SboDocumentColumns. TrackNo also carries SIZE = 30, and a caller
			/// writing this column can use it to bound the value length, for example by cutting a
			/// 35-character tracking number to 30.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the number that refers to definitions of terms of payment T0.ToParent.
			///</summary>
			public static class PaymentTermsGroupNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "GroupNum";
			}

			/// <summary>
			/// This is only for SAP 9.2
			/// </summary>
			public static class TrackNo
			{
				/// <summary>
				/// Column name
				/// </summary>
				public const string NAME = "TrackNo";

				/// <summary>
				/// Column maximal length
				/// </summary>
				public const int SIZE = 30;
			}

			/// <summary>
			/// Contains the code for determining the default carrier (shipping company) T0.ToParent.
			/// </summary>
			public static class TrnspCode
			{           
				/// <summary>
				/// Column name
				/// </summary>
				public const string NAME = "TrnspCode";
			}
		} //Columns: SboDocumentColumns 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP vat group table.
	///</summary> 
	public class SboVatGroupTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OVTG";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboVatGroupTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// Code is limited to 20 characters and Name to 100. Values longer than these lengths
			/// will not fit the columns.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains a number that identifies the tax rate T0.ToParent.
			///</summary>
			public static class Code
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Code";

				///<summary>
				///Column length
				///</summary>
				public const int LENGTH = 20;
			}

			///<summary>
			///Contains the name of the vat group T0.ToParent.
			///</summary>
			public static class Name
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Name";

				///<summary>
				///Column length
				///</summary>
				public const int LENGTH = 100;
			}
		} 
	} 
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Line definition of the SAP vat group table.
	///</summary> 
	public class SboVatGroupLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "VTG1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboVatGroupLineTable() { }

		///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// Code carries LENGTH = 20, matching the Code column of the vat group header table.
			/// The two should stay equal so that line codes can join to the header.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the tax type code T0.ToParent.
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
			///Contains the date by which the tax rate is to take effect. T0.ToParent.
			///</summary>
			public static class EffectiveDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "EffecDate";
			}
		} //Columns
	} //SboVatGroupLineTable
}

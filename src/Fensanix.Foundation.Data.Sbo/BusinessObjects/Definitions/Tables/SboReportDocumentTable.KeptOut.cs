namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP report document table.
	///</summary> 
	public class SboReportDocumentTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RDOC";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboReportDocumentTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// Only DocCode and Template are exposed for this table. Any other column has to be
			/// added here before queries can name it through these constants.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the document code T0.ToParent.
			///</summary>
			public static class DocCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocCode";
			}

			///<summary>
			///Contains the name of the report template T0.ToParent.
			///</summary>
			public static class Template
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Template";
			}
		} //Columns

	} //SboReportDocumentTable
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP uom table.
	///</summary> 
	public class SboUomTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OUOM";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboUomTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// UomCode carries LENGTH = 20. A caller can use it to limit codes before writing them,
			/// so a code of 25 characters would not fit.
			/// </summary>
			public Columns() { }

			/// <summary>
			/// Contains the unit of measurement code T0.ToParent
			/// </summary>
			public static class UomCode
			{           
                /// <summary>
				/// Column name
				/// </summary>
				public const string NAME = "UomCode";

				/// <summary>
				/// Column length
				/// </summary>
				public const int LENGTH = 20;
			}

			///<summary>
			///Contains the unit of measurement's unique key. T0.ToParent
			///</summary>
			public static class UomEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UomEntry";
			}

			///<summary>
			///Contains the unit of measurement name T0.ToParent
			///</summary>
			public static class UomName
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UomName";
			}
		} 
	} 
}

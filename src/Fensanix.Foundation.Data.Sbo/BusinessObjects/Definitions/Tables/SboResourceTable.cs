
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP resource table.
	///</summary> 
	public class SboResourceTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "ORSC";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboResourceTable() { }

		///<summary>
		///Column definitions.
		///</summary>
		public class Columns
		{
			/// <summary>
			/// ResourceCode and ResourceName map to the shorter physical names ResCode and ResName.
			/// Queries must use the constants, not the class names.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains the bar code
			///</summary>
			public static class CodeBars
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "CodeBars";
			}

            /// <summary>
            /// Contains the resource code
            /// </summary>
            public static class ResourceCode
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "ResCode";
            }

            /// <summary>
            /// Contains the name of the resource
            /// </summary>
            public static class ResourceName
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "ResName";
            }
        }
	} // SboResourceTable
}

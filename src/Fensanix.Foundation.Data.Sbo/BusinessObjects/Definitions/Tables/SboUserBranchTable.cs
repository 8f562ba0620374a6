namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP user branch table.
	///</summary> 
	public class SboUserBranchTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "USR6";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboUserBranchTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public class Columns 
		{
			public Columns() { }

			///<summary>
			///Contains the branch ID T0.ToParent.
			///</summary>
			public static class BranchID
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BPLId";
			}

			///<summary>
			///Contains the path of the user digital certificate
			///</summary>
			public static class DigCrtPath
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "DigCrtPath";
			}

			///<summary>
			///Contains the user code T0.ToParent.
			///</summary>
			public static class UserCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UserCode";
			}
		} 
	} 
}

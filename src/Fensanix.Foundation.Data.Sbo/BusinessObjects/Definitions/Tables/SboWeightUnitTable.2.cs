namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP weight unit table.
	///</summary> 
	public class SboWeightUnitTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OWGT";

        /// <summary>
        /// Unlike the other tables, Columns here is a static class, so it can neither be
        /// instantiated nor inherited. WeightInMG maps to the physical column WightInMG, and
        /// queries must use that spelling.
        /// </summary>
        public SboWeightUnitTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
        public static class Columns
        {
            ///<summary>
			///Contains the unit code T0.ToParent
			///</summary>
			public static class UnitCode
            {           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UnitCode";
			}

			///<summary>
			///Contains the unit display T0.ToParent
			///</summary>
			public static class UnitDisply
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "UnitDisply";
			}

			///<summary>
			///Contains the weight in MG T0.ToParent
			///</summary>
			public static class WeightInMG
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "WightInMG";
			}
		}
	} // SboWeightUnitTable
}

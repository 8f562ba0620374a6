namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales quotation line table.
	///</summary> 
	public class SboSalesQuotationLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "QUT1";

        /// <summary>
        /// This holds only constants and has no state.
        /// </summary>
        public SboSalesQuotationLineTable() { }

		///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// This Columns has no base class. Its column set and physical names match the purchase
			/// quotation line table one for one, so a change made in one list does not carry over
			/// to the other.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains string form of the SboSalesQuotationLineTable.Description T0.ToParent.
			///</summary>
			public static class Description
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Dscription";
			}

			///<summary>
			///Contains the SboSalesQuotationTable.DocEntry T0.ToParent.
			///</summary>
			public static class DocEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocEntry";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.ItemCode T0.ToParent.
			///</summary>
			public static class ItemCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ItemCode";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.LineNum T0.ToParent.
			///</summary>
			public static class LineNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LineNum";
			}

			///<summary>
			///A string defining whether this SAP Sales Quotation Line is considered Closed, Cancelled, Active etc. T0.ToParent.
			///</summary>
			public static class LineStatus
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LineStatus";
			}

			///<summary>
			///Contains string from of the SboSalesQuotationTable.ObjectType T0.ToParent.
			///</summary>
			public static class ObjectType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ObjType";
			}

			///<summary>
			///Contains the result of SboSalesQuotationLineTable.OpenQty*SboSalesQuotationLineTable.UnitPrice T0.ToParent.
			///</summary>
			public static class OpenQty
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "OpenQty";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.Price T0.ToParent.
			///</summary>
			public static class Price
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Price";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.RequiredQty T0.ToParent.
			///</summary>
			public static class Quantity
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Quantity";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.NumPerMeasure T0.ToParent.
			///</summary>
			public static class QuantityPerUom
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumPerMsr";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.MeasureUnit T0.ToParent.
			///</summary>
			public static class Uom
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "unitMsr";
			}

			///<summary>
			///Contains the SboSalesQuotationLineTable.VisualOrder T0.ToParent.
			///</summary>
			public static class VisOrder
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "VisOrder";
			}
		} //Columns
	} //SboSalesQuotationLineTable
}

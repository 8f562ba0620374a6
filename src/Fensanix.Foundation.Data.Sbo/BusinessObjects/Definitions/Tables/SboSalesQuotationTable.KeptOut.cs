namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Table definition of the SAP sales quotation table.
	///</summary> 
	public class SboSalesQuotationTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "OQUT";

		/// <summary>
		/// This holds only constants and has no state.
		/// </summary>
		public SboSalesQuotationTable() { }

		///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// This Columns has no base class and declares every column itself. ShipToAddress maps
			/// to Address2 and DocCurrency maps to DocCur.
			/// </summary>
			public Columns() { }

			///<summary>
			///Document canceled
			///</summary>
			public static class Canceled
			{
				///<summary>
				///Column name
				///</summary>
				public const string NAME = "CANCELED";
			}

			///<summary>
			///Contains the SboSalesQuotationTable.BusinessPartnerCode T0.ToParent.
			///</summary>
			public static class CardCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CardCode";
			}

			///<summary>
			///Contains the SboSalesQuotationTable.BusinessPartnerName T0.ToParent.
			///</summary>
			public static class CardName
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CardName";
			}

			///<summary>
			///Contains the SboSalesQuotationTable. Currency T0.ToParent.
			///</summary>
			public static class DocCurrency
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocCur";
			}

			///<summary>
			///Contains SboSalesQuotationTable.PostingDate T0.ToParent.
			///</summary>
			public static class DocDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocDate";
			}

			///<summary>
			///Contains SboSalesQuotationTable.ValidUntill T0.ToParent.
			///</summary>
			public static class DocDueDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocDueDate";
			}

			///<summary>
			///Column holding DocEntry T0.ToParent.
			///</summary>
			public static class DocEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocEntry";
			}

			///<summary>
			///Contains SboSalesQuotationTable.DocNum T0.ToParent.
			///</summary>
			public static class DocNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocNum";
			}

			///<summary>
			///This column is of Sbo type document status. T0.ToParent.
			///</summary>
			public static class DocStatus
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocStatus";
			}

			///<summary>
			///Contains the value of the Sales Quotation Total amounts (only GDS) T0.ToParent.
			///</summary>
			public static class DocTotal
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocTotal";
			}

			///<summary>
			///Contains the value of the foreign Sales Quotation Total amounts (only GDS) T0.ToParent.
			///</summary>
			public static class DocTotalFC
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocTotalFC";
			}

			///<summary>
			///Contains SboSalesQuotationTable.NumAtCard T0.ToParent.
			///</summary>
			public static class NumAtCard
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumAtCard";
			}

			///<summary>
			///Contains SboSalesQuotationTable.ObjectType T0.ToParent.
			///</summary>
			public static class ObjType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ObjType";
			}

			///<summary>
			///Contains SboSalesQuotationTable.ShippingAddress T0.ToParent.
			///</summary>
			public static class ShipToAddress
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Address2";
			}

			///<summary>
			///Contains SboSalesQuotationTable.ShippingCode T0.ToParent.
			///</summary>
			public static class ShipToCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ShipToCode";
			}

			///<summary>
			///Contains SboSalesQuotationTable.TaxDate T0.ToParent.
			///</summary>
			public static class TaxDate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "TaxDate";
			}
		} //Columns
	} 
}

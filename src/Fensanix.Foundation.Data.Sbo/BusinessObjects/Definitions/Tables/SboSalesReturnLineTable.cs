
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Ilne definition of the SAP sales return table.
	///</summary> 
	public class SboSalesReturnLineTable
	{
		///<summary>
		///Table name
		///</summary>        
        public const string NAME = "RDN1";

		/// <summary>
		/// This holds only constants and has no state.
		/// </summary>
		public SboSalesReturnLineTable() { }

        ///<summary>
		///Column definitions.
		///</summary>     
		public class Columns
		{
			/// <summary>
			/// This Columns has no base class, unlike the other line tables that inherit
			/// SboDocumentLineColumns. Every column reachable through it is declared below. Several
			/// class names differ from their physical names: ItemDescription maps to Dscription,
			/// PriceBeforeDiscount to PriceBefDi, DiscountPct to DiscPrcnt, WarehouseCode to
			/// WhsCode and Uom to unitMsr.
			/// </summary>
			public Columns() { }

			///<summary>
			///Contains SboSalesReturnLineTable.BaseDocNum T0.ToParent.
			///</summary>
			public static class BaseDocNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseDocNum";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.BaseEntry T0.ToParent.
			///</summary>
			public static class BaseEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseEntry";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.BaseLine T0.ToParent.
			///</summary>
			public static class BaseLine
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseLine";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.BaseRef T0.ToParent.
			///</summary>
			public static class BaseRef
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseRef";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.BaseType T0.ToParent.
			///</summary>
			public static class BaseType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "BaseType";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.CodeBars T0.ToParent.
			///</summary>
			public static class CodeBars
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "CodeBars";
			}

			///<summary>
			///Contains SboSalesReturnLineTable.Currency T0.ToParent.
			///</summary>
			public static class Currency
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Currency";
			}

			///<summary>
			///Contains SBO discount percent T0.ToParent.
			///</summary>
			public static class DiscountPct
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DiscPrcnt";
			}

			///<summary>
			///Contains SboSalesReturnLine.DocEntry T0.ToParent.
			///</summary>
			public static class DocEntry
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocEntry";
			}

			///<summary>
			///Contains the SboSalesReturnTable.DocNum T0.ToParent.
			///</summary>
			public static class DocNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "DocNum";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.ItemCode T0.ToParent.
			///</summary>
			public static class ItemCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ItemCode";
			}

			///<summary>
			///Contains the item description T0.ToParent.
			///</summary>
			public static class ItemDescription
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Dscription";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.LineNum T0.ToParent.
			///</summary>
			public static class LineNum
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LineNum";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.LineTotal T0.ToParent.
			///</summary>
			public static class LineTotal
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LineTotal";
			}

			///<summary>
			///Contains the SboSalesReturnLine.LineVat T0.ToParent.
			///</summary>
			public static class LineVat
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "LineVat";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.NumPerMeasure T0.ToParent.
			///</summary>
			public static class NumPerMsr
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "NumPerMsr";
			}

			///<summary>
			///Contains ObjType T0.ToParent.
			///</summary>
			public static class ObjectType
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "ObjType";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.Price T0.ToParent.
			///</summary>
			public static class Price
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Price";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.PriceBeforeDiscount T0.ToParent.
			///</summary>
			public static class PriceBeforeDiscount
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "PriceBefDi";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.RequiredQty T0.ToParent.
			///</summary>
			public static class Quantity
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Quantity";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.Rate T0.ToParent.
			///</summary>
			public static class Rate
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "Rate";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.MeasureUnit T0.ToParent.
			///</summary>
			public static class Uom
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "unitMsr";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.VatPrcnt T0.ToParent.
			///</summary>
			public static class VatPrcnt
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "VatPrcnt";
			}

			///<summary>
			///Contains the SboSalesReturnLineTable.WareHouseCode T0.ToParent.
			///</summary>
			public static class WarehouseCode
			{           
                ///<summary>
				///Column name
				///</summary>
				public const string NAME = "WhsCode";
			}
		} //Columns
	} //SboSalesReturnLineTable
}

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Line table of purchase quotations, whose rows belong to OPQT. It lists its own columns
	/// instead of inheriting SboDocumentLineColumns.
	/// </summary>
	public class SboPurchaseQuotationLineTable
	{
		/// <summary>
		/// Table name for queries. It pairs with the header table OPQT by DocEntry.
		/// </summary>
		public const string NAME = "PQT1";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseQuotationLineTable()
		{
		}


		/// <summary>
		/// Columns contained by the table. Each nested class holds one column name in NAME.
		/// </summary>
		public class Columns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}


			/// <summary>
			/// Line description
			/// </summary>
			public static class Description
			{
				/// <summary>
				/// The stored column name is spelled Dscription, so the class name and the string
				/// differ.
				/// </summary>
				public const string NAME = "Dscription";
			}

			/// <summary>
			/// DocEntry
			/// </summary>
			public static class DocEntry
			{
				/// <summary>
				/// Links each line to its OPQT header row, which has a DocEntry column of the same
				/// name.
				/// </summary>
				public const string NAME = "DocEntry";
			}
	
			/// <summary>
			/// ItemCode
			/// </summary>
			public static class ItemCode
			{
				public const string NAME = "ItemCode";
			}

			/// <summary>
			/// LineNum
			/// </summary>
			public static class LineNum
			{
				public const string NAME = "LineNum";
			}

			/// <summary>
			/// LineStatus
			/// </summary>
			public static class LineStatus
			{
				public const string NAME = "LineStatus";
			}

			/// <summary>
			/// ObjectType
			/// </summary>
			public static class ObjectType
			{
				public const string NAME = "ObjType";
			}

			/// <summary>
			/// OpenQty
			/// </summary>
			public static class OpenQty
			{
				public const string NAME = "OpenQty";
			}
	
			/// <summary>
			/// Price
			/// </summary>
			public static class Price
			{
				public const string NAME = "Price";
			}

			/// <summary>
			/// Quantity
			/// </summary>
			public static class Quantity
			{
				public const string NAME = "Quantity";
			}
	
			/// <summary>
			/// QuantityPerUom
			/// </summary>
			public static class QuantityPerUom
			{
				/// <summary>
				/// The class is called QuantityPerUom but the column it names is NumPerMsr.
				/// </summary>
				public const string NAME = "NumPerMsr";
			}

			
	
			/// <summary>
			/// Uom
			/// </summary>
			public static class Uom
			{
				/// <summary>
				/// Unit of measure column. The name starts in lower case and is used exactly as
				/// written.
				/// </summary>
				public const string NAME = "unitMsr";
			}

	
			/// <summary>
			/// VisOrder
			/// </summary>
			public static class VisOrder
			{
				public const string NAME = "VisOrder";
			}
			
		}
	}
}

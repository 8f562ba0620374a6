namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Header table of purchase quotations, with lines in PQT1. Its columns are listed here
	/// directly, not inherited.
	/// </summary>
	public class SboPurchaseQuotationTable
	{
		/// <summary>
		/// Table name for queries. PQT1 rows refer to it through DocEntry.
		/// </summary>
		public const string NAME = "OPQT";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseQuotationTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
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
			/// Canceled.
			/// </summary>
			public static class Canceled
			{
				/// <summary>
				/// The column name is all upper case and is used exactly as written.
				/// </summary>
				public const string NAME = "CANCELED";
			}

			/// <summary>
			/// Business partner code.
			/// </summary>
			public static class CardCode
			{
				public const string NAME = "CardCode";
			}

			/// <summary>
			/// Business partner name.
			/// </summary>
			public static class CardName
			{
				public const string NAME = "CardName";
			}

			/// <summary>
			/// Document currency.
			/// </summary>
			public static class DocCurrency
			{
				/// <summary>
				/// The class is called DocCurrency but the column it names is DocCur.
				/// </summary>
				public const string NAME = "DocCur";
			}

			/// <summary>
			/// Document date.
			/// </summary>
			public static class DocDate
			{
				public const string NAME = "DocDate";
			}

			/// <summary>
			/// Document due date.
			/// </summary>
			public static class DocDueDate
			{
				public const string NAME = "DocDueDate";
			}


			/// <summary>
			/// DocEntry
			/// </summary>
			public static class DocEntry
			{
				/// <summary>
				/// The key matched by DocEntry on PQT1 lines. DocNum is a separate column.
				/// </summary>
				public const string NAME = "DocEntry";
			}
	

			/// <summary>
			/// DocNum
			/// </summary>
			public static class DocNum
			{
				public const string NAME = "DocNum";
			}


			/// <summary>
			/// DocStatus
			/// </summary>
			public static class DocStatus
			{
				public const string NAME = "DocStatus";
			}

			/// <summary>
			/// Document total amount.
			/// </summary>
			public static class DocTotal
			{
				public const string NAME = "DocTotal";
			}
	
			/// <summary>
			/// Document total amount in foreign currency.
			/// </summary>
			public static class DocTotalFC
			{
				/// <summary>
				/// Total in foreign currency, kept next to DocTotal. Read the one that matches
				/// DocCur.
				/// </summary>
				public const string NAME = "DocTotalFC";
			}

			/// <summary>
			/// Business partner reference number.
			/// </summary>
			public static class NumAtCard
			{
				public const string NAME = "NumAtCard";
			}

			/// <summary>
			/// ObjType
			/// </summary>
			public static class ObjType
			{
				public const string NAME = "ObjType";
			}

			/// <summary>
			/// Ship to address.
			/// </summary>
			public static class ShipToAddress
			{
				/// <summary>
				/// The ship-to address text is stored in Address2. ShipToCode is a separate column.
				/// </summary>
				public const string NAME = "Address2";
			}
	

			/// <summary>
			/// ShipToCode
			/// </summary>
			public static class ShipToCode
			{
				public const string NAME = "ShipToCode";
			}

			/// <summary>
			/// TaxDate
			/// </summary>
			public static class TaxDate
			{
				public const string NAME = "TaxDate";
			}
		}
	}
}

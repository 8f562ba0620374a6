/*
 * Names the incoming payment table and its columns; CardCode and CardName have LENGTH values of 15
 * and 100. Several C# names differ from their SQL names: DocCurrency is DocCurr, Remarks is
 * Comments, and the Transfer entries map to TrsfrAcct, TrsfrDate, TrsfrRef and TrsfrSum.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboIncomingPaymentTable
	{
		public const string NAME = "ORCT";

		public class Columns
		{
			public static class CardCode
			{
				public const string NAME = "CardCode";
				public const int LENGTH = 15;
			}

			public static class CardName
			{
				public const string NAME = "CardName";
				/// <summary>
				/// CardName allows 100 here, half the 200 given for CardName on the business
				/// partner table.
				/// </summary>
				public const int LENGTH = 100;
			}

			public static class DocCurrency
			{
				public const string NAME = "DocCurr";
			}

			public static class DocDate
			{
				public const string NAME = "DocDate";
			}

			public static class DocEntry
			{
				public const string NAME = "DocEntry";
			}

			public static class DocNum
			{
				public const string NAME = "DocNum";
			}

			public static class DocType
			{
				public const string NAME = "DocType";
			}

			public static class Remarks
			{
				public const string NAME = "Comments";
			}

			public static class TransferAccount
			{
				public const string NAME = "TrsfrAcct";
			}

			public static class TransferDate
			{
				public const string NAME = "TrsfrDate";
			}

			public static class TransferReference
			{
				public const string NAME = "TrsfrRef";
			}

			public static class TransferSum
			{
				public const string NAME = "TrsfrSum";
			}
		}
    }
}

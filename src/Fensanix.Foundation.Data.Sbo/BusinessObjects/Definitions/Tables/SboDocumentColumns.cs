/*
 * Collects the header column names shared by document tables. The class is non-static, so a table
 * definition such as the draft table can inherit it and expose every nested class through its own
 * Columns. It gives no table NAME of its own. Each nested class holds NAME, and some also hold a
 * DESCR text.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboDocumentColumns
	{
		/// <summary>
		/// NAME is the upper-case CANCELED, written exactly as the column's SQL spelling.
		/// </summary>
		public class Canceled
		{
			public const string NAME = "CANCELED";
			public const string DESCR = "Record is void if 'Y'";
		}

		public static class AttachmentEntry
		{
			public const string NAME = "AtcEntry";
		}

		/// <summary>
		/// The C# name BillToAddress resolves to the SQL column Address, and ShipToAddress below
		/// resolves to Address2.
		/// </summary>
		public static class BillToAddress
		{
			public const string NAME = "Address";
		}

		public static class CancelDate
		{
			public const string NAME = "CancelDate";
		}

		public static class CardCode
		{
			public const string NAME = "CardCode";
			public const string DESCR = "Reference to OCRD.CardCode";
		}

		public static class CardName
		{
			public const string NAME = "CardName";
			public const string DESCR = "Copy of OCRD.CardName";
		}

		public static class CntctCode
		{
			public const string NAME = "CntctCode";
		}

		public static class Comments
		{
			public const string NAME = "Comments";
		}

		public static class Confirmed
		{
			public const string NAME = "Confirmed";
		}

		public static class CreateDate
		{
			public const string NAME = "CreateDate";
		}

		public static class DiscSum
		{
			public const string NAME = "DiscSum";
		}

		/// <summary>
		/// DocCurrency resolves to DocCur here, but the incoming payment table spells its currency
		/// column DocCurr, so the two NAME values are not interchangeable.
		/// </summary>
		public static class DocCurrency
		{
			public const string NAME = "DocCur";
		}

		public static class DocDate
		{
			public const string NAME = "DocDate";
			public const string DESCR = "Document date";
		}

		public static class DocDueDate
		{
			public const string NAME = "DocDueDate";
			public const string DESCR = "Document due-date";
		}

		public static class DocEntry
		{
			public const string NAME = "DocEntry";
			public const string DESCR = "Unique key identifying the record";
		}

		/// <summary>
		/// DocNum has the same DESCR text as DocEntry, so the DESCR strings do not tell these two
		/// columns apart; use NAME to do that.
		/// </summary>
		public static class DocNum
		{
			public const string NAME = "DocNum";
			public const string DESCR = "Unique key identifying the record";
		}

		public static class DocRate
		{
			public const string NAME = "DocRate";
		}

		public static class DocStatus
		{
			public const string NAME = "DocStatus";
		}

		public static class DocTotal
		{
			public const string NAME = "DocTotal";
		}

		public static class DocTotalFC
		{
			public const string NAME = "DocTotalFC";
		}

		public static class GroupNum
		{
			public const string NAME = "GroupNum";
		}

		public static class LicTradNum
		{
			public const string NAME = "LicTradNum";
		}

		public static class NumAtCard
		{
			public const string NAME = "NumAtCard";
		}

		public static class ObjType
		{
			public const string NAME = "ObjType";
		}

		/// <summary>
		/// On the header, PartSupply resolves to PartSupply, but the line columns class maps its
		/// PartSupply to BackOrdr.
		/// </summary>
		public static class PartSupply
		{
			public const string NAME = "PartSupply";
		}

		public static class PayToCode
		{
			public const string NAME = "PayToCode";
			public const string DESCR = "Reference to CRD1.Address";
		}

		public static class Ref2
		{
			public const string NAME = "Ref2";
		}

		public static class ShipToAddress
		{
			public const string NAME = "Address2";
		}

		public static class ShipToCode
		{
			public const string NAME = "ShipToCode";
			public const string DESCR = "Reference to CRD1.Address";
		}

		public static class SlpCode
		{
			public const string NAME = "SlpCode";
		}

		public static class TaxDate
		{
			public const string NAME = "TaxDate";
		}

		public static class TotalExpns
		{
			public const string NAME = "TotalExpns";
		}

		public static class VatSum
		{
			public const string NAME = "VatSum";
		}

		public static class Weight
		{
			public const string NAME = "Weight";
		}
	}
}

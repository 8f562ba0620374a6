/*
 * Holds the SQL identifiers for the business partner table as compile-time constants. NAME on the
 * outer class is the table name, and each nested class under Columns carries one column name,
 * sometimes with a LENGTH. Because these are const values, the compiler copies them into every
 * calling assembly, so changing one requires rebuilding the callers. Columns is a plain,
 * non-static class, so it can be inherited, while the column holders inside it are static.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboBusinessPartnerTable
	{
		public const string NAME = "OCRD";

		public class Columns
		{
			public static class CardCode
			{
				public const string NAME = "CardCode";
				/// <summary>
				/// The LENGTH of 15 equals the CardCode LENGTH on the incoming payment table, so a
				/// code that fits one also fits the other.
				/// </summary>
				public const int LENGTH = 15;
			}

			public static class CardName
			{
				public const string NAME = "CardName";
				/// <summary>
				/// CardName allows 200 here but only 100 on the incoming payment table, so a value
				/// taken from this column may be longer than that column takes.
				/// </summary>
				public const int LENGTH = 200;
			}

			public static class CardType
			{
				public const string NAME = "CardType";
			}

			public static class CntctPrsn
			{
				public const string NAME = "CntctPrsn";
			}

			public static class Country
			{
				public const string NAME = "Country";
			}

			public static class Currency
			{
				public const string NAME = "Currency";
			}

			/// <summary>
			/// The C# names DefaultBillToAddress and DefaultShipToAddress differ from the SQL names
			/// BillToDef and ShipToDef, so queries must use NAME and not the class name.
			/// </summary>
			public static class DefaultBillToAddress
			{
				public const string NAME = "BillToDef";
				public const int LENGTH = 50;
			}

			public static class DefaultShipToAddress
			{
				public const string NAME = "ShipToDef";
				public const int LENGTH = 50;
			}

			public static class ECVatGroup
			{
				public const string NAME = "ECVatGroup";
			}

			public static class GlblLocNum
			{
				public const string NAME = "GlblLocNum";
			}

			public static class GroupCode
			{
				public const string NAME = "GroupCode";
			}

			public static class LicTradNum
			{
				public const string NAME = "LicTradNum";
			}

			public static class ListNum
			{
				public const string NAME = "ListNum";
			}


			public static class Phone1
			{
				public const string NAME = "Phone1";
			}

			public static class QryGroup1
			{
				public const string NAME = "QryGroup1";
			}

			public static class QryGroup2
			{
				public const string NAME = "QryGroup2";
			}

			public static class QryGroup3
			{
				public const string NAME = "QryGroup3";
			}

			/// <summary>
			/// The lower-case frozen and valid classes keep the exact casing of their NAME values,
			/// and the item table declares the same three frozen names.
			/// </summary>
			public static class frozenFor
			{
				public const string NAME = "frozenFor";
			}

			public static class frozenFrom
			{
				public const string NAME = "frozenFrom";
			}

			public static class frozenTo
			{
				public const string NAME = "frozenTo";
			}

			public static class validFor
			{
				public const string NAME = "validFor";
			}

			public static class validFrom
			{
				public const string NAME = "validFrom";
			}

			public static class validTo
			{
				public const string NAME = "validTo";
			}
		}
    }
}

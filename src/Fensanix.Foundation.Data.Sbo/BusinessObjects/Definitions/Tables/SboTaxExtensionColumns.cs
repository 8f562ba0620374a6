namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	///<summary>
	///Common definition of tax extension tables.
	///</summary>
	public class SboTaxExtensionColumns
	{
		/// <summary>
		/// This is the base class for every tax extension Columns type. A nested class added here
		/// appears under each derived table's Columns name. The columns come in pairs, with the B
		/// suffix for the billing address and the S suffix for the shipping address, so a new
		/// address field normally needs both variants.
		/// </summary>
		public SboTaxExtensionColumns() { }

		///<summary>
		///Contains the second line of bill to address. T0.ToParent.
		///</summary>
		public static class Address2B
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Address2B";
		}

		///<summary>
		///Contains the second line of ship to address.
		///</summary>
		public static class Address2S
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Address2S";
		}

		///<summary>
		///Contains the third line of bill to address.
		///</summary>
		public static class Address3B
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Address3B";
		}

		///<summary>
		///Contains the third line of ship to address.
		///</summary>
		public static class Address3S
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "Address3S";
		}

		///<summary>
		///Contains an acronym that describes the address (for example, H for Home or W for Work).
		///</summary>
		public static class AddressTypeB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "AddrTypeB";
		}

		///<summary>
		///Contains an acronym that describes the address (for example, H for Home or W for Work).
		///</summary>
		public static class AddressTypeS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "AddrTypeS";
		}

		///<summary>
		///Contains the name of the town, village, or locality in which the billing address is located.
		///</summary>
		public static class BlockB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "BlockB";
		}

		///<summary>
		///Contains the name of the town, village, or locality in which the shipping address is located.
		///</summary>
		public static class BlockS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "BlockS";
		}

		///<summary>
		///Contains the building number in the billing address.
		///</summary>
		public static class BuildingB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "BuildingB";
		}

		///<summary>
		///Contains the building number in the shipping address.
		///</summary>
		public static class BuildingS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "BuildingS";
		}

		///<summary>
		///Contains the name of the town in the billing address.
		///</summary>
		public static class CityB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CityB";
		}

		///<summary>
		///Contains the name of the town in the shipping address.
		///</summary>
		public static class CityS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CityS";
		}

		///<summary>
		///Contains the country code in the billing address (for example, US for United States, or GB for Great Britain).
		///</summary>
		public static class CountryB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CountryB";
		}

		///<summary>
		///Contains the country code in the shipping address (for example, US for United States, or GB for Great Britain).
		///</summary>
		public static class CountryS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CountryS";
		}

		///<summary>
		///Contains the name of the county in the billing address.
		///</summary>
		public static class CountyB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CountyB";
		}

		///<summary>
		///Contains the name of the county in the shipping address.
		///</summary>
		public static class CountyS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "CountyS";
		}

		///<summary>
		///Contains key identifying the linked document.
		///</summary>
		public static class DocEntry
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "DocEntry";
		}

		///<summary>
		///Contains the global location number (GLN) in the billing address.
		///</summary>
		public static class GlbLocNumB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "GlbLocNumB";
		}

		///<summary>
		///Contains the global location number (GLN) in the shipping address.
		///</summary>
		public static class GlbLocNumS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "GlbLocNumS";
		}

		///<summary>
		///Contains the state code in the billing address (2 letters usually).
		///</summary>
		public static class StateB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StateB";
		}

		///<summary>
		///Contains the state code in the shipping address (2 letters usually).
		///</summary>
		public static class StateS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StateS";
		}

		///<summary>
		///Contains the name of the street in the billing address.
		///</summary>
		public static class StreetB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StreetB";
		}

		///<summary>
		///Contains the street number in the billing address.
		///</summary>
		public static class StreetNoB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StreetNoB";
		}

		///<summary>
		///Contains the street number in the shipping address.
		///</summary>
		public static class StreetNoS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StreetNoS";
		}

		///<summary>
		///Contains the name of the street in the shipping address.
		///</summary>
		public static class StreetS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "StreetS";
		}

		///<summary>
		///Contains the ZIP code in the billing address.
		///</summary>
		public static class ZipCodeB
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "ZipCodeB";
		}

		///<summary>
		///Contains the ZIP code in the shipping address.
		///</summary>
		public static class ZipCodeS
		{           
			///<summary>
			///Column name
			///</summary>
			public const string NAME = "ZipCodeS";
		}
	} 
}

/*
 * Holds the stored text and display description for each order type as string constants, one
 * nested class per type, each with a VALUE and a DESCR.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
	public static class TordeniaOrderTypePLColumnValues
    {

        public static class EMPTY
        {
			public const string VALUE = "";
			public const string DESCR = "empty";
        }
        
        public static class PROMO
        {
			public const string VALUE = "Promo";
			public const string DESCR = "Promo";

		}
        
        public static class EMPTY_CARTRIDGE
        {
			/// <summary>
			/// Here VALUE and DESCR hold identical text, as with PROMO.
			/// </summary>
			public const string VALUE = "Empty Cartridge";
			public const string DESCR = "Empty Cartridge";

		}
    }
}

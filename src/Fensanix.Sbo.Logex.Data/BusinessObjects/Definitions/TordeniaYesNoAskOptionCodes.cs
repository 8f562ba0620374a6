/*
 * Three-way option values stored as capitalised words: Yes, No and Ask.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaYesNoAskOptionCodes
	{
		public const string YES = "Yes";
		public const string NO = "No";
		public const string ASK = "Ask";
	}
}

/*
 * Holds the one extension type code string, named ICONVERTOR.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	public class TordeniaExtensionTypeCodes
	{
		public const string ICONVERTOR = "CONVERT";
	}
}

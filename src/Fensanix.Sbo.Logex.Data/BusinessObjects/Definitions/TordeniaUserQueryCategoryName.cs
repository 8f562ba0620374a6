/*
 * Category names under which the add-on's and client customization user queries are grouped.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaUserQueryCategoryName
	{
		public const string TORDENIA_ADDON = "TORDENIA_ADD_ON_USER_QUERIES";
		public const string TORDENIA_CLIENT_CUSTOMIZATION = "TORDENIA_CLIENT_CUSTOMIZATION_USER_QUERIES";
	}
}

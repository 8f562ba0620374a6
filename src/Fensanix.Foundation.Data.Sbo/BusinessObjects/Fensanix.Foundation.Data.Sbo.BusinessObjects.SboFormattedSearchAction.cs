/*
 * Three choices for a formatted search: none, valid values, or query.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboFormattedSearchAction
	{
		None,
		ValidValues,
		Query
	}
}

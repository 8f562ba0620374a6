/*
 * Product tree kinds; SboProductTree casts these numbers directly to BoItemTreeTypes.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboProductTreeType
	{
		NotATree = 0,
		SalesTree = 2,
		ProductionTree = 3,
		TemplateTree = 4,
		Ingredient = 5,
		AssemblyTree = 1
	}
}

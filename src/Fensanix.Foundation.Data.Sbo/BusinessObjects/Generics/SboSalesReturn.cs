using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Generic SboSalesReturn.
	/// </summary>
	[SboObjectType(SboObjectType.SalesReturn)]
	[SboTableDefinitionAttribute("ORDN")]
	public abstract class SboSalesReturn<T> : SboDocument<T> where T : SboSalesReturnLine, new()
	{
		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="SboSalesReturn{T}"/>.
		/// </summary>
		protected SboSalesReturn()
		{ }
		#endregion
	}
}

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Generic SboPurchaseReturn.
	/// </summary>
	[SboObjectType(SboObjectType.PurchaseReturn)]
	[SboTableDefinitionAttribute("ORPD")]
	public abstract class SboPurchaseReturn<T> : SboDocument<T> where T : SboPurchaseReturnLine, new()
	{
		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="SboPurchaseReturn{T}"/>.
		/// </summary>
		protected SboPurchaseReturn()
		{ }
		#endregion
	}
}

using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;
using SAP_SBO = SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the Purchase Credit Note class.
	/// </summary>
	[SboObjectType(SboObjectType.PurchaseCreditNote)]
	[SboTableDefinition("ORPC")]
	public abstract class SboPurchaseCreditNote<T> : SboDocument<T> where T : SboPurchaseCreditNoteLine, new()
	{
	}
}

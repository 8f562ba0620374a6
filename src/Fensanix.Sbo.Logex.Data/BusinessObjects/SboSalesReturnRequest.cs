using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Sales return request with lines typed as TordeniaSalesReturnRequestLine; the provider supplies
	/// its data access.
	/// </summary>
	[SboBusinessObject(typeof(TordeniaSalesReturnRequestProvider), false)]
    public class TordeniaSalesReturnRequest : SboSalesReturnRequest<TordeniaSalesReturnRequestLine>
    {
    }

	public class TordeniaSalesReturnRequestLine : SboSalesReturnRequestLine
	{
	}
}

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

	/// <summary>
	/// The base class for sbo sales return request providers
	/// </summary>
	public abstract class SboSalesReturnRequestProvider<T, S> : SboDocumentProvider<T, S>
		where T : SboSalesReturnRequest<S>, new()
		where S : SboSalesReturnRequestLine, new()
	{
		/// <summary>
		/// SboSalesReturnRequestProvider Constructor
		/// </summary>
		protected SboSalesReturnRequestProvider()
		{
		}
	}//SboSalesReturnRequestProvider
}//Fensanix.Foundation.Data.Sbo.Providers.Generics

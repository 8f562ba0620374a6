/*
 * Defines a WCF service contract whose single operation takes a MessageContainer and returns a
 * MessageContainer reply.
 */
using Fensanix.Foundation.Licensing.Data;
using System.ServiceModel;

namespace Fensanix.Foundation.Licensing.Contracts
{
	[ServiceContract]
	public interface ITordeniaLicenseServer
	{
		/// <summary>
		/// Processes the MSG.
		/// </summary>
		[OperationContract]
		MessageContainer ProcessMsg(MessageContainer msg);
	}
}

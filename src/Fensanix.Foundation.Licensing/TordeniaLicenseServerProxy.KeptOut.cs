/*
 * Client-side WCF proxy that forwards a MessageContainer to a remote ITordeniaLicenseServer
 * endpoint and returns its reply container.
 */
namespace Fensanix.Foundation.Licensing
{
    using Fensanix.Foundation.Licensing.Contracts;
    using Fensanix.Foundation.Licensing.Data;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    internal class TordeniaLicenseServerProxy : System.ServiceModel.ClientBase<Fensanix.Foundation.Licensing.Contracts.ITordeniaLicenseServer>, Fensanix.Foundation.Licensing.Contracts.ITordeniaLicenseServer
    {

        /// <summary>
        /// Binding and address go straight to ClientBase, so the caller picks the transport and
        /// endpoint.
        /// </summary>
        public TordeniaLicenseServerProxy(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public Fensanix.Foundation.Licensing.Data.MessageContainer ProcessMsg(Fensanix.Foundation.Licensing.Data.MessageContainer msg)
        {
            // Exceptions from the remote call reach the caller unchanged.
            return base.Channel.ProcessMsg(msg);
        }
    }
}

/*
 * Thin WCF client for the license server contract: ClientBase builds the channel from the given
 * binding and address, and ProcessMsg forwards each message container over it and returns the
 * reply.
 */
using Fensanix.Foundation.Licensing.Contracts;
using Fensanix.Foundation.Licensing.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Fensanix.Foundation.Licensing
{
    internal class TordeniaLicenseServerProxy : ClientBase<ITordeniaLicenseServer>, ITordeniaLicenseServer
    {

        public TordeniaLicenseServerProxy(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public MessageContainer ProcessMsg(MessageContainer msg)
        {
            return Channel.ProcessMsg(msg);
        }
    }
}

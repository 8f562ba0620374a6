/*
 * A WCF duplex client for the slim-screen service. Each of the four operations forwards its
 * arguments to the generated channel. The InstanceContext given to the constructors holds the
 * callback object that receives calls from the service. The second constructor picks a named
 * endpoint from configuration.
 */
namespace Fensanix.Foundation.SlimScreen
{
    using System.ServiceModel;
		using global::Fensanix.Foundation.Messages;

    public class SlimScreenServiceProxy : DuplexClientBase<ISlimScreenService>, ISlimScreenService
    {
        public SlimScreenServiceProxy(InstanceContext instanceContext)
            : base(instanceContext)
        {
        }

        public SlimScreenServiceProxy(InstanceContext instanceContext, string endpointConfiguration)
            : base(instanceContext, endpointConfiguration)
        {
        }

        public void Ping(byte[] data)
        {
            this.Channel.Ping(data);
        }

        /// <summary>
        /// The license server address is filled from the service's reply on the same call.
        /// </summary>
        public void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress)
        {
            this.Channel.BeginSession(deviceType, deviceInstanceId, out licenseServerAddress);
        }

        public void ProcessScreenReply(Message message)
        {
            this.Channel.ProcessScreenReply(message);
        }

        public void EndSession()
        {
            this.Channel.EndSession();
        }
    }
}

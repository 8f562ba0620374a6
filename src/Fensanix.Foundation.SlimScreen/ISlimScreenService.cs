using Fensanix.Foundation.Messages;
using System.ServiceModel;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Interface defining SmallScreenLib service
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(ISlimScreenDevice))]
    public interface ISlimScreenService
    {
        #region Methods

        /// <summary>
        /// Allowed at any point in the session and changes no state.
        /// </summary>
        [OperationContract]
        void Ping(byte[] data);

        /// <summary>
        /// Does the work for BeginSession and BeginSessionAsync methods.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceInstanceId">The device instance id.</param>
        /// <param name="licenseServerAddress">Returns the license server address.</param>
        [OperationContract(IsInitiating = true)]
        void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress);

        /// <summary>
        /// Processes the screen reply.
        /// </summary>
        /// <param name="message">The message.</param>
        [OperationContract]
        void ProcessScreenReply(Message message);

        /// <summary>
        /// Ends the current session.
        /// </summary>
        [OperationContract(IsTerminating = true)]
        void EndSession();

        #endregion Methods
    }
}

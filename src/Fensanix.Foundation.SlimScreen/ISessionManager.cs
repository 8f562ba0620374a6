using Fensanix.Foundation.Messages;
using System;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Interface to a Session Manager object.
    /// </summary>
    public interface ISessionManager : IDisposable
    {
        #region Methods

        /// <summary>
        /// Begins a new session with the client device.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceInstanceId">The device instance id.</param>
        /// <param name="licenseServerAddress">Returns the address of the license server.</param>
        /// <param name="device">The client device callback.</param>
        /// <exception cref="TordeniaValidationException">Thrown if the device is not valid.</exception>
        /// <exception cref="ImpooException">Thrown when an error occurs.</exception>
        void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress, ISlimScreenDevice device);
        /// <summary>
        /// Begins a new session with the client device.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceInstanceId">The device instance id.</param>
        /// <param name="licenseServerAddress">Returns the address of the license server.</param>
        /// <exception cref="TordeniaValidationException">Thrown if the device is not valid.</exception>
        /// <exception cref="ImpooException">Thrown when an error occurs.</exception>
        void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress);

        /// <summary>
        /// Processes messages that are sent by the screen
        /// </summary>
        /// <param name="message">The received message to process.</param>
        /// <exception cref="TordeniaValidationException">Thrown if message is not valid or if receiver is unknown.</exception>
        /// <exception cref="CommunicationException">Thrown if unable to connect to the receiver of the message.</exception>
        /// <exception cref="ImpooException">Thrown when an error occurs.</exception>
        void ProcessScreenReply(Message message);

        /// <summary>
        /// End the current session.
        /// </summary>
        void EndSession();

        /// <summary>
        /// Opens the service host; sessions can be accepted only after this.
        /// </summary>
        void Start();
        #endregion Methods
    }
}

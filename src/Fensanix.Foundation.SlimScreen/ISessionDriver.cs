using Fensanix.Foundation.Messages;
using System;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Inteface containing the logic of particular client device.
    /// </summary>
    public interface ISessionDriver
    {
        #region Events
        /// <summary>
        /// Occurs when the driver needs to update the device's screen.
        /// </summary>
        event EventHandler<NewScreenForDeviceEventArgs> NewScreenForDevice;

        /// <summary>
        /// Occurs when this instance has finished its work.
        /// </summary>
        event EventHandler<EventArgs> Finished;

        /// <summary>
        /// Occurs when exception hes been thrown.
        /// </summary>
        event EventHandler<UnhandledExceptionEventArgs> UnhandledException;
        #endregion Events

        #region Public methods
        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop();

        /// <summary>
        /// Processes the screen reply.
        /// </summary>
        /// <param name="message">The message.</param>
        void ProcessScreenReply(Message message);
        #endregion Public methods
    }
}

using System;
using System.ComponentModel;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Inteface cotaining a logic of particular client device.
    /// </summary>
    public interface IDeviceController
    {
        /// <summary>
        /// Occurs when the BeginSession's progress has changed.
        /// </summary>
        event ProgressChangedEventHandler BeginSessionProgressChanged;

        /// <summary>
        /// Occurs when this instance has finished its work.
        /// </summary>
        event EventHandler<EventArgs> Finished;

        /// <summary>
        /// Occurs when exception hes been thrown.
        /// </summary>
        event EventHandler<UnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Occurs when exception was thrown in a device controller.
        /// </summary>
        event EventHandler<UnhandledExceptionEventArgs> ExceptionInDeviceController;

        /// <summary>
        /// Tries to begin session.
        /// </summary>
        /// <returns></returns>
        bool TryBeginSession();

        /// <summary>
        /// Call to end session.
        /// </summary>
        void EndSession();

        /// <summary>
        /// Gets or sets the screen container.
        /// </summary>
        /// <value>The screen container.</value>
        IScreenContainer ScreenContainer { get; set; }

        /// <summary>
        /// Gets type of the device.
        /// </summary>
        string DeviceType { get; }

        /// <summary>
        /// Gets the instance id of device.
        /// </summary>
        string DeviceInstanceId { get; }

        /// <summary>
        /// Gets the license server address.
        /// </summary>
        string LicenseServerAddress { get; }
    }
}

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Interface for the provider of session drivers.
    /// </summary>
    public interface ISessionDriverProvider
    {
        #region Methods
        /// <summary>
        /// Gets driver for the specified device.
        /// </summary>
        /// <param name="deviceType">The type of the device.</param>
        /// <param name="deviceInstanceId">The instance id of the device.</param>
        /// <returns></returns>
        ISessionDriver GetDriver(string deviceType, string deviceInstanceId);
        #endregion Methods
    }
}

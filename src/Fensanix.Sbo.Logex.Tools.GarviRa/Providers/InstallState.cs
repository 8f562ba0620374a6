namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    /// <summary>
    /// Shown in the component grid. The in-progress states mark a running install, removal or
    /// update.
    /// </summary>
    public enum InstallState
    {
        /// <summary>
        /// Product is not installed
        /// </summary>
        NotInstalled,

        /// <summary>
        /// The package installation is currently taking place.
        /// </summary>
        Installing,

        /// <summary>
        /// The package is already installed.
        /// </summary>
        Installed,

        /// <summary>
        /// The package removal is currently taking place.
        /// </summary>
        Removing,

        /// <summary>
        /// The package update is currently taking place.
        /// </summary>
        Updating,
    }
}

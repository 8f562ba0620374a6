using System;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Interface to a screen container used in drivers.
    /// </summary>
    public interface IScreenContainer
    {
        #region Methods

        /// <summary>
        /// Loads the screen assembly.
        /// </summary>
        /// <param name="assemblyFileName">Name of the assembly file.</param>
        void LoadScreenAssembly(string assemblyFileName);

        /// <summary>
        /// Clears the persistent screens.
        /// </summary>
        void ClearPersistentScreens();
        #endregion Methods

        /// <summary>
        /// Creates a screen for the given interface type and culture; the returned object is what
        /// the Show methods take.
        /// </summary>
        object InstantiateScreen(Type screenInterfaceType, System.Globalization.CultureInfo screenCultureInfo);

        /// <summary>
        /// isPersistent marks the screen to be kept until ClearPersistentScreens.
        /// </summary>
        void ShowScreen(object initializedScreen, bool isPersistent);

        void ShowHeaderInfoScreen(object initializedScreen, bool isPersistent);

        void ShowSubInfoScreen(object initializedScreen, bool isPersistent);
    }
}

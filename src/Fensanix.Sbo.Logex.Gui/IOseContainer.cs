using Fensanix.Foundation.Globalization;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Contract for a form that hosts several designers, letting them trigger a shared refresh and
    /// reuse one localizer instead of each creating its own.
    /// </summary>
    public interface IOseContainer
    {
        /// <summary>
        /// Refresh dependencies according to changes in other designers
        /// </summary>
        void DataChanged();

        /// <summary>
        /// Get main designer localizer. It can be used for better control of Out ouf memory exception and minimization of localizations 
        /// instatntions in several designers, hence partition of localizing message and controls.
        /// </summary>
        Localizer ScreenLocalizer { get; }
    }
}

using System.ComponentModel;

namespace Fensanix.Foundation.Globalization 
{
    /// <summary>
    /// The interface is designed for classes which allows
    /// localization in their UI
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// This is the caption resource, which is used for localization
        /// of the object.
        /// </summary>
        [Category("Localization")]
        string LocalizationKey { get; set; }
    }
}

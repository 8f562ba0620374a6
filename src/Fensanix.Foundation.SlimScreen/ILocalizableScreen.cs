/*
 * Screens implementing this expose a localizer that callers can read or replace.
 */
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SlimScreen
{
    public interface ILocalizableScreen
    {
        Localizer ScreenLocalizer { get; set; }
    }
}

using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Sbo.Globalization.DataObjects
{

    /// <summary>
    /// Gets / sets the keys from the localization repository. No error checking is done.
    /// </summary>
    public class LocalizationKeys : TordeniaDictionary<string, LocalizationProperties>
    {
        //No error checking done.
    }

}

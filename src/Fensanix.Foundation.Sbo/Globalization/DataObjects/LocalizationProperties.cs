using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Sbo.Globalization.DataObjects
{

    /// <summary>
    /// Gets or sets the localization properties
    /// </summary>
    public class LocalizationProperties : TordeniaDictionary<string, LocalizationValue>
    {
    }

}

/*
 * License state for the add-on: host identity, license entries and add-on identifier, with a
 * shared lock object that guards updates.
 */
using System.Collections.Generic;


namespace Fensanix.Foundation.Licensing.Data
{
    public class TordeniaLicenseData
    {
        public static string LockObject = string.Empty;

        public HostSystem HostSystem { get; set; }
        public List<License> Licenses { get; set; }
        public string AddonIdentifier { get; internal set; }
    }
}

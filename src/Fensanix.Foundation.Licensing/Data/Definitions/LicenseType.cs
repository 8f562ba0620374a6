/*
 * String constants name the license types and serve as the Type keys of license entries; All lists
 * every type, and Modules lists only the three module types.
 */
namespace Fensanix.Foundation.Licensing.Data.Definitions
{
    public static class LicenseType
    {
        public const string AddOnUser = "AddOnUser";
        public const string DeviceClient = "DeviceClient";
        public const string Mod_3PL = "Mod_3PL";
        public const string Mod_EDI = "Mod_EDI";
        public const string Mod_TNT = "Mod_TNT";

        public static string[] All = new string[]
        {
            AddOnUser,
            DeviceClient,
            Mod_3PL,
            Mod_EDI,
            Mod_TNT,
        };

        public static string[] Modules = new string[]
        {
            Mod_3PL,
            Mod_EDI,
            Mod_TNT,
        };
    }
}

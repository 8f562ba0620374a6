/*
 * Holds the installation number and system number that identify the licensed host system.
 */
namespace Fensanix.Foundation.Licensing.Data
{
    public class HostSystem
    {
        public string SystemNumber { get; set; }

        public string InstallationNumber { get; set; }
    }
}

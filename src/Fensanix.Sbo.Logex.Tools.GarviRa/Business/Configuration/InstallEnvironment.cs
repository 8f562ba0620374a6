/*
 * Marks whether a company connection targets production or test.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    public enum InstallEnvironment
    {
        Production,
        Test
    }
}

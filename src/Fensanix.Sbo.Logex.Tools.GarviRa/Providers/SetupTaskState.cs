/*
 * Outcome of a setup task, grouped by install, remove and verify, with Unknown first.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
    public enum SetupTaskState
    {
        Unknown,

        InstallSuccess,
        AlreadyInstalled,
        InstallFailed,

        RemoveSuccess,
        AlreadyRemoved,
        RemoveFailed,

        VerifySuccess,
        VerifyFailed,
    }
}

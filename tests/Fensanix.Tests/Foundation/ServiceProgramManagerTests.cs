/*
 * Checks that starting or stopping a service that does not exist gives an exit code a setup tool
 * would count as a failure.
 */
using Fensanix.Foundation.Win32;
using Xunit;

namespace Fensanix.Tests.FoundationCore
{
    public class ServiceProgramManagerTests
    {
        [Fact]
        public void StartAndStopOfAMissingService_GiveAnExitCodeASetupToolTakesAsFailure()
        {
            ServiceProgramManager manager = new ServiceProgramManager();

            // A setup tool takes (ExitCode & ~1) == 0 as success.
            Assert.NotEqual(0, manager.StartService("Fensanix.Tests.NoSuchService") & ~1);
            // The mask clears bit 0, so codes 0 and 1 both pass as success. A failure needs some
            // other bit set.
            Assert.NotEqual(0, manager.StopService("Fensanix.Tests.NoSuchService") & ~1);
        }
    }
}

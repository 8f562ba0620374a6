using Fensanix.Sbo.Logex.Tools.Robot;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The robot tool's start: which robot runs is chosen by -t, checked before any robot connects.
    /// </summary>
    public class RobotToolTests
    {
        [Fact]
        public void Main_ConnectionNameNotInConfig_StopsWithError()
        {
            string output = ToolStart.RunMain(typeof(RobotToolCommandLineSettings).Assembly, "-cs:NoSuchConnection", "-t:cyclecount");

            Assert.Contains("ERROR: NoSuchConnection is not found in the ConnectionStrings section!", output);
        }

        [Fact]
        public void Main_RobotTypeIsMatchedCaseSensitively()
        {
            // The type is refused before any robot is built, so nothing connects.
            string output = ToolStart.RunExe(typeof(RobotToolCommandLineSettings).Assembly, "-t:PickList");

            Assert.Contains("ERROR: The robotType PickList is not allowed.", output);
        }
    }
}

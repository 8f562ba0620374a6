using Fensanix.Sbo.Logex.Tools.InterfacingTool;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The interfacing job picks its import or export from -t and -d; a pair it does not offer is
    /// refused before any tool connects.
    /// </summary>
    public class InterfacingToolTests
    {
        [Theory]
        [InlineData("-d:Sideways", "ERROR: The interfaceDirection Sideways is not allowed")]
        [InlineData("-d:EXPORT", "ERROR: The interfaceType salesorder is not allowed for direction EXPORT")]
        public void Main_TypeMustBeOfferedForTheDirection(string direction, string error)
        {
            string output = ToolStart.RunExe(typeof(InterfaceToolCommandLineSettings).Assembly, "-t:salesorder", direction);

            Assert.Contains(error, output);
        }
    }
}

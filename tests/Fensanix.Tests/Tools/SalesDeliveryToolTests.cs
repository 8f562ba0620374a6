/*
 * Runs the sales delivery tool's entry point and checks its printed output: a malformed -p
 * override ends the run before the connection lookup, while a start without overrides reaches it.
 */
using Fensanix.Sbo.Logex.Tools.SalesDeliveryTool;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The sales delivery tool's -p name=value overrides are checked before it connects.
    /// </summary>
    public class SalesDeliveryToolTests
    {
        /// <summary>
        /// Each case gives the expected message first and then the arguments: a name with no value,
        /// a name starting with a digit, and one name given twice.
        /// </summary>
        [Theory]
        [InlineData("Invalid value assignment! \"NumberOfDays\"", "-p:NumberOfDays")]
        [InlineData("Invalid variable name! \"1Days=3\"", "-p:1Days=3")]
        [InlineData("Duplicate variable name! \"NumberOfDays=4\"", "-p:NumberOfDays=3", "-p:NumberOfDays=4")]
        public void Main_BadOverride_IsRefusedBeforeConnecting(string error, params string[] args)
        {
            string output = ToolStart.RunMain(typeof(SalesDeliveryToolCommandLineSettings).Assembly, args);

            Assert.Contains("ERROR: " + error, output);
            // No mention of the ConnectionStrings section shows the run stopped before any
            // connection name was looked up.
            Assert.DoesNotContain("ConnectionStrings", output);
        }

        [Fact]
        public void Main_StartWithoutOverrides_GoesOnToTheConnection()
        {
            string output = ToolStart.RunMain(typeof(SalesDeliveryToolCommandLineSettings).Assembly, "-cs:NoSuchConnection");

            Assert.Contains("ERROR: NoSuchConnection is not found in the ConnectionStrings section!", output);
        }
    }
}

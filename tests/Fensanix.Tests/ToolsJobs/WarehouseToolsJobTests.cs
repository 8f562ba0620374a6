using Fensanix.Sbo.Logex.Tools.InterfacingTool;
using Fensanix.Sbo.Logex.Tools.SalesDeliveryTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The replenishment, sales-delivery and interfacing tools from their starts on an up-to-date company
    /// (ToolJob.UpToDateCompany).
    /// </summary>
    public class WarehouseToolsJobTests
    {
        [Fact]
        public void Replenish_ReadsItsGeneratorsParametersAndEnds()
        {
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.ReplenishTool.ReplenishTool).Assembly, ToolJob.UpToDateCompany, null);

                Assert.Contains("[PropertyCode: REPLGE]", output);
                Assert.DoesNotContain(" ERROR ", output);
            }
        }

        [Fact]
        public void SalesDelivery_LooksBackTheGivenDaysAndEnds()
        {
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(SalesDeliveryToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:3");

                Assert.Contains("Create new SBO Connection pool.", output);
                Assert.DoesNotContain(" ERROR ", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void InterfacingExport_ReachesTheStockInterfaceTheCompanyNames()
        {
            // The update tool names no stock interface (a customer's extension does): the export stops
            // there, after its direct connection found the signed-in user.
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(InterfaceToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-d:export", "-t:stock");

                Assert.Contains("Export stock: No controller is set.", output);
                Assert.DoesNotContain("Could not retrieve key for user", output);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.SV.Data.Generators.WarehouseAutomationController;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// How SV's warehouse automation controller finds the automation area of an input location; its import
    /// of a confirmation file (on the up-to-date company, whose interface folders it sets).
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class SVTests
    {
        [Fact]
        public void InputLocationIsBoundOnceForEachOfTheTwoInputColumns()
        {
            var query = Fensanix.Sbo.Logex.SV.SboCommands.GetWACodeForInputLocation("IN'1", new HanaTool(null, CultureInfo.InvariantCulture));

            Assert.Equal(2, query.ParameterValues.Count);
            Assert.All(query.ParameterValues, p => Assert.Equal("IN'1", p.Value));
            Assert.DoesNotContain("IN'1", query.ToString());
        }

        /// <summary>
        /// A confirmation file that books nothing (its line neither a last nor a full pick) commits, but the archive already
        /// holds its name: the entry stays processed, so a retry of the failed files (-rf) takes it up no second time.
        /// </summary>
        [Fact]
        public void ConfirmationFile_ThatCannotBeArchived_StaysProcessed()
        {
            string file = "SV" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant() + ".csv";
            string folder = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file));
            Directory.CreateDirectory(Path.Combine(folder, "Archive"));
            File.WriteAllText(Path.Combine(folder, "Archive", file), "an earlier file of the same name");
            File.WriteAllLines(Path.Combine(folder, file), new[] { "H;TYPE;NR;STATUS;ITEM;X;X;QTY;X;X;LOC",
                "\"1\";\"201\";\"1\";\"C\";\"A\";\"\";\"\";\"1\";\"\";\"\";\"WA1_01\";\"\";\"1\";\"0\"" });
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(ToolJob.UpToDateCompany));
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                SboHelper.SboUsername = connection.SboUserName;
                var paths = new Dictionary<string, string> { { "IW_I_PTH", folder }, { "IW_I_A_P", Path.Combine(folder, "Archive") }, { "IW_I_E_P", Path.Combine(folder, "Error") } };
                var before = new Dictionary<string, string>();
                foreach (var path in paths)
                {
                    before[path.Key] = Convert.ToString(ToolJob.Query(connection, "SELECT \"ConfigValue\" FROM \"TORDENIA_CNFG\" WHERE \"Code\" = '" + path.Key + "'").Fields.Item(0).Value);
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = @2", path.Value, path.Key);
                }
                try
                {
                    using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        new WarehouseAutomationControllerSV().ImportMessages(null, new Dictionary<string, TordeniaParameterValue>(), direct);
                }
                finally
                {
                    foreach (var value in before)
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_CNFG\" SET \"ConfigValue\" = @1 WHERE \"Code\" = @2", value.Value, value.Key);
                }

                Assert.Equal("P", Convert.ToString(ToolJob.Query(connection, "SELECT \"InterfaceStatus\" FROM \"TORDENIA_IMHE\" WHERE \"FileName\" = '" + file + "'").Fields.Item(0).Value));
                Directory.Delete(folder, true);
            }
        }
    }
}

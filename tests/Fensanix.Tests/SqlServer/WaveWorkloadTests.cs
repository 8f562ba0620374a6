using System;
using System.IO;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Tools.Robot;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// The wave workload (add-on form TORDENIA_0045, behind the licence refusal as the other add-on form tests) on the
    /// up-to-date company served as SQL Server: the client's company in the DI API stand-in's SQL Server mode and the
    /// add-on's direct connection through SqlClient to the SQL Server endpoint (FENSANIX_MSSQL_PORT, default 1433), which
    /// its list's T-SQL batch takes.
    /// </summary>
    [Collection("SboGui")]
    public class WaveWorkloadTests
    {
        [Fact]
        public void ListsTwoWavesWithTheirPickStatusAndLockersAndItsTotalsAddUp()
        {
            string company = ToolJob.UpToDateCompany;
            string code = "WW" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            string picker = "picker" + code.Substring(2).ToLowerInvariant();
            int first, second;
            using (var job = new ToolJob())
            {
                first = WaveFunctionsJobTests.MakeWave(job, company, code + "A", picker, DateTime.Today.AddDays(1));
                second = WaveFunctionsJobTests.MakeWave(job, company, code + "B", null, DateTime.Today.AddDays(2));
                string script = Path.Combine(job.Folder, "locks.cs");
                File.WriteAllText(script, WaveFunctionsJobTests.LockScript);
                string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:csscript", "-a1:" + script, "-a2:" + first + "|" + code + "A|" + picker);
                Assert.True(output.Contains("LOCKED"), output);
            }
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // the items' sales volume (2 dm3) and weight (3 kg), as the item master data keeps them
                ToolJob.Run(connection, "UPDATE \"OITM\" SET \"SVolume\" = 2, \"SVolUnit\" = 4, \"SWeight1\" = 3, \"SWght1Unit\" = 3 WHERE \"ItemCode\" LIKE @1", code + "%");
            }

            var user = User.StartClient(SqlServerCompany.UiConnectionString(company));
            var addOn = AddOnFormJobsTests.StartAddOn(user, SqlServerCompany.ConnectionString(company));
            try
            {
                // it opens with the open waves due after today
                var form = TordeniaFormFactory.Me.CreateTordeniaWaveWorkloadForm();

                var client = user.Application.Forms.Item(form.UniqueID);
                var waves = client.DataSources.DataTables.Item("DT_S_WAVE");
                Func<int, string, object> cell = (wave, column) => waves.GetValue(column, Enumerable.Range(0, waves.Rows.Count).Single(r => Convert.ToInt32(waves.GetValue("DTC_WAVENR", r)) == wave));
                Assert.Equal("I", cell(first, "DTC_PISTAT"));
                Assert.Equal("manager, " + picker, cell(first, "DTC_LOCKBY"));
                Assert.Equal("N", cell(second, "DTC_PISTAT"));
                Assert.Equal(string.Empty, Convert.ToString(cell(second, "DTC_LOCKBY")));
                foreach (int wave in new[] { first, second })
                {
                    Assert.Equal(2, Convert.ToInt32(cell(wave, "DTC_AMPICK")));
                    Assert.Equal(5.0, Convert.ToDouble(cell(wave, "DTC_TOTQTY")));
                    Assert.Equal(1, Convert.ToInt32(cell(wave, "DTC_UNITEM")));
                    Assert.Equal(10.0, Convert.ToDouble(cell(wave, "DTC_TOTVOL")), 6);
                    Assert.Equal(15.0, Convert.ToDouble(cell(wave, "DTC_TOTWEI")), 6);
                    Assert.Equal(10.0, Convert.ToDouble(cell(wave, "DTC_TOTPRI")), 6);
                }
                // the totals are those of every listed wave (the company's other waves among them)
                Func<string, string> total = item => ((SAPbouiCOM.EditText)client.Items.Item(item).Specific).Value;
                Assert.Equal(waves.Rows.Count.ToString(), total("TORDENIA_1003"));
                Assert.Equal(Enumerable.Range(0, waves.Rows.Count).Sum(r => Convert.ToInt32(waves.GetValue("DTC_AMPICK", r))).ToString(), total("TORDENIA_1004"));
                Assert.Equal(Enumerable.Range(0, waves.Rows.Count).Sum(r => Convert.ToDouble(waves.GetValue("DTC_TOTQTY", r))), double.Parse(total("TORDENIA_1005")));
            }
            finally
            {
                AddOnFormJobsTests.StopAddOn(addOn);
            }
        }
    }
}

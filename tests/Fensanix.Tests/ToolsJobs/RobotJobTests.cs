using System.IO;
using Fensanix.Sbo.Logex.Tools.Robot;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The robot's tasks from its start (-t:task -a1:… -a2:…) on the company in its .exe.config.
    /// </summary>
    public class RobotJobTests
    {
        [Theory]
        [InlineData("picklist", "Picklist Robot - Done.")]
        [InlineData("cyclecount", "")]
        [InlineData("customerminimumstock", "There are no Minimum Customer Stock Level settings in the database.")]
        public void Task_OnAnUpToDateCompany_RunsToItsEnd(string task, string said)
        {
            // The update tool's properties name each task's controller; with the parameters it leaves
            // (nothing switched on, no settings) each task has nothing to do and says so.
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, ToolJob.UpToDateCompany, null, "-t:" + task);

                Assert.Contains(said, output);
                Assert.DoesNotContain(" ERROR ", output);
            }
        }

        [Fact]
        public void CsScript_RunsTheScriptsProgramOnTheToolsCompany()
        {
            using (var job = new ToolJob())
            {
                Directory.CreateDirectory(job.Folder);
                string script = Path.Combine(job.Folder, "script.cs");
                string written = Path.Combine(job.Folder, "company.txt");
                File.WriteAllText(script,
                    "using Fensanix.Foundation.Data.Sbo;\n" +
                    "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
                    "    static void Main(string[] args)\n    {\n" +
                    "        using (var connection = new SboConnection(CONNECTION_STRING))\n        {\n" +
                    "            connection.Open();\n" +
                    "            System.IO.File.WriteAllText(args[0], connection.SboCompanyName);\n        }\n    }\n}\n");

                job.Run(typeof(RobotToolCommandLineSettings).Assembly, null, "-t:csscript", "-a1:" + script, "-a2:" + written);

                Assert.Equal(ToolJob.Company, File.ReadAllText(written));
            }
        }
    }
}

using System;
using System.IO;
using System.Reflection;
using Fensanix.Sbo.Logex.Tools.GenerateDocs;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The document generator's "SAP tables doc" on an up-to-date company: the HTML reference in the working
    /// folder lists the product's user fields on the ERP tables and the product's tables with their columns,
    /// types (from the host's catalogue over the direct connection) and descriptions (from the data assemblies),
    /// and the tool hands it to the desktop's opener.
    /// </summary>
    public class GenerateDocsJobTests
    {
        [Fact]
        public void SapTablesDoc_WritesTheTableReferenceAndOpensIt()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "docgen_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            string path = Environment.GetEnvironmentVariable("PATH");
            // the desktop's opener, as xdg-utils puts it on the path: it notes the file it is given
            string opened = Path.Combine(folder, "opened.txt");
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(folder, "xdg-open") + "\"").WaitForExit();
            try
            {
                Environment.CurrentDirectory = folder;
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                using (var form = new Form1(ToolJob.ConnectionStringOf(company)))
                {
                    typeof(Form1).GetMethod("m_btnSapTablesDoc_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                }
                for (int i = 0; i < 100 && !File.Exists(opened); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }

                Assert.Equal("SBO certification - table descriptions.html", File.ReadAllText(opened).Trim());
                string html = File.ReadAllText(Path.Combine(folder, "SBO certification - table descriptions.html"));
                Assert.Contains("<h2>Table TORDENIA_ITUL</h2>", html);
                Assert.Contains("Item UDF availability list", html);
                Assert.Contains("<h2>Table OITM</h2>", html);
                Assert.DoesNotContain("description missing", html);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}

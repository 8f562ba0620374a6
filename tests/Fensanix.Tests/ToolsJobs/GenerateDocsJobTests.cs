using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Fensanix.Sbo.Logex.Tools.GenerateDocs;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The document generator's "SAP tables doc" on an up-to-date company: the HTML reference in the working
    /// folder lists the product's user fields on the ERP tables and the product's tables with their columns,
    /// types (from the host's catalogue over the direct connection) and descriptions (from the data assemblies).
    /// </summary>
    public class GenerateDocsJobTests
    {
        [Fact]
        public void SapTablesDoc_WritesTheTableReference()
        {
            string company = ToolJob.UpToDateCompany;
            string folder = Path.Combine(Path.GetTempPath(), "docgen_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                using (var form = new Form1(ToolJob.ConnectionStringOf(company)))
                {
                    try
                    {
                        typeof(Form1).GetMethod("m_btnSapTablesDoc_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                    }
                    catch (TargetInvocationException e) when (e.InnerException is Win32Exception)
                    {
                        // Written; no program on this machine opens the .html file.
                    }
                }

                string html = File.ReadAllText(Path.Combine(folder, "SBO certification - table descriptions.html"));
                Assert.Contains("<h2>Table TORDENIA_ITUL</h2>", html);
                Assert.Contains("Item UDF availability list", html);
                Assert.Contains("<h2>Table OITM</h2>", html);
                Assert.DoesNotContain("description missing", html);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}

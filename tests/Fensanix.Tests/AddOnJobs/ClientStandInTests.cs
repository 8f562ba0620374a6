using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnJobs
{
    /// <summary>
    /// The add-on started as the README starts it, by the client stand-in (stubs/ClientStandIn) in its own process on the
    /// up-to-date test company (FENSANIX_COMPANY_DB), a menu given on its command line and its standard input empty.
    /// </summary>
    public class ClientStandInTests
    {
        [Fact]
        public void ALicensedMenuPressedShowsTheRefusalAndTheShutDownEndsTheAddOn()
        {
            string bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ClientStandInTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "bin"));
            var start = new ProcessStartInfo("mono", "ClientStandIn.exe \"" + TestAddOn.ConnectionString + "\" Fensanix.Sbo.Logex.AddOn.exe TORDENIA_0041")
            {
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(180000);
                if (!ended)
                    process.Kill();
                Assert.True(ended, "The client stand-in did not end: " + (output.Wait(1000) ? output.Result : ""));
                string text = output.Result;
                int pressed = text.IndexOf("> TORDENIA_0041", StringComparison.Ordinal);
                Assert.True(pressed >= 0, text);
                Assert.Contains("status bar: Error 52999: No 'AddOnUser' license available for 'manager'!", text.Substring(pressed));
                Assert.Contains("> shut-down", text);
                Assert.EndsWith("the program has ended", text.TrimEnd());
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Fensanix.Foundation.SboNotification;
using Fensanix.Sbo.Logex.SboNotification.Actions;
using Xunit;

namespace Fensanix.Tests.Notification
{
    /// <summary>
    /// The notification service host's "/actions" as the README starts it (in the checkout's bin/, beside every
    /// assembly built there): it lists the actions of each dll beside it, the product's included.
    /// </summary>
    public class ServiceHostActionsTests
    {
        [Fact]
        public void Actions_ListsEveryActionOfTheProductsAssemblyBesideTheHost()
        {
            string testBin = Path.GetDirectoryName(new Uri(typeof(ServiceHostActionsTests).Assembly.CodeBase).LocalPath);
            string bin = Path.GetFullPath(Path.Combine(testBin, "..", "..", "..", "bin"));
            var startInfo = new ProcessStartInfo("mono", "Fensanix.Foundation.SboNotification.ServiceHost.exe /actions /silent")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = bin,
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            string output;
            using (Process process = Process.Start(startInfo))
            {
                output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), output);
                Assert.Equal(0, process.ExitCode);
            }

            var actions = typeof(TordeniaQCChangeQualityStatus).Assembly.GetTypes().Where(t => typeof(INotificationAction).IsAssignableFrom(t) && !t.IsInterface).ToList();
            Assert.Contains(actions, t => t == typeof(NewSalesCreatePickListProposal));
            foreach (Type action in actions)
            {
                Assert.Contains("logic=\"" + action.FullName + ", Fensanix.Sbo.Logex.SboNotification\"", output);
            }
        }
    }
}

/*
 * Runs the notification service host under mono with "/actions /silent" and checks what it prints
 * to standard output. In the build's bin folder, the listing must show every action type of the
 * product's action assembly. Copied into a temporary folder with only its config and the test
 * assembly, it must show both default actions of TwoDefaultActions. ListActions runs the host for
 * both tests. The two static paths locate the test output folder and the bin folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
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
        /// <summary>An action type that supplies two default actions.</summary>
        public sealed class TwoDefaultActions : INotificationAction
        {
            /// <summary>
            /// The second test expects each of these two actions (object type 13 with transaction
            /// types A and U) to appear in the host's listing with this type as its logic.
            /// </summary>
            public static NotificationAction[] GetDefaultActions()
            {
                return new[] { new NotificationAction { ObjectType = "13", TransactionType = "A" }, new NotificationAction { ObjectType = "13", TransactionType = "U" } };
            }

            /// <summary>
            /// Does nothing, because the tests only check the listing and never run an action.
            /// </summary>
            public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo) { }
        }

        static string ListActions(string folder, string monoPath = null)
        {
            // Shell execution is off because .NET redirects standard output only when
            // UseShellExecute is false.
            var startInfo = new ProcessStartInfo("mono", "Fensanix.Foundation.SboNotification.ServiceHost.exe /actions /silent")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder,
            };
            // MONO_IOMAP=all makes mono tolerate differences in file-name case and path separators
            // when the host looks for files.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            // MONO_PATH adds folders where mono looks for assemblies. The copied-folder test
            // passes bin and the test output folder so the host can still load its dependencies
            // and the test assembly.
            if (monoPath != null) startInfo.EnvironmentVariables["MONO_PATH"] = monoPath;
            using (Process process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so a full pipe cannot block the child.
                // It also becomes the failure message of the next assert.
                string output = process.StandardOutput.ReadToEnd();
                // The host gets 120000 ms, that is two minutes.
                Assert.True(process.WaitForExit(120000), output);
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        static readonly string s_testBin = Path.GetDirectoryName(new Uri(typeof(ServiceHostActionsTests).Assembly.CodeBase).LocalPath);
        /// <summary>
        /// This is the bin folder three directory levels above the test output folder, where the
        /// host exe and the product assemblies are expected.
        /// </summary>
        static readonly string s_bin = Path.GetFullPath(Path.Combine(s_testBin, "..", "..", "..", "bin"));

        [Fact]
        public void Actions_ListsEveryActionOfTheProductsAssemblyBesideTheHost()
        {
            string output = ListActions(s_bin);

            // The product's action assembly is found through one of its known types. Every
            // non-interface type assignable to INotificationAction counts as an action.
            var actions = typeof(TordeniaQCChangeQualityStatus).Assembly.GetTypes().Where(t => typeof(INotificationAction).IsAssignableFrom(t) && !t.IsInterface).ToList();
            // This guards against an empty list, which would let the loop below pass without
            // checking anything.
            Assert.Contains(actions, t => t == typeof(NewSalesCreatePickListProposal));
            foreach (Type action in actions)
            {
                Assert.Contains("logic=\"" + action.FullName + ", Fensanix.Sbo.Logex.SboNotification\"", output);
            }
        }

        [Fact]
        public void Actions_ListsEachOfATypesDefaultActions()
        {
            // the host beside a dll whose action type supplies two default actions
            string folder = Path.Combine(Path.GetTempPath(), "actions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Only the host, its config and the test assembly are copied. Everything else must
            // come through MONO_PATH.
            foreach (string file in new[] { Path.Combine(s_bin, "Fensanix.Foundation.SboNotification.ServiceHost.exe"), Path.Combine(s_bin, "Fensanix.Foundation.SboNotification.ServiceHost.exe.config"), typeof(TwoDefaultActions).Assembly.Location })
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string output = ListActions(folder, s_bin + Path.PathSeparator + s_testBin);
            Directory.Delete(folder, true);

            // The logic string names the type with the test assembly's simple name,
            // Fensanix.Tests.
            Assert.Contains("objectType=\"13\" transactionType=\"A\" logic=\"" + typeof(TwoDefaultActions).FullName + ", Fensanix.Tests\"", output);
            Assert.Contains("objectType=\"13\" transactionType=\"U\" logic=\"" + typeof(TwoDefaultActions).FullName + ", Fensanix.Tests\"", output);
        }
    }
}

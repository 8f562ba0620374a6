/*
 * Runs a device workflow end to end inside the domain that FatClientDomain creates. If the version
 * check finds the company database behind, the test first runs the update tool on it. FlowRun then
 * sets the language's culture, installs the workflow script and a device, starts the client's
 * screen container and plays a user through the scanner or touch screens. Each screen shown, with
 * the value entered or read, is recorded as a string. The test compares that list with the
 * expected run, which ends with "finished" once the controller reports the end and the container
 * is disposed. FlowRun derives from MarshalByRefObject so calls from the test reach it across the
 * domain boundary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Execute;
using Xunit;
using CommandLineSettings = Fensanix.Sbo.Logex.Execute.CommandLineSettings;

namespace Fensanix.Tests.FatClient
{
    [Collection("SlimScreen")]
    public class DeviceFlowTests
    {
        /// <summary>The device's flow as the support tool, AddWorkflows and the updater store it.</summary>
        public static string FlowSource()
        {
            // Reads the flow's script from the source tree, starting from the parent of the bin
            // folder.
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(FatClientDomain.BinFolder()), "tests", "Fensanix.Tests", "FatClient", "WorkflowScript_CheckInAtDock.cs.txt"));
        }

        /// <summary>
        /// The database update tool as the setup tool starts it (/Silent), with its config naming the test
        /// company: a copy of the exe beside that config, its libraries from bin/.
        /// </summary>
        private static int RunUpdateTool(FatClientDomain domain)
        {
            const string TOOL = "Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool.exe";
            string bin = FatClientDomain.BinFolder();
            string tool = Path.Combine(domain.ScriptAssembliesPath, TOOL);
            // The exe is copied into the domain's script folder so that its config can sit beside
            // it; File.Copy without overwrite throws if a copy is already there.
            File.Copy(Path.Combine(bin, TOOL), tool);
            var config = new System.Xml.XmlDocument();
            config.Load(Path.Combine(bin, TOOL + ".config"));
            ((System.Xml.XmlElement)config.SelectSingleNode("configuration/connectionStrings/add[@name='SboConnectionString']")).SetAttribute("connectionString", domain.ConnectionString);
            config.Save(tool + ".config");
            // Runs under mono with /Silent; UseShellExecute must be false for the environment
            // variables below to take effect.
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + tool + "\" /Silent") { UseShellExecute = false, WorkingDirectory = domain.ScriptAssembliesPath };
            // MONO_PATH lets the copied exe load its libraries from bin, and MONO_IOMAP=all makes
            // mono tolerate differences in path case and separators.
            start.EnvironmentVariables["MONO_PATH"] = bin;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = System.Diagnostics.Process.Start(start))
            {
                // Waits up to 600000 ms, ten minutes; a timeout fails the test before the exit
                // code of a process still running is read.
                Assert.True(process.WaitForExit(600000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void DevicesFlow_RunsFromTheCompanyThroughTheClientsScreens()
        {
            using (var domain = new FatClientDomain())
            {
                var run = domain.Create<FlowRun>();
                // The update tool runs only when the version check reports the database behind,
                // and it must exit with 0.
                if (!run.IsUpToDate())
                {
                    Assert.Equal(0, RunUpdateTool(domain));
                }
                // false selects the RF scanner screens.
                var shown = run.Run(FlowSource(), false);
                // Two log-ons (the first with a wrong password), yes to checking in, a non-dock
                // location refused, the dock accepted, then the closing question answered no.
                Assert.Equal(new[]
                {
                    "LogonScreen", "LogonScreen", "DecisionScreen: Does a carrier check in? Yes", "IdentifyLocationScreen: A-99",
                    "ShowMessageScreen: This location is not a dock.", "IdentifyLocationScreen: DOCK-1", "ShowMessageScreen: Checked in at DOCK-1",
                    "DecisionScreen: Does a carrier check in?", "finished"
                }, shown);
            }
        }

        [Fact]
        public void DevicesFlow_RunsThroughTheTouchScreens()
        {
            using (var domain = new FatClientDomain())
            {
                var run = domain.Create<FlowRun>();
                if (!run.IsUpToDate())
                {
                    Assert.Equal(0, RunUpdateTool(domain));
                }
                // true selects the touch screens: scans go to ScanStringValueScreen, the refusal
                // comes as an ErrorWindow, and the closing question carries the confirmation in
                // its title.
                var shown = run.Run(FlowSource(), true);
                Assert.Equal(new[]
                {
                    "LogonScreen", "LogonScreen", "DecisionScreen: Does a carrier check in?", "ScanStringValueScreen: A-99",
                    "ErrorWindow: This location is not a dock.", "ScanStringValueScreen: DOCK-1",
                    "DecisionScreen: Checked in at DOCK-1: Does a carrier check in?", "finished"
                }, shown);
            }
        }
    }

    /// <summary>
    /// In the client's domain: tells whether the company is up to date; installs
    /// the flow as AddWorkflows does and a device for it through the providers, starts the client as its
    /// exe does and answers the screens the session shows in the container as a user would.
    /// </summary>
    public class FlowRun : MarshalByRefObject
    {
        public bool IsUpToDate()
        {
            // Sets the manager's source from this domain's config before asking it for a
            // connection.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(System.Configuration.ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString);
            using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
            {
                TordeniaDbVersion version;
                int dbVersion, branch;
                // The version object it hands back is disposed when present.
                bool upToDate = TordeniaDbVersionUpdaterProvider.HasLatestVersion(out version, out dbVersion, out branch, direct);
                version?.Dispose();
                return upToDate;
            }
        }

        /// <summary>Gives the company's language (3) a culture as the administrator fills its field; returns the one it had.</summary>
        private static string SetCulture(string culture)
        {
            // The connection is disposed first and the scope last, so the update commits at the
            // scope's end after Complete.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var sbo = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                var languages = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaUserLanguageProvider(sbo);
                // The culture it had before is returned so that Run can put it back.
                TordeniaUserLanguage language = languages.GetBO(3);
                string before = language.CultureName;
                language.CultureName = culture;
                languages.UpdateBO(language, false, false);
                scope.Complete();
                return before;
            }
        }

        private static void Install(string flowName, string flowSource, string deviceId)
        {
            // the company's user the records are written as, as a tool's first connection names it
            TordeniaDbConnectionMgr.GI.GetOpenSboConnection().Dispose();
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
            {
                var scripts = new TordeniaWorkflowScriptProvider(conn);
                TordeniaWorkflowScript script = scripts.GetNewBO();
                // The script is added with only its name, then given its execution type and its
                // compiled source in the same transaction.
                script.Name = flowName;
                scripts.AddBO(script);
                script.ExecutionType = "MAIN_FLOW";
                scripts.UpdateSourceFromCodeAndCompile(script, flowSource, conn);

                var devices = new TordeniaOseThinClientProvider(conn);
                TordeniaOseThinClient device = devices.GetNewBO();
                device.Code = deviceId;
                device.Name = "Dock scanner";
                // The device is tied to the script through the script's InternalKey, read after
                // the script's AddBO.
                device.WorkflowCode = script.InternalKey;
                devices.AddBO(device);
                scope.Complete();
            }
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches the whole control tree by name and returns the first control of type T that
            // is not disposed, or null.
            return root.Controls.Find(name, true).OfType<T>().FirstOrDefault(control => !control.IsDisposed);
        }

        private static void Call(Control control, string method)
        {
            // Invokes a non-public instance method, first the overload taking EventArgs and then
            // the one with no parameters; a missing overload is skipped by ?., so a control that
            // has both gets two calls.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)?.Invoke(control, new object[] { EventArgs.Empty });
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(control, null);
        }

        /// <summary>Pumps the container's messages until the next screen of that name is shown.</summary>
        private static BaseScreen Next(Form container, string name, ref BaseScreen last)
        {
            // Up to 1500 rounds of 20 ms, about 30 seconds, pumping the message queue each round
            // so that the UI can show the screen.
            for (int i = 0; i < 1500; i++)
            {
                Application.DoEvents();
                var screen = Find<BaseScreen>(container, name);
                // A screen equal to last has already been handled, so only a new instance counts,
                // and it becomes last for the next call.
                if (screen != null && screen != last)
                {
                    return last = screen;
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("no " + name);
        }

        public string[] Run(string flowSource, bool touch)
        {
            TordeniaDbConnectionMgr.GI.SetConnectionSource(System.Configuration.ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString);
            // English texts are expected, so the culture becomes en-US; the finally block puts the
            // earlier culture back even when the run throws.
            string culture = SetCulture("en-US");
            try
            {
                return RunFlow(flowSource, touch);
            }
            finally
            {
                SetCulture(culture);
            }
        }

        private string[] RunFlow(string flowSource, bool touch)
        {
            // Eight uppercase hex characters give each run its own device RF<id> and flow
            // CheckInAtDock<id>.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            var settings = new CommandLineSettings();
            // Both argument sets name the device RF<id>; the touch set also names the TouchScreen
            // assembly, and parse messages are ignored.
            Parser.ParseArguments(touch ? new[] { "-t:Touch", "-i:RF" + id, "-f-", "-k", "-a:Fensanix.Foundation.SlimScreen.WinGui.TouchScreen" }
                : new[] { "-t:RFScanner", "-i:RF" + id, "-f-" }, settings, message => { });
            var shown = new List<string>();
            using (ScreenContainer container = Program.CreateScreenContainer(settings))
            {
                Install("CheckInAtDock" + id, flowSource, "RF" + id);
                // The device controller is a private field of ScreenContainer, read by reflection
                // to subscribe to its events and start the session.
                var controller = (IDeviceController)typeof(ScreenContainer).GetField("m_deviceController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container);
                var progress = new List<string>();
                // The progress messages only serve to explain a failure to reach the log-on
                // screen.
                controller.BeginSessionProgressChanged += (sender, e) => progress.Add(Convert.ToString(e.UserState));
                bool finished = false;
                controller.Finished += (sender, e) => finished = true;
                // what the container does when shown: it serves the database calls of the session's thread, loads
                // the screen assemblies and begins the session on a thread of its own (the licence client it then
                // starts is left out: Mono's WCF has no message security, and its failing channel can end the host)
                IntPtr handle = container.Handle;
                Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.UiControl = container;
                typeof(ScreenContainer).GetMethod("PreloadAssemblies", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(container, null);
                // The session begins on its own thread while this thread pumps messages in Next.
                new Thread(() => controller.TryBeginSession()).Start();

                BaseScreen screen = null;
                try
                {
                    Next(container, "LogonScreen", ref screen);
                }
                catch (TimeoutException)
                {
                    // the session's progress and the error the container shows instead
                    throw new TimeoutException(string.Join(" | ", progress) + " | " + Find<TextBox>(container, "m_txtError")?.Text);
                }
                shown.Add("LogonScreen");
                // a wrong password first: the flow's log-on gets 41082 and asks again
                foreach (string password in new[] { "wrong", Environment.GetEnvironmentVariable("FENSANIX_SBO_PASSWORD") ?? "manager" })
                {
                    // The first pass fills the screen already found; only the retry waits for the
                    // log-on screen to come back.
                    if (password != "wrong")
                    {
                        Next(container, "LogonScreen", ref screen);
                        shown.Add("LogonScreen");
                    }
                    Find<TextBox>(screen, "m_txtUserName").Text = Environment.GetEnvironmentVariable("FENSANIX_SBO_USER") ?? "manager";
                    Find<TextBox>(screen, "m_txtPassword").Text = password;
                    Call(screen, "Forward");
                }

                // In touch mode the scan loop below gets no scans, because TouchScreens has
                // already answered the question and made both scans.
                if (touch)
                {
                    TouchScreens(container, ref screen, shown);
                }
                foreach (string scan in touch ? new string[0] : new[] { "A-99", "DOCK-1" })
                {
                    // Only the first scan follows the check-in question; the second retries the
                    // location after the refusal.
                    if (scan == "A-99")
                    {
                        Next(container, "DecisionScreen", ref screen);
                        shown.Add("DecisionScreen: " + Find<Control>(screen, "m_lblMessage").Text + " " + Find<Control>(screen, "m_btnYes").Text);
                        Call(Find<Control>(screen, "m_btnYes"), "OnClick");
                    }
                    Next(container, "IdentifyLocationScreen", ref screen);
                    Find<TextBox>(screen, "m_txtLocationCode").Text = scan;
                    shown.Add("IdentifyLocationScreen: " + scan);
                    Call(screen, "Forward");

                    Next(container, "ShowMessageScreen", ref screen);
                    // The message is trimmed before it is recorded.
                    shown.Add("ShowMessageScreen: " + Find<Control>(screen, "m_lblMessage").Text.Trim());
                    Call(Find<Control>(screen, "m_btnOK"), "OnClick");
                }

                Next(container, "DecisionScreen", ref screen);
                // On the touch screens the title, which carries the confirmation, is recorded
                // before the message.
                shown.Add("DecisionScreen: " + (touch ? screen.GetType().GetProperty("Title").GetValue(screen) + ": " : "") + Find<Control>(screen, "m_lblMessage").Text);
                // No ends the flow.
                Call(Find<Control>(screen, "m_btnNo"), "OnClick");
                // Up to 500 rounds of 20 ms, about 10 seconds, for Finished; the run counts as
                // finished only if the container has also been disposed.
                for (int i = 0; i < 500 && !finished; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                shown.Add(finished && container.IsDisposed ? "finished" : "running");
            }
            return shown.ToArray();
        }

        /// <summary>
        /// The touch screens' part: the dock is scanned on the string-value scan screen; a wrong scan comes
        /// back as that screen's error window (a modal dialog, read and closed by a timer in its loop).
        /// </summary>
        private static void TouchScreens(Form container, ref BaseScreen screen, List<string> shown)
        {
            Next(container, "DecisionScreen", ref screen);
            shown.Add("DecisionScreen: " + Find<Control>(screen, "m_lblMessage").Text);
            Call(Find<Control>(screen, "m_btnYes"), "OnClick");
            // The timer ticks every 100 ms on the UI thread; ToArray copies OpenForms first,
            // because closing a form changes that collection.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (ErrorWindow window in Application.OpenForms.OfType<ErrorWindow>().ToArray())
                    {
                        shown.Add("ErrorWindow: " + window.ErrorText);
                        window.Close();
                    }
                };
                timer.Start();
                // A-99 is refused, and the same scan screen comes back for DOCK-1.
                foreach (string scan in new[] { "A-99", "DOCK-1" })
                {
                    Next(container, "ScanStringValueScreen", ref screen);
                    Find<TextBox>(screen, "m_txtStringValue").Text = scan;
                    shown.Add("ScanStringValueScreen: " + scan);
                    Call(screen, "Forward");
                }
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.LogexAddOnJobs
{
    /// <summary>
    /// The add-on as the add-on loader starts it (Program.ExecuteAddOn with the UI API connection string
    /// of the test company, FENSANIX_COMPANY_DB, which the update tool must have brought up to date, and
    /// the client's application), its message loop on a thread of its own, and the user at the client of
    /// this process; the user shuts the client down at the end, which ends the add-on.
    /// </summary>
    public sealed class AddOnSession : IDisposable
    {
        private readonly Thread m_thread;

        public User User { get; }

        public AddOnSession()
        {
            var user = TestAddOn.StartClient();
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            var execute = typeof(Fensanix.Sbo.Logex.AddOn.TordeniaAddOn).Assembly.GetType("Fensanix.Sbo.Logex.AddOn.Program").GetMethod("ExecuteAddOn");
            Exception error = null;
            m_thread = new Thread(() =>
            {
                try
                {
                    execute.Invoke(null, new object[] { new[] { TestAddOn.ConnectionString }, user.Application });
                }
                catch (Exception e)
                {
                    error = e;
                }
            }) { IsBackground = true };
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.Start();
            // The add-on's start ends with the plug-ins' load failures in a message box, or else its success on the status bar.
            Func<bool> loaded = () => user.Application.MessageBoxTexts.Any(t => t.Contains("LoadingPlugins")) ||
                user.Application.StatusBar.Texts.Any(t => t.Contains("successfully loaded"));
            var watch = Stopwatch.StartNew();
            while (!loaded() && watch.Elapsed < TimeSpan.FromSeconds(120))
            {
                Assert.True(m_thread.IsAlive, "The add-on ended in its start: " + error);
                Thread.Sleep(200);
            }
            Assert.True(loaded(), "The add-on did not finish its start.");
            Assert.True(user.Application.Menus.Exists("TORDENIA_ROOT"), "The product's menus did not appear.");
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            User = user;
        }

        public void Dispose()
        {
            User?.ShutDown();
            // The add-on's end may show its error box (Program's catch); left open, it would hold the add-on's
            // thread, and with it the unload of the tests' domain at the end of the run.
            for (var watch = Stopwatch.StartNew(); !m_thread.Join(500) && watch.Elapsed < TimeSpan.FromSeconds(30);)
            {
                foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.BeginInvoke(new Action(box.Close));
            }
            // The plug-in hooked itself into the shared connection manager; unhook it so later tests'
            // direct connections do not ask the ended add-on (as LogexAddOn1's version test does).
            typeof(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr).GetField("OnGetSboConnectionStringForDirectConnection",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI, null);
            Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = false;
        }
    }
}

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
        private readonly AddOnJobs.AddOnThread m_addOn;

        public User User { get; }

        public AddOnSession()
        {
            var user = TestAddOn.StartClient();
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new AddOnJobs.AddOnThread(user.Application, TestAddOn.ConnectionString);
            // The add-on's start ends with the plug-ins' load failures in a message box, or else its success on the status bar.
            Func<bool> loaded = () => user.Application.MessageBoxTexts.Any(t => t.Contains("LoadingPlugins")) ||
                user.Application.StatusBar.Texts.Any(t => t.Contains("successfully loaded"));
            var watch = Stopwatch.StartNew();
            while (!loaded() && watch.Elapsed < TimeSpan.FromSeconds(120))
            {
                Assert.True(m_addOn.Thread.IsAlive, "The add-on ended in its start: " + m_addOn.Error);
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
            bool ended = m_addOn.Quit(TimeSpan.FromSeconds(30));
            // The plug-in hooked itself into the shared connection manager; unhook it so later tests'
            // direct connections do not ask the ended add-on (as LogexAddOn1's version test does).
            typeof(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr).GetField("OnGetSboConnectionStringForDirectConnection",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI, null);
            Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = false;
            Assert.True(ended, "The add-on did not end.");
            Assert.Null(m_addOn.Error);
        }
    }
}

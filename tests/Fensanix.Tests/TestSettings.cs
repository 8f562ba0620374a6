using System;
using System.Linq;
using System.Reflection;
using log4net.Appender;
using Xunit;
using Xunit.Sdk;

// The tests show WinForms screens under Xvfb and load the programs' assemblies from bin/; run in parallel on
// Mono, their test host now and then aborts (SIGABRT) at start. They run one collection at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Fensanix.Tests.DetachMemoryAppenders]

namespace Fensanix.Tests
{
    /// <summary>
    /// Takes off the root logger, after each test, the log4net MemoryAppenders a test put there to read what
    /// was logged: left on, each kept every later event of the run with its stack, and the test host grew to
    /// gigabytes that every GC.Collect of the data layer then walked. Also drops a closed shared connection
    /// from the connection manager, and the user keys the direct connections did not find.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class DetachMemoryAppendersAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            var root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
            foreach (MemoryAppender appender in root.Appenders.OfType<MemoryAppender>().ToList())
            {
                root.RemoveAppender(appender);
                appender.Clear();
            }

            DropClosedSharedConnection();
        }

        /// <summary>Also before each test: a test class ends its add-on in its Dispose, after the test's After.</summary>
        public override void Before(MethodInfo methodUnderTest)
        {
            DropClosedSharedConnection();
            DropUserKeysNotFound();
        }

        /// <summary>
        /// The direct connections keep each user's key for the process, also a key not found: looked up while no user
        /// was signed in (a customer program run here that signs in nowhere, or an add-on's start-up task that ran on
        /// after its test ended the client, which empties the signed-in user), it would fail every later test's add
        /// with "Could not retrieve key for user". One process per user on the host; many here.
        /// </summary>
        private static void DropUserKeysNotFound()
        {
            foreach (var connection in new[] { typeof(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionHana), typeof(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionSql) })
            {
                var keys = (System.Collections.IDictionary)connection.GetField("s_listOfUsers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                foreach (object user in keys.Keys.Cast<object>().Where(user => keys[user] == null).ToList())
                {
                    keys.Remove(user);
                }
            }
        }

        private static void DropClosedSharedConnection()
        {
            // The shared connection an add-on or plug-in of a test set as the connection manager's source
            // (SetConnectionSource(company)) is closed once that test has ended it; left there, the manager
            // would hand it to later tests' jobs, which then fail as not open.
            var source = typeof(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr).GetField("m_sboConnection", BindingFlags.Instance | BindingFlags.NonPublic);
            var shared = (Fensanix.Foundation.Data.Sbo.SboConnection)source.GetValue(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI);
            if (shared != null && (shared.Company == null || shared.State != System.Data.ConnectionState.Open))
            {
                source.SetValue(Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI, null);
            }
        }
    }
}

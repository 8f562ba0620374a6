/*
 * Starts a ScaleStandInProcess that answers with a fixed weight, adds one device for the given
 * provider to a fresh hardware environment through an in-process client, and waits for the first
 * weight event. Events are raised on another thread, so the handler collects them under a lock and
 * signals a ManualResetEvent that the test thread waits on for up to 15 seconds. Each case checks
 * the net weight, the unit and the reported state. The environment is terminated in a finally
 * block so that it is shut down even when an assertion fails.
 */
using System.Collections.Generic;
using System.Threading;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Xunit;
using HwEnvironment = Fensanix.Foundation.HWInterfacing.Environment;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// Each scale provider that talks to a scale over its connector asks the stand-in for the weight in its
    /// own form and reports what it read to the environment's clients.
    /// </summary>
    public class ScaleProviderReadingTests
    {
        /// <summary>
        /// An empty state reads as "stable" and "moving" reads as "unstable". The generic provider
        /// reports no state at all, because its reply pattern captures only weight and uom.
        /// </summary>
        [Theory]
        [InlineData("MettlerToledoScale", "", "12.345", "stable")]
        [InlineData("MettlerToledoScale", "moving", "12.345", "unstable")]
        [InlineData("GenericScale", "", "12.345", null)]
        public void Provider_ReadsTheWeightOfTheStandIn(string provider, string state, string net, string expectedState)
        {
            var env = new HwEnvironment("providers");
            var client = new InternalClient();
            var events = new List<IDataBlock>();
            var received = new ManualResetEvent(false);
            // The handler may run on a provider thread while the test thread reads the list, which
            // is why both sides lock it.
            client.OnMsgReceived += (s, d) =>
            {
                // Command results and other messages are ignored; only weight events count.
                if (d.GetAttribute("cmd") != "event:cur-weight") return;
                lock (events) events.Add(d);
                received.Set();
            };
            // The reply text is the weight, a space and the state, e.g. "12.345 moving"; for the
            // empty state it ends with a bare space.
            using (var scale = new ScaleStandInProcess("12.345 " + state))
            {
                try
                {
                    // The environment is set before the add-devices command is processed, so the
                    // device's events can reach this client.
                    client.Environment = env;
                    var add = new XmlDataBlock("env");
                    add.SetAttribute("cmd", "add-devices");
                    var dev = add.GetNewChild("dev");
                    dev.SetAttribute("name", "scale1");
                    dev.SetAttribute("provider", provider);
                    dev.SetAttribute("conn-str", scale.ConnStr);
                    dev.SetAttribute("mode", "enabled");
                    // a generic scale's commands and reply pattern come with its settings
                    dev.SetAttribute("WeighCommand", "W\\r\\n");
                    // The named groups weight and uom are what the generic provider takes the
                    // reading from.
                    dev.SetAttribute("WeighResultFormat", "(?<weight>[-0-9.]+) (?<uom>[a-z]+)\\r\\n");
                    client.ProcessCommand(add);

                    // Only the first weight event is examined; later ones may keep arriving until
                    // the environment is terminated.
                    Assert.True(received.WaitOne(15000), "no weight from the provider");
                    IDataBlock weight;
                    // The lock is still needed here, because the handler may be adding a further
                    // event at this moment.
                    lock (events) weight = events[0];
                    Assert.Equal(net, weight.GetAttribute("net"));
                    Assert.Equal("kg", weight.GetAttribute("uom"));
                    Assert.Equal(expectedState, weight.GetAttribute("state"));
                }
                finally { env.Terminate(true); }
            }
        }
    }
}

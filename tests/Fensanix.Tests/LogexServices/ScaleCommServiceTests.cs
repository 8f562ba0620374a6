/*
 * Starts the scale communication service inside a separate application domain whose config file
 * the test writes, then checks that a weighing sent by a fake scale reaches a client. A loopback
 * listener plays the scale. The service is configured with a device that connects to that listener
 * and with a listener of its own on a free port. A client opened on the service's port is pumped
 * on a background thread until its weight event fires, and teardown closes the sockets before
 * unloading the domain.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fensanix.Foundation.HWInterfacing.Tools;
using Xunit;

namespace Fensanix.Tests.LogexServices
{
    /// <summary>
    /// The scale service in its "Local" mode: devices and listener come from the program's own config file,
    /// so the environment is started in an application domain whose config file is written by the test.
    /// </summary>
    public class ScaleCommServiceTests
    {
        /// <summary>
        /// Runs inside the service's domain (base folder bin/, its own config file).
        /// </summary>
        public sealed class ServiceDomain : MarshalByRefObject
        {
            Fensanix.Foundation.HWInterfacing.Environment m_environment;

            /// <summary>
            /// Loads the environment type by its assembly-qualified name from the domain's base
            /// folder. With throwOnError set, a missing type or assembly throws here rather than
            /// yielding null, and the instance id goes to the constructor taking one string.
            /// </summary>
            public void Start(string instanceId)
            {
                Type type = Type.GetType("Fensanix.Sbo.Logex.ScaleComm.Service.ScaleCommEnvironmentAppConfig, Fensanix.Sbo.Logex.ScaleComm.Service", true);
                m_environment = (Fensanix.Foundation.HWInterfacing.Environment)Activator.CreateInstance(type, instanceId);
            }
        }

        /// <summary>
        /// Binds port 0 so the OS picks a free loopback port, reads that number, then releases it
        /// so the service's listener can bind the same number afterwards.
        /// </summary>
        static int FreeLoopbackPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static AppDomain StartService(string hwIntfEnvironment, out ServiceDomain service)
        {
            // A GUID in the file name keeps each run's config file apart in the shared temp
            // folder.
            string config = Path.Combine(Path.GetTempPath(), "scalecomm-" + Guid.NewGuid().ToString("N") + ".config");
            // Declares the hwIntf.Environment section with the framework's DefaultSection handler
            // so the caller's raw XML is accepted, sets Mode to Local in appSettings, and appends
            // the caller's section just before the closing tag.
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
                "<section name=\"hwIntf.Environment\" type=\"System.Configuration.DefaultSection, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a\" />" +
                "</configSections><appSettings><add key=\"Mode\" value=\"Local\" /></appSettings>" + hwIntfEnvironment + "</configuration>");
            // The domain's base is the product's bin folder, so the service assembly and its
            // dependencies resolve there, and its config is the file just written.
            AppDomain domain = AppDomain.CreateDomain("ScaleComm", null, new AppDomainSetup { ApplicationBase = LogexAssemblies.BinFolder, ConfigurationFile = config });
            // ServiceDomain derives from MarshalByRefObject, so this returns a proxy and Start
            // runs inside the new domain, reading that domain's config.
            service = (ServiceDomain)domain.CreateInstanceFromAndUnwrap(typeof(ServiceDomain).Assembly.Location, typeof(ServiceDomain).FullName);
            service.Start("SCALECOMM-TEST");
            return domain;
        }

        [Fact]
        public void LocalMode_ServesTheWeightOfItsConfiguredScaleToAClientOfItsListener()
        {
            int port = FreeLoopbackPort();
            // Started before the service so that the device's connection can be accepted; its
            // OS-chosen port goes into the device's connection string.
            var scale = new TcpListener(IPAddress.Loopback, 0);
            scale.Start();
            ServiceDomain service = null;
            AppDomain domain = null;
            var client = new ScaleClient();
            TcpClient peer = null;
            try
            {
                // The listener parses XML over TCP on the free port, and the device scale1
                // connects to the fake scale's port; the client later addresses that device as
                // /scale1 on the listener's port.
                domain = StartService("<hwIntf.Environment>" +
                    "<listener type=\"TcpIpListener\" dataParser=\"XmlDataParser\" port=\"" + port + "\" />" +
                    "<dev name=\"scale1\" provider=\"AnD_HV_Scale\" conn-str=\"tcp://127.0.0.1:" + ((IPEndPoint)scale.LocalEndpoint).Port + "\" />" +
                    "</hwIntf.Environment>", out service);

                var received = new ManualResetEvent(false);
                double weight = double.NaN;
                string uom = null;
                // Copies weight and unit out and sets the event, which releases the waiting
                // assertion and also ends the pump loop.
                client.OnWeightReceived += (s, e) => { weight = e.Weight; uom = e.Uom; received.Set(); };
                Assert.True(client.Open("Service", "tcp://127.0.0.1:" + port + "/scale1"));
                // Calls Process every 20 milliseconds until the event is set; the null-conditional
                // skips rounds with no environment yet, and IsBackground keeps the thread from
                // holding the process open.
                var pump = new Thread(() => { while (!received.WaitOne(20)) client.Environment?.Process(); }) { IsBackground = true };
                pump.Start();

                // the service's provider connects to the scale, which then reports a weighing
                var accept = scale.AcceptTcpClientAsync();
                // Waits up to 15 seconds for the service's provider to connect; Result is then the
                // socket the reading is written through.
                Assert.True(accept.Wait(15000), "the service did not connect to its scale");
                peer = accept.Result;
                Thread.Sleep(1000);
                byte[] line = Encoding.ASCII.GetBytes("ST,+00012.34 kg\r\n");
                peer.GetStream().Write(line, 0, line.Length);

                Assert.True(received.WaitOne(15000), "no weight from the service");
                // Compares to 3 decimal places, so a parsed 12.3400001 still passes.
                Assert.Equal(12.34, weight, 3);
                Assert.Equal("kg", uom);
            }
            finally
            {
                // Sockets and the fake scale are closed before the domain is unloaded; domain
                // stays null if StartService threw, and then nothing is unloaded.
                client.Close();
                peer?.Close();
                scale.Stop();
                // unloading the domain ends the service's threads (Terminate across domains fails under Mono)
                if (domain != null) { try { AppDomain.Unload(domain); } catch (CannotUnloadAppDomainException) { } }
            }
        }
    }
}

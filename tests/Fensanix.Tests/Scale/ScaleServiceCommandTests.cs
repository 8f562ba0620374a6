/*
 * Runs the scale service in Local mode inside a separate application domain, configured by a
 * temporary config file that lists a TCP listener on a free loopback port and two devices. The
 * test talks to the service over TCP through ServiceClient. The client ends each message it sends
 * with a zero byte, splits incoming bytes at zero bytes into parsed messages, and hands out the
 * first message matching a predicate while keeping the rest for later calls. The test covers error
 * results for an unknown and an unreachable device, switches the first device from stream mode to
 * requested weights, and checks single and repeated weight requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Tests.LogexServices;
using Xunit;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// The scale service in its "Local" mode, started from a config file the test writes, with one scale at
    /// the stand-in and one where nothing listens; a client speaks to its listener as any client does, in
    /// XML messages each ended by a zero byte.
    /// </summary>
    public class ScaleServiceCommandTests
    {
        /// <summary>
        /// Deriving from MarshalByRefObject means the instance created in the other domain is used
        /// through a proxy, so Start runs there, with that domain's bin folder and config file.
        /// </summary>
        public sealed class ServiceDomain : MarshalByRefObject
        {
            public void Start()
            {
                // The assembly-qualified name is resolved from the new domain's ApplicationBase;
                // throwOnError is true, so a missing type fails the test at once.
                Type type = Type.GetType("Fensanix.Sbo.Logex.ScaleComm.Service.ScaleCommEnvironmentAppConfig, Fensanix.Sbo.Logex.ScaleComm.Service", true);
                // The instance is not kept; the test relies on the constructor alone bringing up
                // the listener it then connects to.
                Activator.CreateInstance(type, "SCALE-TEST");
            }
        }

        internal sealed class ServiceClient : IDisposable
        {
            readonly TcpClient m_tcp;
            /// <summary>
            /// Bytes received but not yet ended by a zero byte; they can span several reads.
            /// </summary>
            readonly List<byte> m_pending = new List<byte>();
            /// <summary>
            /// Messages already parsed but not yet taken by a Receive call, in arrival order.
            /// </summary>
            readonly List<XElement> m_messages = new List<XElement>();

            /// <summary>
            /// Connects at construction, so the service's listener must already be accepting.
            /// </summary>
            public ServiceClient(int port) { m_tcp = new TcpClient("127.0.0.1", port); }

            public void Send(string xml)
            {
                // The zero byte is appended before encoding and is sent as the single byte that
                // ends the message.
                byte[] bytes = Encoding.UTF8.GetBytes(xml + "\0");
                m_tcp.GetStream().Write(bytes, 0, bytes.Length);
            }

            /// <summary>The first message not yet taken that matches, waiting up to 15 seconds for it.</summary>
            public XElement Receive(Func<XElement, bool> match)
            {
                DateTime end = DateTime.Now.AddSeconds(15);
                // With no data, Read throws IOException after 200 ms; the catch below swallows it,
                // so the loop rechecks the queue and the deadline at least that often.
                m_tcp.ReceiveTimeout = 200;
                var buffer = new byte[4096];
                while (true)
                {
                    int zero;
                    // Every complete message is cut out first. For example, with pending bytes
                    // "<a/>\0<b", "<a/>" is parsed and "<b" waits for more bytes.
                    while ((zero = m_pending.IndexOf(0)) >= 0)
                    {
                        // A leading U+FEFF is trimmed so a message that starts with a byte-order
                        // mark still parses.
                        m_messages.Add(XElement.Parse(Encoding.UTF8.GetString(m_pending.GetRange(0, zero).ToArray()).TrimStart('\uFEFF')));
                        m_pending.RemoveRange(0, zero + 1);
                    }
                    // The earliest matching message wins; messages that do not match stay queued
                    // for other calls.
                    XElement message = m_messages.Find(m => match(m));
                    // After the deadline the result is null; Remove(null) then changes nothing.
                    if (message != null || DateTime.Now > end)
                    {
                        m_messages.Remove(message);
                        return message;
                    }
                    try
                    {
                        int count = m_tcp.GetStream().Read(buffer, 0, buffer.Length);
                        for (int i = 0; i < count; i++) m_pending.Add(buffer[i]);
                    }
                    catch (IOException) { }
                }
            }

            /// <summary>
            /// For example, Result("cur-weight", "scale1") waits for a message with cmd
            /// "result:cur-weight" and name "scale1".
            /// </summary>
            public XElement Result(string cmd, string name)
            {
                Send("<dev cmd=\"" + cmd + "\" name=\"" + name + "\" />");
                return Receive(m => (string)m.Attribute("cmd") == "result:" + cmd && (string)m.Attribute("name") == name);
            }

            public XElement Weight(string name)
            {
                // Error "0" means the request was accepted; the reading itself comes as a separate
                // event, which the next line waits for.
                XElement result = Result("cur-weight", name);
                Assert.Equal("0", (string)result.Attribute("error"));
                return Receive(m => (string)m.Attribute("cmd") == "event:cur-weight" && (string)m.Attribute("name") == name);
            }

            public void Dispose() { m_tcp.Close(); }
        }

        [Fact]
        public void LocalMode_AnswersAClientsCommandsWithTheStandInsWeightOrTheirErrors()
        {
            // The listener's port must be free when the service binds it.
            int port = ScaleStandInProcess.FreeLoopbackPort();
            AppDomain domain = null;
            using (var scale = new ScaleStandInProcess("12.345"))
            {
                try
                {
                    // A GUID in the file name keeps concurrent runs from sharing a config file.
                    string config = Path.Combine(Path.GetTempPath(), "scale-" + Guid.NewGuid().ToString("N") + ".config");
                    // The section is declared with DefaultSection so the configuration system
                    // accepts the custom element. scale1 points at the ScaleStandInProcess; scale2
                    // points at a free loopback port that nothing listens on.
                    File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
                        "<section name=\"hwIntf.Environment\" type=\"System.Configuration.DefaultSection, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a\" />" +
                        "</configSections><hwIntf.Environment>" +
                        "<listener type=\"TcpIpListener\" dataParser=\"XmlDataParser\" port=\"" + port + "\" />" +
                        "<dev name=\"scale1\" provider=\"AnD_HV_Scale\" conn-str=\"" + scale.ConnStr + "\" />" +
                        "<dev name=\"scale2\" provider=\"AnD_HV_Scale\" conn-str=\"tcp://127.0.0.1:" + ScaleStandInProcess.FreeLoopbackPort() + "\" />" +
                        "</hwIntf.Environment></configuration>");
                    // The domain loads assemblies from the bin folder and reads the config file
                    // just written.
                    domain = AppDomain.CreateDomain("ScaleService", null, new AppDomainSetup { ApplicationBase = LogexAssemblies.BinFolder, ConfigurationFile = config });
                    ((ServiceDomain)domain.CreateInstanceFromAndUnwrap(typeof(ServiceDomain).Assembly.Location, typeof(ServiceDomain).FullName)).Start();

                    using (var client = new ServiceClient(port))
                    {
                        // The service first answers the connection itself, with error "0".
                        Assert.Equal("0", (string)client.Receive(m => (string)m.Attribute("cmd") == "result:connect").Attribute("error"));
                        // An unknown device name gives ProviderNotFound.
                        Assert.Equal(FensanixErrorCodes.ProviderNotFound.ToString(), (string)client.Result("cur-weight", "nosuch").Attribute("error"));
                        // A device whose connection cannot be made gives ProviderNotReady.
                        Assert.Equal(FensanixErrorCodes.ProviderNotReady.ToString(), (string)client.Result("cur-weight", "scale2").Attribute("error"));

                        // the scale pushes its weights (stream mode) until a client asks for them one by one
                        Assert.Equal(FensanixErrorCodes.CommandNotAccepted.ToString(), (string)client.Result("cur-weight", "scale1").Attribute("error"));
                        // No result is awaited here; the retry loop below notices when the change
                        // has taken effect.
                        client.Send("<dev cmd=\"set-params\" name=\"scale1\" stream=\"false\" />");
                        DateTime end = DateTime.Now.AddSeconds(15);
                        // Retries every 200 ms for up to 15 seconds; each Result call can itself
                        // wait up to 15 seconds when no reply comes.
                        while ((string)client.Result("cur-weight", "scale1").Attribute("error") != "0" && DateTime.Now < end) { Thread.Sleep(200); }
                        XElement weight = client.Receive(m => (string)m.Attribute("cmd") == "event:cur-weight");
                        // The service formats the net weight with a sign, four integer digits and
                        // three decimals, e.g. 12.345 becomes "+0012.345".
                        Assert.Equal("+0012.345", (string)weight.Attribute("net"));
                        Assert.Equal("stable", (string)weight.Attribute("state"));

                        // Later replies from the ScaleStandInProcess carry the new weight and
                        // state, so 7.5 becomes "+0007.500", unstable.
                        scale.SetWeight("7.5 moving");
                        weight = client.Weight("scale1");
                        Assert.Equal("+0007.500", (string)weight.Attribute("net"));
                        Assert.Equal("unstable", (string)weight.Attribute("state"));

                        // a poll of two requests a second apart gets a weight for each
                        scale.SetWeight("3.25");
                        // count="2" with delay="1000" asks for two readings one second apart.
                        client.Send("<dev cmd=\"cur-weight\" name=\"scale1\" count=\"2\" delay=\"1000\" />");
                        // Each Receive removes the event it takes, so two passes need two separate
                        // events with net "+0003.250".
                        for (int i = 0; i < 2; i++)
                            Assert.NotNull(client.Receive(m => (string)m.Attribute("cmd") == "event:cur-weight" && (string)m.Attribute("net") == "+0003.250"));
                    }
                }
                finally
                {
                    // unloading the domain ends the service's threads
                    if (domain != null) { try { AppDomain.Unload(domain); } catch (CannotUnloadAppDomainException) { } }
                }
            }
        }
    }
}

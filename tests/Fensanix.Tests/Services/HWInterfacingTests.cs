/*
 * Tests of the hardware-interfacing layer over real loopback sockets: a scale client reading a
 * scale line, a remote environment serving that scale over TCP, the error codes for bad commands,
 * the XML parser, the NUL-framed datagram socket, and a provider that is not ready. LoopbackScale
 * plays the scale's side of the connection, and FreeLoopbackPort reserves a port for the listener
 * the environment opens itself. Command builds XML command blocks. Replies from an InternalClient
 * are collected through OnMsgReceived into a list that Reply searches. Waits are bounded, mostly
 * at 15 seconds, and tests that start environments, clients or listeners release them in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Tools;
using Xunit;
using HwEnvironment = Fensanix.Foundation.HWInterfacing.Environment;

namespace Fensanix.Tests.Services
{
    public class HWInterfacingTests
    {
        /// <summary>
        /// A scale on the loopback interface: accepts the provider's connection and sends one
        /// weight line in the scale's 15-character format.
        /// </summary>
        private sealed class LoopbackScale : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port. LocalEndpoint reports the chosen port
            /// only after Start has run, so ConnStr is meaningful once the constructor has
            /// finished.
            /// </summary>
            private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient m_peer;

            public LoopbackScale() { m_listener.Start(); }

            public string ConnStr => "tcp://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port;

            /// <summary>
            /// Blocks until the provider connects, then writes the line with a CRLF ending. For
            /// example, "ST,+00012.34 kg" goes out as 15 + 2 = 17 ASCII bytes.
            /// </summary>
            public void SendWhenConnected(string line)
            {
                var accept = m_listener.AcceptTcpClientAsync();
                // Wait returns false after 15 s, so a provider that never connects fails the test
                // with a message instead of hanging it.
                Assert.True(accept.Wait(15000), "provider did not connect to the scale");
                // The accepted client is kept in m_peer, which holds the connection open until
                // Dispose closes it.
                m_peer = accept.Result;
                var bytes = Encoding.ASCII.GetBytes(line + "\r\n");
                m_peer.GetStream().Write(bytes, 0, bytes.Length);
            }

            public void Dispose() { m_peer?.Close(); m_listener.Stop(); }
        }

        /// <summary>
        /// Binds to port 0 to learn a free port, then releases it so that code under test can open
        /// its own listener on that number.
        /// </summary>
        private static int FreeLoopbackPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Builds a block named item with a cmd attribute. The name attribute, which names the
        /// target device, is added only when name is not null.
        /// </summary>
        private static IDataBlock Command(string item, string cmd, string name = null)
        {
            var data = new XmlDataBlock(item);
            data.SetAttribute("cmd", cmd);
            if (name != null) data.SetAttribute("name", name);
            return data;
        }

        /// <summary>
        /// Returns the first collected reply whose cmd is "result:" plus the command, e.g.
        /// "result:cur-weight", or null if none has arrived yet. It locks the same list that the
        /// OnMsgReceived handlers lock while adding.
        /// </summary>
        private static IDataBlock Reply(List<IDataBlock> replies, string cmd)
        {
            lock (replies) return replies.Find(r => r.GetAttribute("cmd") == "result:" + cmd);
        }

        [Fact]
        public void ScaleClient_ReportsWeightOfAScaleOnLoopback()
        {
            using (var scale = new LoopbackScale())
            {
                var client = new ScaleClient();
                var received = new ManualResetEvent(false);
                ScaleClient.ScaleClientEventArgs weight = null;
                // The handler stores the event args and sets the event, so the test thread waits
                // on received instead of polling.
                client.OnWeightReceived += (s, e) => { weight = e; received.Set(); };
                try
                {
                    // Open gets the provider name and the loopback address. The scale accepts the
                    // connection only inside SendWhenConnected on the next line.
                    Assert.True(client.Open("AnD_HV_Scale", scale.ConnStr));
                    scale.SendWhenConnected("ST,+00012.34 kg");
                    Assert.True(received.WaitOne(15000), "no weight event");
                    // The precision argument compares to three decimals, so 12.34 read from
                    // "+00012.34" passes.
                    Assert.Equal(12.34, weight.Weight, 3);
                    Assert.Equal("kg", weight.Uom);
                }
                finally { client.Close(); }
            }
        }

        [Fact]
        public void RemoteEnvironment_ServesScaleClientOverTcp()
        {
            // The remote client must address the environment's listener by port, so the port is
            // reserved before either is created.
            int port = FreeLoopbackPort();
            var env = new HwEnvironment("remote");
            var listener = new TcpIpListener(env, new XmlDataParser(), port);
            var client = new ScaleClient();
            try
            {
                using (var scale = new LoopbackScale())
                {
                    // An in-process client configures the environment directly. One add-devices
                    // command with a dev child registers scale1 on provider AnD_HV_Scale at the
                    // loopback scale's address, enabled.
                    var local = new InternalClient();
                    local.Environment = env;
                    var add = Command("env", "add-devices");
                    var dev = add.GetNewChild("dev");
                    dev.SetAttribute("name", "scale1");
                    dev.SetAttribute("provider", "AnD_HV_Scale");
                    dev.SetAttribute("conn-str", scale.ConnStr);
                    dev.SetAttribute("mode", "enabled");
                    local.ProcessCommand(add);

                    var received = new ManualResetEvent(false);
                    double weight = double.NaN;
                    client.OnWeightReceived += (s, e) => { weight = e.Weight; received.Set(); };
                    // The remote client uses provider "Service" and puts the device name after the
                    // port. ScaleDeviceName is expected to read it back as scale1.
                    Assert.True(client.Open("Service", "tcp://127.0.0.1:" + port + "/scale1"));
                    Assert.Equal("scale1", client.ScaleDeviceName);

                    // Calls client.Environment.Process every 20 ms until the weight event fires;
                    // the null-conditional skips a round while Environment is null. IsBackground
                    // keeps this thread from holding the process open if the event never comes.
                    var pump = new Thread(() => { while (!received.WaitOne(20)) client.Environment?.Process(); });
                    pump.IsBackground = true;
                    pump.Start();
                    // connect the proxy before the scale speaks, so the event reaches it
                    Thread.Sleep(1000);
                    // Only now does the scale accept the provider's connection and send 7.50 kg,
                    // which must reach the remote client as its event's weight.
                    scale.SendWhenConnected("ST,+00007.50 kg");
                    Assert.True(received.WaitOne(15000), "no weight event over TCP");
                    Assert.Equal(7.5, weight, 3);
                }
            }
            finally
            {
                client.Close();
                // Runs even when an assertion fails, so the listener and environment threads stop
                // after the client has closed.
                env.Terminate(true);
            }
        }

        [Fact]
        public void Environment_AnswersBadCommandsWithErrorCodes()
        {
            var env = new HwEnvironment("errors");
            var client = new InternalClient();
            var replies = new List<IDataBlock>();
            // Replies are appended in arrival order, so index n is the answer to the n-th message.
            // The welcome sent on setting Environment is replies[0].
            client.OnMsgReceived += (s, d) => { lock (replies) replies.Add(d); };
            try
            {
                client.Environment = env;
                Assert.Equal("0", replies[0].GetAttribute("error")); // welcome

                client.ProcessCommand(Command("env", "reboot"));
                // An unknown cmd on env is answered with UnknownCommand, compared in its string
                // form.
                Assert.Equal(FensanixErrorCodes.UnknownCommand.ToString(), replies[1].GetAttribute("error"));

                // cur-weight for a device that was never added answers ProviderNotFound.
                client.ProcessCommand(Command("dev", "cur-weight", "nobody"));
                Assert.Equal(FensanixErrorCodes.ProviderNotFound.ToString(), replies[2].GetAttribute("error"));

                var add = Command("env", "add-devices");
                var dev = add.GetNewChild("dev");
                dev.SetAttribute("name", "x");
                dev.SetAttribute("provider", "NoSuchScale");
                client.ProcessCommand(add);
                // i starts at -1 and is passed by ref to GetChild. The error for an add-devices
                // entry sits on the reply's child, not on the reply itself.
                int i = -1;
                Assert.Equal(FensanixErrorCodes.ProviderNotFound.ToString(), replies[3].GetChild(null, ref i).GetAttribute("error"));

                // After Terminate, attaching a new client answers EnvironmentNotRunning and leaves
                // its Environment null. The finally block then calls Terminate a second time on
                // the stopped environment.
                env.Terminate(true);
                var late = new InternalClient();
                string lateError = null;
                late.OnMsgReceived += (s, d) => lateError = d.GetAttribute("error");
                late.Environment = env;
                Assert.Equal(FensanixErrorCodes.EnvironmentNotRunning.ToString(), lateError);
                Assert.Null(late.Environment);
            }
            finally { env.Terminate(true); }
        }

        [Fact]
        public void Parser_ReadsACommandThatStartsWithAnXmlDeclaration()
        {
            // The leading XML declaration must not be taken as the command; the element after it
            // supplies the name dev and the cmd.
            var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><dev cmd=\"cur-weight\" name=\"scale1\"/>");
            var data = new XmlDataParser().BufferToData(bytes, 0, bytes.Length);
            Assert.Equal("dev", data.GetName());
            Assert.Equal("cur-weight", data.GetAttribute("cmd"));
        }

        [Fact]
        public void DatagramSocket_DropsAMessageLongerThanItsBufferWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var peer = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
                using (var server = listener.AcceptSocket())
                {
                    var socket = new ZsDatagramSocket(server);
                    var messages = new List<string>();
                    socket.OnDataReceived += (buf, offset, length) => messages.Add(Encoding.ASCII.GetString(buf, offset, length));
                    // A message of 1500 'a' characters ends in a NUL, followed by a short command
                    // ending in a NUL. The first is expected to be dropped whole rather than
                    // delivered in pieces, and the second delivered intact.
                    var bytes = Encoding.ASCII.GetBytes(new string('a', 1500) + "\0<dev cmd=\"ok\"/>\0");
                    peer.GetStream().Write(bytes, 0, bytes.Length);
                    // Process is driven by hand, up to 100 rounds 20 ms apart (about 2 s). The
                    // loop stops early once two messages have arrived or the command has appeared.
                    for (int i = 0; i < 100 && messages.Count < 2 && !messages.Contains("<dev cmd=\"ok\"/>"); i++)
                    {
                        Thread.Sleep(20);
                        socket.Process();
                    }
                    // Any fragment of the a's would add an entry, so the list must hold the
                    // command alone.
                    Assert.Equal(new[] { "<dev cmd=\"ok\"/>" }, messages);
                }
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void ActiveWeightScale_WithoutDriverIsNotReady()
        {
            var env = new HwEnvironment("mt");
            var client = new InternalClient();
            var replies = new List<IDataBlock>();
            client.OnMsgReceived += (s, d) => { lock (replies) replies.Add(d); };
            try
            {
                client.Environment = env;
                var add = Command("env", "add-devices");
                var dev = add.GetNewChild("dev");
                dev.SetAttribute("name", "mt1");
                dev.SetAttribute("provider", "MettlerToledoActiveWeightScale");
                dev.SetAttribute("mode", "enabled");
                client.ProcessCommand(add);
                int i = -1;
                // The device is accepted with error 0 although no driver is present; the missing
                // driver shows only in the later cur-weight answer.
                Assert.Equal("0", Reply(replies, "add-devices").GetChild(null, ref i).GetAttribute("error"));

                client.ProcessCommand(Command("dev", "cur-weight", "mt1"));
                Assert.Equal(FensanixErrorCodes.ProviderNotReady.ToString(), Reply(replies, "cur-weight").GetAttribute("error"));
            }
            finally { env.Terminate(true); }
        }

        [Fact]
        public void ActiveWeightScale_InSimulatedModeIsNotReady()
        {
            var env = new HwEnvironment("mtsim");
            var client = new InternalClient();
            var replies = new List<IDataBlock>();
            client.OnMsgReceived += (s, d) => { lock (replies) replies.Add(d); };
            try
            {
                client.Environment = env;
                var add = Command("env", "add-devices");
                var dev = add.GetNewChild("dev");
                dev.SetAttribute("name", "mt1");
                dev.SetAttribute("provider", "MettlerToledoActiveWeightScale");
                dev.SetAttribute("mode", "simulated");
                client.ProcessCommand(add);
                // the provider steps up one run level a second, to 500 in simulated mode
                Thread.Sleep(3500);

                // Even after 3.5 s, a tare on the simulated device still answers ProviderNotReady.
                client.ProcessCommand(Command("dev", "tare", "mt1"));
                Assert.Equal(FensanixErrorCodes.ProviderNotReady.ToString(), Reply(replies, "tare").GetAttribute("error"));
            }
            finally { env.Terminate(true); }
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Fensanix.Tests.LogexServices;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// The scale stand-in program (bin/ScaleStandIn.exe) on a free loopback port; new weights go to its
    /// standard input as a user would type them.
    /// </summary>
    internal sealed class ScaleStandInProcess : IDisposable
    {
        readonly Process m_process;

        public ScaleStandInProcess(string weight)
        {
            Port = FreeLoopbackPort();
            m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(LogexAssemblies.BinFolder, "ScaleStandIn.exe") + "\" --port " + Port + " " + weight)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // its first line says that it listens
            m_process.StandardOutput.ReadLine();
        }

        public int Port { get; }

        public string ConnStr => "tcp://127.0.0.1:" + Port;

        public void SetWeight(string weight)
        {
            m_process.StandardInput.WriteLine(weight);
            // it answers "weight <net> <unit> <stable|moving>" once the weight is set
            while (!m_process.StandardOutput.ReadLine().StartsWith("weight ")) { }
        }

        public static int FreeLoopbackPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            try { m_process.Kill(); } catch (InvalidOperationException) { }
            m_process.Dispose();
        }
    }
}

// Stand-in for a weighing scale reached over TCP (a scale on a serial-to-network converter), the device
// that the scale providers of Fensanix.Foundation.HWInterfacing connect to with conn-str "tcp://host:port".
// Written from those providers' request and reply forms, not from any maker's manual:
//   AnD_HV_ScaleProvider        asks "Q" CR LF, reads "ST,+0012.345 kg" (state ST stable, US moving, OL out of
//                               range, a 9-character weight and a 3-character unit); in its stream mode it
//                               reads the same line pushed by the scale without asking (--stream).
//   MettlerToledoScaleProvider  asks "S" CR LF, reads "S S     12.345 kg" (S stable, D moving, + out of range);
//                               "T" and "Z" (tare, zero) are answered "T S <tare> <unit>" and "Z A".
//   GenericScaleProvider        sends the weigh command set for the scale; any other line ended by CR or LF is
//                               answered "<weight> <unit>" CR LF, for a WeighResultFormat such as
//                               "(?<weight>[-0-9.]+) (?<uom>[a-z]+)\r\n" (the last character is the separator).
// Usage: ScaleStandIn.exe [--port 9992] [--uom kg] [--stream <ms>] [<weight> [moving]]
// Each line on standard input sets a new gross weight: "<weight> [moving]". Tare and zero act on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScaleStandIn
{
    static class Program
    {
        static readonly object s_lock = new object();
        static readonly List<NetworkStream> s_peers = new List<NetworkStream>();
        static double s_gross, s_tare, s_zero;
        static bool s_moving;
        static string s_uom = "kg";

        static int Main(string[] args)
        {
            int port = 9992, stream = 0;
            var weight = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--uom": s_uom = args[++i]; break;
                    case "--stream": stream = int.Parse(args[++i]); break;
                    default: weight.Add(args[i]); break;
                }
            }
            if (weight.Count > 0 && !SetWeight(string.Join(" ", weight)))
            {
                Console.Error.WriteLine("Usage: ScaleStandIn.exe [--port 9992] [--uom kg] [--stream <ms>] [<weight> [moving]]");
                return 1;
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Scale stand-in on 127.0.0.1:{0}, weight {1}", port, Describe());
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            if (stream > 0)
                new Thread(() => { while (true) { Thread.Sleep(stream); Broadcast(AndLine()); } }) { IsBackground = true }.Start();

            // Standard input sets the weight; at its end the scale stays on with its last weight.
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine(SetWeight(line) ? "weight " + Describe() : "not a weight: " + line);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static bool SetWeight(string text)
        {
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double gross;
            if (parts.Length == 0 || parts.Length > 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out gross))
                return false;
            if (parts.Length == 2 && parts[1] != "moving" && parts[1] != "stable")
                return false;
            lock (s_lock)
            {
                s_gross = gross;
                s_moving = parts.Length == 2 && parts[1] == "moving";
            }
            return true;
        }

        static double Net { get { lock (s_lock) return s_gross - s_zero - s_tare; } }

        static string Describe()
        {
            return Format(Net) + " " + s_uom + (s_moving ? " moving" : " stable");
        }

        static string Format(double value)
        {
            return value.ToString("0.000", CultureInfo.InvariantCulture);
        }

        static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient peer = listener.AcceptTcpClient();
                Console.WriteLine("connected: {0}", peer.Client.RemoteEndPoint);
                new Thread(() => Serve(peer)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient peer)
        {
            NetworkStream stream = peer.GetStream();
            lock (s_peers) s_peers.Add(stream);
            var request = new StringBuilder();
            var buffer = new byte[256];
            bool askedS = false;
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        char ch = (char)buffer[i];
                        if (ch != '\r' && ch != '\n') { request.Append(ch); continue; }
                        if (request.Length == 0) continue;
                        string reply = Answer(request.ToString(), ref askedS);
                        request.Clear();
                        if (reply != null) Send(stream, reply);
                    }
                }
            }
            catch (IOException) { }
            lock (s_peers) s_peers.Remove(stream);
            peer.Close();
            Console.WriteLine("disconnected");
        }

        /// <summary>
        /// The reply to one request line, or null where the provider waits for none: tare and zero are
        /// answered only on a connection that asks "S" (the "Q" provider reads no answer to them).
        /// </summary>
        static string Answer(string request, ref bool askedS)
        {
            switch (request)
            {
                case "Q":
                    return AndLine();
                case "S":
                    askedS = true;
                    return MtLine();
                case "T":
                    lock (s_lock) s_tare = s_gross - s_zero;
                    return askedS ? "T S " + Format(s_tare).PadLeft(10) + " " + s_uom : null;
                case "Z":
                    lock (s_lock) { s_zero = s_gross; s_tare = 0; }
                    return askedS ? "Z A" : null;
                default:
                    return Format(Net) + " " + s_uom;
            }
        }

        static string AndLine()
        {
            double net = Net;
            string weight = (net < 0 ? "-" : "+") + Math.Abs(net).ToString("0000.000", CultureInfo.InvariantCulture);
            string state = weight.Length > 9 ? "OL" : s_moving ? "US" : "ST";
            if (weight.Length > 9) weight = (net < 0 ? "-" : "+") + "9999.999";
            return state + "," + weight + s_uom.PadLeft(3);
        }

        static string MtLine()
        {
            double net = Net;
            string weight = Format(net);
            string state = weight.Length > 10 ? (net < 0 ? "-" : "+") : s_moving ? "D" : "S";
            return "S " + state + " " + weight.PadLeft(10) + " " + s_uom;
        }

        static void Send(NetworkStream stream, string line)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            lock (stream) stream.Write(bytes, 0, bytes.Length);
        }

        static void Broadcast(string line)
        {
            NetworkStream[] peers;
            lock (s_peers) peers = s_peers.ToArray();
            foreach (NetworkStream stream in peers)
            {
                try { Send(stream, line); } catch (IOException) { } catch (ObjectDisposedException) { }
            }
        }
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using Fensanix.Foundation.HWInterfacing.Data;
using System.Threading;

namespace Fensanix.Foundation.HWInterfacing.Clients
{
    /// <summary>
    /// Base class for listeners
    /// </summary>
    public class Listener
    {
        public static Listener Create(Environment environment, IDataBlock settings)
        {
            // Only the "TcpIpListener" type is known; any other type returns null, so callers must
            // check the result.
            if (settings.GetAttribute("type") == "TcpIpListener")
                return (new TcpIpListener(environment, settings));

            return (null);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="dataParser"></param>
        public Listener(Environment environment, IDataParser dataParser)
        {
            Environment = environment;
            DataParser = dataParser;
        }

        /// <summary>
        /// Environment object property
        /// </summary>
        public Environment Environment { get; private set; }

        /// <summary>
        /// Data parser object property
        /// </summary>
        public IDataParser DataParser { get; private set; }
    }

    /// <summary>
    /// TCP/IP listener class
    /// </summary>
    public class TcpIpListener : Listener
    {
        /// <summary>
        /// Tcp listener
        /// </summary>
        private TcpListener m_tcpListener;

        /// <summary>
        /// Work thread
        /// </summary>
        private Thread m_workThread;

        /// <summary>
        /// Thread procedure
        /// </summary>
        private void WorkThreadExecute()
        {
            // Polls every 100 ms until the environment reaches Terminating or a later state.
            while (Environment.State < State.Terminating)
            {
                // Pending is checked first, so AcceptSocket never blocks and the loop can keep
                // watching the state.
                while (m_tcpListener.Pending() == true)
                {
                    TcpIpClient client = new TcpIpClient(m_tcpListener.AcceptSocket(), DataParser);
                    Environment.AddClient(client);
                }
                // Joining the current thread with a timeout never finishes early, so this only
                // sleeps for 100 ms.
                m_workThread.Join(100);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="dataParser"></param>
        /// <param name="port"></param>
        public TcpIpListener(Environment environment, IDataParser dataParser, int port)
            : base(environment, dataParser)
        {
            m_tcpListener = new TcpListener(IPAddress.Any, port);
            // Listens on all interfaces with a backlog of 10 waiting connections.
            m_tcpListener.Start(10);

            m_workThread = new Thread(WorkThreadExecute);
            m_workThread.Name = String.Format("TcpIpListener port {0}", port);
            m_workThread.Start();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="settings"></param>
        public TcpIpListener(Environment environment, IDataBlock settings)
            : this(environment, DataParserFactory.Create(settings.GetAttribute("dataParser")), Convert.ToInt32(settings.GetAttribute("port")))
        { }
    }
}

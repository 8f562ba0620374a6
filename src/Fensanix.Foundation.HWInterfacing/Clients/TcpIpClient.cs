/*
 * Wraps an accepted socket in a ZsDatagramSocket and connects it to the Client base class.
 * Received buffers are parsed by DataParser and passed through ProcessCommand to the environment,
 * and SendBuffer hands outgoing bytes to the datagram socket. Process must be called repeatedly to
 * drive the datagram socket. An exception from Process or from sending, or a disconnect event,
 * logs where applicable and closes the client.
 */
using System;
using System.Net.Sockets;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.HWInterfacing.Clients
{

    /// <summary>
    /// A client for TCP/IP communication
    /// </summary>
    public class TcpIpClient: Client
    {

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Socket object
        /// </summary>
        private Socket m_socket;

        /// <summary>
        /// All sending, processing and closing go through this wrapper; m_socket itself is only
        /// read for ToString.
        /// </summary>
        private ZsDatagramSocket m_zsDatagramSocket;

        private class Defs: Client.Defs
        {
            public const string MSG_ERROR_RX_MSG_DUMPED = "<msg id=\"1001\" code=\"MSG_ERROR_RX_MSG_DUMPED\">";
            /// <summary>
            /// Filled in by the tx-buffer-full handler, where {0} becomes the number of dropped
            /// messages.
            /// </summary>
            public const string MSG_ERROR_TX_MSG_DUMPED = "<msg id=\"2001\" code=\"MSG_ERROR_TX_MSG_DUMPED\" cnt=\"{0}\">";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="dataParser"></param>
        public TcpIpClient(Socket socket, IDataParser dataParser)
            : base(dataParser)
        {
            m_socket = socket;
            m_zsDatagramSocket = new ZsDatagramSocket(socket);
            // These subscriptions route the wrapper's events into the three handlers below for the
            // lifetime of the client.
            m_zsDatagramSocket.OnDataReceived += new ZsDatagramSocket.DataReceivedDelegate(m_zsDatagramSocket_OnDataReceived);
            m_zsDatagramSocket.OnSocketDisconnected += new ZsDatagramSocket.SocketDisconnected(m_zsDatagramSocket_OnSocketDisconnected);
            m_zsDatagramSocket.OnTxBufferFull += new ZsDatagramSocket.TxBufferFull(m_zsDatagramSocket_OnTxBufferFull);
        }

        void m_zsDatagramSocket_OnDataReceived(byte[] buf, int offset, int length)
        {     
            // The parsed block goes to the base ProcessCommand, which ignores blocks named "clt"
            // and forwards the rest to the environment.
            ProcessCommand(DataParser.BufferToData(buf, offset, length));
        }

        void m_zsDatagramSocket_OnSocketDisconnected( ref Socket socket)
        {
            Close();
        }

        void m_zsDatagramSocket_OnTxBufferFull(int nrOfMsgsDropped, ref byte[] buf)
        {
            // Assigning through the ref parameter replaces the caller's buffer with UTF-8 text;
            // for example, 3 dropped messages gives a message carrying cnt="3".
            buf = System.Text.Encoding.UTF8.GetBytes(String.Format(Defs.MSG_ERROR_TX_MSG_DUMPED, nrOfMsgsDropped));
        }

        /// <summary>
        /// Close the datagram socket
        /// </summary>
        protected override void DoClose()
        {
            // Defs here derives from Client.Defs, so CLIENT_CLOSE_TIMEOUT resolves to the
            // inherited 500.
            m_zsDatagramSocket.Close(Defs.CLIENT_CLOSE_TIMEOUT);
        }

        /// <summary>
        /// Process data from client
        /// </summary>
        public override void Process()
        {
            try
            {
                m_zsDatagramSocket.Process();
            }
            catch (Exception ex)
            {
                // The error is logged and the client closed rather than the exception rethrown, so
                // one broken connection does not escape into the caller.
                s_log.Info("TcpIpClient terminated", ex);
                Close();
            }
        }

        /// <summary>
        /// Send buffer to client
        /// </summary>
        public override void SendBuffer(byte[] buf, int offset, int length)
        {
            try
            {
                m_zsDatagramSocket.SendData(buf, offset, length);
            }
            catch (Exception ex)
            {
                s_log.Info("TcpIpClient terminated", ex);
                Close();
            }
        }

        /// <summary>
        /// Return string description of class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            try
            {
                // Socket.RemoteEndPoint throws once the socket is disposed, and the catch turns
                // that into a fixed description.
                return "TcpIpClient " + m_socket.RemoteEndPoint.ToString();
            }
            catch
            {
                return "TcpIpClient <disposed>";
            }
        }
    }
}

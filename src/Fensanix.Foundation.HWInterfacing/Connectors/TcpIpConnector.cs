using System;
using System.Net.Sockets;

namespace Fensanix.Foundation.HWInterfacing.Connectors
{
    /// <summary>
    /// Class for TCP connections
    /// </summary>
    public class TcpIpConnector: Connector
    {
        /// <summary>
        /// Tcp client object
        /// </summary>
        private TcpClient m_tcpClient;
        /// <summary>
        /// Network stream object
        /// </summary>
        private NetworkStream m_stream;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uri"></param>
        public TcpIpConnector(Uri uri)
            : base(uri)
        {
            CreatePort();
        }

        #region Connection

        /// <summary>
        /// Create port with default settings
        /// </summary>
        private void CreatePort()
        {
            // A closed TcpClient is not reused; Close swaps in a fresh one so the next Open can
            // connect again.
            m_tcpClient = new TcpClient();
        }

        /// <summary>
        /// Open connection
        /// </summary>
        public override void Open()
        {
            m_tcpClient.Connect(m_uri.Host, m_uri.Port);
            m_stream = m_tcpClient.GetStream();
        }

        /// <summary>
        /// Close connection
        /// </summary>
        public override void Close()
        {
            m_tcpClient.Close();
            CreatePort();
        }

        /// <summary>
        /// Process connection
        /// </summary>
        /// <param name="active"></param>
        /// <returns></returns>
        public override bool Process(bool active)
        {
            // Connected reflects the last socket operation, so a dropped peer may still look
            // connected until a read or write fails.
            if ((active == true) && (m_tcpClient.Connected == false))
            {
                Close();
                Open();
            }
            else
                if ((active == false) && (m_tcpClient.Connected == true))
                    Close();

            return (m_tcpClient.Connected);
        }

        /// <summary>
        /// Read from connection
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Returns 0 at once when nothing is buffered, so the call does not block. Before the
            // first Open the stream is null.
            if (m_stream.DataAvailable)
                return (m_stream.Read(buffer, offset, count));

            return (0);
        }

        /// <summary>
        /// Write to connection
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            m_stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Get connection status
        /// </summary>
        /// <returns></returns>
        public override bool IsConnected()
        {
            return (m_tcpClient.Connected);
        }

        #endregion
    }
}

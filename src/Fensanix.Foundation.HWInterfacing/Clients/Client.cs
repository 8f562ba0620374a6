using System;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.HWInterfacing.Clients
{
    /// <summary>
    /// Abstract base class for clients
    /// </summary>
    public abstract class Client : IDisposable
    {
        /// <summary>
        /// Client defaults
        /// </summary>
        protected class Defs
        {
            /// <summary>
            /// Milliseconds to wait when a client is closed; used by TcpIpClient.DoClose.
            /// </summary>
            public const int CLIENT_CLOSE_TIMEOUT = 500;
        }

        private IEnvironment m_environment;

        /// <summary>
        /// Propery for data parser object
        /// </summary>
        public IDataParser DataParser{ get; private set;}

        public IEnvironment Environment
        {
            get{ return m_environment; }
            set
            {
                // The old environment is detached before the new one is set, and the field is null
                // while RemoveClient runs. This way a call back into this setter from RemoveClient
                // sees no environment and does not recurse.
                if (m_environment != value)
                {
                    IEnvironment environment = m_environment;
                    m_environment = null;

                    if (environment != null)
                        environment.RemoveClient(this);

                    m_environment = value;

                    if (m_environment != null)
                        m_environment.AddClient(this);
                }
            }
        }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataParser"></param>
        public Client( IDataParser dataParser )
        {
            DataParser = dataParser;
        }

        /// <summary>
        /// Close connection
        /// </summary>
        public void Close()
        {
            // IsClosed is set only when DoClose returns without throwing.
            DoClose();
            IsClosed = true;
        }

        /// <summary>
        /// Close client specific resources
        /// </summary>
        protected virtual void DoClose()
        {
        }

        /// <summary>
        /// Process data from client
        /// </summary>
        public virtual void Process()
        {
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Process command from client to client's Environment object
        /// </summary>
        /// <param name="data"></param>
        public void ProcessCommand(IDataBlock data)
        {
            // Blocks named "clt" are dropped here and never reach the environment. Calling this
            // method with no environment set throws.
            if (data.GetName() == "clt") /* ignore messages from other clients */
                return;

            m_environment.ProcessCommand(this, data);
        }

        /// <summary>
        /// Send message to client
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        public abstract void SendBuffer(byte[] buf, int offset, int length);

        /// <summary>
        /// Send data block
        /// </summary>
        /// <param name="data"></param>
        public virtual void SendData(IDataBlock data)
        {
            byte[] buffer = DataParser.DataToBuffer(data);
            SendBuffer(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Close client connection
        /// </summary>
        public virtual void Dispose()
        {
            // Exceptions from Close are logged and swallowed so Dispose never throws.
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
        }
    }
}

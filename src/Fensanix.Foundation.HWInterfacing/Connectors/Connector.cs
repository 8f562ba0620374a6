using System;

namespace Fensanix.Foundation.HWInterfacing.Connectors
{
    /// <summary>
    /// Abstract base class for connectors
    /// </summary>
    public abstract class Connector
    {
        protected Uri m_uri;

        public abstract void Open();

        public abstract void Close();

        public abstract bool Process(bool active);

        public abstract int Read(byte[] buffer, int offset, int count);

        public abstract void Write(byte[] buffer, int offset, int count);

        public abstract bool IsConnected();

        /// <summary>
        /// Create connector from string. It detects connector type from the connection string scheme. An unknown scheme raises an ArgumentException.
        /// </summary>
        /// <param name="connStr">Connecion string</param>
        /// <returns>New connector</returns>
        public static Connector Create(string connStr)
        {
            // The scheme picks the connector type and is compared case-sensitively as Uri returns
            // it. A malformed string makes the Uri constructor throw before the scheme is checked.
            Uri uri = new Uri(connStr);
            switch (uri.Scheme)
            {
                case ("com"):
                    return new ComPortConnector(uri);
                case ("tcp"):
                    return new TcpIpConnector(uri);
                default:
                    throw new ArgumentException("Invalid connection string '" + connStr + "'.");
            }
        }

        /// <summary>
        /// Connection URI
        /// </summary>
        public Uri Uri
        {
            // The URI given at creation; no connector code shown here replaces it.
            get { return m_uri; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uri"></param>
        protected Connector(Uri uri)
        {
            m_uri = uri;
        }
    }
}

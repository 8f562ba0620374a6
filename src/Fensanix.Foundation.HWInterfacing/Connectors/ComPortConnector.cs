/*
 * Drives a serial port configured from a URI. The host names the port, and an optional query of
 * comma-separated values sets baud rate, data bits, parity and stop bits in that order. Process
 * opens or closes the port to match the requested active flag and reports whether it is open.
 * Close discards the SerialPort and builds a new one from the same URI. Read and Write log
 * exceptions at debug level instead of throwing, and Read returns -1 on failure.
 */
using System;
using System.IO.Ports;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.HWInterfacing.Connectors
{
    /// <summary>
    /// Class for COM port connections
    /// </summary>
    public class ComPortConnector : Connector
    {
        /// <summary>
        /// Serial port object
        /// </summary>
        private SerialPort m_port;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uri"></param>
        public ComPortConnector(Uri uri)
            : base(uri)
        {
            // The port is built but not opened; Open or Process(true) opens it later.
            CreatePort();
        }

        #region Connection

        /// <summary>
        /// Create port with default settings
        /// </summary>
        private void CreatePort()
        {
            m_port = new SerialPort(m_uri.Host);
            // With these 100 ms timeouts, a read with no data throws TimeoutException, which Read
            // catches and turns into -1.
            m_port.ReadTimeout = 100;
            m_port.WriteTimeout = 100;

            string[] connectionParameters;
            // Uri.Query is empty when there is no query, so the SerialPort defaults stay in place.
            if (m_uri.Query.StartsWith("?"))
            {
                // For "?9600,8,E,1" this gives ["9600","8","E","1"]: 9600 baud, 8 data bits, even
                // parity and one stop bit. A field is read only when all fields before it are
                // present. A bare "?" yields one empty field, and Convert.ToInt32 throws
                // FormatException on it.
                connectionParameters = m_uri.Query.Substring(1).Split(new char[] { ',' });
                if (connectionParameters.Length >= 1)
                {
                    m_port.BaudRate = Convert.ToInt32(connectionParameters[0]);
                    if (connectionParameters.Length >= 2)
                    {
                        m_port.DataBits = Convert.ToInt32(connectionParameters[1]);
                        if (connectionParameters.Length >= 3)
                        {
                            // Letters are matched case-sensitively, and an unlisted value leaves
                            // the current parity as it was.
                            switch (connectionParameters[2])
                            {
                                case ("E"):
                                    m_port.Parity = Parity.Even;
                                    break;
                                case ("M"):
                                    m_port.Parity = Parity.Mark;
                                    break;
                                case ("N"):
                                    m_port.Parity = Parity.None;
                                    break;
                                case ("O"):
                                    m_port.Parity = Parity.Odd;
                                    break;
                                case ("S"):
                                    m_port.Parity = Parity.Space;
                                    break;
                            }
                            if (connectionParameters.Length >= 4)
                            {
                                // A value other than "0", "1", "1.5" or "2" leaves the stop bits
                                // as they were.
                                switch (connectionParameters[3])
                                {
                                    case ("0"):
                                        m_port.StopBits = StopBits.None;
                                        break;
                                    case ("1"):
                                        m_port.StopBits = StopBits.One;
                                        break;
                                    case ("1.5"):
                                        m_port.StopBits = StopBits.OnePointFive;
                                        break;
                                    case ("2"):
                                        m_port.StopBits = StopBits.Two;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Open connection
        /// </summary>
        public override void Open()
        {
            m_port.Open();
        }

        /// <summary>
        /// Close connection
        /// </summary>
        public override void Close()
        {
            m_port.Close();
            // A new SerialPort carrying the URI settings is built, so a later Open or
            // Process(true) has a configured port to open.
            CreatePort();
        }

        /// <summary>
        /// Process connection
        /// </summary>
        /// <param name="active"></param>
        /// <returns></returns>
        public override bool Process(bool active)
        {
            // Only a mismatch triggers action: open when active and closed, close when inactive
            // and open. Otherwise the current state is just reported.
            if ((active == true) && (m_port.IsOpen == false))
                Open();
            else
                if ((active == false) && (m_port.IsOpen == true))
                    Close();

            return (m_port.IsOpen);
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Read from connection
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                // Returns the number of bytes actually read, which may be fewer than count.
                return m_port.Read(buffer, offset, count);
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            // -1 signals failure, including a read timeout.
            return (-1);
        }

        /// <summary>
        /// Write to connection
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                // Errors, including a write timeout, are logged here and not passed to the caller.
                m_port.Write(buffer, offset, count);
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Get connection status
        /// </summary>
        /// <returns></returns>
        public override bool IsConnected()
        {
            // Reflects only whether this SerialPort is open.
            return (m_port.IsOpen);
        }

        #endregion

    }
}

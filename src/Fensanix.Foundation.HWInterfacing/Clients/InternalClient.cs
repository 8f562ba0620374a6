using Fensanix.Foundation.HWInterfacing.Data;

namespace Fensanix.Foundation.HWInterfacing.Clients
{
    /// <summary>
    /// Internal client - used for communication between components
    /// </summary>
    public class InternalClient: Client
    {
        public InternalClient()
            : base(new XmlDataParser())
        {}

        /// <summary>
        /// Raised with each data block sent to this client, so components receive blocks directly
        /// instead of as bytes.
        /// </summary>
        public delegate void MsgReceivedDelegate(InternalClient sender, IDataBlock data);
        public event MsgReceivedDelegate OnMsgReceived;

        /// <summary>
        /// Process data from client
        /// </summary>
        public override void SendData(IDataBlock data)
        {
            // With no subscriber the block is dropped silently.
            if (OnMsgReceived != null)
                OnMsgReceived.Invoke(this, data);
        }

        /// <summary>
        /// Process data from client
        /// </summary>
        public override void SendBuffer(byte[] buf, int offset, int length)
        {
            // Bytes are parsed with the XML parser set in the constructor and then delivered as a
            // block.
            SendData(DataParser.BufferToData(buf, offset, length));
        }

        /// <summary>
        /// Return string description of class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "InternalClient";
        }
    }
}

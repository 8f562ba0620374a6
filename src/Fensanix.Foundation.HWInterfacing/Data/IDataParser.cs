namespace Fensanix.Foundation.HWInterfacing.Data
{
    /// <summary>
    /// Interface for data parser
    /// </summary>
    public interface IDataParser
    {
        /// <summary>
        /// Get empty IDataBlock 
        /// </summary>
        /// <param name="name">IDataBlock name</param>
        /// <returns>Empty IDataBlock object</returns>
        IDataBlock GetNewDataBlock(string name);

        /// <summary>
        /// Convert buffer to IDataBlock
        /// </summary>
        /// <param name="buf">Buffer</param>
        /// <param name="offset">Offset in the buffer</param>
        /// <param name="length">Buffer length</param>
        /// <returns>IDataBlock</returns>
        IDataBlock BufferToData(byte[] buf, int offset, int length);

        /// <summary>
        /// Serialize IDataBlock to byte[]
        /// </summary>
        /// <param name="data">IDataBlock</param>
        /// <returns>Serialized IDataBlock</returns>
        byte[] DataToBuffer(IDataBlock data);
    }
}

using System;
using System.Text;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Class for getting crc32 value of array of bytes.
    /// </summary>
    /// <example>
    /// Crc32 crc32 = new Crc32();
    /// uint value = crc32.Process("text").crc;
    /// </example>
    public class Crc32
    {
        /// <summary> CRC value </summary>
        private uint m_crc = uint.MaxValue;

        /// <summary>
        /// Built once per process by the first constructor call and shared by every instance; it is
        /// never changed after it is filled.
        /// </summary>
        private static uint[] m_table;
        /// <summary> Crc32 value </summary>
        [CLSCompliant(false)]
        public uint crc
        {
            // The register starts at all ones and is inverted on read, as standard CRC-32
            // requires; it is never inverted while processing, so more data can still be added.
            get { return ~m_crc; }
        }

        /// <summary> Constructor </summary>
        public Crc32()
        {
            // Checked again inside the lock so two threads racing past this test build the table
            // only once.
            if (m_table == null)
            {
                lock (this.GetType())
                {
                    if (m_table == null)
                    {
                        // Reflected form of the standard CRC-32 polynomial, which is why the bits
                        // are shifted right.
                        uint poly = 0xedb88320;
                        uint[] table = new uint[256];
                        uint temp = 0;
                        // Each entry is the CRC of one byte value after eight shift-and-xor
                        // rounds, so Process can handle a whole byte per step.
                        for (uint i = 0; i < table.Length; ++i)
                        {
                            temp = i;
                            for (int j = 8; j > 0; --j)
                            {
                                if ((temp & 1) == 1)
                                {
                                    temp = (temp >> 1) ^ poly;
                                }
                                else
                                {
                                    temp >>= 1;
                                }
                            }
                            table[i] = temp;
                        }
                        m_table = table;
                    }
                }
            }
        }

        /// <summary>
        /// Method for processing array of bytes.
        /// </summary>
        /// <param name="bytes">Bytes to process.</param>
        public Crc32 Process(byte[] bytes)
        {
            // Starts from the running value, so repeated Process calls on one instance checksum
            // the joined input; a new instance is needed to start over.
            uint crc = this.m_crc;
            for (int i = 0; i < bytes.Length; i++)
            {
                // The low byte of the running CRC combined with the input byte picks the table
                // entry.
                byte index = (byte)(((crc) & 0xff) ^ bytes[i]);
                crc = (crc >> 8) ^ m_table[index];
            }
            m_crc = crc;
            return this;
        }

        /// <summary>
        /// Method for processing a string.
        /// </summary>
        /// <param name="str">String to process.</param>
        public Crc32 Process(string str)
        {
            // UTF-8 bytes are used, so non-ASCII text gives the checksum of its multi-byte
            // encoding.
            return this.Process(Encoding.UTF8.GetBytes(str));
        }
    }
}

// Stand-in for the LZMA SDK's C# coder classes (SevenZip.CoderPropID, SevenZip.ICodeProgress,
// SevenZip.Compression.LZMA.Encoder/Decoder), with the members the product calls: the workflow
// script provider packs a script's dll and pdb with the Encoder, the workflow factory unpacks them
// with the Decoder. The coding itself is done by the SharpCompress package's LZMA coder, so the
// stream format is the SDK's: 5 property bytes (lc/lp/pb byte, dictionary size) and raw LZMA data.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    /// <summary>
    /// Coder property ids, as the SDK numbers them.
    /// </summary>
    public enum CoderPropID
    {
        DefaultProp = 0,
        DictionarySize,
        UsedMemorySize,
        Order,
        BlockSize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        MatchFinderCycles,
        NumPasses,
        Algorithm,
        NumThreads,
        EndMarker
    }

    /// <summary>
    /// Progress callback of a coder.
    /// </summary>
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    /// <summary>
    /// LZMA encoder: SetCoderProperties, WriteCoderProperties (the 5 property bytes), Code.
    /// </summary>
    public class Encoder
    {
        int m_dictionarySize = 1 << 22;
        int m_numFastBytes = 32;
        bool m_writeEndMark;

        public void SetCoderProperties(CoderPropID[] propIDs, object[] properties)
        {
            for (int i = 0; i < propIDs.Length; i++)
            {
                switch (propIDs[i])
                {
                    case CoderPropID.DictionarySize:
                        m_dictionarySize = (int)properties[i];
                        break;
                    case CoderPropID.NumFastBytes:
                        m_numFastBytes = (int)properties[i];
                        break;
                    case CoderPropID.EndMarker:
                        m_writeEndMark = (bool)properties[i];
                        break;
                    default:
                        throw new ArgumentException("Coder property not supported: " + propIDs[i], "propIDs");
                }
            }
        }

        LzmaEncoderProperties GetProperties()
        {
            return new LzmaEncoderProperties(m_writeEndMark, m_dictionarySize, m_numFastBytes);
        }

        public void WriteCoderProperties(Stream outStream)
        {
            using (var probe = new LzmaStream(GetProperties(), false, new MemoryStream()))
            {
                byte[] props = probe.Properties;
                outStream.Write(props, 0, props.Length);
            }
        }

        /// <summary>
        /// Encodes inSize bytes of inStream (all up to its end when inSize is -1) into outStream,
        /// which stays open.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            var compressed = new MemoryStream();
            using (var lzma = new LzmaStream(GetProperties(), false, compressed))
            {
                byte[] buffer = new byte[1 << 16];
                long left = inSize < 0 ? long.MaxValue : inSize;
                while (left > 0)
                {
                    int read = inStream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                    if (read <= 0)
                        break;
                    lzma.Write(buffer, 0, read);
                    left -= read;
                }
            }
            byte[] data = compressed.ToArray();
            outStream.Write(data, 0, data.Length);
        }
    }

    /// <summary>
    /// LZMA decoder: SetDecoderProperties (the 5 property bytes), Code.
    /// </summary>
    public class Decoder
    {
        byte[] m_properties;

        public void SetDecoderProperties(byte[] properties)
        {
            if (properties == null || properties.Length < 5)
                throw new ArgumentException("LZMA properties must have 5 bytes", "properties");
            m_properties = properties;
        }

        /// <summary>
        /// Decodes inSize bytes of inStream into outSize bytes written to outStream.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            if (m_properties == null)
                throw new InvalidOperationException("SetDecoderProperties must be called before Code");
            var decoder = new SharpCompress.Compressors.LZMA.Decoder();
            decoder.SetDecoderProperties(m_properties);
            decoder.Code(inStream, outStream, inSize, outSize, null);
        }
    }
}

/*
 * Converts data blocks to and from UTF-8 XML bytes. DataToBuffer saves an XmlDataBlock's own
 * document as it is. Any other IDataBlock is walked recursively through Write, which emits one
 * element per block with its attributes and children. BufferToData parses a byte range into a new
 * XmlDataBlock.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
namespace Fensanix.Foundation.HWInterfacing.Data
{
	public class XmlDataParser : IDataParser
	{
        public Byte[] DataToBuffer(IDataBlock data)
        {
            XmlWriterSettings ws = new XmlWriterSettings();

            ws.Encoding = Encoding.UTF8;
            ws.Indent = true;
            // With the declaration omitted, the bytes start directly with the root element.
            ws.OmitXmlDeclaration = true;

            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(ms, ws))
                {
                    XmlDataBlock xmlDataBlock = data as XmlDataBlock;

                    if (xmlDataBlock != null)
                    {
                        xmlDataBlock.XmlDoc.Save(writer);
                    }
                    else
                    {
                        Write(writer, data);
                    }

                    // The writer buffers output, so it must be flushed before ToArray; reading the
                    // stream earlier could return a truncated buffer.
                    writer.Flush();

                    return ms.ToArray();
                }
            }
        }

        public IDataBlock GetNewDataBlock(String name)
		{
            return new XmlDataBlock(name);
		}

		public IDataBlock BufferToData(Byte[] buf, int offset, int length)
		{
            XmlDocument doc = new XmlDocument();
            // With no resolver, the load doesn't fetch external resources referenced by the input.
            doc.XmlResolver = null;

            doc.Load(new MemoryStream(buf, offset, length));

            return new XmlDataBlock(doc, null);
		}

        private void Write(XmlWriter writer,IDataBlock data)
        {
            writer.WriteStartElement(data.GetName());

            for (int i = 0; i < data.GetAttributeCount(); ++i)
            {
                var a = data.GetAttribute(i);
                writer.WriteAttributeString(a.Key, a.Value);
            }

            // childIdx is passed by reference so GetChild can carry the position between calls;
            // the loop ends at the first null child.
            int childIdx = -1;

            while (true)
            {
                var child = data.GetChild(null, ref childIdx);

                if (child == null)
                {
                    break;
                }
                Write(writer, child);
            }
            writer.WriteEndElement();
        }
    }
}

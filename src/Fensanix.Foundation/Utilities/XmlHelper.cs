using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Writes objects to and reads them from their XML form through <see cref="XmlSerializer"/>.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Namespaces declared on the root element of every object written; when null the
        /// serializer declares its default ones.
        /// </summary>
        public static XmlSerializerNamespaces GlobalNamespaces { get; set; }

        public static T ReadXml<T>(string xml)
        {
            Validate.IsNotNull(xml, "xml");

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The XML text of obj; the declaration, when written, names the encoding (UTF-8 when
        /// none is given).
        /// </summary>
        public static string WriteXml(object obj, bool omitXmlDeclaration, bool indent, Encoding encoding = null)
        {
            Validate.IsNotNull(obj, "obj");

            XmlWriterSettings settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = omitXmlDeclaration,
                Indent = indent,
                Encoding = encoding ?? Encoding.UTF8
            };
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (EncodedStringWriter stringWriter = new EncodedStringWriter(settings.Encoding))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    serializer.Serialize(xmlWriter, obj, GlobalNamespaces);
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// A StringWriter that reports the given encoding, so the XML declaration names it.
        /// </summary>
        private class EncodedStringWriter : StringWriter
        {
            private readonly Encoding m_encoding;

            public EncodedStringWriter(Encoding encoding)
            {
                m_encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return m_encoding; }
            }
        }
    }
}

/*
 * Converts between objects and XML strings with XmlSerializer. ReadXml parses a UTF-8 string into
 * a T, and WriteXml writes any object by its runtime type; neither keeps state between calls.
 */
using System.Linq;
using System.Text;
using Fensanix.Foundation.Licensing.Data;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Fensanix.Foundation.Licensing
{
    public class Helper
    {
        

        public static T ReadXml<T>(string xmlString)
        {
            MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString));

            XmlSerializer s = new XmlSerializer(typeof(T));
            // DTDs are refused and no resolver is set, so external entities and schemas are never
            // fetched while parsing.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(memStream, settings))
            {
                return (T)s.Deserialize(reader);
            }
        }

        public static string WriteXml(object obj)
        {
            XmlSerializerNamespaces xmlNamespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from adding xsi
            // and xsd declarations to the root element.
            xmlNamespaces.Add("", "");

            MemoryStream memStream = new MemoryStream();

            XmlSerializer typeSerializer = new XmlSerializer(obj.GetType());
            typeSerializer.Serialize(memStream, obj, xmlNamespaces);
            return Encoding.UTF8.GetString(memStream.ToArray());
        }
    }

    
}

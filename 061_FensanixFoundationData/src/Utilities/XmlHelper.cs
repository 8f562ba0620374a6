using System.IO;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Reads objects from their XML form through <see cref="XmlSerializer"/>. Internal: only
    /// DbmTool reads table definitions with it here.
    /// </summary>
    internal static class XmlHelper
    {
        public static T ReadXml<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}

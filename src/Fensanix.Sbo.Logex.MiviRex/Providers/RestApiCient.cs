using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.MiviRex.Providers
{
    /// <summary>
    /// Client of one REST service: posts form fields to the service address (or to an action
    /// below it) and returns the reply as text.
    /// </summary>
    internal class RestApiCient
    {
        private readonly Uri m_serviceUri;
        private readonly ICredentials m_credentials;

        /// <summary>
        /// Without credentials the requests are sent anonymously.
        /// </summary>
        public RestApiCient(Uri serviceUri, ICredentials credentials)
        {
            m_serviceUri = serviceUri;
            m_credentials = credentials;
        }

        /// <summary>
        /// Posts the fields URL-encoded (application/x-www-form-urlencoded) and returns the UTF-8
        /// reply; with no action the service address itself is called. An HTTP error status throws
        /// a WebException.
        /// </summary>
        public string DoUrlEncodedAction(List<KeyValuePair<string, string>> fields, string action)
        {
            var values = new NameValueCollection();
            foreach (var field in fields)
            {
                values.Add(field.Key, field.Value);
            }
            Uri uri = string.IsNullOrEmpty(action) ? m_serviceUri : new Uri(m_serviceUri, action);
            using (var client = new WebClient())
            {
                client.Credentials = m_credentials;
                return Encoding.UTF8.GetString(client.UploadValues(uri, "POST", values));
            }
        }
    }

    /// <summary>
    /// Writes request objects as the XML text a REST service takes.
    /// </summary>
    internal static class RestXmlSerializer
    {
        /// <summary>
        /// The object as an XML document in the given encoding, with its declaration and no
        /// namespace attributes.
        /// </summary>
        public static string XmlSerialize<T>(T value, Encoding encoding)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding }))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, value, namespaces);
                }
                return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    /// <summary>
    /// The "BOM" envelope of a document in the XML the DI API reads (GetBusinessObjectFromXML): one
    /// BO holding the header rows, the lines and their sub rows. T is the derived envelope, which
    /// names the root element and sets the object type in BO.AdmInfo.
    /// </summary>
    public class TordeniaBOMDocument<T, Q, S>
        where Q : TordeniaBOMBODocumentRow, new()
        where S : TordeniaBOMBODocumentLinesRow, new()
    {
        private static XmlSerializer s_serializer;

        private TordeniaBOMBODocument<Q, S> boField;

        public TordeniaBOMBODocument<Q, S> BO
        {
            get
            {
                if (this.boField == null) boField = new TordeniaBOMBODocument<Q, S>();
                return this.boField;
            }
            set
            {
                this.boField = value;
            }
        }

        /// <summary>
        /// Adds a new header row to BO.Documents and returns it.
        /// </summary>
        public Q GetNewAddedDocument()
        {
            Q document = new Q();
            BO.Documents.Add(document);
            return document;
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (s_serializer == null)
                {
                    s_serializer = new XmlSerializerFactory().CreateSerializer(typeof(T));
                }
                return s_serializer;
            }
        }

        /// <summary>
        /// The XML of the whole envelope, with the characters XML cannot hold removed from every
        /// text and the user fields of the header, line and package rows written into their row.
        /// </summary>
        public virtual string Serialize(Encoding encoding)
        {
            TordeniaXmlBOHelper.RemoveInvalidXmlCharactersInProperties(BO);

            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                Serializer.Serialize(writer, this);
            }

            XElement bo = document.Root.Element("BO");
            TordeniaBOMSerializing.SetUserFields(bo, "Documents", BO.Documents, row => row.UserFields);
            TordeniaBOMSerializing.SetUserFields(bo, "Document_Lines", BO.Document_Lines, row => row.UserFields);
            TordeniaBOMSerializing.SetUserFields(bo, "DocumentPackages", BO.DocumentPackages, row => row.UserFields);

            return TordeniaBOMSerializing.ToString(document, encoding);
        }

        /// <summary>
        /// Encoding.Unicode, as the other XML rows of these business objects.
        /// </summary>
        public virtual string Serialize()
        {
            return this.Serialize(Encoding.Unicode);
        }
    }

    /// <summary>
    /// What the BOM envelopes share when they are written.
    /// </summary>
    internal static class TordeniaBOMSerializing
    {
        /// <summary>
        /// Rows are written in list order, so the n-th "row" element under listName is the n-th row.
        /// </summary>
        internal static void SetUserFields<R>(XElement bo, string listName, List<R> rows, System.Func<R, TordeniaDictionary<string, object>> userFields)
        {
            XElement list = bo?.Element(listName);
            if (list == null)
            {
                return;
            }

            int i = 0;
            foreach (XElement rowElement in list.Elements("row"))
            {
                if (i >= rows.Count)
                {
                    break;
                }
                TordeniaDictionary<string, object> fields = userFields(rows[i++]);
                if (fields.Count > 0)
                {
                    TordeniaXmlBOHelper.SetFieldsInElement(fields, rowElement);
                }
            }
        }

        internal static string ToString(XDocument document, Encoding encoding)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                XmlWriterSettings outputSettings = new XmlWriterSettings();
                outputSettings.Encoding = encoding;
                using (XmlWriter xmlWriter = XmlWriter.Create(memStream, outputSettings))
                {
                    document.Save(xmlWriter);
                }
                memStream.Seek(0, SeekOrigin.Begin);
                using (StreamReader reader = new StreamReader(memStream, encoding))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}

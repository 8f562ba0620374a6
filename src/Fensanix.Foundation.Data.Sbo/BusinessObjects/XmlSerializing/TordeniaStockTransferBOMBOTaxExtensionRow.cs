/*
 * Carries three string values (SupportVAT, FormNumber, TransactionCategory) as a plain object that
 * XmlSerializer turns into XML and back. With only string properties it needs no set-flags or
 * ShouldSerialize methods: a property whose value is null simply yields no element. A single
 * static XmlSerializer, created on first use, serves all instances. Serialize and the two parsing
 * Deserialize overloads use it, and the SaveToFile and LoadFromFile overloads build on those,
 * defaulting to UTF-16 and offering bool-returning forms that catch exceptions.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaStockTransferBOMBOTaxExtensionRow
    {
        /// <summary>
        /// All three fields start null, so a freshly built row serializes to an empty root element.
        /// </summary>
        private string m_supportVAT;

        private string m_formNumber;

        private string m_transactionCategory;

        /// <summary>
        /// Null until Serializer first runs; from then on every instance shares the cached object.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;

        public string SupportVAT
        {
            get
            {
                return this.m_supportVAT;
            }
            set
            {
                this.m_supportVAT = value;
            }
        }

        public string FormNumber
        {
            get
            {
                return this.m_formNumber;
            }
            set
            {
                this.m_formNumber = value;
            }
        }

        public string TransactionCategory
        {
            get
            {
                return this.m_transactionCategory;
            }
            set
            {
                this.m_transactionCategory = value;
            }
        }

        /// <summary>
        /// Creates the serializer on first read and returns the cached one afterwards, so only the
        /// first serialization pays for building it.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (TordeniaStockTransferBOMBOTaxExtensionRow.serializer == null)
                {
                    TordeniaStockTransferBOMBOTaxExtensionRow.serializer = new XmlSerializerFactory().CreateSerializer(typeof(TordeniaStockTransferBOMBOTaxExtensionRow));
                }
                return TordeniaStockTransferBOMBOTaxExtensionRow.serializer;
            }
        }

        /// <summary>
        /// Serializes current TordeniaStockTransferBOMBOTaxExtensionRow object into an XML document
        /// </summary>
        /// <param name="encoding">The encoding to use</param>
        /// <returns>string XML value</returns>
        public virtual string Serialize(System.Text.Encoding encoding)
        {
            // Produces the XML as a string by going through a memory stream: it writes bytes in
            // the given encoding, rewinds, and reads them back with the same encoding. The string
            // therefore carries a declaration naming that encoding even though it is returned as
            // an in-memory string.
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                xmlWriterSettings.Encoding = encoding;
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                Serializer.Serialize(xmlWriter, this);
                // Rewind after writing; otherwise the reader would start at the end and return "".
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream, encoding);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Dispose();
                }
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Serializes current TordeniaStockTransferBOMBOTaxExtensionRow object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // Defaults to Encoding.Unicode, giving an encoding="utf-16" declaration.
            return Serialize(System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Deserializes workflow markup into a TordeniaStockTransferBOMBOTaxExtensionRow object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOTaxExtensionRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOTaxExtensionRow obj, out System.Exception exception)
        {
            // Exceptions never leave this method; on failure obj is null, exception holds the
            // cause and the result is false. Example: passing null hits StringReader's null check
            // and returns false.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOTaxExtensionRow);
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOTaxExtensionRow obj)
        {
            // The same call, with the exception discarded.
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static TordeniaStockTransferBOMBOTaxExtensionRow Deserialize(string input)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                // The XML root must be named TordeniaStockTransferBOMBOTaxExtensionRow, since no
                // XmlRoot attribute renames it.
                stringReader = new System.IO.StringReader(input);
                return ((TordeniaStockTransferBOMBOTaxExtensionRow)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Dispose();
                }
            }
        }

        public static TordeniaStockTransferBOMBOTaxExtensionRow Deserialize(System.IO.Stream s)
        {
            // Reads from the stream's current position and leaves the stream open; the caller owns
            // it.
            return ((TordeniaStockTransferBOMBOTaxExtensionRow)(Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Saves current TordeniaStockTransferBOMBOTaxExtensionRow object into a file
        /// </summary>
        /// <param name="fileName">full name of the file</param>
        /// <param name="encoding">The encoding to use</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            // Catches any exception from writing, for example an invalid path, and reports it
            // through exception with false.
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            return SaveToFile(fileName, System.Text.Encoding.Unicode, out exception);
        }

        public virtual void SaveToFile(string fileName)
        {
            SaveToFile(fileName, System.Text.Encoding.Unicode);
        }

        public virtual void SaveToFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {
                // The XML is built before the file is touched, so a serialization failure never
                // truncates an existing file.
                string xmlString = Serialize(encoding);
                // With append set to false, an existing file is replaced, not extended.
                streamWriter = new System.IO.StreamWriter(fileName, false, encoding);
                // The file ends with a line break after the XML; trailing whitespace after the
                // root element is valid XML, so loading still works.
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes xml markup from file into a TordeniaStockTransferBOMBOTaxExtensionRow object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="encoding">The encoding to use</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOTaxExtensionRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out TordeniaStockTransferBOMBOTaxExtensionRow obj, out System.Exception exception)
        {
            // A missing or unreadable file, or bad XML in it, gives false with obj null and the
            // exception filled in.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOTaxExtensionRow);
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOTaxExtensionRow obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.Unicode, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOTaxExtensionRow obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static TordeniaStockTransferBOMBOTaxExtensionRow LoadFromFile(string fileName)
        {
            // Reads with UTF-16 unless the file starts with a byte order mark naming another
            // encoding.
            return LoadFromFile(fileName, System.Text.Encoding.Unicode);
        }

        public static TordeniaStockTransferBOMBOTaxExtensionRow LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                // Opens read-only and fails with FileNotFoundException if the file is absent; no
                // file is created.
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                // A byte order mark at the start of the file overrides the encoding passed in,
                // because StreamReader detects one by default.
                sr = new System.IO.StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                // Parsing happens on the fully read string through Deserialize(string), after the
                // file has already been closed.
                return Deserialize(xmlString);
            }
            finally
            {
                if (file != null)
                {
                    file.Dispose();
                }
                if (sr != null)
                {
                    sr.Dispose();
                }
            }
        }
    }
}

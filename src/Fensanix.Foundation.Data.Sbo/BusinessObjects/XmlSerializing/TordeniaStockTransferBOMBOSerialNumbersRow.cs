/*
 * Carries serial-number data (serial numbers, dates, location, notes, batch, quantity and line
 * references) as a plain object that XmlSerializer turns into XML and back. String properties are
 * written whenever they are not null. Each of the five numeric properties pairs its value with a
 * flag that its setter raises, and the matching ShouldSerialize method lets the serializer drop a
 * number that is still 0 and was never set. One lazily created XmlSerializer, held in a static
 * field, serves every instance. Serialize builds an XML string and Deserialize parses one, while
 * SaveToFile and LoadFromFile wrap those around a file; each family has overloads that default to
 * UTF-16 and bool-returning overloads that catch exceptions instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaStockTransferBOMBOSerialNumbersRow
    {
        /// <summary>
        /// Raised by the TrackingNoteLine setter and never cleared; ShouldSerializeTrackingNoteLine
        /// reads it so that an explicit 0 is still written. The four flags below work the same way
        /// for their own properties.
        /// </summary>
        private bool _shouldSerializeTrackingNoteLine;

        private bool _shouldSerializeTrackingNote;

        private bool _shouldSerializeQuantity;

        private bool _shouldSerializeBaseLineNumber;

        private bool _shouldSerializeSystemSerialNumber;

        private string m_manufacturerSerialNumber;

        private string m_internalSerialNumber;

        /// <summary>
        /// Dates are held as plain strings and written exactly as stored; nothing here checks or
        /// converts their format.
        /// </summary>
        private string m_expiryDate;

        private string m_manufactureDate;

        private string m_receptionDate;

        private string m_warrantyStart;

        private string m_warrantyEnd;

        private string m_location;

        private string m_notes;

        private string m_batchID;

        /// <summary>
        /// Numeric fields start at 0, which the ShouldSerialize methods treat as absent until the
        /// setter has run.
        /// </summary>
        private long m_systemSerialNumber;

        private long m_baseLineNumber;

        private double m_quantity;

        private long m_trackingNote;

        private long m_trackingNoteLine;

        private string m_u_TORDENIA_STATUS;

        /// <summary>
        /// Shared by all instances; it stays null until the Serializer property first runs, then
        /// holds the one serializer that every later call reuses.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;

        /// <summary>
        /// String properties have no ShouldSerialize method: XmlSerializer leaves out a null string
        /// but writes an empty string as an empty element.
        /// </summary>
        public string ManufacturerSerialNumber
        {
            get
            {
                return this.m_manufacturerSerialNumber;
            }
            set
            {
                this.m_manufacturerSerialNumber = value;
            }
        }

        public string InternalSerialNumber
        {
            get
            {
                return this.m_internalSerialNumber;
            }
            set
            {
                this.m_internalSerialNumber = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                return this.m_expiryDate;
            }
            set
            {
                this.m_expiryDate = value;
            }
        }

        public string ManufactureDate
        {
            get
            {
                return this.m_manufactureDate;
            }
            set
            {
                this.m_manufactureDate = value;
            }
        }

        public string ReceptionDate
        {
            get
            {
                return this.m_receptionDate;
            }
            set
            {
                this.m_receptionDate = value;
            }
        }

        public string WarrantyStart
        {
            get
            {
                return this.m_warrantyStart;
            }
            set
            {
                this.m_warrantyStart = value;
            }
        }

        public string WarrantyEnd
        {
            get
            {
                return this.m_warrantyEnd;
            }
            set
            {
                this.m_warrantyEnd = value;
            }
        }

        public string Location
        {
            get
            {
                return this.m_location;
            }
            set
            {
                this.m_location = value;
            }
        }

        public string Notes
        {
            get
            {
                return this.m_notes;
            }
            set
            {
                this.m_notes = value;
            }
        }

        public string BatchID
        {
            get
            {
                return this.m_batchID;
            }
            set
            {
                this.m_batchID = value;
            }
        }

        public long SystemSerialNumber
        {
            get
            {
                return this.m_systemSerialNumber;
            }
            set
            {
                this.m_systemSerialNumber = value;
                // Raising the flag makes ShouldSerializeSystemSerialNumber return true from now
                // on, even for 0; deserializing calls this setter too, so a 0 read from XML is
                // written again on the next Serialize.
                this._shouldSerializeSystemSerialNumber = true;
            }
        }

        public long BaseLineNumber
        {
            get
            {
                return this.m_baseLineNumber;
            }
            set
            {
                this.m_baseLineNumber = value;
                // Once this runs, BaseLineNumber is written even when it holds 0.
                this._shouldSerializeBaseLineNumber = true;
            }
        }

        /// <summary>
        /// Quantity is a double, so the test m_quantity != 0 treats both 0.0 and -0.0 as unset,
        /// while any nonzero fraction such as 0.5 counts as present.
        /// </summary>
        public double Quantity
        {
            get
            {
                return this.m_quantity;
            }
            set
            {
                this.m_quantity = value;
                this._shouldSerializeQuantity = true;
            }
        }

        public long TrackingNote
        {
            get
            {
                return this.m_trackingNote;
            }
            set
            {
                this.m_trackingNote = value;
                this._shouldSerializeTrackingNote = true;
            }
        }

        public long TrackingNoteLine
        {
            get
            {
                return this.m_trackingNoteLine;
            }
            set
            {
                this.m_trackingNoteLine = value;
                this._shouldSerializeTrackingNoteLine = true;
            }
        }

        /// <summary>
        /// With no renaming attribute, XmlSerializer uses the property name as it stands, so the
        /// element is U_TORDENIA_STATUS.
        /// </summary>
        public string U_TORDENIA_STATUS
        {
            get
            {
                return this.m_u_TORDENIA_STATUS;
            }
            set
            {
                this.m_u_TORDENIA_STATUS = value;
            }
        }

        /// <summary>
        /// Builds the serializer on the first read and caches it in the static field;
        /// Serialize(Encoding) and both parsing Deserialize overloads go through here, and every
        /// other overload reaches one of those.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (TordeniaStockTransferBOMBOSerialNumbersRow.serializer == null)
                {
                    TordeniaStockTransferBOMBOSerialNumbersRow.serializer = new XmlSerializerFactory().CreateSerializer(typeof(TordeniaStockTransferBOMBOSerialNumbersRow));
                }
                return TordeniaStockTransferBOMBOSerialNumbersRow.serializer;
            }
        }

        /// <summary>
        /// XmlSerializer finds this method by its name pattern and asks it before writing
        /// SystemSerialNumber. Example: on a new row it returns false because the value is 0 and
        /// the flag is down, so no element appears; after SystemSerialNumber = 0 it returns true
        /// and 0 is written.
        /// </summary>
        public virtual bool ShouldSerializeSystemSerialNumber()
        {
            if (!this._shouldSerializeSystemSerialNumber)
            {
                return this.m_systemSerialNumber != 0;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// BaseLineNumber is written when its setter has run or its value is nonzero; a fresh row
        /// holding 0 omits it.
        /// </summary>
        public virtual bool ShouldSerializeBaseLineNumber()
        {
            if (!this._shouldSerializeBaseLineNumber)
            {
                return this.m_baseLineNumber != 0;
            }
            else
            {
                return true;
            }
        }

        public virtual bool ShouldSerializeQuantity()
        {
            if (!this._shouldSerializeQuantity)
            {
                return this.m_quantity != 0;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Emits TrackingNote whenever the setter has run, including for 0, and otherwise only for
        /// nonzero values.
        /// </summary>
        public virtual bool ShouldSerializeTrackingNote()
        {
            if (!this._shouldSerializeTrackingNote)
            {
                return this.m_trackingNote != 0;
            }
            else
            {
                return true;
            }
        }

        public virtual bool ShouldSerializeTrackingNoteLine()
        {
            if (!this._shouldSerializeTrackingNoteLine)
            {
                return this.m_trackingNoteLine != 0;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Serializes current TordeniaStockTransferBOMBOSerialNumbersRow object into an XML document
        /// </summary>
        /// <param name="encoding">The encoding to use</param>
        /// <returns>string XML value</returns>
        public virtual string Serialize(System.Text.Encoding encoding)
        {
            // Serializes into an in-memory byte stream with the chosen encoding, then decodes
            // those bytes back into a string with the same encoding, so the XML declaration inside
            // the result names that encoding. Nothing touches the disk, and the finally block
            // frees the reader and the stream on success and on failure.
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                xmlWriterSettings.Encoding = encoding;
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                // XmlSerializer flushes the writer at the end of Serialize, so the bytes are in
                // the memory stream before it is rewound.
                Serializer.Serialize(xmlWriter, this);
                // Writing leaves the position at the end; without rewinding, ReadToEnd would
                // return an empty string.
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
        /// Serializes current TordeniaStockTransferBOMBOSerialNumbersRow object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize()
        {
            // Encoding.Unicode is UTF-16 little-endian, so the declaration in the returned string
            // reads encoding="utf-16".
            return Serialize(System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Deserializes workflow markup into a TordeniaStockTransferBOMBOSerialNumbersRow object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOSerialNumbersRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOSerialNumbersRow obj, out System.Exception exception)
        {
            // Any failure is caught, including a null input rejected by StringReader or XML whose
            // root does not match this type; obj stays null, the exception goes out and the method
            // returns false.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOSerialNumbersRow);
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

        public static bool Deserialize(string input, out TordeniaStockTransferBOMBOSerialNumbersRow obj)
        {
            // Keeps only the success flag and drops the caught exception.
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static TordeniaStockTransferBOMBOSerialNumbersRow Deserialize(string input)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                // The text is already decoded into characters, so the encoding named in its XML
                // declaration plays no part in reading it.
                stringReader = new System.IO.StringReader(input);
                // Throws InvalidOperationException when the XML is malformed or its root element
                // does not match this type.
                return ((TordeniaStockTransferBOMBOSerialNumbersRow)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Dispose();
                }
            }
        }

        public static TordeniaStockTransferBOMBOSerialNumbersRow Deserialize(System.IO.Stream s)
        {
            // The serializer reads from the stream's current position and works out the encoding
            // from its bytes; the stream is neither rewound nor closed here, so the caller owns
            // it.
            return ((TordeniaStockTransferBOMBOSerialNumbersRow)(Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Saves current TordeniaStockTransferBOMBOSerialNumbersRow object into a file
        /// </summary>
        /// <param name="fileName">full name of the file</param>
        /// <param name="encoding">The encoding to use</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            // Turns any exception from the throwing overload, such as a missing directory or a
            // denied file, into false plus the exception.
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
                // Serializing comes first, so an error there leaves an existing file untouched;
                // only afterwards is the file opened with append set to false, which overwrites
                // it.
                string xmlString = Serialize(encoding);
                streamWriter = new System.IO.StreamWriter(fileName, false, encoding);
                // WriteLine adds a line break after the XML; the file bytes use the same encoding
                // the declaration names, since both come from one parameter.
                streamWriter.WriteLine(xmlString);
                // Close flushes and releases the file on success; the Dispose in finally covers
                // the case where WriteLine throws.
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
        /// Deserializes xml markup from file into a TordeniaStockTransferBOMBOSerialNumbersRow object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="encoding">The encoding to use</param>
        /// <param name="obj">Output TordeniaStockTransferBOMBOSerialNumbersRow object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out TordeniaStockTransferBOMBOSerialNumbersRow obj, out System.Exception exception)
        {
            // A missing file gives FileNotFoundException, caught here like any parse error, so the
            // caller sees false with obj null.
            exception = null;
            obj = default(TordeniaStockTransferBOMBOSerialNumbersRow);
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

        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOSerialNumbersRow obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.Unicode, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOSerialNumbersRow obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static TordeniaStockTransferBOMBOSerialNumbersRow LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.Unicode);
        }

        public static TordeniaStockTransferBOMBOSerialNumbersRow LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                // FileMode.Open requires an existing file; opened for reading with the default
                // sharing, other processes may read it but not write it while it is open.
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                // StreamReader still looks for a byte order mark and, if it finds one, uses that
                // instead of the given encoding; for example, a UTF-8 file with a BOM reads
                // correctly under the UTF-16 default, while one without a BOM does not.
                sr = new System.IO.StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                // The whole file is read into memory and both streams are closed before the text
                // goes to Deserialize(string), which throws on bad XML.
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

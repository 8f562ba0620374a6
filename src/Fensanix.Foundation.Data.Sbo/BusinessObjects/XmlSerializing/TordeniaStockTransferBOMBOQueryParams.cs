/*
 * Holds a single DocEntry string and converts it to and from XML using one XmlSerializer, which is
 * built on first use and then shared by every instance. Serialize writes the XML into memory and
 * reads it back as text. SaveToFile writes that text to disk, and LoadFromFile reads a whole file
 * as text and passes it to Deserialize. The overloads that return bool call the throwing ones and
 * turn any exception into false plus the caught exception. The overloads that take no encoding use
 * Encoding.Unicode.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
	public class TordeniaStockTransferBOMBOQueryParams
	{
		#region Properties and fields
		/// <summary>
		/// As a string, DocEntry is left out of the XML when it is null and is written as an empty
		/// element when it is an empty string.
		/// </summary>
		public string DocEntry
		{
			get
			{
				return m_docEntry;
			}
			set
			{
				m_docEntry = value;
			}
		}
		
		private string m_docEntry;
		#endregion
		
		#region XML serialization
		private static XmlSerializer serializer;
		
		private static XmlSerializer Serializer
		{
			get
			{
				// Built on the first access and then kept in the static field for all later calls
				// on this type.
				if (serializer == null)
				{
					XmlSerializerFactory xmlFactory = new XmlSerializerFactory();
					serializer = xmlFactory.CreateSerializer(typeof(TordeniaStockTransferBOMBOQueryParams));	
				}
				return serializer;
			}
		}
		
		public virtual string Serialize(Encoding encoding)
		{
			StreamReader reader = null;
			MemoryStream memStream = null;
			try
			{
				memStream = new MemoryStream();
				XmlWriterSettings outputSettings = new XmlWriterSettings();
				// The same encoding drives this writer and the StreamReader below, so the bytes
				// decode back to the text that was written, and the XML declaration names this
				// encoding.
				outputSettings.Encoding = encoding;
				XmlWriter xmlWriter = XmlWriter.Create(memStream, outputSettings);
				Serializer.Serialize(xmlWriter, this);
				// Writing leaves the position at the end of the stream, so it is rewound first;
				// otherwise ReadToEnd would return an empty string.
				memStream.Seek(0, SeekOrigin.Begin);
				reader = new StreamReader(memStream, encoding);
				return reader.ReadToEnd();
			}
			finally
			{
				if (reader != null)
					reader.Dispose();
				if (memStream != null)
					memStream.Dispose();
			}
		}
		
		public virtual string Serialize()
		{
			return this.Serialize(Encoding.Unicode);
		}
		
		static public bool Deserialize(string input, out TordeniaStockTransferBOMBOQueryParams obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				// If this throws, obj stays null and the exception is handed back through the out
				// parameter instead of propagating.
				obj = Deserialize(input);
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}
		
		static public bool Deserialize(string input, out TordeniaStockTransferBOMBOQueryParams obj)
		{
			Exception exception = null;
			return Deserialize(input, out obj, out exception);
		}

		static public TordeniaStockTransferBOMBOQueryParams Deserialize (string input)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(input);
				return ((TordeniaStockTransferBOMBOQueryParams)(Serializer.Deserialize(XmlReader.Create(stringReader))));
			}
			finally
			{
				if (stringReader != null)
					stringReader.Dispose();
			}
		}
		
		static public TordeniaStockTransferBOMBOQueryParams Deserialize(System.IO.Stream s)
		{
			return ((TordeniaStockTransferBOMBOQueryParams)(Serializer.Deserialize(s)));
		}
		
		#region Save/Load methods
		public virtual bool SaveToFile(string fileName, Encoding encoding, out Exception exception)
		{	
			exception = null;
			try
			{
				SaveToFile(fileName, encoding);
				return true;
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}
		
		public virtual bool SaveToFile(string fileName, out Exception exception)
		{
			return SaveToFile(fileName, Encoding.Unicode, out exception);
		}
	
		public virtual void SaveToFile(string fileName)
		{
			SaveToFile(fileName, Encoding.Unicode);
		}
		
		public virtual void SaveToFile(string fileName, Encoding encoding)
		{	
			StreamWriter sw = null;
			try
			{
				// The object is serialized before the file is opened, so a serialization error
				// leaves an existing file untouched. Append is false, so a successful call
				// replaces the file's content, and WriteLine adds a trailing newline.
				string xmlString = Serialize(encoding);
				sw = new StreamWriter(fileName, false, encoding);
				sw.WriteLine(xmlString);
				sw.Close();
			}
			finally
			{
				if (sw != null)
					sw.Dispose();
			}
		}
	
		public static bool LoadFromFile(string fileName, Encoding encoding, out TordeniaStockTransferBOMBOQueryParams obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = LoadFromFile(fileName, encoding);
				return true;
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}
		
		public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOQueryParams obj, out Exception exception)
		{
			return LoadFromFile(fileName, Encoding.Unicode, out obj, out exception);
		}
		
		public static bool LoadFromFile(string fileName, out TordeniaStockTransferBOMBOQueryParams obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}
		
		public static TordeniaStockTransferBOMBOQueryParams LoadFromFile(string fileName)
		{
			return LoadFromFile(fileName, Encoding.Unicode);
		}
	
		public static TordeniaStockTransferBOMBOQueryParams LoadFromFile(string fileName, Encoding encoding)
		{
			FileStream fs = null;
			StreamReader sr = null;
			try
			{
				// FileMode.Open throws when the file is missing, and the bool overloads report
				// that as false. This StreamReader constructor lets a byte order mark in the file
				// override the given encoding.
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs, encoding);
				string xmlString = sr.ReadToEnd();
				sr.Close();
				fs.Close();
				return Deserialize(xmlString);
			}
			finally
			{
				if (fs != null) 
					fs.Dispose();
				if (sr != null) 
					sr.Dispose();
			}
		}
		
		#endregion
		#endregion
	}
}

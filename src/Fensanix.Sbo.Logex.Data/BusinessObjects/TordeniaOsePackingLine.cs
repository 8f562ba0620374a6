namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	using Fensanix.Foundation.Data.Sbo.Attributes;
	using Fensanix.Sbo.Logex.Data.Providers;
	using Fensanix.Foundation.Common;
	using System;
	using System.Xml;
	using System.Xml.Schema;
    using System.Xml.Serialization;

	/// <summary>
	/// Defines an ose packing line table (Container Packing Lines).
	/// </summary>
	[SboObjectType("TORDENIA_OSPA")]
	[SboTableDefinition("TORDENIA_OSPA")]
	[SboBusinessObject(typeof(TordeniaOsePackingLineProvider), true)]
	public class TordeniaOsePackingLine : TordeniaOseStorageLocationBase, IXmlSerializable
	{
		/// <summary>
		/// Element name the reader requires; input whose current element has another name is
		/// skipped.
		/// </summary>
		public const string OBJECT_NAME = "TordeniaOsePackingLine";
		private const string SEQUENCE_NAME = "Sequence";

		#region Constructor

		public TordeniaOsePackingLine() { }
		#endregion

        #region Dispose pattern

        /// <summary>
        /// Adds no cleanup of its own; the finally block makes sure the base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {

            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region IXmlSerializable requests

        /// <summary>
		/// This method is reserved and should not be used. When implementing the 
		/// IXmlSerializable interface, you should return null 
		/// (Nothing in Visual Basic) from this method, and instead, 
		/// if specifying a custom schema is required, apply the 
		/// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> 
		/// to the class.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes 
		/// the XML representation of the object that is produced by the 
		/// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> 
		/// method and consumed by the 
		/// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
		/// </returns>
		public override XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Converts XML definition to a packing line (compact).
		/// </summary>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which 
		/// the object is deserialized.</param>
		public override void ReadXml(XmlReader reader)
		{
			// Returns without consuming anything when the current node is not a TordeniaOsePackingLine
			// element, leaving the object unchanged.
			if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.LocalName != OBJECT_NAME))
			{
				return;
			}

			// The base fields are read first, so Sequence is only found when it follows them.
			base.ReadXml(reader);

			// Sequence is optional; when it is absent the current Sequence value is kept.
			if ((reader.NodeType == XmlNodeType.Element) && (reader.LocalName == SEQUENCE_NAME))
			{
				string content = reader.ReadElementContentAsString();
				if (!string.IsNullOrEmpty(content))
				{
					// An empty element leaves Sequence as it was; non-numeric text makes
					// Convert.ToInt32 throw.
					this.Sequence = Convert.ToInt32(content);
				}
				base.ReadUntilNextElement(reader);
			}
		}

		/// <summary>
		/// Converts a packing line (compact) to XML definition.
		/// </summary> 
		/// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/>
		/// stream to which the object is serialized.</param>
		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			// Written after the base fields, matching the order ReadXml expects.
			writer.WriteElementString(SEQUENCE_NAME, this.Sequence.ToString());
		}



		#endregion

	}
}

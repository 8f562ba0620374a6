namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Object of OSE Movable Location.
    /// </summary>
    [SboObjectType("TORDENIA_OSML")]
    [SboTableDefinition("TORDENIA_OSML")]
    [SboBusinessObject(typeof(TordeniaOseMovableLocationProvider), true)]
    public class TordeniaOseMovableLocation : TordeniaOseStorageLocationBase, System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// The name of the structure.
        /// </summary>
        public new const string OBJECT_NAME = "TordeniaOseMovableLocation";

        /// <summary>
        /// Constructor for TordeniaOseMovableLocation.
        /// </summary>
        public TordeniaOseMovableLocation() : base()
        {
        }

        /// <summary>
        /// IXmlSerializable Implementation.
        /// Returns null.
        /// </summary>
        /// <returns>Null.</returns>
        public override System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// IXmlSerializable Implementation.
        /// Reads the XML from TordeniaOseMovableLocation.
        /// </summary>
        /// <param name="reader">XML Reader.</param>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads only when the current element is named TordeniaOseMovableLocation; any other
            // element is skipped and leaves all fields unset.
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);
            }
        }

        /// <summary>
        /// IXmlSerializable Implementation.
        /// Writes the XML for TordeniaOseMovableLocation.
        /// </summary>
        /// <param name="writer">XML Writer.</param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes only the base fields; this class adds nothing of its own to the XML.
            base.WriteXml(writer);
        }
    }
}

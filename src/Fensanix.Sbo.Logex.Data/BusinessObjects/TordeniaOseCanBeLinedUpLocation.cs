namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System.ComponentModel;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

    /// <summary>
    /// Class that represents location that other location can lineup on if they have no LOCA stock.
    /// </summary>
    [SboTableDefinition("TORDENIA_CBLU")]
    public class TordeniaOseCanBeLinedUpLocation : TordeniaUserTableMasterDataLine, System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Records a location that other locations can line up on when they have no LOCA stock.
        /// </summary>
        private string m_canBeLinedUpLocationCode;
        /// <summary>
        /// IngredientMustBeProduced is read in ReadXml and written in WriteXml after the location code.
        /// </summary>
        private bool m_ingredientMustBeProduced;

        /// <summary>
        /// Element name expected by ReadXml; note the plural form unlike the class name.
        /// </summary>
        public const string OBJECT_NAME = "TordeniaOseCanBeLinedUpLocations";
        private const string CANBELINEDUPLOCATIONCODE_NAME = "CanBeLinedUpLocationCode";
        private const string INGREDIENTMUSTBEPRODUCED_NAME = "IngredientMustBeProduced";

        public TordeniaOseCanBeLinedUpLocation()
        {
        }

        /// <summary>
        /// Code of the location that can be lined up.
        /// </summary>
        [Description("The code of the location that can be lined up.")]
        [SboColumnDefinition("CanBeLinedUpLocationCode")]
        public string CanBeLinedUpLocationCode
        {
            get { return this.m_canBeLinedUpLocationCode; }
            set { this.m_canBeLinedUpLocationCode = value; }
        }

        /// <summary>
        /// Ingredient must be produced.
        /// </summary>
        [SboColumnDefinition("IngredientMustBeProduced", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IngredientMustBeProduced
        {
            get { return this.m_ingredientMustBeProduced; }
            set { this.m_ingredientMustBeProduced = value; }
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
        /// Reads the XML from this object.
        /// </summary>
        /// <param name="reader">XML Reader.</param>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // A mismatched element name leaves the object untouched without raising an error.
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);
                // The code element is optional; when it is missing or follows other elements, the
                // code stays null.
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == CANBELINEDUPLOCATIONCODE_NAME)
                {
                    this.m_canBeLinedUpLocationCode = reader.ReadElementContentAsString();
                    // Advances past whitespace to the next element so the caller continues at the
                    // right node.
                    base.ReadUntilNextElement(reader);
                }
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == INGREDIENTMUSTBEPRODUCED_NAME)
                {
                    this.m_ingredientMustBeProduced = reader.ReadElementContentAsBoolean();
                    base.ReadUntilNextElement(reader);
                }
            }
        }

        /// <summary>
        /// IXmlSerializable Implementation.
        /// Writes the XML for this object.
        /// </summary>
        /// <param name="writer">XML Writer.</param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);
            // Written after the base fields, matching the order ReadXml expects.
            writer.WriteElementString(CANBELINEDUPLOCATIONCODE_NAME, this.m_canBeLinedUpLocationCode);
            writer.WriteElementString(INGREDIENTMUSTBEPRODUCED_NAME, System.Xml.XmlConvert.ToString(this.m_ingredientMustBeProduced));
        }
    }
}

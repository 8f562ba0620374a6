/*
 * Represents a production line storage location in the TORDENIA_OSPL table. It holds the locations
 * the line picks from, picks to, outputs to and returns rest items to, its parent line, its
 * current production order, a manager type, a line type and several boolean options. It also owns
 * a collection of can-be-lined-up locations, created in the constructor. Columns are bound through
 * attributes: booleans pass through SboBooleanConvertor and Type through
 * TordeniaOseProductionLineTypeConvertor. The XML form written by WriteXml and read by ReadXml
 * covers only the base content, five code strings and Type; ReadXml matches child elements by
 * name, so their order in the stream does not matter.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_OSPL")]
    [SboTableDefinition("TORDENIA_OSPL")]
    [SboBusinessObject(typeof(TordeniaOseProductionLineProvider), true)]
    public class TordeniaOseProductionLine : TordeniaOseStorageLocationBase
    {
        public const string OBJECT_NAME = "TordeniaOseProductionLine";

        /// <summary>
        /// The collection is created here and its setter is private, so callers add to this one
        /// instance rather than replacing it.
        /// </summary>
        public TordeniaOseProductionLine()
        {
            CanBeLinedUpLocations = new CollectionWithDispose<TordeniaOseCanBeLinedUpLocation>();
        }

        [Description("Defines the location to pick from to make the production")]
        [SboColumnDefinition("InputLocationCode", CanBeNull = true)]
        public string InputLocationCode { get; set; }

        [Description("Defines the location to pick to. If location is empty, the input location is taken.")]
        [SboColumnDefinition("PickToLocationCode", CanBeNull = true)]
        public string PickToLocationCode { get; set; }

        [Description("Defines the location to move the finished products to.")]
        [SboColumnDefinition("OutputLocationCode", CanBeNull = true)]
        public string OutputLocationCode { get; set; }

        [Description("Defines the Parent Production Line.")]
        [SboColumnDefinition("ParentProductionLineCode", CanBeNull = true)]
        public string ParentProductionLineCode { get; set; }

        [Description("Defines the Current Production Order.")]
        [SboColumnDefinition("CurrentProductionOrderEntry", CanBeNull = true)]
        public int? CurrentProductionOrderEntry { get; set; }

        [Description("The can be lined up location collection.")]
        [TordeniaLines]
        public CollectionWithDispose<TordeniaOseCanBeLinedUpLocation> CanBeLinedUpLocations { get; private set; }

        [Description("Defines the location to put the rest of the items to when a production order stops")]
        [SboColumnDefinition("RestLocationCode", CanBeNull = true)]
        public string RestLocationCode { get; set; }

        [Description("The type of production manager to use")]
        [SboColumnDefinition("ProductionManagerType", CanBeNull = true)]
        public string ProductionManagerType { get; set; }

        [Description("Only allow one started production order on the line?")]
        [SboColumnDefinition("OnlyOneStartedProductionOrderAllowed", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool OnlyOneStartedProductionOrderAllowed { get; set; }

        [Description("Create locking for picked items picked to the 'Pick to' location'.")]
        [SboColumnDefinition("LockPickedItemsForPickTo", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool LockPickedItemsForPickTo { get; set; }

        /// <summary>
        /// Stored through TordeniaOseProductionLineTypeConvertor, which ReadXml and WriteXml also
        /// use, so the XML text and the column value share one format.
        /// </summary>
        [Description("The type of the production line")]
        [SboColumnDefinition("Type", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaOseProductionLineTypeConvertor))]
        public TordeniaOseProductionLineType Type { get; set; }

        /// <summary>
        /// Derived from Type and carrying no column attribute, so it is computed on each read
        /// rather than stored.
        /// </summary>
        public bool IsBeas
        {
            get
            {
                return Type == TordeniaOseProductionLineType.Beas;
            }
        }

        [Description("Consume All Material on Production Line When Closing Production Order")]
        [SboColumnDefinition("ConsumeAllMaterialWhenClosing", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool ConsumeAllMaterialWhenClosing { get; set; }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                // Depth is taken before base.ReadXml moves the reader, so the loop below can tell
                // when it has left this element.
                int depth = reader.Depth;
                base.ReadXml(reader);
                // Loops until the end of this element, so the objects after it in the stream are
                // left for the caller.
                while (!reader.EOF && reader.Depth > depth)
                {
                    // Each branch below advances the reader through ReadUntilNextElement; a node
                    // that is not an element is read past.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // An element with a name not listed here is skipped.
                        switch (reader.LocalName)
                        {
                            case "InputLocationCode":
                                // Each case reads the element's text and then moves on. An empty
                                // element sets the property to an empty string rather than null.
                                InputLocationCode = reader.ReadElementContentAsString();
                                ReadUntilNextElement(reader);
                                break;
                            case "OutputLocationCode":
                                OutputLocationCode = reader.ReadElementContentAsString();
                                ReadUntilNextElement(reader);
                                break;
                            case "RestLocationCode":
                                RestLocationCode = reader.ReadElementContentAsString();
                                ReadUntilNextElement(reader);
                                break;
                            case "ParentProductionLineCode":
                                ParentProductionLineCode = reader.ReadElementContentAsString();
                                ReadUntilNextElement(reader);
                                break;
                            case "ProductionManagerType":
                                ProductionManagerType = reader.ReadElementContentAsString();
                                ReadUntilNextElement(reader);
                                break;
                            case "Type":
                                string typeValue = reader.ReadElementContentAsString();
                                // The text is turned back into the enum by the same convertor that
                                // WriteXml uses to produce it.
                                Type = (TordeniaOseProductionLineType)new TordeniaOseProductionLineTypeConvertor().ConvertColumnToBOProperty(typeValue);
                                ReadUntilNextElement(reader);
                                break;
                            default:
                                // Skip moves past the whole unknown element, including its
                                // children, so their content is not mistaken for this object's
                                // fields.
                                reader.Skip();
                                break;
                        }
                    }
                    else
                    {
                        // Whitespace, comments and end tags are stepped over one node at a time
                        // until the depth check ends the loop.
                        reader.Read();
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Base content is written first, matching ReadXml, which calls base.ReadXml before its
            // own loop.
            base.WriteXml(writer);
            // A property added to the XML form needs both a line here and a matching case in
            // ReadXml. The collection, the boolean options, PickToLocationCode and
            // CurrentProductionOrderEntry are not written.
            writer.WriteElementString("InputLocationCode", InputLocationCode);
            writer.WriteElementString("OutputLocationCode", OutputLocationCode);
            writer.WriteElementString("RestLocationCode", RestLocationCode);
            writer.WriteElementString("ParentProductionLineCode", ParentProductionLineCode);
            writer.WriteElementString("ProductionManagerType", ProductionManagerType);
            // Type is written as the convertor's column string rather than as the enum name, which
            // matches the Type case in ReadXml.
            string typeValue = (string)new TordeniaOseProductionLineTypeConvertor().ConvertBOPropertyToColumn(Type);
            writer.WriteElementString("Type", typeValue);
        }
    }
}

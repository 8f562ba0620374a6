/*
 * Base for master data line objects of a user table. It holds the parent link and the cancel flag
 * as managed fields that subclasses and this assembly can set but other code only reads. It
 * implements IXmlSerializable minimally: there is no schema, WriteXml writes nothing, and ReadXml
 * only advances the reader without filling any values.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {

    [Serializable]
    public abstract class TordeniaUserTableMasterDataLine : TordeniaBusinessObjectLine, System.Xml.Serialization.IXmlSerializable{

        private string m_parentCode;
        private bool m_canceled;
        private const string CANCELED_NAME = "Canceled";


        [SboColumnDefinition("ParentCode", FieldFunctionType = TordeniaFieldFunctionType.LinkToParent)]
        public string ParentCode
        {
            get { return m_parentCode; }
            protected internal set { m_parentCode = value; }
        }

        [Description("Specifies whether or not the record is cancelled")]
        [SboColumnDefinition(CANCELED_NAME, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Canceled
        {
            get { return m_canceled; }
            protected internal set { m_canceled = value; }
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // Example: on <Line><A/></Line> with the reader at the Line start tag, Read moves to
            // <A/>, which is already an element, so ReadUntilNextElement stops there at once.
            reader.Read();
            ReadUntilNextElement(reader);
        }

        public virtual void WriteXml(XmlWriter writer)
        {
        }

        protected void ReadUntilNextElement(System.Xml.XmlReader reader)
        {
            while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
            }
        }
    }
}

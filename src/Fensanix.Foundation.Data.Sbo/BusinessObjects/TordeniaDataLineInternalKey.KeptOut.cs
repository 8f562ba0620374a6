/*
 * Base for child rows that inherit InternalKey and point to their parent through ParentKey, which
 * the attribute marks as the parent link, non-null and not updatable. It carries a Canceled flag
 * and serializes only that flag to XML, in the same shape TordeniaDataInternalKey uses, so the two
 * kinds of object exchange Canceled alike.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    public abstract class TordeniaDataLineInternalKey : TordeniaBusinessObjectLine, IXmlSerializable
    {
        private int m_parentKey;
        private bool m_canceled;
        private const string CANCELED_NAME = "Canceled";

        protected internal TordeniaDataLineInternalKey() : base() { }

        [SboColumnDefinition("ParentKey", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.LinkToParent)]
        public int ParentKey
        {
            get { return this.m_parentKey; }
            protected internal set { this.m_parentKey = value; }
        }

        [SboColumnDefinition("Canceled", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Canceled
        {
            get { return this.m_canceled; }
            protected internal set { this.m_canceled = value; }
        }

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the same way as TordeniaDataInternalKey: it skips the wrapper and reads an
        /// optional Canceled element, accepting "1" or "true" in any letter case.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.Read();
            ReadUntilNextElement(reader);

            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == CANCELED_NAME)
            {
                var s = reader.ReadElementContentAsString();
                this.m_canceled = (s == "1" || s.ToLower() == "true");
                ReadUntilNextElement(reader);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Writes True or False; ReadXml lower-cases the text before comparing, so the flag
            // survives a write and read cycle.
            writer.WriteElementString(CANCELED_NAME, this.m_canceled.ToString());
        }

        #endregion

        /// <summary>
        /// Advances past text, whitespace and end tags. The reader is left on the next element, or
        /// at end of input when none follows, where NodeType is no longer Element.
        /// </summary>
        protected void ReadUntilNextElement(XmlReader reader)
        {
            while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
            }
        }
    }
}

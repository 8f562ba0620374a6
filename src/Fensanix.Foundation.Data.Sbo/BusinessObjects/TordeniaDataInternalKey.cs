/*
 * Base for objects keyed by an auto-increment InternalKey that carry Canceled, UserSign, create
 * and update timestamps and a Version number, each mapped to a column by SboColumnDefinition. The
 * create moment and the update moment each live in one DateTime field that is exposed twice. For
 * BO style version 1 it appears as separate date and integer time columns, and from style version
 * 2 as one combined column, so whichever set the schema uses reads and writes the same value. As
 * an IXmlSerializable it writes and reads only the Canceled element. ReadXml leaves the reader on
 * the next element so overrides can continue from there.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    public abstract class TordeniaDataInternalKey : TordeniaBusinessObject, IXmlSerializable, ITordeniaVersionedObject
    {
        private int m_internalKey;
        private bool m_canceled;
        private int m_userSign;
        private DateTime m_createDateTime;
        private DateTime m_updateDateTime;

        private int m_version;
        private const string CANCELED_NAME = "Canceled";

        public const string InternalKeyFieldName = "InternalKey";

        protected internal TordeniaDataInternalKey() : base() { }

        [SboColumnDefinition("InternalKey", IsPrimaryKey = true, IsAutoIncrement = true, CanBeNull = false)]
        public virtual int InternalKey
        {
            get { return this.m_internalKey; }
            set { this.m_internalKey = value; }
        }

        [SboColumnDefinition("Canceled", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Canceled
        {
            get { return this.m_canceled; }
            protected internal set { this.m_canceled = value; }
        }
        [SboColumnDefinition("UserSign", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.UserSign)]
        public int UserSign
        {
            get { return this.m_userSign; }
            protected internal set { this.m_userSign = value; }
        }


        /// <summary>
        /// CreateDate and CreateTime build the new field value from the existing one, so when both
        /// are loaded each setter starts from what the other already wrote.
        /// </summary>
        [SboColumnDefinition("CreateDate", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDate, UsedUpToBoStyleVersion = 1)]
        public DateTime CreateDate
        {
            
            get { return m_createDateTime.ConvertDateToSboDate(); }
            protected internal set { m_createDateTime = m_createDateTime.GetDateTimeWithSboDate(value); }
        }

        [SboColumnDefinition("CreateTime", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateTime, UsedUpToBoStyleVersion = 1)]
        public int CreateTime
        {
            
            get { return m_createDateTime.ConvertTimeToSboTime(); }
            protected internal set { m_createDateTime = m_createDateTime.GetDateTimeWithSboTime(value); }
        }

        [SboColumnDefinition("CreateDateTime", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDateTime, SboBOColumnConverterType = typeof(SboDateTimeConvertor), UsedFromBoStyleVersion = 2)]
        public DateTime CreateDateTime
        {
            get { return m_createDateTime; }
            protected internal set { m_createDateTime = value; }
        }

        [SboColumnDefinition("UpdateDateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateDateTime, SboBOColumnConverterType = typeof(SboDateTimeConvertor), UsedFromBoStyleVersion = 2)]
        public DateTime UpdateDateTime
        {
            get { return m_updateDateTime; }
            protected internal set { m_updateDateTime = value; }
        }

        [SboColumnDefinition("UpdateDate", FieldFunctionType = TordeniaFieldFunctionType.UpdateDate, UsedUpToBoStyleVersion = 1)]
        public DateTime UpdateDate
        {
            
            get { return m_updateDateTime.ConvertDateToSboDate(); }
            protected internal set { m_updateDateTime = m_updateDateTime.GetDateTimeWithSboDate(value); }

        }
        [SboColumnDefinition("UpdateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateTime, UsedUpToBoStyleVersion = 1)]
        public int UpdateTime
        {

            get { return m_updateDateTime.ConvertTimeToSboTime(); }
            protected internal set { m_updateDateTime = m_updateDateTime.GetDateTimeWithSboTime(value); }
        }

        /// <summary>
        /// Carries the Version function type that TordeniaBusinessObject.IncrementVersionNr looks
        /// up; that path also clears VersionHashed, while assigning Version directly does not.
        /// </summary>
        [SboColumnDefinition("Version", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.Version)]

        public int Version
        {
            get { return m_version; }
            protected internal set { m_version = value; }
        }

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The first Read steps off the wrapper start element, and ReadUntilNextElement skips
        /// whitespace and end tags to the first child. When that child is Canceled, "1" or "true"
        /// in any letter case sets the flag and any other text clears it; when it is absent the
        /// current value is kept.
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
            // bool.ToString gives True or False, and ReadXml lower-cases the text, so True reads
            // back as true and False as false.
            writer.WriteElementString(CANCELED_NAME, this.m_canceled.ToString());
        }

        #endregion

        /// <summary>
        /// Stops on an element or at end of input, so callers must check NodeType before treating
        /// the position as an element.
        /// </summary>
        protected void ReadUntilNextElement(XmlReader reader)
        {
            while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
            }
        }


        private string m_versionHashed;
        public string VersionHashed
        {
            get
            {
                // Null and empty both count as no cache, so assigning either makes the next read
                // hash the current Version.
                if (string.IsNullOrEmpty(m_versionHashed))
                {
                    m_versionHashed = CryptographyHelper.GetMd5Hash(this.Version.ToString());
                }

                return m_versionHashed;
            }
            set
            {
                m_versionHashed = value;
            }
        }



    }
}

/*
 * Wraps a TordeniaOseGeneral record behind a location object. Code and Name are stored in the base
 * class and also copied into the wrapped record when one is attached. ParentCode, TypeCode and the
 * other location fields read and write straight through to that record. The record is attached
 * through Ose or created by ReadXml, which reads the base content and then an optional ParentCode
 * element; WriteXml writes the base content followed by ParentCode. Dispose releases the record
 * before the base class is disposed.
 */
using System;

using System.ComponentModel;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Shared;
using System.Xml;
using System.Xml.Schema;
using Fensanix.Foundation.Data.Sbo;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Data Shell Class for logex storage locations
    /// </summary>
    [System.SerializableAttribute()]
    public abstract class TordeniaOseBase : TordeniaUserTableMasterData
    {
        #region Constructor

        protected internal TordeniaOseBase()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Wrapped record behind every pass-through property; those getters and setters dereference
        /// it directly, so it must be set through Ose or ReadXml before they are used.
        /// </summary>
        TordeniaOseGeneral m_ose;
        private const string PARENTCODE_NAME = "ParentCode";

        [SboColumnDefinitionAttribute("Code", IsPrimaryKey = true)]
        [Browsable(false)]
        public override string Code
        {
            get
            {
                return base.Code;
            }
            set
            {
                // Code is kept in the base class and copied into the wrapped record only when one
                // exists, so both report the same value from then on.
                base.Code = value;
                if (m_ose != null)
                {
                    m_ose.Code = value;
                }
            }
        }
        [SboColumnDefinitionAttribute("Name")]
        [Browsable(false)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                if (m_ose != null)
                {
                    m_ose.Name = value;
                }
            }
        }

        /// <summary>
        /// Parent ID of Location
        /// </summary>
        [Browsable(false)]
        public string ParentCode
        {
            get { return m_ose.ParentCode; }
            set { m_ose.ParentCode = value; }
        }

        /// <summary>
        /// Type ID of Location
        /// </summary>
        [Browsable(false)]
        public string TypeCode
        {
            get { return m_ose.TypeCode; }
            set { m_ose.TypeCode = value; }
        }

        /// <summary>
        /// Default Warehouse of Location
        /// </summary>
        [Browsable(false)]
        public string TordeniaWarehouseCode
        {
            get { return m_ose.TordeniaWarehouseCode; }
            protected internal set { m_ose.TordeniaWarehouseCode = value; }
        }

        /// <summary>
        /// Zone ID of Location
        /// </summary>
        [Browsable(false)]
        public string TordeniaZoneCode
        {
            get { return m_ose.TordeniaZoneCode; }
            protected internal set { m_ose.TordeniaZoneCode = value; }
        }

        /// <summary>
        /// Flag indicating if Location is usable in documents
        /// </summary>
        [Browsable(false)]
        public bool IsStorageLocation
        {
            get { return m_ose.IsStorageLocation; }
            protected internal set { m_ose.IsStorageLocation = value; }
        }

        /// <summary>
        /// Flag indicating if Location is a Warehouse which can be used for issuing.
        /// </summary>
        [Browsable(false)]
        public bool IsWarehouse
        {
            get { return m_ose.IsWarehouse; }
            protected internal set { m_ose.IsWarehouse = value; }
        }

        [Browsable(false)]
        public bool IsDestinationForPicking
        {
            get { return m_ose.IsDestinationForPicking; }
            set { m_ose.IsDestinationForPicking = value; }
        }

        /// <summary>
        /// Assigning a record here does not copy the current Code or Name into it; only later sets
        /// of those properties are mirrored.
        /// </summary>
        protected internal TordeniaOseGeneral Ose
        {
            get { return m_ose; }
            set { m_ose = value; }
        }
        [Browsable(false)]
        protected internal string OldCode
        {
            get { return base.OldCode; }
            set { base.OldCode = value; }
        }
        #region Disposing

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // The record is disposed and cleared only when disposing is true; the finally
                    // block still disposes the base class if disposing the record throws.
                    if (m_ose != null)
                    {
                        m_ose.Dispose();
                    }
                    m_ose = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Creates an empty record when none is attached, so ParentCode can be stored even on
            // an object built by the parameterless constructor.
            if (m_ose == null)
            {
                m_ose = new TordeniaOseGeneral();
            }

            // ParentCode is optional: when the reader is not on that element after the base
            // content, the record keeps its current parent.
            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == PARENTCODE_NAME)
            {
                string parrentCode = reader.ReadElementContentAsString();

                // An empty element maps back to null, so a null ParentCode that WriteXml wrote as
                // an empty element reads back as null rather than as an empty string.
                m_ose.ParentCode = (string.IsNullOrEmpty(parrentCode)) ? null : parrentCode;

                base.ReadUntilNextElement(reader);
            }
        }
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // Written right after the base content, which is where ReadXml looks for it.
            writer.WriteElementString(PARENTCODE_NAME, m_ose.ParentCode);
        }
    }
}

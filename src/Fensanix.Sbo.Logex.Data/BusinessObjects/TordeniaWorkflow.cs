/*
 * Describes a workflow record in the TORDENIA_WOFL table, keyed by an internal key, with a name,
 * an execution type that defaults to SUB_FLOW and an object type that can only be set from inside
 * this assembly or a derived type. ReadXml and WriteXml handle Name, Objective, ProcessType and
 * Details as child elements in that fixed order, so the two methods must be kept in step.
 * ExecutionType and ObjType do not take part in the XML round trip.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using System.Xml;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Provides functionality for the TORDENIA Workflow BO.
    /// </summary>
    [SboObjectType("TORDENIA_WOFL")]
    [SboTableDefinition("TORDENIA_WOFL")]
	[SboBusinessObject(typeof(TordeniaWorkflowProvider), true)]
	public class TordeniaWorkflow : TordeniaDataInternalKey
    {
        #region Private members
        /// <summary>
        /// Workflow name
        /// </summary>
        private string m_name;

        /// <summary>
        /// Workflow Main or sub(call) flow
        /// </summary>
        private string m_executionType;

        /// <summary>
        /// Workflow Type (XML or X2D)
        /// </summary>
        private string m_objType;
        #endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public TordeniaWorkflow()
			: base()
		{
		}
		#endregion
        
        #region Properties
        /// <summary>
        /// Workflow name
        /// </summary>
        [SboColumnDefinition("Name", CanBeNull = false)]
        public string Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        /// <summary>
        /// Workflow Main or sub(call) flow
        /// </summary>
        [SboColumnDefinition("Type", CanBeNull = false, DefaultValue = "SUB_FLOW")]
        public string ExecutionType
        {
            get
            {
                return this.m_executionType;
            }

            set
            {
                this.m_executionType = value;
            }
        }

        /// <summary>
        /// Workflow Type (XML or X2D)
        /// </summary>
        [SboColumnDefinition("ObjType", CanBeNull = false, CanBeUpdated = false)]
        public string ObjType
        {
            get
            {
                return this.m_objType;
            }

            // Restricted to protected internal so outside callers cannot change the object type;
            // the column is also marked CanBeUpdated = false.
            protected internal set
            {
                this.m_objType = value;
            }
        }

        /// <summary>
        /// Workflow Objective
        /// </summary>
        [SboColumnDefinition("Objective", CanBeNull = true)]
        public string Objective
        { get; set; }

        /// <summary>
        /// Workflow Process Type
        /// </summary>
        [SboColumnDefinition("ProcessType", CanBeNull = true)]
        public string ProcessType
        { get; set; }

        /// <summary>
        /// Workflow Details
        /// </summary>
        [SboColumnDefinition("Details", CanBeNull = true)]
        public string Details
        { get; set; }
        #endregion
        
        #region IXmlSerializable Members


        /// <summary>
        /// Reads the object from XML
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // Read steps off the current node, then ReadUntilNextElement is relied on to leave the
            // reader on the next element, because every check below requires NodeType to be
            // Element.
            reader.Read();

            this.ReadUntilNextElement(reader);

            // Each element is checked once, in the order WriteXml writes them; a missing element
            // leaves its property unchanged, and one that appears after a later-checked element is
            // never read.
            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Name")
            {
                // ReadElementContentAsString consumes the whole element, so the reader has moved
                // past its end tag before ReadUntilNextElement runs; an empty element yields an
                // empty string.
                string name = reader.ReadElementContentAsString();
                this.Name = name;
                this.ReadUntilNextElement(reader);
            }

            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Objective")
            {
                string objective = reader.ReadElementContentAsString();
                this.Objective = objective;
                this.ReadUntilNextElement(reader);
            }

            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "ProcessType")
            {
                string processType = reader.ReadElementContentAsString();
                this.ProcessType = processType;
                this.ReadUntilNextElement(reader);
            }

            if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Details")
            {
                string details = reader.ReadElementContentAsString();
                this.Details = details;
                this.ReadUntilNextElement(reader);
            }
        }

        /// <summary>
        /// Writes the object to XML
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            // A null property is written as an empty element and reads back through ReadXml as an
            // empty string, not null.
            writer.WriteElementString("Name", this.Name);
            writer.WriteElementString("Objective", this.Objective);
            writer.WriteElementString("ProcessType", this.ProcessType);
            writer.WriteElementString("Details", this.Details);
        }

        #endregion
    }
}

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Sbo.Logex.Data.Attributes;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>  
    /// Used to hold information about OSE server overrides
    /// </summary>    
    [TordeniaOseAttribute(false, false, false)]
    [SboObjectType("TORDENIA_OSTC")]
    [SboTableDefinition("TORDENIA_OSTC")]
	[SboBusinessObject(typeof(TordeniaOseThinClientProvider), true)]
	public class TordeniaOseThinClient : TordeniaOseBase, IXmlSerializable
    {
		/// <summary>
		/// Specifies the name of this object, which is used for Xml Serialization
		/// </summary>
		public const string OBJECT_NAME = "TordeniaOseThinClient";

        /// <summary>
        /// Workflow Code Name
        /// </summary>
        private const string WORKFLOWCODE_NAME = "WorkflowCode";
		
		/// <summary>
		/// Holds the value for the WorkflowCode property
		/// </summary>
		private int m_workflowCode;

		#region constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public TordeniaOseThinClient()
			: base()
		{
		}
		#endregion constructors

		#region properties

		/// <summary>  
		/// Gets or sets workflow Code
		/// </summary>
        [SboColumnDefinition(TordeniaOseThinClient.WORKFLOWCODE_NAME)]
		public int WorkflowCode
		{
			get
			{
				return this.m_workflowCode;
			}
            set
            {
                this.m_workflowCode = value;
            }
		}

		/// <summary>  
		/// Gets or sets the parameter set
		/// </summary>
        public string ParameterSet
        { 
            get; set; 
        }

		#endregion properties

        #region IXmlSerializable Members

        /// <summary>
        /// Implement this method to add unknown tags
        /// </summary>
        /// <returns>The schema</returns>
        public override XmlSchema GetSchema()
        {
            // Returning null lets the serializer skip schema generation.
            return null;
        }

        /// <summary>
		/// Reads the object from XML
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			// Only an element named TordeniaOseThinClient is consumed; any other content leaves the
			// object and reader position unchanged.
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == TordeniaOseThinClient.OBJECT_NAME)
			{
				// The base reads its own fields first and must leave the reader on the next
				// element for the workflow code check.
				base.ReadXml(reader);

				// The workflow code is optional; if absent the field keeps its previous value.
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == TordeniaOseThinClient.WORKFLOWCODE_NAME)
				{
					// Throws if the element text is not a whole number.
					this.m_workflowCode = System.Convert.ToInt32(reader.ReadElementContentAsString());
					this.ReadUntilNextElement(reader);
				}
			}
		}

		/// <summary>
		/// Writes the object to XML
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
            // Written after the base fields so ReadXml finds it in the same order.
            writer.WriteElementString(TordeniaOseThinClient.WORKFLOWCODE_NAME, this.m_workflowCode.ToString());
		}
        #endregion IXmlSerializable Members
    }
}

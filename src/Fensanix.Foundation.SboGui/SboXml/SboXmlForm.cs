/*
 * Describes one form for XML: type, uid, title and geometry as string attributes, its data sources
 * and its list of item actions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlForm {
		/// <summary>
		/// Back-reference to the owning action, excluded from XML, so it stays null after
		/// deserialization.
		/// </summary>
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlFormAction Action;

		[XmlAttribute("FormType")]
		public string FormType;

		[XmlAttribute("uid")]
		public string Uid;

		[XmlAttribute("title")]
		public string Title;

		[XmlAttribute("left")]
		public string Left;

		[XmlAttribute("top")]
		public string Top;

		[XmlAttribute("width")]
		public string Width;

		[XmlAttribute("height")]
		public string Height;

		[XmlElement("datasources")]
		public SboXmlDataSources DataSources = new SboXmlDataSources();

		[XmlArray("items")]
		[XmlArrayItem("action")]
		public List<SboXmlFormItemAction> Items = new List<SboXmlFormItemAction>();

		public SboXmlForm() {}

		public SboXmlForm(
			SboXmlFormAction action
		) {
			// Links both ways, replacing whatever form the action held with this one.
			this.Action = action;
			this.Action.Form = this;
		}
	}
}

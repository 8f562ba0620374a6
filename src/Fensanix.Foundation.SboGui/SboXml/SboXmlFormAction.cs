/*
 * Pairs a form with a type attribute as one entry in the application's forms array.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlFormAction {
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlApplication App;

		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlElement("form")]
		public SboXmlForm Form { get; set; }

		public SboXmlFormAction() { }

		public SboXmlFormAction(
			SboXmlApplication app
		) {
			// The constructor appends itself to app.Forms, so each construction adds one more
			// entry.
			this.App = app;
			this.App.Forms.Add(this);
		}
	}
}

/*
 * Wraps a single form action as an action element.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlForms {
		[XmlElement("action")]
		public SboXmlFormAction Action { get; set; }
	}
}

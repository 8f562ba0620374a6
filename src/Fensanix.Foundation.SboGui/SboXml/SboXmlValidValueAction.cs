/*
 * Groups valid values under a type attribute, written as repeated ValidValue elements with no
 * wrapping element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlValidValueAction {
		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlElement("ValidValue")]
		public List<SboXmlValidValue> ValidValues = new List<SboXmlValidValue>();
	}
}

/*
 * Wraps a single matrix column action as an action element.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlMatrixColumns {
		[XmlElement("action")]
		public SboXmlMatrixColumnAction Action { get; set; }
	}
}

/*
 * Holds one valid value for XML, the stored value and its description, both written as attributes.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlValidValue {
		[XmlAttribute("value")]
		public string Value;

		[XmlAttribute("description")]
		public string Descr;

		public SboXmlValidValue() {

		}

		public SboXmlValidValue(
			string value,
			string descr
		) {
			this.Value = value;
			this.Descr = descr;
		}
	}
}

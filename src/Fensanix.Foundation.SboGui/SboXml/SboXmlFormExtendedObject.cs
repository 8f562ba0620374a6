/*
 * Holds a linked object and its object type as integer attributes of an ExtendedObject element.
 */
using System.Xml.Serialization;

using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlFormExtendedObject {

		[XmlAttribute("linkedObject")]
		public int LinkedObject;

		[XmlAttribute("linkedObjectType")]
		public int LinkedObjectType;

		public SboXmlFormExtendedObject() {}

		public SboXmlFormExtendedObject(
			SboObjectType linkedObject,
			SboObjectType linkedObjectType
		) {
			// Both values are stored as the enum's underlying integers.
			this.LinkedObject = (int)linkedObject;
			this.LinkedObjectType = (int)linkedObjectType;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	/// <summary>
	/// Item action of a form; Form is not serialized and is null after deserialization.
	/// </summary>
	public class SboXmlFormItemAction {
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlForm Form;

		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlElement("item")]
		public List<SboXmlFormItem> Items = new List<SboXmlFormItem>();

		public SboXmlFormItemAction() {}

		/// <summary>
		/// Adds itself to form.Items, so form must not be null.
		/// </summary>
		public SboXmlFormItemAction(
			SboXmlForm form
		) {
			this.Form = form;
			this.Form.Items.Add(this);
		}
	}
}

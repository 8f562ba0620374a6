using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	[XmlSchemaProvider("test")]
	public class SboXmlFormItemSpecific {
		[XmlAttribute("caption")]
		public string Caption;

		// DataBind
		[XmlElement("databind")]
		public SboXmlDataBind DataBind { get; set; }

		// CheckBox
		[XmlAttribute("AffectsFormMode")]
		public int AffectsFormMode { get; set; }

		// EditText
		[XmlAttribute("ScrollBars")]
		public int ScrollBars { get; set; }
	}


	/// <summary>
	/// In case of LinkedButton or ComboBox this element shown only part of the whole SpecificElement
	/// so this is a derived class because in other SpecificElements the additional parameters not shown (e.g. Button)
	/// </summary>
	public class SboXmlFormComboBoxSpecific : SboXmlFormItemSpecific {
		[XmlArray("ValidValues")]
		[XmlArrayItem("action")]
		public List<SboXmlValidValueAction> ValidValues = new List<SboXmlValidValueAction>();
	}

	/// <summary>
	/// In case of LinkedButton or ComboBox this element shown only part of the whole SpecificElement
	/// so this is a derived class because in other SpecificElements the additional parameters not shown (e.g. Button)
	/// </summary>
	public class SboXmlFormLinkedButtonSpecific : SboXmlFormItemSpecific {
		[XmlAttribute("linkedObject")]
		public int LinkedObject;

		[XmlAttribute("LinkedObjectType")]
		public int LinkedObjectType;
	}


	/// <summary>
	/// Matrix specific element; Columns normally holds one action, which FormItem.Columns reads.
	/// </summary>
	public class SboXmlFormMatrixSpecific : SboXmlFormItemSpecific {
		[XmlAttribute("SelectionMode")]
		public int SelectionMode;

		[XmlAttribute("layout")]
		public int Layout;

		[XmlArray("columns")]
		[XmlArrayItem("action")]
		public List<SboXmlMatrixColumnAction> Columns = new List<SboXmlMatrixColumnAction>();

	}
}

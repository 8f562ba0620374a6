/*
 * Describes one matrix column for XML: type, uid, title, width, justification, binding,
 * visibility, editability, an extended object and valid values. The constructor appends a new
 * column to its parent column action.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlMatrixColumn {
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlMatrixColumnAction ParentAction;

		[XmlAttribute("type")]
		public int Type;

		[XmlAttribute("uid")]
		public string Uid;

		[XmlAttribute("title")]
		public string Title { get; set; }

		[XmlAttribute("width")]
		public string WidthAsString;
		/// <summary>
		/// Typed view of the width attribute: a null or empty string reads as -1, and non-numeric
		/// text makes Convert.ToInt32 throw.
		/// </summary>
		[XmlIgnore]
		public int Width {
			get {
				if (!String.IsNullOrEmpty(this.WidthAsString))
					return Convert.ToInt32(this.WidthAsString);
				else
					return -1;
			}
			set {
				// A negative value clears the attribute so it is not written; setting -1 stores
				// null, which reads back as -1, while 120 stores "120".
				this.WidthAsString = value < 0 ? null : value.ToString();
			}
		}

		[XmlAttribute("right_just")]
		public int RightJustified;

		[XmlAttribute("disp_desc")]
		public int DisplayDesc;

		/// DataBind
		[XmlElement("databind")]
		public SboXmlDataBind DataBind { get; set; }

		/// <summary>
		/// Visible and Editable default to 1.
		/// </summary>
		[XmlAttribute("visible")]
		public int Visible = 1;

		[XmlAttribute("editable")]
		public int Editable = 1;

		/// ExtendedObject: for instance only for combo box, and open/new buttons
		[XmlElement("ExtendedObject")]
		public SboXmlFormExtendedObject ExtendedObject { get; set; }

		/// <summary>
		/// Unlike the other lists this one has no initializer, so it stays null, and the element is
		/// left out, until it is assigned or read from XML.
		/// </summary>
		[XmlArray("ValidValues")]
		[XmlArrayItem("action")]
		public List<SboXmlValidValueAction> ValidValues { get; set; }


		public SboXmlMatrixColumn() {}

		public SboXmlMatrixColumn(
			SboXmlMatrixColumnAction parentAction
		) {
			this.ParentAction = parentAction;
			this.ParentAction.Columns.Add(this);
		}
	}
}

/*
 * Describes one form item for XML: numeric type, uid, geometry, pane range, flags, a type-specific
 * element and auto-managed attributes. It also implements ILocalizable. Caption and Columns read
 * through Specific, and the location properties mirror Left and Top. The constructor attaches a
 * new item to its parent item action.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SboGui.SboXml {
	/// <summary>
	/// Declaring the derived specific types lets the serializer write and read them through the
	/// base-typed Specific property, marked with an xsi:type attribute.
	/// </summary>
	[XmlInclude(typeof(SboXmlFormComboBoxSpecific))]
	[XmlInclude(typeof(SboXmlFormLinkedButtonSpecific))]
	[XmlInclude(typeof(SboXmlFormMatrixSpecific))]
	public class SboXmlFormItem : ILocalizable {
		/// <summary>
		/// Excluded from XML, so it is null on deserialized items.
		/// </summary>
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlFormItemAction ParentAction;

		[XmlAttribute("type")]
		public int Type;

		[XmlAttribute("uid")]
		public string Uid;

		[XmlAttribute("left")]
		public int Left;

		[XmlAttribute("top")]
		public int Top;

		[XmlAttribute("width")]
		public int Width;

		[XmlAttribute("height")]
		public int Height;

		[XmlAttribute("right_just")]
		public int RightJustified;

		[XmlAttribute("linkto")]
		public string LinkTo;

		[XmlAttribute("from_pane")]
		public int FromPane;

		[XmlAttribute("to_pane")]
		public int ToPane;

		[XmlAttribute("disp_desc")]
		public int DisplayDesc;

		[XmlAttribute("tab_order")]
		public int TabOrder;

		[XmlAttribute("text_style")]
		public int TextStyle;

		[XmlElement("specific")]
		public SboXmlFormItemSpecific Specific { get; set; }

		/// <summary>
		/// Enabled and Visible default to 1, so items are written enabled and visible unless
		/// cleared.
		/// </summary>
		[XmlAttribute("enabled")]
		public int Enabled = 1;

		[XmlAttribute("visible")]
		public int Visible = 1;

		[XmlArray("AutoManagedAttribute")]
		[XmlArrayItem("Attribute")]
		public List<SboXmlFormItemAutoManagedAttribute> AutoManagedAttribute = new List<SboXmlFormItemAutoManagedAttribute>();

		public SboXmlFormItem() { }

		public SboXmlFormItem(
			SboXmlFormItemAction parentAction
		) {
			this.ParentAction = parentAction;
			// The constructor appends the item to the action's Items list, so adding it again by
			// hand would list it twice.
			this.ParentAction.Items.Add(this);
		}

		#region ILocalizable Members

		[XmlIgnore]
		public string LocalizationKey { get; set; }

		[XmlIgnore]
		public string Caption {
			// Throws a NullReferenceException while Specific is unset.
			get { return this.Specific.Caption; }
			set { this.Specific.Caption = value; }
		}

		[XmlIgnore]
		public List<SboXmlMatrixColumn> Columns {
			// Valid only for matrix items: casts Specific to the matrix type and returns the
			// columns of its first column action. It throws when Specific is another type or when
			// there is no column action.
			get { return ((SboXmlFormMatrixSpecific)this.Specific).Columns[0].Columns; }
		}

		[XmlIgnore]
		public int LeftLocation {
			get { return this.Left; }
			set { this.Left = value; }
		}

		[XmlIgnore]
		public int TopLocation {
			get { return this.Top; }
			set { this.Top = value; }
		}
        #endregion
    }
}

/*
 * Describes a data table column for XML by its uid, numeric type and maximum length.
 */
using System;
using System.Xml.Serialization;

using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlDataTableColumn {

		[XmlAttribute("Uid")]
		public string Uid;

		[XmlAttribute("Type")]
		public int Type;

		[XmlAttribute("MaxLength")]
		public int MaxLength;

		public SboXmlDataTableColumn() {}

		public SboXmlDataTableColumn(string uid, int type, int maxLength) {
			this.Uid = uid;
			this.Type = type;
			this.MaxLength = maxLength;
		}

		/// <summary>
		/// Stores the enum's underlying integer, so this overload and the int overload produce
		/// identical attributes.
		/// </summary>
		public SboXmlDataTableColumn(string uid, SboDataTableColumnType type, int maxLength) {
			this.Uid = uid;
			this.Type = (int)type;
			this.MaxLength = maxLength;
		}
	}
}

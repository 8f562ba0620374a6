/*
 * Holds one data table row, written as a Cells element of Cell entries that starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlDataTableRow {

		[XmlArray("Cells")]
		[XmlArrayItem("Cell")]
		public List<SboXmlDataTableCell> Cells = new List<SboXmlDataTableCell>();
	}
}

/*
 * Holds one data table cell, pairing a column uid with its value as text.
 */
namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlDataTableCell {

		public string ColumnUid;
		public string Value;

		public SboXmlDataTableCell() { }

		public SboXmlDataTableCell(string columnUid, string value) {
			ColumnUid = columnUid;
			Value = value;
		}
	}
}

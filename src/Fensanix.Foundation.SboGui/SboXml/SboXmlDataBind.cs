/*
 * Describes how a form item or matrix column is bound, either to a table and alias or to a data
 * table column, for XML serialization.
 */
using System;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {

	public class SboXmlDataBind {

		[XmlAttribute("databound")]
		public int DataBound {
			// Derived on write: 0 when both table and alias are empty, otherwise 1; the empty
			// setter drops any value read from XML, and a data-table-only binding writes 0.
			get {
				if (String.IsNullOrEmpty(Table) && String.IsNullOrEmpty(Alias))
					return 0;
				else
					return 1;
			}
			set {
			}
		}

		[XmlAttribute("table")]
		public string Table { get; set; }

		[XmlAttribute("alias")]
		public string Alias { get; set; }

		/// DataTable
		[XmlElement("DataTable")]
		public SboXmlDataBindDataTable DataTable { get; set; }

		public SboXmlDataBind() {
		}

		public SboXmlDataBind(bool dataTable, string table, string alias) {
			// The data-table form puts table into UniqueId and alias into ColumnUID, leaving Table
			// and Alias null.
			if (dataTable) {
				this.DataTable = new SboXmlDataBindDataTable();
				DataTable.UniqueId = table;
				DataTable.ColumnUID = alias;
			} else {
				this.Table = table;
				this.Alias = alias;
			}
		}
	}
}

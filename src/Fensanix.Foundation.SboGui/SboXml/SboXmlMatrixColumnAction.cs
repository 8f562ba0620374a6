/*
 * Groups matrix columns under a type attribute, written as repeated column elements inside a
 * matrix item's columns array.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlMatrixColumnAction {
		[XmlIgnore] // requires .Net Framework 2.0
		public SboXmlFormItem Matrix;

		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlElement("column")]
		public List<SboXmlMatrixColumn> Columns = new List<SboXmlMatrixColumn>();

		public SboXmlMatrixColumnAction() {}

		public SboXmlMatrixColumnAction(
			SboXmlFormItem matrix,
			string type
		) {

			// The matrix's Specific must already be a SboXmlFormMatrixSpecific, or the cast
			// throws; the action is appended to its Columns before Type is set.
			this.Matrix = matrix;
			((SboXmlFormMatrixSpecific)this.Matrix.Specific).Columns.Add(this);

			this.Type = type;
		}
	}
}

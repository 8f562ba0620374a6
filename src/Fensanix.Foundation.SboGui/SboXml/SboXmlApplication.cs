/*
 * Root of a batch of form definitions, serialized as an Application element that holds a forms
 * array of form actions. Static helpers turn a string into this object graph and turn any object
 * back into XML text. Verify walks every form's item actions to check that item uids are unique
 * before the batch is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SboGui.SboXml {
	[XmlType("Application")]
	public class SboXmlApplication {

		public static SboXmlApplication ReadUTF16XML(string xmlString) {
			// The string is encoded as UTF-16 bytes and read back through a memory stream.
			System.IO.MemoryStream memReader = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(xmlString));

			XmlSerializer serializer = new XmlSerializer(typeof(SboXmlApplication));

			return (SboXmlApplication)serializer.Deserialize(memReader);
		}

		public static string WriteUTF16Xml(object obj) {
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// Mapping the empty prefix to the empty namespace stops the serializer from adding the
			// default xsi and xsd namespace declarations to the root element.
			ns.Add("", "");
			// A StringWriter reports UTF-16 as its encoding, so the XML declaration written names
			// utf-16.
			StringWriter stringWriter = new StringWriter();
			XmlSerializer xmlSer = new XmlSerializer(obj.GetType());
			xmlSer.Serialize(stringWriter, obj, ns);
			return stringWriter.ToString();
		}

		/// <summary>
		/// Collects the uid of every item under item actions of type "add" in all forms; items
		/// under other action types are not checked. It throws on the first uid seen twice, even
		/// across two different forms, and otherwise returns how many uids were collected, so two
		/// forms each adding items "1" and "2" throw on the second "1".
		/// </summary>
		public int Verify() {
			TordeniaSortedDictionary<string, object> uids = new TordeniaSortedDictionary<string, object>();
			foreach (SboXmlFormAction formAction in this.Forms) {
				foreach (SboXmlFormItemAction formItemAction in formAction.Form.Items) {
					if (formItemAction.Type == "add") {
						foreach (SboXmlFormItem sboXmlFormItem in formItemAction.Items) {
							if (uids.ContainsKey(sboXmlFormItem.Uid))
								throw new Exception("Item UID '" + sboXmlFormItem.Uid + "' is duplicated");

							uids.Add(sboXmlFormItem.Uid, null);
						}
					}
				}
			}

			return uids.Count;
		}
		[XmlArray("forms")]
		[XmlArrayItem("action")]
		public List<SboXmlFormAction> Forms = new List<SboXmlFormAction>();
	}
}

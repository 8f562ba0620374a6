/*
 * Adds to a labeled form item the check box control itself, found in the form's controls by the
 * item id given to the base constructor.
 */
using System.Xml.Serialization;


namespace Fensanix.Foundation.SboGui.Controls {
	public class FormCheckBox : FormLabeledItem {
		public SboCheckBox SboCheckBox;

		public FormCheckBox(SboForm form, string checkBoxId, string staticTextId, string localizationKey, string userDataSourceId) : base(form, checkBoxId, staticTextId, localizationKey, userDataSourceId) {
			SboCheckBox = form.Controls.Get<SboCheckBox>(ItemId);
		}
	}
}

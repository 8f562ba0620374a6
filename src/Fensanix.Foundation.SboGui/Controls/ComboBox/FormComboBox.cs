/*
 * Pairs a labelled form item, set up by the base class, with the combo box control found on the
 * form under that item id.
 */
namespace Fensanix.Foundation.SboGui.Controls.ComboBox
{
    public class FormComboBox : FormLabeledItem
    {
        public SboComboBox SboComboBox;

        public FormComboBox(SboForm form, string comboBoxId, string staticTextId, string localizationKey, string userDataSourceId) : 
            base(form,comboBoxId,staticTextId,localizationKey, userDataSourceId)
        {
            SboComboBox = form.Controls.Get<SboComboBox>(ItemId);
        }
    }
}

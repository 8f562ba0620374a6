using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls
{
    /// <remarks>
    /// wrapper object for sbo forms ease development
    /// </remarks>
    public class FormEditText : FormLabeledItem
    {       
        public SboEditText SboEditText;
        public SboChooseFromList ChooseFromList { get; set; }
        public string ChooseFromListId { get; private set; }

        /// <summary>
        /// Passing a null choose-from-list id is allowed; the shorter overload does exactly that.
        /// </summary>
        public FormEditText(SboForm form, string editTextId, string staticTextId, string localizationKey, string userDataSourceId, string chooseFromListId)
            : base(form, editTextId, staticTextId, localizationKey, userDataSourceId)            
        {
            ChooseFromListId = chooseFromListId;
            // The base constructor has already set ItemId, so the lookup can use it.
            SboEditText = form.Controls.Get<SboEditText>(ItemId);
        }

        public FormEditText(SboForm form, string editTextId, string staticTextId, string localizationKey, string userDatasourceId)
            : this(form, editTextId, staticTextId, localizationKey, userDatasourceId, null)
        {
        }

        /// <summary>
        /// An edit text bound to a user data source, with no static text beside it.
        /// </summary>
        public FormEditText(SboForm form, string editTextId, string userDataSourceId, string chooseFromListId = null)
            : this(form, editTextId, null, null, userDataSourceId, chooseFromListId)
        {
        }
    }
}

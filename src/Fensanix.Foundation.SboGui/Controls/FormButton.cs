namespace Fensanix.Foundation.SboGui.Controls
{
    /// <remarks>
    /// wrapper object for sbo forms ease development
    /// </remarks>
    public class FormButton : FormItem
    {
        /// <summary>
        /// Set once by the constructor from the form's control collection, but public and writable,
        /// so callers may replace it.
        /// </summary>
        public SboButton SboButton;

        public FormButton(SboForm form, string buttonId, string localizationKey = null)
            : base (buttonId)
        {
            // Get<T> casts to the requested type; a control of another type under this id would
            // fail here.
            SboButton = form.Controls.Get<SboButton>(ItemId);
            SboButton.LocalizationKey = localizationKey;            
        }        
    }
}

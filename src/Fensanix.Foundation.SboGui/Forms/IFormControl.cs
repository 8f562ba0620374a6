/*
 * Declares one method through which an implementer receives a FormHelper and a Windows Forms form.
 */
namespace Fensanix.Foundation.SboGui.Forms
{
    public interface IFormControl
    {
        void SetFormParameters(FormHelper formHelper, System.Windows.Forms.Form wrapperForm);
    }
}

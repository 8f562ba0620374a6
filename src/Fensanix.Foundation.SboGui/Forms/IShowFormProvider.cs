/*
 * Declares a handler matching the show-user-form event signature and a method that builds a Form
 * from a BaseUserControl.
 */
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;
namespace Fensanix.Foundation.SboGui.Forms
{
    public interface IShowFormProvider
    {
        void ShowUserForm(object sender, SboShowUserFormEventArgs e);
        
        Form CreateForm(BaseUserControl userControl);
    }
}

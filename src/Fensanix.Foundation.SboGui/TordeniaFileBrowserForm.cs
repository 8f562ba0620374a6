using System.Threading;
using System.Windows.Forms;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// The file-open dialog of the add-on's forms. The dialog needs a single-threaded apartment, which the
    /// add-on's event threads are not, so ShowDialog opens it on a thread of its own and waits for it.
    /// FileName stays empty when the user cancels.
    /// </summary>
    public class TordeniaFileBrowserForm
    {
        private readonly string m_filter;

        public TordeniaFileBrowserForm(string filter)
        {
            m_filter = filter;
            FileName = string.Empty;
        }

        public string FileName { get; private set; }

        public DialogResult ShowDialog()
        {
            DialogResult result = DialogResult.Cancel;
            Thread thread = new Thread(() =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = m_filter;
                    result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        FileName = dialog.FileName;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return result;
        }
    }
}

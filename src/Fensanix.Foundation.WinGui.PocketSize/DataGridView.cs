#region

using System.Windows.Forms;

#endregion

namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// WinGui DataGridView for pocket-size platforms.
    /// </summary>       
    internal class DataGridView : WinGui.DataGridView
    {
        /// <summary>
        /// Constructor for WinGui DataGridView.
        /// </summary>
        public DataGridView()
        {
        }
    }
}

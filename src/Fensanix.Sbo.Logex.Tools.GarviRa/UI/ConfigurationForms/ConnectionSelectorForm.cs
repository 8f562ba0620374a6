/*
 * Lists the aliases of the given connections in a drop-down and returns the chosen alias as text
 * after Ok closes the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    public partial class ConnectionSelectorForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        public ConnectionSelectorForm(List<SboConnectionConfiguration> connections)
        {
            InitializeComponent();

            // Only aliases are kept, so callers must map the returned alias back to its
            // configuration.
            this.cmbConnections.Items.AddRange(connections.Select(x => x.Alias).ToArray());

            if (this.cmbConnections.Items.Count > 0)
            {
                // Preselecting the first alias lets an untouched Ok still return one.
                this.cmbConnections.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets the selected connection.
        /// </summary>
        /// <returns>
        /// Connection alias
        /// </returns>
        internal string SelectedConnection()
        {
            return this.cmbConnections.Text;
        }
    }
}

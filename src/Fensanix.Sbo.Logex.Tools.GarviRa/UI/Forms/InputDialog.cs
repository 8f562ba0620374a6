using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms
{    
    /// <summary>
    /// Input dialog for a name and value.
    /// </summary>
    public partial class InputDialog : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputDialog"/> class.
        /// </summary>
        public InputDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get { return this.txtValue.Text; }
            set { this.txtValue.Text = value; }
        }

        /// <summary>
        /// A simple dialog for getting inputs - name and value.
        /// </summary>
        /// <param name="owner">
        /// The owner.
        /// </param>
        /// <param name="inputName">
        /// Name of the input.
        /// </param>
        /// <returns>
        /// A <see cref="DialogResult"/> containing the result of the input.
        /// </returns>
        public DialogResult ShowDialog(IWin32Window owner, string inputName)
        {
            // Set the label before measuring, because the fit below reads both panels' preferred
            // sizes. The width is the wider of the two panels and the height is the two stacked.
            this.lblName.Text = inputName;

            /* fit window according to controls */
            SetClientSize(new Size(Math.Max(layData.PreferredSize.Width, layButtons.PreferredSize.Width), layData.PreferredSize.Height + layButtons.PreferredSize.Height));

            return this.ShowDialog(this.Owner);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                // Focus the value box each time the dialog becomes visible, so the user can type
                // straight away.
                this.ActiveControl = this.txtValue;
            }

            base.OnVisibleChanged(e);
        }
    }
}

using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Fensanix.Foundation.WinGui.PocketSize.Properties;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Class containing the quantity and uom with minus and plus buttons
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class QuantityProvider : Foundation.WinGui.PocketSize.QuantityProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantityProvider"/> class. 
        /// </summary>
        public QuantityProvider()
        {
            InitializeComponent();

            // m_txtQuantity and the other controls are inherited. The base constructor has already
            // run, so they exist at this point.
            m_focusControl = m_txtQuantity;

            // Tags start at counter 0, as "edtCounter0" and "lblCounter0", until SetTag is called
            // again.
            SetTag(0);
        }

        /// <summary>
        /// Set the counter for the current instance
        /// </summary>
        /// <param name="counter">The counter value</param>
        public void SetCounter(int counter)
        {
            // Appends to the current names instead of replacing them: calling with 1 and then 2
            // leaves each name ending in "12". Tags are not changed here.
            string counterString = counter.ToString();

            m_btnMinus.Name += counterString;
            m_btnPlus.Name += counterString;
            m_txtQuantity.Name += counterString;
            m_lblQuantityUom.Name += counterString;
        }

        internal void SetTag(int counter)
        {
            // Unlike SetCounter, this overwrites: counter 5 gives "edtCounter5" and "lblCounter5".
            m_txtQuantity.Tag = "edtCounter" + counter.ToString();
            m_lblQuantityUom.Tag = "lblCounter" + counter.ToString();                                     
        }        

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}

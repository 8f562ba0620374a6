using System.ComponentModel;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class QuantityProvider : Fensanix.Foundation.WinGui.TouchScreen.QuantityProvider
    {
        private System.ComponentModel.IContainer components;

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public QuantityProvider()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The quantity text box receives focus for this control.
            m_focusControl = m_txtQuantity;

            // Default tags "edtCounter0" and "lblCounter0" stay until SetTag is called with
            // another number.
            SetTag(0);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Appends to the existing names rather than replacing them. For example, a name "X" with
        /// counter 2 becomes "X2", and a second call with 2 makes it "X22".
        /// </summary>
        public void SetCounter(int counter)
        {
            string strCounter = counter.ToString();
            m_btnMinus.Name = m_btnMinus.Name + strCounter;
            m_btnPlus.Name = m_btnPlus.Name + strCounter;
            m_txtQuantity.Name = m_txtQuantity.Name + strCounter;
            m_lblQuantityUom.Name = m_lblQuantityUom.Name + strCounter;
        }
        #endregion

        /// <summary>
        /// Replaces both tags on every call, so repeated calls do not build up the way SetCounter
        /// names do.
        /// </summary>
        internal void SetTag(int counter)
        {
            m_txtQuantity.Tag = "edtCounter" + counter.ToString();
            m_lblQuantityUom.Tag = "lblCounter" + counter.ToString();

        }


        #region Windows.Forms Designer code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
		#endregion
		#endregion
	}
}

#region

using System;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	/// <summary> This class represents a component that is used to visualize PO in Reception screen. </summary>
	public partial class POVisualizer : VisualizerBase
	{
	    #region Constructor & Initialization
	    
        /// <summary>
        /// Initializes a new instance of the <see cref="POVisualizer" /> class.
        /// </summary>
		public POVisualizer()
		{
		}
        
        /// <summary>
        /// Provides logic that can be used to further initialize <see cref="VisualizerBase" />.
        /// </summary>
		protected override void  Init()
		{
			// Labels are created here rather than in the constructor, so every property setter
			// below needs Init to have run first, or the label fields are still null.
			InitializeComponent();
		}
		
		#endregion

		#region Properties

        private string m_docObjType;

        /// <summary>
        /// Gets or sets the type of the received document.
        /// </summary>
        public string DocObjType
        {
            get
            {
                return this.m_docObjType;
            }
            set
            {
                this.m_docObjType = value;
                // Each of the three description setters rebuilds the whole label, so they can be
                // set in any order, and the text stays partial until all three are set.
                LoadLabelText();
            }
        }

        private int m_docNum;

        /// <summary>
        /// Gets or sets the number of the received document.
        /// </summary>
        public int DocNum
        {
            get
            {
                return this.m_docNum;
            }
            set
            {
                m_docNum = value;
                LoadLabelText();
            }
        }

        private string m_supplierName;

        /// <summary>
        /// Gets or sets the name of the supplier from received document.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return this.m_supplierName;
            }
            set
            {
                this.m_supplierName = value;
                LoadLabelText();
            }
        }

        private string m_poReference;

        /// <summary>
        /// Gets or sets the PO reference from received document (PO).
        /// </summary>
        public string POReference
        {
            get
            {
                return this.m_poReference;
            }
            set
            {
                this.m_poReference = value;
                LoadPoRefText();
            }
        }

        /// <summary>
        /// Gets or sets the supplier line ref.
        /// </summary>
        /// <value>
        /// The supplier line ref.
        /// </value>
        public string SupplierLineRef
        {
            // There is no backing field; the label text itself holds the value.
            get { return m_lblLineRef.Text; }
            set
            {
                m_lblLineRef.Text = value;
                // Hidden when null or empty; the label is docked to the bottom, so hiding it frees
                // its 17 px strip.
                m_lblLineRef.Visible = !String.IsNullOrEmpty(value);
            }
        }

        #endregion

        #region Methods
	    
        /// <summary>
        /// Loads the label text.
        /// </summary>
		protected override void LoadLabelText()
		{
            // With DocObjType "PO", DocNum 1234 and SupplierName "Supplier", this gives "PO 1234 -
            // Supplier"; a null string shows as empty.
            m_lblPODescription.Text = String.Format("{0} {1} - {2}", m_docObjType, m_docNum, m_supplierName);
		}

        private void LoadPoRefText()
        {
            m_lblPORef.Text = m_poReference;
            // Same rule as the line reference: no reference means no visible label.
            m_lblPORef.Visible = !String.IsNullOrEmpty(m_poReference);
        }
        
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Picking
{
    /// <summary>
    /// Visualizer for displaying pick-up list in the top in TextBox
    /// </summary>
    public class PickListVisualizer : VisualizerBase
    {
        #region private fields

        /// <summary>
        /// Customer name of selected pick-up list
        /// </summary>
        private string m_customerName;

        /// <summary>
        /// Delivery address of selected pick-up list
        /// </summary>
        private string m_customerDeliveryAddress;

        /// <summary>
        /// Doc entry of the selected pick-up list
        /// </summary>
        private int m_pickListNumber;

        /// <summary>
        /// Warehouse defined "Pick/Pack Remarks" from the related Pick-List
        /// </summary>
        private string m_pickPackRemarks;

        /// <summary>
        /// Name of the warehouse to MOVE the picked transfer request to.
        /// </summary>
        private string m_moveToWarehouseName;

        #endregion

        /// <summary>
        /// Designer made instances
        /// </summary>
        #region Designer made instances

        /// <summary>
        /// <see cref="System.ComponentModel.IContainer"/>
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblPickListDescription", false)]
        private TransparentStyledLabel m_lblPickListDescription;

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblPickListNumber", false)]
        private TransparentStyledLabel m_lblPickListNumber;

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblPickPackRemarks", false)]
        private TransparentStyledLabel m_lblPickPackRemarks;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PickListVisualizer"/> class.
        /// </summary>
        public PickListVisualizer()
        {
        }

        /// <summary>
        /// Initializes this <see cref="VisualizerBase"/> object
        /// </summary>
        protected override void Init()
        {
            // The labels are created here, and every property setter writes to them, so no
            // property may be set before Init has run.
            this.InitializeComponent();
        }

        #region public properties

        /// <summary>
        /// Gets or sets Customer name
        /// </summary>
        public string CustomerName
        {
            get 
            { 
                return m_customerName; 
            }
            set 
            { 
                m_customerName = value;
                // Each setter rebuilds all three labels. While a row is being mapped, the fields
                // not yet assigned still hold their earlier values.
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets Pick/Pack Remarks from the related Pick-List.
        /// </summary>
        public string PickPackRemarks
        {
            get
            {
                return m_pickPackRemarks;
            }
            set
            {
                m_pickPackRemarks = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets Customer delivery address
        /// </summary>
        public string CustomerDeliveryAddress
        {
            get 
            { 
                return m_customerDeliveryAddress; 
            }
            set 
            { 
                m_customerDeliveryAddress = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Name of the warehouse to MOVE the picked transfer request to.
        /// </summary>
        public string MoveToWarehouseName
        {
            get
            {
                return m_moveToWarehouseName;
            }
            set
            {
                m_moveToWarehouseName = value;
                this.LoadLabelText();
            }
        }


        /// <summary>
        /// Gets or sets Doc entry of the selected pick-up list.
        /// </summary>
        public int PickListNumber
        {
            get 
            { 
                return m_pickListNumber; 
            }
            set 
            { 
                m_pickListNumber = value;
                this.LoadLabelText();
            }
        }

        #endregion

        /// <summary>
        /// Loads the label text.
        /// </summary>
        protected override void LoadLabelText()
        {
            // A move-to warehouse marks a transfer request. That row shows the target warehouse
            // instead of the customer and delivery address.
            if (string.IsNullOrEmpty(m_moveToWarehouseName))
            {
                // Multi-line addresses become one line. "Street 1\r\rTown" becomes "Street 1, ,
                // Town", then "Street 1, Town". Only one pass is made, so three "\r" in a row
                // still leave ", , ". A "\n" is kept as is.
                m_lblPickListDescription.Text =
                    m_customerName + " - " +
                    (m_customerDeliveryAddress ?? string.Empty).Replace("\r", ", ").Replace(", , ", ", ");
            }
            else
            {
                // For example "Main WH - Acme", or just "Main WH" when no customer name is set.
                m_lblPickListDescription.Text =
                    m_moveToWarehouseName + (String.IsNullOrEmpty(m_customerName) ? "" : " - " + m_customerName);
            }

            // display the doc entry of the PackingList.
            m_lblPickListNumber.Text = m_pickListNumber.ToString();

            //If the Pick/Pack Remarks is not set from Warehouse settings, then display a empty string
            if (string.IsNullOrEmpty(m_pickPackRemarks))
            {
                // The label is cleared so that the designer placeholder text is never shown for a
                // list without remarks.
                m_lblPickPackRemarks.Text = string.Empty;
            }
            else
            {
                //...(re)apply formatting after receiving data
                m_lblPickPackRemarks.Text = m_pickPackRemarks.Replace("\r", ", ").Replace(", , ", ", ");
            }
        }

        /// <summary>
        /// Releases resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the labels are disposed as child
            // controls by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblPickListDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblPickListNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblPickPackRemarks = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblPickListDescription
            // 
            this.m_lblPickListDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPickListDescription.LocalizationKey = null;
            this.m_lblPickListDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblPickListDescription.Name = "m_lblPickListDescription";
            this.m_lblPickListDescription.Size = new System.Drawing.Size(778, 53);
            this.m_lblPickListDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WrapMinFontSize2;
            this.m_lblPickListDescription.TabIndex = 1;
            this.m_lblPickListDescription.Text = "Customer name - Customer address";
            this.m_lblPickListDescription.UseMnemonic = false;
            // 
            // m_lblPickListNumber
            // 
            this.m_lblPickListNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPickListNumber.LocalizationKey = null;
            this.m_lblPickListNumber.Location = new System.Drawing.Point(774, 0);
            this.m_lblPickListNumber.Name = "m_lblPickListNumber";
            this.m_lblPickListNumber.Size = new System.Drawing.Size(186, 25);
            this.m_lblPickListNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WrapMinFontSize8;
            this.m_lblPickListNumber.TabIndex = 1;
            this.m_lblPickListNumber.Text = "1234567890";
            this.m_lblPickListNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblPickListNumber.UseMnemonic = false;
            // 
            // m_lblPickPackRemarks
            // 
            this.m_lblPickPackRemarks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPickPackRemarks.LocalizationKey = null;
            this.m_lblPickPackRemarks.Location = new System.Drawing.Point(0, 58);
            this.m_lblPickPackRemarks.Name = "m_lblPickPackRemarks";
            this.m_lblPickPackRemarks.Size = new System.Drawing.Size(960, 36);
            this.m_lblPickPackRemarks.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WrapMinFontSize2;
            this.m_lblPickPackRemarks.TabIndex = 1;
            this.m_lblPickPackRemarks.Text = "This is the place where pick and/or pack remarks will be shown";
            this.m_lblPickPackRemarks.UseMnemonic = false;
            // 
            // PickListVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblPickListNumber);
            this.Controls.Add(this.m_lblPickPackRemarks);
            this.Controls.Add(this.m_lblPickListDescription);
            this.Name = "PickListVisualizer";
            this.Size = new System.Drawing.Size(960, 89);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

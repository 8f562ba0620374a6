/*
 * Shows one shipping unit as three text areas: the SSCC (optionally under a master SSCC), the
 * storage location and the customer. Each public setter stores its value in a backing field and
 * then rebuilds the labels that depend on it. SSCC and MasterSSCC share SetSSCC, and CardCode and
 * CardName share LoadLabelText, so each pair can be assigned in either order. InitializeComponent,
 * run from Init, places the main labels in a panel filling the first row of a two-row table, with
 * the small sub-SSCC label in the second row.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;
using static Fensanix.Foundation.Globalization.Localizer;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    /// <summary>
    /// Visualizer used for ShippingSSCC workflow
    /// </summary>
    public class SSCCVisualizerShipping : VisualizerBase
    {
        /// <summary>
        /// SetSSCC reads both of these fields together, so each setter writes its field before
        /// redrawing.
        /// </summary>
        private string m_sscc;
        private string m_masterSscc;
        private string m_storageLocationCode;
        private string m_cardCode;
        private string m_cardName;

        /// <summary>
        /// Ctor
        /// </summary>
        public SSCCVisualizerShipping()
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the SSCC.
        /// </summary>
        /// <value>The SSCC.</value>
        public string SSCC
        {
            get { return m_sscc; }
            set
            {
                m_sscc = value;
                // The SSCC is redrawn on every assignment, so the last assignment of either SSCC
                // or MasterSSCC settles the display.
                this.SetSSCC();
            }
        }

        /// <summary>
        /// Gets or sets the master SSCC.
        /// </summary>
        /// <value>The master SSCC.</value>
        public string MasterSSCC
        {
            get { return m_masterSscc; }
            set
            {
                m_masterSscc = value;
                this.SetSSCC();
            }
        }

        /// <summary>
        /// With a master SSCC, the main label shows the master and the sub label shows this SSCC.
        /// For example, master "A" and SSCC "B" give main "A" and a visible sub "B". Without a
        /// master, the main label shows this SSCC, or the localized LBL_TEXT_NOT_YET_COMPLETED text
        /// in parentheses when the SSCC is null or empty.
        /// </summary>
        private void SetSSCC()
        {
            if (!string.IsNullOrEmpty(m_masterSscc))
            {
                this.m_lblSSCCDescription.Text = m_masterSscc;
                //Sub SSCC label
                this.m_lblSubSSCC.Text = m_sscc;
                this.m_lblSubSSCC.Visible = true;
            }
            else
            {
                // The sub label is hidden here so that a value left by an earlier master
                // assignment is not still shown.
                this.m_lblSubSSCC.Visible = false;
                if (string.IsNullOrEmpty(m_sscc))
                {
                    this.m_lblSSCCDescription.Text = "(" + GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_NOT_YET_COMPLETED") + ")";
                }
                else
                {
                    this.m_lblSSCCDescription.Text = m_sscc;
                }
            }
        }

        /// <summary>
        /// Gets or sets the storage location code.
        /// </summary>
        /// <value>The storage location code.</value>
        public string StorageLocationCode
        {
            get { return m_storageLocationCode; }
            set
            {
                m_storageLocationCode = value;
                // The location label takes the value exactly as given, with no placeholder for
                // null or empty.
                this.m_lblLocation.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the card.
        /// </summary>
        /// <value>The name of the card.</value>
        public string CardName
        {
            get { return m_cardName; }
            set
            {
                m_cardName = value;
                this.LoadLabelText();
            }
        }
        
        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>The card code.</value>
        public string CardCode
        {
            get { return m_cardCode; }
            set
            {
                m_cardCode = value;
                this.LoadLabelText();
            }
        }

        #region Visualizer methods

        /// <summary>
        /// Loads the text of the label.
        /// </summary>
        protected override void LoadLabelText()
        {
            // The customer text is rebuilt from scratch on each call, so repeated assignments
            // never pile up suffixes. Code "C1" with name "Acme" gives "C1 - Acme". With an empty
            // name it gives just "C1".
            this.m_lblCustomer.Text = m_cardCode;
            
            if (!string.IsNullOrEmpty(m_cardName))
            {
                this.m_lblCustomer.Text += " - " + m_cardName;
            }
        }
        #endregion

        #region Designer

        private IContainer components = null;

        [ControlCustomizationAttribute("lblSSCCDescription", false)]
        private TransparentStyledLabel m_lblSSCCDescription;

        [ControlCustomizationAttribute("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;

        [ControlCustomizationAttribute("lblCustomer", false)]
        private TransparentStyledLabel m_lblCustomer;

        /// <summary>
        /// The table's first row takes all remaining height for m_pnl, and the second row is sized
        /// to the sub-SSCC label.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tlp;
        private System.Windows.Forms.Panel m_pnl;

        [ControlCustomizationAttribute("lblSubSSCC", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblSubSSCC;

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

            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSSCCDescription = new TransparentStyledLabel();
            this.m_lblLocation = new TransparentStyledLabel();
            this.m_lblCustomer = new TransparentStyledLabel();
			this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
			this.m_pnl = new System.Windows.Forms.Panel();
			this.m_lblSubSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_tlp.SuspendLayout();
			this.m_pnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblSSCCDescription
			// 
			this.m_lblSSCCDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_lblSSCCDescription.LocalizationKey = null;
			this.m_lblSSCCDescription.Location = new System.Drawing.Point(0, 39);
			this.m_lblSSCCDescription.Name = "m_lblSSCCDescription";
			this.m_lblSSCCDescription.Size = new System.Drawing.Size(150, 19);
			this.m_lblSSCCDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Font_Verdana_Size_18_25_Bold;
			this.m_lblSSCCDescription.TabIndex = 1;
			this.m_lblSSCCDescription.Text = "SSCC";
			this.m_lblSSCCDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblSSCCDescription.UseMnemonic = false;
			// 
			// m_lblLocation
			// 
			this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblLocation.LocalizationKey = null;
			this.m_lblLocation.Location = new System.Drawing.Point(-2, -2);
			this.m_lblLocation.Name = "m_lblLocation";
			this.m_lblLocation.Size = new System.Drawing.Size(150, 19);
			this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Font_Verdana_Size_10_Bold;
			this.m_lblLocation.TabIndex = 2;
			this.m_lblLocation.Text = "Location";
			this.m_lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblLocation.UseMnemonic = false;
			// 
			// m_lblCustomer
			// 
			this.m_lblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblCustomer.LocalizationKey = null;
			this.m_lblCustomer.Location = new System.Drawing.Point(-3, 12);
			this.m_lblCustomer.Name = "m_lblCustomer";
			this.m_lblCustomer.Size = new System.Drawing.Size(150, 38);
			this.m_lblCustomer.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Font_Verdana_Size_14_Bold;
			this.m_lblCustomer.TabIndex = 2;
			this.m_lblCustomer.Text = "C000002 - Customer AZERTYUIOP AZERTYUIOP";
			this.m_lblCustomer.UseMnemonic = false;
			// 
			// m_tlp
			// 
			this.m_tlp.ColumnCount = 1;
			this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlp.Controls.Add(this.m_pnl, 0, 0);
			this.m_tlp.Controls.Add(this.m_lblSubSSCC, 0, 1);
			this.m_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tlp.Location = new System.Drawing.Point(0, 0);
			this.m_tlp.Name = "m_tlp";
			this.m_tlp.RowCount = 2;
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlp.Size = new System.Drawing.Size(150, 72);
			this.m_tlp.TabIndex = 3;
			// 
			// m_pnl
			// 
			this.m_pnl.Controls.Add(this.m_lblCustomer);
			this.m_pnl.Controls.Add(this.m_lblSSCCDescription);
			this.m_pnl.Controls.Add(this.m_lblLocation);
			this.m_pnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnl.Location = new System.Drawing.Point(0, 0);
			this.m_pnl.Margin = new System.Windows.Forms.Padding(0);
			this.m_pnl.Name = "m_pnl";
			this.m_pnl.Size = new System.Drawing.Size(150, 56);
			this.m_pnl.TabIndex = 0;
			// 
			// m_lblSubSSCC
			// 
			this.m_lblSubSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_lblSubSSCC.LocalizationKey = null;
			this.m_lblSubSSCC.Location = new System.Drawing.Point(0, 56);
			this.m_lblSubSSCC.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblSubSSCC.Name = "m_lblSubSSCC";
			this.m_lblSubSSCC.Size = new System.Drawing.Size(150, 16);
			this.m_lblSubSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Font_Verdana_Size_9_Bold;
			this.m_lblSubSSCC.TabIndex = 1;
			this.m_lblSubSSCC.Text = "SSCC";
			this.m_lblSubSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_lblSubSSCC.UseMnemonic = false;
			this.m_lblSubSSCC.Visible = false;
			// 
			// SSCCVisualizerShipping
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlp);
			this.Name = "SSCCVisualizerShipping";
			this.Size = new System.Drawing.Size(150, 72);
			this.m_tlp.ResumeLayout(false);
			this.m_pnl.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion
    }
}

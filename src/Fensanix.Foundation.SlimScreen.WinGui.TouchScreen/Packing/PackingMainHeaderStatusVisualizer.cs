/*
 * Shows a packing header on a touch screen: document numbers, customer, ship-to address, one or
 * two SSCC codes with captions, pick-pack remarks and an optional shipping-type picker. Most
 * setters store a field and call LoadLabelText, which rewrites every label from the fields in one
 * pass. The remarks label is the exception and is written directly. The shipping-type list and any
 * selection wait in fields until SetShippingTypeComboBox runs, which happens once on Load and
 * afterwards only on an explicit call. Tapping non-empty remarks raises RemarksClicked.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Panel = System.Windows.Forms.Panel;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
	public class PackingMainHeaderStatusVisualizer : StatusVisualizer
	{
		public delegate void RemarksClickedEventHandler(object sender, EventArgs e);

		private string m_docNums;

		private string m_customerName;

		private string m_shipToAddress;

		private string m_sscc;

		private string m_masterSSCC;

		private string m_ssccLabelText;

		private string m_masterSSCCLabelText;

		private string m_pickPackRemarks;

		private string m_shippingTypeLabelText;

		/// <summary>
		/// Maps shipping-type keys to display names. The combo box lists the values in enumeration
		/// order, and the SelectedShippingType getter maps the chosen text back to a key.
		/// </summary>
		private TordeniaDictionary<int, string> m_listOfShippingTypes;

		/// <summary>
		/// Pending selection that only SetShippingTypeComboBox reads. The SelectedShippingType
		/// getter ignores this field and reads the combo box instead.
		/// </summary>
		private int? m_selectedShippingType;

		/// <summary>
		/// Set once by the Load handler and never cleared. It lets SetShippingTypeComboBox run.
		/// </summary>
		private bool m_isVisualizerAlreadyLoaded;

		private IContainer components;

		[ControlCustomization("lblShipToAddress", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblShipToAddress;

		[ControlCustomization("lbDocNums", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lbDocNums;

		[ControlCustomization("lblCustomerName", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblCustomerName;

		[ControlCustomization("lblSSCC_LBL", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCC_LBL;

		[ControlCustomization("lblSSCC", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCC;

		private Fensanix.Foundation.WinGui.PictureBox pictureBox1;

		[ControlCustomization("lblPickPackRemarks", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblPickPackRemarks;

		[ControlCustomization("lblSeparator", false)]
		private System.Windows.Forms.Label m_lblSeparator;

		[ControlCustomization("lblSeparatorMaster", false)]
		private System.Windows.Forms.Label m_lblSeparatorMaster;

		[ControlCustomization("lblMasterSSCC", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMasterSSCC;

		[ControlCustomization("lblMasterSSCC_LBL", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMasterSSCC_LBL;

		private TableLayoutPanel m_tlp;

		private Panel m_pnlSSCC;

		private Panel m_pnlMasterSSCC;

		[ControlCustomization("lblShippingType", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblShippingType;

		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbShippingType;

		[ControlCustomization("lblSeparatorShippingType", false)]
		private System.Windows.Forms.Label m_lblSeparatorShippingType;

		/// <summary>
		/// Write-only. The numbers are turned into text at once, so only the joined string is kept.
		/// </summary>
		public Collection<int> DocNums
		{
			set
			{
				// Joins the numbers with ", ", e.g. {12, 15, 20} gives "12, 15, 20". Null or an
				// empty collection gives "".
				string text = "";
				string separator = "";
				if (value != null)
				{
					foreach (int item in value)
					{
						text += separator;
						text += item;
						separator = ", ";
					}
				}
				m_docNums = text;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Every setter that calls LoadLabelText redraws all labels, so the order in which setters
		/// are called does not change the final display.
		/// </summary>
		public string SSCC
		{
			get
			{
				return m_sscc;
			}
			set
			{
				m_sscc = value;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Whether this is null or empty decides which SSCC row layout LoadLabelText uses.
		/// </summary>
		public string MasterSSCC
		{
			get
			{
				return m_masterSSCC;
			}
			set
			{
				m_masterSSCC = value;
				LoadLabelText();
			}
		}

		public string PickPackRemarks
		{
			get
			{
				return m_pickPackRemarks;
			}
			set
			{
				m_pickPackRemarks = value;
				// Set directly because LoadLabelText does not update the remarks label.
				m_lblPickPackRemarks.Text = m_pickPackRemarks;
			}
		}

		public string SSCCLabelText
		{
			get
			{
				return m_ssccLabelText;
			}
			set
			{
				m_ssccLabelText = value;
				LoadLabelText();
			}
		}

		public string MasterSSCCLabelText
		{
			get
			{
				return m_masterSSCCLabelText;
			}
			set
			{
				m_masterSSCCLabelText = value;
				LoadLabelText();
			}
		}

		public string CustomerName
		{
			get
			{
				return m_customerName;
			}
			set
			{
				m_customerName = value;
				LoadLabelText();
			}
		}

		public string ShipToAddress
		{
			get
			{
				return m_shipToAddress;
			}
			set
			{
				m_shipToAddress = value;
				LoadLabelText();
			}
		}

		public string ShippingTypeLabelText
		{
			get
			{
				return m_shippingTypeLabelText;
			}
			set
			{
				m_shippingTypeLabelText = value;
				LoadLabelText();
			}
		}

		public TordeniaDictionary<int, string> ListOfShippingTypes
		{
			set
			{
				// Not shown until SetShippingTypeComboBox runs.
				m_listOfShippingTypes = value;
			}
		}

		public int? SelectedShippingType
		{
			get
			{
				// Maps the selected text back to its key by comparing display values. If two types
				// share a name, the first one in enumeration order is returned. Returns null when
				// the list is empty or nothing is selected.
				if (m_listOfShippingTypes != null && m_listOfShippingTypes.Count > 0 && m_cmbShippingType.SelectedIndex >= 0)
				{
					foreach (KeyValuePair<int, string> listOfShippingType in m_listOfShippingTypes)
					{
						// Compares with ordinal string equality against the item's ToString. This
						// works because the items are the dictionary's own value strings.
						if (listOfShippingType.Value == m_cmbShippingType.SelectedItem.ToString())
						{
							return listOfShippingType.Key;
						}
					}
				}
				return null;
			}
			set
			{
				// Only stored here. The combo box picks it up when SetShippingTypeComboBox next
				// runs.
				m_selectedShippingType = value;
			}
		}

		public event RemarksClickedEventHandler RemarksClicked;

		/// <summary>
		/// Copies nothing and checks the delegate for null before invoking. Subclasses can override
		/// this to intercept the event.
		/// </summary>
		protected virtual void OnRemarksClicked(EventArgs e)
		{
			if (this.RemarksClicked != null)
			{
				this.RemarksClicked(this, e);
			}
		}

		public PackingMainHeaderStatusVisualizer()
		{
		}

		/// <summary>
		/// The child controls are created here, not in the constructor. The setters that touch
		/// labels would throw on null fields if used before Init.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds all header text from the fields on every call. For example, SSCC "A" with a
		/// null master puts "A" and the SSCC caption in row 0 and blanks row 1. Adding master "M"
		/// moves "A" to row 1 and puts "M" under the master caption. Row index 1 must stay the SSCC
		/// panel's row in m_tlp.
		/// </summary>
		protected override void LoadLabelText()
		{
			m_lblShipToAddress.Text = m_shipToAddress;
			m_lblCustomerName.Text = m_customerName;
			m_lbDocNums.Text = m_docNums;
			m_lblShippingType.Text = m_shippingTypeLabelText;
			// With no master code, the current code is shown in the master row (row 0) and row 1
			// is collapsed to zero height, so a single code always takes the top slot.
			if (string.IsNullOrEmpty(m_masterSSCC))
			{
				m_lblMasterSSCC.Text = m_sscc;
				m_lblMasterSSCC_LBL.Text = m_ssccLabelText;
				m_lblSSCC.Text = "";
				m_lblSSCC_LBL.Text = "";
				m_tlp.RowStyles[1].Height = 0f;
			}
			else
			{
				m_lblSSCC.Text = m_sscc;
				m_lblSSCC_LBL.Text = m_ssccLabelText;
				m_lblMasterSSCC.Text = m_masterSSCC;
				m_lblMasterSSCC_LBL.Text = m_masterSSCCLabelText;
				// Restores the 24-pixel height that row 1 has at design time.
				m_tlp.RowStyles[1].Height = 24f;
			}
		}

		/// <summary>
		/// Wired to the remarks label's Click in InitializeComponent.
		/// </summary>
		private void m_lblPickPackRemarks_Click(object sender, EventArgs e)
		{
			// Tapping an empty remarks label raises no event.
			if (!string.IsNullOrEmpty(m_pickPackRemarks))
			{
				OnRemarksClicked(new EventArgs());
			}
		}

		/// <summary>
		/// Wired to this control's Load event in InitializeComponent. The flag must be set before
		/// the call, or SetShippingTypeComboBox would do nothing.
		/// </summary>
		private void PackingMainHeaderStatusVisualizer_Load(object sender, EventArgs e)
		{
			m_isVisualizerAlreadyLoaded = true;
			SetShippingTypeComboBox();
		}

		public void SetShippingTypeComboBox()
		{
			// Does nothing until Load has fired. Load calls it once, so a list and selection set
			// before that are applied then. Later changes need an explicit call.
			if (m_isVisualizerAlreadyLoaded)
			{
				// Clearing first keeps repeated calls from adding duplicate items.
				m_cmbShippingType.Items.Clear();
				if (m_listOfShippingTypes != null && m_listOfShippingTypes.Count > 0)
				{
					m_cmbShippingType.Visible = true;
					m_lblShippingType.Visible = true;
					m_lblSeparatorShippingType.Visible = true;
					// Copies the values into an array so they are added in one AddRange, in the
					// same order the getter enumerates them.
					string[] array = new string[m_listOfShippingTypes.Count];
					m_listOfShippingTypes.Values.CopyTo(array, 0);
					m_cmbShippingType.Items.AddRange(array);
					if (m_selectedShippingType.HasValue && m_listOfShippingTypes.ContainsKey(m_selectedShippingType.Value))
					{
						// Selection is by display string. The combo box finds the matching item
						// among those just added.
						m_cmbShippingType.SelectedItem = m_listOfShippingTypes[m_selectedShippingType.Value];
					}
					else
					{
						// A stored key that is not in the list falls back to the first entry.
						m_cmbShippingType.SelectedIndex = 0;
					}
				}
				else
				{
					// With no list, the label, combo box and separator are hidden together, and
					// the SelectedShippingType getter returns null.
					m_cmbShippingType.Visible = false;
					m_lblShippingType.Visible = false;
					m_lblSeparatorShippingType.Visible = false;
				}
			}
		}

		/// <summary>
		/// The components container is disposed only when it exists. base.Dispose always runs last.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the header at 960x160. m_tlp has one column and three rows: row 0 is the master
		/// panel (32 px), row 1 is the SSCC panel (24 px) and row 2 is the remarks label, which
		/// fills the rest. The remarks label is hooked to Click and the control to Load. Each
		/// SetChildIndex call moves its control to the front of the z-order, so the shipping-type
		/// separator ends up frontmost. Layout is suspended on all containers until the end, then
		/// resumed without forcing a relayout.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblShipToAddress = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lbDocNums = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblCustomerName = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblSSCC_LBL = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.pictureBox1 = new Fensanix.Foundation.WinGui.PictureBox();
			this.m_lblPickPackRemarks = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblSeparator = new System.Windows.Forms.Label();
			this.m_lblSeparatorMaster = new System.Windows.Forms.Label();
			this.m_lblMasterSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblMasterSSCC_LBL = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
			this.m_pnlSSCC = new System.Windows.Forms.Panel();
			this.m_pnlMasterSSCC = new System.Windows.Forms.Panel();
			this.m_lblShippingType = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_cmbShippingType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
			this.m_lblSeparatorShippingType = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.m_tlp.SuspendLayout();
			this.m_pnlSSCC.SuspendLayout();
			this.m_pnlMasterSSCC.SuspendLayout();
			base.SuspendLayout();
			this.m_lblShipToAddress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblShipToAddress.LocalizationKey = null;
			this.m_lblShipToAddress.Location = new System.Drawing.Point(53, 28);
			this.m_lblShipToAddress.Name = "m_lblShipToAddress";
			this.m_lblShipToAddress.Size = new System.Drawing.Size(449, 93);
			this.m_lblShipToAddress.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.DOCUMENT_HEADER_LIGHT_BLUE_4;
			this.m_lblShipToAddress.TabIndex = 0;
			this.m_lblShipToAddress.Text = "Street 1, 1234 City, Country customer__address__deatils customer__address__deatils customer__address__deatils";
			this.m_lblShipToAddress.UseMnemonic = false;
			this.m_lbDocNums.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_lbDocNums.LocalizationKey = null;
			this.m_lbDocNums.Location = new System.Drawing.Point(444, 4);
			this.m_lbDocNums.Name = "m_lbDocNums";
			this.m_lbDocNums.Size = new System.Drawing.Size(516, 24);
			this.m_lbDocNums.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_SMALL_CINZENT_RIGHT;
			this.m_lbDocNums.TabIndex = 15;
			this.m_lbDocNums.Text = "123,124,125";
			this.m_lbDocNums.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.m_lbDocNums.UseMnemonic = false;
			this.m_lblCustomerName.LocalizationKey = null;
			this.m_lblCustomerName.Location = new System.Drawing.Point(3, 6);
			this.m_lblCustomerName.Name = "m_lblCustomerName";
			this.m_lblCustomerName.Size = new System.Drawing.Size(392, 26);
			this.m_lblCustomerName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_CINZENT_RIGHT;
			this.m_lblCustomerName.TabIndex = 0;
			this.m_lblCustomerName.Text = "Customer";
			this.m_lblCustomerName.UseMnemonic = false;
			this.m_lblSSCC_LBL.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblSSCC_LBL.LocalizationKey = null;
			this.m_lblSSCC_LBL.Location = new System.Drawing.Point(0, -2);
			this.m_lblSSCC_LBL.Name = "m_lblSSCC_LBL";
			this.m_lblSSCC_LBL.Size = new System.Drawing.Size(101, 37);
			this.m_lblSSCC_LBL.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_CINZENT_BOLD;
			this.m_lblSSCC_LBL.TabIndex = 0;
			this.m_lblSSCC_LBL.Text = "SSCC:";
			this.m_lblSSCC_LBL.UseMnemonic = false;
			this.m_lblSSCC.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblSSCC.LocalizationKey = null;
			this.m_lblSSCC.Location = new System.Drawing.Point(111, -5);
			this.m_lblSSCC.Name = "m_lblSSCC";
			this.m_lblSSCC.Size = new System.Drawing.Size(346, 30);
			this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_CINZENT_RIGHT;
			this.m_lblSSCC.TabIndex = 0;
			this.m_lblSSCC.Text = "123456789012345678";
			this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_lblSSCC.UseMnemonic = false;
			this.pictureBox1.Image = Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.mail2;
			this.pictureBox1.LocalizationKey = null;
			this.pictureBox1.Location = new System.Drawing.Point(2, 29);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			this.m_lblPickPackRemarks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblPickPackRemarks.LocalizationKey = null;
			this.m_lblPickPackRemarks.Location = new System.Drawing.Point(0, 56);
			this.m_lblPickPackRemarks.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblPickPackRemarks.Name = "m_lblPickPackRemarks";
			this.m_lblPickPackRemarks.Size = new System.Drawing.Size(461, 75);
			this.m_lblPickPackRemarks.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_CINZENT_BOLD;
			this.m_lblPickPackRemarks.TabIndex = 0;
			this.m_lblPickPackRemarks.Text = "Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks Remarks ";
			this.m_lblPickPackRemarks.UseMnemonic = false;
			this.m_lblPickPackRemarks.Click += new System.EventHandler(m_lblPickPackRemarks_Click);
			this.m_lblSeparator.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblSeparator.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
			this.m_lblSeparator.Location = new System.Drawing.Point(5, 22);
			this.m_lblSeparator.Name = "m_lblSeparator";
			this.m_lblSeparator.Size = new System.Drawing.Size(450, 1);
			this.m_lblSeparator.TabIndex = 17;
			this.m_lblSeparatorMaster.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblSeparatorMaster.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
			this.m_lblSeparatorMaster.Location = new System.Drawing.Point(5, 30);
			this.m_lblSeparatorMaster.Name = "m_lblSeparatorMaster";
			this.m_lblSeparatorMaster.Size = new System.Drawing.Size(450, 1);
			this.m_lblSeparatorMaster.TabIndex = 20;
			this.m_lblMasterSSCC.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblMasterSSCC.LocalizationKey = null;
			this.m_lblMasterSSCC.Location = new System.Drawing.Point(101, -6);
			this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
			this.m_lblMasterSSCC.Size = new System.Drawing.Size(362, 39);
			this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_WITH_WHITE_BCKGR;
			this.m_lblMasterSSCC.TabIndex = 18;
			this.m_lblMasterSSCC.Text = "123456789012345678";
			this.m_lblMasterSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblMasterSSCC.UseMnemonic = false;
			this.m_lblMasterSSCC_LBL.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblMasterSSCC_LBL.LocalizationKey = null;
			this.m_lblMasterSSCC_LBL.Location = new System.Drawing.Point(0, -3);
			this.m_lblMasterSSCC_LBL.Name = "m_lblMasterSSCC_LBL";
			this.m_lblMasterSSCC_LBL.Size = new System.Drawing.Size(139, 37);
			this.m_lblMasterSSCC_LBL.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_ALBASTRU_BOLD;
			this.m_lblMasterSSCC_LBL.TabIndex = 19;
			this.m_lblMasterSSCC_LBL.Text = "Master:";
			this.m_lblMasterSSCC_LBL.UseMnemonic = false;
			this.m_tlp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_tlp.ColumnCount = 1;
			this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.m_tlp.Controls.Add(this.m_pnlSSCC, 0, 1);
			this.m_tlp.Controls.Add(this.m_pnlMasterSSCC, 0, 0);
			this.m_tlp.Controls.Add(this.m_lblPickPackRemarks, 0, 2);
			this.m_tlp.Location = new System.Drawing.Point(499, 26);
			this.m_tlp.Name = "m_tlp";
			this.m_tlp.RowCount = 3;
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24f));
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.m_tlp.Size = new System.Drawing.Size(461, 131);
			this.m_tlp.TabIndex = 21;
			this.m_pnlSSCC.Controls.Add(this.m_lblSSCC_LBL);
			this.m_pnlSSCC.Controls.Add(this.m_lblSSCC);
			this.m_pnlSSCC.Controls.Add(this.m_lblSeparator);
			this.m_pnlSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlSSCC.Location = new System.Drawing.Point(0, 32);
			this.m_pnlSSCC.Margin = new System.Windows.Forms.Padding(0);
			this.m_pnlSSCC.Name = "m_pnlSSCC";
			this.m_pnlSSCC.Size = new System.Drawing.Size(461, 24);
			this.m_pnlSSCC.TabIndex = 1;
			this.m_pnlMasterSSCC.Controls.Add(this.m_lblMasterSSCC_LBL);
			this.m_pnlMasterSSCC.Controls.Add(this.m_lblSeparatorMaster);
			this.m_pnlMasterSSCC.Controls.Add(this.m_lblMasterSSCC);
			this.m_pnlMasterSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlMasterSSCC.Location = new System.Drawing.Point(0, 0);
			this.m_pnlMasterSSCC.Margin = new System.Windows.Forms.Padding(0);
			this.m_pnlMasterSSCC.Name = "m_pnlMasterSSCC";
			this.m_pnlMasterSSCC.Size = new System.Drawing.Size(461, 32);
			this.m_pnlMasterSSCC.TabIndex = 0;
			this.m_lblShippingType.LocalizationKey = null;
			this.m_lblShippingType.Location = new System.Drawing.Point(3, 131);
			this.m_lblShippingType.Name = "m_lblShippingType";
			this.m_lblShippingType.Size = new System.Drawing.Size(260, 23);
			this.m_lblShippingType.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY_MID_KAKI_BOLD;
			this.m_lblShippingType.TabIndex = 22;
			this.m_lblShippingType.Text = "Shipping type:";
			this.m_lblShippingType.UseMnemonic = false;
			this.m_cmbShippingType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_cmbShippingType.BackColor = System.Drawing.Color.White;
			this.m_cmbShippingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbShippingType.FocusColor = System.Drawing.Color.White;
			this.m_cmbShippingType.Font = new System.Drawing.Font("Verdana", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.m_cmbShippingType.FormattingEnabled = true;
			this.m_cmbShippingType.LinkedLabelID = null;
			this.m_cmbShippingType.Location = new System.Drawing.Point(210, 126);
			this.m_cmbShippingType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_cmbShippingType.Name = "m_cmbShippingType";
			this.m_cmbShippingType.Size = new System.Drawing.Size(285, 31);
			this.m_cmbShippingType.TabIndex = 23;
			this.m_lblSeparatorShippingType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_lblSeparatorShippingType.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
			this.m_lblSeparatorShippingType.Location = new System.Drawing.Point(-3, 126);
			this.m_lblSeparatorShippingType.Name = "m_lblSeparatorShippingType";
			this.m_lblSeparatorShippingType.Size = new System.Drawing.Size(498, 1);
			this.m_lblSeparatorShippingType.TabIndex = 24;
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.Controls.Add(this.m_lblSeparatorShippingType);
			base.Controls.Add(this.m_cmbShippingType);
			base.Controls.Add(this.m_lblShippingType);
			base.Controls.Add(this.m_tlp);
			base.Controls.Add(this.m_lblCustomerName);
			base.Controls.Add(this.m_lbDocNums);
			base.Controls.Add(this.m_lblShipToAddress);
			base.Controls.Add(this.pictureBox1);
			base.Name = "PackingMainHeaderStatusVisualizer";
			base.Size = new System.Drawing.Size(960, 160);
			base.Load += new System.EventHandler(PackingMainHeaderStatusVisualizer_Load);
			base.Controls.SetChildIndex(this.pictureBox1, 0);
			base.Controls.SetChildIndex(this.m_lblShipToAddress, 0);
			base.Controls.SetChildIndex(this.m_lbDocNums, 0);
			base.Controls.SetChildIndex(this.m_lblCustomerName, 0);
			base.Controls.SetChildIndex(this.m_tlp, 0);
			base.Controls.SetChildIndex(this.m_lblShippingType, 0);
			base.Controls.SetChildIndex(this.m_cmbShippingType, 0);
			base.Controls.SetChildIndex(this.m_lblSeparatorShippingType, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.m_tlp.ResumeLayout(false);
			this.m_pnlSSCC.ResumeLayout(false);
			this.m_pnlMasterSSCC.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}

/*
 * A small WinForms control shows one stock reservation as up to four stacked lines: the
 * reservation type, the customer code, the customer name and either the quantity or a distribution
 * number. Init builds the controls. The host then sets the plain properties and calls EndInit,
 * which runs LoadLabelText once to turn them into label text. The three static label templates are
 * shared by every instance, and the type line fills them in with BaseType, BaseEntry and BaseLine.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Shows whether stock is free or reserved. The properties are plain storage and do not update
	/// the display; the labels change only when LoadLabelText runs.
	/// </summary>
	public class BeasLockedItemVisualizer : VisualizerBase, ISupportInitialize
	{
		#region Static fields

		/// <summary>
		/// These are static and not readonly, so replacing one changes the text for every instance
		/// the next time LoadLabelText runs.
		/// </summary>
		public static string LabelFreeStock = f_PockeSizeVisualizersTextIDs.SlimScreen_BeasLockedItemVisualizer_LblFreeStock;
		/// <summary>
		/// Used when the trimmed BaseType is "17".
		/// </summary>
		public static string LabelReservationForSalesOrder = f_PockeSizeVisualizersTextIDs.SlimScreen_BeasLockedItemVisualizer_LblReservationForSalesOrder;
		/// <summary>
		/// Used when the trimmed BaseType is "wo".
		/// </summary>
		public static string LabelReservationForBeasWorkOrder = f_PockeSizeVisualizersTextIDs.SlimScreen_BeasLockedItemVisualizer_LblReservationForBeasWorkOrder;

		#endregion

		#region Controls

		private IContainer components = null;

		/// <summary>
		/// Each of the four labels carries a ControlCustomization attribute; the table panel does
		/// not.
		/// </summary>
		[ControlCustomization("lblCustomerCode", false)]
		private TransparentStyledLabel m_lblCustomerCode;
		/// <summary>
		/// Rows 0 to 3 hold the type, customer code, customer name and quantity labels, and each
		/// label spans both columns.
		/// </summary>
		private TableLayoutPanel m_tlpBeasLockedItem;
		[ControlCustomization("lblCustomerName", false)]
		private TransparentStyledLabel m_lblCustomerName;
		[ControlCustomization("lblQuantity", false)]
		private TransparentStyledLabel m_lblQuantity;
		[ControlCustomization("lblBeasLockedItemType", false)]
		private TransparentStyledLabel m_lblBeasLockedItemType;

		#endregion

		#region Properties

		public string LockingKey
		{
			get;
			set;
		}

		public string BaseType
		{
			get;
			set;
		}

		/// <summary>
		/// BaseEntry shows only on the type line: inside the placeholder, or appended when above
		/// zero.
		/// </summary>
		public int BaseEntry
		{
			get;
			set;
		}

		/// <summary>
		/// BaseLine appears only when BaseType is "wo" and the label template has a "{0}"
		/// placeholder.
		/// </summary>
		public int BaseLine
		{
			get;
			set;
		}

		public double Quantity
		{
			get;
			set;
		}

		public string Uom
		{
			get;
			set;
		}

		/// <summary>
		/// An empty or null CustomerCode hides the customer code and name lines, whatever
		/// CustomerName holds.
		/// </summary>
		public string CustomerCode
		{
			get;
			set;
		}

		public string CustomerName
		{
			get;
			set;
		}

		public string BatchNumber
		{
			get;
			set;
		}

		/// <summary>
		/// DistNumber replaces the quantity text only when BatchNumber is empty, e.g. BatchNumber
		/// "" and DistNumber "SN7" shows "SN7".
		/// </summary>
		public string DistNumber
		{
			get;
			set;
		}

		#endregion

		#region Constructors

		public BeasLockedItemVisualizer()
		{

		}

		#endregion

		#region VisualizerBase

		protected override void Init()
		{
			// The label fields stay null until this runs, so LoadLabelText needs Init to have run
			// first.
			this.InitializeComponent();
		}

		/// <summary>
		/// The quantity line shows "#" plus the formatted quantity. It shows DistNumber instead
		/// only when BatchNumber is empty and DistNumber is set and not "-".
		/// </summary>
		protected override void LoadLabelText()
		{
			string labelText;

			// Null or empty BaseType means free stock. Whitespace-only BaseType falls through to
			// the switch, trims to "" and hits the default case.
			if (String.IsNullOrEmpty(this.BaseType))
				labelText = BeasLockedItemVisualizer.LabelFreeStock;
			else
			{
				// Matching is case-sensitive after trimming, so " 17 " counts as a sales order but
				// "WO" falls to the default case.
				switch (this.BaseType.Trim())
				{
					case "wo":
						labelText = BeasLockedItemVisualizer.LabelReservationForBeasWorkOrder;
						break;
					case "17":
						labelText = BeasLockedItemVisualizer.LabelReservationForSalesOrder;
						break;
					default:
						// This fallback text is built here in English rather than taken from a
						// static label, and a BaseEntry above zero is still appended to it below.
						labelText = String.Format("Unknown BaseType ({0})", this.BaseType.Trim());
						break;
				}
			}

			// A "{0}" placeholder in the label gets the reference. For "wo" this is entry/line,
			// e.g. BaseEntry 120, BaseLine 3 gives "120/3". Without a placeholder, a BaseEntry
			// above zero is appended as "label: 120".
			if (labelText.Contains("{0}"))
				m_lblBeasLockedItemType.Text = String.Format(labelText, (this.BaseType.Trim() == "wo") ? String.Format("{0}/{1}", this.BaseEntry, this.BaseLine) : this.BaseEntry.ToString());
			else if (this.BaseEntry > 0)
				m_lblBeasLockedItemType.Text = String.Format("{0}: {1}", labelText, this.BaseEntry);
			else
				m_lblBeasLockedItemType.Text = labelText;

			// Calling this again with a customer set refills both labels but leaves any rows that
			// were collapsed earlier at zero height.
			if (!string.IsNullOrEmpty(this.CustomerCode))
			{
				m_lblCustomerCode.Text = this.CustomerCode;
				m_lblCustomerName.Text = this.CustomerName;
			}
			else
			{
				// no customer info will be displayed, so we hide that line
				m_lblCustomerCode.Text = string.Empty;
				m_lblCustomerName.Text = string.Empty;
				// Rows 1 and 2 hold the customer lines, and a zero height collapses them. Nothing
				// in this class restores those heights.
				m_tlpBeasLockedItem.RowStyles[1].Height = 0f;
				m_tlpBeasLockedItem.RowStyles[2].Height = 0f;
			}

			// if we scanned a specific serial number (we do not have the batch number, then show only dist number)
			if (!string.IsNullOrEmpty(this.BatchNumber) || string.IsNullOrEmpty(this.DistNumber) || this.DistNumber == "-")
				m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(this.Quantity, this.Uom, false);
			else
				m_lblQuantity.Text = this.DistNumber;
		}

		#endregion

		private void BeasLockedItemVisualizer_Load(object sender, EventArgs e)
		{

		}

		#region ISupportInitialize Members

		/// <summary>
		/// No work is deferred between BeginInit and EndInit, because setting properties never
		/// touches the labels.
		/// </summary>
		public void BeginInit()
		{

		}

		/// <summary>
		/// Within this class this is the only caller of LoadLabelText, so properties must be set
		/// before EndInit to appear.
		/// </summary>
		public void EndInit()
		{
			// Each call rebuilds all three lines from the current property values.
			this.LoadLabelText();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose; the base call then
			// handles the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_tlpBeasLockedItem = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblBeasLockedItemType = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblCustomerName = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblCustomerCode = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlpBeasLockedItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tlpBeasLockedItem
            // 
            this.m_tlpBeasLockedItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpBeasLockedItem.BackColor = System.Drawing.Color.Transparent;
            this.m_tlpBeasLockedItem.ColumnCount = 2;
            this.m_tlpBeasLockedItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpBeasLockedItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tlpBeasLockedItem.Controls.Add(this.m_lblBeasLockedItemType, 0, 0);
            this.m_tlpBeasLockedItem.Controls.Add(this.m_lblCustomerName, 0, 2);
            this.m_tlpBeasLockedItem.Controls.Add(this.m_lblQuantity, 0, 3);
            this.m_tlpBeasLockedItem.Controls.Add(this.m_lblCustomerCode, 0, 1);
            this.m_tlpBeasLockedItem.Location = new System.Drawing.Point(0, 0);
            this.m_tlpBeasLockedItem.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpBeasLockedItem.Name = "m_tlpBeasLockedItem";
            this.m_tlpBeasLockedItem.RowCount = 3;
            this.m_tlpBeasLockedItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpBeasLockedItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpBeasLockedItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpBeasLockedItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpBeasLockedItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpBeasLockedItem.Size = new System.Drawing.Size(200, 68);
            this.m_tlpBeasLockedItem.TabIndex = 31;
            // 
            // m_lblBeasLockedItemType
            // 
            this.m_lblBeasLockedItemType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpBeasLockedItem.SetColumnSpan(this.m_lblBeasLockedItemType, 2);
            this.m_lblBeasLockedItemType.LocalizationKey = null;
            this.m_lblBeasLockedItemType.Location = new System.Drawing.Point(0, 0);
            this.m_lblBeasLockedItemType.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBeasLockedItemType.Name = "m_lblBeasLockedItemType";
            this.m_lblBeasLockedItemType.Size = new System.Drawing.Size(200, 17);
            this.m_lblBeasLockedItemType.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
            this.m_lblBeasLockedItemType.TabIndex = 21;
            this.m_lblBeasLockedItemType.Text = "LockType";
            this.m_lblBeasLockedItemType.UseMnemonic = false;
            // 
            // m_lblCustomerName
            // 
            this.m_lblCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpBeasLockedItem.SetColumnSpan(this.m_lblCustomerName, 2);
            this.m_lblCustomerName.LocalizationKey = null;
            this.m_lblCustomerName.Location = new System.Drawing.Point(0, 34);
            this.m_lblCustomerName.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblCustomerName.Name = "m_lblCustomerName";
            this.m_lblCustomerName.Size = new System.Drawing.Size(200, 17);
            this.m_lblCustomerName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
            this.m_lblCustomerName.TabIndex = 20;
            this.m_lblCustomerName.Text = "CustomerName";
            this.m_lblCustomerName.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpBeasLockedItem.SetColumnSpan(this.m_lblQuantity, 2);
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(4, 51);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(193, 17);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
            this.m_lblQuantity.TabIndex = 19;
            this.m_lblQuantity.Text = "#10000";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // m_lblCustomerCode
            // 
            this.m_lblCustomerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpBeasLockedItem.SetColumnSpan(this.m_lblCustomerCode, 2);
            this.m_lblCustomerCode.LocalizationKey = null;
            this.m_lblCustomerCode.Location = new System.Drawing.Point(0, 17);
            this.m_lblCustomerCode.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblCustomerCode.Name = "m_lblCustomerCode";
            this.m_lblCustomerCode.Size = new System.Drawing.Size(200, 17);
            this.m_lblCustomerCode.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
            this.m_lblCustomerCode.TabIndex = 1;
            this.m_lblCustomerCode.Text = "CustomerCode";
            this.m_lblCustomerCode.UseMnemonic = false;
            // 
            // BeasLockedItemVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpBeasLockedItem);
            this.Name = "BeasLockedItemVisualizer";
            this.Size = new System.Drawing.Size(200, 68);
            this.Load += new System.EventHandler(this.BeasLockedItemVisualizer_Load);
            this.m_tlpBeasLockedItem.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}

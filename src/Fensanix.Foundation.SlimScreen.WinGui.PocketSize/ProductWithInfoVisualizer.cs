/*
 * Shows one product row: a step icon, an arrow to the storage locations, a centered description,
 * the packaging types and a camera icon that can open a picture. Values arrive only through
 * write-only properties. The setters use child controls that InitializeComponent creates, so they
 * only work after Init has run. ItemDescription re-renders its label at once, while ImagePath only
 * decides whether the camera appears. A click on the description or the camera then reads the
 * stored description and path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using Label = Fensanix.Foundation.WinGui.Label;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Implements the user control for the special datagrid used on the Select Product with Info screen
	/// </summary>
	public class ProductWithInfoVisualizer : VisualizerBase
	{
		private Container components;
		#region ControlCustomizationAttribute items

		[ControlCustomization("lblLocation", false)]
		private TransparentStyledLabel m_lblLocation;

		[ControlCustomization("lblProductDescription", false)]
		private TransparentStyledLabel m_lblProductDescription;

		#endregion

		private string m_itemCode;
		private string m_itemDescription;
		private string m_imagePath;

		private PictureBox m_pbStep;
		private PictureBox m_pbArrow;
		private PictureBox m_pbCamera;

		[ControlCustomization("lblPackagingTypes", false)]
		private TransparentStyledLabel m_lblPackagingTypes;

		public ProductWithInfoVisualizer()
		{
		}

		protected override void Init()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets the text for the product code label
		/// </summary>
		public string ItemCode
		{
			set { m_itemCode = value; }
		}

		public string ItemDescription
		{
			set
			{
				m_itemDescription = value;
				// Each assignment rebuilds the label text, so the last description set is the one
				// shown.
				FormatItemDescription();
			}
		}


		/// <summary>
		/// Sets the text for the packaging types label.
		/// </summary>
		public string ItemPackagingTypes
		{
			set { m_lblPackagingTypes.Text = value; }
		}

		/// <summary>
		/// Sets the text for the storage locations label.
		/// </summary>
		public string StorageLocations
		{
			set
			{
				m_lblLocation.Text = value;
                // The arrow (x 21 to 42) overlaps the start of the location label (x 35), so the
                // arrow goes behind and the label comes in front to keep the location text
                // readable.
                m_pbArrow.SendToBack();
                m_lblLocation.BringToFront();
			}
		}

		public string ImagePath
		{
			set
			{
				// The camera icon is shown only when an image path is set. The click handler
				// depends on this flag to decide whether a picture can be opened.
				m_pbCamera.Visible = !string.IsNullOrEmpty(value);
				m_imagePath = value;
			}
		}

		/// <summary>
		/// Shows name and code of the selected item.
		/// </summary>
		private void FormatItemDescription()
		{
			// Only the description is passed, so the product code is not part of the displayed
			// text.
			m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(null, m_itemDescription, null);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
        }
		/// <summary>
		/// Both the description label and the camera icon use this handler. Clicking the
		/// description opens nothing unless an image path was supplied.
		/// </summary>
		private void m_lblProductDescription_Click(object sender, EventArgs e)
		{
			if (m_pbCamera.Visible)
			{
				// Interpolating the fields turns a null description or path into an empty string.
				// ParentForm must be non-null when this runs, because both its size and the dialog
				// owner are read from it.
				var pdNew = new PictureWindow($"{m_itemDescription}", $"{m_imagePath}", ParentForm.Size);
				pdNew.ShowDialog(ParentForm);
			}
			
		}

		#region Protected and Private methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// The sample texts only apply at design time, until the setters replace them. The three
		/// labels anchor left and right, so they widen with the row. The camera anchors top and
		/// right, so it stays near the row's right edge.
		/// </summary>
		private void InitializeComponent()
		{
            m_lblLocation = new TransparentStyledLabel();
            m_lblProductDescription = new TransparentStyledLabel();
            m_pbStep = new System.Windows.Forms.PictureBox();
            m_pbArrow = new System.Windows.Forms.PictureBox();
            m_pbCamera = new System.Windows.Forms.PictureBox();
            m_lblPackagingTypes = new TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(35, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(149, 36);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
            this.m_lblLocation.TabIndex = 3;
            this.m_lblLocation.Text = "Loc1, Loc2, Loc3, Loc4, Loc5, Loc6, Loc7, Loc8, Loc9, Loc10";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 26);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(161, 32);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
            this.m_lblProductDescription.TabIndex = 4;
            this.m_lblProductDescription.Text = "Product Description - Product Description ";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblProductDescription.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(0, 0);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(22, 22);
            this.m_pbStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbStep.TabIndex = 12;
            this.m_pbStep.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(21, 2);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 13;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbCamera
            // 
            this.m_pbCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbCamera.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.camera2;
            this.m_pbCamera.Location = new System.Drawing.Point(151, 33);
            this.m_pbCamera.Name = "m_pbCamera";
            this.m_pbCamera.Size = new System.Drawing.Size(24, 24);
            this.m_pbCamera.TabIndex = 17;
            this.m_pbCamera.TabStop = false;
            this.m_pbCamera.Visible = false;
            this.m_pbCamera.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblPackagingTypes
            // 
            this.m_lblPackagingTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPackagingTypes.LocalizationKey = null;
            this.m_lblPackagingTypes.Location = new System.Drawing.Point(0, 53);
            this.m_lblPackagingTypes.Name = "m_lblPackagingTypes";
            this.m_lblPackagingTypes.Size = new System.Drawing.Size(177, 39);
            this.m_lblPackagingTypes.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Medium;
            this.m_lblPackagingTypes.TabIndex = 18;
            this.m_lblPackagingTypes.Text = "100 pallet, 300 trays, 500 boxes, 700 pieces";
            this.m_lblPackagingTypes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblPackagingTypes.UseMnemonic = false;
            // 
            // ProductWithInfoVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblPackagingTypes);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_pbArrow);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_pbCamera);
            this.Name = "ProductWithInfoVisualizer";
            this.Size = new System.Drawing.Size(177, 90);
            ((System.ComponentModel.ISupportInitialize)(m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbCamera)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}

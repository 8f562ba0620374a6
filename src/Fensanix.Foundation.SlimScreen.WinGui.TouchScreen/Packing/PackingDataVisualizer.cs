using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
	public partial class PackingDataVisualizer : VisualizerBase, IRowRenderer
	{
		#region Members
		private DataGridViewRow m_row = null;
		private Double m_quantityToPack = 0;
		private Double m_totalQuantity = 0;
		private Int32 m_numberOfDecimals = 0;
		private Boolean m_showDecimalSeparator = false;
        /// <summary>
        /// Null or empty means no trailing zeros are appended to the label.
        /// </summary>
        private StringBuilder m_trailingZeros = null;
        public const String HideButtonsColumnName = "COL_HIDE_BUTTONS";
		#endregion Members

		#region Properties

		#region Events
		/// <summary>
		/// Occurs when [row renderer mouse click].
		/// </summary>
		public event EventHandler<RowRendererEventArgs> RowRendererMouseClick; 
		#endregion Events

		/// <summary>
		/// Gets ma maximum quantity, that could be entered as quantity to pack.
		/// </summary>
		/// <value>The got maximum quantity.</value>
		public Double GetMaximumQuantity
		{
			// Total quantity of the row, loaded in LoadText. SetQuantityToPack rejects anything
			// above it.
			get { return this.m_totalQuantity; }
		}

		/// <summary>
		/// Gets number of decimals user can use for entering quantity to pack.
		/// </summary>
		/// <value>The got number of decimals.</value>
		public Int32 GetNumberOfDecimals
		{
			get { return m_numberOfDecimals; }
		}

		/// <summary>
		/// The default background color of the quantity to pack label, restored when the quantity is no longer selected.
		/// </summary>
		private Color m_previousColor = SystemColors.Control;
		#endregion Properties

		#region Methods

		/// <summary>
		/// Initializes the components and registers the controls that do not raise the mouse down event of the row.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
			// Plus, minus, quantity and image taps handle themselves and do not also act as a tap
			// on the row.
			m_listOfControlsNotThrowingMouseDown.Add(m_pbMinus);
			m_listOfControlsNotThrowingMouseDown.Add(m_pbPlus);
			m_listOfControlsNotThrowingMouseDown.Add(m_lblQuantityToPack);
			m_listOfControlsNotThrowingMouseDown.Add(m_pbItemImage);
			m_listOfControlsNotThrowingMouseDown.Add(m_pbPackingInfo);
		}

		/// <summary>
		/// Sets the quantity to pack. Quantity is rounded according to number of decimals, that current PackingData item has - unit of measure setting.
		/// </summary>
		/// <param name="quantity">The quantity.</param>
		/// <param name="strQuantity">The quantity as entered by the user.</param>
		public void SetQuantityToPack(Double quantity, String strQuantity)
		{
			// A value outside 0 to the total quantity is ignored: the cell, the label and the
			// pending separator state stay as they are.
			if (quantity >= 0 && quantity <= m_totalQuantity)
			{
				this.m_quantityToPack = quantity;

				if (!String.IsNullOrEmpty(strQuantity))
				{
					Int32 indexOfASeparator = strQuantity.IndexOf('.');
					if (indexOfASeparator < 0)
					{
						indexOfASeparator = strQuantity.IndexOf(',');
					}

					if (indexOfASeparator >= 0)
					{
						m_showDecimalSeparator = true;
						m_trailingZeros = new StringBuilder();
						// Counts the zeros at the end of the typed text so they stay visible,
						// which a Double cannot keep. For example, "2.50" gives one zero, so the
						// label shows 2.5 with the separator, then "0". Zeros are collected only
						// when a separator was found, so "100" keeps none.
						for (var i = strQuantity.Length - 1; i > 0; i--)
						{
							if (strQuantity[i] != '0')
							{
								break;
							}
							m_trailingZeros.Append("0");
						}
					}
				}
				this.SetQuantityToPack();
			}
		}

		/// <summary>
		/// Shows the decimal separator next to quantity.
		/// </summary>
		public void ShowDecimalSeparator()
		{
			m_showDecimalSeparator = true;
			this.SetQuantityToPack();
		}

		/// <summary>
		/// Called after successful packing of some quantity and display default background.
		/// </summary>
		public void SetQuantityNotSelected()
		{
			this.m_lblQuantityToPack.BackColor = this.m_previousColor;
		}

		/// <summary>
		/// Called when user selects quantity for packing.
		/// </summary>
		public void SetQuantitySelected()
		{
			this.m_lblQuantityToPack.BackColor = Color.GreenYellow;
		}

		/// <summary>
		/// Sets the column, quantity that will be packed. Quantity to pack should be in inventory unit of measure, so data between SAP calls are correct.
		/// </summary>
		private void SetQuantityToPack()
		{
            m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name].Value = this.m_quantityToPack;
			String trailingZeros = this.m_trailingZeros != null && this.m_trailingZeros.Length > 0 ? this.m_trailingZeros.ToString() : String.Empty;
            m_lblQuantityToPack.Text = FormattingHelper.BuildQuantity(m_quantityToPack, null, m_showDecimalSeparator) + trailingZeros; 
			// The separator and trailing zeros are shown once only. They are cleared after each
			// render, so the next plus or minus shows the plain number.
			m_showDecimalSeparator = false;
			m_trailingZeros = null;
		}

		/// <summary>
		/// Loads the text.
		/// </summary>
		private void LoadText()
		{
			// An empty quantity to pack marks a row with nothing to pack. It shows only the sales
			// item code and name, and every quantity control is hidden.
			if (!String.IsNullOrEmpty(Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name].Value)))
			{
				// The cast requires this column to hold a Boolean on every row that has a quantity
				// to pack.
				if ((Boolean)m_row.Cells[HideButtonsColumnName].Value)
				{
					m_pbMinus.Visible = false;
					m_pbPlus.Visible = false;
				}

				m_lblProduct.Text = FormattingHelper.BuildItemDescription(this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.ITEMCODE.Name].Value as String,
																			this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.ITEM_DESCRIPTION.Name].Value as String,
                                                                            this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.BARCODE.Name].Value as String);
				this.m_quantityToPack = Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name].Value);
				this.m_totalQuantity = Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY.Name].Value);
                m_lblQuantityToPack.Text = FormattingHelper.BuildQuantity(m_quantityToPack, null, false);
				// Sets the step size used by the plus and minus buttons and returned by
				// GetNumberOfDecimals.
				this.m_numberOfDecimals = Convert.ToInt32(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.UOMDECIMAL.Name].Value);

                m_lblBatchNumber.Text = m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.BATCHNUMBER.Name].Value as string;
				m_lblTotalQuantity.Text = FormattingHelper.BuildQuantity(this.m_totalQuantity, null, false);
                m_lblUom.Text = FormattingHelper.BuildUom(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.UOM.Name].Value as String,
                                                            Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY_PER_UOM.Name].Value),
                                                            m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.INVENTORY_UOM.Name].Value as String);
				// A null or DBNull date leaves the label empty.
				if (this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.BEST_BEFORE_DATE.Name].Value is DateTime)
                    m_lblBestBeforeDate.Text = FormattingHelper.BuildDate(Convert.ToDateTime(this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.BEST_BEFORE_DATE.Name].Value));
				else
					m_lblBestBeforeDate.Text = "";

				String pactkingRemarks = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.PACKING_REMARKS.Name].Value);
				String packingImage = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.PACKING_IMAGE.Name].Value);
				String imagePath = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.IMAGE_PATH.Name].Value);

				String itemImage = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.ITEM_IMAGE.Name].Value);

				if (String.IsNullOrEmpty(itemImage))
				{
					// Collapses the image column to zero width so the product text takes its
					// space.
					m_tlpItem.ColumnStyles[0].Width = 0;
					m_pbItemImage.Visible = false;
				}
				else
				{
					// Path and file name are joined with no separator added, so IMAGE_PATH has to
					// end with its own.
					m_pbItemImage.ImageLocation = imagePath + itemImage;
				}
                // The info button is offered when there is either a remark or a packing image.
                m_pbPackingInfo.Visible = !String.IsNullOrEmpty(packingImage) || !String.IsNullOrEmpty(pactkingRemarks);
			}
			else 
			{
				m_lblProduct.Text = FormattingHelper.BuildItemDescription(
						this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.SALES_ITEM_ITEM_CODE.Name].Value as String,
						this.m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.SALES_ITEM_ITEM_NAME.Name].Value as String);
				m_pnl.Visible=false;
				m_pbMinus.Visible = false;
				m_pbPlus.Visible = false;
				m_lblQuantityToPack.Visible=false;
				m_lblQuantityToPack.Text = ("");
				m_lblBatchNumber.Text = ("");
				m_lblTotalQuantity.Text = ("");
				m_lblUom.Text = ("");
				m_lblBestBeforeDate.Text = ("");
                m_pbPackingInfo.Visible = false;
            }
		}
		#endregion Methods

		#region Events
		/// <summary>
		/// Gets or sets the data grid view row.
		/// </summary>
		/// <value>The data grid view row.</value>
		public DataGridViewRow DataGridViewRow
		{
			get
			{
				return m_row;
			}
			set
			{
				// Every assignment reloads all labels from the row. The click handlers read m_row,
				// so a row must be set before the control is used.
				m_row = value;
				LoadText();
			}
		}

		/// <summary>
		/// Handles the Click event of the m_pbMinus control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_pbMinus_Click(object sender, EventArgs e)
		{
			if (this.m_quantityToPack > 0) //Not 0,1, no decreasing under zero
			{
				// The step is one unit of the last allowed decimal: 1 for 0 decimals, 0.01 for 2.
				// The sum is passed through RoundSAPDecimal with the same number of decimals, so
				// repeated steps do not build up binary fractions.
				this.m_quantityToPack = FormattingHelper.RoundSAPDecimal(this.m_quantityToPack - Math.Pow(0.1, m_numberOfDecimals), m_numberOfDecimals);
			}
			// Runs even when the quantity did not change, so the cell is rewritten and any pending
			// separator is dropped.
			this.SetQuantityToPack();
		}

		/// <summary>
		/// Handles the Click event of the m_pbPlus control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_pbPlus_Click(object sender, EventArgs e)
		{
			if (this.m_quantityToPack < this.m_totalQuantity)
			{
				this.m_quantityToPack = FormattingHelper.RoundSAPDecimal(this.m_quantityToPack + Math.Pow(0.1, m_numberOfDecimals), m_numberOfDecimals);
			}
			this.SetQuantityToPack();
		}
		#endregion Events

		/// <summary>
		/// Handles the Click event of the m_lblQuantityToPack control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_lblQuantityToPack_Click(object sender, EventArgs e)
		{
			RowRendererEventArgs args = new RowRendererEventArgs(this);
			this.OnRowRendererMouseClick(sender, args);
		}

		/// <summary>
		/// Called when [row renderer mouse click].
		/// </summary>
		/// <param name="e">The <see cref="Fensanix.Foundation.WinGui.RowRendererEventArgs"/> instance containing the event data.</param>
		protected virtual void OnRowRendererMouseClick(object sender, RowRendererEventArgs e)
		{
			// Copy Reference Handle / Volatile Read Semantics
			EventHandler<RowRendererEventArgs> handler = RowRendererMouseClick;

			// Event will be null if there are no subscribers
			if (handler == null)
				return;

			// Okay, it's not null might as well raise the event...
			handler(sender, e);
		}

        /// <summary>
        /// Handles the Load event of the PackingDataVisualizer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PackingDataVisualizer_Load(object sender, EventArgs e)
		{
			// Captured on Load so that SetQuantityNotSelected restores the color the label
			// actually had, not the field's initial value.
			m_previousColor = m_lblQuantityToPack.BackColor;
		}

		private void m_pbPackingInfo_Click(object sender, EventArgs e)
		{
			var pactkingRemarks = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.PACKING_REMARKS.Name].Value);
			var packingImage = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.PACKING_IMAGE.Name].Value);
			String imagePath = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.IMAGE_PATH.Name].Value);

			ShowPackingInfo(pactkingRemarks, packingImage, m_lblProduct.Text, imagePath);
		}

		/// <summary>
		/// Handles Click event on Picturebox for product image.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_pbItemImage_Click(object sender, EventArgs e)
		{
			String imagePath = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.IMAGE_PATH.Name].Value);
			var itemImage = Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.ITEM_IMAGE.Name].Value);
			ShowPackingInfo(null, itemImage, m_lblProduct.Text, imagePath);
		}

		/// <summary>
		/// Opens a new window showing packing information.
		/// </summary>
		/// <param name="packingRemarks">The packing remarks.</param>
		/// <param name="packingImage">The packing image.</param>
		/// <param name="productDescription">The product description.</param>
		/// <param name="imagePath">The image path.</param>
		private void ShowPackingInfo(String packingRemarks, string packingImage, string productDescription, string imagePath)
		{
			string productImagePath = null;
			if(!String.IsNullOrEmpty(packingImage))
				productImagePath = imagePath + packingImage;

			// No window opens when there is neither a remark nor an image. The item image click
			// passes no remark, so it depends on the image alone.
			if (!String.IsNullOrEmpty(packingRemarks) || !String.IsNullOrEmpty(packingImage))
			{
				// Requires the control to sit on a form, because the window is sized from
				// ParentForm.
				PictureWindow pictureWindow = new PictureWindow(productDescription, packingRemarks, productImagePath, this.ParentForm.Size);
				pictureWindow.ShowDialog();
			}
		}

        private void PackingDataVisualizer_BackColorChanged(object sender, EventArgs e)
        {
            if (m_row != null)
            {
                // Rows with nothing to pack keep the dark background whatever color is set from
                // outside. Assigning the same color again raises no further BackColorChanged, so
                // this does not recurse.
                if (String.IsNullOrEmpty(Convert.ToString(m_row.Cells[KnownDataSets.PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name].Value)))
                {
                    this.BackColor = SystemColors.ControlDark;
                }
            }
        }
	}
}

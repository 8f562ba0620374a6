using System;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	public abstract class TordeniaSelectStockButtonFormBase : SboForm
	{
		#region Constants
		public const int GENERAL_TAB_PANE_LEVEL = 1;

		public const string SELECT_STOCK_BUTTON_ID = "TORDENIA_00004";
		#endregion

		#region Controls
		protected SboMatrix m_linesMatrix;

		protected SboMatrix m_secondaryMatrix;

		protected SboButton m_btnSelectStock;
		#endregion

		#region MatrixItemIDs
		protected abstract string m_linesMatrixID { get; }

		protected abstract string m_linesMatrixItemCodeColumnID { get; }

		protected abstract string m_linesMatrixWarehouseColumnID { get; }

		protected abstract string m_linesMatrixQuantityColumnID { get; }

		protected abstract string m_btnSelectStockLocalizationKey { get; }

		/// <summary>
		/// Lines grid column holding the line's UOM code.
		/// Returns null for parents without that column.
		/// </summary>
		protected abstract string m_linesMatrixUomCodeColumnID { get; }

		/// <summary>
		/// Lines grid column holding the line quantity in line UOM.
		/// </summary>
		protected abstract string m_linesMatrixLineQuantityColumnID { get; }
		#endregion

		#region Constructors
		public TordeniaSelectStockButtonFormBase(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
		{
		}

		public TordeniaSelectStockButtonFormBase(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
		{
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// UOM code of the given grid line, null on a "Manual"
		/// conversion or when the parent grid has no UOM column.
		/// </summary>
		private string GetLineUomCode(int activeRowNumber)
		{
			string uomColumnId = m_linesMatrixUomCodeColumnID;
			if (string.IsNullOrEmpty(uomColumnId) || m_linesMatrix == null)
			{
				return null;
			}

			SboMatrixEditTextCell uomCell = m_linesMatrix.GetCell<SboMatrixEditTextCell>(uomColumnId, activeRowNumber);
			string lineUomCode = uomCell?.Value?.Trim();
			// "Manual" is treated as having no UOM, so the picker writes back to the plain
			// quantity column.
			return string.IsNullOrEmpty(lineUomCode) || lineUomCode == "Manual" ? null : lineUomCode;
		}

		/// <summary>
		/// Column to write the picker's quantity back into: the parent's line quantity
		/// in line UOM when this parent grid has such a column, otherwise its quantity column.
		/// </summary>
		private string GetParentItemGridQuantityID(string lineUomCode)
		{
			string lineQuantityColumnId = m_linesMatrixLineQuantityColumnID;
			// Example: with a null UOM code, or a parent that returns no line-quantity column, the
			// result is m_linesMatrixQuantityColumnID. Only when both are present does the
			// line-quantity column win.
			return string.IsNullOrEmpty(lineUomCode) || string.IsNullOrEmpty(lineQuantityColumnId)
				? m_linesMatrixQuantityColumnID
				: lineQuantityColumnId;
		}

		private void InitializeSelectStockButton(string localizationKey)
		{
			if (!string.IsNullOrEmpty(m_btnSelectStockLocalizationKey))
			{
				// Initialize the select stock button.
				m_btnSelectStock = Controls.Add<SboButton>(SELECT_STOCK_BUTTON_ID);
				// The button sits directly under the lines grid. It needs m_linesMatrix, so
				// Initialize must look up the grid before calling this.
				m_btnSelectStock.Left = m_linesMatrix.Left;
				m_btnSelectStock.Top = m_linesMatrix.Top + m_linesMatrix.Height;
				m_btnSelectStock.Width = 130;
				m_btnSelectStock.LocalizationKey = localizationKey;
				m_btnSelectStock.Caption = "Select stock";
				m_btnSelectStock.ItemPressed += m_btnSelectStock_ItemPressed;
				// The all-modes rule (-1) comes first and the Add-mode rule second. Because of
				// this order the button stays editable only in Add mode.
				m_btnSelectStock.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, -1,
					SAPbouiCOM.BoModeVisualBehavior.mvb_False);
				m_btnSelectStock.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Add,
					SAPbouiCOM.BoModeVisualBehavior.mvb_True);
				m_btnSelectStock.PaneLevel = GENERAL_TAB_PANE_LEVEL;
				// Enabled and visible only in Add or Update mode. The same test runs again after
				// item presses and menu events, because those can change the form mode.
				m_btnSelectStock.Enabled = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
			    m_btnSelectStock.Visible = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
			}
		}
		#endregion

		#region Form Initialization
		public override void Initialize()
		{
			base.Initialize();

			// Initialize the lines matrix.
			m_linesMatrix = Controls.Get<SboMatrix>(m_linesMatrixID);
			InitializeSelectStockButton(m_btnSelectStockLocalizationKey);
		}
		#endregion

		#region Event handlers
		protected void m_btnSelectStock_ItemPressed(object sender, SboButtonEventArgs e)
		{
			// Action after FM process.
			if (e.BeforeAction == false)
			{
				// With no row selected, the value is not positive and nothing opens. An empty item
				// code also opens nothing.
				int activeRowNumber = m_linesMatrix.GetRealSelectedRow(this);
				if (activeRowNumber > 0)
				{
					// Get data for current stock forms
					SboMatrixEditTextCell itemCodeCell =
						m_linesMatrix.GetCell<SboMatrixEditTextCell>(m_linesMatrixItemCodeColumnID, activeRowNumber);
					SboMatrixEditTextCell warehouseCell =
						m_linesMatrix.GetCell<SboMatrixEditTextCell>(m_linesMatrixWarehouseColumnID, activeRowNumber);
					string itemCode = itemCodeCell.Value;
					string sboWhsCode = warehouseCell.Value;
					if (!string.IsNullOrEmpty(itemCode))
					{
						// The parent grid line's own UOM, null when the parent has no UOM column.
						string lineUomCode = GetLineUomCode(activeRowNumber);
						// m_secondaryMatrix is never assigned in this class. Only a derived class
						// that sets it reaches the correction-invoice logic.
						if ((m_secondaryMatrix == null) == false) 
						{
							ShowSelectStockForDocumentWithTwoMatrices(activeRowNumber, itemCode, sboWhsCode, lineUomCode);
						}
						else
						{
							ShowSelectStockForDocumentWithOneMatrix(activeRowNumber, itemCode, sboWhsCode, lineUomCode);
						}
					}
				}
			}
		}

		private void ShowSelectStockForDocumentWithTwoMatrices(int activeRowNumber, string itemCode, string sboWhsCode, string lineUomCode)
		{
			SboFormAttribute attrib = SboAttributeHelper.GetSboFormAttribute(GetType());
			string formType = attrib.FormType;
			// With a secondary grid, any form type other than 70008 or 70002 opens no picker.
			if (formType == SboFormType.SALES_CORRECTION_INVOICE)
			{
				ShowSelectStockForCorrectionInvoice(activeRowNumber, itemCode, formType, sboWhsCode, lineUomCode);	
			}
			else if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
			{
				ShowSelectStockForCorrectionInvoice(activeRowNumber, itemCode, formType, sboWhsCode, lineUomCode);	
			}
		}

		private void ShowSelectStockForCorrectionInvoice(int activeRowNumber, string itemCode, string formType, string sboWhsCode, string lineUomCode)
		{
			if (!string.IsNullOrEmpty(itemCode))
			{
				// Get quantities of current line of new Corr. document and find out how to
				// show stock selection form.
				SboMatrixEditTextCell quantityLeftCell = m_linesMatrix.GetCell<SboMatrixEditTextCell>(m_linesMatrixQuantityColumnID, activeRowNumber);
				double parsedLeft;
				// When parsing fails, parsedLeft is 0. A blank or unreadable quantity therefore
				// counts as zero in the comparison below.
				double.TryParse(quantityLeftCell.Value, System.Globalization.NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out parsedLeft);
				if (activeRowNumber > 0)
				{
					// The secondary grid is read with the lines grid's quantity and item-code
					// column IDs and the same row number. Both grids must share those IDs and keep
					// their rows aligned.
					SboMatrixEditTextCell quantityRightCell = m_secondaryMatrix.GetCell<SboMatrixEditTextCell>(m_linesMatrixQuantityColumnID, activeRowNumber);
					double parsedRight;
					double.TryParse(quantityRightCell.Value, System.Globalization.NumberStyles.Float, Parent.SboConnection.DbCultureInfo, out parsedRight);
					SboMatrixEditTextCell itemCodeRightCell = m_secondaryMatrix.GetCell<SboMatrixEditTextCell>(m_linesMatrixItemCodeColumnID, activeRowNumber);
					if (!string.IsNullOrEmpty(itemCodeRightCell.Value))
					{
						// No form opens unless both grids hold the same item on this row.
						if (itemCodeRightCell.Value == itemCode)
						{
							// The item info is loaded only once both grids agree on the item. The
							// connection is closed before any form opens.
							TordeniaItemInfo itemInfo = null;
							using (TordeniaDbConnection wrappedDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
							{
								ITordeniaItemProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(wrappedDbConnection);
								itemInfo = itemInfoProvider.GetCachedItemInfo(itemCode);
							}

							// Show selectStock screen only if it is neccessary -> see a cases below.
							if (parsedRight > parsedLeft)
							{
								if (formType == SboFormType.SALES_CORRECTION_INVOICE)
								{
									// Only batch or serial managed items get the base document selection.
									if (itemInfo.HasBatchnumber || itemInfo.HasSAPSerialNumber)
									{
										ShowSelectStockFromCorrectionInvoiceBaseDocument(activeRowNumber, sboWhsCode, parsedRight, "CSI1", itemInfo, lineUomCode);
									}
								}
								else if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
								{
									ShowSelectStockBasedOnCurrentStock(activeRowNumber, itemCode, sboWhsCode, parsedRight, lineUomCode);
								}
							}
							else if (parsedRight < parsedLeft)
							{
								if (formType == SboFormType.SALES_CORRECTION_INVOICE)
								{
									ShowSelectStockBasedOnCurrentStock(activeRowNumber, itemCode, sboWhsCode, parsedRight, lineUomCode);
								}
								else if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
								{
									// Only batch or serial managed items get the base document selection.
									if (itemInfo.HasBatchnumber || itemInfo.HasSAPSerialNumber)
									{
										ShowSelectStockFromCorrectionInvoiceBaseDocument(activeRowNumber, sboWhsCode, parsedRight, "CPI1", itemInfo, lineUomCode);
									}
								}
							}
						}
					}
				}
			}
		}

		private void ShowSelectStockForDocumentWithOneMatrix(int activeRowNumber, string itemCode, string sboWhsCode, string lineUomCode = null)
		{
			// One-grid documents have no earlier quantity to compare against, so 0 is passed.
			ShowSelectStockBasedOnCurrentStock(activeRowNumber, itemCode, sboWhsCode, 0, lineUomCode);
		}

		private void ShowSelectStockBasedOnCurrentStock(int activeRowNumber, string itemCode, string sboWhsCode, double wasQuantity, string lineUomCode = null)
		{
			// Show select stock screen
			using (new SboForm.Freezer(this))
			{
				TordeniaStockSelectionForm selectionForm = new TordeniaStockSelectionForm(Parent, SboApplicationHelper.GetUniqueID(), this, activeRowNumber);
				selectionForm.ItemCode = itemCode;
				selectionForm.SboWhsCode = sboWhsCode;
				selectionForm.ParentItemGridID = m_linesMatrix.UniqueID;
				selectionForm.ParentItemGridQuantityID = GetParentItemGridQuantityID(lineUomCode);
				selectionForm.OriginalQuantity = wasQuantity;
				// CorrectionInvoice cares about this, other documents will always have this
				// attribute true - ignore.
				selectionForm.ShowCurrentStockForIssue = true;
				// Browse and convert against the line's own UOM.
				selectionForm.LineUomCode = lineUomCode;
				Parent.AddUserForm(selectionForm);
			}
		}

		private void ShowSelectStockFromCorrectionInvoiceBaseDocument(int activeRowNumber, string sboWhsCode, double wasQuantity, string correctionInvoiceLineTable, TordeniaItemInfo tordeniaItemInfo, string lineUomCode)
		{
			// When no batch or serial selection is known yet, open the matching
			// selection form through the parent's line instead.
			if (correctionInvoiceLineTable == "CSI1" &&
				tordeniaItemInfo.HasBatchnumber && TordeniaBatchNumberSelectionForm.BatchQuantitiesAvailable == null)
			{
				TordeniaBatchNumberSelectionForm.KnownParentForm = this;
				// KnownParentForm is set before the click and keystroke that lead to the selection
				// form. A batch item with no known batch quantities takes this path every time,
				// until BatchQuantitiesAvailable is set.
				m_linesMatrix.GetCell("11", activeRowNumber).InternalSboCellObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
				Parent.SendKeys("^{TAB}");
			}
			else if (correctionInvoiceLineTable == "CSI1" &&
				tordeniaItemInfo.HasSAPSerialNumber && TordeniaSerialNumberSelectionForm.SerialsAvailable == null)
			{
				// Batch is checked before serial, so an item with both flags gets batch selection
				// first.
				TordeniaSerialNumberSelectionForm.KnownParentForm = this;
				m_linesMatrix.GetCell("11", activeRowNumber).InternalSboCellObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
				Parent.SendKeys("^{TAB}");
			}
			else
			{
				using (new SboForm.Freezer(this))
				{
					// We need whole line of correction document - for base doc values.
					SboDBDataSource linesDataSource = DBDataSources.Get(correctionInvoiceLineTable);

					// Get values from base document and pass them into the select stock screen.
					int? baseType = Convertor.ConvertToInt32Nullable(linesDataSource.GetValue("BaseType", activeRowNumber - 1));
					int? baseEntry = Convertor.ConvertToInt32Nullable(linesDataSource.GetValue("BaseEntry", activeRowNumber - 1));
					int? baseLine = Convertor.ConvertToInt32Nullable(linesDataSource.GetValue("BaseLine", activeRowNumber - 1));

					TordeniaStockSelectionForm selectionForm = new TordeniaStockSelectionForm(Parent, SboApplicationHelper.GetUniqueID(), this, activeRowNumber);
					selectionForm.ItemCode = tordeniaItemInfo.ItemCode;
					selectionForm.SboWhsCode = sboWhsCode;
					selectionForm.ParentItemGridID = m_linesMatrix.UniqueID;
					selectionForm.ParentItemGridQuantityID = GetParentItemGridQuantityID(lineUomCode);
					selectionForm.OriginalQuantity = wasQuantity;
					// CorrectionInvoice cares about this, other documents will always have this
					// attribute true - ignore.
					selectionForm.ShowCurrentStockForIssue = false;
					// Browse and convert against the line's own UOM.
					selectionForm.LineUomCode = lineUomCode;

					// Base doc.
					selectionForm.BaseType = baseType;
					selectionForm.BaseEntry = baseEntry;
					selectionForm.BaseLine = baseLine;

					Parent.AddUserForm(selectionForm);
				}
			}
		}

		protected override void OnItemPressed(string itemUID, bool beforeAction)
		{
			base.OnItemPressed(itemUID, beforeAction);

			if (beforeAction == false && m_btnSelectStock != null)
			{
				m_btnSelectStock.Enabled = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
                m_btnSelectStock.Visible = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
			}
		}

		protected override void OnAllMenuEvents(MenuEventArgs e)
		{
			base.OnAllMenuEvents(e);

			if (e.BeforeAction == false && m_btnSelectStock != null)
			{
				m_btnSelectStock.Enabled = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
                m_btnSelectStock.Visible = FormMode == SboFormMode.Add || FormMode == SboFormMode.Update;
			}
		}
		#endregion
	}
}

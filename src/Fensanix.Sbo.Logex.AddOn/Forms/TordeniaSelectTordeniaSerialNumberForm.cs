/*
 * Shows a grid of serial numbers for one item that are in stock, free and not yet linked, filtered
 * by batch number and LUID, and lets the user pick which ones to assign. Rows in the caller's list
 * are pre-selected when the grid loads. When OK is pressed, the selection is checked against the
 * pipe-separated quantities, and the caller's list is then replaced with the chosen rows. The
 * grid, the string copy in m_dataTable and that list share row indices and row values, so the grid
 * must be filled before any selection is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Sbo.Logex.Data;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	[SboForm(default(SboFormLoadType), "TORDENIA_0072", "TORDENIA_0065", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSelectTordeniaSerialNumbersForm.srf")]
	public class TordeniaSelectTordeniaSerialNumberForm : SboForm
	{
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private readonly string m_itemCode;
		/// <summary>
		/// Pipe-separated invariant-culture decimals, one per document line; m_batchNumber and
		/// m_luid, when not empty, must split into the same number of parts in the same order.
		/// </summary>
		private readonly string m_quantity;
		private readonly string m_batchNumber;
		private readonly string m_luid;
		/// <summary>
		/// Owned by the caller: it supplies the rows to pre-select and receives the final
		/// selection.
		/// </summary>
		private readonly List<DataRow> m_serialNumbersToAssign;

		private FormGrid m_grid;
		private FormButton m_okButton;
		/// <summary>
		/// String copy of the grid's data taken right after the query, so its row index i is grid
		/// row i.
		/// </summary>
		private DataTable m_dataTable;
		private FormEditText m_requiredQuantity;
		private FormEditText m_selectedQuantity;

		public TordeniaSelectTordeniaSerialNumberForm(SboAddOn parent, SboForm parentForm, string itemCode, string quantity, string batchNumber, string luid, List<DataRow> serialNumbersToAssign) :
			base(parent, "TORDENIA_0072", parentForm)
		{
			m_itemCode = itemCode;
			m_quantity = quantity;
			m_batchNumber = batchNumber;
			m_luid = luid;
			m_serialNumbersToAssign = serialNumbersToAssign;
		}

		public override void Initialize()
		{
			base.Initialize();

			DisableMenu("1282");
			DisableMenu("1281");
			DisableMenu("1304");

			LocalizationKey = "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm";
			InitializeItems();
			LoadFormData();
		}

		private void LoadFormData()
		{
			// The scope is completed only if FillGrid returns without throwing.
			using (new Freezer(this))
			using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
			{
				FillGrid();
				transactionScope.Complete();
			}
		}

		/// <summary>
		/// Maps grid column names to localization keys; each access builds a new dictionary.
		/// </summary>
		private static TordeniaDictionary<string, string> ColumnLocalizationKeys { get { return new TordeniaDictionary<string, string>
		{
			{ "SerialNumber", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.SerialNumber" },
			{ "LUID", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.Luid" },
			{ "SSCC", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.SSCC" },
			{ "ItriKey", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.ItriKey" },
			{ "BatchNumber", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.BatchNumber1" },
			{ "BestBeforeDate", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.Grid.BestBeforeDate" }
		};}}

		private void FillGrid()
		{
			using (new Freezer(this))
			{
				var query = SboCommands.GetSerialNumbersNotLinkedInStockFreeByItemBatchNumberLuid(Parent.SboConnection.DbTool, m_itemCode, m_batchNumber, m_luid);
				m_grid.SboDataTable.ExecuteQuery(query);
				m_grid.SboGrid.Columns.GetColumn<SboGridEditTextColumn>("InternalKey").Visible = false;

				// All values become strings here, which is what lets AreDataRowsEqual compare
				// caller rows by text.
				m_dataTable = m_grid.SboDataTable.GetAsDotNetDataTableWithStrings();
				m_grid.SboGrid.LocalizeColumns(ColumnLocalizationKeys, Parent.ScreenLocalizer);

				// Nested scan: a grid row is selected when every column of the caller's row has
				// the same text in it.
				foreach (var row1 in m_serialNumbersToAssign)
				{
					foreach (var row2 in m_dataTable.Rows)
					{
						if (AreDataRowsEqual(row1, (DataRow)row2))
						{
							var index = m_dataTable.Rows.IndexOf((DataRow)row2);
							m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows.Add(index);
						}
					}
				}
			}
		}

		private void InitializeItems()
		{
			m_grid = AddGrid("GRD_SERNUM", "DT_SERNUM");
			m_requiredQuantity = AddEditText("REQQTY", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.RequiredQuantity", Fensanix.Foundation.SboGui.Data.SboUserDataSourceDataType.LongNumber, SboBusinessObjectType.None, null, false, true);
			m_selectedQuantity = AddEditText("SELQTY", "Logex.AddOn.Forms.SelectTordeniaSerialNumberForm.SelectedQuantity", Fensanix.Foundation.SboGui.Data.SboUserDataSourceDataType.LongNumber, SboBusinessObjectType.None, null, false, true);

			// For example, "2|1.5" sums to a required quantity of 3.5.
			var quantities = m_quantity.Split('|').Select(x => decimal.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			m_requiredQuantity.ValueDecimal = quantities.Sum();

			m_okButton = AddOkButton();
			InitializeItems_Events();
		}

		private void InitializeItems_Events()
		{
			m_okButton.SboButton.ItemPressed += m_okButton_ItemPressed;
			m_grid.SboGrid.Click += m_grid_Click;
		}

		private void m_grid_Click(object sender, SboGridEventArgs e)
		{
			if (!e.BeforeAction)
			{
				// Only the count is used, so the selected quantity field shows how many rows are
				// selected.
				var selectedRows = m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows;
				int[] selectedRowIndices = selectedRows != null ? new int[selectedRows.Count] : Array.Empty<int>();
				m_selectedQuantity.ValueInt = selectedRowIndices.Length;
			}
		}

		private void m_okButton_ItemPressed(object sender, SboButtonEventArgs e)
		{
			if (e.BeforeAction)
			{
				// SaveResult either returns true or throws, so a failed check ends the press
				// through the exception.
				if (!SaveResult())
				{
					e.Cancel = true;
				}
				// Marks the parent form as changed so its new serial number assignment can be
				// saved there.
				ParentForm.FormMode = SboFormMode.Update;
			}
		}

		private bool SaveResult()
		{
			var selectedRows = m_grid.SboGrid.InternalSboGridObject.Rows.SelectedRows;
			// A null selection gives length zero and ends in the NoRowSelected error.
			var selectedRowIndices = new int[selectedRows?.Count ?? 0];

			for (var i = 0; i < selectedRowIndices.Length; i++)
			{
				selectedRowIndices[i] = selectedRows.Item(i, SAPbouiCOM.BoOrderType.ot_RowOrder);
			}

			if (selectedRowIndices.Length == 0)
				throw new FensanixException(FensanixErrors.NoRowSelected(s_log));

			ValidateSelectedRows(selectedRowIndices);

			// The list is cleared only after validation passes, so a rejected selection leaves the
			// caller's previous rows untouched.
			m_serialNumbersToAssign.Clear();
			foreach (var index in selectedRowIndices)
			{
				m_serialNumbersToAssign.Add(m_dataTable.Rows[index]);
			}
			return true;
		}

		private void ValidateSelectedRows(int[] selectedRowIndices)
		{
			// Checks LUID groups first, then batch groups, then the total row count.
			var quantities = m_quantity.Split('|').Select(x => decimal.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

			// Validate selected rows for m_luid
			ValidateSelectedRows_GroupQuantities(selectedRowIndices, quantities, m_luid, "LUID", FensanixErrors.NumberOfSelectedLinesForLuidDoesntMatchTheTordeniaQuantityOfTheDocumentLine);

			// Validate selected rows for m_batchNumber
			ValidateSelectedRows_GroupQuantities(selectedRowIndices, quantities, m_batchNumber, "BatchNumber", FensanixErrors.NumberOfSelectedLinesForBatchNumberDoesntMatchTheTordeniaQuantityOfTheDocumentLine);

			// The total must match exactly: quantities 2 and 1 need exactly three selected rows.
			if (quantities.Sum() != selectedRowIndices.Length)
				throw new FensanixException(FensanixErrors.NumberOfSelectedLinesDoesntMatchTheQuantityOfTheDocumentLine(s_log));
		}

		private void ValidateSelectedRows_GroupQuantities(int[] selectedRowIndices, decimal[] quantities, string groupParameter, string columnName, Func<ILog, string, FensanixError> fensanixErrorFunc)
		{
			if (!string.IsNullOrEmpty(groupParameter))
			{
				// Sums the quantities per distinct group value; for example, LUID "A|A|B" with
				// quantities "2|1|1" gives A=3 and B=1.
				var groupDictionary = new TordeniaDictionary<string, decimal>();
				var groupParameterSplit = groupParameter.Split('|');
				for (var i = 0; i < groupParameterSplit.Length; i++)
				{
					var groupItem = groupParameterSplit[i];
					if (groupDictionary.ContainsKey(groupItem))
					{
						// Relies on quantities[i] lining up with the i-th group value, so both
						// strings need the same number of parts.
						groupDictionary[groupItem] += quantities[i];
					}
					else
					{
						groupDictionary.Add(groupItem, quantities[i]);
					}
				}

				foreach (var index in selectedRowIndices)
				{
					var rowValue = m_dataTable.Rows[index][columnName].ToString();
					// Each selected row uses up one unit of its group's quantity.
					groupDictionary[rowValue]--;
				}

				foreach (var kvp in groupDictionary)
				{
					// A group left above zero had too few rows selected and one below zero had too
					// many; the first mismatch found is reported with its group value.
					if (kvp.Value != decimal.Zero)
						throw new FensanixException(fensanixErrorFunc(s_log, kvp.Key));
				}
			}
		}

		/// <summary>
		/// Only the columns of row1's table are compared, using ordinal comparison of their string
		/// forms, so each of those column names must also exist in row2.
		/// </summary>
		private static bool AreDataRowsEqual(DataRow row1, DataRow row2)
		{
			foreach (DataColumn column in row1.Table.Columns)
			{
				if (!string.Equals(row1[column.ColumnName].ToString(), row2[column.ColumnName].ToString(), StringComparison.Ordinal))
				{
					return false;
				}
			}
			return true;
		}
	}
}

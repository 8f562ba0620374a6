/*
 * Shows one item batch's header details and a matrix of its batch attributes, loaded by a query
 * into an SBO data table. The user edits attribute values, and each edited value is checked by
 * running it through the row's selected convertor. On OK the matrix is flushed, every row is
 * collected into ItemTransactionalBatchAttributeInfo objects and saved in one provider call inside
 * a transaction, and the form then clears and reloads its data. The write-only properties must be
 * set before Initialize, which copies them into captions and runs the first LoadFormData. The
 * matrix columns are bound to data table columns by fixed indices, so those indices must match the
 * column order of the query's result.
 */
using System;
using System.Collections.ObjectModel;

using System.Transactions;

using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// The layout comes from the embedded .srf resource named here, and the control, column and
	/// data table IDs in Definitions are looked up in that layout by Initialize.
	/// </summary>
	[SboForm(SboFormLoadType.XmlFile, "TORDENIA_0048",
		SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChangeBatchAttributesForm.srf")]
	public class TordeniaChangeBatchAttributesForm : SboForm
	{
		private SboMatrix m_gridBatchAttributes;
		private SboButton m_btnOk;
		private SboButton m_btnCancel;

		/// <summary>
		/// Filled by LoadFormData's query; each matrix column is bound to one of its columns, and
		/// FlushToDataSource writes matrix edits back into it.
		/// </summary>
		private SboDataTable m_batchAttributesDataTable;

		/// <summary>
		/// Logger for the type that declares this field, found through reflection.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private static class Definitions
		{
			public const string BTN_OK_ID = "1";
			public const string GRID_ID = "TORDENIA_G_BATT";
			public const string DATA_TABLE_BATCH_ATTRIBUTES_ID = "TORDENIA_DT_BAT";
			public const string BTN_CANCEL_ID = "2";

			public const string ITEM_STATIC_TEXT_ID = "TORDENIA_1001";
			public const string ITEM_EDIT_TEXT_ID = "TORDENIA_1002";
			public const string BATCH_STATIC_TEXT_ID = "TORDENIA_1003";
			public const string BATCH_EDIT_TEXT_ID = "TORDENIA_1004";
			public const string BATCH2_STATIC_TEXT_ID = "TORDENIA_1005";
			public const string BATCH2_EDIT_TEXT_ID = "TORDENIA_1006";
			public const string BESTBEFORE_STATIC_TEXT_ID = "TORDENIA_1007";
			public const string BESTBEFORE_EDIT_TEXT_ID = "TORDENIA_1008";
			public const string ITEM_CODE_STATIC_TEXT_ID = "TORDENIA_1009";

			/// <summary>
			/// Positions of columns in the result of SboCommands.GetBatchAttributes; BindDataTable
			/// and the first-row check in LoadFormData both depend on this order.
			/// </summary>
			public const int DATA_TABLE_COLUMN_INDEX_ITEM = 0;
			public const int DATA_TABLE_COLUMN_INDEX_ITRIKEY = 1;
			public const int DATA_TABLE_COLUMN_INDEX_INTERNALKEY = 2;
			/// <summary>
			/// The save handler reads this column as an integer, and 0 means the row already has an
			/// internal key.
			/// </summary>
			public const int DATA_TABLE_COLUMN_INDEX_INTERNALKEY_ISNULL = 3;
			public const int DATA_TABLE_COLUMN_INDEX_BATCHATTRIBUTECODE = 4;
			public const int DATA_TABLE_COLUMN_INDEX_BATCHATTRIBUTENAME = 5;
			public const int DATA_TABLE_COLUMN_INDEX_VALUE = 6;
			public const int DATA_TABLE_COLUMN_INDEX_CONVERTOR = 7;
			public const int DATA_TABLE_COLUMN_INDEX_VALUE_ENTRY_OPTION = 8;
			public const int DATA_TABLE_COLUMN_INDEX_IS_LINKED_TO_BATCH = 9;

			/// <summary>
			/// Unique IDs of the matrix columns, used with GetCell and the Columns indexer.
			/// </summary>
			public const string COLUMN_BATCH_ATTRIBUTE_CODE_ID = "C_BAC";
			public const string COLUMN_BATCH_ATTRIBUTE_NAME_ID = "C_BAN";
			public const string COLUMN_VALUE_ID = "C_VAL";
			public const string COLUMN_CONVERTOR_ID = "C_CONV";
			public const string COLUMN_ITEM = "C_ITM";
			public const string COLUMN_ITRIKEY = "C_ITRI";
			public const string COLUMN_INTERNALKEY = "C_INT";
			public const string COLUMN_INTERNALKEY_ISNULL = "C_INT_IN";
			public const string COLUMN_VALUE_ENTRY_OPTION_ID = "C_VEO";
			public const string COLUMN_IS_LINKED_TO_BATCH_ID = "C_ILTB";
		}

		#region fields

		private SboStaticText m_lblItemLabel;
		private SboStaticText m_lblItem;
		private SboStaticText m_lblItemCode;
		private SboStaticText m_lblBatchLabel;
		private SboStaticText m_lblBatch;
		private SboStaticText m_lblBatch2Label;
		private SboStaticText m_lblBatch2;
		private SboStaticText m_lblBestBeforeDateLabel;
		private SboStaticText m_lblBestBeforeDate;
		/// <summary>
		/// Used both as the item code caption and as a filter in the batch attribute query.
		/// </summary>
		private string m_itemCode;
		private SboMatrixComboBoxColumn m_matrixConvertorColumn;
		private string m_itemDescription;
		private string m_batchNumber;
		private string m_batchNumber2;
		/// <summary>
		/// Null shows an empty best-before caption instead of a formatted date.
		/// </summary>
		private DateTime? m_bestBeforeDate;
		/// <summary>
		/// Used as a query filter, stamped on every saved row and passed again to
		/// AddUpdateBatchAttributes.
		/// </summary>
		private int m_itriKey;

		#endregion

		#region public properties
		/// <summary>
		/// Write-only inputs: Initialize reads the captions once, so they must be set before the
		/// form is initialized, while ItemCode and ItriKey are read again on each reload.
		/// </summary>
		public string ItemCode
		{
			set
			{
				m_itemCode = value;
			}
		}

		public string ItemDescription
		{
			set
			{
				m_itemDescription = value;
			}
		}

		public string BatchNumber
		{
			set
			{
				m_batchNumber = value;
			}
		}
		public string BatchNumber2
		{
			set
			{
				m_batchNumber2 = value;
			}
		}
		public DateTime? BestBeforeDate
		{
			set
			{
				m_bestBeforeDate = value;
			}
		}
		public int ItriKey
		{
			set
			{
				m_itriKey = value;
			}
		}

		#endregion

		#region constructor

		/// <summary>
		/// Passes an explicit form UID to the base form; the other constructor lets the base form
		/// supply it.
		/// </summary>
		public TordeniaChangeBatchAttributesForm(SboAddOn parent, string formUID, SboForm parentForm)
			: base(parent, formUID, parentForm)
		{
		}

		public TordeniaChangeBatchAttributesForm(SboAddOn parent, SboForm parentForm)
			:
			base(parent, parentForm)
		{
		}

		#endregion

		/// <summary>
		/// base.Initialize runs first, then controls and the data table are fetched, and only then
		/// is LoadFormData called, because it binds to both.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// set form mode to ok; editing the data switches the form to update mode
			FormMode = SboFormMode.OK;

			// link to controls
			m_gridBatchAttributes = Controls.Get<SboMatrix>(Definitions.GRID_ID);
			// Gives the matrix a localization key that SetColumns later applies through the screen
			// localizer.
			m_gridBatchAttributes.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.Matrix";
			// The Validate handler checks single value cells as they are edited; the OK handler
			// checks every row again before saving.
			m_gridBatchAttributes.Validate += m_gridBatchAttributes_Validate;

			//set options to matrix convertor column
			m_matrixConvertorColumn = m_gridBatchAttributes.Columns.Get<SboMatrixComboBoxColumn>(Definitions.COLUMN_CONVERTOR_ID);
			// The combo stores the convertor code and shows its localized description; the chosen
			// code is later passed to GetConvertor during validation and saving.
			m_matrixConvertorColumn.DisplayValidValueDescription = true;
			m_matrixConvertorColumn.ValidValues.AddLocalizedDescription("CONVSTR", "Logex.AddOn.ValueConvertor.CONVSTR", this.Parent.ScreenLocalizer);
			m_matrixConvertorColumn.ValidValues.AddLocalizedDescription("CONVDTTM", "Logex.AddOn.ValueConvertor.CONVDTTM", this.Parent.ScreenLocalizer);
			m_matrixConvertorColumn.ValidValues.AddLocalizedDescription("CONVDBL", "Logex.AddOn.ValueConvertor.CONVDBL", this.Parent.ScreenLocalizer);
			m_matrixConvertorColumn.ValidValues.AddLocalizedDescription("CONVINT", "Logex.AddOn.ValueConvertor.CONVINT", this.Parent.ScreenLocalizer);
			m_matrixConvertorColumn.ValidValues.AddLocalizedDescription("CONVVL", "Logex.AddOn.ValueConvertor.CONVVL", this.Parent.ScreenLocalizer);

			m_batchAttributesDataTable = DataTables.Get(Definitions.DATA_TABLE_BATCH_ATTRIBUTES_ID);

			//Register events

			//ok button
			m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
			m_btnOk.Click += m_btnOk_Click;

			//cancel button
			m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
			m_btnCancel.Click += m_btnCancelClick;
			// The cancel click handler has an empty body.
			m_btnCancel.Enabled = true;

			//item 
			m_lblItem = Controls.Get<SboStaticText>(Definitions.ITEM_EDIT_TEXT_ID);
			m_lblItem.Caption = this.m_itemDescription;

			m_lblItemLabel = Controls.Get<SboStaticText>(Definitions.ITEM_STATIC_TEXT_ID);
			m_lblItemLabel.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.Item";

			//batch number
			m_lblBatch = Controls.Get<SboStaticText>(Definitions.BATCH_EDIT_TEXT_ID);
			m_lblBatch.Caption = this.m_batchNumber;

			m_lblBatchLabel = Controls.Get<SboStaticText>(Definitions.BATCH_STATIC_TEXT_ID);
			m_lblBatchLabel.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BatchNumber";

			//batch number 2
			m_lblBatch2 = Controls.Get<SboStaticText>(Definitions.BATCH2_EDIT_TEXT_ID);
			m_lblBatch2.Caption = this.m_batchNumber2;

			m_lblBatch2Label = Controls.Get<SboStaticText>(Definitions.BATCH2_STATIC_TEXT_ID);
			m_lblBatch2Label.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BatchNumber2";

			//best before date
			m_lblBestBeforeDate = Controls.Get<SboStaticText>(Definitions.BESTBEFORE_EDIT_TEXT_ID);
			// A set date is formatted with DateTimeHelper.DateTimeFormat, and null gives an empty
			// caption.
			m_lblBestBeforeDate.Caption = (this.m_bestBeforeDate != null) ? this.m_bestBeforeDate.Value.ToString(DateTimeHelper.DateTimeFormat) : "";

			m_lblBestBeforeDateLabel = Controls.Get<SboStaticText>(Definitions.BESTBEFORE_STATIC_TEXT_ID);
			m_lblBestBeforeDateLabel.LocalizationKey = "Logex.AddOn.ChangeBatchAttributesForm.BestBeforeDate";

			//item code
			m_lblItemCode = Controls.Get<SboStaticText>(Definitions.ITEM_CODE_STATIC_TEXT_ID);
			m_lblItemCode.Caption = this.m_itemCode;

			//first record
			DisableMenu("1290");
			//move-prev
			DisableMenu("1289");
			//move-next
			DisableMenu("1288");
			//last record
			DisableMenu("1291");
			//delete row
			DisableMenu("1293");

			//load form data
			LoadFormData();
		}

		#region validation

		/// <summary>
		/// Acts only before the action and only when the edited column is the one at index
		/// DATA_TABLE_COLUMN_INDEX_VALUE, so other columns and after-action events do nothing.
		/// </summary>
		private void m_gridBatchAttributes_Validate(object sender, SboMatrixEventArgs e)
		{
			if (e.BeforeAction && e.ColumnID == m_gridBatchAttributes.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_VALUE].UniqueID)
			{
				using (TransactionScope tra = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
					{
						TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(dbCon);
						SboMatrixEditTextCell valCell = m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_VALUE_ID, e.Row);

						string value = valCell.Value;
						string convertor;
						// An empty value is accepted unchecked unless the row's entry option is
						// "REQUIRED"; then the empty string itself goes through the convertor, and
						// the conversion decides whether it passes. Example: "" with option
						// REQUIRED is converted, and "" with any other option is skipped.
						if (!String.IsNullOrEmpty(value) ||
						   m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_VALUE_ENTRY_OPTION_ID, e.Row).Value == "REQUIRED"
						   )
						{
							try
							{
								// The value is converted from string to object and back, and both
								// results are discarded; only a thrown exception matters here.
								convertor = m_gridBatchAttributes.GetCell<SboMatrixComboBoxCell>(Definitions.COLUMN_CONVERTOR_ID, e.Row).Selected.Value;
								object dbObjValue = convProvider.GetConvertor(convertor).ConvertStringToObject(value);
								convProvider.GetConvertor(convertor).ConvertObjectToString(dbObjValue);
							}
							catch (Exception ex)
							{
								// A conversion failure is logged and reported with the entered
								// value and the attribute code, so the user can see which row was
								// rejected.
								s_log.Error(ex);

								Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaChangeBatchAttributesForm.Errors.ValueNotValid",
									SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, value, m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ATTRIBUTE_CODE_ID, e.Row).Value);
								// Cancelling the before-action event rejects the entered value.
								e.Cancel = true;
								tra.Complete();

								return;
							}
						}
					}
					tra.Complete();
				}
			}
		}

		#endregion

		#region event handling

		private void m_btnOk_Click(object sender, SboButtonEventArgs e)
		{
			// Only Update mode saves, so a click while the form is in OK mode does nothing here.
			if (FormMode == SboFormMode.Update)
			{
				// Copies the matrix edits into the bound data table before rows are read and
				// saved.
				m_gridBatchAttributes.FlushToDataSource();

				using (TransactionScope tra = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
					{
						TordeniaItemTransactionalBatchAttributeProvider provider = new TordeniaItemTransactionalBatchAttributeProvider(dbCon);
						TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(dbCon);
						Collection<ItemTransactionalBatchAttributeInfo> batchAttributeInfos = new Collection<ItemTransactionalBatchAttributeInfo>();
						SboMatrixEditTextCell edtCell;
						SboMatrixComboBoxCell cboCell;
						SboMatrixCheckBoxCell chkCell;

						// Matrix rows are 1-based, so the loop runs from 1 to RowCount inclusive.
						for (int i = 1; i <= m_gridBatchAttributes.InternalSboMatrixObject.RowCount; i++)
						{
							ItemTransactionalBatchAttributeInfo batchAttributeInfo = new ItemTransactionalBatchAttributeInfo();

							edtCell = m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_INTERNALKEY_ISNULL, i);
							// A flag of 0 marks an existing record, so its internal key is copied;
							// otherwise InternalKey keeps its default value in the new info
							// object.
							if(Convert.ToInt32(edtCell.Value) == 0)
							{ 
								edtCell = m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_INTERNALKEY, i);
								batchAttributeInfo.InternalKey = Convert.ToInt32(edtCell.Value);
							}

							batchAttributeInfo.ItriKey = m_itriKey;

							edtCell = m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ATTRIBUTE_CODE_ID, i);
							batchAttributeInfo.BatchAttributeCode = edtCell.Value;

							cboCell = m_gridBatchAttributes.GetCell<SboMatrixComboBoxCell>(Definitions.COLUMN_CONVERTOR_ID, i);
							// The selected convertor code is kept on the info object and reused
							// below to convert the value.
							batchAttributeInfo.ValueConvertor = cboCell.Selected.Value;

							chkCell = m_gridBatchAttributes.GetCell<SboMatrixCheckBoxCell>(Definitions.COLUMN_IS_LINKED_TO_BATCH_ID, i);
							batchAttributeInfo.IsLinkedToBatch = chkCell.Checked;

							edtCell = m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_VALUE_ID, i);
							string value = edtCell.Value;

							try
							{
								// Uses the same empty-or-REQUIRED rule as the Validate handler.
								if (!String.IsNullOrEmpty(value) ||
								   m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_VALUE_ENTRY_OPTION_ID, i).Value == "REQUIRED"
								   )
								{
									// The value is stored after a string-to-object-to-string round
									// trip, so it is saved in the convertor's own string format
									// rather than as typed.
									batchAttributeInfo.AttributeValue = convProvider.GetConvertor(batchAttributeInfo.ValueConvertor).ConvertObjectToString(convProvider.GetConvertor(batchAttributeInfo.ValueConvertor).ConvertStringToObject(Convert.ToString(value)));
								}
								else
								{
									// An optional empty value is saved as an empty string without
									// calling the convertor.
									batchAttributeInfo.AttributeValue = "";
								}
							}
							catch (Exception ex)
							{
								// A single invalid row ends the whole save: no provider call is
								// made, and the return skips the reload, so the user's edits stay
								// in the matrix.
								s_log.Error(ex);

								Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaChangeBatchAttributesForm.Errors.ValueNotValid",
									SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, value, m_gridBatchAttributes.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ATTRIBUTE_CODE_ID, i).Value);
								e.Cancel = true;
								tra.Complete();

								return;
							}

							// Only rows that converted successfully reach the collection, and the
							// provider call runs only after every row has passed.
							batchAttributeInfos.Add(batchAttributeInfo);
						}

						// All rows are sent in one call together with the itri key, inside the
						// transaction scope opened above.
						provider.AddUpdateBatchAttributes(batchAttributeInfos, this.m_itriKey);
					}
					tra.Complete();
				}

				//save form data
				ClearFormData();
				// Reloading after the clear shows the saved values, including any the convertors
				// rewrote during saving.
				LoadFormData();
			}
		}

		/// <summary>
		/// SetColumns runs again after each resize, so the matrix is localized again and the helper
		/// columns are set back to width zero.
		/// </summary>
		protected override void OnResize()
		{
			base.OnResize();

			SetColumns();
		}

		private void m_btnCancelClick(object sender, SboButtonEventArgs e)
		{
		}
		#endregion

		#region data loading
		/// <summary>
		/// Loads the forms data and populates the screen fields.
		/// </summary>
		private void LoadFormData()
		{
			// Any failure while loading is logged at debug level and shown on the status bar, and
			// is not rethrown, so Initialize and the OK handler finish normally.
			try
			{
				#region load batch attributes
				using (TordeniaDbConnection dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
				{
					// The query is built from the itri key, the item code and the connection's
					// culture, then run directly into the form data table; the connection is
					// closed before binding starts.
					string stmtBatchAttr = SboCommands.GetBatchAttributes(m_itriKey, m_itemCode, dbCon.DbCultureInfo);
					this.m_batchAttributesDataTable.ExecuteQuery(stmtBatchAttr);
				}

				//bind matrix to data table columns
				if (m_gridBatchAttributes != null)
				{
					m_gridBatchAttributes.Columns[Definitions.COLUMN_VALUE_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_VALUE]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_BATCH_ATTRIBUTE_CODE_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_BATCHATTRIBUTECODE]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_BATCH_ATTRIBUTE_NAME_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_BATCHATTRIBUTENAME]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_CONVERTOR_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_CONVERTOR]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_INTERNALKEY].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_INTERNALKEY]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_INTERNALKEY_ISNULL].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_INTERNALKEY_ISNULL]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_ITEM].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_ITEM]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_ITRIKEY].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_ITRIKEY]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_VALUE_ENTRY_OPTION_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_VALUE_ENTRY_OPTION]);
					m_gridBatchAttributes.Columns[Definitions.COLUMN_IS_LINKED_TO_BATCH_ID].BindDataTable(this.m_batchAttributesDataTable.Columns[Definitions.DATA_TABLE_COLUMN_INDEX_IS_LINKED_TO_BATCH]);

					// The matrix is enabled and loaded only when the first result row has a batch
					// attribute code; otherwise neither step runs here.
					if (this.m_batchAttributesDataTable.Rows.Count > 0 &&
						!String.IsNullOrEmpty(Convert.ToString(this.m_batchAttributesDataTable.Rows[0][Definitions.DATA_TABLE_COLUMN_INDEX_BATCHATTRIBUTECODE])))
					{
						m_gridBatchAttributes.Enabled = true;
						m_gridBatchAttributes.LoadFromDataSource();
					}
				}
				#endregion

				SetColumns();
			}
			catch (Exception expUnhandled)
			{
				s_log.Debug(expUnhandled.Message, expUnhandled);
				Parent.SetStatusBarMessage(expUnhandled.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
			}
		}

		/// <summary>
		/// Applies localization, then sets five helper columns to width zero so they are hidden but
		/// still hold the keys and entry option that validation and saving read.
		/// </summary>
		private void SetColumns()
		{
			Parent.ScreenLocalizer.LocalizeSboControl(m_gridBatchAttributes);
			m_gridBatchAttributes.Columns[Definitions.COLUMN_ITRIKEY].Width = 0;
			m_gridBatchAttributes.Columns[Definitions.COLUMN_ITEM].Width = 0;
			m_gridBatchAttributes.Columns[Definitions.COLUMN_INTERNALKEY].Width = 0;
			m_gridBatchAttributes.Columns[Definitions.COLUMN_INTERNALKEY_ISNULL].Width = 0;
			m_gridBatchAttributes.Columns[Definitions.COLUMN_VALUE_ENTRY_OPTION_ID].Width = 0;
		}

		/// <summary>
		/// Empties the data table rows so the reload that follows starts from an empty table.
		/// </summary>
		private void ClearFormData()
		{
			this.m_batchAttributesDataTable.Rows.Clear();
		}

		#endregion
	}
}

/*
 * Lets the user pick an item, then shows customers' open quantities for that item in the left
 * matrix and the stored TordeniaAdvanceInventoryLocking records for it in the right matrix.
 * Initialize sets up the item chooser, the controls and their handlers, then calls LoadFormData
 * with no item, which empties and disables both matrices. Picking an item stores its code in the
 * edit box, and that code is the current item every handler reads. The right, left, up and down
 * buttons and the locked-matrix edits each write records inside a TransactionScope on a fresh
 * connection, then call LoadFormData to re-query both tables. SetColumns then rebinds the columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// The form is loaded from the XML resource named here, and ProcessFormXml, from
	/// IFormXmlProcessor, localizes that XML text.
	/// </summary>
	[SboForm(SboFormLoadType.XmlFile, "TORDENIA_0041", "TORDENIA_0039", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaAdvanceInventoryLockingForm.srf")]
	public class TordeniaAdvanceInventoryLockingForm : SboForm, IFormXmlProcessor
	{
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Definitions
		/// <summary>
		/// Ids of controls, choosers, data tables and matrix columns; Initialize and SetColumns
		/// look everything up by these strings, so they must match the ids in the form resource.
		/// </summary>
		private static class Definitions
		{
			public const string OK_BUTTON_ID = "1";
			public const string CANCEL_BUTTON_ID = "2";
			public const string RIGHT_BUTTON_ID = "TORDENIA_B_01";
			public const string LEFT_BUTTON_ID = "TORDENIA_B_02";
			public const string UP_BUTTON_ID = "TORDENIA_B_03";
			public const string DOWN_BUTTON_ID = "TORDENIA_B_04";
			public const string CFL_ITEM_ID = "TORDENIA_CL_01";
			public const string CFL_SBO_WHS_CODE_ID = "TORDENIA_CL_02";
			public const string OPEN_QTY_MATRIX_ID = "TORDENIA_M_SRC";
			public const string LOCKED_QTY_MATRIX_ID = "TORDENIA_M_DST";
			public const string OPEN_QTY_DATATABLE_ID = "TORDENIA_DT_SRC";
			public const string LOCKED_QTY_DATATABLE_ID = "TORDENIA_DT_DST";

			/// <summary>
			/// Zero-based positions of the open-quantity matrix columns; the handlers in this class
			/// address cells by column id instead.
			/// </summary>
			public const int CARD_CODE_OPEN_QTY_MATRIX_COLUMN_INDEX = 0;
			public const int CARD_NAME_OPEN_QTY_MATRIX_COLUMN_INDEX = 1;
			public const int OPEN_QUANTITY_OPEN_QTY_MATRIX_COLUMN_INDEX = 2;
			public const int UOM_OPEN_QTY_MATRIX_COLUMN_INDEX = 3;
			public const int QUANTITY_OPEN_QTY_MATRIX_COLUMN_INDEX = 4;

			public const string CARD_CODE_OPEN_QTY_MATRIX_COLUMN_ID = "TORDENIA_CS_01";
			public const string CARD_NAME_OPEN_QTY_MATRIX_COLUMN_ID = "TORDENIA_CS_02";
			public const string OPEN_QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID = "TORDENIA_CS_03";
			public const string UOM_OPEN_QTY_MATRIX_COLUMN_ID = "TORDENIA_CS_04";
			public const string QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID = "TORDENIA_CS_05";
			public const string WAREHOUSE_OPEN_MATRIX_COLUMN_ID = "TORDENIA_CS_06";

			public const int CARD_CODE_LOCKED_QTY_MATRIX_COLUMN_INDEX = 0;
			public const int CARD_NAME_LOCKED_QTY_MATRIX_COLUMN_INDEX = 1;
			public const int OPEN_QUANTITY_LOCKED_QTY_MATRIX_COLUMN_INDEX = 2;
			public const int UOM_LOCKED_QTY_MATRIX_COLUMN_INDEX = 3;
			public const int INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_INDEX = 4;
			public const int SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_INDEX = 5;

			public const string CARD_CODE_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_01";
			public const string CARD_NAME_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_02";
			public const string OPEN_QUANTITY_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_03";
			public const string UOM_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_04";
			public const string INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_05";
			public const string SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_06";
			public const string WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID = "TORDENIA_CD_07";


			public const string ITEM_DS_ID = "OITMDS";
			public const string ITEM_LBL_ID = "TORDENIA_L_001";
			public const string ITEM_EDIT_ID = "TORDENIA_E_001";
			public const string ITEM_NAME_EDIT_ID = "TORDENIA_E_002";
		}
		#endregion

		public TordeniaAdvanceInventoryLockingForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
		{
		}

		#region Members

		private SboButton m_btnOk;
		private SboButton m_btnCancel;
		private SboButton m_btnRight;
		private SboButton m_btnLeft;
		private SboButton m_btnUp;
		private SboButton m_btnDown;
		private SboUserDataSource m_itemDS;
		private SboChooseFromList m_itemChooseFromList;
		private SboEditText m_txtItem;
		private SboEditText m_txtItemName;
		private SboMatrix m_openQtyMatrix;
		private SboMatrix m_lockedQtyMatrix;
		private SboDataTable m_openQtyDataTable;
		private SboDataTable m_lockedQtyDataTable;

		/// <summary>
		/// Database culture of the SBO connection; every number read from a matrix cell is parsed
		/// with it, so decimal separators follow the database format.
		/// </summary>
		private IFormatProvider m_fmtProvDb;

		/// <summary>
		/// Open-matrix size captured once in Initialize, before any resize, so OnResize can keep
		/// the designed width.
		/// </summary>
		private Size originalOpenQtyGridSize;
		#endregion

		public override void Initialize()
		{
			InternalSboFormObject.Settings.Enabled = true;

			base.Initialize();

			#region Initialize ChooseFromLists

			m_itemChooseFromList = ChooseFromLists.Get(Definitions.CFL_ITEM_ID);
			//add base condition
			//adding filtering condition syntax "base_condition AND ((visible_group_1 OR visible_group_2...) OR visible_group_n)". No finer options possible.
			m_itemChooseFromList.Conditions.Add("U_TORDENIA_ASLA", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
			// The count of visible item groups picks the filter shape: none adds only the
			// inventory condition, one adds a single group test, and two or more build the
			// bracketed OR list.
			if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
			{
				m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);

				if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
				{
					m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal,
						LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);

					// Items are filtered as U_TORDENIA_ASLA = Y AND InvntItem = Y AND (group 1 OR group
					// 2 ... OR group n). The first group opens the bracket and the last one closes
					// it, so this loop adds only the middle groups. With groups A, B, C it adds
					// only B; with two groups it runs zero times.
					for (int i = 1; i < LogexGuiData.GI.VisibleItemGroups.Count - 1; i++)
					{
						m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString(), SboConditionReleationship.Or);
					}

					// The last group closes the bracket and ends the chain with no relationship;
					// with groups A and B the filter becomes U_TORDENIA_ASLA = Y AND InvntItem = Y
					// AND (A OR B).
					m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal,
						LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(), SboConditionReleationship.None, 1);
				}
				else
				{
					// A single group needs no bracket, so the filter is U_TORDENIA_ASLA = Y AND
					// InvntItem = Y AND ItmsGrpCod equal to that one group.
					m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
				}
			}
			else
			{
				// With no visible item groups, every inventory item marked U_TORDENIA_ASLA is offered.
				m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
			}



			#endregion

			#region Initialize DataSources
			// The item edit box is bound to this data source below, and the chooser handler writes
			// the picked code into it.
			m_itemDS = this.UserDataSources.Add(Definitions.ITEM_DS_ID, 20);
			#endregion

			#region Initialize Matrices
			m_openQtyMatrix = Controls.Get<SboMatrix>(Definitions.OPEN_QTY_MATRIX_ID);
			m_openQtyMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
			m_openQtyMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_openQtyMatrix_Validate);
			m_openQtyMatrix.AffectsFormMode = false;
			originalOpenQtyGridSize = m_openQtyMatrix.Size;


			m_lockedQtyMatrix = Controls.Get<SboMatrix>(Definitions.LOCKED_QTY_MATRIX_ID);
			m_lockedQtyMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
			m_lockedQtyMatrix.Validate += new EventHandler<SboMatrixEventArgs>(m_lockedQtyMatrix_Validate);
			m_lockedQtyMatrix.AffectsFormMode = false;

			// The warehouse combo column of the locked matrix gets one blank entry, then one entry
			// of code and name per row the warehouse query returns, so a row can also be set to no
			// warehouse.
			using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ) )
			{
                m_lockedQtyMatrix.Columns[Definitions.WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID].InternalSboColumnObject.ValidValues.Add("", "");

                using (System.Data.Common.DbDataReader reader = connection.CreateCommand(SboCommands.GetKnownSboWarehouses(true)).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        m_lockedQtyMatrix.Columns[Definitions.WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID].InternalSboColumnObject.ValidValues.Add(Convert.ToString(reader["WhsCode"]), 
															Convert.ToString(reader["WhsName"]));
                    }
                }
            }
			#endregion

			#region Initialize DataTables
			// Both data tables are filled by the queries in LoadFormData and bound to the matrix
			// columns in SetColumns.
			m_openQtyDataTable = DataTables.Get(Definitions.OPEN_QTY_DATATABLE_ID);
			m_lockedQtyDataTable = DataTables.Get(Definitions.LOCKED_QTY_DATATABLE_ID);
			#endregion

			#region Initialize Buttons
			m_btnOk = Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
			m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);

			m_btnCancel = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
			m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancel_Click);
			// Cancel is hidden and its click handler does nothing.
			m_btnCancel.Visible = false;
			m_btnCancel.AffectsFormMode = false;

			m_btnRight = Controls.Get<SboButton>(Definitions.RIGHT_BUTTON_ID);
			m_btnRight.Click += new EventHandler<SboButtonEventArgs>(m_btnRight_Click);
			m_btnRight.ImagePath = "BUTTONDOCKRIGHT";

			m_btnLeft = Controls.Get<SboButton>(Definitions.LEFT_BUTTON_ID);
			m_btnLeft.Click += new EventHandler<SboButtonEventArgs>(m_btnLeft_Click);
			m_btnLeft.ImagePath = "BUTTONDOCKLEFT";
			m_btnLeft.AffectsFormMode = false;

			m_btnUp = Controls.Get<SboButton>(Definitions.UP_BUTTON_ID);
			m_btnUp.Click += new EventHandler<SboButtonEventArgs>(m_btnUp_Click);
			m_btnUp.ImagePath = "BUTTONUP";
			m_btnUp.AffectsFormMode = false;

			m_btnDown = Controls.Get<SboButton>(Definitions.DOWN_BUTTON_ID);
			m_btnDown.Click += new EventHandler<SboButtonEventArgs>(m_btnDown_Click);
			m_btnDown.ImagePath = "BUTTONDOWN";
			m_btnDown.AffectsFormMode = false;
			#endregion

			#region Initialize TextBoxes
			m_txtItem = Controls.Get<SboEditText>(Definitions.ITEM_EDIT_ID);
			m_txtItem.AffectsFormMode = false;
			m_txtItem.ChooseFromList += new EventHandler<SboChooseFromListEventArgs>(m_txtItem_ChooseFromList);

			m_txtItemName = Controls.Get<SboEditText>(Definitions.ITEM_NAME_EDIT_ID);
			#endregion

			#region Bind Formcontrols to DB
			m_txtItem.BindToUserDataSource(Definitions.ITEM_DS_ID);
			m_txtItem.SetChooseFromList(Definitions.CFL_ITEM_ID, "ItemCode");
			#endregion

			// Must be set before the first load and before any handler runs, because every cell
			// parse uses it.
			m_fmtProvDb = Parent.SboConnection.DbCultureInfo;

			// No item is chosen yet, so this clears both tables and disables both matrices.
			LoadFormData(null);

			// Disable the standard buttons and menu functionalities.
			DisableMenu("1290");
			DisableMenu("1289");
			DisableMenu("1288");
			DisableMenu("1291");
			DisableMenu("1293");
			DisableMenu("1281");
		}

		/// <summary>
		/// After the base resize, the open matrix keeps its original width but takes the locked
		/// matrix's current height.
		/// </summary>
		protected override void OnResize()
		{
			base.OnResize();
			m_openQtyMatrix.Size = new Size(originalOpenQtyGridSize.Width, m_lockedQtyMatrix.Height);
		}

		/// <summary>
		/// Before an edit is accepted, a non-numeric quantity is refused with a status message.
		/// After the edit, a new quantity or warehouse is written to the record whose key sits in
		/// the hidden IntKey cell, and then both tables reload. Edits to any other column are
		/// ignored.
		/// </summary>
		private void m_lockedQtyMatrix_Validate(object sender, SboMatrixEventArgs e)
		{
			if(e.BeforeAction && e.ColumnID == Definitions.OPEN_QUANTITY_LOCKED_QTY_MATRIX_COLUMN_ID)
			{
				double value;

				if(!double.TryParse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, m_fmtProvDb, out value))
				{

					e.Cancel = true;
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
					return;
				}
			}
			else if(!e.BeforeAction && e.ColumnID == Definitions.OPEN_QUANTITY_LOCKED_QTY_MATRIX_COLUMN_ID)
			{
				// The value is parsed again here because this pass writes it; a failed parse still
				// cancels, and no record is touched.
				double value;

				if(!double.TryParse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, m_fmtProvDb, out value))
				{

					e.Cancel = true;
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
					return;
				}

				// The record is read, changed and updated inside one transaction scope; Complete
				// commits only if nothing threw before it, and disposing the scope without
				// Complete rolls the work back.
				int internalKey = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, e.Row).Value, NumberStyles.Integer, m_fmtProvDb);

				using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
					{
						TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

						using(TordeniaAdvanceInventoryLocking bo = provider.GetBO(internalKey))
						{
							// When no record has this key, nothing is written, and the reload
							// below shows what the database holds.
							if(bo != null)
							{
								bo.Quantity = value;
								provider.UpdateBO(bo, false, false);
							}
						}
					}
					scope.Complete();
				}
				// Re-querying both tables makes both matrices match what was just saved.
				LoadFormData(m_txtItem.Value);
			}else if(!e.BeforeAction && e.ColumnID == Definitions.WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID){
                int internalKey = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, e.Row).Value, NumberStyles.Integer, m_fmtProvDb);

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default )) {
                        TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

                        using (TordeniaAdvanceInventoryLocking bo = provider.GetBO(internalKey)) {
                            if (bo != null) {
                                var selectedWarehouse = m_lockedQtyMatrix.GetCell<SboMatrixComboBoxCell>(Definitions.WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID, e.Row).Selected;
                                bo.SboWhsCode = selectedWarehouse?.Value;

                                provider.UpdateBO(bo, false, false);
                            }
                        }
                    }
                    scope.Complete();
                }
                LoadFormData(m_txtItem.Value);
            }
		}

		/// <summary>
		/// Before an edit of the open quantity is accepted, it must parse as a number and must not
		/// exceed the hidden Quantity cell of the same row. For example, with Quantity 10, typing
		/// 12 is refused and typing 8 passes. The accepted value stays only in the matrix until the
		/// right button copies it into a new record. Every other validate call, including
		/// after-action ones, sets the form mode to OK.
		/// </summary>
		private void m_openQtyMatrix_Validate(object sender, SboMatrixEventArgs e)
		{
			if(e.BeforeAction && e.ColumnID == Definitions.OPEN_QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID)
			{
				double newQuantity;

				if(!double.TryParse(m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, m_fmtProvDb, out newQuantity))
				{
					e.Cancel = true;
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
					return;
				}

				// The hidden Quantity column, width 0 in SetColumns, holds this row's upper limit.
				double originalQuantity = double.Parse(m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID,
																						  e.Row).Value, NumberStyles.Float, m_fmtProvDb);

				if(newQuantity > originalQuantity)
				{
					e.Cancel = true;
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.QuantityTooLarge", 
														SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
					return;
				}
			}
			else
			{
				FormMode = SboFormMode.OK;
			}
		}

		#region Events
		/// <summary>
		/// Matrix rows count from 1, and selectedRow &lt; RowCount ensures a row exists below. With
		/// 3 rows, selecting row 3 does nothing, and so does having no row selected, which fails
		/// the &gt; 0 test. After the swap, the selection moves to selectedRow + 1 so it stays on
		/// the same record.
		/// </summary>
		private void m_btnDown_Click(object sender, SboButtonEventArgs e)
		{
			int selectedRow = m_lockedQtyMatrix.GetNextSelectedMatrixRow(0);

			if(selectedRow < m_lockedQtyMatrix.RowCount && selectedRow > 0)
			{
				using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
					{
						TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

						int internalKeyOfSelected = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, selectedRow).Value, NumberStyles.Integer, m_fmtProvDb);
						int internalKeyOfNext = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, selectedRow + 1).Value, NumberStyles.Integer, m_fmtProvDb);

						using(TordeniaAdvanceInventoryLocking selectedBO = provider.GetBO(internalKeyOfSelected))
						{
							using(TordeniaAdvanceInventoryLocking nextBO = provider.GetBO(internalKeyOfNext))
							{
								if(selectedBO != null && nextBO != null)
								{
									// The two records trade Sequence values, so 4 and 5 become 5
									// and 4; both updates share one transaction, so they commit
									// together or not at all.
									int tempOrdinal = selectedBO.Sequence;
									selectedBO.Sequence = nextBO.Sequence;
									nextBO.Sequence = tempOrdinal;

									provider.UpdateBO(selectedBO, false, false);
									provider.UpdateBO(nextBO, false, false);
								}
							}
						}
					}
					scope.Complete();
				}

				// Passing false re-queries only the locked table and leaves the open-quantity
				// table as it is.
				LoadFormData(m_txtItem.Value, false);
				m_lockedQtyMatrix.SelectRow(selectedRow + 1);
			}
		}

		/// <summary>
		/// This mirrors the down button. selectedRow &gt; 1 ensures a row exists above, so row 1 or
		/// no selection does nothing, and the selection then follows the moved record to
		/// selectedRow - 1.
		/// </summary>
		private void m_btnUp_Click(object sender, SboButtonEventArgs e)
		{
			int selectedRow = m_lockedQtyMatrix.GetNextSelectedMatrixRow(0);

			if(selectedRow > 1)
			{
				using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
					{
						TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

						int internalKeyOfSelected = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, selectedRow).Value, NumberStyles.Integer, m_fmtProvDb);
						int internalKeyOfPrevious = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, selectedRow - 1).Value, NumberStyles.Integer, m_fmtProvDb);

						using(TordeniaAdvanceInventoryLocking selectedBO = provider.GetBO(internalKeyOfSelected))
						{
							using(TordeniaAdvanceInventoryLocking previousBO = provider.GetBO(internalKeyOfPrevious))
							{
								if(selectedBO != null && previousBO != null)
								{
									int tempOrdinal = selectedBO.Sequence;
									selectedBO.Sequence = previousBO.Sequence;
									previousBO.Sequence = tempOrdinal;

									provider.UpdateBO(selectedBO, false, false);
									provider.UpdateBO(previousBO, false, false);
								}
							}
						}
					}
					scope.Complete();
				}

				LoadFormData(m_txtItem.Value, false);
				m_lockedQtyMatrix.SelectRow(selectedRow - 1);
			}
		}

		/// <summary>
		/// Deletes the record behind each selected locked row, walking the selection from each
		/// found row until GetNextSelectedMatrixRow returns a negative. All deletes share one
		/// transaction, and nothing happens until an item is picked.
		/// </summary>
		private void m_btnLeft_Click(object sender, SboButtonEventArgs e)
		{
			if(!String.IsNullOrEmpty(m_txtItem.Value))
			{
				using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
					{
						TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

						int selectedRow = m_lockedQtyMatrix.GetNextSelectedMatrixRow(0);

						if(selectedRow >= 0)
						{
							do
							{
								int internalKey = Int32.Parse(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID, selectedRow).Value, NumberStyles.Integer, m_fmtProvDb);

								using(TordeniaAdvanceInventoryLocking bo = provider.GetBO(internalKey))
								{
									if(bo != null)
									{
										// A key with no record behind it is skipped; only records
										// that exist are deleted.
										provider.DeleteBO(bo);
									}
								}

								selectedRow = m_lockedQtyMatrix.GetNextSelectedMatrixRow(selectedRow);
							} while (selectedRow >= 0);
						}
						else
						{
							// With nothing selected, returning disposes the scope without Complete
							// and skips the reload; no write has happened at this point.
							return;
						}
					}
					scope.Complete();
				}

				LoadFormData(m_txtItem.Value);
			}
		}

		/// <summary>
		/// Creates one record for each selected open row. Each record gets the row's card code,
		/// name, typed open quantity, UoM and warehouse, plus the item from the edit box.
		/// </summary>
		private void m_btnRight_Click(object sender, SboButtonEventArgs e)
		{
			if(!String.IsNullOrEmpty(m_txtItem.Value))
			{
				using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
					{
						TordeniaAdvanceInventoryLockingProvider provider = new TordeniaAdvanceInventoryLockingProvider(connection);

						int selectedRow = m_openQtyMatrix.GetNextSelectedMatrixRow(0);

						// Falls back to the row holding the cursor, so a single row can be moved
						// without being selected.
						if(selectedRow < 0)
							selectedRow = m_openQtyMatrix.ActiveRow;

						if(selectedRow >= 0)
						{
							do
							{
								string cardCode = m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.CARD_CODE_OPEN_QTY_MATRIX_COLUMN_ID, selectedRow).Value;

								// Rows with an empty card code create no record, but the loop
								// still moves on to the next selected row.
								if(!String.IsNullOrEmpty(cardCode))
								{
									using(TordeniaAdvanceInventoryLocking bo = provider.GetNewBO())
									{
										bo.CardCode = cardCode;
										bo.CardName = m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.CARD_NAME_OPEN_QTY_MATRIX_COLUMN_ID, selectedRow).Value;
										bo.ItemCode = m_txtItem.Value;

										double value;
										// The TryParse result is not checked; when parsing fails,
										// value is set to 0 and that becomes the record's
										// quantity.
										double.TryParse(m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.OPEN_QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID, selectedRow).Value,
													NumberStyles.Float, m_fmtProvDb, out value);

										bo.Quantity = value;

										bo.Uom = m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.UOM_OPEN_QTY_MATRIX_COLUMN_ID, selectedRow).Value;

										bo.SboWhsCode = m_openQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.WAREHOUSE_OPEN_MATRIX_COLUMN_ID, selectedRow).Value;

										// With no locked row selected, the new Sequence is the
										// last locked row's Sequence plus one, or 0 when the
										// locked matrix is empty. With a locked row selected, the
										// new record takes that row's Sequence. Example: for
										// locked sequences 0, 1, 2, no selection gives 3, and
										// selecting row 2 gives 1.
										int ordinal = 0;
										int selectedOrdinalRow = m_lockedQtyMatrix.GetNextSelectedMatrixRow(0);

										if(selectedOrdinalRow <= 0)
										{
											if(m_lockedQtyMatrix.RowCount != 0)
											{
												ordinal = Convert.ToInt32(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_ID, 
																												m_lockedQtyMatrix.RowCount).Value) + 1;
											}
										}
										else
										{
											ordinal = Convert.ToInt32(m_lockedQtyMatrix.GetCell<SboMatrixEditTextCell>(Definitions.SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_ID, 
																													selectedOrdinalRow).Value);
										}

										bo.Sequence = ordinal;



										// The sequence query for this item and ordinal runs on the
										// same connection inside the same transaction, before the
										// new record is added.
										string query = SboCommands.SetNewSequenceForAdvanceInventoryLocking(m_txtItem.Value, ordinal, connection.DbCultureInfo);
										SboRecordsetHelper.RunQueryNoReturn(s_log, query, connection);
										provider.AddBO(bo);
									}
								}

								selectedRow = m_openQtyMatrix.GetNextSelectedMatrixRow(selectedRow);
							} while (selectedRow >= 0);
						}
						else
						{
							return;
						}
					}
					scope.Complete();
				}

				LoadFormData(m_txtItem.Value);
			}
		}

		/// <summary>
		/// Acts only after the chooser closes with a code. It stores the code in the bound data
		/// source, shows the item name, and loads both tables for that item. Before-action events
		/// and empty picks change nothing.
		/// </summary>
		private void m_txtItem_ChooseFromList(object sender, SboChooseFromListEventArgs e)
		{
			if(!e.BeforeAction && !String.IsNullOrEmpty(e.SelectedCodeValue))
			{
				m_itemDS.Value = e.SelectedCodeValue;
				m_txtItemName.Value = e.SelectedNameValue;

				LoadFormData(e.SelectedCodeValue);
			}
		}

		/// <summary>
		/// OK, Cancel and form close have no handling, because every action above writes to the
		/// database as soon as it happens.
		/// </summary>
		private void m_btnOk_Click(object sender, SboButtonEventArgs e)
		{
		}

		private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
		{
		}

		protected override void OnFormClose(SboForm sender, CancelEventArgs e)
		{
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Reloads both tables, open quantities included.
		/// </summary>
		private void LoadFormData(string itemCode)
		{
			LoadFormData(itemCode, true);
		}

		/// <summary>
		/// An empty item clears both tables and disables both matrices. Otherwise the open-quantity
		/// query can be skipped, while the locked query always runs, both for the item and the
		/// visible warehouses. Each matrix is enabled only when its table returned rows. Any
		/// exception is logged and shown in the status bar rather than thrown, so the caller goes
		/// on with whatever the tables still hold.
		/// </summary>
		private void LoadFormData(string itemCode, bool loadOpenQty)
		{
			if(String.IsNullOrEmpty(itemCode))
			{
				m_openQtyDataTable.Clear();
				m_lockedQtyDataTable.Clear();

				m_openQtyMatrix.Enabled = false;
				m_lockedQtyMatrix.Enabled = false;

				return;
			}

			try
			{
				using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Default ))
				{
					string query = null;

					if(loadOpenQty)
					{
						query = SboCommands.GetOpenSalesDocumentQuantityForItem(itemCode, LogexGuiData.GI.VisibleSboWarehouses.Keys,
																	connection.DbCultureInfo, connection.DbTool);
						m_openQtyDataTable.ExecuteQuery(query);
						m_openQtyMatrix.Enabled = m_openQtyDataTable.Rows.Count != 0;
					}


					query = SboCommands.GetAdvanceLockingQuantityForItem(itemCode, LogexGuiData.GI.VisibleSboWarehouses.Keys, connection.DbCultureInfo);
					m_lockedQtyDataTable.ExecuteQuery(query);
					m_lockedQtyMatrix.Enabled = m_lockedQtyDataTable.Rows.Count != 0;
				}

				SetColumns();
				// Runs after every successful reload, so the form ends in OK mode.
				FormMode = SboFormMode.OK;
			}
			catch(Exception ex)
			{
				s_log.Debug(ex.Message, ex);
				Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
			}
		}

		/// <summary>
		/// Binds each matrix column to a result column by name, so the query aliases must match
		/// these strings. LoadFromDataSource then copies the table rows into both matrices.
		/// </summary>
		private void SetColumns()
		{
			m_openQtyMatrix.Columns[Definitions.CARD_CODE_OPEN_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "CardCode");
			m_openQtyMatrix.Columns[Definitions.CARD_NAME_OPEN_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "CardName");
			m_openQtyMatrix.Columns[Definitions.OPEN_QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "OpenQuantity");
			m_openQtyMatrix.Columns[Definitions.UOM_OPEN_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "Uom");
			m_openQtyMatrix.Columns[Definitions.QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "Quantity");
			m_openQtyMatrix.Columns[Definitions.WAREHOUSE_OPEN_MATRIX_COLUMN_ID].BindDataTable(Definitions.OPEN_QTY_DATATABLE_ID, "SboWhsCode");
			// Quantity gets width 0 but stays readable, and m_openQtyMatrix_Validate reads it as
			// the limit.
			m_openQtyMatrix.Columns[Definitions.QUANTITY_OPEN_QTY_MATRIX_COLUMN_ID].Width = 0;

			m_lockedQtyMatrix.Columns[Definitions.CARD_CODE_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "CardCode");
			m_lockedQtyMatrix.Columns[Definitions.CARD_NAME_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "CardName");
			m_lockedQtyMatrix.Columns[Definitions.OPEN_QUANTITY_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "Quantity");
			m_lockedQtyMatrix.Columns[Definitions.UOM_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "Uom");
			m_lockedQtyMatrix.Columns[Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "IntKey");
			m_lockedQtyMatrix.Columns[Definitions.SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "Sequence");
            m_lockedQtyMatrix.Columns[Definitions.WAREHOUSE_LOCKED_QTY_MATRIX_COLUMN_ID].BindDataTable(Definitions.LOCKED_QTY_DATATABLE_ID, "SboWhsCode");
			// IntKey and Sequence get width 0; the button and validate handlers read them to find
			// records and compute order.
			m_lockedQtyMatrix.Columns[Definitions.INTERNALKEY_LOCKED_QTY_MATRIX_COLUMN_ID].Width = 0;
			m_lockedQtyMatrix.Columns[Definitions.SEQUENCE_LOCKED_QTY_MATRIX_COLUMN_ID].Width = 0;

			m_lockedQtyMatrix.LoadFromDataSource();
			m_openQtyMatrix.LoadFromDataSource();
		}

		/// <summary>
		/// Filled on the first GetCompanyInfo call and reused for the life of the form.
		/// </summary>
		private TordeniaOseCompanyInfo m_companyInfo;
		private TordeniaOseCompanyInfo GetCompanyInfo()
		{
			if(m_companyInfo == null)
			{
				TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(Parent.SboConnection);
				m_companyInfo = provider.GetCompanyInfo();
			}
			return m_companyInfo;
		}
		private void SaveData()
		{

		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		private bool ValidateForm()
		{
			return true;
		}
		#endregion

		#region IFormXmlProcessor Members

		/// <summary>
		/// Loads the form XML, localizes the form itself (null id) and the item label and both
		/// matrices under the AdvanceInventoryLockingForm key prefix, then writes the whole
		/// document back out as a string.
		/// </summary>
		public string ProcessFormXml(string formXml)
		{
			// Localize the form and return the result.
			XmlDocument document = new XmlDocument();
			document.LoadXml(formXml);
			SboFormXmlLocalizer loc = new SboFormXmlLocalizer(document, this.Parent.FormHelper.Localizer.ResourceStore);
			loc.Localize(null, "Logex.AddOn.AdvanceInventoryLockingForm");
			loc.Localize(Definitions.ITEM_LBL_ID, "Logex.AddOn.AdvanceInventoryLockingForm" + ".LblItem");
			loc.Localize(Definitions.OPEN_QTY_MATRIX_ID, "Logex.AddOn.AdvanceInventoryLockingForm" + ".OpenQtyMatrix");
			loc.Localize(Definitions.LOCKED_QTY_MATRIX_ID, "Logex.AddOn.AdvanceInventoryLockingForm" + ".LockedQtyMatrix");

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = System.Text.Encoding.Unicode;
			StringBuilder sb = new StringBuilder();

			// Disposing the writer flushes all output into sb before it is read.
			using(XmlWriter writer = XmlWriter.Create(sb, settings))
			{
				document.Save(writer);
			}

			return sb.ToString();
		}
		#endregion
	}
}

/*
 * Shows a read-only grid of weigh orders in a form whose items are built at runtime as an XML
 * batch. Initialize registers three text user data sources and a data table whose columns the
 * matrix binds to by name, then describes a ten-column matrix and an OK button in XML and loads
 * them through Parent.LoadBatchActions. The matrix can only be fetched and wired up after that
 * load. LoadFormData runs a query built from DocEntries, fills the matrix, then rewrites the
 * status, priority and strategy cells with display text from resources and the priority list.
 * Double-clicking a data row opens the single weigh order form for that row's DocEntry.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// The form type given here is the same one written as FormType into the XML batch in
	/// Initialize.
	/// </summary>
	[SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0069")]
	public class TordeniaWeighOrdersForm : SboForm
	{
		#region Private fields

		/// <summary>
		/// Rows are indexed from 0 here, while matrix rows start at 1, so every lookup between the
		/// two shifts by one.
		/// </summary>
		private SboDataTable m_weighOrdersDataTable;
        private SboMatrix m_weighOrdersMatrix;

		#endregion Private fields

		#region Properties

		/// <summary>
		/// Read by LoadFormData, which Initialize already calls, so a value must be set before
		/// Initialize to affect the first load; it is passed unchanged to the query builder.
		/// </summary>
		public IList<int> DocEntries
		{
			get;
			set;
		}

		#endregion Properties

		#region Constructors and destructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="formUID"></param>
		/// <param name="parentForm"></param>
		public TordeniaWeighOrdersForm(SboAddOn parent, string formUID, SboForm parentForm)
			: base(parent, formUID, parentForm)
		{
			DocEntries = null;
		}

		#endregion Constructors and destructors

		#region Overrides

		public override void Initialize()
		{
			base.Initialize();
			this.AutoManaged = false;
			this.Title = "Weigh orders";
            this.Size = new System.Drawing.Size(900, 300);
			this.Location = new Point(400, 100);
			this.LocalizationKey = "Logex.AddOn.WeighOrdersForm";

			// Read after Size is set, so the matrix and button are placed relative to that client
			// area.
			var newClientSize = ClientSize;
            
			// These three sources are bound later to the strategy, status and priority columns,
			// the ones LoadFormData overwrites with display text.
			UserDataSources.Add("StatusT", SboUserDataSourceDataType.Text);
			UserDataSources.Add("StrategyT", SboUserDataSourceDataType.Text);
			UserDataSources.Add("PriorityT", SboUserDataSourceDataType.Text);

			#region Data table

			// The matrix columns bind to these column names, and LoadFormData and the double-click
			// handler read DocEntry, DocStatus, U_TORDENIA_WOST and Priority back by name, so
			// renaming one means changing every use.
			m_weighOrdersDataTable = DataTables.Add(Defs.WEIGH_ORDERS_DT_ID);
			m_weighOrdersDataTable.Columns.Add("DocEntry", SboDataTableColumnType.Integer).Bind("DocEntry");
			m_weighOrdersDataTable.Columns.Add("DueDate", SboDataTableColumnType.Date).Bind("DueDate");
			m_weighOrdersDataTable.Columns.Add("Priority", SboDataTableColumnType.AlphaNumeric).Bind("Priority");
			m_weighOrdersDataTable.Columns.Add("WeighingRoomCode", SboDataTableColumnType.AlphaNumeric).Bind("WeighingRoomCode");
			m_weighOrdersDataTable.Columns.Add("DocNum", SboDataTableColumnType.AlphaNumeric).Bind("DocNum");
			m_weighOrdersDataTable.Columns.Add("ItemCode", SboDataTableColumnType.AlphaNumeric).Bind("ItemCode");
			m_weighOrdersDataTable.Columns.Add("ItemName", SboDataTableColumnType.AlphaNumeric).Bind("ItemName");
			m_weighOrdersDataTable.Columns.Add("U_TORDENIA_WOST", SboDataTableColumnType.AlphaNumeric).Bind("U_TORDENIA_WOST");
			m_weighOrdersDataTable.Columns.Add("DocStatus", SboDataTableColumnType.AlphaNumeric).Bind("DocStatus");

			#endregion Data table

			#region Weigh orders grid

			var xApp = new SboXmlApplication();
			// The batch is an update action on this form, found by its UniqueID, containing an add
			// action for the new items.
			var xAction = new SboXmlFormItemAction(new SboXmlForm(new SboXmlFormAction(xApp))
			{
				Action = { Type = "update" },
				FormType = "TORDENIA_0069",
				Uid = UniqueID,
			})
			{
				Type = "add"
			};

			// Height is client height minus 85, leaving a strip at the bottom for the button
			// placed at client height minus 35; for a 260-high client area the matrix runs from 40
			// to 215 and the button starts at 225.
			var xWeighOrdersMatrix = new SboXmlFormItem(xAction)
			{
				Type = (int)SboControlType.Matrix,
				Uid = Defs.WEIGH_ORDERS_GRID_ID,
				Left = 10,
				Top = 40,
				Width = newClientSize.Width - 15,
				Height = newClientSize.Height - 85,
				Specific = new SboXmlFormMatrixSpecific()
			};
            
			// The first column, V_-1, has no data binding; all ten columns are created with
			// Editable 0, so the grid cannot be typed into.
			var xWeighOrdersMatrixColAction = new SboXmlMatrixColumnAction(xWeighOrdersMatrix, "add");
			var xWeighOrdersMatrixCol1 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = "V_-1", Editable = 0 };
			var xWeighOrdersMatrixCol2 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_DOCENTRY_COL_ID, Title = "Doc. number", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "DocEntry"), Width = 70, Editable = 0 };
			var xWeighOrdersMatrixCol3 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_DATE_COL_ID, Title = "Due date", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "DueDate"), Width = 60, Editable = 0 };
			var xWeighOrdersMatrixCol4 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_PRIORITY_COL_ID, Title = "Priority", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "Priority"), Width = 50, Editable = 0 };
			var xWeighOrdersMatrixCol5 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_WEIGH_ROOM_COL_ID, Title = "Weighing room", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "WeighingRoomCode"), Width = 100, Editable = 0 };
			var xWeighOrdersMatrixCol6 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_DOC_NUM_COL_ID, Title = "Prod. order", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "DocNum"), Width = 100, Editable = 0 };
			var xWeighOrdersMatrixCol7 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_ITEMCODE_COL_ID, Title = "Item code", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "ItemCode"), Width = 90, Editable = 0 };
			var xWeighOrdersMatrixCol8 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_ITEMNAME_COL_ID, Title = "Item name", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "ItemName"), Width = 170, Editable = 0 };
			var xWeighOrdersMatrixCol9 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_STRATEGY_COL_ID, Title = "Weigh strategy", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "U_TORDENIA_WOST"), Width = 100, Editable = 0 };
			var xWeighOrdersMatrixCol10 = new SboXmlMatrixColumn(xWeighOrdersMatrixColAction) { Type = (int)SboControlType.EditText, Uid = Defs.WEIGH_ORDERS_GRID_DOCUMENT_STATUS_COL_ID, Title = "Status", DataBind = new SboXmlDataBind(true, Defs.WEIGH_ORDERS_DT_ID, "DocStatus"), Width = 70, Editable = 0 };

			// The key must be set before LocalizeObject so the column titles can be replaced by
			// localized text.
			xWeighOrdersMatrix.LocalizationKey = "Logex.AddOn.WeighOrdersForm.WeighOrders";
			this.Parent.ScreenLocalizer.LocalizeObject(xWeighOrdersMatrix);

			#endregion Weigh orders grid

			#region Ok button

			// The variable is reused for the button; the matrix item was already created with
			// xAction as its parent.
			xWeighOrdersMatrix = new SboXmlFormItem(xAction)
			{
				Type = (int)SboControlType.Button,
				Uid = Defs.OK_BUTTON_ID,
				Left = 10,
				Top = newClientSize.Height - 35,
				Width = 90,
				Height = 20,
				Specific = new SboXmlFormItemSpecific()
			};

			xWeighOrdersMatrix.Specific.Caption = "OK";
			this.Parent.ScreenLocalizer.LocalizeObject(xWeighOrdersMatrix);

			#endregion OK button

			// The whole tree hanging from xApp is serialized as UTF-16 XML and loaded in one
			// batch; the items exist on the form only after this call.
			string sXml = SboXmlApplication.WriteUTF16Xml(xApp);
			Parent.LoadBatchActions(sXml);

			// Fetching the matrix before the batch load would find no item with this UID.
			m_weighOrdersMatrix = Controls.Get<SboMatrix>(Defs.WEIGH_ORDERS_GRID_ID);
			m_weighOrdersMatrix.DoubleClick += m_weighOrdersMatrix_DoubleClick;
			m_weighOrdersMatrix.SelectionMode = Foundation.SboGui.Controls.Matrix.SboMatrixSelectionMode.Auto;
            m_weighOrdersMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.WEIGH_ORDERS_GRID_STRATEGY_COL_ID).BindSource(string.Empty, "StrategyT");
            m_weighOrdersMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.WEIGH_ORDERS_GRID_DOCUMENT_STATUS_COL_ID).BindSource(string.Empty, "StatusT");
            m_weighOrdersMatrix.Columns.Get<SboMatrixEditTextColumn>(Defs.WEIGH_ORDERS_GRID_PRIORITY_COL_ID).BindSource(string.Empty, "PriorityT");

			// Runs last because it needs m_weighOrdersMatrix and the bound columns set up above.
			LoadFormData();
		}

		private void m_weighOrdersMatrix_DoubleClick(object sender, SboMatrixEventArgs e)
		{
			// Row 0 is not a data row, so it is ignored.
			if (e.Row == 0)
			{
				return;
			}

			// Only the after-action phase opens a form, so one double-click opens it once.
			if (!e.BeforeAction)
			{
				int rowKeyInt;
				// Matrix row e.Row maps to table row e.Row - 1; double-clicking the first data row
				// (e.Row 1) reads table row 0.
				var entryObj = m_weighOrdersDataTable.GetValue("DocEntry", e.Row - 1);
				// A missing or non-integer DocEntry makes the double-click do nothing.
				if (entryObj != null && int.TryParse(entryObj.ToString(), out rowKeyInt))
				{
					TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm(this, rowKeyInt);
				}
			}
		}

		#endregion Overrides

		#region Public methods

		/// <summary>
		/// Load form grid
		/// </summary>
		public void LoadFormData()
		{
			// Any exception, from the query, the priority read or the cell loop, is logged and
			// shown in the status bar; rows already processed keep their rewritten text and the
			// rest keep raw values.
			try
			{
				Collection<TordeniaPriority> priorities = new Collection<TordeniaPriority>();
				// Maps priority Sequence to its Name; when two priorities share a sequence, the
				// first one read wins.
				var localPriorities = new TordeniaDictionary<int, string>();
				// The connection is disposed at the end of the using block, after both the weigh
				// order query and the priority read have used it.
				using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
				{
					var queryStr = SboCommands.GetQueryGetAllWeighOrderEntries(DocEntries, connection.DbTool);
					m_weighOrdersDataTable.ExecuteQuery(queryStr);

					TordeniaPriorityProvider priorityProv = new TordeniaPriorityProvider(connection);
					priorities = priorityProv.GetAllPriorities();
					foreach (var priority in priorities)
					{
						if (!localPriorities.ContainsKey(priority.Sequence))
						{
							localPriorities.Add(priority.Sequence, priority.Name);
						}
					}

				}
				
				// The matrix is filled from the data table first; the loop below then replaces
				// coded values cell by cell.
				m_weighOrdersMatrix.LoadFromDataSource();

				var rowCount = m_weighOrdersMatrix.RowCount;
				// RowCount is taken from the matrix, and matrix row row + 1 is paired with table
				// row row.
				for (int row = 0; row < rowCount; row++)
				{
					var status = m_weighOrdersDataTable.GetValue("DocStatus", row);
					var strategy = m_weighOrdersDataTable.GetValue("U_TORDENIA_WOST", row);
					var priority = m_weighOrdersDataTable.GetValue("Priority", row);
					SboMatrixEditTextCell cell = m_weighOrdersMatrix.GetCell<SboMatrixEditTextCell>(Defs.WEIGH_ORDERS_GRID_DOCUMENT_STATUS_COL_ID, row + 1);
					// A status value X is looked up as resource key "TordeniaDocumentStatus.X". Its
					// text is written into the cell as it comes back from the resource store.
					cell.Value = Convert.ToString(Parent.ScreenLocalizer.ResourceStore.GetValue(string.Format("TordeniaDocumentStatus.{0}", status)));

					// Only a priority that parses as an integer and maps to a non-blank name is
					// replaced; for example a value "2" with sequence 2 named "High" shows "High",
					// while an unknown sequence keeps the raw value.
					int sequence = 0;
					if (priority != null && int.TryParse(priority.ToString(), out sequence))
					{
						cell = m_weighOrdersMatrix.GetCell<SboMatrixEditTextCell>(Defs.WEIGH_ORDERS_GRID_PRIORITY_COL_ID, row + 1);
						string prName = null;
						if (localPriorities.TryGetValue(sequence, out prName) && !string.IsNullOrWhiteSpace(prName))
						{
							cell.Value = prName;
						}
					}

					// A blank strategy is not looked up. A strategy value S otherwise uses
					// resource key "TordeniaWeighStrategy.S".
					if (strategy != null && !string.IsNullOrWhiteSpace(strategy.ToString()))
					{
						cell = m_weighOrdersMatrix.GetCell<SboMatrixEditTextCell>(Defs.WEIGH_ORDERS_GRID_STRATEGY_COL_ID, row + 1);
						cell.Value = Convert.ToString(Parent.ScreenLocalizer.ResourceStore.GetValue(string.Format("TordeniaWeighStrategy.{0}", strategy)));
					}
				}
			}
			catch (Exception exc)
			{
				// The full exception goes to the debug log while only its message reaches the
				// user.
				s_log.Debug(exc.Message, exc);
				Parent.SetStatusBarMessage(exc.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
			}
		}

		#endregion Public methods

		#region Private members

		#region Constants

		/// <summary>
		/// The logger is named after the declaring type, resolved through reflection once when the
		/// class is initialized.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion Constants

		#endregion Private members


        #region Private classes

        /// <summary>
        /// Item and column UIDs shared by the XML definition and the runtime lookups such as
        /// GetCell and Columns.Get, so each value must stay unique within the form and matrix.
        /// </summary>
        private static class Defs
        {
            public const string WEIGH_ORDERS_DT_ID = "DT_WOS_INV";
            public const string OK_BUTTON_ID = "1";
            public const string WEIGH_ORDERS_GRID_ID = "TORDENIA_02";
            public const string WEIGH_ORDERS_GRID_DOCENTRY_COL_ID = "0";
            public const string WEIGH_ORDERS_GRID_DATE_COL_ID = "1";
            public const string WEIGH_ORDERS_GRID_PRIORITY_COL_ID = "2";
            public const string WEIGH_ORDERS_GRID_WEIGH_ROOM_COL_ID = "3";
            public const string WEIGH_ORDERS_GRID_DOC_NUM_COL_ID = "4";
            public const string WEIGH_ORDERS_GRID_ITEMCODE_COL_ID = "5";
            public const string WEIGH_ORDERS_GRID_ITEMNAME_COL_ID = "6";
            public const string WEIGH_ORDERS_GRID_STRATEGY_COL_ID = "7";
            public const string WEIGH_ORDERS_GRID_DOCUMENT_STATUS_COL_ID = "8";
        }
        #endregion Private classes
	}
}

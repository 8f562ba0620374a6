/*
 * Shows the lines of one route in a grid, lets the user reorder, remove or drag them to another
 * instance of this control, and writes each change back to the database. Setting RouteDocEntry
 * runs RefreshFormData, which loads the route business object into m_route and rebuilds the grid
 * from a query. The move handlers rewrite the Sequence of lines in m_route, and UpdateRoute saves
 * the route and then reloads it. Drag and drop goes through m_dropRowIndex: the drop handler sets
 * it before calling MoveSelectedLinesTo or TordeniaDragDrop subscribers, which may call
 * AddPicklistsAndProposals, and then resets it to -1. ScreenLocalizer must be assigned before a
 * non-null RouteDocEntry, because loading and every error box use it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui.Properties;
using Fensanix.Foundation.Globalization;
using DataGridView = System.Windows.Forms.DataGridView;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public partial class RouteEditorControl : UserControl
    {
        /// <summary>
        /// Every catch block in this control logs through this logger. It is also passed to each
        /// recordset-to-DataSet conversion.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The same string names the extra DataTable column and, through the column-creation loop
        /// in RefreshFormData, the hidden grid column. Cell lookups by this name therefore work on
        /// both.
        /// </summary>
        private const string ORGIGINAL_DOCTYPE_COLUMN_NAME = "ORIGINAL_DOC_TYPE";

        /// <summary>
        /// Backing field for RouteDocEntry. Null means no route is loaded; RefreshFormData then
        /// clears the grid and disables the control.
        /// </summary>
        private int? m_routeDocEntry;
        /// <summary>
        /// Reset to null at the start of each refresh and only reassigned once GetBO returns, so a
        /// load that fails leaves it null. The sequence handlers change its Lines in memory, and
        /// UpdateRoute or the provider calls persist them.
        /// </summary>
        private TordeniaRoute m_route;
        /// <summary>
        /// The system drag-size box around the last left mouse press. Rectangle.Empty means no drag
        /// is pending. MouseMove starts a drag once the pointer leaves the box.
        /// </summary>
        private Rectangle m_dragStartRect = Rectangle.Empty;
        /// <summary>
        /// Grid index of the row a drop landed on. -1 means no row, and the drop then appends lines
        /// after the last sequence. It holds a real index only while the drop handler is running.
        /// </summary>
        private int m_dropRowIndex = -1;
        /// <summary>
        /// The row currently drawn bold as the drag target. Its style is cleared by assigning null
        /// whenever the highlight moves, the drag leaves or the drop happens.
        /// </summary>
        private DataGridViewRow m_hoverRow = null;
        /// <summary>
        /// The bold font applied to the hover row. It is built once from the grid's default cell
        /// font.
        /// </summary>
        private readonly Font m_hoverFont;

        /// <summary>
        /// RefreshFormData reads resource texts and localizes the grid through it, and every
        /// message box in this control is shown with it.
        /// </summary>
        public Localizer ScreenLocalizer { get; set; }

        #region events

        /// <summary>
        /// Raised when the link cell of a row is clicked. Also raised when the embedded status
        /// control asks for a form, with this control as sender.
        /// </summary>
        public event EventHandler<SboShowUserFormEventArgs> TordeniaShowUserForm;
        /// <summary>
        /// Raised with null event args after the remove button has saved and refreshed. Also raised
        /// at the end of every drop, whatever its outcome.
        /// </summary>
        public event EventHandler<EventArgs> TordeniaRouteLinesChanged;
        /// <summary>
        /// Raised only by the remove button handler, right after TordeniaRouteLinesChanged.
        /// </summary>
        public event EventHandler<EventArgs> TordeniaRouteLinesReleased;
        /// <summary>
        /// Receives drops whose data is not a DragAndDropInfo from a RouteEditorControl.
        /// m_dropRowIndex still holds the hovered row while the handlers run, so a subscriber
        /// calling AddPicklistsAndProposals inserts at that position.
        /// </summary>
        public event DragEventHandler TordeniaDragDrop;
        /// <summary>
        /// Receives drag-over events for data from outside these editors. Whatever Effect the
        /// subscribers set decides whether a target row is highlighted.
        /// </summary>
        public event DragEventHandler TordeniaDragOver;
        /// <summary>
        /// Raised with the maximize button as sender and null event args, not with this control.
        /// </summary>
        public event EventHandler<EventArgs> TordeniaMaximizeButtonClick;

        #endregion events

        #region propties

        /// <summary>
        /// Reads and writes the text of the small bordered label at the top left.
        /// </summary>
        [Description("Determines the value in the upper left text box")]
        public string Designation
        {
            get { return m_lblDesignation.Text; }
            set { m_lblDesignation.Text = value; }
        }

        /// <summary>
        /// Any assignment, even of the current value, reloads the route and grid through
        /// RefreshFormData. Hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public int? RouteDocEntry
        {
            get { return m_routeDocEntry; }
            set { m_routeDocEntry = value; RefreshFormData(); }
        }

        #endregion propties

        #region constructors

        public RouteEditorControl()
        {
            // The hover font and the column loop below both need the designer-built grid, so they
            // run after this call.
            InitializeComponent();

            // Bold copy of the grid's default cell font. With the designer settings this is
            // Microsoft Sans Serif 8.25 bold.
            m_hoverFont = new Font(m_grdRouteLines.DefaultCellStyle.Font, FontStyle.Bold);

            // Only the columns present after InitializeComponent, the link column, are set here.
            // The text columns that RefreshFormData creates later are not touched by this loop.
            foreach (DataGridViewColumn column in m_grdRouteLines.Columns)
            {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        #endregion constructors

        #region methods

        public void RefreshFormData()
        {
            // Cleared first so that a failed or skipped load never leaves the previous route in
            // place.
            m_route = null;
            // Fallback title: the bare doc entry number, or an empty string when RouteDocEntry is
            // null.
            m_lblTitle.Text = this.RouteDocEntry.ToString();

            if (this.RouteDocEntry != null)
            {
                try
                {
                    string formKeyForRouteGridDetail;
                    // One direct connection serves every query in this block. RouteDetailHeader
                    // opens a second connection of its own.
                    using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(dbConn);
                        TordeniaContainerProvider containerProvider = new TordeniaContainerProvider(dbConn);
                        // The status strip receives calculation info for the route object type
                        // "TORDENIA_RTHE" and this doc entry.
                        m_cscRoute.ContainerAllCalculationInfos = containerProvider.GetAllCalculationInfos("TORDENIA_RTHE", this.RouteDocEntry.Value, null);

                        m_route = routeProvider.GetBO(this.RouteDocEntry.Value);
                        // The template may contain {DocEntry}, {RouteDate} and {Descr}. For
                        // example, "Route {DocEntry}" with doc entry 12 becomes "Route 12". An
                        // empty template leaves the numeric fallback title.
                        string titleSbo = ScreenLocalizer.ResourceStore.GetValue<string>("Logex.AddOn.RouteEditControl.Title");
                        if (!String.IsNullOrEmpty(titleSbo))
                         {
                             m_lblTitle.Text = titleSbo.Replace("{DocEntry}",  this.RouteDocEntry.Value.ToString()).Replace("{RouteDate}", m_route.RouteDate.ToShortDateString()).Replace("{Descr}", m_route.Description);
                         }

                        // The optional detail text is joined to the title with "-", for example
                        // "Route 12-A:B".
                        string routeDetail = RouteDetailHeader(this.RouteDocEntry.Value);
                        if (!string.IsNullOrEmpty(routeDetail))
                        {
                            m_lblTitle.Text += "-" + routeDetail;
                        }

                        // Selected rows are remembered by RouteLineNum before the data source is
                        // replaced, because row objects and indexes do not survive the rebinding.
                        // The list is sorted for the BinarySearch below.
                        List<int> selectedRows = new List<int>();
                        foreach (DataGridViewRow row in m_grdRouteLines.SelectedRows)
                        {
                            int value = Convert.ToInt32(row.Cells["RouteLineNum"].Value);
                            selectedRows.Add(value);
                        }
                        selectedRows.Sort();

                        TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(dbConn);
                        TordeniaRouteProvider provider = new TordeniaRouteProvider(dbConn);
                        // The grid's localization key is fetched now but applied only at the end,
                        // once the dynamic columns exist.
                        formKeyForRouteGridDetail = provider.GetLocalizationKeyForRouteDetailGrid();
                        string query = provider.GetQueryGetRouteLinesWithDetails(this.RouteDocEntry.Value);
                        // If the query returns no table, the else branch below unbinds the grid.
                        DataSet dataSet = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, commandProvider.RunQuery(query));
                        if (dataSet.Tables.Count > 0)
                        {
                            // DocType is overwritten below with localized display text, so the raw
                            // object type is copied into this hidden column first.
                            // CellContentClick, RemoveSelectedLines and MoveSelectedLinesTo read
                            // it from here to switch on "TORDENIA_PLPH" and "TORDENIA_PLHE".
                            dataSet.Tables[0].Columns.Add(ORGIGINAL_DOCTYPE_COLUMN_NAME, typeof (string));
                            // Raw codes become display text through the keys
                            // "TordeniaObjectType.<code>" and "TordeniaPickListStatus.<code>". An
                            // empty pick list status is left as it is.
                            foreach(DataRow row in dataSet.Tables[0].Rows)
                            {
                                row[ORGIGINAL_DOCTYPE_COLUMN_NAME] = row["DocType"];

                                row["DocType"] = ScreenLocalizer.ResourceStore.GetValue(string.Format("TordeniaObjectType.{0}", row["DocType"]));
                                if (!String.IsNullOrEmpty( Convert.ToString(row["PickListStatus"]))) 
                                { 
                                    row["PickListStatus"] = ScreenLocalizer.ResourceStore.GetValue(string.Format("TordeniaPickListStatus.{0}", row["PickListStatus"]));
                                }
                            }

                            // The grid has AutoGenerateColumns off, so binding alone shows no data
                            // columns; the loop below creates them.
                            m_tordeniaRouteLinesWithDetailsViewBindingSource.DataSource = dataSet.Tables[0];

                            if (dataSet.Tables.Count > 0)
                            {
                                // Collects the DataPropertyName of every existing column,
                                // including columns added by earlier refreshes. Repeated refreshes
                                // therefore never add a duplicate column for the same field.
                                Collection<string> columnName = new Collection<string>();
                                foreach (DataGridViewColumn column in m_grdRouteLines.Columns)
                                {
                                    if (!columnName.Contains(column.DataPropertyName))
                                    {
                                        columnName.Add(column.DataPropertyName);
                                    }
                                }

                                foreach(DataColumn column in dataSet.Tables[0].Columns)
                                {
                                    if (!columnName.Contains(column.ColumnName))
                                    {
                                        // One text column per data field not yet shown, named and
                                        // headed by the field name. Only the raw doc type column
                                        // is hidden.
                                        DataGridViewTextBoxColumn dataGridViewtxtBox = new DataGridViewTextBoxColumn();
                                        dataGridViewtxtBox.DataPropertyName = column.ColumnName;
                                        dataGridViewtxtBox.HeaderText = column.ColumnName;
                                        dataGridViewtxtBox.ValueType = column.DataType;
                                        dataGridViewtxtBox.Name = column.ColumnName;
                                        dataGridViewtxtBox.Visible = dataGridViewtxtBox.Name != ORGIGINAL_DOCTYPE_COLUMN_NAME;
                                        m_grdRouteLines.Columns.Add(dataGridViewtxtBox);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No result table: the grid is emptied but keeps its columns.
                            m_tordeniaRouteLinesWithDetailsViewBindingSource.DataSource = null;
                        }

                        // Reselects each row whose RouteLineNum was selected before the reload.
                        // Lines that no longer exist simply drop out of the selection. Every row
                        // must have a RouteLineNum cell.
                        foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                        {
                            int value = Convert.ToInt32(row.Cells["RouteLineNum"].Value);
                            row.Selected = selectedRows.BinarySearch(value) >= 0;
                        }
                    }

                    // The text columns are appended after the link column, and users may reorder
                    // columns, so the link column is put back in first position on every load.
                    m_grdRouteLines_Link.DisplayIndex = 0;
                    m_grdRouteLines.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

                    // Only routes that are not released can be edited. For any other status the
                    // whole control, buttons included, is disabled.
                    Enabled = m_route.RouteStatus == TordeniaRouteStatus.NotReleased;

                    ScreenLocalizer.LocalizeObject(m_grdRouteLines, formKeyForRouteGridDetail);
                }
                catch (Exception ex)
                {
                    // A failed load disables the control, so no button acts on a half-loaded or
                    // null m_route.
                    Enabled = false;
                    s_log.Error("", ex );
                    MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
                }
            }
            else
            {
                // Without a doc entry the grid is unbound and the control disabled. The columns
                // added by earlier loads stay.
                m_tordeniaRouteLinesWithDetailsViewBindingSource.DataSource = null;
                Enabled = false;
            }
        }

        /// <summary>
        /// Builds the detail text from the route detail header query. The first field of each row
        /// is skipped, the remaining fields are joined by the column separator, and rows are joined
        /// by the row separator. For example, rows (x,"A","B") and (y,"C","D") with ":" and ","
        /// give "A:B,C:D". Only whether the RC-VNRDH parameter is empty matters here: when it is
        /// empty the method returns "" without running the query.
        /// </summary>
        private static string RouteDetailHeader(int routeDocEntry)
        {
            var result = "";
            using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(db);
                TordeniaRouteProvider provider = new TordeniaRouteProvider(db);
                TordeniaDictionary<string, TordeniaParameterValue> parameters =
                    provider.GetParametersRouteController();
                string format = TordeniaParameterValueProvider.GetParameterValue(parameters, "RC-VNRDH", "");
                // The separators default to ":" and "," when the route controller parameters do
                // not set them.
                string separatorColumns = TordeniaParameterValueProvider.GetParameterValue(parameters, "RC-CSRDH", ":");
                string separatorRows = TordeniaParameterValueProvider.GetParameterValue(parameters,    "RC-RSRDH", ",");

                if (String.IsNullOrEmpty(format))
                {
                    return "";
                }

                string query = provider.GetQueryGetRouteDetailHeader(routeDocEntry);
                DataSet dataSet = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, commandProvider.RunQuery(query));
                if (dataSet.Tables.Count > 0)
                {
                     foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        // colNum counts every field, including the skipped first one. A separator
                        // therefore goes before the third field onward, and never before the first
                        // shown value.
                        int colNum = 0;
                        // A row separator is added only once something has been written, so
                        // leading rows that produce nothing add no separator.
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += separatorRows;
                        } 
                        foreach (DataColumn column in dataSet.Tables[0].Columns)
                        {
                            if (column.Ordinal != 0)
                            {
                                if (colNum > 1)
                                {
                                    result += separatorColumns;
                                }
                                // An empty value still gets its separator. Row (x,"A","",C) gives
                                // "A::C".
                                if (!string.IsNullOrEmpty(row[column].ToString()))
                                {
                                    result += row[column].ToString();
                                }
                            }
                            colNum++;
                        }
                    }
                    // Only a single trailing column separator at the very end of the whole text is
                    // removed. "A:" becomes "A", but "A:,B" keeps its inner one.
                    if (result.EndsWith(separatorColumns))
                    {
                       result = result.Remove(result.LastIndexOf(separatorColumns, StringComparison.Ordinal), separatorColumns.Length);
                    }
                }
            }
            return result;
        }

        private void m_grdRouteLines_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only clicks on the link image column of a data row count. RowIndex -1 is the
                // header row.
                if (e.ColumnIndex == m_grdRouteLines_Link.Index && e.RowIndex >= 0)
                {
                    // Uses the hidden untranslated doc type, because the visible DocType cell
                    // holds localized text. DocEntry is the row's document number.
                    string objectType = Convert.ToString(m_grdRouteLines[ORGIGINAL_DOCTYPE_COLUMN_NAME, e.RowIndex].Value);
                    int? docEntry = Convert.ToInt32(m_grdRouteLines["DocEntry", e.RowIndex].Value);                    
                    this.TordeniaShowUserForm(this, new SboShowUserFormEventArgs(objectType, docEntry.Value));
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        private void btnRefreshRouteLines_Click(object sender, EventArgs e)
        {
            // Reloads from the database and keeps the selection, since the refresh restores it by
            // RouteLineNum.
            this.RefreshFormData();
        }

        /// <summary>
        /// Moves each selected row up one place by swapping Sequence values with the line just
        /// above it in grid order. Rows A(1), B(2 selected) and C(3 selected) become B1, C2, A3, so
        /// a selected block moves together. Grid row order is taken as route order. The swap
        /// matches lines by Sequence value, so each line must have a distinct Sequence.
        /// </summary>
        private void m_btnMoveOneUp_Click(object sender, EventArgs e)
    {
        try
        {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    // UpdateRoute runs only if at least one swap happened.
                    bool doUpdate = false;
                    // -1 means no row above yet. It is replaced by the first row's sequence before
                    // any later row is checked.
                    int previousSequence = -1;
                    for (int rowIndex = 0; rowIndex < m_grdRouteLines.Rows.Count; rowIndex++)
                    {
                        int sequence = Convert.ToInt32(m_grdRouteLines["Sequence", rowIndex].Value);

                        if (m_grdRouteLines.Rows[rowIndex].Selected)
                        {
                            // A selected top row cancels the whole move before any line has
                            // changed, even if other rows are selected.
                            if (previousSequence == -1)
                            {
                                // The selected row is the first row in the grid and cannot be moved up
                                return;
                            }

                            // Swap the 'Sequence' column of the selected row and its neighbour
                            foreach (TordeniaRouteLine routeLine in m_route.Lines)
                            {
                                if (routeLine.Sequence == previousSequence)
                                {
                                    routeLine.Sequence = sequence;
                                }
                                else if (routeLine.Sequence == sequence)
                                {
                                    routeLine.Sequence = previousSequence;
                                }
                            }

                            // The neighbour now holds this row's former sequence.
                            previousSequence = sequence;
                            doUpdate = true;
                        }
                        else
                        {
                            // For an unselected row, it becomes the swap partner of the next row.
                            previousSequence = sequence;
                        }
                    }

                    if (doUpdate)
                    {
                        // Saving reloads the grid, and the reload keeps the moved rows selected,
                        // so repeated clicks keep moving them.
                        UpdateRoute();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary>
        /// Mirror of the move-up handler that walks the rows bottom to top. Rows A(1 selected), B(2
        /// selected) and C(3) become C1, A2, B3.
        /// </summary>
        private void m_buttonMoveOneDown_Click(object sender, EventArgs e)
        {
            try
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    bool doUpdate = false;
                    int previousSequence = -1;
                    for (int rowIndex = m_grdRouteLines.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                    {
                        int sequence = Convert.ToInt32(m_grdRouteLines["Sequence", rowIndex].Value);

                        if (m_grdRouteLines.Rows[rowIndex].Selected)
                        {
                            // A selected bottom row cancels the move before any change is made.
                            if (previousSequence == -1)
                            {
                                // The selected row is the last row in the grid and cannot be moved down.
                                return;
                            }

                            // Swap the 'Sequence' column of the selected row and its neighbour
                            foreach (TordeniaRouteLine routeLine in m_route.Lines)
                            {
                                if (routeLine.Sequence == previousSequence)
                                {
                                    routeLine.Sequence = sequence;
                                }
                                else if (routeLine.Sequence == sequence)
                                {
                                    routeLine.Sequence = previousSequence;
                                }
                            }

                            // The neighbour now holds this row's former sequence.
                            previousSequence = sequence;
                            doUpdate = true;
                        }
                        else
                        {
                            previousSequence = sequence;
                        }
                    }

                    if (doUpdate)
                    {
                        UpdateRoute();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary>
        /// Renumbers every line from grid order: selected rows take 1..k in their current order,
        /// then unselected rows take k+1 onward. With five rows and rows 2 and 4 selected, the
        /// sequences become 3,1,4,2,5.
        /// </summary>
        private void m_btnMoveToTop_Click(object sender, EventArgs e)
        {
            if (m_grdRouteLines.SelectedRows.Count < 1)
            {
                return;
            }

            try
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    int selectedRowCounter = 1;
                    // Unselected rows start right after the k selected rows. With k = 2 they start
                    // at 3.
                    int notSelectedRowCounter = m_grdRouteLines.SelectedRows.Count + 1;
                    foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                    {
                        int routeLineNum = Convert.ToInt32(row.Cells["RouteLineNum"].Value);

                        // Each grid row is matched to its route line by line number. Lines without
                        // a grid row keep their old Sequence.
                        foreach (TordeniaRouteLine routeLine in m_route.Lines)
                        {
                            if (routeLine.LineNum == routeLineNum)
                            {
                                if (row.Selected)
                                {
                                    routeLine.Sequence = selectedRowCounter++;
                                }
                                else
                                {
                                    routeLine.Sequence = notSelectedRowCounter++;
                                }

                                break;
                            }
                        }
                    }

                    UpdateRoute();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        private void UpdateRoute()
        {
            // UpdateRoute saves m_route in a new transaction scope and then reloads everything.
            // Complete and the reload run only if UpdateBO returns; an exception skips both and
            // reaches the calling handler's catch block.
            using (TransactionScope sc = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    TordeniaRouteProvider provider = new TordeniaRouteProvider(dbConn);
                    provider.UpdateBO(m_route, false, false);
                }

                sc.Complete();
            }

            this.RefreshFormData();
        }

        /// <summary>
        /// Unselected rows take 1..n-k in grid order, then the k selected rows take the remaining
        /// numbers. With five rows and rows 2 and 4 selected, n-k+1 = 4, so the sequences become
        /// 1,4,2,5,3.
        /// </summary>
        private void m_buttonMoveToBottom_Click(object sender, EventArgs e)
        {
            if (m_grdRouteLines.SelectedRows.Count < 1)
            {
                return;
            }

            try
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    int notSelectedRowCounter = 1;
                    int selectedRowCounter = m_grdRouteLines.Rows.Count - m_grdRouteLines.SelectedRows.Count + 1;
                    foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                    {
                        int routeLineNum = Convert.ToInt32(row.Cells["RouteLineNum"].Value);

                        foreach (TordeniaRouteLine routeLine in m_route.Lines)
                        {
                            if (routeLine.LineNum == routeLineNum)
                            {
                                if (row.Selected)
                                {
                                    routeLine.Sequence = selectedRowCounter++;
                                }
                                else
                                {
                                    routeLine.Sequence = notSelectedRowCounter++;
                                }

                                break;
                            }
                        }
                    }

                    UpdateRoute();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary>
        /// Adds Picklist(s) and proposal(s) to the <code>Route</code> set as <code>DataSource</code> of the user control.
        /// </summary>
        /// <param name="picklistAndOrProposalItems"></param>
        /// <param name="destinationRouteDocEntry">The doc entry of the destination Route -
        /// if null, then <code>m_route</code> will be used</param>
        /// <param name="dbConn"></param>
        public void AddPicklistsAndProposals(PicklistAndOrProposalItem[] picklistAndOrProposalItems, int? destinationRouteDocEntry, TordeniaDbConnection dbConn)
        {
            // The status check is made on this control's loaded route, whatever
            // destinationRouteDocEntry says. New lines are also always added to m_route.
            if (m_route.RouteStatus != TordeniaRouteStatus.NotReleased)
            {
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorRouteEditNotAllowedDueToStatus.Text",
                                "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            using (TransactionScope sc = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The caller's connection joins the new scope. Everything below, including the
                // throw for a warehouse mismatch, happens before Complete.
                dbConn.EnlistTransaction(Transaction.Current);
                var commandProvider = new TordeniaCommandProviderInternal(dbConn);
                string query = SboCommands.GetQueryGetRouteTordeniaWhsCode(destinationRouteDocEntry ?? m_route.DocEntry, dbConn.DbTool);
                // The warehouse code is the first field of the first row of the query result for
                // the destination route.
                string destinationRouteTordeniaWhsCode = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, commandProvider.RunQuery(query)).Tables[0].Rows[0][0].ToString();

                // Route lines added below are appended after the existing ones. Their indexes
                // therefore start at the current count, and the second loop reads their line
                // numbers from there after the save.
                int nextLineNum = m_route.Lines.Count;
                int sequenceNum;
                // Without a drop row the new lines go after the highest sequence: existing 1,2,3
                // means the new lines start at 4.
                if (m_dropRowIndex == -1)
                {
                    sequenceNum = 0;
                    foreach (TordeniaRouteLine routeLine in m_route.Lines)
                    {
                        sequenceNum = Math.Max(sequenceNum, routeLine.Sequence);
                    }
                    sequenceNum++;
                }
                else
                {
                    // The drop row's Sequence becomes the first new sequence. Every line at or
                    // above it moves up by the full item count: a drop on Sequence 3 with two
                    // items turns 3,4 into 5,6, and the new lines get 3 and 4.
                    sequenceNum = Convert.ToInt32(m_grdRouteLines["Sequence", m_dropRowIndex].Value);
                    // make space for the pick lists to be inserted
                    foreach (var routeLine in m_route.Lines)
                    {
                        if (routeLine.Sequence >= sequenceNum)
                        {
                            routeLine.Sequence += picklistAndOrProposalItems.Length;
                        }
                    }
                }

                TordeniaRouteProvider tordeniaRouteProvider = new TordeniaRouteProvider(dbConn);
                TordeniaPickListProposalProviderBase tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConn);
                TordeniaPickListProvider tordeniaPickListProviderProvider = new TordeniaPickListProvider(dbConn);
                
                // Only items whose warehouse equals the destination's get a new line. Both loops
                // walk the same array in the same order, so the k-th matching item pairs with the
                // k-th added line.
                foreach (PicklistAndOrProposalItem item in picklistAndOrProposalItems)
                {
                    if (item.TordeniaWhsCode == destinationRouteTordeniaWhsCode)
                    {
                        tordeniaRouteProvider.GetNewAddedRouteLine(m_route).Sequence = sequenceNum++;
                    }
                }
                
                // Saved before linking, so the new lines' LineNum values are read only after this
                // call.
                tordeniaRouteProvider.UpdateBO(m_route, false, false);

                foreach (PicklistAndOrProposalItem item in picklistAndOrProposalItems)
                {
                    if (item.TordeniaWhsCode == destinationRouteTordeniaWhsCode)
                    {
                        int newRouteLineNum = m_route.Lines[nextLineNum++].LineNum.Value;
                        // A proposal doc entry takes precedence. The picklist is linked only when
                        // the item has no proposal.
                        if (item.ProposalDocEntry != null)
                        {
                            tordeniaPickListProposalProvider.UpdateRouteLine(item.ProposalDocEntry.Value, m_route.DocEntry.Value, newRouteLineNum, m_route.LoadingDock);
                        }
                        else if (item.PicklistDocEntry != null)
                        {
                            tordeniaPickListProviderProvider.UpdateRouteLine(item.PicklistDocEntry.Value, m_route.DocEntry.Value, newRouteLineNum, m_route.LoadingDock);
                        }
                    }
                    else
                    {
                        // The item's picklist doc entry, or its proposal doc entry when it has
                        // none, is passed as the last argument of the error.
                        var sourceRouteDocEntry = item.PicklistDocEntry != null ? item.PicklistDocEntry.Value : item.ProposalDocEntry.Value;
                        // Throwing here skips sc.Complete. Lines already added to m_route stay in
                        // memory until the next refresh.
                        throw new FensanixException(
                            Fensanix.Sbo.Logex.Data.FensanixErrors.PickListWarehouseDoesNotMatchRouteWarehouse(s_log, item.TordeniaWhsCode, destinationRouteTordeniaWhsCode, sourceRouteDocEntry));
                    }
                }

                sc.Complete();
            }
        }

        /// <summary>
        /// Removes the currently selected rows from the route. It is the responsibility of the caller to fire the "TordeniaRouteLinesChanged"
        /// and "TordeniaRouteLinesReleased" events.
        /// </summary>
        /// <param name="dbConn">The open DB connection to use for the operation.</param>
        public void RemoveSelectedLines(TordeniaDbConnection dbConn)
        {
            // Callers refresh the grid only after this returns, so the grid still lists the
            // removed rows during the renumbering loop below. That loop can therefore walk grid
            // order safely.
            using (TransactionScope sc = TordeniaDbConnection.GetNewTransactionScope())
            {
                dbConn.EnlistTransaction(Transaction.Current);
                var routeProvider = new TordeniaRouteProvider(dbConn);
                var pickListProposalProvider = new TordeniaPickListProposalProviderBase(dbConn);
                var pickListProvider = new TordeniaPickListProvider(dbConn);
                foreach (DataGridViewRow row in m_grdRouteLines.SelectedRows)
                {
                    var routeLineNum = Convert.ToInt32(row.Cells["RouteLineNum"].Value);
                    var originalDocumentType = Convert.ToString(row.Cells[ORGIGINAL_DOCTYPE_COLUMN_NAME].Value);
                    var docEntry = Convert.ToInt32(row.Cells["DocEntry"].Value);

                    // A proposal or picklist is first detached from the route. Rows of any other
                    // type are only removed from the route lines.
                    switch (originalDocumentType)
                    {
                        case "TORDENIA_PLPH":
                            pickListProposalProvider.UpdateRouteLine(docEntry, null, null, null);
                            break;

                        case "TORDENIA_PLHE":
                            pickListProvider.UpdateRouteLine(docEntry, null, null);
                            break;
                    }

                    for (int i = 0; i < m_route.Lines.Count; i++)
                    {
                        if (m_route.Lines[i].LineNum == routeLineNum)
                        {
                            m_route.Lines.RemoveAt(i);
                            break;
                        }
                    }
                }
                // The remaining lines are renumbered 1..n in grid order. Removed rows find no
                // match and are skipped, so four rows with row 2 removed become 1,2,3.
                int previousLineSequence = 1;
                foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                {
                    int routeLineNum = Convert.ToInt32(row.Cells["RouteLineNum"].Value);
                    foreach (var routeLine in m_route.Lines)
                    {
                        if (routeLine.LineNum == routeLineNum)
                        {
                            routeLine.Sequence = previousLineSequence++;
                            break;
                        }
                    }
                }

                routeProvider.UpdateBO(m_route, false, false);
                sc.Complete();
            }
        }

        private void m_btnRemoveLine_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection, so the events below are raised only after an
            // actual removal.
            if (m_grdRouteLines.SelectedRows.Count < 1)
            {
                return;
            }

            try
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    // The connection is closed before the reload, which opens its own.
                    using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        RemoveSelectedLines(dbConn);
                    }

                    RefreshFormData();
                    if (TordeniaRouteLinesChanged != null)
                    {
                        TordeniaRouteLinesChanged(this, null);
                    }
                    if (TordeniaRouteLinesReleased != null)
                    {
                        TordeniaRouteLinesReleased(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary>
        /// Moves the selected lines in the current instance of the <see cref="RouteEditorControl"/> to another <see cref="RouteEditorControl"/> instance.
        /// </summary>
        /// <param name="dstEditor">The <see cref="RouteEditorControl"/> instance to receive the selected lines of the current instance.</param>
        public void MoveSelectedLinesTo(RouteEditorControl dstEditor)
        {
            // Both routes must be loaded and not released. The same message appears when either
            // one fails the check.
            if (m_route == null || m_route.RouteStatus != TordeniaRouteStatus.NotReleased ||
                dstEditor.m_route == null || dstEditor.m_route.RouteStatus != TordeniaRouteStatus.NotReleased)
            {
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorRouteEditNotAllowedDueToStatus.Text",
                                "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (m_grdRouteLines.SelectedRows.Count < 1)
            {
                return;
            }

            // Within one editor, a drop onto one of the selected rows is refused before any change
            // is made.
            if (dstEditor == this)
            {
                int previousDropRowIndex = m_dropRowIndex;
                if (previousDropRowIndex != -1 &&
                    m_grdRouteLines.Rows[previousDropRowIndex].Selected)
                {
                    MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorCannotMoveLineOntoItself.Text", 
                                    "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            try
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    using (TransactionScope sc = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // Within one editor only sequences change, in three passes: unselected
                        // rows above the drop row, then the selected rows, then unselected rows
                        // from the drop row down. Rows A–E with B and D selected, dropped on E
                        // (index 4), give A1, C2, B3, D4, E5, so the selection lands just before
                        // the drop row.
                        if (dstEditor == this)
                        {
                            // Dragging and dropping only adjusts the 'sequence number' of the selected and the influenced non-selected routelines
                            if (m_dropRowIndex == -1)
                            {
                                // Use an index one beyond the alst valid index to simplify further calculations
                                m_dropRowIndex = m_grdRouteLines.Rows.Count;
                            }

                            int sequenceCounter = 1;

                            // Adjust the sequence numbers of the unselected routelines above m_dropRowIndex
                            for (int rowIndex = 0; rowIndex < m_dropRowIndex; rowIndex++)
                            {
                                if (!m_grdRouteLines.Rows[rowIndex].Selected)
                                {
                                    int routeLineNum = Convert.ToInt32(m_grdRouteLines["RouteLineNum", rowIndex].Value);

                                    foreach (TordeniaRouteLine routeLine in m_route.Lines)
                                    {
                                        if (routeLine.LineNum == routeLineNum)
                                        {
                                            routeLine.Sequence = sequenceCounter++;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Adjust the sequence numbers of the selected routelines
                            foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                            {
                                if (row.Selected)
                                {
                                    int routeLineNum = Convert.ToInt32(row.Cells["RouteLineNum"].Value);

                                    foreach (var routeLine in m_route.Lines)
                                    {
                                        if (routeLine.LineNum == routeLineNum)
                                        {
                                            routeLine.Sequence = sequenceCounter++;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Adjust the sequence numbers of the unselected routelines below m_dropRowIndex
                            for (int rowIndex = m_dropRowIndex; rowIndex < m_grdRouteLines.Rows.Count; rowIndex++)
                            {
                                if (!m_grdRouteLines.Rows[rowIndex].Selected)
                                {
                                    int routeLineNum = Convert.ToInt32(m_grdRouteLines["RouteLineNum", rowIndex].Value);

                                    foreach (TordeniaRouteLine routeLine in m_route.Lines)
                                    {
                                        if (routeLine.LineNum == routeLineNum)
                                        {
                                            routeLine.Sequence = sequenceCounter++;
                                            break;
                                        }
                                    }
                                }
                            }

                            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                TordeniaRouteProvider provider = new TordeniaRouteProvider(dbConn);
                                provider.UpdateBO(m_route, false, false);
                            }
                        }
                        else
                        {
                            // Moving to another editor means detaching the selected lines here and
                            // adding them there on one connection inside this scope.
                            List<PicklistAndOrProposalItem> picklistAndOrProposalItems = new List<PicklistAndOrProposalItem>(m_grdRouteLines.Rows.Count);

                            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                var commandProvider = new TordeniaCommandProviderInternal(dbConn);
                                string query = SboCommands.GetQueryGetRouteTordeniaWhsCode(m_route.DocEntry, dbConn.DbTool);
                                // Every item carries the source route's warehouse.
                                // AddPicklistsAndProposals then rejects every item whenever the
                                // two routes use different warehouses.
                                string sourceRouteTordeniaWhsCode = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, commandProvider.RunQuery(query)).Tables[0].Rows[0][0].ToString();
                                foreach (DataGridViewRow row in m_grdRouteLines.Rows)
                                {
                                    if (row.Selected)
                                    {
                                        string originalDocumentType = Convert.ToString(row.Cells[ORGIGINAL_DOCTYPE_COLUMN_NAME].Value);
                                        var docEntry = Convert.ToInt32(row.Cells["DocEntry"].Value);

                                        // Rows of other document types are not moved but are still
                                        // removed from this route by RemoveSelectedLines.
                                        switch (originalDocumentType)
                                        {
                                            case "TORDENIA_PLPH":
                                                picklistAndOrProposalItems.Add(new PicklistAndOrProposalItem(docEntry, null, sourceRouteTordeniaWhsCode));
                                                break;
                                            case "TORDENIA_PLHE":
                                                picklistAndOrProposalItems.Add(new PicklistAndOrProposalItem(null, docEntry, sourceRouteTordeniaWhsCode));
                                                break;
                                        }
                                    }
                                }

                                dbConn.EnlistTransaction(Transaction.Current);
                                // The removal runs first and changes m_route in memory. If the add
                                // then throws, the drop handler's refresh of both editors reloads
                                // the stored state.
                                this.RemoveSelectedLines(dbConn);
                                dstEditor.AddPicklistsAndProposals(picklistAndOrProposalItems.ToArray(), dstEditor.RouteDocEntry, dbConn);
                            }
                        }

                        sc.Complete();
                    }
                }
            }
            catch (FensanixException ex)
            {
                s_log.Error("", ex);
                // For this error code a warehouse-specific message is shown, filled with the
                // second parameter of the error.
                if (ex.Error.ErrorCode == 3000395)
                {
                    MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorRouteEditNotAllowedDueToWarehouseAddress.Text",
                                    "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                    ex.Error.GetParameters()[1]);
                }
                else
                {
                    MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
                }
            }
            
        }

        #endregion methods

        #region events from RouteGridControl

        private void m_grdRouteLines_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only after the pointer leaves the small box around the press
                // point. The box is cleared first, so one press starts at most one drag.
                if (m_dragStartRect != Rectangle.Empty && !m_dragStartRect.Contains(e.X, e.Y))
                {
                    m_dragStartRect = Rectangle.Empty;
                    if (e.Button == MouseButtons.Left && m_grdRouteLines.SelectedRows.Count > 0)
                    {
                        DragAndDropInfo data = new DragAndDropInfo(this, m_grdRouteLines.SelectedRows);
                        // DoDragDrop returns only when the drag is finished. The target's drop
                        // handler runs during this call.
                        m_grdRouteLines.DoDragDrop(data, DragDropEffects.Move);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary>
        /// The highlighted row becomes the drop position for MoveSelectedLinesTo or
        /// AddPicklistsAndProposals and is reset to -1 afterwards. It stays set while
        /// TordeniaDragDrop subscribers run.
        /// </summary>
        private void m_grdRouteLines_DragDrop(object sender, DragEventArgs e)
        {
            // Cleared in case an earlier drop left a stale value.
            m_dropRowIndex = -1;
            try
            {
                if (m_hoverRow != null)
                {
                    m_dropRowIndex = m_hoverRow.Index;
                    m_hoverRow.DefaultCellStyle = null;
                    m_hoverRow = null;
                }

                var dragAndDropInfo = (DragAndDropInfo)e.Data.GetData(typeof(DragAndDropInfo));
                var editor = dragAndDropInfo != null ? dragAndDropInfo.Source as RouteEditorControl : null;
                // When the drop comes from an editor, it moves its lines into this one. The target
                // is reloaded, and the source is reloaded too when it is a different editor.
                if (editor != null)
                {
                    editor.MoveSelectedLinesTo(this);
                    this.RefreshFormData();
                    if (editor != this)
                    {
                        editor.RefreshFormData();
                    }
                }
                else
                {
                    if (TordeniaDragDrop != null)
                    {
                        TordeniaDragDrop(this, e);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
            // Reset after every drop, so later calls from buttons or code use append mode.
            m_dropRowIndex = -1;
            
            // Raised after every drop, including failed or refused ones.
            if (TordeniaRouteLinesChanged != null)
            {
                TordeniaRouteLinesChanged(this, null);
            }
        }

        private void m_grdRouteLines_DragOver(object sender, DragEventArgs e)
        {
            // Data from an editor is accepted as a move only if this control has a route.
            // Otherwise the effect stays as it came in.
            var dragAndDropInfo = (DragAndDropInfo)e.Data.GetData(typeof(DragAndDropInfo));
            var editor = dragAndDropInfo != null ? dragAndDropInfo.Source as RouteEditorControl : null;
            if (editor != null)
            {
                if (this.RouteDocEntry != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                if (TordeniaDragOver != null)
                {
                    TordeniaDragOver(this, e);
                }
            }

            if (e.Effect != DragDropEffects.None)
            {
                // Highlight the drop target row.
                Point p = m_grdRouteLines.PointToClient(new Point(e.X, e.Y));
                // The screen coordinates of the drag event are converted to grid coordinates
                // before the hit test.
                DataGridView.HitTestInfo hit = m_grdRouteLines.HitTest(p.X, p.Y);
                // Over a data cell that row becomes the hover row. Anywhere else, such as a header
                // or the empty area below the rows, the highlight is cleared, so a drop there
                // appends at the end.
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    if (m_hoverRow == null || m_hoverRow.Index != hit.RowIndex)
                    {
                        if (m_hoverRow != null)
                        {
                            m_hoverRow.DefaultCellStyle = null;
                        }
                        m_hoverRow = m_grdRouteLines.Rows[hit.RowIndex];
                        // Setting the font on the row's own style leaves the grid default
                        // untouched. Assigning null later restores the normal look.
                        m_hoverRow.DefaultCellStyle.Font = m_hoverFont;
                    }
                }
                else if (m_hoverRow != null)
                {
                    m_hoverRow.DefaultCellStyle = null;
                    m_hoverRow = null;
                }
            }
        }

        /// <summary>
        /// Only the highlight is removed. m_dropRowIndex is set and reset only in the drop handler.
        /// </summary>
        private void m_grdRouteLines_DragLeave(object sender, EventArgs e)
        {
            if (m_hoverRow != null)
            {
                m_hoverRow.DefaultCellStyle = null;
                m_hoverRow = null;
            }
        }

        private void m_grdRouteLines_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The box is centered on the press point. With a 4×4 drag size, a press at
                // (100,50) gives the box (98,48,4,4).
                Size dragSize = SystemInformation.DragSize;
                m_dragStartRect = new Rectangle(
                    e.X - (dragSize.Width / 2),
                    e.Y - (dragSize.Height / 2),
                    dragSize.Width,
                    dragSize.Height);
            }
        }

        private void m_btnMaximize_Click(object sender, EventArgs e)
        {
            // Forwards the click with the maximize button as sender, not this control.
            if (TordeniaMaximizeButtonClick != null)
            {
                TordeniaMaximizeButtonClick(m_btnMaximize, null);
            }
        }

        #endregion events from RouteGridControl

        #region Route status

        private void m_cscRoute_TordeniaShowUserForm(object sender, SboShowUserFormEventArgs e)
        {
            try
            {
               // Forwards the status control's request with this control as sender.
               TordeniaShowUserForm(this, e); 
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.RoutePlanningControl.ErrorPopup.Caption", ex);
            }
        }

        #endregion Route status
    }
}

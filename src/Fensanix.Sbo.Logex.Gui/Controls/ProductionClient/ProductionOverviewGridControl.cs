/*
 * Loads two query results into grids: production lines with their current order, and the tank
 * line-up. Each refresh turns the query result into a DataTable, adds formatted quantity string
 * columns, and binds the table through a BindingSource whose designer type it replaces. On
 * non-Windows platforms the grid is then bound again. SetFormParameters must supply FormHelper
 * first, because the load, the state texts and every error popup use its Localizer. The buttons
 * and grid events open the order list, the line detail or the system production order, and after
 * the list or the detail both grids are reloaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Gui.Properties;
using Fensanix.Foundation.WinGui;
using DataGridView = Fensanix.Foundation.WinGui.Sbo.DataGridView;

namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    /// <summary>
    /// Screen control that shows the production line overview grid above the tank line-up grid and
    /// opens the production order list, the line detail, or the order itself.
    /// </summary>
    public class ProductionOverviewGridControl : BaseUserControl, IProductionLineDetailCaller, IFormControl
    {
        /// <summary>
        /// Logger for this type; every catch block below logs through it with an empty message
        /// before showing the localized error popup.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region #### fields ####

        /// <summary>
        /// Created by InitializeComponent and passed to both binding sources; Dispose releases it.
        /// </summary>
        private IContainer components;

        private Fensanix.Foundation.WinGui.Sbo.Button m_btnProdOrders;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRefresh;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;
        /// <summary>
        /// Upper grid, docked to fill. Its hidden code, manager-type and doc-entry columns are read
        /// from the current row by the Detail handler.
        /// </summary>
        private DataGridView m_grdProdLineOverview;
        private System.Windows.Forms.Panel panel1;
        private Fensanix.Foundation.WinGui.Label m_lblOverviewProduction;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Lower grid, docked to the bottom, with no event handlers; only RefreshTankOverview
        /// changes its data.
        /// </summary>
        private DataGridView m_grdLinedUpItems;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnDetail;
        /// <summary>
        /// Starts with a view-object type as its DataSource; RefreshTankOverview replaces it with
        /// the query's DataTable.
        /// </summary>
        private BindingSource m_tordeniaTankOverviewBindingSource;
        /// <summary>
        /// Starts with a view-object type as its DataSource; RefreshProdLineOverview replaces it
        /// with the query's DataTable.
        /// </summary>
        private BindingSource m_tordeniaProductionLineOverviewBindingSource;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_TankName;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_ItemCode;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_ItemDescr;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_Batch;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_Qty;
        private DataGridViewTextBoxColumn m_grdLinedUpItems_ProdLine;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdLineCode;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdLineName;
        /// <summary>
        /// Unbound image column; clicking its arrow opens the row's production order through
        /// CellContentClick.
        /// </summary>
        private DataGridViewImageColumn m_grdProdLineOverview_LinkArrow;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdOrderDocNum;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ItemCode;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ItemDescr;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_QtyDone;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_QtyToDo;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_QtyPlanned;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdOrderState;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdManagerType;
        private DataGridViewTextBoxColumn m_grdProdLineOverview_ProdOrderDocEntry;

        #endregion

        #region #### properties ####

        /// <summary>
        /// Set by SetFormParameters; its Localizer supplies the state texts, the form title and the
        /// error popups used throughout this control.
        /// </summary>
        public FormHelper FormHelper { get; set; }

        #endregion

        /// <summary>
        /// Only stores the add-on and builds the designer layout; no data is loaded until OnLoad or
        /// a refresh runs.
        /// </summary>
        public ProductionOverviewGridControl(SboAddOn sboAddOn)
        {
            m_sboAddOn = sboAddOn;

            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without FormHelper the refresh cannot localize the state text or its error popup, so
            // nothing is loaded until SetFormParameters has supplied one.
            if (FormHelper == null)
            {
                return;
            }

            // BeginInvoke runs the first refresh only after loading has finished, rather than
            // inside OnLoad itself.
            BeginInvoke(new MethodInvoker(this.RefreshAll));
        }

        /// <summary>
        /// Public way to reload both grids from any thread, as long as the control already has a
        /// parent form.
        /// </summary>
        public void RefreshAll_ThreadSafe()
        {
            // Callers on other threads are marshalled through ParentForm, so the control must
            // already be on a form when this is called.
            if (ParentForm.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until both grids have been
                // reloaded on the UI thread.
                ParentForm.Invoke(new MethodInvoker(this.RefreshAll));
                return;
            }

            RefreshAll();
        }

        /// <summary>
        /// Each refresh opens its own connection and catches its own errors, so a failure in the
        /// line overview still lets the tank overview load.
        /// </summary>
        private void RefreshAll()
        {
            RefreshProdLineOverview();
            RefreshTankOverview();
        }

        #region #### top buttons ####

        /// <summary>
        /// Also called by m_btnDetail_Click with null arguments, which this handler never reads.
        /// </summary>
        private void m_btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }

        /// <summary>
        /// Fills the upper grid: query, add formatted quantities, localize states, bind, then blank
        /// the arrows of rows without a numeric order number. If an exception occurs before the
        /// bind, the grid keeps its previous data.
        /// </summary>
        private void RefreshProdLineOverview()
        {
            try
            {
                // The connection stays open until after the arrow loop, and is disposed when the
                // block ends, also on an exception.
                using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Only items and warehouses in the visible item groups and warehouses of
                    // LogexGuiData are queried.
                    string query = SboCommands.GetQueryGetProdLineOverview(null, false, null, LogexGuiData.GI.VisibleItemGroups.Keys, LogexGuiData.GI.VisibleSboWarehouses.Keys, tordeniaDbConnection.DbCultureInfo, tordeniaDbConnection.DbTool);

                    // The recordset is disposed once its contents have been copied into the
                    // DataTable below.
                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, tordeniaDbConnection))
                    {
                        // Only the first table of the converted DataSet is used.
                        DataTable dataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];

                        // Looked up once by name; the loop overwrites this same column, so the
                        // grid shows the localized text and not the loaded state value.
                        DataColumn stateColumn = dataTable.Columns["ProdOrderState"];
                        // The formatted quantities go into extra string columns, so the numeric
                        // QtyDone, QtyToDo and QtyPlanned values stay unchanged in the table.
                        DataColumn qtyDoneStrColumn = dataTable.Columns.Add("QtyDoneStr", typeof(string));
                        qtyDoneStrColumn.AllowDBNull = true;
                        DataColumn qtyToDoStrColumn = dataTable.Columns.Add("QtyToDoStr", typeof(string));
                        qtyToDoStrColumn.AllowDBNull = true;
                        DataColumn qtyPlannedStrColumn = dataTable.Columns.Add("QtyPlannedStr", typeof(string));
                        qtyPlannedStrColumn.AllowDBNull = true;

                        foreach (DataRow row in dataTable.Rows)
                        {
                            // Decimals are passed as the raw cell object, so a DBNull reaches
                            // FormatQuantity unconverted; the unit becomes an empty string when
                            // DBNull.
                            object uomDecimals = row["UomDecimals"];
                            string uom = Convert.ToString(row["Uom"]);

                            // All three quantities of a row use that row's own decimals and unit.
                            row[qtyDoneStrColumn] = FormattingHelper.FormatQuantity(row["QtyDone"], uomDecimals, uom);
                            row[qtyToDoStrColumn] = FormattingHelper.FormatQuantity(row["QtyToDo"], uomDecimals, uom);
                            row[qtyPlannedStrColumn] = FormattingHelper.FormatQuantity(row["QtyPlanned"], uomDecimals, uom);

                            // Convert.ToString turns DBNull into an empty string, so a missing
                            // state shows as the localized "Free" text.
                            string loadedValue = Convert.ToString(row[stateColumn]);
                            // Any other state value is used directly as a resource key, and the
                            // cell is overwritten with the localized text.
                            row[stateColumn] = string.IsNullOrEmpty(loadedValue) ? FormHelper.Localizer.ResourceStore.GetValue("TordeniaProductionStatus.Free") : FormHelper.Localizer.ResourceStore.GetValue(loadedValue);
                        }

                        // The designer binds these columns to the raw numeric fields. Here they
                        // are pointed at the formatted string columns before the table is bound.
                        m_grdProdLineOverview_QtyDone.DataPropertyName = qtyDoneStrColumn.ColumnName;
                        m_grdProdLineOverview_QtyToDo.DataPropertyName = qtyToDoStrColumn.ColumnName;
                        m_grdProdLineOverview_QtyPlanned.DataPropertyName = qtyPlannedStrColumn.ColumnName;

                        // Assigning the table makes the grid build its rows from it instead of
                        // from the designer's view-object type.
                        m_tordeniaProductionLineOverviewBindingSource.DataSource = dataTable;
                        // Does nothing on Windows; on other platforms it rebinds the grid so that
                        // the new columns are mapped.
                        BindAgainOnMono(m_grdProdLineOverview);
                    }

                    // This runs after binding, so the grid rows exist. A row whose order number is
                    // not an integer gets a 1x1 blank bitmap in place of the link arrow.
                    // CellContentClick applies the same test, so clicking that blank cell does
                    // nothing.
                    for (int i = 0; i < m_grdProdLineOverview.RowCount; i++)
                    {
                        // Only the out target of TryParse; the parsed number itself is not used
                        // here.
                        int productionOrderDocNum;

                        // Cells are read from the grid, not the table, so this depends on the
                        // binding above. DBNull becomes "" and fails the parse. For example,
                        // "1045" keeps its arrow, while "" or "12A" gets the blank bitmap.
                        if (!int.TryParse(Convert.ToString(m_grdProdLineOverview[m_grdProdLineOverview_ProdOrderDocNum.Index, i].Value), out productionOrderDocNum))
                        {
                            // The cell value overrides the column's designer Image for this row
                            // only; every other row keeps the arrow.
                            m_grdProdLineOverview[m_grdProdLineOverview_LinkArrow.Index, i].Value = new Bitmap(1, 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After the popup the method returns normally, so RefreshAll still goes on to the
                // tank grid.
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(FormHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the lower grid. Its query is not given the visible item-group and warehouse keys
        /// that the line overview query receives.
        /// </summary>
        private void RefreshTankOverview()
        {
            try
            {
                using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    string query = SboCommands.GetQueryGetTankOverview(false, tordeniaDbConnection.DbCultureInfo, tordeniaDbConnection.DbTool);

                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, tordeniaDbConnection))
                    {
                        // As above, only the first table of the converted DataSet is bound.
                        DataTable dataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];

                        // Same pattern as the line overview: the quantity column is rebound to a
                        // formatted copy, and the numeric Qty field is kept.
                        DataColumn qtyStrColumn = dataTable.Columns.Add("QtyStr", typeof(string));

                        // On an empty result nothing is formatted, but QtyStr is still added and
                        // bound, so the grid just shows no rows.
                        foreach (DataRow row in dataTable.Rows)
                        {
                            object uomDecimals = row["UomDecimals"];
                            string uom = Convert.ToString(row["Uom"]);

                            row[qtyStrColumn] = FormattingHelper.FormatQuantity(row["Qty"], uomDecimals, uom);
                        }

                        // Set before the table is bound, so the Qty column shows the formatted
                        // string on the first layout.
                        m_grdLinedUpItems_Qty.DataPropertyName = qtyStrColumn.ColumnName;

                        m_tordeniaTankOverviewBindingSource.DataSource = dataTable;
                        // Same rebind as for the upper grid; on Windows it returns at once.
                        BindAgainOnMono(m_grdLinedUpItems);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(FormHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Windows' grid maps its bound columns again when the binding source's list changes from the
        /// designer's type to the query's table; Mono's keeps the designer type's properties (its cells
        /// show empty), so there the grid is bound again, which maps the columns by name.
        /// </summary>
        private static void BindAgainOnMono(DataGridView grid)
        {
            // Win32NT covers NT-based Windows. Any other platform value, such as Unix under Mono,
            // takes the rebind path.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return;
            object dataSource = grid.DataSource;
            // Clearing first matters: the grid ignores an assignment of the DataSource it already
            // has, so assigning the same object twice would not rebind.
            grid.DataSource = null;
            grid.DataSource = dataSource;
        }

        /// <summary>
        /// Closes the control's direct parent, which SetFormParameters makes the wrapper form when
        /// one is given.
        /// </summary>
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            (Parent as System.Windows.Forms.Form).Close();
        }
        #endregion

        #region #### sub buttons ####

        /// <summary>
        /// Opens the production order list, then reloads both grids whatever the outcome.
        /// </summary>
        private void m_btnProdOrders_Click(object sender, EventArgs e)
        {
            try
            {
                // The delegate shows the order list as a modal dialog owned by this control.
                m_sboAddOn.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(ProdOrdersControl), null, delegate
                {
                    // Passing this gives the order list a reference back to this control.
                    var tordeniaFormControl = new ProdOrdersControl(m_sboAddOn, this);
                    // When the delegate runs, ShowDialog(this) blocks until the list is closed, so
                    // the refreshes below see its changes.
                    FormHelper.CreateForm(tordeniaFormControl).ShowDialog(this);
                }, m_sboAddOn.GetEmbeddedDotNETFormSboParent(ParentFormAsFensanixWinGuiForm), ParentFormAsFensanixWinGuiForm, m_sboAddOn, this);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(FormHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Both grids are reloaded once the order list returns, and also after an error,
            // because changes made there can affect both grids.
            RefreshProdLineOverview();
            RefreshTankOverview();
        }

        #endregion

        #region #### sub buttons ####

        /// <summary>
        /// Opens the detail screen for the current line, then reloads both grids.
        /// </summary>
        private void m_btnDetail_Click(object sender, EventArgs e)
        {
            // With no current row, nothing is opened and nothing is refreshed.
            if (m_grdProdLineOverview.CurrentRow == null) return;

            try
            {
                // Convert.ToString turns an empty or DBNull cell into "", which the check below
                // treats as having no line.
                string prodLineCode = Convert.ToString(m_grdProdLineOverview.CurrentRow.Cells[m_grdProdLineOverview_ProdLineCode.Index].Value);
                string prodManagerType = Convert.ToString(m_grdProdLineOverview.CurrentRow.Cells[m_grdProdLineOverview_ProdManagerType.Index].Value);
                // A row without a doc entry makes Convert.ToInt32 throw, and that ends in the
                // error popup below.
                int prodDocEntry = Convert.ToInt32(m_grdProdLineOverview.CurrentRow.Cells[m_grdProdLineOverview_ProdOrderDocEntry.Index].Value);

                // Returning here, inside the try, also skips the refresh at the end of the method.
                if (string.IsNullOrEmpty(prodLineCode))
                {
                    return;
                }

                // The trailing arguments are the same values the delegate passes to
                // ProductionLineDetail.
                m_sboAddOn.ShowDotNetFormOrSboContainer(typeof(TordeniaStandardDotNETControlSboForm), typeof(ProductionLineDetail), null, delegate
                {
                    // The detail screen gets the line code, manager type, doc entry and this
                    // control as its caller.
                    var tordeniaFormControl = new ProductionLineDetail(m_sboAddOn, prodLineCode, prodManagerType, prodDocEntry, this);
                    // Unlike the order list, this dialog is shown without an owner argument.
                    FormHelper.CreateForm(tordeniaFormControl).ShowDialog();
                }, m_sboAddOn.GetEmbeddedDotNETFormSboParent(ParentFormAsFensanixWinGuiForm), ParentFormAsFensanixWinGuiForm, m_sboAddOn, prodLineCode, prodManagerType, prodDocEntry, this);
            }
            catch (Exception ex)
            {
                // Besides failures from the screen itself, this also catches the Convert.ToInt32
                // failure for rows without a doc entry.
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(FormHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reloads the grids after the detail screen has been closed, or after an error.
            m_btnRefresh_Click(null, null);
        }
        #endregion

        #region #### grid events ####

        /// <summary>
        /// Sender and event arguments are forwarded, though the Detail handler ignores both.
        /// </summary>
        private void m_grdProdLineOverview_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Double-click follows the Detail button's enabled state, so rows without a production
            // order do not open the detail screen.
            if (m_btnDetail.Enabled)
            {
                m_btnDetail_Click(sender, e);
            }
        }

        private void m_grdProdLineOverview_SelectionChanged(object sender, EventArgs e)
        {
            if (m_grdProdLineOverview.CurrentRow != null)
            {
                try
                {
                    // Read as text, so any non-empty value enables Detail, even one that the
                    // integer parse in CellContentClick would reject.
                    string prodOrderDocNum = Convert.ToString(m_grdProdLineOverview.CurrentRow.Cells[m_grdProdLineOverview_ProdOrderDocNum.Index].Value);
                    // Detail is only available for a line that currently has an order number.
                    m_btnDetail.Enabled = !string.IsNullOrEmpty(prodOrderDocNum);
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(FormHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // With no current row, for example on an empty grid, Detail cannot be pressed.
                m_btnDetail.Enabled = false;
            }
        }

        /// <summary>
        /// Must run before the control loads for OnLoad to start the first refresh, because it
        /// supplies the FormHelper the refreshes need.
        /// </summary>
        public void SetFormParameters(FormHelper formHelper, System.Windows.Forms.Form wrapperForm)
        {
            FormHelper = formHelper;
            // With a wrapper form, the control sizes that form, docks to fill it, and becomes its
            // child. Without one, only the title of the existing parent form is set.
            if (wrapperForm != null)
            {
                // Forms other than the Fensanix Sbo form are made resizable. Sbo forms keep their
                // own border style.
                if (!(wrapperForm is Fensanix.Foundation.WinGui.Sbo.Form))
                {
                    wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
                }
                wrapperForm.Text = FormHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.ProductionOverview.FormText");
                // The form opens at 960x720 and cannot be shrunk below 600x400.
                wrapperForm.MinimumSize = new Size(600, 400);
                wrapperForm.Size = new Size(960, 720);
                // Dock is set before Parent, so the control fills the wrapper form as soon as it
                // is added.
                Dock = DockStyle.Fill;
                // Setting Parent adds the control to the wrapper form's Controls collection.
                Parent = wrapperForm;
                // Moving to the front of the z-order makes the control fill the space left by any
                // other docked controls of the form.
                BringToFront();
            }
            else
            {
                // Without a wrapper form the control must already sit on a form, otherwise
                // ParentForm is null here.
                ParentForm.Text = FormHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.ProductionOverview.FormText");
            }
        }

        #endregion

        #region #### grid ####

        /// <summary>
        /// Opens the production order in the system form when its arrow is clicked.
        /// </summary>
        private void m_grdProdLineOverview_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Receives the parsed order number that is passed on to ShowSystemForm.
            int productionOrderDocNum;

            // The system order form opens only for a click on the arrow column of a row whose
            // order number parses as an integer, the same rows that keep their arrow image.
            if (e.ColumnIndex == m_grdProdLineOverview_LinkArrow.Index && m_sboAddOn != null && int.TryParse(Convert.ToString(m_grdProdLineOverview[m_grdProdLineOverview_ProdOrderDocNum.Index, e.RowIndex].Value), out productionOrderDocNum))
            {
                // The second object type is left at its default value, and the last argument is
                // false.
                m_sboAddOn.ShowSystemForm(SboObjectType.ProductionOrders, default(SboObjectType), productionOrderDocNum, false);
                DoMinimizeIfNeeded();
            }
        }

        #endregion

        /// <summary>
        /// The components container holds the two binding sources; base.Dispose then disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_lblOverviewProduction = new Fensanix.Foundation.WinGui.Label();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnProdOrders = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnRefresh = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_btnDetail = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_grdLinedUpItems = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_grdLinedUpItems_TankName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdLinedUpItems_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdLinedUpItems_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdLinedUpItems_Batch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdLinedUpItems_Qty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdLinedUpItems_ProdLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tordeniaTankOverviewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_grdProdLineOverview = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_grdProdLineOverview_ProdLineCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ProdLineName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_LinkArrow = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_grdProdLineOverview_ProdOrderDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_QtyDone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_QtyToDo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_QtyPlanned = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ProdOrderState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ProdManagerType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdLineOverview_ProdOrderDocEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tordeniaProductionLineOverviewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.m_grdLinedUpItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_tordeniaTankOverviewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_grdProdLineOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_tordeniaProductionLineOverviewBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_lblOverviewProduction);
            this.panel1.Controls.Add(this.m_btnClose);
            this.panel1.Controls.Add(this.m_btnProdOrders);
            this.panel1.Controls.Add(this.m_btnRefresh);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(696, 29);
            this.panel1.TabIndex = 7;
            // 
            // m_lblOverviewProduction
            // 
            this.m_lblOverviewProduction.AutoSize = true;
            this.m_lblOverviewProduction.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.m_lblOverviewProduction.LocalizationKey = "Logex.AddOn.ProductionOverview.LblOverviewProduction";
            this.m_lblOverviewProduction.Location = new System.Drawing.Point(3, 4);
            this.m_lblOverviewProduction.Margin = new System.Windows.Forms.Padding(3);
            this.m_lblOverviewProduction.Name = "m_lblOverviewProduction";
            this.m_lblOverviewProduction.Size = new System.Drawing.Size(159, 19);
            this.m_lblOverviewProduction.TabIndex = 2;
            this.m_lblOverviewProduction.Text = "Overzicht productie";
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (231)))), ((int) (((byte) (188)))));
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (209)))), ((int) (((byte) (98)))));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.ProductionOverview.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(618, 3);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 5;
            this.m_btnClose.Text = "Sluiten";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_btnProdOrders
            // 
            this.m_btnProdOrders.GradientColorOne = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (231)))), ((int) (((byte) (188)))));
            this.m_btnProdOrders.GradientColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (209)))), ((int) (((byte) (98)))));
            this.m_btnProdOrders.Image = null;
            this.m_btnProdOrders.LocalizationKey = "Logex.AddOn.ProductionOverview.BtnProductionOrders";
            this.m_btnProdOrders.Location = new System.Drawing.Point(274, 3);
            this.m_btnProdOrders.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnProdOrders.Name = "m_btnProdOrders";
            this.m_btnProdOrders.Size = new System.Drawing.Size(100, 23);
            this.m_btnProdOrders.TabIndex = 3;
            this.m_btnProdOrders.Text = " Productieorders";
            this.m_btnProdOrders.UseVisualStyleBackColor = true;
            this.m_btnProdOrders.Click += new System.EventHandler(this.m_btnProdOrders_Click);
            // 
            // m_btnRefresh
            // 
            this.m_btnRefresh.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_btnRefresh.GradientColorOne = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (231)))), ((int) (((byte) (188)))));
            this.m_btnRefresh.GradientColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (209)))), ((int) (((byte) (98)))));
            this.m_btnRefresh.Image = null;
            this.m_btnRefresh.LocalizationKey = "Logex.AddOn.ProductionOverview.BtnRefresh";
            this.m_btnRefresh.Location = new System.Drawing.Point(514, 3);
            this.m_btnRefresh.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnRefresh.Name = "m_btnRefresh";
            this.m_btnRefresh.Size = new System.Drawing.Size(100, 23);
            this.m_btnRefresh.TabIndex = 4;
            this.m_btnRefresh.Text = " Vernieuw scherm";
            this.m_btnRefresh.UseVisualStyleBackColor = true;
            this.m_btnRefresh.Click += new System.EventHandler(this.m_btnRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_btnDetail);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 201);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(696, 50);
            this.panel2.TabIndex = 8;
            // 
            // m_btnDetail
            // 
            this.m_btnDetail.GradientColorOne = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (231)))), ((int) (((byte) (188)))));
            this.m_btnDetail.GradientColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (240)))), ((int) (((byte) (209)))), ((int) (((byte) (98)))));
            this.m_btnDetail.Image = null;
            this.m_btnDetail.LocalizationKey = "Logex.AddOn.ProductionOverview.BtnDetail";
            this.m_btnDetail.Location = new System.Drawing.Point(6, 6);
            this.m_btnDetail.Margin = new System.Windows.Forms.Padding(6);
            this.m_btnDetail.Name = "m_btnDetail";
            this.m_btnDetail.Size = new System.Drawing.Size(96, 23);
            this.m_btnDetail.TabIndex = 0;
            this.m_btnDetail.Text = "Detail";
            this.m_btnDetail.UseVisualStyleBackColor = true;
            this.m_btnDetail.Click += new System.EventHandler(this.m_btnDetail_Click);
            // 
            // m_grdLinedUpItems
            // 
            this.m_grdLinedUpItems.AllowUserToAddRows = false;
            this.m_grdLinedUpItems.AllowUserToDeleteRows = false;
            this.m_grdLinedUpItems.AllowUserToResizeRows = false;
            this.m_grdLinedUpItems.AutoGenerateColumns = false;
            this.m_grdLinedUpItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdLinedUpItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdLinedUpItems_TankName,
            this.m_grdLinedUpItems_ItemCode,
            this.m_grdLinedUpItems_ItemDescr,
            this.m_grdLinedUpItems_Batch,
            this.m_grdLinedUpItems_Qty,
            this.m_grdLinedUpItems_ProdLine});
            this.m_grdLinedUpItems.DataSource = this.m_tordeniaTankOverviewBindingSource;
            this.m_grdLinedUpItems.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_grdLinedUpItems.LocalizationKey = "Logex.ProductionOverview.GrdLinedUpItems";
            this.m_grdLinedUpItems.Location = new System.Drawing.Point(0, 251);
            this.m_grdLinedUpItems.MultiSelect = false;
            this.m_grdLinedUpItems.Name = "m_grdLinedUpItems";
            this.m_grdLinedUpItems.ReadOnly = true;
            this.m_grdLinedUpItems.RowHeadersVisible = false;
            this.m_grdLinedUpItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdLinedUpItems.Size = new System.Drawing.Size(696, 172);
            this.m_grdLinedUpItems.TabIndex = 9;
            // 
            // m_grdLinedUpItems_TankName
            // 
            this.m_grdLinedUpItems_TankName.DataPropertyName = "TankName";
            this.m_grdLinedUpItems_TankName.HeaderText = "TankName";
            this.m_grdLinedUpItems_TankName.Name = "m_grdLinedUpItems_TankName";
            this.m_grdLinedUpItems_TankName.ReadOnly = true;
            // 
            // m_grdLinedUpItems_ItemCode
            // 
            this.m_grdLinedUpItems_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdLinedUpItems_ItemCode.HeaderText = "ItemCode";
            this.m_grdLinedUpItems_ItemCode.Name = "m_grdLinedUpItems_ItemCode";
            this.m_grdLinedUpItems_ItemCode.ReadOnly = true;
            // 
            // m_grdLinedUpItems_ItemDescr
            // 
            this.m_grdLinedUpItems_ItemDescr.DataPropertyName = "ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.HeaderText = "ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.Name = "m_grdLinedUpItems_ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.ReadOnly = true;
            // 
            // m_grdLinedUpItems_Batch
            // 
            this.m_grdLinedUpItems_Batch.DataPropertyName = "Batch";
            this.m_grdLinedUpItems_Batch.HeaderText = "Batch";
            this.m_grdLinedUpItems_Batch.Name = "m_grdLinedUpItems_Batch";
            this.m_grdLinedUpItems_Batch.ReadOnly = true;
            // 
            // m_grdLinedUpItems_Qty
            // 
            this.m_grdLinedUpItems_Qty.DataPropertyName = "Qty";
            this.m_grdLinedUpItems_Qty.HeaderText = "Qty";
            this.m_grdLinedUpItems_Qty.Name = "m_grdLinedUpItems_Qty";
            this.m_grdLinedUpItems_Qty.ReadOnly = true;
            // 
            // m_grdLinedUpItems_ProdLine
            // 
            this.m_grdLinedUpItems_ProdLine.DataPropertyName = "ProdLine";
            this.m_grdLinedUpItems_ProdLine.HeaderText = "ProdLine";
            this.m_grdLinedUpItems_ProdLine.Name = "m_grdLinedUpItems_ProdLine";
            this.m_grdLinedUpItems_ProdLine.ReadOnly = true;
            // 
            // m_tordeniaTankOverviewBindingSource
            // 
            this.m_tordeniaTankOverviewBindingSource.DataSource = typeof(Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaProdOrderLineUpLocations);
            // 
            // m_grdProdLineOverview
            // 
            this.m_grdProdLineOverview.AllowUserToAddRows = false;
            this.m_grdProdLineOverview.AllowUserToDeleteRows = false;
            this.m_grdProdLineOverview.AllowUserToResizeRows = false;
            this.m_grdProdLineOverview.AutoGenerateColumns = false;
            this.m_grdProdLineOverview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdProdLineOverview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdProdLineOverview_ProdLineCode,
            this.m_grdProdLineOverview_ProdLineName,
            this.m_grdProdLineOverview_LinkArrow,
            this.m_grdProdLineOverview_ProdOrderDocNum,
            this.m_grdProdLineOverview_ItemCode,
            this.m_grdProdLineOverview_ItemDescr,
            this.m_grdProdLineOverview_QtyDone,
            this.m_grdProdLineOverview_QtyToDo,
            this.m_grdProdLineOverview_QtyPlanned,
            this.m_grdProdLineOverview_ProdOrderState,
            this.m_grdProdLineOverview_ProdManagerType,
            this.m_grdProdLineOverview_ProdOrderDocEntry});
            this.m_grdProdLineOverview.DataSource = this.m_tordeniaProductionLineOverviewBindingSource;
            this.m_grdProdLineOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdProdLineOverview.LocalizationKey = "Logex.ProductionOverview.GrdProdLineOverview";
            this.m_grdProdLineOverview.Location = new System.Drawing.Point(0, 29);
            this.m_grdProdLineOverview.MultiSelect = false;
            this.m_grdProdLineOverview.Name = "m_grdProdLineOverview";
            this.m_grdProdLineOverview.ReadOnly = true;
            this.m_grdProdLineOverview.RowHeadersVisible = false;
            this.m_grdProdLineOverview.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdProdLineOverview.Size = new System.Drawing.Size(696, 172);
            this.m_grdProdLineOverview.TabIndex = 6;
            this.m_grdProdLineOverview.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_grdProdLineOverview_CellMouseDoubleClick);
            this.m_grdProdLineOverview.SelectionChanged += new System.EventHandler(this.m_grdProdLineOverview_SelectionChanged);
            this.m_grdProdLineOverview.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdProdLineOverview_CellContentClick);
            // 
            // m_grdProdLineOverview_ProdLineCode
            // 
            this.m_grdProdLineOverview_ProdLineCode.DataPropertyName = "ProdLineCode";
            this.m_grdProdLineOverview_ProdLineCode.HeaderText = "ProdLineCode";
            this.m_grdProdLineOverview_ProdLineCode.Name = "m_grdProdLineOverview_ProdLineCode";
            this.m_grdProdLineOverview_ProdLineCode.ReadOnly = true;
            this.m_grdProdLineOverview_ProdLineCode.Visible = false;
            // 
            // m_grdProdLineOverview_ProdLineName
            // 
            this.m_grdProdLineOverview_ProdLineName.DataPropertyName = "ProdLineName";
            this.m_grdProdLineOverview_ProdLineName.HeaderText = "ProdLineName";
            this.m_grdProdLineOverview_ProdLineName.Name = "m_grdProdLineOverview_ProdLineName";
            this.m_grdProdLineOverview_ProdLineName.ReadOnly = true;
            // 
            // m_grdProdLineOverview_LinkArrow
            // 
            this.m_grdProdLineOverview_LinkArrow.HeaderText = "";
            this.m_grdProdLineOverview_LinkArrow.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            this.m_grdProdLineOverview_LinkArrow.Name = "m_grdProdLineOverview_LinkArrow";
            this.m_grdProdLineOverview_LinkArrow.ReadOnly = true;
            this.m_grdProdLineOverview_LinkArrow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdProdLineOverview_LinkArrow.Width = 20;
            // 
            // m_grdProdLineOverview_ProdOrderDocNum
            // 
            this.m_grdProdLineOverview_ProdOrderDocNum.DataPropertyName = "ProdOrderDocNum";
            this.m_grdProdLineOverview_ProdOrderDocNum.HeaderText = "ProdOrderDocNum";
            this.m_grdProdLineOverview_ProdOrderDocNum.Name = "m_grdProdLineOverview_ProdOrderDocNum";
            this.m_grdProdLineOverview_ProdOrderDocNum.ReadOnly = true;
            // 
            // m_grdProdLineOverview_ItemCode
            // 
            this.m_grdProdLineOverview_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdProdLineOverview_ItemCode.HeaderText = "ItemCode";
            this.m_grdProdLineOverview_ItemCode.Name = "m_grdProdLineOverview_ItemCode";
            this.m_grdProdLineOverview_ItemCode.ReadOnly = true;
            // 
            // m_grdProdLineOverview_ItemDescr
            // 
            this.m_grdProdLineOverview_ItemDescr.DataPropertyName = "ItemDescr";
            this.m_grdProdLineOverview_ItemDescr.HeaderText = "ItemDescr";
            this.m_grdProdLineOverview_ItemDescr.Name = "m_grdProdLineOverview_ItemDescr";
            this.m_grdProdLineOverview_ItemDescr.ReadOnly = true;
            // 
            // m_grdProdLineOverview_QtyDone
            // 
            this.m_grdProdLineOverview_QtyDone.DataPropertyName = "QtyDone";
            this.m_grdProdLineOverview_QtyDone.HeaderText = "QtyDone";
            this.m_grdProdLineOverview_QtyDone.Name = "m_grdProdLineOverview_QtyDone";
            this.m_grdProdLineOverview_QtyDone.ReadOnly = true;
            // 
            // m_grdProdLineOverview_QtyToDo
            // 
            this.m_grdProdLineOverview_QtyToDo.DataPropertyName = "QtyToDo";
            this.m_grdProdLineOverview_QtyToDo.HeaderText = "QtyToDo";
            this.m_grdProdLineOverview_QtyToDo.Name = "m_grdProdLineOverview_QtyToDo";
            this.m_grdProdLineOverview_QtyToDo.ReadOnly = true;
            // 
            // m_grdProdLineOverview_QtyPlanned
            // 
            this.m_grdProdLineOverview_QtyPlanned.DataPropertyName = "QtyPlanned";
            this.m_grdProdLineOverview_QtyPlanned.HeaderText = "QtyPlanned";
            this.m_grdProdLineOverview_QtyPlanned.Name = "m_grdProdLineOverview_QtyPlanned";
            this.m_grdProdLineOverview_QtyPlanned.ReadOnly = true;
            // 
            // m_grdProdLineOverview_ProdOrderState
            // 
            this.m_grdProdLineOverview_ProdOrderState.DataPropertyName = "ProdOrderState";
            this.m_grdProdLineOverview_ProdOrderState.HeaderText = "ProdOrderState";
            this.m_grdProdLineOverview_ProdOrderState.Name = "m_grdProdLineOverview_ProdOrderState";
            this.m_grdProdLineOverview_ProdOrderState.ReadOnly = true;
            // 
            // m_grdProdLineOverview_ProdManagerType
            // 
            this.m_grdProdLineOverview_ProdManagerType.DataPropertyName = "ProdManagerType";
            this.m_grdProdLineOverview_ProdManagerType.HeaderText = "ProdManagerType";
            this.m_grdProdLineOverview_ProdManagerType.Name = "m_grdProdLineOverview_ProdManagerType";
            this.m_grdProdLineOverview_ProdManagerType.ReadOnly = true;
            this.m_grdProdLineOverview_ProdManagerType.Visible = false;
            // 
            // m_grdProdLineOverview_ProdOrderDocEntry
            // 
            this.m_grdProdLineOverview_ProdOrderDocEntry.DataPropertyName = "ProdOrderDocEntry";
            this.m_grdProdLineOverview_ProdOrderDocEntry.HeaderText = "ProdOrderDocEntry";
            this.m_grdProdLineOverview_ProdOrderDocEntry.Name = "m_grdProdLineOverview_ProdOrderDocEntry";
            this.m_grdProdLineOverview_ProdOrderDocEntry.ReadOnly = true;
            this.m_grdProdLineOverview_ProdOrderDocEntry.Visible = false;
            // 
            // m_tordeniaProductionLineOverviewBindingSource
            // 
            this.m_tordeniaProductionLineOverviewBindingSource.DataSource = typeof(Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaProductionOrdersView);
            // 
            // ProductionOverviewGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grdProdLineOverview);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.m_grdLinedUpItems);
            this.Controls.Add(this.panel1);
            this.Name = "ProductionOverviewGridControl";
            this.Size = new System.Drawing.Size(696, 423);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.m_grdLinedUpItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_tordeniaTankOverviewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_grdProdLineOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.m_tordeniaProductionLineOverviewBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

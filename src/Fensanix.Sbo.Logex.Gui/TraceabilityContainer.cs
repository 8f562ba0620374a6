/*
 * Shows, in one tab per grid, what the inventory queries return for the item or batch last passed
 * to ShowInformation, and turns clicks on grid rows into further queries or events.
 * ShowInformation opens one connection and reads the archiving info once. It then runs each grid's
 * query through Fill, which binds the grid to the first table of the result. The item code, batch
 * and best-before date it stores are reused when a document row is clicked to load the serial
 * numbers grid, so a click only makes sense after a ShowInformation call. Double clicks read the
 * row behind the grid and raise ShowSystemForm or ShowUserForm for the host to handle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Details of the item or batch selected in the traceability tree, one grid per tab: the
    /// documents that brought it in (purchase, receipts), took it out (sales, issues), its moves,
    /// its quality status changes and, for a batch, its batch attributes; the serial numbers tab
    /// shows those of the document row last clicked. A double click on a document row asks for its
    /// form: ShowSystemForm for a document of the ERP, ShowUserForm for a document of the add-on.
    /// </summary>
    public class TraceabilityContainer : BaseUserControl
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The transaction types each document grid shows, as the inventory details query reads
        /// them per grid.
        /// </summary>
        private static readonly Dictionary<string, SboObjectType[]> s_gridTransTypes = new Dictionary<string, SboObjectType[]>
        {
            { "m_dgvPurchase", new[] { SboObjectType.PurchaseDelivery, SboObjectType.PurchaseReturn } },
            { "m_dgvSales", new[] { SboObjectType.SalesDelivery, SboObjectType.SalesReturn } },
            { "m_dgvReceipts", new[] { SboObjectType.SalesCreditNote, SboObjectType.PurchaseInvoice, SboObjectType.oInventoryGenEntry } },
            { "m_dgvIssues", new[] { SboObjectType.SalesInvoice, SboObjectType.PurchaseCreditNote, SboObjectType.oInventoryGenExit } },
        };

        private TabControl m_tabControl;
        private Label m_lblSelection;
        private DataGridView m_dgvPurchase;
        private DataGridView m_dgvSales;
        private DataGridView m_dgvReceipts;
        private DataGridView m_dgvIssues;
        private DataGridView m_dgvMovements;
        private DataGridView m_dgvQualityStatus;
        private DataGridView m_dgvBatchAttributes;
        private DataGridView m_dgvSerialNumbers;

        /// <summary>
        /// Stored by ShowInformation for DocumentGrid_CellClick; the batch number and date are null
        /// for an item node, so the serial number query then covers every batch of the item.
        /// </summary>
        private string m_itemCode;
        private string m_batchNumber;
        private DateTime? m_bestBeforeDate;

        /// <summary>
        /// Raised on a double click in the purchase, sales, receipts or issues grid; with no
        /// handler attached the click does nothing.
        /// </summary>
        public event EventHandler<SboShowSystemFormEventArgs> ShowSystemForm;
        /// <summary>
        /// Raised on a double click in the movements grid with the row's ObjType and DocEntry.
        /// </summary>
        public event EventHandler<SboShowUserFormEventArgs> ShowUserForm;

        public TraceabilityContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the grids for an item (itemNode, all its batches) or for one batch of it; null
        /// dates and an empty warehouse list add no filter.
        /// </summary>
        public void ShowInformation(bool itemNode, DateTime? fromDate, DateTime? tillDate, string itemCode, string itemName,
            string batchNumber, DateTime? bestBeforeDate, IList<string> sboWarehouses)
        {
            m_itemCode = itemCode;
            // An item node drops the batch and date so the queries below match every batch of the
            // item.
            m_batchNumber = itemNode ? null : batchNumber;
            m_bestBeforeDate = itemNode ? null : bestBeforeDate;
            m_lblSelection.Text = itemNode ? itemCode + " - " + itemName : itemCode + " - " + itemName + " / " + batchNumber;

            // One connection serves every grid query and is disposed after the last one.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                // Read once and passed to each query below.
                ArchivingInfo archivingInfo = TraceabilityMain.GetArchivingInfo(this, connection);
                // Only these four document grids share the inventory details query; they differ by
                // the transaction types they ask for.
                foreach (DataGridView grid in new[] { m_dgvPurchase, m_dgvSales, m_dgvReceipts, m_dgvIssues })
                {
                    var transTypes = new List<string>();
                    // Looked up by grid.Name, which AddGridTab sets to the same strings as the
                    // dictionary keys; a grid renamed in one place only makes this throw
                    // KeyNotFoundException.
                    foreach (SboObjectType type in s_gridTransTypes[grid.Name])
                    {
                        // The query takes the object types as strings; the purchase grid, for
                        // example, sends two entries.
                        transTypes.Add(SboHelper.ConvertObjectTypeToString(type));
                    }
                    Fill(grid, SboCommands.GetTraceabilityInventoryDetails(transTypes, fromDate, tillDate, itemCode, m_batchNumber, m_bestBeforeDate,
                        sboWarehouses, connection.DbTool, archivingInfo, grid.Name), connection);
                }
                Fill(m_dgvMovements, SboCommands.GetTraceabilityMovements(fromDate, tillDate, itemCode, m_batchNumber, m_bestBeforeDate,
                    sboWarehouses, connection.DbTool, archivingInfo), connection);
                Fill(m_dgvQualityStatus, SboCommands.GetTraceabilityQualityStatusChanges(fromDate, tillDate, itemCode, m_batchNumber, m_bestBeforeDate,
                    sboWarehouses, connection.DbTool, archivingInfo), connection);
                // Batch attributes exist only for a batch, so an item node clears that grid
                // instead of querying.
                if (itemNode)
                {
                    m_dgvBatchAttributes.DataSource = null;
                }
                else
                {
                    Fill(m_dgvBatchAttributes, SboCommands.GetTraceabilityBatchAttributes(itemCode, batchNumber, bestBeforeDate,
                        connection.DbTool, archivingInfo), connection);
                }
                // The serial number grid held the rows of a document clicked under the previous
                // selection, so it stays empty until a row is clicked again.
                m_dgvSerialNumbers.DataSource = null;
            }
        }

        /// <summary>
        /// Runs the query, binds the grid to the first table of the converted result and disposes
        /// the recordset when the using block ends. A failing query throws to the caller, and of
        /// the two callers only DocumentGrid_CellClick catches it.
        /// </summary>
        private static void Fill(DataGridView grid, string query, TordeniaDbConnection connection)
        {
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, connection))
            {
                grid.DataSource = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];
            }
        }

        /// <summary>
        /// Returns null for the header row, which DataGridView reports as index -1, for an index
        /// past the rows, and for a row not backed by a DataRowView; callers then ignore the click.
        /// </summary>
        private static DataRow GetRow(DataGridView grid, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= grid.Rows.Count)
            {
                return null;
            }
            return (grid.Rows[rowIndex].DataBoundItem as DataRowView)?.Row;
        }

        /// <summary>
        /// Shows the serial numbers the document of the clicked row holds of the selected item.
        /// </summary>
        private void DocumentGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Errors from the query or from reading DocEntry and TransType are logged and shown
            // instead of leaving the click handler.
            try
            {
                DataRow row = GetRow((DataGridView)sender, e.RowIndex);
                if (row == null)
                {
                    return;
                }
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    // DocEntry is converted to int and TransType to string. The item, batch and
                    // date come from the last ShowInformation call, so for an item node the batch
                    // filter is null.
                    Fill(m_dgvSerialNumbers, SboCommands.GetTraceabilitySerialNumbersLinkedToDocument(Convert.ToInt32(row["DocEntry"], CultureInfo.InvariantCulture),
                        Convert.ToString(row["TransType"], CultureInfo.InvariantCulture), m_itemCode, m_batchNumber, m_bestBeforeDate,
                        connection.DbCultureInfo, connection.DbTool), connection);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.TraceabilityContainer.Error.SerialNumbers", ex);
            }
        }

        /// <summary>
        /// Raises ShowSystemForm with the row's TransType as object type, its BaseType and its
        /// DocNum.
        /// </summary>
        private void DocumentGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataRow row = GetRow((DataGridView)sender, e.RowIndex);
            if (row == null)
            {
                return;
            }
            int baseType;
            // int.TryParse leaves baseType at 0 when BaseType is empty, DBNull or not a number, so
            // the event then carries (SboObjectType)0 as base type.
            int.TryParse(Convert.ToString(row["BaseType"], CultureInfo.InvariantCulture), out baseType);
            ShowSystemForm?.Invoke(this, new SboShowSystemFormEventArgs(
                (SboObjectType)Convert.ToInt32(row["TransType"], CultureInfo.InvariantCulture),
                (SboObjectType)baseType,
                Convert.ToInt32(row["DocNum"], CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Movements rows open an add-on form, addressed by the row's ObjType string and DocEntry,
        /// instead of a system form.
        /// </summary>
        private void m_dgvMovements_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataRow row = GetRow((DataGridView)sender, e.RowIndex);
            if (row == null)
            {
                return;
            }
            ShowUserForm?.Invoke(this, new SboShowUserFormEventArgs(Convert.ToString(row["ObjType"], CultureInfo.InvariantCulture),
                Convert.ToInt32(row["DocEntry"], CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Creates a tab holding a read-only, single-row-select grid and appends it, so tabs appear
        /// in call order. The name becomes the grid's Name, which ShowInformation uses as the key
        /// into s_gridTransTypes, and the name plus "Page" becomes the tab's Name.
        /// </summary>
        private DataGridView AddGridTab(string name, string localizationKey, string text)
        {
            var page = new Fensanix.Foundation.WinGui.Sbo.TabPage { LocalizationKey = localizationKey, Text = text, Name = name + "Page" };
            var grid = new DataGridView
            {
                Name = name,
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            page.Controls.Add(grid);
            m_tabControl.TabPages.Add(page);
            return grid;
        }

        /// <summary>
        /// The tab control is added before the label; WinForms docks from the end of the
        /// collection, so the label takes the top strip and the tab control fills the rest. The
        /// four document grids get both click handlers, the movements grid only its own double
        /// click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSelection = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tabControl = new TabControl();
            this.SuspendLayout();
            // 
            // m_lblSelection
            // 
            this.m_lblSelection.Dock = DockStyle.Top;
            this.m_lblSelection.Name = "m_lblSelection";
            this.m_lblSelection.Size = new System.Drawing.Size(476, 20);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = DockStyle.Fill;
            this.m_tabControl.Name = "m_tabControl";
            this.m_dgvPurchase = AddGridTab("m_dgvPurchase", "Logex.AddOn.TraceabilityContainer.TabPurchase", "Purchase");
            this.m_dgvSales = AddGridTab("m_dgvSales", "Logex.AddOn.TraceabilityContainer.TabSales", "Sales");
            this.m_dgvReceipts = AddGridTab("m_dgvReceipts", "Logex.AddOn.TraceabilityContainer.TabReceipts", "Receipts");
            this.m_dgvIssues = AddGridTab("m_dgvIssues", "Logex.AddOn.TraceabilityContainer.TabIssues", "Issues");
            this.m_dgvMovements = AddGridTab("m_dgvMovements", "Logex.AddOn.TraceabilityContainer.TabMovements", "Movements");
            this.m_dgvQualityStatus = AddGridTab("m_dgvQualityStatus", "Logex.AddOn.TraceabilityContainer.TabQualityStatus", "Quality status");
            this.m_dgvBatchAttributes = AddGridTab("m_dgvBatchAttributes", "Logex.AddOn.TraceabilityContainer.TabBatchAttributes", "Batch attributes");
            this.m_dgvSerialNumbers = AddGridTab("m_dgvSerialNumbers", "Logex.AddOn.TraceabilityContainer.TabSerialNumbers", "Serial numbers");
            foreach (DataGridView grid in new[] { m_dgvPurchase, m_dgvSales, m_dgvReceipts, m_dgvIssues })
            {
                grid.CellClick += new DataGridViewCellEventHandler(this.DocumentGrid_CellClick);
                grid.CellDoubleClick += new DataGridViewCellEventHandler(this.DocumentGrid_CellDoubleClick);
            }
            this.m_dgvMovements.CellDoubleClick += new DataGridViewCellEventHandler(this.m_dgvMovements_CellDoubleClick);
            // 
            // TraceabilityContainer
            // 
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_lblSelection);
            this.Name = "TraceabilityContainer";
            this.Size = new System.Drawing.Size(476, 386);
            this.ResumeLayout(false);
        }
    }
}

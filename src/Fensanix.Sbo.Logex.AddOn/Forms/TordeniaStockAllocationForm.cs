/*
 * Shows stock allocation rows in a read-only grid for a grouping the user picks in a combo box.
 * Initialize builds the controls, binds the combo's Select event, then loads the SalesOrder
 * grouping. Each load opens a connection, reads the stock allocation parameters and lets the
 * controller pick the view and sort order. The result fills the form's data table, which is then
 * bound to the grid. A failure is logged and shown in the status bar.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Shows how the stock is allocated, per sales document or per customer (the grouping combo
    /// box), from the view the stock allocation parameters name.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0062", "TORDENIA_0053")]
    public class TordeniaStockAllocationForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            public const string BTN_OK_ID = "1";
            public const string CMB_GROUPING_ID = "CMB_GROUP";
            public const string GRID_ID = "GRD_ALLOC";
            public const string DATA_TABLE_ID = "DT_ALLOC";
        }

        private SboComboBox m_cmbGrouping;
        private SboGrid m_grdAllocation;
        private SboDataTable m_tblAllocation;

        public TordeniaStockAllocationForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            LocalizationKey = "Logex.AddOn.StockAllocationForm";
            Title = "Stock allocation";

            m_cmbGrouping = Controls.Add<SboComboBox>(Definitions.CMB_GROUPING_ID);
            m_cmbGrouping.Location = new System.Drawing.Point(10, 10);
            m_cmbGrouping.Size = new System.Drawing.Size(150, 14);
            // Each option's value is its numeric enum value as text and its description is the
            // enum name. The handler parses the value back with int.Parse, and the int loop
            // variable requires an int-based enum.
            foreach (int grouping in Enum.GetValues(typeof(StockAllocationScreenGroupingOptions)))
            {
                m_cmbGrouping.ValidValues.Add(grouping.ToString(), Enum.GetName(typeof(StockAllocationScreenGroupingOptions), grouping));
            }
            m_cmbGrouping.Select += m_cmbGrouping_Select;

            var okButton = Controls.Add<SboButton>(Definitions.BTN_OK_ID);
            okButton.Size = new System.Drawing.Size(65, 19);
            // Places the button 10 units above the form's bottom edge, so the grid's height below
            // can be derived from it.
            okButton.Location = new System.Drawing.Point(10, Height - (okButton.Height + 10));
            okButton.Caption = "OK";

            m_tblAllocation = DataTables.Add(Definitions.DATA_TABLE_ID);
            m_grdAllocation = Controls.Add<SboGrid>(Definitions.GRID_ID);
            m_grdAllocation.Location = new System.Drawing.Point(10, 30);
            // The grid spans the width less 10 on each side and ends 10 above the button. Example:
            // a button at Y 300 gives a height of 260, ending at 290.
            m_grdAllocation.Size = new System.Drawing.Size(Width - 20, okButton.Location.Y - 40);
            // Disabled so the grid only displays the rows.
            m_grdAllocation.Enabled = false;

            // The combo is set to match the first load, and the data is loaded directly rather
            // than through the Select handler.
            m_cmbGrouping.SetSelection(((int)StockAllocationScreenGroupingOptions.SalesOrder).ToString());
            LoadFormData(StockAllocationScreenGroupingOptions.SalesOrder);
        }

        private void m_cmbGrouping_Select(object sender, SboComboBoxEventArgs e)
        {
            // Only the after-action event is handled. A null selection is ignored, so the grid
            // keeps its current rows.
            if (!e.BeforeAction && m_cmbGrouping.Selected != null)
            {
                LoadFormData((StockAllocationScreenGroupingOptions)int.Parse(m_cmbGrouping.Selected.Value));
            }
        }

        private void LoadFormData(StockAllocationScreenGroupingOptions grouping)
        {
            try
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var parameters = new TordeniaParameterValueProvider(connection).GetParameterValuesAsDictionary(StockAllocationScreenController.IDs.ExtCode, true);
                    var controller = new StockAllocationScreenController { Connection = connection };
                    // The view name is escaped as a table name, but the ORDER BY text from the
                    // controller is inserted unchanged.
                    m_tblAllocation.ExecuteQuery(string.Format("SELECT * FROM {0} ORDER BY {1}",
                        SqlCommandHelper.EscapeTableName(controller.GetViewName(parameters, grouping)), controller.GetOrderBy(parameters, grouping)));
                }
                // Binding happens after the connection is disposed, because the data table already
                // holds the rows.
                m_grdAllocation.DataTable(m_tblAllocation);
            }
            catch (Exception ex)
            {
                // Any error, including a failed parse or query, leaves the grid as it was.
                s_log.Error(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }
    }
}

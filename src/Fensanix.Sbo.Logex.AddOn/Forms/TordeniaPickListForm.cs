/*
 * Builds a read-only grid of the lines of one pick list and fills it once during Initialize.
 * Initialize places an OK button along the bottom edge and sizes the grid above it. It then calls
 * LoadFormData, which runs the lines query over a database connection that is disposed after use,
 * and binds the resulting data table to the grid. PickListEntry and ArchiveUse must be set before
 * Initialize, because the title and the query read them there.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Shows the lines of one pick list (PickListEntry) with their picked and packed quantities.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0010", "TORDENIA_0009")]
    public class TordeniaPickListForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            public const string BTN_OK_ID = "1";
            public const string GRID_ID = "GRD_LINES";
            public const string DATA_TABLE_ID = "DT_LINES";
        }

        private SboGrid m_grdLines;
        private SboDataTable m_tblLines;

        public TordeniaPickListForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public int PickListEntry { get; set; }

        /// <summary>
        /// Defaults to the global archive setting; LoadFormData passes it through
        /// ArchivingInfo.GI.Derive to choose what the query reads.
        /// </summary>
        public ArchiveUse ArchiveUse { get; set; } = ArchivingInfo.GI.Use;

        public override void Initialize()
        {
            base.Initialize();
            LocalizationKey = "Logex.AddOn.PickListForm";
            Title = "Pick list " + PickListEntry;

            var okButton = Controls.Add<SboButton>(Definitions.BTN_OK_ID);
            okButton.Size = new System.Drawing.Size(65, 19);
            // Keeps a 10-pixel margin under the button. With a form height of 300 and a button
            // height of 19, the top is 300 - 29 = 271.
            okButton.Location = new System.Drawing.Point(10, Height - (okButton.Height + 10));
            okButton.Caption = "OK";

            m_tblLines = DataTables.Add(Definitions.DATA_TABLE_ID);
            m_grdLines = Controls.Add<SboGrid>(Definitions.GRID_ID);
            m_grdLines.Location = new System.Drawing.Point(10, 10);
            // The grid keeps 10-pixel side margins and ends 20 pixels above the button. For
            // example, a form width of 400 gives a grid width of 380.
            m_grdLines.Size = new System.Drawing.Size(Width - 20, okButton.Location.Y - 20);
            m_grdLines.Enabled = false;
            LoadFormData();
        }

        private void LoadFormData()
        {
            try
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    m_tblLines.ExecuteQuery(SboCommands.GetAllPickListLines(PickListEntry, connection.DbTool, ArchivingInfo.GI.Derive(ArchiveUse)));
                }
                // The query result already sits in m_tblLines, so binding after the connection is
                // closed works.
                m_grdLines.DataTable(m_tblLines);
            }
            catch (Exception ex)
            {
                // Errors are logged and shown in the status bar instead of being thrown, so the
                // form stays open with no lines bound.
                s_log.Error(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }
    }
}

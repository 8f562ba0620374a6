/*
 * Builds a read-only grid of the lines of one pick list proposal and fills it once during
 * Initialize. Initialize places an OK button along the bottom edge, sizes the grid above it and
 * then calls LoadFormData. LoadFormData opens a database connection, runs the proposal-lines query
 * ordered by document entry into the data table, and binds that table to the grid. ProposalEntry
 * and ArchiveUse must be set between construction and Initialize, because the title and the query
 * read them only once.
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
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Shows the lines of one pick list proposal (ProposalEntry), read from the live or the archive
    /// tables as ArchiveUse says.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0009")]
    public class TordeniaPickListProposalForm : SboForm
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

        public TordeniaPickListProposalForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // Set here so a caller can still override it after construction but before Initialize.
            ArchiveUse = ArchivingInfo.GI.Use;
        }

        public int ProposalEntry { get; set; }

        public ArchiveUse ArchiveUse { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            LocalizationKey = "Logex.AddOn.PickListProposalForm";
            // ProposalEntry defaults to 0 if the caller never sets it, and that value then reaches
            // both the title and the query.
            Title = "Pick list proposal " + ProposalEntry;

            var okButton = Controls.Add<SboButton>(Definitions.BTN_OK_ID);
            okButton.Size = new System.Drawing.Size(65, 19);
            // Same bottom placement as the pick list form, leaving 10 pixels under the button.
            okButton.Location = new System.Drawing.Point(10, Height - (okButton.Height + 10));
            okButton.Caption = "OK";

            m_tblLines = DataTables.Add(Definitions.DATA_TABLE_ID);
            m_grdLines = Controls.Add<SboGrid>(Definitions.GRID_ID);
            m_grdLines.Location = new System.Drawing.Point(10, 10);
            m_grdLines.Size = new System.Drawing.Size(Width - 20, okButton.Location.Y - 20);
            // The grid is disabled so the lines are view-only.
            m_grdLines.Enabled = false;
            LoadFormData();
        }

        private void LoadFormData()
        {
            try
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Derived at load time from the current ArchiveUse, so a change made before
                    // Initialize takes effect.
                    var archiveInfo = ArchivingInfo.GI.Derive(ArchiveUse);
                    m_tblLines.ExecuteQuery(SboCommands.GetQueryGetAllPickListProposalLinesWithoutIBT1(ProposalEntry, null, BaseDocumentOrderBy.DocEntry, connection, archiveInfo));
                }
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

/*
 * Hosts a tree view beside a detail container: selecting a tree node passes its item, batch, dates
 * and warehouses to the container for display. The localizer and add-on given to this control are
 * forwarded to the children. LoadTreeNodes reads archive usage from the Sbo database before
 * filling the tree, and nested controls later fetch that result through GetArchivingInfo.
 * Show-form requests from the container are re-raised to this control's subscribers, and a
 * back-colour change is copied down the control tree.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Sbo.Logex.Gui
{
    public partial class TraceabilityMain : UserControl
    {
        /// <summary>
        /// Stays null until LoadTreeNodes has run.
        /// </summary>
        private ArchivingInfo m_archivingInfo;
        private Localizer m_localizer;
        private SboAddOn m_sboAddOn = null;

        public event EventHandler<SboShowSystemFormEventArgs> ShowSystemForm;
        public event EventHandler<SboShowUserFormEventArgs> ShowUserForm;

        public Localizer ScreenLocalizer
        {
            get { return m_localizer; }
            set
            {
                m_localizer = value;
                m_traceabilityTreeView.ScreenLocalizer = value;
                m_traceabilityContainer.ScreenLocalizer = value;
            }
        }

        public SboAddOn SboAddOn
        {
            get { return m_sboAddOn; }
            set
            {
                m_sboAddOn = value;

                m_traceabilityContainer.SboAddOn = value;
            }
        }

        private TraceabilityContainer TraceabilityContainer
        {
            get
            {
                return m_traceabilityContainer;
            }
        }


        public TraceabilityMain()
        {
            InitializeComponent();
        }

        #region Public methods

        public void LoadTreeNodes(TraceabilityReportParams parameters)
        {
            // The connection stays open only while archive usage is read, and is disposed before
            // the tree is filled.
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                var tp = new Fensanix.Sbo.Logex.Data.Providers.TordeniaTraceabilityProvider(connection);
                m_archivingInfo = ArchivingInfo.GI.Derive(tp.GetArchiveUse());
            }
                m_traceabilityTreeView.FillRootNode(parameters);
        }

        public void SetTraceabilityContainerParameters(SboAddOn sboAddOn)
        {
            m_traceabilityContainer.SboAddOn = sboAddOn;
        }

        #endregion

        /// <summary>
        /// Climbs the Parent chain from any nested control to its hosting TraceabilityMain. If no
        /// ancestor is one, control ends as null and reading the field throws a
        /// NullReferenceException.
        /// </summary>
        internal static ArchivingInfo GetArchivingInfo(Control control, TordeniaDbConnection dbConn)
        {
            // An exact type match is required, so a subclass of TraceabilityMain would not stop
            // the walk.
            while (control.GetType() != typeof(TraceabilityMain))
            {
                control = control.Parent;
                if (control == null) break;
            }

            return ((TraceabilityMain)control).m_archivingInfo;
        }

        private void m_traceabilityContainer_ShowSystemForm(object sender, SboShowSystemFormEventArgs e)
        {
            if (ShowSystemForm != null)
            {
                // The container's original sender is passed on, not this control.
                ShowSystemForm(sender, e);
            }
        }

        private void m_traceabilityContainer_ShowUserForm(object sender, SboShowUserFormEventArgs e)
        {
            if (ShowUserForm != null)
            {
                ShowUserForm(sender, e);
            }
        }

        private void m_treeView_BeforeTraceabilitySelected(object sender, TraceabilityBeforeSelectedTreeNodeEventArgs e)
        {
            TraceabilityContainer.ShowInformation(
                e.ItemNode,
                e.FromDate,
                e.TillDate,
                e.ItemCode,
                e.ItemName,
                e.BatchNumber,
                e.BestBeforeDate,
                e.SboWarehouses);
        }

        /// <summary>
        /// The counter is incremented before the check, so starting from 0 it colours descendants
        /// down to 20 levels below the starting control. At the 21st level it returns.
        /// </summary>
        private void SetBackColor(Control ctrl, int counter)
        {
            counter++;
            if (counter > 20)
            {
                return;
            }

            foreach (Control subControl in ctrl.Controls)
            {
                // Always copies this control's BackColor, not the parent ctrl's.
                subControl.BackColor = BackColor;
                SetBackColor(subControl, counter);
            }
        }

        private void TraceabilityMain_BackColorChanged(object sender, EventArgs e)
        {
            SetBackColor(this, 0);
        }
    }
}

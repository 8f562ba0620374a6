/*
 * Hosts an organizational-structure editor with a tree of OSE nodes on the left, an editing panel
 * created on first use on the right, and a search box above the tree. Tree events (select, new,
 * delete, drag-drop) are routed to the panel or to database providers, and panel events (added,
 * updated, canceled) are written back into the tree so both sides show the same state. Delete and
 * move check write permission on TORDENIA_OS first, then do their database work inside a
 * transaction scope that is completed only when every step succeeds. Search runs a query and asks
 * the tree to reveal the first matching code along its stored path.
 */
using System;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Gui
{
    public partial class OsMain : BaseUserControl
    {
        /// <summary>
        /// Backing field for the OseContainer property; stays null until that property is first
        /// read, so read it through the property rather than directly.
        /// </summary>
        private OseContainer m_oseContainer;
        /// <summary>
        /// Set while BeforeOseSelected is being handled, so that a selection event raised again
        /// during the unsaved-changes prompt or the edit load is ignored instead of re-entering the
        /// handler.
        /// </summary>
        private bool m_lockBeforeSelectionChange;
        /// <summary>
        /// Set by KeyDown when Enter was handled, so the KeyPress that follows for the same key can
        /// be swallowed.
        /// </summary>
        private bool m_isEnterPress;
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        public OsMain()
        {
            InitializeComponent();
            // The tree starts without a localizer; it receives one only through the
            // ScreenLocalizer setter below.
            m_osTreeView.ScreenLocalizer = null;
        }

        #endregion

        #region Properties

        public override Localizer ScreenLocalizer
        {
            get { return base.ScreenLocalizer; }
            set
            {
                base.ScreenLocalizer = value;
                // Keeps the tree on the same localizer as this control. The editing panel is not
                // updated here; it copies the localizer only once, when it is created.
                m_osTreeView.ScreenLocalizer = value;
            }
        }
        
        private OseContainer OseContainer
        {
            get
            {
                // The panel is built once, on first access: its events are wired, it is localized
                // and it is placed in the right-hand split panel. Later reads return the same
                // instance, so the event handlers are attached only once.
                if (m_oseContainer == null)
                {
                    m_oseContainer = new OseContainer();
                    m_oseContainer.Added += m_oseContainer_Added;
                    m_oseContainer.Canceled += m_oseContainer_Canceled;
                    m_oseContainer.Updated += m_oseContainer_Updated;
                    m_oseContainer.Dock = DockStyle.Fill;
                    m_oseContainer.ScreenLocalizer = this.ScreenLocalizer;
                    m_oseContainer.SboAddOn = this.SboAddOn;
                    this.ScreenLocalizer?.LocalizeControl(m_oseContainer);
                    m_splitContainer.Panel2.Controls.Add(m_oseContainer);
                }

                return m_oseContainer;
            }
        }

        #endregion

        #region OseContainer Events
      
        /// <summary>
        /// Handles the Updated event of the OseContainer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_oseContainer_Updated(object sender, OseContainerEventArgs e)
        {
            // A save of an existing OSE refreshes the selected tree node with the saved code, name
            // and active flag.
            m_osTreeView.UpdateSelectedOseTreeNode(e.OseCode, e.OseName, e.OseIsActive);
        }


        /// <summary>
        /// Handles the Canceled event of the OseContainer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_oseContainer_Canceled(object sender, OseContainerEventArgs e)
        {
            // Lets the tree restore the selected node after the user discards edits in the panel.
            m_osTreeView.CancelChangesSelectedOseTreeNode();
        }


        /// <summary>
        /// Handles the Added event of the OseContainer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_oseContainer_Added(object sender, OseContainerEventArgs e)
        {
            // After a new OSE is saved, the placeholder node the tree created for it is filled in
            // with the real code, name and active flag.
            m_osTreeView.UpdateNewOseTreeNode(e.OseCode, e.OseName, e.OseIsActive);
        }

        #endregion

        #region OseTreeView Events

        /// <summary>
        /// Handles the BeforeOseSelected event of the OseTreeView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeView_BeforeOseSelected(object sender, OseBeforeSelectedTreeNodeEventArgs e)
        {
            if (!m_lockBeforeSelectionChange)
            {
                try
                {
                    // Set before the message box is shown, because showing it can trigger further
                    // selection events; the finally block always clears it again.
                    m_lockBeforeSelectionChange = true;
                    // Unsaved edits block the selection change only if the user answers No;
                    // answering Yes drops those edits and loads the newly selected node.
                    if (OseContainer.IsCurrentBusinessObjectChanged && MessageBox.Show(
                            ScreenLocalizer,
                            "Logex.AddOn.OsMain.Message.ContinueWithoutSavingText", 
                            "Logex.AddOn.OsMain.Message.ContinueWithoutSavingCaption",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Edit selected node - if the OSE code is valid
                        if (!string.IsNullOrEmpty(e.OseCode) && e.OseCode != "RootNode")
                        {
                            // Only real OSE nodes load into the panel. An empty code or the
                            // "RootNode" code disables the panel and clears it, so no editor is
                            // left open for a node that cannot be edited.
                            OseContainer.Enabled = true;
                            OseContainer.EditOse(e.DesignerType, e.OseType, e.OseCode);
                        }
                        else
                        {
                            OseContainer.Enabled = false;
                            OseContainer.Clear();
                        }
                    }
                }
                finally
                {
                    m_lockBeforeSelectionChange = false;
                }
            }
        }


        /// <summary>
        /// Handles the DeleteOse event of the OseTreeView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeView_DeleteOse(object sender, OseDeleteTreeNodeEventArgs e)
        {
            // The SBO connection is used only for the permission check; the deletion itself runs
            // on a separate connection opened inside the transaction scope.
            var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection();
            // permission check
            if (! SboHelper.HasWritePermission("TORDENIA_OS", connection))
            {
                Foundation.WinGui.Sbo.MessageBox.Show(
                    ScreenLocalizer,
                    "Logex.AddOn.OsMain.Error.NoDeleteAuthorization.Message",
                    "Logex.AddOn.OsMain.Error.NoDeleteAuthorization.Caption",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            try
            {
                // Every delete, including the recursive deletes of child nodes, shares this scope.
                // A throw anywhere skips Complete, so the whole tree of deletes is rolled back.
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var tordeniaConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        if (OseContainer.IsCurrentBusinessObjectChanged)
                        {
                            if (MessageBox.Show(ScreenLocalizer, 
                                    "Logex.AddOn.OsMain.Message.ContinueWithoutSavingText",
                                    "Logex.AddOn.OsMain.Message.ContinueWithoutSavingCaption",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }
                            // Unsaved edits are thrown away before deleting so that the panel does
                            // not keep showing an object that is about to be removed.
                            OseContainer.Clear();
                        }
                        DeleteOse(e.Node.OseCode, e.Node.OseType, e.Node.HasDBLeaves, tordeniaConnection);

                    }
                    scope.Complete();
                }
                // Reached only after the scope has been disposed without error, meaning the
                // deletes were committed.
                e.Cancel = false;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OsMain.Error.DeleteOse", ex);
            }
            // Runs after a successful delete and after a caught failure, but not after the early
            // returns for a missing permission or a declined prompt.
            m_osTreeView.DeletedOseTreeNode();
        }

        /// <summary>
        /// Handles the DragDropOse event of the OseTreeView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_osTreeView_DragDropOse(object sender, OseDragDropTreeNodeEventArgs e)
        {
            try
            {
                // permission check
                if (! SboHelper.HasWritePermission("TORDENIA_OS", TordeniaDbConnectionMgr.GI.GetOpenSboConnection()))
                {
                    MessageBox.Show(
                        ScreenLocalizer,
                        "Logex.AddOn.OsMain.Error.NoMoveAuthorization.Message",
                        "Logex.AddOn.OsMain.Error.NoMoveAuthorization.Caption",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }

                // The scope is opened before the guard checks; returning from them without
                // Complete leaves nothing committed, because no work has been done yet.
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // A drop with no destination code, or any drop while the panel has unsaved
                    // edits, is cancelled silently with no message.
                    if (string.IsNullOrEmpty(e.DestinationOseCode))
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (OseContainer.IsCurrentBusinessObjectChanged)
                    {
                        e.Cancel = true;
                        return;
                    }
                    using (var tordeniaConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        var provider = new TordeniaOseProvider(tordeniaConnection);
                        // The move is committed by the Complete call below; a throw here or in
                        // Complete is caught, cancels the drop and shows an error.
                        provider.MoveOseItem(e.SourceOseCode, e.DestinationOseCode);
                    }
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OsMain.Error.DragDropOse", ex);
            }
        }
        
        /// <summary>
        /// Handles the NewOse event of the OseTreeView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeView_NewOse(object sender, OseNewTreeNodeEventArgs e)
        {
            try
            {
                // The panel prepares an empty editor of the given designer and OSE type under the
                // parent code; the tree's new node is filled in later by the Added handler.
                OseContainer.NewOse(e.DesignerType, e.OseType, e.ParentOseCode);
            }
            catch (FensanixException)
            {
                // Framework exceptions are passed on unchanged after the tree is told to cancel;
                // any other exception is shown here and not passed on.
                e.Cancel = true;
                throw;
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OsMain.Error.NewOse", ex);
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Recursive delete function. Deletes every leavs and the root OSE.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="deleteLeaves"></param>
        private static void DeleteOse(string code, Type type, bool deleteLeaves, TordeniaDbConnection connection)
        {
            // payload - delete
            var provider = SboBusinessObjectHelper.GetProvider(type);
            // The type-specific provider must share the caller's connection so that its delete
            // joins the ambient transaction scope.
            provider.Connection = connection;
            
            // propagation
            var provider2 = new TordeniaOseProvider(connection);
            // Cached disallowed picking locations for this code are removed before the object is
            // loaded, so they are removed even when no object is found for the code.
            provider2.DeleteCachedDisallowedLocationsForPicking(code);
            
            // A missing object ends this branch quietly, which also stops any further recursion
            // below it.
            using (var sboBO = provider.GetBaseBO(code))
            {
                if (sboBO != null)
                {
                    // recursive delete
                    if (deleteLeaves)
                    {
                        // Children are deleted depth first, before their parent. Each child
                        // decides from its own NumberOfLeaves whether to recurse further: with A
                        // having child B and grandchild C, the order is C, then B, then A.
                        using (var oseView = provider2.GetOrganizationalStructureView(code))
                        {
                            oseView.MoveFirst();
                            while (!oseView.EoF)
                            {
                                var lDeleteLeaves = oseView.NumberOfLeaves > 0;
                                DeleteOse(oseView.Code,
                                    TypeResolver.GetType(oseView.BusinessObjectType, false),
                                    lDeleteLeaves, connection);
                                oseView.MoveNext();
                            }
                        }
                    }
                    provider.DeleteBaseBO(sboBO);
                }
            }
        }

        /// <summary>
        /// Recursive refeshing of treeview nodes.
        /// </summary>
        public void LoadTreeNodes()
        {
           // The tree is rebuilt from the data first; only then can the company node be found,
           // selected and expanded.
           m_osTreeView.ReLoadTree();
           m_osTreeView.SelectAndExpandCompanyIfExists();
        }

        private void btnSearchTreeView_Click(object sender, EventArgs e)
        {
                                            
            // When Control alone is held, the text is stored as the add-on's license code instead
            // of being searched. In both cases the box is emptied afterwards.
            if (ModifierKeys == Keys.Control)
            {
                SboAddOn.GI.LicenseCode = txtSearchTreeView.Text;
            }
            else
            {
                SearchTreeHelper(false);
            }   
           
            txtSearchTreeView.Text = "";
        }

        private void txtSearchTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Reset on every key so that only the KeyPress belonging to an Enter key is swallowed.
            m_isEnterPress = false;
            if (e.KeyCode == Keys.Enter)
            {
                // The box is multiline and accepts Return, so marking the key as handled and
                // swallowing the following KeyPress keeps a line break from being typed into it.
                e.Handled = true;
                SearchTreeHelper(false);
                txtSearchTreeView.Text = "";
                m_isEnterPress = true;
            }
        }

        private void txtSearchTreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_isEnterPress)
            {
                e.Handled = true; 
            }
        }

        public void OpenOseParam(string storLocCode)
        {
            txtSearchTreeView.Text = storLocCode;
            // Passes true for onlySame, unlike the button and the Enter key, which both pass
            // false.
            SearchTreeHelper(true);
            txtSearchTreeView.Text = "";
         }

        private void SearchTreeHelper(bool onlySame)
        {
            if (txtSearchTreeView.Text!= string.Empty)
            {
                using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    string tableName;
                    // The query builder also returns a table name through an out parameter; when
                    // that name is not empty it is run as a command before the search query
                    // itself.
                    string query = SboCommands.GetQuerySearchTreeView(txtSearchTreeView.Text, out tableName, connection.DbTool, onlySame);
               
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        SboRecordsetHelper.RunQueryNoReturn(s_log, tableName, connection);
                    }
                   
                    using (var rec = SboRecordsetHelper.RunQuery(s_log, query, connection))
                    {
                        // With no matching rows the box is cleared and focused, and the tree
                        // selection is left unchanged.
                        if (rec.RecordCount == 0)
                        {
                            // no record found, reset search textbox
                            MessageBox.Show(this, ScreenLocalizer, "Logex.AddOn.OsMain.SearchNoMatch.Text", "Logex.AddOn.OsMain.SearchNoMatch.Caption", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            txtSearchTreeView.Text = "";
                            txtSearchTreeView.Focus();
                            return;
                        }
                        // Two or more matches show a warning naming the first code; two rows show
                        // it only when the first row has OrderBy 1. The tree still moves to the
                        // first row in every case.
                        if (rec.RecordCount > 2 || (rec.RecordCount == 2 && rec.GetTypedValue<int>("OrderBy") == 1))
                        {
                            MessageBox.Show(this, ScreenLocalizer, "Logex.AddOn.OsMain.SearchMultipleFound.Text", "Logex.AddOn.OsMain.SearchMultipleFound.Caption", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, rec.GetTypedValue<string>(0));
                        }
                        string code = rec.GetTypedValue<string>(0);
                        // Column 1 holds the node path separated by "//". Empty pieces are
                        // dropped, so "//A//B" splits into A and B and the tree walks A, then B,
                        // to find the code.
                        string[] tPath = rec.GetTypedValue<string>(1).Split(new[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
                        m_osTreeView.SearchInTreeView(code, tPath);
                    }
                }  
            }
            else
            {
                // no search value, reset search textbox
                MessageBox.Show(this, ScreenLocalizer, "Logex.AddOn.OsMain.EnterSearchCriteria.Text", "Logex.AddOn.OsMain.EnterSearchCriteria.Caption", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
           
        }

        #endregion
    }
}

using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Gui.Designers;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Editor panel of the organizational structure: shows the designer of the selected element,
    /// saves the element (and lets the designer save what depends on it) in one transaction, and
    /// reports a save as Added or Updated and a cancel as Canceled.
    /// </summary>
    public class OseContainer : BaseUserControl, IOseContainer
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Panel m_pnlDesigner;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnSave;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;

        private OseBaseDesigner m_designer;
        private Type m_designerType;
        private bool m_isNew;

        public event EventHandler<OseContainerEventArgs> Added;
        public event EventHandler<OseContainerEventArgs> Updated;
        public event EventHandler<OseContainerEventArgs> Canceled;

        public OseContainer()
        {
            InitializeComponent();
            SetButtons();
        }

        /// <summary>
        /// True once the shown element was changed in its designer and not saved or cancelled since.
        /// </summary>
        public bool IsCurrentBusinessObjectChanged { get; private set; }

        /// <summary>
        /// The element shown, null when the container is empty.
        /// </summary>
        public TordeniaOseBase CurrentOse
        {
            get { return m_designer?.OseBaseObject; }
        }

        #region IOseContainer

        public void DataChanged()
        {
            IsCurrentBusinessObjectChanged = true;
            SetButtons();
        }

        #endregion

        /// <summary>
        /// Shows a new element of type oseType under the element parentOseCode.
        /// </summary>
        public void NewOse(Type designerType, Type oseType, string parentOseCode)
        {
            Clear();
            TordeniaOseBase ose;
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(oseType);
                provider.Connection = connection;
                ose = (TordeniaOseBase)provider.GetNewBaseBO();
            }
            ose.ParentCode = parentOseCode;
            ShowOse(designerType, ose, true);
        }

        /// <summary>
        /// Shows the stored element oseCode of type oseType.
        /// </summary>
        public void EditOse(Type designerType, Type oseType, string oseCode)
        {
            Clear();
            TordeniaOseBase ose;
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(oseType);
                provider.Connection = connection;
                ose = (TordeniaOseBase)provider.GetBaseBO(oseCode);
            }
            ShowOse(designerType, ose, false);
        }

        /// <summary>
        /// Removes the designer; unsaved changes are dropped.
        /// </summary>
        public void Clear()
        {
            if (m_designer != null)
            {
                m_pnlDesigner.Controls.Remove(m_designer);
                m_designer.Dispose();
                m_designer = null;
            }
            m_designerType = null;
            m_isNew = false;
            IsCurrentBusinessObjectChanged = false;
            SetButtons();
        }

        private void ShowOse(Type designerType, TordeniaOseBase ose, bool isNew)
        {
            m_designerType = designerType;
            m_isNew = isNew;
            // A type without a designer of its own shows the base designer (its code and name).
            m_designer = (OseBaseDesigner)Activator.CreateInstance(designerType ?? typeof(OseBaseDesigner));
            m_designer.SboAddOn = SboAddOn;
            m_designer.Initialize(this);
            m_designer.OseBaseObject = ose;
            m_designer.ShowCodeAndName(isNew);
            m_designer.Dock = DockStyle.Fill;
            m_pnlDesigner.Controls.Add(m_designer);
            ScreenLocalizer?.LocalizeControl(m_designer);
            // A designer may store what it needs to show the element (the company's SSCC range):
            // in a transaction, as Save does.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                m_designer.ShowDesigner();
                scope.Complete();
            }
            Enabled = true;
            // Filling the designer is no change; a new element counts as changed until saved.
            IsCurrentBusinessObjectChanged = isNew;
            SetButtons();
        }

        private void SetButtons()
        {
            m_btnSave.Enabled = m_designer != null && IsCurrentBusinessObjectChanged;
            m_btnCancel.Enabled = m_designer != null && IsCurrentBusinessObjectChanged;
        }

        /// <summary>
        /// Validates and stores the shown element; the designer is told in the same transaction.
        /// </summary>
        private bool Save()
        {
            TordeniaOseBase ose = m_designer.OseBaseObject;
            ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(ose.GetType());
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    provider.Connection = connection;
                    // A new element is checked by its provider's add, after the general record it adds
                    // first (a location's checks read that record); a stored one is checked here.
                    Collection<FensanixError> errors = m_isNew ? null : provider.IsBaseBOValid(ose);
                    if (errors != null && errors.Count > 0)
                    {
                        MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OseContainer.Error.Save", errors[0]);
                        return false;
                    }

                    if (m_isNew)
                    {
                        provider.AddBaseBO(ose);
                    }
                    else
                    {
                        provider.UpdateBaseBO(ose, false, false);
                    }
                    m_designer.OnOseBaseObjectSaved(connection);
                }
                scope.Complete();
            }
            return true;
        }

        private void m_btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                bool wasNew = m_isNew;
                if (!Save())
                {
                    return;
                }
                TordeniaOseBase ose = m_designer.OseBaseObject;
                m_isNew = false;
                m_designer.ShowCodeAndName(false);
                IsCurrentBusinessObjectChanged = false;
                SetButtons();

                var args = new OseContainerEventArgs(ose.Code, ose.Name, ose.GetType(), (ose as TordeniaOseStorageLocationBase)?.IsActive);
                if (wasNew)
                {
                    Added?.Invoke(this, args);
                }
                else
                {
                    Updated?.Invoke(this, args);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OseContainer.Error.Save", ex);
            }
        }

        /// <summary>
        /// A new element is dropped; a stored one is shown again as stored.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                TordeniaOseBase ose = m_designer.OseBaseObject;
                var args = new OseContainerEventArgs(ose.Code, ose.Name, ose.GetType());
                if (m_isNew)
                {
                    Clear();
                }
                else
                {
                    EditOse(m_designerType, ose.GetType(), ose.Code);
                }
                Canceled?.Invoke(this, args);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.OseContainer.Error.Cancel", ex);
            }
        }

        private void InitializeComponent()
        {
            this.m_pnlDesigner = new Panel();
            this.m_btnSave = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.SuspendLayout();
            // 
            // m_pnlDesigner
            // 
            this.m_pnlDesigner.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_pnlDesigner.Location = new System.Drawing.Point(0, 0);
            this.m_pnlDesigner.Name = "m_pnlDesigner";
            this.m_pnlDesigner.Size = new System.Drawing.Size(500, 370);
            this.m_pnlDesigner.TabIndex = 0;
            // 
            // m_btnSave
            // 
            this.m_btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnSave.LocalizationKey = "Logex.AddOn.OseContainer.BtnSave";
            this.m_btnSave.Location = new System.Drawing.Point(5, 376);
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.Size = new System.Drawing.Size(75, 20);
            this.m_btnSave.TabIndex = 1;
            this.m_btnSave.Text = "Save";
            this.m_btnSave.Click += new EventHandler(this.m_btnSave_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.OseContainer.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(85, 376);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 20);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new EventHandler(this.m_btnCancel_Click);
            // 
            // OseContainer
            // 
            this.Controls.Add(this.m_pnlDesigner);
            this.Controls.Add(this.m_btnSave);
            this.Controls.Add(this.m_btnCancel);
            this.Name = "OseContainer";
            this.Size = new System.Drawing.Size(500, 400);
            this.ResumeLayout(false);
        }
    }
}

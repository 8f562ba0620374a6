/*
 * A base Windows Forms list control that shows business objects through a BindingSource and keeps
 * unsaved adds, updates and deletes in three pending lists until they are saved. LoadData runs the
 * base load, then the LoadExtraData and LoadBOs hooks, binds BindingListBO to the source and
 * empties the pending lists, so whatever LoadBOs puts in BindingListBO becomes the unchanged
 * starting state. The Add, Update and Delete buttons edit the bound list and the pending lists and
 * raise OnUserControlChanged. ValidateData and SaveData then pass each pending list to a provider
 * obtained for BusinessObjectType, in the order added, updated, removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class BaseListUserControl : BaseUserControl
    {

        #region Fields

        /// <summary>
        /// The list shown through m_bindingSourceBO; subclasses set it through BindingListBO, and
        /// the Add button appends new objects to it directly.
        /// </summary>
        private IBindingList m_bindingListBO;

        /// <summary>
        /// The button handlers place an object in at most one of these three pending lists, so
        /// SaveData never both adds and updates, or updates and deletes, the same object.
        /// </summary>
        private List<SboBusinessObject> m_updatedBOs;
        private List<SboBusinessObject> m_addedBOs;
        private List<SboBusinessObject> m_removedBOs;

        /// <summary>
        /// Passed to SboBusinessObjectHelper.GetProvider by Add, ValidateData and SaveData, so it
        /// must be set by a subclass before any of them runs.
        /// </summary>
        private Type m_businessObjectType;

        private IContainer components;
        protected BindingSource m_bindingSourceBO;
        protected internal Fensanix.Foundation.WinGui.Sbo.Button m_btnAdd;
        protected internal Fensanix.Foundation.WinGui.Sbo.Button m_btnUpdate;
        protected internal Fensanix.Foundation.WinGui.Sbo.Button m_btnDelete;

        #endregion

        #region Constructor
        public BaseListUserControl()
        {
            InitializeComponent();
            // The pending lists are created after InitializeComponent, so designer code cannot
            // touch them.
            m_updatedBOs = new List<SboBusinessObject>();
            m_addedBOs = new List<SboBusinessObject>();
            m_removedBOs = new List<SboBusinessObject>();

        }

        #endregion

        #region Properties
        protected IBindingList BindingListBO
        {
            get { return m_bindingListBO; }
            set { m_bindingListBO = value; }
        }

        [Description("The type of the business object type")]
        public Type BusinessObjectType
        {
            get { return m_businessObjectType; }
            protected set { m_businessObjectType = value; }
        }
        #endregion

        #region User Control Overrides
        /// <summary>
        /// This method loads the data on the user control 
        /// </summary>
        /// <param name="connection">The open connection to be used (if not NULL)</param>
        public override void LoadData(TordeniaDbConnection connection)
        {
            //call the base version as well
            base.LoadData(connection);

            //load and setup any extra data needed for the user control
            this.LoadExtraData(connection);

            //then load the business objects to be used
            LoadBOs(connection);

            // Binding happens after LoadBOs so the list it produced is the one displayed; if
            // BindingListBO was never set, the source is bound to null.
            m_bindingSourceBO.DataSource = BindingListBO;

            // Any pending changes are discarded here, so a reload makes the freshly loaded objects
            // the new baseline.
            m_addedBOs.Clear();
            m_updatedBOs.Clear();
            m_removedBOs.Clear();
        }

        protected virtual void LoadExtraData(TordeniaDbConnection connection)
        {
        }

        /// <summary>
        /// This method validates the data already entered on the user control (but not saved yet)
        /// </summary>
        /// <param name="connection">The open connection to be used (if not NULL)</param>
        /// <exception cref="FensanixException">If the data on the control can't be validated</exception>
        public override void ValidateData(TordeniaDbConnection connection)
        {
            //we need a provider for the Business Object type
            ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(BusinessObjectType);
            // The connection is assigned as given, including null.
            provider.Connection = connection;

            // go through the new and modified objects
            Collection<FensanixError> errors = new Collection<FensanixError>();
            // New objects are checked with IsNewBaseBOValid, edited ones with IsBaseBOValid and
            // deleted ones with IsDeleteBaseBOValid, and every result is merged into one
            // collection.
            foreach (var bo in m_addedBOs)
            {
                FensanixErrorHelper.MergeErrors(errors, provider.IsNewBaseBOValid(bo));
            }
            foreach (var bo in m_updatedBOs)
            {
                FensanixErrorHelper.MergeErrors(errors, provider.IsBaseBOValid(bo));
            }

            // go through the deleted objects as well
            foreach (var bo in m_removedBOs)
            {
                FensanixErrorHelper.MergeErrors(errors, provider.IsDeleteBaseBOValid(bo));
            } 
            // Only the first merged error is thrown, even when several objects fail; nothing is
            // thrown when every object passes or no changes are pending.
            if (errors.Count > 0)
            {
                throw new FensanixException(errors[0]);
            }
        }

        /// <summary>
        /// This method saves the changes made on the user control. 
        /// </summary>
        /// <param name="connection">The open connection to be used (if not NULL)</param>
        public override void SaveData(TordeniaDbConnection connection)
        {
            //we need a provider for the Business Object type
            ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(BusinessObjectType);
            provider.Connection = connection;

            // Changes go to the provider in a fixed order: additions, then updates, then
            // deletions. The pending lists are not emptied here; only LoadData clears them.
            foreach (var bo in m_addedBOs)
            {
                provider.AddBaseBO(bo);
            }
            foreach (var bo in m_updatedBOs)
            {
                provider.UpdateBaseBO(bo, false, false);
            }
            foreach (var bo in m_removedBOs)
            {
                provider.DeleteBaseBO(bo);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Loads the BOs in the binding list
        /// </summary>
        /// <param name="connection">The open connection to be used (if not NULL)</param>
        protected virtual void LoadBOs(TordeniaDbConnection connection)
        {
        }

        /// <summary>
        /// Copies the data from the inputfields to the given business object
        /// </summary>
        /// <param name="bo">the business object to copy the data to</param>
        protected virtual bool CopyInputData(SboBusinessObject bo)
        {
            // The default accepts the input; an override returning false stops Add or Update
            // before any list is changed.
            return true;
        }

        /// <summary>
        /// Loads the details of the BO in the binding list
        /// </summary>
        protected virtual void LoadDetailsBO(SboBusinessObject bo)
        {
        }


        /// <summary>
        /// Refreshes the data in the grid
        /// </summary>
        protected virtual void RefreshGrid()
        {
        }

        /// <summary>
        /// Receives the current bound list so an override can compare the new object with rows
        /// already shown; returning false cancels the add.
        /// </summary>
        protected virtual bool ValidateOnAdd(IBindingList bindingList, SboBusinessObject bo)
        {
            return true;
        }
        #endregion 
 
        #region Common Event Handlers

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            SboBusinessObject boNew = null;
            try
            {
                // The new object comes from the provider for BusinessObjectType and is filled from
                // the input fields before it is validated.
                boNew = SboBusinessObjectHelper.GetProvider(BusinessObjectType).GetNewBaseBO();
                if (!CopyInputData(boNew))
                {
                    return;
                }

                if (!ValidateOnAdd(m_bindingListBO, boNew))
                {
                    return;
                }
                // The object joins both the displayed list and the pending additions, and MoveLast
                // then makes it the current row.
                m_bindingListBO.Add(boNew);
                m_addedBOs.Add(boNew);

                this.m_bindingSourceBO.MoveLast();
                var arg = new EventArgs();
                this.OnUserControlChanged(arg);
            }
            catch (Exception ex)
            {
                // Any exception from the provider or an override is shown with its full text
                // instead of propagating; list changes made before the failure are kept.
                MessageBox.Show(ex.ToString());
            }
        }

        protected void m_btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                SboBusinessObject boSelected = GetSelectedBO<SboBusinessObject>();
                if (boSelected != null)
                {
                    if (!CopyInputData(boSelected))
                    {
                        return;
                    }

                    // An object already pending as added is saved with its edited values by
                    // AddBaseBO, and one already pending as updated needs no second entry, so it
                    // is queued only when it is in no list.
                    if (!m_addedBOs.Contains(boSelected)
                        && !m_updatedBOs.Contains(boSelected)
                        && !m_removedBOs.Contains(boSelected))
                    {
                        m_updatedBOs.Add(boSelected);
                    }
                    // The selected object is edited in place rather than replaced, so RefreshGrid
                    // is called to redisplay it.
                    this.RefreshGrid();

                    var arg = new EventArgs();
                    this.OnUserControlChanged(arg);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                SboBusinessObject boSelected = GetSelectedBO<SboBusinessObject>();
                if (boSelected != null)
                {
                    // The row leaves the bound list first; boSelected still holds the object for
                    // the bookkeeping below.
                    m_bindingSourceBO.RemoveCurrent();
                    //if we updated this business object until the delete than remove it from the update list
                    if (m_updatedBOs.Contains(boSelected))
                    {
                        m_updatedBOs.Remove(boSelected);
                    }
                    //the new objects need to be handled separatelly
                    if (m_addedBOs.Contains(boSelected))
                    {
                        m_addedBOs.Remove(boSelected);
                    }
                    else
                    {
                        m_removedBOs.Add(boSelected);
                    }

                    var arg = new EventArgs();
                    this.OnUserControlChanged(arg);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The business object of the row selected in the grid, or null when no row of type T is
        /// selected.
        /// </summary>
        protected T GetSelectedBO<T>() where T : class
        {
            // Current is null when the list is empty, and the as cast also yields null when the
            // current item is not a T.
            return m_bindingSourceBO.Current as T;
        }

        /// <summary>
        /// A selected row loads its details into the input fields and enables Update, which starts
        /// disabled; no selection disables Update again.
        /// </summary>
        protected void GridSelectionChanged(object sender, EventArgs e)
        {
            var boSelected = GetSelectedBO<SboBusinessObject>();
            if (boSelected != null)
            {
                this.LoadDetailsBO(boSelected);
                this.m_btnUpdate.Enabled = true;
            }
            else
            {
                m_btnUpdate.Enabled = false;
            }
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The container owns the binding source, so disposing it also disposes
            // m_bindingSourceBO.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source is created with the components container so it is disposed with the
        /// control, and all three buttons are wired to the click handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_bindingSourceBO = new System.Windows.Forms.BindingSource(this.components);
            this.m_btnAdd = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnUpdate = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnDelete = new Fensanix.Foundation.WinGui.Sbo.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.AllowNew = true;
            this.m_bindingSourceBO.Sort = "";
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAdd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnAdd.Image = null;
            this.m_btnAdd.LocalizationKey = "Logex.AddOn.BaseListControl.BtnAdd";
            this.m_btnAdd.Location = new System.Drawing.Point(428, 156);
            this.m_btnAdd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 20);
            this.m_btnAdd.TabIndex = 0;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnUpdate.Enabled = false;
            this.m_btnUpdate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnUpdate.Image = null;
            this.m_btnUpdate.LocalizationKey = "Logex.AddOn.BaseListControl.BtnUpdate";
            this.m_btnUpdate.Location = new System.Drawing.Point(428, 177);
            this.m_btnUpdate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(75, 20);
            this.m_btnUpdate.TabIndex = 1;
            this.m_btnUpdate.Text = "Update";
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnDelete.Image = null;
            this.m_btnDelete.LocalizationKey = "Logex.AddOn.BaseListControl.BtnDelete";
            this.m_btnDelete.Location = new System.Drawing.Point(428, 198);
            this.m_btnDelete.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(75, 20);
            this.m_btnDelete.TabIndex = 2;
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // BaseListUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_btnAdd);
            this.Controls.Add(this.m_btnUpdate);
            this.Controls.Add(this.m_btnDelete);
            this.Name = "BaseListUserControl";
            this.Size = new System.Drawing.Size(503, 219);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}

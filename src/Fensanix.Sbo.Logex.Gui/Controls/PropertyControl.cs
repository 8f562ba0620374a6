/*
 * Lets the user choose a parameter set, a property and that property's extension, shows the
 * matching parameter values in a child control, and keeps the properties whose extension changed
 * until the host validates and saves them. LoadData fills the parameter-set combo first, and
 * selecting DEFAULT there rebuilds the extension list; it then fills the property combo. Choosing
 * a property or a parameter set rebuilds the extension list. Choosing an extension loads the
 * values and queues the property in m_updateProperties. The selected parameter set reaches the
 * value provider through a static property, so it is assigned before each value load. m_lockChange
 * mutes the change notification while the extension list is filled by code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Changes stay in memory until the host calls ValidateData and SaveData. No selection handler
    /// writes to the database.
    /// </summary>
    public class PropertyControl : BaseUserControl
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This is true only inside LoadExtensions. SendUserControlChanged reads it so that
        /// selections made while the extension combo is filled are not reported as user edits.
        /// </summary>
        private bool m_lockChange;
        /// <summary>
        /// These are properties whose extension was changed, keyed by code. Entries persist when
        /// the user switches property or parameter set, so one save covers all of them.
        /// </summary>
        private readonly Collection<TordeniaProperty> m_updateProperties = new Collection<TordeniaProperty>();
        /// <summary>
        /// This holds every property from the last load, including codes with "-&gt;". Those are
        /// hidden from the combo but are still searched by GetCurrentProperty.
        /// </summary>
        private Collection<TordeniaProperty> m_properties = new Collection<TordeniaProperty>();
        /// <summary>
        /// These are the names from the last load. GetCurrentParameterSet returns the selected item
        /// only when it appears here.
        /// </summary>
        private List<String> m_parameterSets = new List<String>();

        private System.ComponentModel.IContainer components;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbProperty;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblProperty;
        private PropertyParameterValues m_propertyParameterValues;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblExtension;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbExtension;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnUpdate;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFilterParameters;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtFilter;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblParameterSet;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbParameterSet;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnDuplicate;

        #region Constructor & Destructor

        public PropertyControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region BaseUserControl members

        public override void LoadData(TordeniaDbConnection connection)
        {
            // On the first call the property combo is still empty, so the extension rebuild raised
            // here finds no property and leaves the extension list empty.
            LoadComboParameterSets(connection);
            LoadComboProperties(connection);
        }
        private void LoadComboParameterSets(TordeniaDbConnection connection)
        {
            try
            {
                TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(connection);
                m_parameterSets = parameterValueProvider.GetAllParameterSets();

                m_cmbParameterSet.BeginUpdate();
                m_cmbParameterSet.Items.Clear();
                foreach (String item in m_parameterSets)
                {
                    m_cmbParameterSet.Items.Add(item);
                }
                // Setting the selection raises SelectedIndexChanged and reloads the extensions.
                // Within LoadData this happens before the properties are loaded.
                m_cmbParameterSet.SelectedItem = "DEFAULT";
            }
            catch (Exception ex)
            {
                // Failures are logged and shown but not rethrown, so LoadData still goes on to
                // load the properties after this method fails.
                s_log.Error(ex);
                MessageBox.Show(null, null, ex);
            }
            finally
            {
                m_cmbParameterSet.EndUpdate();
            }
        }
        private void LoadComboProperties(TordeniaDbConnection connection)
        {
            try
            {
                TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(connection);
                m_properties = propertyProvider.GetPropertiesAsObjects();

                m_cmbProperty.BeginUpdate();
                m_cmbProperty.Items.Clear();
                // The blank first entry matches no loaded property unless one has an empty code,
                // so selecting it clears the extension list.
                m_cmbProperty.Items.Add(new ComboBoxItemCodeName("", ""));
                foreach (TordeniaProperty property in m_properties)
                {
                    if (!property.Code.Contains(("->"))) //Skip properties whose code contains "->"
                    {
                        m_cmbProperty.Items.Add(new ComboBoxItemCodeName(property.Code, property.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                MessageBox.Show(null, null, ex);
            }
            finally
            {
                m_cmbProperty.EndUpdate();
            }
        }

        /// <summary>
        /// Only properties queued by an extension change are checked. Properties that were only
        /// viewed are skipped.
        /// </summary>
        public override void ValidateData(TordeniaDbConnection connection)
        {
            //Validate properties
            TordeniaPropertyProvider provider = new TordeniaPropertyProvider();
            provider.Connection = connection;
            Collection<FensanixError> validationErrors = new Collection<FensanixError>();
            foreach (TordeniaProperty businessObject in m_updateProperties)
            {
                // Each property's errors are added to one list, so errors from every queued
                // property are collected before the count is checked.
                FensanixErrorHelper.MergeErrors(validationErrors, provider.IsBOValid(businessObject));
            }
            if (validationErrors.Count > 0)
            {
                // All errors are merged, but only the first is thrown. Parameter values are not
                // validated once a property fails.
                throw new FensanixException(validationErrors[0]);
            }

            //Validate parameter valuess
            m_propertyParameterValues.ValidateData(connection);
        }
        /// <summary>
        /// The queue is not cleared after writing, so a later SaveData on the same control writes
        /// the same objects again.
        /// </summary>
        public override void SaveData(TordeniaDbConnection connection)
        {
            TordeniaPropertyProvider provider = new TordeniaPropertyProvider();
            provider.Connection = connection;
            foreach (TordeniaProperty businessObject in m_updateProperties)
            {
                provider.UpdateBO(businessObject, false, false);
            }

            // Properties are written before parameter values, on the same connection.
            m_propertyParameterValues.SaveData(connection);
        }
        #endregion

        #region Properties control
        /// <summary>
        /// A new property selection rebuilds the extension list for that property's extension type.
        /// </summary>
        private void m_cmbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadExtensions();
        }
        private TordeniaProperty GetCurrentProperty()
        {
            TordeniaProperty property = null;
            foreach (TordeniaProperty p in m_properties)
            {
                // Matching is by code and the first hit wins. The result is null when nothing is
                // selected.
                if (m_cmbProperty.SelectedItem != null && p.Code == ((ComboBoxItemCodeName)m_cmbProperty.SelectedItem).Code)
                {
                    property = p;
                    break;
                }
            }
            return property;
        }

        #endregion

        #region Extensions control

        /// <summary>
        /// Returns the selected parameter set
        /// </summary>
        private String GetCurrentParameterSet()
        {
            // The combo is filled from m_parameterSets, so this returns the selected name, or null
            // when nothing is selected. For example, with "DEFAULT" selected and present in the
            // list, it returns "DEFAULT".
            String parameterSetItem = null;
            foreach (String ps in m_parameterSets)
            {
                if (m_cmbParameterSet.SelectedItem != null && ps == (String)m_cmbParameterSet.SelectedItem)
                {
                    parameterSetItem = ps;
                    break;
                }
            }
            return parameterSetItem;
        }


        /// <summary>
        /// Loads all the available extensions
        /// </summary>
        private void LoadExtensions()
        {
            // The lock stays set until the finally block. Setting SelectedIndex below raises the
            // extension handler, which loads the parameter values and queues the property, but it
            // must not report a user change.
            m_lockChange = true;
            // Each rebuild opens its own connection, which is disposed when the using block ends,
            // including after a caught exception.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
            {
                try
                {
                    m_cmbExtension.BeginUpdate();
                    m_cmbExtension.Items.Clear();
                    // Clearing the values first leaves the grid empty when no property is selected
                    // or the property has no extensions.
                    m_propertyParameterValues.SetData(null, null);

                    TordeniaProperty selectedProperty = GetCurrentProperty();
                    if (selectedProperty != null)
                    {
                        TordeniaProperty changedProperty = GetChangedProperty(selectedProperty.Code);
                        // A queued edit takes precedence over the stored value. Example: property
                        // P is stored with extension "A" and the user picked "B"; P is queued with
                        // "B", so returning to P reselects "B".
                        String extensionCode = changedProperty != null ? changedProperty.ExtensionCode : selectedProperty.ExtensionCode;
                        // The extension type always comes from the loaded property, because the
                        // queue changes only the extension code.
                        String extensionType = selectedProperty.ExtensionTypeCode;

                        // A blank first entry with a null code lets the property have no
                        // extension. Selecting it still queues the property with a null extension
                        // code.
                        m_cmbExtension.Items.Add(new ComboBoxItemCodeName(null, ""));
                        // Extensions are read for the connection's culture and limited to the
                        // property's type, then walked until EoF.
                        using (TordeniaExtensionView extension = new TordeniaExtensionProvider(connection).GetLocalizedExtensionsOfType(connection.DbCultureInfo, extensionType))
                        {
                            while (!extension.EoF)
                            {
                                int index = m_cmbExtension.Items.Add(new ComboBoxItemCodeName(extension.Code, extension.Name));
                                // Only the loaded extensions are compared, not the blank entry. A
                                // property with no extension code therefore leaves the combo
                                // unselected, and the property is not queued.
                                if (extension.Code == extensionCode)
                                {
                                    m_cmbExtension.SelectedIndex = index;
                                }
                                extension.MoveNext();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                    MessageBox.Show(null, null, ex);
                }
                finally
                {
                    m_cmbExtension.EndUpdate();
                    m_lockChange = false;
                }
            }
        }
        /// <summary>
        /// This returns the queued object for the code, or null when that property has not been
        /// changed in this session.
        /// </summary>
        private TordeniaProperty GetChangedProperty(String code)
        {
            TordeniaProperty updateProperty = null;
            foreach (TordeniaProperty p in m_updateProperties)
            {
                // The comparison is ordinal, so codes differing only in case are separate entries.
                if (String.CompareOrdinal(p.Code, code) == 0)
                {
                    updateProperty = p;
                    break;
                }
            }
            return updateProperty;
        }
        private void m_cmbExtension_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the filter raises TextChanged and filters the old values with an empty
            // string. It runs before the new values are loaded, so they start unfiltered.
            this.m_txtFilter.Text = "";
            if (m_cmbExtension.SelectedItem != null)
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    // SetData gives the child control the extension and property codes before
                    // LoadData reads the values for them.
                    m_propertyParameterValues.SetData(((ComboBoxItemCodeName)m_cmbExtension.SelectedItem).Code, ((ComboBoxItemCodeName)m_cmbProperty.SelectedItem).Code);
                    // The parameter set is held in a static on the provider, so it must be
                    // assigned before LoadData. Otherwise values load for whichever set was
                    // assigned last. It is null when the selection is not in m_parameterSets.
                    TordeniaParameterValueProvider.ParameterSet = GetCurrentParameterSet();
                    m_propertyParameterValues.LoadData(connection);

                    // Reusing a queued object keeps one entry per property code. Repeated
                    // extension changes then edit that entry instead of queuing a second copy.
                    TordeniaProperty updateProperty = GetChangedProperty(((ComboBoxItemCodeName)m_cmbProperty.SelectedItem).Code);
                    if (updateProperty == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(connection);
                        // This is a fresh copy from the database. Its extension code is changed
                        // only in memory until SaveData writes it.
                        updateProperty = propertyProvider.GetBO(((ComboBoxItemCodeName)m_cmbProperty.SelectedItem).Code);
                    }
                    if (updateProperty != null)
                    {
                        updateProperty.ExtensionCode = ((ComboBoxItemCodeName)m_cmbExtension.SelectedItem).Code;
                    }

                    // An object found by GetChangedProperty is already in the queue, so only a
                    // freshly loaded object gets added.
                    if (!m_updateProperties.Contains(updateProperty))
                    {
                        m_updateProperties.Add(updateProperty);
                    }
                }

                // The notification is sent after the connection is released and is dropped while
                // m_lockChange is set.
                SendUserControlChanged();
            }
        }
        private void SendUserControlChanged()
        {
            // When the extension list is being rebuilt, the notification is dropped. The caller's
            // earlier steps (loading values, queuing the property) have already run.
            if (!m_lockChange)
            {
                EventArgs args = new EventArgs();
                OnUserControlChanged(args);
            }
        }
        /// <summary>
        /// The child's edits to parameter values reach the host through this control's own
        /// UserControlChanged event.
        /// </summary>
        private void m_propertyParameterValues_UserControlChanged(object sender, EventArgs e)
        {
            // Changes from the child control are forwarded even while the lock is set.
            OnUserControlChanged(e);
        }
        #endregion

        #region Filter

        private void m_txtFilter_TextChanged(object sender, EventArgs e)
        {
            // The child control receives the raw text on every keystroke, and an empty string is
            // passed when the box is cleared.
            m_propertyParameterValues.FilterParameters(this.m_txtFilter.Text);
        }
        #endregion

        /// <summary>
        /// Rebuilding the extensions reselects the current property's extension, which reloads the
        /// values for the newly selected set.
        /// </summary>
        private void m_cmbParameterSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadExtensions();
        }

        private void m_btnDuplicate_Click(object sender, EventArgs e)
        {
            // The dialog shares this control's localizer and is given the current set name, which
            // is null when nothing is selected.
            ParameterSetDuplicationForm form = new ParameterSetDuplicationForm();
            form.ScreenLocalizer = this.ScreenLocalizer;
            String parameterSetItem = GetCurrentParameterSet();
            if (form.ShowDialogUsing(parameterSetItem) == System.Windows.Forms.DialogResult.OK)
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    // This reselects the set named in the code above and reloads the extensions.
                    // The new set, when named, is selected afterwards and triggers a second
                    // reload.
                    LoadComboParameterSets(connection);
                }
                if (!String.IsNullOrEmpty(form.NewDuplicatedParameterSet))
                {
                    // Selecting the new set raises the parameter-set handler, so the extensions
                    // and values are reloaded for that set.
                    m_cmbParameterSet.SelectedItem = form.NewDuplicatedParameterSet;
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Besides layout, this wires the combo, filter, button and child-control handlers, and
        /// those subscriptions drive the reload chain the other methods depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbProperty = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblProperty = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblExtension = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbExtension = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnUpdate = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_lblFilterParameters = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtFilter = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblParameterSet = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbParameterSet = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnDuplicate = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_propertyParameterValues = new PropertyParameterValues();
            this.SuspendLayout();
            // 
            // m_cmbProperty
            // 
            this.m_cmbProperty.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cmbProperty.BackColor = System.Drawing.Color.White;
            this.m_cmbProperty.DropDownHeight = 300;
            this.m_cmbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbProperty.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbProperty.FormattingEnabled = true;
            this.m_cmbProperty.IntegralHeight = false;
            this.m_cmbProperty.LinkedLabelID = "m_lblProperty";
            this.m_cmbProperty.Location = new System.Drawing.Point(153, 24);
            this.m_cmbProperty.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbProperty.Name = "m_cmbProperty";
            this.m_cmbProperty.Size = new System.Drawing.Size(357, 21);
            this.m_cmbProperty.TabIndex = 1;
            this.m_cmbProperty.SelectedIndexChanged += new System.EventHandler(this.m_cmbProperty_SelectedIndexChanged);
            // 
            // m_lblProperty
            // 
            this.m_lblProperty.LocalizationKey = "Logex.AddOn.OsePropertyControl.LblProperty";
            this.m_lblProperty.Location = new System.Drawing.Point(3, 24);
            this.m_lblProperty.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblProperty.Name = "m_lblProperty";
            this.m_lblProperty.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblProperty.Size = new System.Drawing.Size(150, 21);
            this.m_lblProperty.TabIndex = 0;
            this.m_lblProperty.Text = "Property";
            this.m_lblProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblExtension
            // 
            this.m_lblExtension.LocalizationKey = "Logex.AddOn.OsePropertyControl.LblExtension";
            this.m_lblExtension.Location = new System.Drawing.Point(3, 47);
            this.m_lblExtension.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblExtension.Name = "m_lblExtension";
            this.m_lblExtension.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblExtension.Size = new System.Drawing.Size(150, 21);
            this.m_lblExtension.TabIndex = 2;
            this.m_lblExtension.Text = "Extension";
            this.m_lblExtension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbExtension
            // 
            this.m_cmbExtension.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cmbExtension.BackColor = System.Drawing.Color.White;
            this.m_cmbExtension.DropDownHeight = 300;
            this.m_cmbExtension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbExtension.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbExtension.FormattingEnabled = true;
            this.m_cmbExtension.IntegralHeight = false;
            this.m_cmbExtension.LinkedLabelID = "m_lblExtension";
            this.m_cmbExtension.Location = new System.Drawing.Point(153, 47);
            this.m_cmbExtension.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbExtension.Name = "m_cmbExtension";
            this.m_cmbExtension.Size = new System.Drawing.Size(357, 21);
            this.m_cmbExtension.TabIndex = 3;
            this.m_cmbExtension.SelectedIndexChanged += new System.EventHandler(this.m_cmbExtension_SelectedIndexChanged);
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnUpdate.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnUpdate.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnUpdate.Image = null;
            this.m_btnUpdate.LocalizationKey = "Logex.AddOn.BaseListControl.BtnUpdate";
            this.m_btnUpdate.Location = new System.Drawing.Point(437, 278);
            this.m_btnUpdate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(75, 20);
            this.m_btnUpdate.TabIndex = 5;
            this.m_btnUpdate.Text = "Update";
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Visible = false;
            // 
            // m_lblFilterParameters
            // 
            this.m_lblFilterParameters.LocalizationKey = "Logex.AddOn.OsePropertyControl.LblFilterParameters";
            this.m_lblFilterParameters.Location = new System.Drawing.Point(3, 69);
            this.m_lblFilterParameters.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblFilterParameters.Name = "m_lblFilterParameters";
            this.m_lblFilterParameters.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFilterParameters.Size = new System.Drawing.Size(150, 21);
            this.m_lblFilterParameters.TabIndex = 2;
            this.m_lblFilterParameters.Text = "Filter";
            this.m_lblFilterParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtFilter
            // 
            this.m_txtFilter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtFilter.BackColor = System.Drawing.Color.White;
            this.m_txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFilter.Location = new System.Drawing.Point(153, 71);
            this.m_txtFilter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFilter.Multiline = true;
            this.m_txtFilter.Name = "m_txtFilter";
            this.m_txtFilter.Size = new System.Drawing.Size(357, 20);
            this.m_txtFilter.TabIndex = 10;
            this.m_txtFilter.TextChanged += new System.EventHandler(this.m_txtFilter_TextChanged);
            // 
            // m_lblParameterSet
            // 
            this.m_lblParameterSet.LocalizationKey = "Logex.AddOn.OsePropertyControl.LblParameterSet";
            this.m_lblParameterSet.Location = new System.Drawing.Point(3, 0);
            this.m_lblParameterSet.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblParameterSet.Name = "m_lblParameterSet";
            this.m_lblParameterSet.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblParameterSet.Size = new System.Drawing.Size(150, 21);
            this.m_lblParameterSet.TabIndex = 11;
            this.m_lblParameterSet.Text = "Parameter Set";
            this.m_lblParameterSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbParameterSet
            // 
            this.m_cmbParameterSet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cmbParameterSet.BackColor = System.Drawing.Color.White;
            this.m_cmbParameterSet.DropDownHeight = 300;
            this.m_cmbParameterSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbParameterSet.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbParameterSet.FormattingEnabled = true;
            this.m_cmbParameterSet.IntegralHeight = false;
            this.m_cmbParameterSet.LinkedLabelID = "m_lblParameterSet";
            this.m_cmbParameterSet.Location = new System.Drawing.Point(153, 1);
            this.m_cmbParameterSet.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbParameterSet.Name = "m_cmbParameterSet";
            this.m_cmbParameterSet.Size = new System.Drawing.Size(279, 21);
            this.m_cmbParameterSet.TabIndex = 12;
            this.m_cmbParameterSet.SelectedIndexChanged += new System.EventHandler(this.m_cmbParameterSet_SelectedIndexChanged);
            // 
            // m_btnDuplicate
            // 
            this.m_btnDuplicate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnDuplicate.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnDuplicate.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnDuplicate.Image = null;
            this.m_btnDuplicate.LocalizationKey = "Logex.AddOn.BaseListControl.BtnDuplicate";
            this.m_btnDuplicate.Location = new System.Drawing.Point(435, 1);
            this.m_btnDuplicate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnDuplicate.Name = "m_btnDuplicate";
            this.m_btnDuplicate.Size = new System.Drawing.Size(75, 20);
            this.m_btnDuplicate.TabIndex = 13;
            this.m_btnDuplicate.Text = "Duplicate";
            this.m_btnDuplicate.UseVisualStyleBackColor = true;
            this.m_btnDuplicate.Click += new System.EventHandler(this.m_btnDuplicate_Click);
            // 
            // m_propertyParameterValues
            // 
            this.m_propertyParameterValues.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_propertyParameterValues.AutoScroll = true;
            this.m_propertyParameterValues.Location = new System.Drawing.Point(3, 93);
            this.m_propertyParameterValues.Name = "m_propertyParameterValues";
            this.m_propertyParameterValues.SboAddOn = null;
            this.m_propertyParameterValues.ScreenLocalizer = null;
            this.m_propertyParameterValues.ShowFormProvider = null;
            this.m_propertyParameterValues.Size = new System.Drawing.Size(507, 182);
            this.m_propertyParameterValues.TabIndex = 4;
            this.m_propertyParameterValues.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_propertyParameterValues_UserControlChanged);
            // 
            // PropertyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_btnDuplicate);
            this.Controls.Add(this.m_cmbParameterSet);
            this.Controls.Add(this.m_lblParameterSet);
            this.Controls.Add(this.m_txtFilter);
            this.Controls.Add(this.m_btnUpdate);
            this.Controls.Add(this.m_lblFilterParameters);
            this.Controls.Add(this.m_lblExtension);
            this.Controls.Add(this.m_cmbExtension);
            this.Controls.Add(this.m_propertyParameterValues);
            this.Controls.Add(this.m_lblProperty);
            this.Controls.Add(this.m_cmbProperty);
            this.Name = "PropertyControl";
            this.Size = new System.Drawing.Size(513, 299);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

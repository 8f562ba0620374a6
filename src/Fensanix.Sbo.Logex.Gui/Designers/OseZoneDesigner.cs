/*
 * Edits a zone object supplied by the base designer: its zone-type links in a read-only grid, two
 * picking flags, and its attributes through an embedded attributes control. ShowDesigner must run
 * first. It loads the localized yes/no texts, binds the grid to the zone's ZoneTypes list, fills
 * the combo box from the database, copies the flags into the checkboxes and loads the attributes,
 * all with m_locked set so control events are ignored. After that, user edits write straight to
 * the zone and call ParentContainer.DataChanged. Attributes are saved separately in
 * OnOseBaseObjectSaved, on the caller's connection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Gui.Controls;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    public partial class OseZoneDesigner : OseBaseDesigner
    {
        /// <summary>
        /// While true, the checkbox and attributes-control handlers neither write to the zone nor
        /// call DataChanged; it is set during ShowDesigner and while a grid selection is copied
        /// into the combo box.
        /// </summary>
        private bool m_locked;
        /// <summary>
        /// Localized texts shown in place of bool values in the Inherited column; filled by
        /// ShowDesigner and read by m_grdZoneTypes_CellFormatting.
        /// </summary>
        private string m_yesValue;
        private string m_noValue;
        private BindingList<TordeniaLinkZoneZoneType> m_bindingListLinkZoneType;

        public OseZoneDesigner()
        {
            InitializeComponent();
        }

        public override void ShowDesigner()
        {
            // Fetched before the grid is bound, so the first formatting pass of the Inherited
            // column already has these texts.
            m_yesValue = LocalizerHelper.GetMessageWithParameterizedKey(ParentContainer.ScreenLocalizer, "Logex.AddOn.Boolean.Yes");
            m_noValue = LocalizerHelper.GetMessageWithParameterizedKey(ParentContainer.ScreenLocalizer, "Logex.AddOn.Boolean.No");

            // Set before the checkboxes are assigned, so their CheckedChanged handlers do not
            // report the loaded values as user changes.
            m_locked = true;

            // BindingList<T> wraps the zone's own list, so Add and Delete change
            // TordeniaOseZone.ZoneTypes directly.
            m_bindingListLinkZoneType = new BindingList<TordeniaLinkZoneZoneType>(TordeniaOseZone.ZoneTypes);
            m_bindingZoneType.DataSource = m_bindingListLinkZoneType;

            this.FillComboboxWithItems();
            m_cbCanBeDestinationForPicking.Checked = TordeniaOseZone.IsDestinationForPicking;
            m_cbUseForZonePicking.Checked = TordeniaOseZone.UseForZonePicking;
            // A separate open connection, used only for the attributes control's load and disposed
            // when the block ends.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                m_binAndZoneAttributesControl.OseCode = TordeniaOseZone.Code;
                m_binAndZoneAttributesControl.IsZone = true;
                m_binAndZoneAttributesControl.ScreenLocalizer = ParentContainer.ScreenLocalizer;
                m_binAndZoneAttributesControl.LoadData(dbConn);
            }
            // Called directly so the combo box and Delete button match the row that is current
            // after binding; it does nothing if the list is empty.
            this.m_grdZoneTypes_SelectionChanged(null, null);

            m_locked = false;
        }

        private void m_grdZoneTypes_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the prior state, so a call from ShowDesigner, where m_locked is already true,
            // leaves it true instead of clearing it early.
            bool wasLocked = m_locked;

            var item = GetSelectedItem();
            if (item != null)
            {
                try
                {
                    m_locked = true;
                    // GetItemIndex gives -1 for a code missing from the combo list, and setting -1
                    // clears the combo's selection.
                    m_cmbZoneType.SelectedIndex = GetItemIndex(item.ZoneTypeCode);
                    // Links marked Locked, shown as Inherited, cannot be deleted; the Delete
                    // handler relies on this disabled button rather than checking Locked itself.
                    m_btnDelete.Enabled = !item.Locked;
                }
                finally
                {
                    m_locked = wasLocked;
                }
            }
        }

        private TordeniaLinkZoneZoneType GetSelectedItem()
        {
            // Position is -1 when the binding list is empty, so null is returned then.
            if (m_bindingZoneType.Position >= 0)
            {
                return m_bindingZoneType.Current as TordeniaLinkZoneZoneType;
            }
            return null;
        }

        /// <summary>
        /// Linear search by Code; the first match wins and -1 means no match.
        /// </summary>
        private int GetItemIndex(string code)
        {
            for (int i = 0; i < m_cmbZoneType.Items.Count; i++)
            {
                if (((ComboBoxItemCodeName)m_cmbZoneType.Items[i]).Code == code)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Fills the available items into the combo box used to select the types used in Logex Software <div class="Since">Since: version 2011.01.2450</div>
        /// </summary>
        private void FillComboboxWithItems()
        {
            System.Windows.Forms.Cursor parentFormCursor = System.Windows.Forms.Cursor.Current;
            using (new CursorHelper(System.Windows.Forms.Cursors.WaitCursor))
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaZoneTypeProvider zoneTypeProvider = new TordeniaZoneTypeProvider(dbConn);
                    try
                    {
                        m_cmbZoneType.BeginUpdate();
                        using (TordeniaGetAllZoneTypesView viewZoneTypes = zoneTypeProvider.GetLocalizedZoneTypes(LocalizerHelper.GetDefaultCulture(ParentContainer.ScreenLocalizer)))
                        {
                            this.m_cmbZoneType.Items.Clear();
                            // Walks the view from its first row until EoF, adding one code/name
                            // item per row in view order.
                            viewZoneTypes.MoveFirst();
                            while (!viewZoneTypes.EoF)
                            {
                                ComboBoxItemCodeName item = this.ConvertViewRowToSboOseComboboxItem(viewZoneTypes);
                                this.m_cmbZoneType.Items.Add(item);

                                viewZoneTypes.MoveNext();
                            }
                        }
                    }
                    finally
                    {
                        // Runs in finally so EndUpdate happens even if the read throws; the last
                        // item is preselected, for example index 2 of 3 items.
                        if (m_cmbZoneType.Items.Count > 0)
                        {
                            m_cmbZoneType.SelectedIndex = this.m_cmbZoneType.Items.Count - 1;
                        }
                        m_cmbZoneType.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Converts the view row to ose combobox item. <div class="Since">Since: version 2011.01.2450</div>
        /// </summary>
        /// <param name="zoneTypes"> The zone types view positioned on the row. </param>
        /// <returns> ComboBoxItemCodeName </returns>
        private ComboBoxItemCodeName ConvertViewRowToSboOseComboboxItem(TordeniaGetAllZoneTypesView zoneTypes)
        {
            return new ComboBoxItemCodeName(zoneTypes.Code, zoneTypes.Name);
        }

        /// <summary>
        /// Casts the base object; a non-zone object here throws InvalidCastException.
        /// </summary>
        private TordeniaOseZone TordeniaOseZone
        {
            get { return (TordeniaOseZone)OseBaseObject; }
        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                TordeniaOseZoneProvider provider = new TordeniaOseZoneProvider(dbConn);
                // The provider creates the link for this zone; its ZoneTypeCode is overwritten
                // only when the combo box has a selection.
                TordeniaLinkZoneZoneType item = provider.GetNewLinkedZoneType(TordeniaOseZone);
                if (m_cmbZoneType.SelectedItem != null)
                {
                    item.ZoneTypeCode = ((ComboBoxItemCodeName)m_cmbZoneType.SelectedItem).Code;
                }

                // Adding through the BindingList changes the zone's list and notifies the binding
                // source, and MoveLast makes the new row current.
                m_bindingListLinkZoneType.Add(item);
                m_bindingZoneType.MoveLast();
            }

            ParentContainer.DataChanged();
        }

        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            // Current is null for an empty list; then nothing is removed and no change is
            // reported.
            if (m_bindingZoneType.Current != null)
            {
                m_bindingZoneType.RemoveCurrent();
                ParentContainer.DataChanged();
            }
        }

        private void m_cbCanBeDestinationForPicking_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_locked)
            {
                this.TordeniaOseZone.IsDestinationForPicking = m_cbCanBeDestinationForPicking.Checked;
                ParentContainer.DataChanged();
            }
        }

        private void m_cbUseForZonePicking_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_locked)
            {
                this.TordeniaOseZone.UseForZonePicking = m_cbUseForZonePicking.Checked;
                ParentContainer.DataChanged();
            }
        }

        private void m_binAndZoneAttributesControl_UserControlChanged(object sender, EventArgs e)
        {
            if (!m_locked)
            {
                ParentContainer.DataChanged();
            }
        }

        /// <summary>
        /// Attributes are kept in the control rather than on the zone object, so they are written
        /// here after the base save, on the same connection.
        /// </summary>
        public override void OnOseBaseObjectSaved(TordeniaDbConnection dbConn)
        {
            base.OnOseBaseObjectSaved(dbConn);
            m_binAndZoneAttributesControl.SaveData(dbConn);
        }

        /// <summary>
        /// Column 1 is the Inherited column bound to Locked; a true value displays m_yesValue and
        /// false displays m_noValue.
        /// </summary>
        private void m_grdZoneTypes_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value is bool)
            {
                e.Value = (bool)e.Value ? m_yesValue : m_noValue;
            }
        }
    }
}

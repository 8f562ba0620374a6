/*
 * Lets the user edit one OSE warehouse object: which SBO warehouse it maps to, three storage
 * locations (logistic carriers, returnable items, lost and found) and a location-suggestion flag.
 * ShowDesigner fills the combo boxes from the SBO warehouse list and the warehouse's active
 * storage locations, and preselects the values already stored on the object. Each change handler
 * writes the chosen value straight back to the object and then calls ParentContainer.DataChanged.
 * While ShowDesigner runs, m_locked is true so that the checkbox handler ignores the value being
 * loaded; the combo handlers do not check it.
 */
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    #region OseWarehouseDesigner

    /// <summary>
    /// OseWarehouseDesigner.
    /// </summary>
    public partial class OseWarehouseDesigner : OseBaseDesigner
    {
        /// <summary>
        /// True only during ShowDesigner, so loading the stored flag into the checkbox is not taken
        /// for a user edit and does not call DataChanged.
        /// </summary>
        private bool m_locked = false;
        #region properties

        /// <summary>
        /// OseBaseObject must be a TordeniaOseWarehouse, or every access here throws
        /// InvalidCastException.
        /// </summary>
        private TordeniaOseWarehouse TordeniaOseWarehouse
        {
            // Reads OseBaseObject on every access, so the designer always works on whatever object
            // the base class holds at that moment.
            get { return (TordeniaOseWarehouse)this.OseBaseObject; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// OseWarehouseDesigner.
        /// </summary>
        public OseWarehouseDesigner()
        {
            this.InitializeComponent();
        }

        #endregion

        #region OseBaseDesigner overrides

        /// <summary>
        /// Show designer.
        /// </summary>
        public override void ShowDesigner()
        {
            // Saved so the finally block can restore it whether loading succeeds or throws.
            var oldCursor = Cursor.Current;
            // Set before Checked is assigned below; if that assignment raises CheckedChanged, the
            // handler then skips the write-back and DataChanged.
            this.m_locked = true;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                m_chbUseLocationSuggestions.Checked = TordeniaOseWarehouse.UseLocationSuggestions;
             
                // Each BeginUpdate here is paired with an EndUpdate in the finally block.
                m_cmbSboWarehouseCode.BeginUpdate();
                using (var warehouses = new SboWarehouseProvider(TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null)).GetWarehousesCodeName())
                {
                    m_cmbSboWarehouseCode.Items.Clear();
                    // Rewinds the view to its first row; the loop then advances with MoveNext
                    // until EoF.
                    warehouses.MoveFirst();
                    while (!warehouses.EoF)
                    {
                        ComboBoxItemCodeName comboItem = ConvertViewRowToSboOseComboboxItem(warehouses);
                        int index = m_cmbSboWarehouseCode.Items.Add(comboItem);
                        // An exact, case-sensitive == match; when no row matches, the list was
                        // just cleared and nothing is selected.
                        if (warehouses.Code == this.TordeniaOseWarehouse.SboWarehouseCode)
                        {
                            m_cmbSboWarehouseCode.SelectedIndex = index;
                        }
                        warehouses.MoveNext();
                    }
                }

                this.m_cmbStorageLocationLogisticCarriers.BeginUpdate();
                this.m_cmbStorageLocationReturnableItems.BeginUpdate();
                this.m_cmbLostAndFound.BeginUpdate();
                using (TordeniaDbConnection tordeniaDbConnection = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Default, null, null))
                using (var locations = new TordeniaOseStorageLocationProvider(tordeniaDbConnection).GetActiveStorageLocations(
                    this.TordeniaOseWarehouse.Code))
                {
                    m_cmbStorageLocationLogisticCarriers.Items.Clear();
                    m_cmbStorageLocationReturnableItems.Items.Clear();
                    m_cmbLostAndFound.Items.Clear();

                    // Add empty line 
                    m_cmbStorageLocationLogisticCarriers.SelectedIndex = m_cmbStorageLocationLogisticCarriers.Items.Add(new ComboBoxItemCodeName("", ""));
                    // The blank entry sits at index 0 and is preselected in each list, so a
                    // warehouse with no stored location shows blank. Choosing it later stores null
                    // through the handlers.
                    m_cmbStorageLocationReturnableItems.SelectedIndex = m_cmbStorageLocationReturnableItems.Items.Add(new ComboBoxItemCodeName("", ""));
                    m_cmbLostAndFound.SelectedIndex = m_cmbLostAndFound.Items.Add(new ComboBoxItemCodeName("", ""));
                    // Every active location is offered for logistic carriers and for returnable
                    // items; only non-pick locations go into the lost-and-found list.
                    while (!locations.EoF)
                    {
                        int index = m_cmbStorageLocationLogisticCarriers.Items.Add(new ComboBoxItemCodeName(locations.Code, locations.Name));
                        // A case-sensitive comparison (ignoreCase false). A null stored code
                        // compares below every string, so it never matches and the blank entry
                        // stays selected. For example, a stored "A01" does not match a location
                        // "a01".
                        if (String.Compare(this.TordeniaOseWarehouse.StorageLocationCodeLogisticCarriers, locations.Code, false, CultureInfo.InvariantCulture) == 0)
                        {
                            this.m_cmbStorageLocationLogisticCarriers.SelectedIndex = index;
                        }

                        index = m_cmbStorageLocationReturnableItems.Items.Add(new ComboBoxItemCodeName(locations.Code, locations.Name));
                        if (String.Compare(this.TordeniaOseWarehouse.StorageLocationCodeReturnableItem, locations.Code, false, CultureInfo.InvariantCulture) == 0)
                        {
                            this.m_cmbStorageLocationReturnableItems.SelectedIndex = index;
                        }

                        // Pick locations are left out of this list. A stored lost-and-found code
                        // that names a pick location therefore finds no match and shows as blank.
                        if (!locations.IsPickLoc)
                        {
                            index = m_cmbLostAndFound.Items.Add(new ComboBoxItemCodeName(locations.Code, locations.Name));
                            if (String.Compare(this.TordeniaOseWarehouse.StorageLocationCodeLostAndFound, locations.Code, false, CultureInfo.InvariantCulture) == 0)
                            {
                                this.m_cmbLostAndFound.SelectedIndex = index;
                            }
                        }

                        locations.MoveNext();
                    }
                }
            }
            finally
            {
                // Unlocks before EndUpdate; nothing that runs after this point sets Checked again.
                Cursor.Current = oldCursor;
                this.m_locked = false;
                this.m_cmbSboWarehouseCode.EndUpdate();
                this.m_cmbStorageLocationLogisticCarriers.EndUpdate();
                this.m_cmbStorageLocationReturnableItems.EndUpdate();
                this.m_cmbLostAndFound.EndUpdate();
            }
        }

        /// <summary>
        /// Create ComboBoxItemCodeName from SboGetWarehousesCodeNameView row.
        /// </summary>
        /// <param name="warehouse"></param>
        /// <returns></returns>
        private ComboBoxItemCodeName ConvertViewRowToSboOseComboboxItem(SboGetWarehousesCodeNameView warehouse)
        {
            return new ComboBoxItemCodeName(warehouse.Code, warehouse.Name);
        }
        #endregion

        #region event processing

        /// <summary>
        /// Processes the selection changed commit.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_cmbSboWarehouseCode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedItem is null when no entry is chosen; in that case nothing is written and
            // DataChanged is not raised.
            if (m_cmbSboWarehouseCode.SelectedItem != null)
            {
                // Unlike the location handlers, no empty-to-null conversion is done, since this
                // list has no blank entry.
                this.TordeniaOseWarehouse.SboWarehouseCode = ((ComboBoxItemCodeName)m_cmbSboWarehouseCode.SelectedItem).Code;
                ParentContainer.DataChanged();
            }
        }

        private void m_cmbStorageLocationLogisticCarriers_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_cmbStorageLocationLogisticCarriers.SelectedItem != null)
            {
                this.TordeniaOseWarehouse.StorageLocationCodeLogisticCarriers = ((ComboBoxItemCodeName)m_cmbStorageLocationLogisticCarriers.SelectedItem).Code;
                // The blank entry's Code is "", which is turned into null, so "no location" is
                // kept as null and never as an empty string.
                if (String.IsNullOrEmpty(this.TordeniaOseWarehouse.StorageLocationCodeLogisticCarriers))
                {
                    this.TordeniaOseWarehouse.StorageLocationCodeLogisticCarriers = null;
                }
                ParentContainer.DataChanged();
            }
        }

        private void m_cmbStorageLocationReturnableItems_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_cmbStorageLocationReturnableItems.SelectedItem != null)
            {
                this.TordeniaOseWarehouse.StorageLocationCodeReturnableItem = ((ComboBoxItemCodeName)m_cmbStorageLocationReturnableItems.SelectedItem).Code;
                // Same empty-to-null rule as the logistic carriers handler.
                if (String.IsNullOrEmpty(this.TordeniaOseWarehouse.StorageLocationCodeReturnableItem))
                {
                    this.TordeniaOseWarehouse.StorageLocationCodeReturnableItem = null;
                }
                ParentContainer.DataChanged();
            }
        }

        private void m_cmbLostAndFound_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_cmbLostAndFound.SelectedItem != null)
            {
                this.TordeniaOseWarehouse.StorageLocationCodeLostAndFound = ((ComboBoxItemCodeName)m_cmbLostAndFound.SelectedItem).Code;
                // Same empty-to-null rule: a lost-and-found location left blank is stored as null.
                if (String.IsNullOrEmpty(this.TordeniaOseWarehouse.StorageLocationCodeLostAndFound))
                {
                    this.TordeniaOseWarehouse.StorageLocationCodeLostAndFound = null;
                }
                ParentContainer.DataChanged();
            }
        }

        private void m_chbUseLocationSuggestions_CheckedChanged(object sender, EventArgs e)
        {
            // Skips the write-back while ShowDesigner is loading the stored value, so only user
            // clicks change the object.
            if (!this.m_locked)
            {
                this.TordeniaOseWarehouse.UseLocationSuggestions = this.m_chbUseLocationSuggestions.Checked;
                // Tells the parent container that the object was edited; each of the four handlers
                // ends with this call after its write-back.
                ParentContainer.DataChanged();
            }
        }
        #endregion
    }
    #endregion
}

/*
 * Wires up and handles events for the sub-tab matrices of an item master data form: zone types,
 * default warehouse locations or zones, UDF availabilities, packaging types, batch attributes and
 * allergens. It also loads two of these matrices from the database. The Add...Matrix methods fetch
 * each matrix and its delete button by item ID and subscribe the handlers. The handlers copy what
 * the user picks, types or ticks into the matching form data table at index e.Row - 1, because
 * matrix rows count from 1 and data table rows from 0. Each edit raises a per-matrix changed flag,
 * and combo box picks on the last row append a blank row so an empty line for new entries is
 * always present. The Add...Matrix methods must run before any handler can fire, and the allergen
 * delete button moves removed business objects into a deleted collection.
 */
using System;
using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;

using SAPbobsCOM;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	public partial class TordeniaItemMasterDataForm : SboForm
    {
        #region UI Element Action Handling
        /// <summary>
        /// Removes the allergen on the first selected matrix row from the data table, refreshes the
        /// matrix and switches the form to Update mode. When a business object with that allergen
        /// code exists, it is moved from m_itemAllergenBOs into m_deletedItemAllergens, keyed by
        /// its InternalKey.
        /// </summary>
        private void m_deleteButtonAllergen_Click(object sender, SboButtonEventArgs e)
        {
            // A negative result means no row is selected, and the click then does nothing at all.
            int selectedRow = m_allergenMatrix.GetFirstSelectedMatrixRow();

            if (selectedRow >= 0)
            {
                // Every table change, the refresh and the mode switch happen inside the Freezer
                // scope, which is disposed when the block ends.
                using (new Freezer(this))
                {
                    // selectedRow indexes the data table directly, without the -1 adjustment the
                    // matrix event handlers apply to e.Row.
                    var row = m_allergenDataTable.Rows[selectedRow];
                    var allergenCode = row["AllergenCode"].ToString();
                    // The trailing blank row has no allergen code. Selecting it and pressing
                    // delete leaves the table, the changed flag and the form mode untouched.
                    if (!string.IsNullOrEmpty(allergenCode))
                    {
                        // The allergen code was read into a local before the row is removed, so
                        // the business object lookup below still has it.
                        row.Remove();

                        // When no business object is found for the code, only the table row goes
                        // and nothing is queued for deletion.
                        var itemAllergenBO = GetItemAllergenByAllergenCode(allergenCode);

                        if (itemAllergenBO != null)
                        {
                            m_itemAllergenBOs.Remove(itemAllergenBO);
                            m_deletedItemAllergens.Add(itemAllergenBO.InternalKey, itemAllergenBO);
                        }

                        // The flag and the Update mode are set even when no business object
                        // matched, because the data table itself has changed.
                        m_itemAllergenChanged = true;
                        RefreshAllergenData();
                        FormMode = SboFormMode.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the zone type matrix and its delete button. This matrix reacts only to clicks and
        /// combo box picks and has no Validate handler.
        /// </summary>
        private void AddZoneTypeMatrix()
        {
            m_zoneTypeMatrix = Controls.Get<SboMatrix>("TORDENIA_00070");
            m_zoneTypeMatrix.Click += m_zoneTypeMatrix_Click;
            m_zoneTypeMatrix.ComboBoxSelect += m_zoneTypeMatrix_ComboBoxSelect;
            m_deleteButtonZoneType = Controls.Get<SboButton>("TORDENIA_00074");
            m_deleteButtonZoneType.Click += m_deleteButtonZoneType_Click;
        }

        /// <summary>
        /// Binds the default location or zone matrix. Unlike the zone type matrix, it also handles
        /// Validate for its typed location or zone column.
        /// </summary>
        private void AddDefaultWarehouseLocationOrZoneMatrix()
        {
            m_warehouseDefaultLocationMatrix = Controls.Get<SboMatrix>("TORDENIA_00280");
            m_warehouseDefaultLocationMatrix.Click += m_defaultLocationOrZoneMatrix_Click;
            m_warehouseDefaultLocationMatrix.ComboBoxSelect += m_warehouseDefaultLocationMatrix_ComboBoxSelect;
            m_warehouseDefaultLocationMatrix.Validate += m_warehouseDefaultLocationMatrix_Validate;
            m_deleteButtonWarehouseDefaultLocation = Controls.Get<SboButton>("TORDENIA__00284");
            m_deleteButtonWarehouseDefaultLocation.Click += m_deleteButtonDefaultWarehouseLocation_Click;
        }

        /// <summary>
        /// Binds the UDF availabilities matrix and its delete button. Its check box columns are
        /// written in the Click handler rather than through Validate.
        /// </summary>
        private void AddItemUdfMatrix()
        {
            m_udfAvailabilitiesMatrix = Controls.Get<SboMatrix>("TORDENIA_00303");
            m_udfAvailabilitiesMatrix.Click += m_udfListMatrix_Click;
            m_udfAvailabilitiesMatrix.ComboBoxSelect += m_udfListMatrix_ComboBoxSelect;
            m_deleteButtonUfAvailabilities = Controls.Get<SboButton>("TORDENIA__00311");
            m_deleteButtonUfAvailabilities.Click += m_deleteButtonUdf_Click;
        }

        /// <summary>
        /// After a warehouse is picked, stores its code and a LineNum equal to the 1-based matrix
        /// row. Example: a pick in matrix row 3 writes data table index 2 with LineNum 3.
        /// </summary>
        private void m_warehouseDefaultLocationMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                var selectedOption = m_warehouseDefaultLocationMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_00282", e.Row)?.Selected;
                // A null selection, whether from a missing cell or no chosen option, leaves the
                // table and the changed flag as they were.
                if (selectedOption != null)
                {
                    m_warehouseDefaultLocationDataTable.SetValue("TordeniaWhsCode", e.Row - 1, selectedOption.Value);
                    m_warehouseDefaultLocationDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                    // The table holds exactly e.Row rows only when the edited row is the last one,
                    // and a new blank row is then appended. Example: with 4 rows, a pick in row 4
                    // adds a fifth row, while a pick in row 2 adds nothing.
                    if (m_warehouseDefaultLocationDataTable.Rows.Count == e.Row)
                    {
                        m_warehouseDefaultLocationDataTable.Rows.Add();
                    }
                    // The refresh runs after the append so that the matrix also shows the new
                    // blank row.
                    RefreshTordeniaWarehouseDefaultLocationData();
                    m_itemTordeniaWarehouseDefaultLocationChanged = true;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the warehouse handler. It stores the chosen UDF name and a
        /// 1-based LineNum, and grows the table when the last row is used.
        /// </summary>
        private void m_udfListMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                var selectedOption = m_udfAvailabilitiesMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_00305", e.Row)?.Selected;
                if (selectedOption != null)
                {
                    m_udfAvailabilitiesDataTable.SetValue("UDFName", e.Row - 1, selectedOption.Value);
                    m_udfAvailabilitiesDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                    if (m_udfAvailabilitiesDataTable.Rows.Count == e.Row)
                    {
                        m_udfAvailabilitiesDataTable.Rows.Add();
                    }
                    RefreshUdfAvailabilitiesData();
                    m_itemUdfAvailabilityChanged = true;
                }
            }
        }

        /// <summary>
        /// Runs before the validation action and copies the typed location or zone text into the
        /// table. Empty text is ignored, so clearing the cell neither clears the stored value nor
        /// raises the flag.
        /// </summary>
        private void m_warehouseDefaultLocationMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == "TORDENIA_00283" && e.BeforeAction)
            {
                var value = m_warehouseDefaultLocationMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;

                if(!string.IsNullOrEmpty(value))
                {
                    m_warehouseDefaultLocationDataTable.SetValue("DefaultLocationZone", e.Row - 1, value);
                    m_itemTordeniaWarehouseDefaultLocationChanged = true;
                }
            }
        }

        /// <summary>
        /// Besides subscribing the Click, ComboBoxSelect and Validate handlers, keeps the packaging
        /// type code column and the quantity column in fields.
        /// </summary>
        private void AddPackagingTypeMatrix()
        {
            m_packagingTypeMatrix = Controls.Get<SboMatrix>("TORDENIA_0154");
            m_packagingTypeMatrix.Click += m_packagingTypeMatrix_Click;
            m_packagingTypeMatrix.ComboBoxSelect += m_packagingTypeMatrix_ComboBoxSelect;
            m_packagingTypeMatrix.Validate += m_packagingTypeMatrix_Validate;
            m_packagingTypeMatrixPackagingTypeCodeColumn = m_packagingTypeMatrix.Columns.Get<SboMatrixComboBoxColumn>("TORDENIA_0156");
            m_packagingTypeMatrixQuantityColumn = m_packagingTypeMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_0157"); 
            m_deleteButtonPackagingType = Controls.Get<SboButton>("TORDENIA_0161");
            m_deleteButtonPackagingType.Click += m_deleteButtonPackagingType_Click;
        }

        /// <summary>
        /// Binds the batch attribute matrix. Its link check box value is written in the Click
        /// handler, while its changed flag is raised in the Validate handler.
        /// </summary>
        private void AddBatchAttributeMatrix()
        {
            m_batchAttributeMatrix = Controls.Get<SboMatrix>("TORDENIA_0240");
            m_batchAttributeMatrix.Click += m_batchAttributeMatrix_Click;
            m_batchAttributeMatrix.ComboBoxSelect += m_batchAttributeMatrix_ComboBoxSelect;
            m_batchAttributeMatrix.Validate += m_batchAttributeMatrix_Validate;
            m_deleteButtonbatchAttribute = Controls.Get<SboButton>("TORDENIA_0243");
            m_deleteButtonbatchAttribute.Click += m_deleteButtonBatchAttribute_Click;
        }

        /// <summary>
        /// Binds the allergen matrix, which splits the work between Click and Validate in the same
        /// way as the batch attribute matrix.
        /// </summary>
        private void AddAllergenMatrix()
        {
            m_allergenMatrix = Controls.Get<SboMatrix>("TORDENIA_0259");
            m_allergenMatrix.Click += m_allergenMatrix_Click;
            m_allergenMatrix.ComboBoxSelect += m_allergenMatrix_ComboBoxSelect;
            m_allergenMatrix.Validate += m_allergenMatrix_Validate;
            m_deleteButtonAllergen = Controls.Get<SboButton>("TORDENIA_0261");
            m_deleteButtonAllergen.Click += m_deleteButtonAllergen_Click;
        }

        /// <summary>
        /// Clicks on row 0 are cancelled, since data rows start at 1 and row 0 maps to no table
        /// row. For any other row, the clicked row is selected before the click is processed.
        /// </summary>
        private void m_zoneTypeMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_zoneTypeMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// Uses the same row 0 guard and row selection as the zone type matrix click handler.
        /// </summary>
        private void m_defaultLocationOrZoneMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_warehouseDefaultLocationMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// Adds to the row 0 guard and row selection: after the click, it mirrors each availability
        /// check box into the table as "Y" or "N". The state is read after the action, so it is the
        /// value the click produced.
        /// </summary>
        private void m_udfListMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_udfAvailabilitiesMatrix.SelectRow(e.Row);
            }
            
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_00306")
            {
                // Example: ticking the box in matrix row 2 writes "Y" to AdHocMoves at data table
                // index 1 and raises the UDF availability flag.
                bool currentlyChecked = m_udfAvailabilitiesMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_00306", e.Row).Checked;
                m_udfAvailabilitiesDataTable.SetValue("AdHocMoves", e.Row - 1, currentlyChecked ? "Y" : "N"); 
                m_itemUdfAvailabilityChanged = true;
            }
            
            // The remaining check box columns follow the same pattern, each mapping to its own
            // table field.
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_00307")
            {
                bool currentlyChecked = m_udfAvailabilitiesMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_00307", e.Row).Checked;
                m_udfAvailabilitiesDataTable.SetValue("CycleCount", e.Row - 1, currentlyChecked ? "Y" : "N");
                m_itemUdfAvailabilityChanged = true;
            }
            
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_00308")
            {
                bool currentlyChecked = m_udfAvailabilitiesMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_00308", e.Row).Checked;
                m_udfAvailabilitiesDataTable.SetValue("Picking", e.Row - 1, currentlyChecked ? "Y" : "N");
                m_itemUdfAvailabilityChanged = true;
            }
            
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_00309")
            {
                bool currentlyChecked = m_udfAvailabilitiesMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_00309", e.Row).Checked;
                m_udfAvailabilitiesDataTable.SetValue("PutAway", e.Row - 1, currentlyChecked ? "Y" : "N"); 
                m_itemUdfAvailabilityChanged = true;
            }
            
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_00310")
            {
                bool currentlyChecked = m_udfAvailabilitiesMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_00310", e.Row).Checked;
                m_udfAvailabilitiesDataTable.SetValue("Reception", e.Row - 1, currentlyChecked ? "Y" : "N");
                m_itemUdfAvailabilityChanged = true;
            }
        }

        /// <summary>
        /// Handles only the row 0 guard and row selection. Packaging type edits arrive through
        /// ComboBoxSelect and Validate instead.
        /// </summary>
        private void m_packagingTypeMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_packagingTypeMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// After the click, the link check box is written to IsLinkedToBatch as "Y" or "N".
        /// </summary>
        private void m_batchAttributeMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_batchAttributeMatrix.SelectRow(e.Row);
            }

            // No changed flag is set here. m_itemBatchAttributeChanged for this column is raised
            // by m_batchAttributeMatrix_Validate.
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_A_01")
            {
                bool currentlyChecked = m_batchAttributeMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_A_01", e.Row).Checked;
                m_batchAttributeDataTable.SetValue("IsLinkedToBatch", e.Row - 1, currentlyChecked ? "Y" : "N");
            }
        }

        /// <summary>
        /// Mirrors the allergen matrix's check box into CanContainAllergen after the click, in
        /// addition to the row 0 guard and row selection.
        /// </summary>
        private void m_allergenMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            if (e.Row == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.BeforeAction)
            {
                m_allergenMatrix.SelectRow(e.Row);
            }

            // As with batch attributes, the allergen changed flag for this column comes from
            // m_allergenMatrix_Validate, not from this handler.
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_A_02")
            {
                bool currentlyChecked = m_allergenMatrix.GetCell<SboMatrixCheckBoxCell>("TORDENIA_A_02", e.Row).Checked;
                m_allergenDataTable.SetValue("CanContainAllergen", e.Row - 1, currentlyChecked ? "Y" : "N");
            }
        }

        /// <summary>
        /// Besides the code and LineNum, stores the option Description as Name, so each zone type
        /// row carries both the code and its display text.
        /// </summary>
        private void m_zoneTypeMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                var selectedOption = m_zoneTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_00072", e.Row)?.Selected;
                if (selectedOption != null)
                {
                    m_zoneTypeDataTable.SetValue("ZoneTypeCode", e.Row - 1, selectedOption.Value);
                    m_zoneTypeDataTable.SetValue("Name", e.Row - 1, selectedOption.Description);
                    m_zoneTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                    // Appends a blank row when the last row was just filled, so another zone type
                    // can be added at once.
                    if (m_zoneTypeDataTable.Rows.Count == e.Row)
                    {
                        m_zoneTypeDataTable.Rows.Add();
                    }
                    RefreshZoneTypeData();
                    m_itemZoneTypeChanged = true;
                }
            }
        }

        /// <summary>
        /// Each of the five combo box columns writes its own field and then runs the same steps:
        /// LineNum, blank row, refresh and flag. A selection in any other column is ignored.
        /// </summary>
        private void m_packagingTypeMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                SboComboBoxValidValue selectedOption;
                switch (e.ColumnID)
                {
                    case "TORDENIA_0156":
                        selectedOption = m_packagingTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0156", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_packagingTypeDataTable.SetValue("PackagingTypeCode", e.Row - 1, selectedOption.Value);
                            // LineNum is rewritten on every pick, whichever column is chosen
                            // first, so it always equals the matrix row.
                            m_packagingTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                            if (m_packagingTypeDataTable.Rows.Count == e.Row)
                            {
                                m_packagingTypeDataTable.Rows.Add();
                            }
                            RefreshPackagingTypeData();
                            m_itemPackagingTypeChanged = true;
                        }
                        break;
                    // The barcode type pick may be the first edit on the blank row, and it can
                    // therefore also grow the table.
                    case "TORDENIA_0159":
                        selectedOption = m_packagingTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0159", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_packagingTypeDataTable.SetValue("BarcodeType", e.Row - 1, selectedOption.Value);
                            m_packagingTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                            if (m_packagingTypeDataTable.Rows.Count == e.Row)
                            {
                                m_packagingTypeDataTable.Rows.Add();
                            }
                            RefreshPackagingTypeData();
                            m_itemPackagingTypeChanged = true;
                        }
                        break;
                    case "TORDENIA_0160":
                        selectedOption = m_packagingTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0160", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_packagingTypeDataTable.SetValue("AskDuringReception", e.Row - 1, selectedOption.Value);
                            m_packagingTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                            if (m_packagingTypeDataTable.Rows.Count == e.Row)
                            {
                                m_packagingTypeDataTable.Rows.Add();
                            }
                            RefreshPackagingTypeData();
                            m_itemPackagingTypeChanged = true;
                        }
                        break;
                    case "TORDENIA_0179":
                        selectedOption = m_packagingTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0179", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_packagingTypeDataTable.SetValue("HideDuringEnteringQuantity", e.Row - 1, selectedOption.Value);
                            m_packagingTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                            if (m_packagingTypeDataTable.Rows.Count == e.Row)
                            {
                                m_packagingTypeDataTable.Rows.Add();
                            }
                            RefreshPackagingTypeData();
                            m_itemPackagingTypeChanged = true;
                        }
                        break;
                    // The label report key is stored as the option value. Its copy count is typed
                    // into a separate edit text column handled in Validate.
                    case "TORDENIA_0254":
                        selectedOption = m_packagingTypeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0254", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_packagingTypeDataTable.SetValue("ItemLabelReportKey", e.Row - 1, selectedOption.Value);
                            m_packagingTypeDataTable.SetValue("LineNum", e.Row - 1, e.Row);

                            if (m_packagingTypeDataTable.Rows.Count == e.Row)
                            {
                                m_packagingTypeDataTable.Rows.Add();
                            }
                            RefreshPackagingTypeData();
                            m_itemPackagingTypeChanged = true;
                        }
                        break;
                }                
            }
        }

        /// <summary>
        /// Handles the attribute code and value entry option columns, each writing its field plus
        /// LineNumBA and growing the table on the last row. Other columns are ignored.
        /// </summary>
        private void m_batchAttributeMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction)
            {
                SboComboBoxValidValue selectedOption;
                switch (e.ColumnID)
                {
                    case "TORDENIA_0241":
                        selectedOption = m_batchAttributeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0241", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_batchAttributeDataTable.SetValue("BatchAttributeCode", e.Row - 1, selectedOption.Value);
                            // Batch attribute rows use LineNumBA rather than LineNum, again set to
                            // the 1-based matrix row.
                            m_batchAttributeDataTable.SetValue("LineNumBA", e.Row - 1, e.Row);

                            if (m_batchAttributeDataTable.Rows.Count == e.Row)
                            {
                                m_batchAttributeDataTable.Rows.Add();
                            }
                            RefreshBatchAttributeData();
                            m_itemBatchAttributeChanged = true;
                        }
                        break;
                    case "TORDENIA_0242":
                        selectedOption = m_batchAttributeMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0242", e.Row)?.Selected;
                        if (selectedOption != null)
                        {
                            m_batchAttributeDataTable.SetValue("ValueEntryOption", e.Row - 1, selectedOption.Value);
                            m_batchAttributeDataTable.SetValue("LineNumBA", e.Row - 1, e.Row);

                            if (m_batchAttributeDataTable.Rows.Count == e.Row)
                            {
                                m_batchAttributeDataTable.Rows.Add();
                            }
                            RefreshBatchAttributeData();
                            m_itemBatchAttributeChanged = true;
                        }
                        break;

                }
            }

        }

        /// <summary>
        /// Only the allergen code column is handled. It stores the code and a LineNumAL, and
        /// appends a blank row when the last row is filled.
        /// </summary>
        private void m_allergenMatrix_ComboBoxSelect(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction && e.ColumnID == "TORDENIA_0260")
            {
                var selectedOption = m_allergenMatrix.GetCell<SboMatrixComboBoxCell>("TORDENIA_0260", e.Row)?.Selected;
                if (selectedOption != null)
                {
                    m_allergenDataTable.SetValue("AllergenCode", e.Row - 1, selectedOption.Value);
                    m_allergenDataTable.SetValue("LineNumAL", e.Row - 1, e.Row);

                    if (m_allergenDataTable.Rows.Count == e.Row)
                    {
                        m_allergenDataTable.Rows.Add();
                    }
                    RefreshAllergenData();
                    m_itemAllergenChanged = true;
                }
            }
        }

        /// <summary>
        /// Runs before validation for three edit text columns. Quantity and number of copies are
        /// stored only when non-empty, so clearing either cell keeps the old table value.
        /// </summary>
        private void m_packagingTypeMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == "TORDENIA_0157" && e.BeforeAction)
            {
                var value = m_packagingTypeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                if (!string.IsNullOrEmpty(value))
                {
                    m_packagingTypeDataTable.SetValue("Quantity", e.Row - 1, value);
                    m_itemPackagingTypeChanged = true;
                }
            }

            if (e.ColumnID == "TORDENIA_0158" && e.BeforeAction)
            {
                var value = m_packagingTypeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                // The barcode is checked only for null. An empty string is therefore written, and
                // clearing the cell clears the stored barcode and raises the flag.
                if (value != null)
                {
                    m_packagingTypeDataTable.SetValue("Barcode", e.Row - 1, value);
                    m_itemPackagingTypeChanged = true;
                }
            }
            if (e.ColumnID == "TORDENIA_0255" && e.BeforeAction)
            {
                var value = m_packagingTypeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                if (!string.IsNullOrEmpty(value))
                {
                    m_packagingTypeDataTable.SetValue("ItemLabelReportNumberOfCopies", e.Row - 1, value);
                    m_itemPackagingTypeChanged = true;
                }
            }
        }


        /// <summary>
        /// Only raises the batch attribute changed flag for the link column. The value itself is
        /// written by the Click handler.
        /// </summary>
        private void m_batchAttributeMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == "TORDENIA_A_01" && e.BeforeAction)
            {
                m_itemBatchAttributeChanged = true;
            }
        }

        /// <summary>
        /// Only raises the allergen changed flag for the check box column. The Click handler stores
        /// the value.
        /// </summary>
        private void m_allergenMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == "TORDENIA_A_02" && e.BeforeAction)
            {
                m_itemAllergenChanged = true;
            }
        }

        /// <summary>
        /// Loads the current item's zone types into both the business object list and the zone type
        /// data table over one connection, which is closed when the using block ends. It then
        /// appends the blank entry row and refreshes the matrix.
        /// </summary>
        private void LoadZoneTypeData()
        {
            try
            {
                // Default allows the read to use either connection type; only reads are done
                // here.
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Both the business object list and the table rows are read for the item code
                    // currently shown in the item code edit text.
                    TordeniaItemZoneTypeProvider provider = new TordeniaItemZoneTypeProvider(connection);
                    m_itemZoneTypeBOs = provider.GetZoneTypesOfItem(m_itemCodeEditText.Value);
                    // The query builder receives the connection's culture info here, whereas the
                    // packaging type query builder receives the connection itself.
                    string query = SboCommands.GetQueryGetAllZoneTypesOfItem(m_itemCodeEditText.Value, connection.DbCultureInfo);
                    m_zoneTypeDataTable.ExecuteQuery(query);
                }
                // The last-row check in m_zoneTypeMatrix_ComboBoxSelect relies on this blank row
                // being the final one.
                m_zoneTypeDataTable.Rows.Add(); //Add empty row to enable adding new records.

                RefreshZoneTypeData();
            }
            catch (Exception ex)
            {
                // On any failure the blank row and the refresh are skipped, and the message is
                // logged at debug level and shown in the status bar.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message);
            }
        }

        /// <summary>
        /// Loads packaging types the same way: business objects and table rows for the current item
        /// code, then a blank entry row and a refresh.
        /// </summary>
        private void LoadPackagingTypeData()
        {
            try
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaItemPackagingTypeProvider provider = new TordeniaItemPackagingTypeProvider(connection);
                    m_itemPackagingTypeBOs = provider.GetPackagingTypesOfItem(m_itemCodeEditText.Value);
                    // The whole open connection is passed to the query builder rather than only
                    // its culture info.
                    string query = SboCommands.GetQueryGetAllPackagingTypesOfItem(m_itemCodeEditText.Value, connection);
                    m_packagingTypeDataTable.ExecuteQuery(query);
                }
                // This blank row is what the last-row checks in
                // m_packagingTypeMatrix_ComboBoxSelect expect to find at the end of the table.
                m_packagingTypeDataTable.Rows.Add(); //Add empty row to enable adding new records.

                RefreshPackagingTypeData();
            }
            catch (Exception ex)
            {
                // If loading fails, the table keeps whatever the query left in it, and no blank
                // row is added.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message);
            }
        }
        #endregion


    }
}

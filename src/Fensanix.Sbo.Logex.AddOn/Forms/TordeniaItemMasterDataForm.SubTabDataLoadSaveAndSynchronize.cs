/*
 * Loads, validates and saves the per-item sub-tab data of the item master data form: zone types,
 * warehouse default locations, UDF availabilities, packaging types, batch attributes and
 * allergens. The Load methods fill a business-object list from a provider and a grid data table
 * from a query on the item code, then append a blank row. The Synchronize methods rebuild a BO
 * list from its grid rows, creating BOs for new codes and moving BOs whose codes are gone into a
 * deleted-objects dictionary. The Check methods synchronize and let the provider validate each BO.
 * The Save methods, gated by a per-tab changed flag, delete, add and update inside one transaction
 * scope per tab.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Licensing;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Enhancement form for the Item Master Data form. Fensanix extensions on the Item object are managed by this form.
    /// </summary>
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        #region Methods

        /// <summary>
        /// Fills two parallel views of the same data for the current item:
        /// m_itemTordeniaWarehouseDefaultLocationBOs, which later synchronization and saving match
        /// against, and the grid's data table, which the user edits. Both are read through one open
        /// connection, keyed on the item code field's value at the time of the call.
        /// </summary>
        private void LoadTordeniaWarehouseDefaultLocationData()
        {
            try
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaItemWarehouseDefaultLocationProvider tordeniaItemWarehouseDefaultLocationProvider = new TordeniaItemWarehouseDefaultLocationProvider(dbConn);
                    // The BO list is replaced wholesale, so any unsaved BOs or pending edits held
                    // in the previous list are dropped here.
                    m_itemTordeniaWarehouseDefaultLocationBOs = tordeniaItemWarehouseDefaultLocationProvider.GetItemWarehouseDefaultLocationsOfZones(m_itemCodeEditText.Value);

                    string query = SboCommands.GetQueryGetAllTordeniaWarehouseDefailtLocationsOfItem(m_itemCodeEditText.Value, dbConn.DbCultureInfo);
                    m_warehouseDefaultLocationDataTable.ExecuteQuery(query);
                }

                // Runs after the connection is disposed, since it touches only the in-memory
                // table. The appended row has an empty warehouse code, and
                // SynchronizeTordeniaWarehouseDefaultLocationBOs skips rows with an empty code, so
                // this row never becomes a BO unless the user fills it in.
                m_warehouseDefaultLocationDataTable.Rows.Add();
                RefreshTordeniaWarehouseDefaultLocationData();
            }
            catch (Exception exception)
            {
                // Failures are logged at debug level and reported only in the status bar. Nothing
                // is rethrown, so the caller continues with whatever the fields held when the
                // exception occurred.
                s_log.Debug(exception.Message, exception);
                Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Same load pattern as the warehouse default locations, for UDF availabilities. The BO
        /// list and the grid table are both taken from the item code field's current value.
        /// </summary>
        private void LoadUdfAvailabilities()
        {
            try
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaItemUdfAvailabilityProvider tordeniaItemUdfAvailabilityProvider = new TordeniaItemUdfAvailabilityProvider(dbConn);
                    m_itemUdfAvailabilityBOs = tordeniaItemUdfAvailabilityProvider.GetItemUdfAvailabilities(m_itemCodeEditText.Value);

                    // The query builder receives the connection's culture info. The batch
                    // attribute and allergen loads pass the whole connection instead.
                    string query = SboCommands.GetQueryGetAllUdfAvailabilitiesOfItem(m_itemCodeEditText.Value, dbConn.DbCultureInfo);
                    m_udfAvailabilitiesDataTable.ExecuteQuery(query);
                }

                // Appends one blank row after the query result has been loaded into the grid
                // table.
                m_udfAvailabilitiesDataTable.Rows.Add();
                RefreshUdfAvailabilitiesData();
            }
            catch (Exception exception)
            {
                s_log.Debug(exception.Message, exception);
                Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Loads the item's batch attributes into m_itemBatchAttributeBOs and into the batch
        /// attribute grid table, then refreshes the grid. Errors end up in the status bar, not with
        /// the caller.
        /// </summary>
        private void LoadBatchAttributesData()
        {
            try
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaItemBatchAttributeProvider itemBatchAttributeProvider = new TordeniaItemBatchAttributeProvider(dbConn);
                    m_itemBatchAttributeBOs = itemBatchAttributeProvider.GetBatchAttributesOfItem(m_itemCodeEditText.Value);

                    string query = SboCommands.GetQueryGetAllBatchAttributesOfItem(m_itemCodeEditText.Value, dbConn);
                    m_batchAttributeDataTable.ExecuteQuery(query);
                }

                // The appended row starts with an empty code, which
                // SynchronizeItemBatchAttributeBOs would skip if it is still unfilled at save
                // time.
                m_batchAttributeDataTable.Rows.Add();
                RefreshBatchAttributeData();
            }
            catch (Exception exception)
            {
                s_log.Debug(exception.Message, exception);
                Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Loads the item's allergens into m_itemAllergenBOs and into the allergen grid table, then
        /// refreshes the grid. It follows the same order as the other loads: provider, then query,
        /// then blank row, then refresh.
        /// </summary>
        private void LoadAllergensData()
        {
            try
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaItemAllergenProvider itemAllergenProvider = new TordeniaItemAllergenProvider(dbConn);
                    m_itemAllergenBOs = itemAllergenProvider.GetAllergensOfItem(m_itemCodeEditText.Value);

                    string query = SboCommands.GetQueryGetAllAllergensOfItem(m_itemCodeEditText.Value, dbConn);
                    m_allergenDataTable.ExecuteQuery(query);
                }

                m_allergenDataTable.Rows.Add();
                RefreshAllergenData();
            }
            catch (Exception exception)
            {
                s_log.Debug(exception.Message, exception);
                Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Reads the company setting. A FensanixException with error code 3000028 is treated as the
        /// setting being off. Any other exception is passed on to the caller.
        /// </summary>
        private bool EnableIsFensanixManagedForItems()
        {
            // The connection is opened before the try, so a failure to connect is not caught by
            // the filter below and goes straight to the caller.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(dbConn);

                try
                {
                    // The using block disposes the connection whether the value is returned, false
                    // is returned from the catch, or the exception is rethrown.
                    return companyProvider.GetCompanyInfo().EnableIsFensanixManagedForItems;
                }
                catch (Exception ex)
                {
                    // Only a FensanixException whose error code equals CompanyNotFound is mapped
                    // to false. Any other exception type, or any other error code, reaches the
                    // plain throw, which keeps the original stack trace.
                    if (ex is FensanixException &&
                        ((FensanixException)ex).Error.ErrorCode == Fensanix.Sbo.Logex.Data.FensanixErrorCodes.CompanyNotFound)
                    {
                        return false;
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Linear scan of m_itemZoneTypeBOs using ordinal, case-sensitive comparison, so "ab" does
        /// not match "AB". The first match wins if codes repeat, and null means no BO has this
        /// code. That null is what tells SynchronizeItemZoneTypeBOs to create a new BO.
        /// </summary>
        private TordeniaItemZoneType GetItemZoneTypeByZoneTypeCode(string itemZoneTypeCode)
        {
            foreach (TordeniaItemZoneType tordeniaItemZoneType in m_itemZoneTypeBOs)
            {
                if (string.CompareOrdinal(tordeniaItemZoneType.ZoneTypeCode, itemZoneTypeCode) == 0)
                {
                    return tordeniaItemZoneType;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal, case-sensitive lookup by warehouse code over the loaded BO list. It returns the
        /// first match, or null when none matches, which signals a new grid row to the
        /// synchronization.
        /// </summary>
        private TordeniaItemWarehouseDefaultLocation GetTordeniaWarehouseDefaultLocationByWarehouseCode(string tordeniaWarehouseCode)
        {
            foreach (TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocation in m_itemTordeniaWarehouseDefaultLocationBOs)
            {
                if (string.CompareOrdinal(tordeniaItemWarehouseDefaultLocation.TordeniaWhsCode, tordeniaWarehouseCode) == 0)
                {
                    return tordeniaItemWarehouseDefaultLocation;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal lookup of a UDF availability by UDF name. It returns the first match or null.
        /// </summary>
        private TordeniaItemUdfAvailability GetUdfAvailabilityByUdfName(string udfName)
        {
            foreach (TordeniaItemUdfAvailability tordeniaItemUdfAvailability in m_itemUdfAvailabilityBOs)
            {
                if (string.CompareOrdinal(tordeniaItemUdfAvailability.UdfName, udfName) == 0)
                {
                    return tordeniaItemUdfAvailability;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal lookup of a packaging type BO by its code in m_itemPackagingTypeBOs. It returns
        /// the first match or null.
        /// </summary>
        private TordeniaItemPackagingType GetItemPackagingTypeByPackagingTypeCode(string itemPackagingTypeCode)
        {
            foreach (TordeniaItemPackagingType tordeniaItemPackagingType in m_itemPackagingTypeBOs)
            {
                if (string.CompareOrdinal(tordeniaItemPackagingType.PackagingTypeCode, itemPackagingTypeCode) == 0)
                {
                    return tordeniaItemPackagingType;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal lookup of a batch attribute BO by code. It returns the first match or null.
        /// </summary>
        private TordeniaItemBatchAttribute GetItemBatchAttributeByBatchAttributeCode(string itemBatchAttributeCode)
        {
            foreach (TordeniaItemBatchAttribute tordeniaItemBatchAttribute in m_itemBatchAttributeBOs)
            {
                if (string.CompareOrdinal(tordeniaItemBatchAttribute.BatchAttributeCode, itemBatchAttributeCode) == 0)
                {
                    return tordeniaItemBatchAttribute;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal lookup of an allergen BO by code. It returns the first match or null.
        /// </summary>
        private TordeniaItemAllergen GetItemAllergenByAllergenCode(string itemAllergenCode)
        {
            foreach (TordeniaItemAllergen tordeniaItemAllergen in m_itemAllergenBOs)
            {
                if (string.CompareOrdinal(tordeniaItemAllergen.AllergenCode, itemAllergenCode) == 0)
                {
                    return tordeniaItemAllergen;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes zone type changes for the item through the caller's connection. It does nothing
        /// unless m_itemZoneTypeChanged is set, and it does not clear that flag itself.
        /// </summary>
        private void SaveZoneTypeData(TordeniaDbConnection dbConn)
        {
            if (!m_itemZoneTypeChanged)
            {
                return;
            }

            // If any delete, add or update throws, the scope is disposed without Complete, and the
            // provider writes made inside it are rolled back.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemZoneTypeProvider itemZoneTypeProvider = new TordeniaItemZoneTypeProvider(dbConn);

                // Must run before the loops: it adds BOs for new grid rows and moves BOs for
                // removed rows into m_deletedItemZoneTypes. Without it, grid edits made since the
                // load would not be written.
                SynchronizeItemZoneTypeBOs();

                foreach (TordeniaItemZoneType tordeniaItemZoneTypeForDeletion in m_deletedItemZoneTypes.Values)
                {
                    // Deletions are issued before adds and updates.
                    itemZoneTypeProvider.DeleteBO(tordeniaItemZoneTypeForDeletion);
                }
                // The pending-deletion dictionary is emptied once the deletes have been issued,
                // before the transaction is completed.
                m_deletedItemZoneTypes.Clear();

                foreach (TordeniaItemZoneType tordeniaItemZoneType in m_itemZoneTypeBOs)
                {
                    // An InternalKey of 0 marks a BO created during synchronization that has no
                    // database row yet, so it is added. Any other key is updated in place.
                    if (tordeniaItemZoneType.InternalKey == 0)
                    {
                        itemZoneTypeProvider.AddBO(tordeniaItemZoneType);
                    }
                    else
                    {
                        itemZoneTypeProvider.UpdateBO(tordeniaItemZoneType, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Saves warehouse default location changes in one transaction. It has the same order as
        /// the zone type save: synchronize, delete the removed rows, then add new BOs (key 0) and
        /// update the rest.
        /// </summary>
        private void SaveTordeniaWarehouseDefaultLocationData(TordeniaDbConnection dbConn)
        {
            if (!m_itemTordeniaWarehouseDefaultLocationChanged)
            {
                return;
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemWarehouseDefaultLocationProvider tordeniaItemWarehouseDefaultLocationProvider = new TordeniaItemWarehouseDefaultLocationProvider(dbConn);

                // Also copies each row's warehouse code and zone onto the matching BO, so zone
                // edits made in the grid reach the UpdateBO call below.
                SynchronizeTordeniaWarehouseDefaultLocationBOs();

                foreach (TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocationForDeletion in m_deletedItemTordeniaWarehouseDefaultLocations.Values)
                {
                    tordeniaItemWarehouseDefaultLocationProvider.DeleteBO(tordeniaItemWarehouseDefaultLocationForDeletion);
                }
                m_deletedItemTordeniaWarehouseDefaultLocations.Clear();

                foreach (TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocation in m_itemTordeniaWarehouseDefaultLocationBOs)
                {
                    if (tordeniaItemWarehouseDefaultLocation.InternalKey == 0)
                    {
                        tordeniaItemWarehouseDefaultLocationProvider.AddBO(tordeniaItemWarehouseDefaultLocation);
                    }
                    else
                    {
                        tordeniaItemWarehouseDefaultLocationProvider.UpdateBO(tordeniaItemWarehouseDefaultLocation, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Saves UDF availability changes for the item, skipping all work when
        /// m_itemUdfAvailabilityChanged is false. Deletes run first, then adds for key 0 and
        /// updates for the rest, all within one scope.
        /// </summary>
        private void SaveUdfAvailabilityData(TordeniaDbConnection dbConn)
        {
            if (!m_itemUdfAvailabilityChanged)
            {
                return;
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemUdfAvailabilityProvider tordeniaItemUdfAvailabilityProvider = new TordeniaItemUdfAvailabilityProvider(dbConn);

                // Brings m_itemUdfAvailabilityBOs and m_deletedItemUdfAvailabilities in line with
                // the UDF grid before the database is touched.
                SynchronizeItemUdfTableToBOs();

                foreach (TordeniaItemUdfAvailability tordeniaItemUdfAvailabilityForDeletion in m_deletedItemUdfAvailabilities.Values)
                {
                    tordeniaItemUdfAvailabilityProvider.DeleteBO(tordeniaItemUdfAvailabilityForDeletion);
                }
                m_deletedItemUdfAvailabilities.Clear();

                foreach (TordeniaItemUdfAvailability tordeniaItemUdfAvailability in m_itemUdfAvailabilityBOs)
                {
                    if (tordeniaItemUdfAvailability.InternalKey == 0)
                    {
                        tordeniaItemUdfAvailabilityProvider.AddBO(tordeniaItemUdfAvailability);
                    }
                    else
                    {
                        tordeniaItemUdfAvailabilityProvider.UpdateBO(tordeniaItemUdfAvailability, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Validates packaging types before saving. It returns true when every BO passes or the
        /// list is empty, and false after showing a message box on the first failure. Later BOs are
        /// not checked once one fails.
        /// </summary>
        private bool CheckPackagingTypes(TordeniaDbConnection dbConn)
        {
            try
            {
                // Synchronizing first means the BOs that are checked reflect the current grid,
                // including rows that were added and not yet saved. This also fills the
                // deleted-objects dictionary ahead of the save.
                SynchronizeItemPackagingTypeBOs();

                TordeniaItemPackagingTypeProvider tordeniaItemPackagingTypeProvider = new TordeniaItemPackagingTypeProvider(dbConn);

                foreach (TordeniaItemPackagingType tordeniaItemPackagingType in m_itemPackagingTypeBOs)
                {
                    tordeniaItemPackagingTypeProvider.CheckItemPackagingType(tordeniaItemPackagingType);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether thrown by the synchronization or by a provider check, is
                // logged at error level and shown to the user with the exception message as the
                // parameter of the localized text.
                s_log.Error("Error when processing a form data event.", ex);
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemPackagingTypeError", MessageBoxButtons.OK, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates each batch attribute through its provider after synchronizing from the grid.
        /// It returns false, after logging and a message box, on the first exception.
        /// </summary>
        private bool CheckBatchAttributes(TordeniaDbConnection dbConn)
        {
            try
            {
                SynchronizeItemBatchAttributeBOs();

                TordeniaItemBatchAttributeProvider itemBatchAttributeProvider = new TordeniaItemBatchAttributeProvider(dbConn);

                foreach (TordeniaItemBatchAttribute tordeniaItemBatchAttribute in m_itemBatchAttributeBOs)
                {
                    itemBatchAttributeProvider.CheckItemBatchAttribute(tordeniaItemBatchAttribute);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error when processing a form data event.", ex);
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemBatchAttributeError", MessageBoxButtons.OK, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates warehouse default locations after synchronizing them from the grid, so the
        /// values checked include any zone the user changed on an existing row.
        /// </summary>
        private bool CheckTordeniaWarehouseDefaultLocation(TordeniaDbConnection dbConn)
        {
            try
            {
                SynchronizeTordeniaWarehouseDefaultLocationBOs();

                TordeniaItemWarehouseDefaultLocationProvider tordeniaItemWarehouseDefaultLocationProvider = new TordeniaItemWarehouseDefaultLocationProvider(dbConn);

                foreach (TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocation in m_itemTordeniaWarehouseDefaultLocationBOs)
                {
                    tordeniaItemWarehouseDefaultLocationProvider.ChecItemWarehouseDefaultLocation(tordeniaItemWarehouseDefaultLocation);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error when processing a form data event.", ex);
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.TordeniaItemWarehouseDefaultLocationError", MessageBoxButtons.OK, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates allergens after synchronizing from the grid. A thrown check becomes a logged
        /// error, a localized message box and a false return.
        /// </summary>
        private bool CheckAllergens(TordeniaDbConnection dbConn)
        {
            try
            {
                SynchronizeItemAllergenBOs();

                TordeniaItemAllergenProvider itemAllergenProvider = new TordeniaItemAllergenProvider(dbConn);

                foreach (TordeniaItemAllergen tordeniaItemAllergen in m_itemAllergenBOs)
                {
                    itemAllergenProvider.CheckItemAllergen(tordeniaItemAllergen);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error when processing a form data event.", ex);
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemAllergenError", MessageBoxButtons.OK, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves packaging type changes when m_itemPackagingTypeChanged is set. Because
        /// CheckPackagingTypes also synchronizes, calling both runs the synchronization twice. The
        /// second run finds every code already present and so adds no duplicates.
        /// </summary>
        private void SavePackagingTypeData(TordeniaDbConnection dbConn)
        {
            if (!m_itemPackagingTypeChanged)
            {
                return;
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemPackagingTypeProvider tordeniaItemPackagingTypeProvider = new TordeniaItemPackagingTypeProvider(dbConn);

                SynchronizeItemPackagingTypeBOs();

                foreach (TordeniaItemPackagingType tordeniaItemPackagingTypeForDeletion in m_deletedItemPackagingTypes.Values)
                {
                    tordeniaItemPackagingTypeProvider.DeleteBO(tordeniaItemPackagingTypeForDeletion);
                }
                m_deletedItemPackagingTypes.Clear();

                foreach (TordeniaItemPackagingType tordeniaItemPackagingType in m_itemPackagingTypeBOs)
                {
                    if (tordeniaItemPackagingType.InternalKey == 0)
                    {
                        tordeniaItemPackagingTypeProvider.AddBO(tordeniaItemPackagingType);
                    }
                    else
                    {
                        tordeniaItemPackagingTypeProvider.UpdateBO(tordeniaItemPackagingType, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Saves batch attribute changes in one transaction scope, using the same
        /// delete-then-add-or-update order as the other tabs. It is skipped when
        /// m_itemBatchAttributeChanged is false.
        /// </summary>
        private void SaveBatchAttributeData(TordeniaDbConnection dbConn)
        {
            if (!m_itemBatchAttributeChanged)
            {
                return;
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemBatchAttributeProvider itemBatchAttributeProvider = new TordeniaItemBatchAttributeProvider(dbConn);

                SynchronizeItemBatchAttributeBOs();

                foreach (TordeniaItemBatchAttribute tordeniaItemBatchAttributeForDeletion in m_deletedItemBatchAttributes.Values)
                {
                    itemBatchAttributeProvider.DeleteBO(tordeniaItemBatchAttributeForDeletion);
                }
                m_deletedItemBatchAttributes.Clear();

                foreach (TordeniaItemBatchAttribute tordeniaItemBatchAttribute in m_itemBatchAttributeBOs)
                {
                    if (tordeniaItemBatchAttribute.InternalKey == 0)
                    {
                        itemBatchAttributeProvider.AddBO(tordeniaItemBatchAttribute);
                    }
                    else
                    {
                        itemBatchAttributeProvider.UpdateBO(tordeniaItemBatchAttribute, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Saves allergen changes in one transaction scope. Removed allergens are deleted first,
        /// then BOs with key 0 are added and the others are updated.
        /// </summary>
        private void SaveAllergenData(TordeniaDbConnection dbConn)
        {
            if (!m_itemAllergenChanged)
            {
                return;
            }

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemAllergenProvider itemAllergenProvider = new TordeniaItemAllergenProvider(dbConn);

                SynchronizeItemAllergenBOs();

                foreach (TordeniaItemAllergen tordeniaItemAllergenForDeletion in m_deletedItemAllergens.Values)
                {
                    itemAllergenProvider.DeleteBO(tordeniaItemAllergenForDeletion);
                }
                m_deletedItemAllergens.Clear();

                foreach (TordeniaItemAllergen tordeniaItemAllergen in m_itemAllergenBOs)
                {
                    if (tordeniaItemAllergen.InternalKey == 0)
                    {
                        itemAllergenProvider.AddBO(tordeniaItemAllergen);
                    }
                    else
                    {
                        itemAllergenProvider.UpdateBO(tordeniaItemAllergen, false, false);
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Makes m_itemZoneTypeBOs match the non-empty zone type codes in the grid, reusing the
        /// existing BO for a code that is already known. It is safe to call repeatedly: a second
        /// call with an unchanged grid creates and removes nothing.
        /// </summary>
        private void SynchronizeItemZoneTypeBOs()
        {
            // Load the details of the existing SBO object. The existing item zone types are not deleted automatically by
            // the framework. This causes item zone objects that had been previously removed from the item to be in the DB still
            // after the item has been re-saved.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // The connection is used only to obtain fresh BOs from the provider; nothing is
                // read from or written to the database in this method.
                TordeniaItemZoneTypeProvider itemZoneTypeProvider = new TordeniaItemZoneTypeProvider(dbConn);

                Collection<Data.BusinessObjects.TordeniaItemZoneType> synchronizedItemZoneTypes = new Collection<Data.BusinessObjects.TordeniaItemZoneType>();

                // Find new (but not yet saved in the DB) item zone types or item zone types that should not be deleted (those that haven't changed)
                foreach (SboDataTableRow tordeniaItemZoneTypeRow in m_zoneTypeDataTable.Rows)
                {
                    // Rows with an empty code, such as the blank row appended on load, are skipped
                    // and never produce a BO.
                    string zoneTypeCode = tordeniaItemZoneTypeRow["ZoneTypeCode"].ToString();

                    if (!string.IsNullOrEmpty(zoneTypeCode))
                    {
                        // If two rows carry the same code, both resolve to the same BO, because
                        // the first row's new BO is already in the list by the time the second row
                        // is looked up.
                        Data.BusinessObjects.TordeniaItemZoneType itemZoneType = GetItemZoneTypeByZoneTypeCode(zoneTypeCode);
                        if (itemZoneType == null)
                        {
                            itemZoneType = itemZoneTypeProvider.GetNewBO();
                            itemZoneType.ZoneTypeCode = zoneTypeCode;
                            itemZoneType.ItemCode = m_itemCodeEditText.Value;
                            m_itemZoneTypeBOs.Add(itemZoneType);
                        }

                        // Every BO kept for a grid row is recorded here. Any BO left out of this
                        // collection is treated as removed in the next loop.
                        synchronizedItemZoneTypes.Add(itemZoneType);
                    }
                }

                // Remove not yet found yet existing item zone type objects.
                for (int i = 0; i < m_itemZoneTypeBOs.Count; )
                {
                    // The index is advanced only when a BO is kept, because a removal shifts the
                    // following items down. Example: list [A, B, C] with only A and C in the grid.
                    // A is kept (i=1). B is removed, the list becomes [A, C] and i stays 1. C is
                    // kept (i=2), and the loop ends.
                    Data.BusinessObjects.TordeniaItemZoneType itemZoneType = m_itemZoneTypeBOs[i];
                    if (!synchronizedItemZoneTypes.Contains(itemZoneType))
                    {
                        // We remove this item zone type as it is not used.
                        m_itemZoneTypeBOs.Remove(itemZoneType);

                        // The deleted BO is keyed by its InternalKey. An object whose key is
                        // already recorded is not added again, so the earlier entry is the one
                        // that is kept.
                        if (!m_deletedItemZoneTypes.ContainsKey(itemZoneType.InternalKey))
                        {
                            m_deletedItemZoneTypes.Add(itemZoneType.InternalKey, itemZoneType);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Brings m_itemTordeniaWarehouseDefaultLocationBOs in line with the warehouse default location
        /// grid, in the same way as the zone type synchronization. Here the warehouse code and zone
        /// are copied onto both new and existing objects, so edits to the zone of an existing row
        /// are saved as an update.
        /// </summary>
        private void SynchronizeTordeniaWarehouseDefaultLocationBOs()
        {
            // Load the details of the existing SBO object. The existing warehouse default locations are not deleted automatically by
            // the framework. This causes warehouse default locations that had been previously removed from the item to be in the DB still
            // after the item has been re-saved.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaItemWarehouseDefaultLocationProvider tordeniaItemWarehouseDefaultLocationProvider = new TordeniaItemWarehouseDefaultLocationProvider(dbConn);

                Collection<Data.BusinessObjects.TordeniaItemWarehouseDefaultLocation> synchronizedTordeniaItemWarehouseDefaultLocations = new Collection<Data.BusinessObjects.TordeniaItemWarehouseDefaultLocation>();

                // Find new (but not yet saved in the DB) warehouseDefaultLocation or warehouseDefaultLocation that should not be deleted (those that haven't changed)
                foreach (SboDataTableRow tordeniaItemWarehouseDefaultLocationRow in m_warehouseDefaultLocationDataTable.Rows)
                {
                    string tordeniaWarehouseCode = tordeniaItemWarehouseDefaultLocationRow["TordeniaWhsCode"].ToString();

                    if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
                    {
                        string defaultLocationZone = tordeniaItemWarehouseDefaultLocationRow["DefaultLocationZone"].ToString();

                        // The lookup by warehouse code happens before the new BO is given its
                        // code. That is why a new BO gets only the item code inside the if, and
                        // then receives the warehouse code together with the existing BOs.
                        Data.BusinessObjects.TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocation = GetTordeniaWarehouseDefaultLocationByWarehouseCode(tordeniaWarehouseCode);
                        if (tordeniaItemWarehouseDefaultLocation == null)
                        {
                            tordeniaItemWarehouseDefaultLocation = tordeniaItemWarehouseDefaultLocationProvider.GetNewBO();
                            tordeniaItemWarehouseDefaultLocation.ItemCode = m_itemCodeEditText.Value;
                            m_itemTordeniaWarehouseDefaultLocationBOs.Add(tordeniaItemWarehouseDefaultLocation);
                        }

                        tordeniaItemWarehouseDefaultLocation.TordeniaWhsCode = tordeniaWarehouseCode;
                        // With duplicate warehouse codes in the grid, each row writes onto the
                        // same BO, so the last row's zone wins. For example, rows (W1, Z1) and
                        // (W1, Z2) leave a single BO with zone Z2.
                        tordeniaItemWarehouseDefaultLocation.DefaultLocationZone = defaultLocationZone;

                        synchronizedTordeniaItemWarehouseDefaultLocations.Add(tordeniaItemWarehouseDefaultLocation);
                    }
                }

                // Remove not yet found yet existing warehouse default location objects.
                for (int i = 0; i < m_itemTordeniaWarehouseDefaultLocationBOs.Count;)
                {
                    // The same in-place removal loop as for zone types: the index stays put after
                    // a removal so the shifted-in element is examined next.
                    Data.BusinessObjects.TordeniaItemWarehouseDefaultLocation tordeniaItemWarehouseDefaultLocation = m_itemTordeniaWarehouseDefaultLocationBOs[i];
                    if (!synchronizedTordeniaItemWarehouseDefaultLocations.Contains(tordeniaItemWarehouseDefaultLocation))
                    {
                        // We remove this warehouse default location as it is not used.
                        m_itemTordeniaWarehouseDefaultLocationBOs.Remove(tordeniaItemWarehouseDefaultLocation);

                        // Only the first BO recorded under a given InternalKey enters the deletion
                        // dictionary. The delete loop in SaveTordeniaWarehouseDefaultLocationData
                        // then processes that dictionary.
                        if (!m_deletedItemTordeniaWarehouseDefaultLocations.ContainsKey(tordeniaItemWarehouseDefaultLocation.InternalKey))
                        {
                            m_deletedItemTordeniaWarehouseDefaultLocations.Add(tordeniaItemWarehouseDefaultLocation.InternalKey, tordeniaItemWarehouseDefaultLocation);
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
        #endregion
    }
}

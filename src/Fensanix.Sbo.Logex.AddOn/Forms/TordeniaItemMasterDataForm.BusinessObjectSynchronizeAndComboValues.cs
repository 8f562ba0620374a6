/*
 * Copies the rows of the form's packaging type, batch attribute, allergen and UDF availability
 * data tables onto the business objects held in the form's lists, and fills combo boxes with their
 * allowed values. Each synchronize method walks its data table and skips rows whose key column is
 * empty. For each remaining row it reuses the BO found for that key, or creates one through a
 * provider and appends it to the live list, then writes the row's values and the current item code
 * onto it. BOs not matched in that pass are taken out of the live list and kept in a deleted-items
 * dictionary keyed by InternalKey. The combo box helpers optionally start with a blank entry and
 * take their values from fixed codes, localized resource keys or database queries, each query
 * running over a connection opened and disposed within the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SAPbouiCOM;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        #region BOs
        /// <summary>
        /// Rebuilds m_itemPackagingTypeBOs from m_packagingTypeDataTable. BOs are changed in place,
        /// so if a later row throws, rows already processed keep their new values.
        /// </summary>
        private void SynchronizeItemPackagingTypeBOs()
        {
            // The connection is opened for this call only and is disposed when the using block
            // ends. In this method only the provider uses it, to create new BOs.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaItemPackagingTypeProvider provider = new TordeniaItemPackagingTypeProvider(connection);
                Collection<TordeniaItemPackagingType> syncedBOs = new Collection<TordeniaItemPackagingType>();

                foreach (SboDataTableRow row in m_packagingTypeDataTable.Rows)
                {
                    // PackagingTypeCode is the row's key. A row where it is empty is skipped
                    // entirely, so it creates no BO and, because it never reaches syncedBOs,
                    // cannot keep an existing BO in the list.
                    string packagingTypeCode = row["PackagingTypeCode"].ToString();
                    if (!string.IsNullOrEmpty(packagingTypeCode))
                    {
                        // Quantity and the copy count are parsed from the cells' string form. A
                        // cell text that is not a number makes Convert throw and ends the
                        // synchronization at this row.
                        double quantity = Convert.ToDouble(row["Quantity"].ToString());
                        string barcode = Convert.ToString(row["Barcode"].ToString());
                        int itemLabelReportNumberOfCopies = Convert.ToInt32(row["ItemLabelReportNumberOfCopies"].ToString());
                        // A report key of zero or below is stored as null: a cell of 0 or -3 gives
                        // null, and a cell of 12 gives 12.
                        int? itemLabelReportKey = Convert.ToInt32(row["ItemLabelReportKey"].ToString());
                        if (itemLabelReportKey != null && itemLabelReportKey <= 0)
                        {
                            itemLabelReportKey = null;
                        }
                        // The barcode type and both flags go through the convertors'
                        // column-to-property mapping and are then cast. The casts throw if a
                        // convertor returns anything other than a TordeniaBarcodeTypes or a bool
                        // for these cells.
                        var booleanConvertor = new SboBooleanConvertor();
                        var barcodeType = (TordeniaBarcodeTypes)new TordeniaBarcodeTypeConvertor().ConvertColumnToBOProperty(Convert.ToString(row["BarcodeType"]));
                        bool askDuringReception = (bool)booleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["AskDuringReception"]));
                        bool hideDuringEnteringQuantity = (bool)booleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["HideDuringEnteringQuantity"]));

                        // An existing BO for this code is reused, so the same object, with its
                        // InternalKey, is updated rather than replaced. Only when the lookup
                        // returns null is a new BO created and appended to the live list.
                        TordeniaItemPackagingType itemPackagingType = GetItemPackagingTypeByPackagingTypeCode(packagingTypeCode);
                        if (itemPackagingType == null)
                        {
                            itemPackagingType = provider.GetNewBO();
                            m_itemPackagingTypeBOs.Add(itemPackagingType);
                        }

                        // Every mapped property is overwritten on each pass, ItemCode included, so
                        // each synced BO takes the item code currently shown in
                        // m_itemCodeEditText.
                        itemPackagingType.PackagingTypeCode = packagingTypeCode;
                        itemPackagingType.ItemCode = m_itemCodeEditText.Value;
                        itemPackagingType.Quantity = quantity;
                        itemPackagingType.BarcodeType = barcodeType;
                        // An empty barcode cell is stored as null rather than as an empty string.
                        itemPackagingType.Barcode = string.IsNullOrEmpty(barcode) ? null : barcode;
                        itemPackagingType.AskDuringReception = askDuringReception;
                        itemPackagingType.HideDuringEnteringQuantity = hideDuringEnteringQuantity;
                        itemPackagingType.ItemLabelReportNumberOfCopies = itemLabelReportNumberOfCopies;
                        itemPackagingType.ItemLabelReportKey = itemLabelReportKey;

                        // syncedBOs records which BOs this pass matched. The loop below treats
                        // every other BO in the live list as removed.
                        syncedBOs.Add(itemPackagingType);
                    }
                }

                //deleted removed items
                int i = 0;
                // Uses a manual index because items are removed during the walk. Example with [A,
                // B, C] where A and C are synced: A is kept and i becomes 1. B is removed, so C
                // slides into index 1 and is checked on the next turn with i still 1. Then i
                // becomes 2 and the loop ends with [A, C].
                while (i < m_itemPackagingTypeBOs.Count)
                {
                    TordeniaItemPackagingType tordeniaItemPackagingType = m_itemPackagingTypeBOs[i];
                    // Contains checks against the BOs filled in this pass, so a BO whose code no
                    // longer appears in any row is the one removed.
                    if (!syncedBOs.Contains(tordeniaItemPackagingType))
                    {
                        m_itemPackagingTypeBOs.Remove(tordeniaItemPackagingType);
                        // A BO already held in the deleted dictionary under this InternalKey is
                        // not added again, so running the synchronization more than once does not
                        // try to insert a duplicate key.
                        if (!m_deletedItemPackagingTypes.ContainsKey(tordeniaItemPackagingType.InternalKey))
                        {
                            m_deletedItemPackagingTypes.Add(tordeniaItemPackagingType.InternalKey, tordeniaItemPackagingType);
                        }
                    }
                    else
                    {
                        //the i++ is moved here, otherwise it is not correct when the item was removed
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same steps as the packaging type sync to m_batchAttributeDataTable and
        /// m_itemBatchAttributeBOs, keyed by BatchAttributeCode.
        /// </summary>
        private void SynchronizeItemBatchAttributeBOs()
        {
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // Flushes m_batchAttributeMatrix to its data source before
                // m_batchAttributeDataTable is read. Of the four synchronize methods, this is the
                // only one that flushes first.
                m_batchAttributeMatrix.FlushToDataSource();
                TordeniaItemBatchAttributeProvider provider = new TordeniaItemBatchAttributeProvider(connection);
                Collection<TordeniaItemBatchAttribute> syncedBOs = new Collection<TordeniaItemBatchAttribute>();
                foreach (SboDataTableRow row in m_batchAttributeDataTable.Rows)
                {
                    string batchAttributeCode = row["BatchAttributeCode"].ToString();
                    if (!string.IsNullOrEmpty(batchAttributeCode))
                    {
                        // The value entry option and the batch link flag are converted from the
                        // column text and cast. Either cast throws if the convertor returns
                        // another type.
                        TordeniaValueEntryOption valueEntryOption = (TordeniaValueEntryOption)new TordeniaValueEntryOptionConvertor().ConvertColumnToBOProperty(Convert.ToString(row["ValueEntryOption"]));
                        bool isLinkedToBatch = (bool)new SboBooleanConvertor().ConvertColumnToBOProperty(Convert.ToString(row["IsLinkedToBatch"]));

                        // Reuses the BO already held for this code. Only a code with no BO gets a
                        // new one from the provider, which is appended to the live list.
                        TordeniaItemBatchAttribute itemBatchAttribute = GetItemBatchAttributeByBatchAttributeCode(batchAttributeCode);
                        if (itemBatchAttribute == null)
                        {
                            itemBatchAttribute = provider.GetNewBO();
                            m_itemBatchAttributeBOs.Add(itemBatchAttribute);
                        }

                        itemBatchAttribute.BatchAttributeCode = batchAttributeCode;
                        itemBatchAttribute.ItemCode = m_itemCodeEditText.Value;
                        itemBatchAttribute.ValueEntryOption = valueEntryOption;
                        itemBatchAttribute.IsLinkedToBatch = isLinkedToBatch;

                        syncedBOs.Add(itemBatchAttribute);
                    }
                }

                //delete removed items
                int i = 0;
                // Same index walk as above: the index advances only when the current BO is kept,
                // so the element that slides into a freed slot is still checked.
                while (i < m_itemBatchAttributeBOs.Count)
                {
                    TordeniaItemBatchAttribute itemBatchAttribute = m_itemBatchAttributeBOs[i];
                    if (!syncedBOs.Contains(itemBatchAttribute))
                    {
                        m_itemBatchAttributeBOs.Remove(itemBatchAttribute);
                        // Skips BOs whose InternalKey is already in the deleted dictionary, so a
                        // key is never added twice.
                        if (!m_deletedItemBatchAttributes.ContainsKey(itemBatchAttribute.InternalKey))
                        {
                            m_deletedItemBatchAttributes.Add(itemBatchAttribute.InternalKey, itemBatchAttribute);
                        }
                    }
                    else
                    {
                        //the i++ is moved here, otherwise it is not correct when the item was removed
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for allergens: rows are keyed by AllergenCode, and CanContainAllergen is
        /// the only value written besides ItemCode.
        /// </summary>
        private void SynchronizeItemAllergenBOs()
        {
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaItemAllergenProvider provider = new TordeniaItemAllergenProvider(connection);
                Collection<TordeniaItemAllergen> syncedBOs = new Collection<TordeniaItemAllergen>();
                foreach (SboDataTableRow row in m_allergenDataTable.Rows)
                {
                    string allergenCode = row["AllergenCode"].ToString();
                    if (!string.IsNullOrEmpty(allergenCode))
                    {
                        // The flag text is converted through SboBooleanConvertor and cast to bool;
                        // the cast throws if the convertor returns something else.
                        bool canContainAllergen = (bool)new SboBooleanConvertor().ConvertColumnToBOProperty(Convert.ToString(row["CanContainAllergen"]));

                        TordeniaItemAllergen itemAllergen = GetItemAllergenByAllergenCode(allergenCode);
                        if (itemAllergen == null)
                        {
                            itemAllergen = provider.GetNewBO();
                            m_itemAllergenBOs.Add(itemAllergen);
                        }

                        itemAllergen.AllergenCode = allergenCode;
                        itemAllergen.ItemCode = m_itemCodeEditText.Value;
                        itemAllergen.CanContainAllergen = canContainAllergen;

                        syncedBOs.Add(itemAllergen);
                    }
                }

                //delete removed items
                int i = 0;
                // Removes allergen BOs that no row matched, advancing the index only for kept BOs
                // so that no element is skipped after a removal.
                while (i < m_itemAllergenBOs.Count)
                {
                    TordeniaItemAllergen itemAllergen = m_itemAllergenBOs[i];
                    if (!syncedBOs.Contains(itemAllergen))
                    {
                        m_itemAllergenBOs.Remove(itemAllergen);
                        // Adds a removed BO to the deleted dictionary only once per InternalKey.
                        if (!m_deletedItemAllergens.ContainsKey(itemAllergen.InternalKey))
                        {
                            m_deletedItemAllergens.Add(itemAllergen.InternalKey, itemAllergen);
                        }
                    }
                    else
                    {
                        //the i++ is moved here, otherwise it is not correct when the item was removed
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for UDF availability, keyed by UDFName, with one flag for each of the five
        /// activities read from the row.
        /// </summary>
        private void SynchronizeItemUdfTableToBOs()
        {
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaItemUdfAvailabilityProvider provider = new TordeniaItemUdfAvailabilityProvider(connection);
                Collection<TordeniaItemUdfAvailability> syncedBOs = new Collection<TordeniaItemUdfAvailability>();
                foreach (SboDataTableRow row in m_udfAvailabilitiesDataTable.Rows)
                {
                    string udfName = row["UDFName"].ToString();
                    if (!string.IsNullOrEmpty(udfName))
                    {
                        // One convertor instance serves all five flags of the row. Each result is
                        // cast to bool, which throws if a cell converts to anything else.
                        SboBooleanConvertor sboBooleanConvertor = new SboBooleanConvertor();
                        bool adHocMoves = (bool)sboBooleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["AdHocMoves"]));
                        bool cycleCount = (bool)sboBooleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["CycleCount"]));
                        bool picking = (bool)sboBooleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["Picking"]));
                        bool reception = (bool)sboBooleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["Reception"]));
                        bool putAway = (bool)sboBooleanConvertor.ConvertColumnToBOProperty(Convert.ToString(row["PutAway"]));

                        // Reuses the availability BO found for this UDF name. Only an unmatched
                        // name gets a new BO, which is appended to m_itemUdfAvailabilityBOs.
                        TordeniaItemUdfAvailability udfAvailability = GetUdfAvailabilityByUdfName(udfName);
                        if (udfAvailability == null)
                        {
                            udfAvailability = provider.GetNewBO();
                            m_itemUdfAvailabilityBOs.Add(udfAvailability);
                        }

                        udfAvailability.UdfName = udfName;
                        udfAvailability.ItemCode = m_itemCodeEditText.Value;
                        udfAvailability.AdHocMoves = adHocMoves;
                        udfAvailability.CycleCount = cycleCount;
                        udfAvailability.Picking = picking;
                        udfAvailability.Reception = reception;
                        udfAvailability.PutAway = putAway;

                        syncedBOs.Add(udfAvailability);
                    }
                }

                //delete removed items
                int i = 0;
                // Drops UDF availability BOs not matched in this pass, using the same
                // advance-only-when-kept index walk as the other lists.
                while (i < m_itemUdfAvailabilityBOs.Count)
                {
                    TordeniaItemUdfAvailability itemUdfAvailability = m_itemUdfAvailabilityBOs[i];
                    if (!syncedBOs.Contains(itemUdfAvailability))
                    {
                        m_itemUdfAvailabilityBOs.Remove(itemUdfAvailability);
                        // Prevents a second insert under the same InternalKey when the same BO is
                        // removed again in a later run.
                        if (!m_deletedItemUdfAvailabilities.ContainsKey(itemUdfAvailability.InternalKey))
                        {
                            m_deletedItemUdfAvailabilities.Add(itemUdfAvailability.InternalKey, itemUdfAvailability);
                        }
                    }
                    else
                    {
                        //the i++ is moved here, otherwise it is not correct when the item was removed
                        ++i;
                    }
                }
            }
        }
        #endregion BOs

        #region misc
        /// <summary>
        /// Forwards the combo box's ValidValues to the collection overload, which clears them
        /// before filling.
        /// </summary>
        private static void AddQualityStatusCodes(SboComboBox comboBox, bool addBlanco)
        {
            AddQualityStatusCodes(comboBox.ValidValues, addBlanco);
        }

        /// <summary>
        /// Replaces the contents of validValues. Clear runs first, then the optional blank entry,
        /// then every quality status in the order the provider returns them.
        /// </summary>
        private static void AddQualityStatusCodes(SboComboBoxValidValueCollection validValues, bool addBlanco)
        {
            validValues.Clear();

            if (addBlanco)
            {
                // The blank entry has a null value and an empty description, and it is added
                // before the database values so it appears first.
                validValues.Add(null, "");
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaQualityStatusProvider provider = new TordeniaQualityStatusProvider(connection);
                foreach (CodeNameInfo codeNameInfo in provider.GetAllQualityStatusesCached())
                {
                    validValues.Add(codeNameInfo.Code, codeNameInfo.Name);
                }
            }
        }

        /// <summary>
        /// XML-list variant. Unlike the other two overloads, it does not clear the list, so calling
        /// it on a filled list appends a second set of statuses.
        /// </summary>
        private static void AddQualityStatusCodes(List<SboXmlValidValue> validValues, bool addBlanco)
        {
            if (addBlanco)
            {
                validValues.Add(new SboXmlValidValue() { Value = null, Descr = "" });
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaQualityStatusProvider provider = new TordeniaQualityStatusProvider(connection);
                foreach (CodeNameInfo codeNameInfo in provider.GetAllQualityStatusesCached())
                {
                    validValues.Add(new SboXmlValidValue() { Value = codeNameInfo.Code, Descr = codeNameInfo.Name });
                }
            }
        }

        /// <summary>
        /// Appends, without clearing, three fixed codes with English descriptions. When addBlanco
        /// is true, the blank entry comes first.
        /// </summary>
        private static void AddGS1MeasureTypes(SboComboBox comboBox, bool addBlanco)
        {
            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            comboBox.ValidValues.Add("37", "Count");
            comboBox.ValidValues.Add("31", "Net weight kilo");
            comboBox.ValidValues.Add("32", "Net weight pound");
        }

        /// <summary>
        /// Adds codes 1 and 2, plus A when isForWeightUom is false, so a weight combo lists 1 and 2
        /// and any other lists 1, 2 and A. Descriptions are looked up by resource key through
        /// Parent.ScreenLocalizer, so Parent must be set. Existing values are not cleared.
        /// </summary>
        private void AddUomToUse(SboComboBox comboBox, bool addBlanco, bool isForWeightUom)
        {
            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            comboBox.ValidValues.AddLocalizedDescription("1", "Logex.AddOn.UomToUse.1", Parent.ScreenLocalizer);
            comboBox.ValidValues.AddLocalizedDescription("2", "Logex.AddOn.UomToUse.2", Parent.ScreenLocalizer);
            if (!isForWeightUom)
            {
                comboBox.ValidValues.AddLocalizedDescription("A", "Logex.AddOn.UomToUse.A", Parent.ScreenLocalizer);
            }
        }

        /// <summary>
        /// Appends P and W with localized descriptions to whatever the combo box already holds,
        /// after the optional blank entry.
        /// </summary>
        private void AddCatchWeightPriceCalculation(SboComboBox comboBox, bool addBlanco)
        {
            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            comboBox.ValidValues.AddLocalizedDescription("P", "Logex.AddOn.CatchWeightPriceCalculation.P", Parent.ScreenLocalizer);
            comboBox.ValidValues.AddLocalizedDescription("W", "Logex.AddOn.CatchWeightPriceCalculation.W", Parent.ScreenLocalizer);
        }

        /// <summary>
        /// Fills several combo boxes from one query. Each box is cleared and given the optional
        /// blank entry first. Then each recordset row is added to every box, so all boxes end up
        /// with identical lists in the same order.
        /// </summary>
        private static void AddPickTypes(List<SboComboBox> comboBoxes, bool addBlanco)
        {
            foreach (SboComboBox comboBox in comboBoxes)
            {
                comboBox.ValidValues.Clear();

                if (addBlanco)
                {
                    comboBox.ValidValues.Add(null, "");
                }
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                string sqlQuery = SboCommands.GetAllItemPickTypes();

                // The recordset's using block is nested inside the connection's, so the recordset
                // is disposed before the connection.
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, connection))
                {
                    while (!rs.EoF)
                    {
                        foreach (SboComboBox comboBox in comboBoxes)
                        {
                            comboBox.ValidValues.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                        }

                        // MoveNext comes after the inner loop, so every box receives the current
                        // row before the recordset advances.
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the combo's values with the rows of SboCommands.GetAllItemStorageLocationTypes,
        /// using Code as the value and Name as the description.
        /// </summary>
        private static void AddItemStorageLocationTypes(SboComboBox comboBox, bool addBlanco)
        {
            comboBox.ValidValues.Clear();

            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                string sqlQuery = SboCommands.GetAllItemStorageLocationTypes();

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, connection))
                {
                    while (!rs.EoF)
                    {
                        // Rows are added in the order the query returns them, after the blank
                        // entry if one was requested.
                        comboBox.ValidValues.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the combo's values with the rows of SboCommands.GetAllItemSerialNumberFormats,
        /// using Code as the value and Name as the description.
        /// </summary>
        private static void AddSerialFormat(SboComboBox comboBox, bool addBlanco)
        {
            comboBox.ValidValues.Clear();

            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                string sqlQuery = SboCommands.GetAllItemSerialNumberFormats();

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, connection))
                {
                    while (!rs.EoF)
                    {
                        comboBox.ValidValues.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Lists the packaging types returned by the provider for the item code currently in
        /// m_itemCodeEditText. Each entry uses PackagingTypeCode as the value and UomName as the
        /// description, so that field must already hold the item code when this runs.
        /// </summary>
        private void AddPackagingTypeCodes(SboComboBox comboBox, bool addBlanco)
        {
            comboBox.ValidValues.Clear();

            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaItemPackagingTypeProvider provider = new TordeniaItemPackagingTypeProvider(connection);
                // The recordset comes from the provider rather than from SboCommands. It is
                // disposed by its own using block before the connection.
                using (ISboRecordset rs = provider.GetPackagingTypesInfoOfItem(m_itemCodeEditText.Value))
                {
                    while (!rs.EoF)
                    {
                        comboBox.ValidValues.Add(rs.GetTypedValue<string>("PackagingTypeCode"), rs.GetTypedValue<string>("UomName"));
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Appends three fixed choices with English descriptions. The method neither clears the
        /// combo nor adds a blank entry, so calling it twice lists each choice twice.
        /// </summary>
        private void AddRemainigQuantityValues(SboComboBox combobox)
        {
            combobox.ValidValues.Add("Y", "Yes");
            combobox.ValidValues.Add("N", "No");
            combobox.ValidValues.Add("C", "Company default");
        }
        #endregion
    }
}

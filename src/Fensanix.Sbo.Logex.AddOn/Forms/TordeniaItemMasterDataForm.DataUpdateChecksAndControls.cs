/*
 * Validates and saves the item master data form's extra grids (zone types, shelf life, minimum
 * stock, packaging types, batch attributes, allergens, warehouse default locations and UDF
 * availabilities) around the item save, and builds, wires and refreshes their controls.
 * OnDataUpdate runs the Check methods in the before phase inside a transaction scope on a direct
 * connection. The first failing check shows its message and cancels the save; otherwise five Save
 * methods write through that connection. After a successful action it sets refresh flags and, in a
 * new scope on the SBO connection, runs the full set of Save methods and the price list update.
 * The delete handlers remove a grid row and its business object, and record the object in a
 * deleted collection with a changed flag before reloading the matrix and putting the form into
 * Update mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using BoYesNoEnum = SAPbobsCOM.BoYesNoEnum;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        /// <summary>
        /// OnDataUpdate event.
        /// </summary>
        /// <param name="sboForm">Sbo form object</param>
        /// <param name="e">Handled event arguments.</param>
        protected override void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
        {
            // The base handler runs first, in both the before and the after phase, before any of
            // this form's checks or saves.
            base.OnDataUpdate(sboForm, e);
            // The before phase validates and may cancel the item save; the after phase does work
            // only when that save succeeded.
            if (e.BeforeAction)
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The direct connection is opened inside the scope and disposed before the
                    // scope's Complete decision below.
                    using (TordeniaDbConnection dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        // The checks run left to right and || stops at the first failure, so the
                        // user sees at most one message per save attempt. The first three checks
                        // need no connection. CheckItemHasSerialNumberAndCatchWeight is not
                        // negated because it returns true when the item is invalid.
                        if (!CheckZoneTypeData() || !CheckShelfLifeData() || !CheckMinimumStock() ||
                            !CheckPackagingTypeData(dbCon) || !CheckBatchAttributesData(dbCon) || 
                            !CheckAllergensData(dbCon) || !CheckTordeniaWarehouseDefaultLocationData(dbCon) || 
                            CheckItemHasSerialNumberAndCatchWeight() || !CheckUdfItemData())
                        {
                            // Cancelling stops the item save and leaves the scope below without
                            // Complete.
                            e.Cancel = true;
                        }
                        else
                        {
                            try
                            {
                                // These five saves share the direct connection inside the
                                // before-phase scope; a throw from one skips the rest and lands in
                                // the catch.
                                SavePackagingTypeData(dbCon);
                                SaveBatchAttributeData(dbCon);
                                SaveAllergenData(dbCon);
                                SaveTordeniaWarehouseDefaultLocationData(dbCon);
                                SaveUdfAvailabilityData(dbCon);
                            }
                            catch (Exception ex)
                            {
                                // The failure is logged and shown with the exception message as
                                // the argument of the localized text, and the item save is
                                // cancelled.
                                s_log.Error("Error when processing a form data event.", ex);
                                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UpdateError", MessageBoxButtons.OK, ex.Message);
                                e.Cancel = true;
                            }
                        }
                    }

                    // The scope is completed only when the event is not cancelled, so whatever
                    // was written before a failure is rolled back together with the item save.
                    if (!e.Cancel)
                    {
                        scope.Complete();
                    }
                }
            }
            else
            {
                // The refresh flags and the second round of saves happen only when the item save
                // itself succeeded.
                if (e.ActionSucces)
                {
                    // The flags are set before the saves, so they stay set even when a save below
                    // throws.
                    m_refreshUom2 = true;
                    m_refreshTordeniaFreeColumn = true;

                    try
                    {
                        // A new scope is opened because the before-phase scope ended with that
                        // phase; this one spans every save and the price list update.
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // This phase uses the SBO connection, not the direct one, and also
                            // saves shelf life, quality status, minimum stock and zone type data,
                            // which the before phase does not.
                            using (TordeniaDbConnection sboCompany = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                            {
                                SaveShelfLifeData(sboCompany);
                                SaveQualityStatusData(sboCompany);
                                // SaveMinimumStockData takes no connection argument, unlike the
                                // other saves in this block.
                                SaveMinimumStockData();
                                SaveZoneTypeData(sboCompany);
                                SavePackagingTypeData(sboCompany);
                                SaveBatchAttributeData(sboCompany);
                                SaveAllergenData(sboCompany);
                                SaveTordeniaWarehouseDefaultLocationData(sboCompany);
                                SaveUdfAvailabilityData(sboCompany);                                
                                // The cast throws InvalidCastException if the connection is not an
                                // SboConnection; that exception is caught below like any save
                                // failure.
                                UpdatePriceListFromUom2Price((SboConnection)sboCompany, true);
                            }
                            // This line is reached only when every save and the price list update
                            // returned without throwing. An exception jumps past it, so the scope
                            // ends without Complete.
                            scope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in any after-phase save is logged and shown with the same
                        // localized message key as in the before phase.
                        s_log.Error("Error when processing a form data event.", ex);
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UpdateError", MessageBoxButtons.OK, ex.Message);
                        e.Cancel = true;
                    }
                }
            }
        }
        #region Help methods
        
        /// <summary>
        /// Compares each non-empty ZoneTypeCode with every later row, using ordinal and therefore
        /// case-sensitive comparison. For n rows this takes up to n(n-1)/2 comparisons. Empty codes
        /// are skipped, so several blank lines pass. Example: codes A, '', a, A give a match
        /// between row 0 and row 3 ('a' differs), so the message shows A and the method returns
        /// false. An empty table returns true.
        /// </summary>
        private bool CheckZoneTypeData()
        {
            int count = m_zoneTypeDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string zoneTypeCode = m_zoneTypeDataTable.Rows[i]["ZoneTypeCode"].ToString();
                if (!string.IsNullOrEmpty(zoneTypeCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextZoneTypeCode = m_zoneTypeDataTable.Rows[j]["ZoneTypeCode"].ToString();
                        if (string.CompareOrdinal(zoneTypeCode, nextZoneTypeCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemZoneTypeAlreadyAdded", MessageBoxButtons.OK, zoneTypeCode);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same pairwise rule as CheckZoneTypeData, keyed on UDFName. The first duplicate
        /// name is shown and the method returns false; blank names never match.
        /// </summary>
        private bool CheckUdfItemData()
        {
            int count = m_udfAvailabilitiesDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string udfCode = m_udfAvailabilitiesDataTable.Rows[i]["UDFName"].ToString();
                if (!string.IsNullOrEmpty(udfCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextUdfCode = m_udfAvailabilitiesDataTable.Rows[j]["UDFName"].ToString();
                        if (string.CompareOrdinal(udfCode, nextUdfCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UdfFieldAlreadyAdded", MessageBoxButtons.OK, udfCode);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Duplicates are rows with the same CountryCode and CardCode, both compared ordinally.
        /// Example: (DE, C001) and (DE, C001) fail with 'DE - C001', while (DE, C001) and (FR,
        /// C001) pass.
        /// </summary>
        private bool CheckShelfLifeData()
        {
            int count = m_shelfLifeDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string countryCode = m_shelfLifeDataTable.Rows[i]["CountryCode"].ToString();
                string cardCode = m_shelfLifeDataTable.Rows[i]["CardCode"].ToString();
                for (int j = i + 1; j < count; j++)
                {
                    // This test depends only on row i, so a row with an empty card code is never
                    // compared. Rows that share a country and both have an empty card code
                    // therefore pass.
                    if (!string.IsNullOrEmpty(cardCode))
                    {
                        string nextCountryCode = m_shelfLifeDataTable.Rows[j]["CountryCode"].ToString();
                        string nextCardCode = m_shelfLifeDataTable.Rows[j]["CardCode"].ToString();
                        if (string.CompareOrdinal(countryCode, nextCountryCode) == 0 && string.CompareOrdinal(cardCode, nextCardCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ShelfLifeBusinessPartnerAlreadyAdded", MessageBoxButtons.OK, countryCode + " - " + cardCode);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether minimum stock data is valid and can be accepted.
        /// Checks that there are no duplicate entries for same warehouse and business partner combinations.
        /// </summary>
        /// <returns>True if minimum stock data can be accepted, otherwise false.</returns>
        private bool CheckMinimumStock()
        {
            // The key is warehouse code plus card code, and rows with an empty card code are
            // skipped as in CheckShelfLifeData. Example: (W1, C1) twice fails with 'W1 - C1',
            // while (W1, C1) and (W2, C1) pass.
            int count = m_minimumStockDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string whsCode = m_minimumStockDataTable.Rows[i]["SboWhsCode"].ToString();
                string cardCode = m_minimumStockDataTable.Rows[i]["CardCode"].ToString();
                for (int j = i + 1; j < count; j++)
                {
                    if (!string.IsNullOrEmpty(cardCode))
                    {
                        string nextWhsCode = m_minimumStockDataTable.Rows[j]["SboWhsCode"].ToString();
                        string nextCardCode = m_minimumStockDataTable.Rows[j]["CardCode"].ToString();
                        if (string.CompareOrdinal(whsCode, nextWhsCode) == 0 && string.CompareOrdinal(cardCode, nextCardCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ShelfLifeBusinessPartnerAlreadyAdded", MessageBoxButtons.OK, whsCode + " - " + cardCode);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same pairwise duplicate check as CheckZoneTypeData on PackagingTypeCode.
        /// CheckPackagingTypes(dbConn) runs only when no duplicate was found, and its result
        /// becomes this method's result.
        /// </summary>
        private bool CheckPackagingTypeData(TordeniaDbConnection dbConn)
        {
            int count = m_packagingTypeDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string packagingTypeCode = m_packagingTypeDataTable.Rows[i]["PackagingTypeCode"].ToString();
                if (!string.IsNullOrEmpty(packagingTypeCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextPackagingTypeCode = m_packagingTypeDataTable.Rows[j]["PackagingTypeCode"].ToString();
                        if (string.CompareOrdinal(packagingTypeCode, nextPackagingTypeCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemPackagingTypeAlreadyAdded", MessageBoxButtons.OK, packagingTypeCode);
                            return false;
                        }
                    }
                }
            }

            return CheckPackagingTypes(dbConn);
        }

        /// <summary>
        /// Runs the duplicate check on BatchAttributeCode, then CheckBatchAttributes(dbConn) only
        /// if no duplicate was found.
        /// </summary>
        private bool CheckBatchAttributesData(TordeniaDbConnection dbConn)
        {
            int count = m_batchAttributeDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string batchAttributeCode = m_batchAttributeDataTable.Rows[i]["BatchAttributeCode"].ToString();
                if (!string.IsNullOrEmpty(batchAttributeCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextBatchAttributeCode = m_batchAttributeDataTable.Rows[j]["BatchAttributeCode"].ToString();
                        if (string.CompareOrdinal(batchAttributeCode, nextBatchAttributeCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemBatchAttributesAlreadyAdded", MessageBoxButtons.OK, batchAttributeCode);
                            return false;
                        }
                    }
                }
            }

            return CheckBatchAttributes(dbConn);
        }

        /// <summary>
        /// Runs the duplicate check on AllergenCode, then CheckAllergens(dbConn) only if no
        /// duplicate was found.
        /// </summary>
        private bool CheckAllergensData(TordeniaDbConnection dbConn)
        {
            int count = m_allergenDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string allergenCode = m_allergenDataTable.Rows[i]["AllergenCode"].ToString();
                if (!string.IsNullOrEmpty(allergenCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextAllergenCode = m_allergenDataTable.Rows[j]["AllergenCode"].ToString();
                        if (string.CompareOrdinal(allergenCode, nextAllergenCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemAllergensAlreadyAdded", MessageBoxButtons.OK, allergenCode);
                            return false;
                        }
                    }
                }
            }

            return CheckAllergens(dbConn);
        }

        /// <summary>
        /// Allows at most one default location line for each warehouse code. Lines with no
        /// warehouse are ignored. CheckTordeniaWarehouseDefaultLocation then does further checks.
        /// </summary>
        private bool CheckTordeniaWarehouseDefaultLocationData(TordeniaDbConnection dbConn)
        {
            int count = m_warehouseDefaultLocationDataTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                string whsCode = m_warehouseDefaultLocationDataTable.Rows[i]["TordeniaWhsCode"].ToString();
                if (!string.IsNullOrEmpty(whsCode))
                {
                    for (int j = i + 1; j < count; j++)
                    {
                        string nextWhsCode = m_warehouseDefaultLocationDataTable.Rows[j]["TordeniaWhsCode"].ToString();
                        // The comparison is ordinal, so warehouse codes that differ only in letter
                        // case count as different warehouses.
                        if (string.CompareOrdinal(whsCode, nextWhsCode) == 0)
                        {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.WarehouseDefaultLocationDataAlreadyAdded", MessageBoxButtons.OK, whsCode);
                            return false;
                        }
                    }
                }
            }

            return CheckTordeniaWarehouseDefaultLocation(dbConn);
        }

        /// <summary>
        /// Returns true when the item is invalid, which is the reverse of the other checks. Catch
        /// weight comes from U_TORDENIA_ICAW being 'Y' in row 0 of the item data source. Example:
        /// with ICAW 'Y' and checkbox TORDENIA_0212 checked, the message is shown and the method
        /// returns true. With ICAW 'N' it returns false whatever else is set.
        /// </summary>
        private bool CheckItemHasSerialNumberAndCatchWeight()
        {
            bool isItemCatchWeight = m_itemDBDataSource.GetValue("U_TORDENIA_ICAW", 0) == "Y";
            // SelectedValue is compared with the enum's integer value as text, so the combo must
            // hold numeric strings for this to match.
            bool isItemSerial = m_cmbManageItemBy.SelectedValue == ((int)ItemManageBy.Serial).ToString(); 
            bool isItemBatch = Controls.Get<SboCheckBox>("TORDENIA_0212").Checked;
            if ((isItemSerial || isItemBatch) && isItemCatchWeight)
            {
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.ItemNotAllowedWithSerialAndCatchWeight", MessageBoxButtons.OK);
                return true;
            }

            return false;
        }
        
        #endregion //Help methods

        #region Matrix control creation

        /// <summary>
        /// Creates a business-partner choose-from-list limited to CardType 'C', fetches the matrix
        /// and hooks its ChooseFromList, Click and Validate handlers. It then caches five column
        /// references and hooks the delete button. The list goes into m_cardCodeChooseFromList,
        /// which AddMinimumStockMatrix also assigns, so the field holds whichever list was created
        /// later.
        /// </summary>
        private void AddShelfLifeMatrix()
        {            
            m_cardCodeChooseFromList = ChooseFromLists.Add("TORDENIA_00008", SboBusinessObjectType.BusinessPartner);
            m_cardCodeChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");

            m_shelfLifeMatrix = Controls.Get<SboMatrix>("TORDENIA_00003");
            m_shelfLifeMatrix.ChooseFromList += m_shelfLifeMatrix_ChooseFromList;
            m_shelfLifeMatrix.Click += m_shelfLifeMatrix_Click;
            m_shelfLifeMatrix.Validate += m_shelfLifeMatrix_Validate;
            
            m_shelfLifeMatrixInternalKeyColumn = m_shelfLifeMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_00009");
            m_shelfLifeMatrixCountryCodeColumn = m_shelfLifeMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_00008");
            m_shelfLifeMatrixCardCodeColumn = m_shelfLifeMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_00005");
            m_shelfLifeMatrixCardNameColumn = m_shelfLifeMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_00006");
            m_shelfLifeMatrixShelfLifeColumn = m_shelfLifeMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_00007");
            m_deleteButtonShelfLife = Controls.Get<SboButton>("TORDENIA_00009");

            m_deleteButtonShelfLife.Click += m_deleteButton_Click;
        }

        /// <summary>
        /// Follows the same pattern for quality status, but the partner list is limited to CardType
        /// 'S' and only the card code column is cached.
        /// </summary>
        private void AddQualityStatusMatrix()
        {
            m_supplierChooseFromList = ChooseFromLists.Add("TORDENIA_Q_008", SboBusinessObjectType.BusinessPartner);
            m_supplierChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "S");
            m_qualityStatusMatrix = Controls.Get<SboMatrix>("TORDENIA_Q_003");
            m_qualityStatusMatrix.ChooseFromList += m_qualityStatusMatrix_ChooseFromList;
            m_qualityStatusMatrix.Click += m_qualityStatusMatrix_Click;
            m_qualityStatusMatrix.Validate += m_qualityStatusMatrix_Validate;

            m_qualityStatusMatrixCardCodeColumn = m_qualityStatusMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_Q_005");
            m_deleteButtonQualityStatus = Controls.Get<SboButton>("TORDENIA_Q_009");
            m_deleteButtonQualityStatus.Click += m_deleteButtonQualityStatus_Click;
        }

        /// <summary>
        /// Creates a customer list (CardType 'C') and a warehouse list, hooks the matrix events,
        /// caches the card code and warehouse columns and hooks the delete button.
        /// </summary>
        private void AddMinimumStockMatrix()
        {
            m_cardCodeChooseFromList = ChooseFromLists.Add("TORDENIA_00293", SboBusinessObjectType.BusinessPartner);
            m_cardCodeChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");
            m_whsCodeChooseFromList = ChooseFromLists.Add("TORDENIA_00296", SboBusinessObjectType.Warehouses);
            // The warehouse picker lists only warehouses whose U_TORDENIA_IMBP flag is "Y".
            m_whsCodeChooseFromList.Conditions.Add("U_TORDENIA_IMBP", SboConditionOperation.Equal, "Y");

            m_minimumStockMatrix = Controls.Get<SboMatrix>("TORDENIA_00287");
            m_minimumStockMatrix.ChooseFromList += m_minimumStockMatrix_ChooseFromList;
            m_minimumStockMatrix.Click += m_minimumStockMatrix_Click;
            m_minimumStockMatrix.Validate += m_minimumStockMatrix_Validate;
            
            m_minimumStockMatrixCardCodeColumn = m_minimumStockMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_00289");
            m_minimumStockMatrixWhsColumn = m_minimumStockMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_00291");
            m_deleteButtonMinimumStock = Controls.Get<SboButton>("TORDENIA_00294");
            m_deleteButtonMinimumStock.Click += m_deleteButtonMinimumStock_Click;
        }

        /// <summary>
        /// Builds a static text description placed 10 to the right of left, 390 wide and 14 high,
        /// shown on a single pane. It is passed to the screen localizer with its key before it is
        /// returned.
        /// </summary>
        private SboXmlFormItem AddStaticText(SboXmlFormItemAction formItemAction, string uidStaticText, int left, int top,
            string defaultCaption, string localizationKey, int paneLevel)
        {
            var staticText = new SboXmlFormItem(formItemAction)
            {
                Type = (int)SboControlType.StaticText,
                Uid = uidStaticText,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int)BoYesNoEnum.tYES,
                Left = left + 10,
                Top = top,
                Width = 390,
                Height = 14,
                Specific = new SboXmlFormItemSpecific { Caption = defaultCaption },
                LocalizationKey = localizationKey,
            };

            Parent.ScreenLocalizer.LocalizeObject(staticText);
            return staticText;
        }

        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, string uidStaticText, string uidEditField,
            string tableName, string columnAlias, int left, int top, string defaultCaption,
            string localizationKey, int paneLevel)
        {
            // Supplies the default layout: the edit starts 225 to the right of left and is 175
            // wide. With left 0, the label spans 10 to 225 and the edit spans 225 to 400.
            return AddStaticTextAndEditField(formItemAction, controlType, uidStaticText, uidEditField,
            tableName, columnAlias, left, top, 225, 175,
            defaultCaption, localizationKey, paneLevel);
        }

        /// <summary>
        /// Adds a static text and an edit text or a combo box corresponding to it to the form.
        /// </summary>
        /// <param name="uidStaticText">The static text's unique ID.</param>
        /// <param name="uidEditField">The edit text's unique ID.</param>
        /// <param name="tableName">Edit text's DB table.</param>
        /// <param name="columnAlias">Edit text's DB column.</param>
        /// <param name="left">The static text's left position.</param>
        /// <param name="top">The static text's top position.</param>
        /// <param name="defaultCaption">The static text's default caption.</param>
        /// <param name="localizationKey">The static text's localization key.</param>
        /// <param name="paneLevel">The pane on which the items are shown.</param>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, string uidStaticText, string uidEditField,
            string tableName, string columnAlias, int left, int top,
            int leftEdit, int widthEdit, string defaultCaption,
            string localizationKey, int paneLevel, int staticTextTop = 0)
        {
            // The edit is placed at left + leftEdit. The label starts at left + 10 with width
            // leftEdit - 10, so it ends exactly where the edit begins.
            var editField = new SboXmlFormItem(formItemAction)
            {
                Type = (int)controlType,
                Uid = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int)BoYesNoEnum.tYES,
                Left = left + leftEdit,
                Top = top,
                Width = widthEdit,
                Height = 14,
            };
            // The edit is data bound to tableName and columnAlias, with AffectsFormMode set.
            editField.Specific = new SboXmlFormItemSpecific { AffectsFormMode = (int)BoYesNoEnum.tYES, DataBind = new SboXmlDataBind { DataBound = (int)BoYesNoEnum.tYES, Table = tableName, Alias = columnAlias } };

            // LinkTo ties the label to the edit field's Uid. A staticTextTop of 0 means the label
            // uses top, so this parameter cannot place a label at exactly 0.
            var staticText = new SboXmlFormItem(formItemAction)
            {
                Type = (int)SboControlType.StaticText,
                Uid = uidStaticText,
                LinkTo = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int)BoYesNoEnum.tYES,
                Left = left + 10,
                Top = staticTextTop == 0 ? top : staticTextTop,
                Height = 14,
                Width = leftEdit - 10,
                Specific = new SboXmlFormItemSpecific { Caption = defaultCaption },
                LocalizationKey = localizationKey,
            };

            Parent.ScreenLocalizer.LocalizeObject(staticText);

            // Only the edit field is returned; the label is only handed to the localizer.
            return editField;
        }

        private SboXmlFormItem AddButton(SboXmlFormItemAction formItemAction, SboControlType controlType, string uniqueID, int left, int top, int width, int height, string defaultCaption,
            string localizationKey, int paneLevel)
        {
            // Uses the same placement rule as the static text (10 to the right of left), with the
            // size given by the caller; the caption is localized before the button is returned.
            var button = new SboXmlFormItem(formItemAction)
            {
                Type = (int)controlType,
                Uid = uniqueID,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = (int)BoYesNoEnum.tYES,
                Left = left + 10,
                Top = top,
                Height = height,
                Width = width,
                Specific = new SboXmlFormItemSpecific { Caption = defaultCaption },
                LocalizationKey = localizationKey,
            };

            Parent.ScreenLocalizer.LocalizeObject(button);

            return button;
        }

        #endregion //Matrix control creation

        #region Refresh Matrix

        private void RefreshZoneTypeData()
        {
            // Clearing first and then loading redraws the matrix from its bound data source
            // instead of adding to what is shown.
            m_zoneTypeMatrix.Clear();
            m_zoneTypeMatrix.LoadFromDataSource();
        }

        private void RefreshTordeniaWarehouseDefaultLocationData()
        {
            m_warehouseDefaultLocationMatrix.Clear();
            m_warehouseDefaultLocationMatrix.LoadFromDataSource();
        }

        private void RefreshUdfAvailabilitiesData()
        {
            m_udfAvailabilitiesMatrix.Clear();
            m_udfAvailabilitiesMatrix.LoadFromDataSource();
        }

        private void RefreshPackagingTypeData()
        {
            m_packagingTypeMatrix.Clear();
            m_packagingTypeMatrix.LoadFromDataSource();
            // Editability is switched back on each time, so an earlier lock is lifted when
            // UgpEntry no longer meets the condition below.
            m_packagingTypeMatrixPackagingTypeCodeColumn.Editable = true;
            m_packagingTypeMatrixQuantityColumn.Editable = true;
            m_deleteButtonPackagingType.Enabled = true;

            int ugpEntry; 
            // Packaging lines are locked when UgpEntry parses as an integer other than -1.
            // Example: '-1' or a non-numeric value leaves them editable, while '4' locks both
            // columns and the delete button.
            if (int.TryParse(m_itemDBDataSource.GetValue("UgpEntry", 0), out ugpEntry) && ugpEntry != -1)
            {
                m_packagingTypeMatrixPackagingTypeCodeColumn.Editable = false;
                m_packagingTypeMatrixQuantityColumn.Editable = false; 
                m_deleteButtonPackagingType.Enabled = false;
            }
        }

        private void RefreshBatchAttributeData()
        {
            m_batchAttributeMatrix.Clear();
            m_batchAttributeMatrix.LoadFromDataSource();
        }

        private void RefreshAllergenData()
        {
            m_allergenMatrix.Clear();
            m_allergenMatrix.LoadFromDataSource();
        }
        #endregion //Refresh Matrix

        #region Matrix Events

        /// <summary>
        /// DeleteButton event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void m_deleteButtonDefaultWarehouseLocation_Click(object sender, SboButtonEventArgs e)
        {
            // Only the first selected row is handled; a negative index means nothing is done.
            int rowIndex = m_warehouseDefaultLocationMatrix.GetFirstSelectedMatrixRow();
            if (rowIndex >= 0)
            {
                // The Freezer is disposed at the end of the block even if a step inside throws.
                using (new Freezer(this))
                {
                    SboDataTableRow deletedRow = m_warehouseDefaultLocationDataTable.Rows[rowIndex];
                    // The code is read before Remove because the row is gone afterwards and the
                    // code is needed to find the business object.
                    var tordeniaWhsCode = deletedRow["TordeniaWhsCode"].ToString();
                    // A row with an empty code is left in place, so the button does nothing for
                    // it.
                    if (!string.IsNullOrEmpty(tordeniaWhsCode))
                    {
                        deletedRow.Remove();

                        // A null result means no loaded business object matches, so only the grid
                        // row goes. Otherwise the object moves from the live list to the deleted
                        // collection, keyed by InternalKey.
                        TordeniaItemWarehouseDefaultLocation defaultLocationLine = GetTordeniaWarehouseDefaultLocationByWarehouseCode(tordeniaWhsCode);
                        if (defaultLocationLine != null)
                        {
                            m_itemTordeniaWarehouseDefaultLocationBOs.Remove(defaultLocationLine);
                            m_deletedItemTordeniaWarehouseDefaultLocations.Add(defaultLocationLine.InternalKey, defaultLocationLine);
                        }
                        // The changed flag, the matrix reload and Update mode follow every
                        // removal, whether or not a business object was found.
                        m_itemTordeniaWarehouseDefaultLocationChanged = true;
                        RefreshTordeniaWarehouseDefaultLocationData();
                        FormMode = SboFormMode.Update;

                    }
                }
            }
        }

        /// <summary>
        /// Delete Udf line button click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void m_deleteButtonUdf_Click(object sender, SboButtonEventArgs e)
        {
            // Follows the same steps as the warehouse default location delete, keyed by UDFName
            // and using the UDF availability list and deleted collection.
            int rowIndex = m_udfAvailabilitiesMatrix.GetFirstSelectedMatrixRow();
            if (rowIndex >= 0)
            {
                using (new Freezer(this))
                {
                    SboDataTableRow deletedRow = m_udfAvailabilitiesDataTable.Rows[rowIndex];
                    var udfField = deletedRow["UDFName"].ToString();
                    if (!string.IsNullOrEmpty(udfField))
                    {
                        deletedRow.Remove();

                        TordeniaItemUdfAvailability defaultLocationLine = GetUdfAvailabilityByUdfName(udfField);
                        if (defaultLocationLine != null)
                        {
                            m_itemUdfAvailabilityBOs.Remove(defaultLocationLine);
                            m_deletedItemUdfAvailabilities.Add(defaultLocationLine.InternalKey, defaultLocationLine);
                        }
                        m_itemUdfAvailabilityChanged = true;
                        RefreshUdfAvailabilitiesData();
                        FormMode = SboFormMode.Update;

                    }
                }
            }
        }

        /// <summary>
        /// DeleteButton event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void m_deleteButtonZoneType_Click(object sender, SboButtonEventArgs e)
        {
            // Follows the same steps as the warehouse default location delete, keyed by
            // ZoneTypeCode.
            int rowIndex = m_zoneTypeMatrix.GetFirstSelectedMatrixRow();
            if (rowIndex >= 0)
            {
                using (new Freezer(this))
                {
                    SboDataTableRow deletedRow = m_zoneTypeDataTable.Rows[rowIndex];
                    var zoneTypeCode = deletedRow["ZoneTypeCode"].ToString();
                    if (!string.IsNullOrEmpty(zoneTypeCode))
                    {
                        deletedRow.Remove();

                        TordeniaItemZoneType zoneTypeLine = GetItemZoneTypeByZoneTypeCode(zoneTypeCode);
                        if (zoneTypeLine != null)
                        {
                            m_itemZoneTypeBOs.Remove(zoneTypeLine);
                            m_deletedItemZoneTypes.Add(zoneTypeLine.InternalKey, zoneTypeLine);
                        }
                        m_itemZoneTypeChanged = true;
                        RefreshZoneTypeData();
                        FormMode = SboFormMode.Update;

                    }
                }
            }
        }

        /// <summary>
        /// DeleteButton event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void m_deleteButtonPackagingType_Click(object sender, SboButtonEventArgs e)
        {
            // Follows the same steps as the other deletes, keyed by PackagingTypeCode.
            int rowIndex = m_packagingTypeMatrix.GetFirstSelectedMatrixRow();
            if (rowIndex >= 0)
            {
                using (new Freezer(this))
                {
                    SboDataTableRow deletedRow = m_packagingTypeDataTable.Rows[rowIndex];
                    var packagingTypeCode = deletedRow["PackagingTypeCode"].ToString();
                    if (!string.IsNullOrEmpty(packagingTypeCode))
                    {
                        deletedRow.Remove();

                        TordeniaItemPackagingType packagingTypeLine = GetItemPackagingTypeByPackagingTypeCode(packagingTypeCode);
                        if (packagingTypeLine != null)
                        {
                            m_itemPackagingTypeBOs.Remove(packagingTypeLine);
                            m_deletedItemPackagingTypes.Add(packagingTypeLine.InternalKey, packagingTypeLine);
                        }
                        m_itemPackagingTypeChanged = true;
                        // RefreshPackagingTypeData also reapplies the UgpEntry lock after the
                        // reload.
                        RefreshPackagingTypeData();
                        FormMode = SboFormMode.Update;

                    }
                }
            }
        }

        /// <summary>
        /// DeleteButton event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void m_deleteButtonBatchAttribute_Click(object sender, SboButtonEventArgs e)
        {
            // Follows the same steps as the other deletes, keyed by BatchAttributeCode.
            int rowIndex = m_batchAttributeMatrix.GetFirstSelectedMatrixRow();
            if (rowIndex >= 0)
            {
                using (new Freezer(this))
                {
                    SboDataTableRow deletedRow = m_batchAttributeDataTable.Rows[rowIndex];
                    var batchAttributeCode = deletedRow["BatchAttributeCode"].ToString();
                    if (!string.IsNullOrEmpty(batchAttributeCode))
                    {
                        deletedRow.Remove();

                        TordeniaItemBatchAttribute batchAttributeLine = GetItemBatchAttributeByBatchAttributeCode(batchAttributeCode);
                        if (batchAttributeLine != null)
                        {
                            m_itemBatchAttributeBOs.Remove(batchAttributeLine);
                            m_deletedItemBatchAttributes.Add(batchAttributeLine.InternalKey, batchAttributeLine);
                        }
                        m_itemBatchAttributeChanged = true;
                        RefreshBatchAttributeData();
                        FormMode = SboFormMode.Update;

                    }
                }
            }
        }

        #endregion //Matrix Events
    }
}

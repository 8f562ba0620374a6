/*
 * Handles the price section of the item master data form. Handlers react to option buttons, check
 * boxes, the supplier combo, quantity edits and date fields, and the form overrides reload or save
 * purchase prices through the load, add and update events. The handlers share three pieces of
 * state. m_lockPrices is raised while prices or defaults are rewritten so that handlers checking
 * it skip. m_listOfPurchasePrices maps a vendor code to that supplier's price collection.
 * m_lockForAddSuppliers silences the supplier combo handler. Supplier changes run in two phases:
 * before the action, prices are stored for the current combo value; after it, the new supplier's
 * prices are loaded. The remaining helpers lay out label and field pairs, either as live controls
 * or as XML form items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        #region EventHandlers
        /// <summary>
        /// Acts only after the click. If global default mode is on and a supplier is chosen, every
        /// price of every other vendor loses its IsDefault flag. The clicked button's UniqueID then
        /// goes to UpdateDefaultData.
        /// </summary>
        private void radio_Click(object sender, SboOptionButtonEventArgs e)
        {
            if (sender is SboOptionButton && !e.BeforeAction)
            {
                try
                {
                    // Raised before any defaults change so that txtQuantity_Validate and
                    // m_dt_Event skip while this runs. The finally block lowers it even if
                    // UpdateDefaultData throws.
                    m_lockPrices = true;
                    //if this is the global default and at least one supplier is selected
                    if (m_useGlobalDefault && m_listOfPurchasePrices != null && m_cmbSupplier.Selected != null
                        && !string.IsNullOrEmpty(m_cmbSupplier.Selected.Value))
                    {
                        //deslect all other suppliers
                        foreach (string otherVendorCode in m_listOfPurchasePrices.Keys)
                        {
                            // Vendors are matched by code string, so the current supplier's own
                            // prices are not changed in this loop and are left to
                            // UpdateDefaultData.
                            if (otherVendorCode != m_cmbSupplier.Selected.Value)
                            {
                                foreach (TordeniaPurchasePricesSELNERIO otherPrice in m_listOfPurchasePrices[otherVendorCode])
                                {
                                    if (otherPrice.IsDefault)
                                    {
                                        otherPrice.IsDefault = false;
                                    }
                                }
                            }
                        }
                    }
                    UpdateDefaultData(((SboControl)sender).UniqueID);
                }
                finally
                {
                    m_lockPrices = false;
                }
            }
        }

        /// <summary>
        /// Copies one price row's ten values (costs, gross, landed, net, period, quantity discount,
        /// transport) into the matching default fields. It runs only after the click and only when
        /// the box ends up checked, so unchecking changes nothing. An ID outside the five cases
        /// also changes nothing.
        /// </summary>
        private void chb_Click(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction && sender is SboCheckBox && ((SboCheckBox)sender).Checked)
            {
                switch (((SboControl)sender).UniqueID)
                {
                    // The check box IDs step by 11 for each row: 025 for row 1, 036 for row 2,
                    // 047, 058 and 069 for row 5.
                    case "TORDENIA_M_025":
                        m_txtDefaultCosts.Value = m_txt1Costs.Value;
                        m_txtDefaultGrossPurchasePrice.Value = m_txt1GrossPurchasePrice.Value;
                        m_txtDefaultLandedCost.Value = m_txt1LandedCost.Value;
                        m_txtDefaultNetPurchasePrice.Value = m_txt1NetPurchasePrice.Value;
                        m_txtDefaultPeriodFrom.Value = m_txt1PeriodFrom.Value;
                        m_txtDefaultPeriodTo.Value = m_txt1PeriodTo.Value;
                        m_txtDefaultQtyDiscountCost.Value = m_txt1QtyDiscountCost.Value;
                        m_txtDefaultQtyDiscountDiscount.Value = m_txt1QtyDiscountDiscount.Value;
                        m_txtDefaultQtyDiscountQuantity.Value = m_txt1QtyDiscountQuantity.Value;
                        m_txtDefaultTransport.Value = m_txt1Transport.Value;
                        break;
                    case "TORDENIA_M_036":
                        m_txtDefaultCosts.Value = m_txt2Costs.Value;
                        m_txtDefaultGrossPurchasePrice.Value = m_txt2GrossPurchasePrice.Value;
                        m_txtDefaultLandedCost.Value = m_txt2LandedCost.Value;
                        m_txtDefaultNetPurchasePrice.Value = m_txt2NetPurchasePrice.Value;
                        m_txtDefaultPeriodFrom.Value = m_txt2PeriodFrom.Value;
                        m_txtDefaultPeriodTo.Value = m_txt2PeriodTo.Value;
                        m_txtDefaultQtyDiscountCost.Value = m_txt2QtyDiscountCost.Value;
                        m_txtDefaultQtyDiscountDiscount.Value = m_txt2QtyDiscountDiscount.Value;
                        m_txtDefaultQtyDiscountQuantity.Value = m_txt2QtyDiscountQuantity.Value;
                        m_txtDefaultTransport.Value = m_txt2Transport.Value;
                        break;
                    case "TORDENIA_M_047":
                        m_txtDefaultCosts.Value = m_txt3Costs.Value;
                        m_txtDefaultGrossPurchasePrice.Value = m_txt3GrossPurchasePrice.Value;
                        m_txtDefaultLandedCost.Value = m_txt3LandedCost.Value;
                        m_txtDefaultNetPurchasePrice.Value = m_txt3NetPurchasePrice.Value;
                        m_txtDefaultPeriodFrom.Value = m_txt3PeriodFrom.Value;
                        m_txtDefaultPeriodTo.Value = m_txt3PeriodTo.Value;
                        m_txtDefaultQtyDiscountCost.Value = m_txt3QtyDiscountCost.Value;
                        m_txtDefaultQtyDiscountDiscount.Value = m_txt3QtyDiscountDiscount.Value;
                        m_txtDefaultQtyDiscountQuantity.Value = m_txt3QtyDiscountQuantity.Value;
                        m_txtDefaultTransport.Value = m_txt3Transport.Value;
                        break;
                    case "TORDENIA_M_058":
                        m_txtDefaultCosts.Value = m_txt4Costs.Value;
                        m_txtDefaultGrossPurchasePrice.Value = m_txt4GrossPurchasePrice.Value;
                        m_txtDefaultLandedCost.Value = m_txt4LandedCost.Value;
                        m_txtDefaultNetPurchasePrice.Value = m_txt4NetPurchasePrice.Value;
                        m_txtDefaultPeriodFrom.Value = m_txt4PeriodFrom.Value;
                        m_txtDefaultPeriodTo.Value = m_txt4PeriodTo.Value;
                        m_txtDefaultQtyDiscountCost.Value = m_txt4QtyDiscountCost.Value;
                        m_txtDefaultQtyDiscountDiscount.Value = m_txt4QtyDiscountDiscount.Value;
                        m_txtDefaultQtyDiscountQuantity.Value = m_txt4QtyDiscountQuantity.Value;
                        m_txtDefaultTransport.Value = m_txt4Transport.Value;
                        break;
                    case "TORDENIA_M_069":
                        m_txtDefaultCosts.Value = m_txt5Costs.Value;
                        m_txtDefaultGrossPurchasePrice.Value = m_txt5GrossPurchasePrice.Value;
                        m_txtDefaultLandedCost.Value = m_txt5LandedCost.Value;
                        m_txtDefaultNetPurchasePrice.Value = m_txt5NetPurchasePrice.Value;
                        m_txtDefaultPeriodFrom.Value = m_txt5PeriodFrom.Value;
                        m_txtDefaultPeriodTo.Value = m_txt5PeriodTo.Value;
                        m_txtDefaultQtyDiscountCost.Value = m_txt5QtyDiscountCost.Value;
                        m_txtDefaultQtyDiscountDiscount.Value = m_txt5QtyDiscountDiscount.Value;
                        m_txtDefaultQtyDiscountQuantity.Value = m_txt5QtyDiscountQuantity.Value;
                        m_txtDefaultTransport.Value = m_txt5Transport.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// While m_lockForAddSuppliers is true, both phases are skipped and the combo changes
        /// without touching the price list.
        /// </summary>
        private void m_cmbSupplier_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!m_lockForAddSuppliers)
            {
                // Before the action, prices are stored for whatever value the combo reports at
                // that moment. An empty or missing value stores nothing.
                if (e.BeforeAction && m_cmbSupplier.Selected != null && !string.IsNullOrEmpty(m_cmbSupplier.Selected.Value))
                {
                    AddUpdatePricesInList(m_cmbSupplier.Selected.Value);
                }
                // After the action, the prices for the now selected supplier are loaded or
                // cleared.
                if (!e.BeforeAction)
                {
                    SupplierSelected();
                }
            }
        }

        /// <summary>
        /// Recalculates prices after a quantity field is validated, but only when no price update
        /// is already running. The lock makes this handler and any other handler that checks
        /// m_lockPrices skip while CalculatePrices runs, and finally releases it even on error.
        /// </summary>
        private void txtQuantity_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction && !m_lockPrices)
            {
                try
                {
                    m_lockPrices = true;
                    CalculatePrices();
                    // Focus is put back on the field that was validated, once the recalculation is
                    // done.
                    if (sender is SboControl)
                    {
                        this.ActiveControl = ((SboControl)sender);
                    }
                }
                finally
                {
                    m_lockPrices = false;
                }
            }
        }

        /// <summary>
        /// Runs before the action on date edit fields, unless prices are locked.
        /// </summary>
        private void m_dt_Event(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !m_lockPrices && sender is SboEditText)
            {
                SboEditText editText = (SboEditText)sender;
                if (!string.IsNullOrEmpty(editText.Value))
                {
                    SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(editText.Value));
                }
                // An empty value skips the conversion and is accepted as is. A non-empty value
                // reaches this line only if both conversions returned without throwing.
                e.ActionSucces = true;
            }
        }

        /// <summary>
        /// After a tab click, switches to the prices pane, runs DisableControls and sets the
        /// visibility of the default option buttons, all inside one Freezer scope that is disposed
        /// even on error.
        /// </summary>
        private void m_selnerioPricesTabControl_Click(object sender, ItemEventArgs e)
        {
            // This is a terrible way to handle these pages but for some reason handling the form resize didn't work
            // and the last tab button wasn't shown
            if (!e.BeforeAction)
            {
                using (new SboForm.Freezer(this))
                {
                    this.PaneLevel = Definitions.SELNERIO_PRICES_PANE_LEVEL_VALUE;
                    this.DisableControls();
                    // m_cbDefaultHidden is in m_listIsDefault but is compared by reference and
                    // kept hidden, while every other button in the list is shown.
                    foreach (SboOptionButton radioButton in m_listIsDefault)
                    {
                        if (radioButton != m_cbDefaultHidden)
                        {
                            radioButton.Visible = true;
                        }
                        else
                        {
                            radioButton.Visible = false;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Shortcut for the overload below, with extraLeft set to 0.
        /// </summary>
        private void AddStaticTextAndEditField<T>(out SboStaticText staticText, out T editField, string uniqueIDStaticText, string uniqueIDEditField,
            string tableName,
            string columnName, int top, string defaultCaption, string localizationKey, int paneLevel) where T : SboControl, new()
        {
            AddStaticTextAndEditField(out staticText, out editField, uniqueIDStaticText, uniqueIDEditField, tableName, columnName, top, defaultCaption, localizationKey, paneLevel, 0);
        }

        /// <summary>
        /// extraLeft is added to both the label and the field position. For example, 20 moves both
        /// 20 units right and keeps the gap between them.
        /// </summary>
        private void AddStaticTextAndEditField<T>(out SboStaticText staticText, out T editField, string uniqueIDStaticText, string uniqueIDEditField,
            string tableName,
            string columnName, int top, string defaultCaption, string localizationKey, int paneLevel, int extraLeft) where T : SboControl, new()
        {
            // Same layout as the XML variant below: label at LEFT_STATIC_TEXT, edit field at LEFT_EDIT_FIELD, both moved by extraLeft.
            AddStaticTextAndEditField(out staticText, out editField, uniqueIDStaticText, uniqueIDEditField, tableName, columnName,
                Definitions.LEFT_STATIC_TEXT + extraLeft, top, Definitions.LEFT_EDIT_FIELD + extraLeft, Definitions.WIDTH_EDIT_FIELD, defaultCaption, localizationKey, paneLevel);
        }

        private void AddEditField<T>(out T editField, string uidEditField, string tableName, string columnAlias, int left, int top, int widthEdit, int paneLevel) where T : SboControl, new()
        {
            // The control counterpart of the XML AddEditField below: width 150 plus widthEdit, and an empty table name leaves the form mode unaffected.
            editField = Controls.Add<T>(uidEditField);
            // Position and size are set before binding. The four conditional casts bind the field
            // only if T is one of those control types; any other T is placed but left unbound.
            editField.Left = left;
            editField.Top = top;
            // widthEdit is extra width on top of the standard width: 0 gives WIDTH_EDIT_FIELD, and
            // 30 gives WIDTH_EDIT_FIELD + 30.
            editField.Width = Definitions.WIDTH_EDIT_FIELD + widthEdit;
            editField.Height = Definitions.HEIGHT_EDIT_FIELD;
            editField.AffectsFormMode = !string.IsNullOrEmpty(tableName);
            editField.PaneLevel = paneLevel;
            (editField as SboEditTextBase)?.BindToDataSource(tableName, columnAlias);
            (editField as SboOptionButton)?.BindToDataSource(tableName, columnAlias);
            (editField as SboCheckBox)?.BindToDataSource(tableName, columnAlias);
            (editField as SboComboBox)?.BindToDataSource(tableName, columnAlias);
        }

        /// <summary>
        /// Uses LEFT_EDIT_FIELD as the field offset and WIDTH_EDIT_FIELD as the full field width.
        /// </summary>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, string uidStaticText, string uidEditField, string tableName,
            string columnAlias, int left, int top, string defaultCaption, string localizationKey, int paneLevel)
        {
            return AddStaticTextAndEditField(formItemAction, controlType, uidStaticText, uidEditField, tableName, columnAlias, left, top,
                Definitions.LEFT_EDIT_FIELD, Definitions.WIDTH_EDIT_FIELD, defaultCaption, localizationKey, paneLevel);
        }

        /// <summary>
        /// Builds a bound edit item and a static text label linked to it, both on one pane, and
        /// returns only the edit item. The label is given to the screen localizer. Here widthEdit
        /// is the full field width, unlike in AddEditField.
        /// </summary>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, string uidStaticText, string uidEditField, string tableName,
            string columnAlias, int left, int top, int leftEdit, int widthEdit, string defaultCaption, string localizationKey, int paneLevel)
        {
            SboXmlFormItem editFormItem = new SboXmlFormItem(formItemAction);
            editFormItem.Type = (int)controlType;
            editFormItem.Uid = uidEditField;
            editFormItem.FromPane = paneLevel;
            editFormItem.ToPane = paneLevel;
            editFormItem.Visible = 1; // visible
            // The field starts leftEdit units to the right of left. The label spans left + 10 up
            // to that point: with left 0 and leftEdit 100, the label covers 10 to 100 at width 90,
            // and the field starts at 100.
            editFormItem.Left = left + leftEdit;
            editFormItem.Top = top;
            editFormItem.Width = widthEdit;
            editFormItem.Height = Definitions.HEIGHT_EDIT_FIELD;
            editFormItem.Specific = new SboXmlFormItemSpecific();
            // An empty table name gives AffectsFormMode 0, but DataBound is still 1, with an empty
            // Table.
            editFormItem.Specific.AffectsFormMode = string.IsNullOrEmpty(tableName) ? 0 : 1;
            editFormItem.Specific.DataBind = new SboXmlDataBind();
            editFormItem.Specific.DataBind.DataBound = 1;
            editFormItem.Specific.DataBind.Table = tableName;
            editFormItem.Specific.DataBind.Alias = columnAlias;

            SboXmlFormItem textFormItem = new SboXmlFormItem(formItemAction);
            textFormItem.Type = (int)SboControlType.StaticText;
            textFormItem.Uid = uidStaticText;
            // LinkTo ties the label to the field's UID.
            textFormItem.LinkTo = uidEditField;
            textFormItem.FromPane = paneLevel;
            textFormItem.ToPane = paneLevel;
            textFormItem.Visible = 1; // visible
            textFormItem.Left = left + 10;
            textFormItem.Top = top;
            textFormItem.Height = 14;
            textFormItem.Width = leftEdit - 10;
            textFormItem.Specific = new SboXmlFormItemSpecific();
            textFormItem.Specific.Caption = defaultCaption;
            textFormItem.LocalizationKey = localizationKey;
            base.Parent.ScreenLocalizer.LocalizeObject(textFormItem);
            return editFormItem;
        }

        /// <summary>
        /// Standalone XML edit item with no label. The width is WIDTH_EDIT_FIELD plus widthEdit, so
        /// a widthEdit of 0 gives the standard width.
        /// </summary>
        private SboXmlFormItem AddEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, string uidEditField, string tableName,
            string columnAlias, int left, int top, int widthEdit, int paneLevel)
        {
            SboXmlFormItem editFormItem = new SboXmlFormItem(formItemAction);
            editFormItem.Type = (int)controlType;
            editFormItem.Uid = uidEditField;
            editFormItem.FromPane = paneLevel;
            editFormItem.ToPane = paneLevel;
            editFormItem.Visible = 1; // visible
            editFormItem.Left = left;
            editFormItem.Top = top;
            editFormItem.Width = Definitions.WIDTH_EDIT_FIELD + widthEdit;
            editFormItem.Height = Definitions.HEIGHT_EDIT_FIELD;
            editFormItem.Specific = new SboXmlFormItemSpecific();
            editFormItem.Specific.AffectsFormMode = string.IsNullOrEmpty(tableName) ? 0 : 1;
            editFormItem.Specific.DataBind = new SboXmlDataBind();
            editFormItem.Specific.DataBind.DataBound = 1;
            editFormItem.Specific.DataBind.Table = tableName;
            editFormItem.Specific.DataBind.Alias = columnAlias;
            return editFormItem;
        }

        /// <summary>
        /// Label-only XML item with a fixed size of 150 by 14 and no LinkTo. It is returned after
        /// the localizer has received it with its LocalizationKey.
        /// </summary>
        private SboXmlFormItem AddStaticText(SboXmlFormItemAction formItemAction, string uidStaticText, int left, int top, string defaultCaption,
            string localizationKey, int paneLevel)
        {
            SboXmlFormItem textFormItem = new SboXmlFormItem(formItemAction);
            textFormItem.Type = (int)SboControlType.StaticText;
            textFormItem.Uid = uidStaticText;
            textFormItem.FromPane = paneLevel;
            textFormItem.ToPane = paneLevel;
            textFormItem.Visible = 1; // visible
            textFormItem.Left = left;
            textFormItem.Top = top;
            textFormItem.Height = 14;
            textFormItem.Width = 150;
            textFormItem.Specific = new SboXmlFormItemSpecific();
            textFormItem.Specific.Caption = defaultCaption;
            textFormItem.LocalizationKey = localizationKey;
            base.Parent.ScreenLocalizer.LocalizeObject(textFormItem);
            return textFormItem;
        }

        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            base.OnItemPressed(itemUID, beforeAction);

            // If the new button or the OK button was pressed, stop the edit mode
            // It avoids the addition of prices if the prices where cancelled.
            if (itemUID == "1" || itemUID == "26")
            {
                // Only the after-action pass disables controls, so base handling of the press has
                // already run.
                if (!beforeAction)
                {
                    this.DisableControls();
                }

            }
        }

        /// <summary>
        /// After base loading, the form is made visible and focus goes to the item code field.
        /// </summary>
        protected override void OnFormLoad(SboForm sender, CancelEventArgs e)
        {
            base.OnFormLoad(sender, e);

            this.Visible = true;

            this.ActiveControl = m_txtItemCode;
        }

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);

            // Prices are loaded only after the action, once the record itself has been loaded.
            if (!e.BeforeAction)
            {
                LoadData();
            }
        }

        protected override void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataAdd(sboForm, e);

            // After the record is added, prices are saved in one transaction. On success, controls
            // are disabled. On failure, the error is logged and shown, the event is flagged as
            // cancelled, and controls are left as they are.
            if (!e.BeforeAction)
            {
                try
                {
                    // The connection is opened inside the scope. If UpdatePrices throws, Complete
                    // is never called, so disposing the scope rolls the transaction back.
                    using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (SboConnection connection = (SboConnection)Parent.GetOpenDbConnection(typeof(SboConnection), true))
                        {
                            UpdatePrices(connection, true);
                        }

                        // The connection is disposed before Complete, so the scope is only marked
                        // complete after every price write has returned.
                        transactionScope.Complete();
                    }

                    this.DisableControls();
                }
                catch (Exception ex)
                {
                    s_log.Error("Error when processing a form data event.", ex);
                    Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UpdateError", System.Windows.Forms.MessageBoxButtons.OK, ex.Message);
                    // Setting Cancel here reports the failure back through the event arguments
                    // after the add itself has happened.
                    e.Cancel = true;
                }
            }
        }

        protected override void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataUpdate(sboForm, e);

            // The before-action pass returns at once, so saving happens only after the update.
            if (e.BeforeAction)
            {
                return;
            }

            try
            {
                // Same transaction pattern as OnDataAdd: a throw in UpdatePrices skips Complete
                // and the scope rolls back. Unlike the add path, controls are not disabled after
                // success.
                using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection connection = (SboConnection)Parent.GetOpenDbConnection(typeof(SboConnection), true))
                    {
                        UpdatePrices(connection, true);
                    }

                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error when processing a form data event.", ex);
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ItemMasterDataForm.Messages.UpdateError", System.Windows.Forms.MessageBoxButtons.OK, ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After Add is pressed, the supplier currency, supplier combo and price controls are
        /// cleared, and a new, empty dictionary replaces the price list, so no price entries from
        /// the previously shown item remain.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction)
        {
            base.OnAddPressed(beforeAction);

            if (!beforeAction)
            {
                using (new Fensanix.Foundation.SboGui.SboForm.Freezer(this))
                {
                    m_txtSupplierCurrency.Value = "";
                    m_cmbSupplier.Clear();
                    ResetPurchasePriceControls();
                    m_listOfPurchasePrices = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();
                }
            }
        }

        protected override void OnResize()
        {
            // The base resize runs inside a Freezer scope that is disposed even if the base
            // throws.
            using (new SboForm.Freezer(this))
            {
                base.OnResize();
            }
        }

        protected override void OnAllItemEvents(ItemEventArgs e)
        {
            // Any after-action form mode change disables the price controls.
            base.OnAllItemEvents(e);
            // Form mode change to custom (used for adding and duplicating).
            if (!e.BeforeAction && e.EventType == SboItemEventType.FormModeSet)
            {
                this.DisableControls();
            }
        }

        /// <summary>
        /// Creates the price dictionary on first use. It refreshes prices for a selected supplier
        /// under a wait cursor, or resets the price controls when nothing is selected. A selected
        /// entry with an empty value still goes to RefreshPrices, because only null is checked
        /// here.
        /// </summary>
        private void SupplierSelected()
        {
            if (m_listOfPurchasePrices == null)
                m_listOfPurchasePrices = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();
            if (m_cmbSupplier.Selected != null)
            {
                using (new CursorHelper(System.Windows.Forms.Cursors.WaitCursor))
                {
                    // Load data for the supplier
                    RefreshPrices(m_cmbSupplier.Selected.Value);
                }
            }
            else
            {
                // Unload data
                ResetPurchasePriceControls();
            }
            // Runs after either branch, so the controls are disabled whether prices were loaded or
            // reset.
            this.DisableControls();
        }
    }
}

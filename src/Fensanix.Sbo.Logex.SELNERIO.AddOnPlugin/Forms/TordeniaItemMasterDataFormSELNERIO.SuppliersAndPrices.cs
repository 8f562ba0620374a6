/*
 * Fills a supplier combo box for an item and shows one supplier's purchase prices in five rows of
 * form fields. AddSuppliers reads the item's suppliers in one query, records each supplier's
 * currency and one exchange rate per currency in form fields, and tags each label as default or
 * alternative. RefreshPrices takes a supplier card code, uses the per-supplier price cache or
 * loads every supplier's prices for the item on a miss, then writes rows 1 to 5 into the text
 * boxes and default checkboxes before recalculating. Each method raises its own lock flag while it
 * changes controls and lowers it in a finally block.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Fensanix.Sbo.Logex.SELNERIO.Providers;
using System.Transactions;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    public partial class TordeniaItemMasterDataFormSELNERIO : Fensanix.Foundation.SboGui.SboForm
    {
        /// <summary>
        /// Rebuilds the combo values from scratch: an optional blank entry, then one entry per
        /// query row in query order. The currency maps are rebuilt on every call, so entries from
        /// an earlier item do not survive.
        /// </summary>
        private void AddSuppliers(
            SboComboBox comboBox,
            string itemCode,
            bool addBlanco)
        {
            try
            {
                // Starts as null so that a query returning no rows leaves no default supplier from
                // a previous item.
                m_defaultSupplier = null;
                // Stays true for the whole rebuild, including the selection change and clearing
                // below. The finally block resets it even if the query or a rate lookup throws.
                m_lockForAddSuppliers = true;

                // A card code that appeared twice in the result would make the Add at the currency
                // map throw. The loop would stop, and the finally block would still reset the
                // lock. The control reset after the try would be skipped.
                m_currencyByCard = new Dictionary<string, string>();
                m_currencyRate = new Dictionary<string, double>();

                // Index 0 exists only when the list is not empty, which is why the count check
                // comes before the selection.
                if (comboBox.ValidValues.Count > 0)
                    comboBox.SetSelection(0);
                comboBox.ValidValues.Clear();

                // The blank entry has a null value and an empty description. It is added before
                // any supplier, so it sits at index 0.
                if (addBlanco)
                    comboBox.ValidValues.Add(null, string.Empty);
                // A single connection serves both the supplier query and every exchange rate
                // lookup inside the loop.
                using (TordeniaDbConnection dbConnection = Parent.GetOpenDbConnection(typeof(SboConnection), true))
                {
                    string suffixDef = " *DEF*";
                    string suffixAlt = " *Alt*";

                    // The same string is passed to the command builder and then read back as a
                    // column name for each row, so the two must match.
                    string defaultSupplier = "DefSupplier";

                    string sql = SboCommands.GetSuppliersForPurchasePrices(itemCode, defaultSupplier, dbConnection.DbCultureInfo);

                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, sql, dbConnection))
                    {
                        while (!recordset.EoF)
                        {
                            string cardCode = recordset.GetTypedValue<string>("CardCode");
                            // Overwritten on every row. Each row's suffix is decided by the value
                            // read from that same row. After the loop the field holds the last
                            // row's value, or null when there were no rows.
                            m_defaultSupplier = recordset.GetTypedValue<string>(defaultSupplier);

                            string currency = recordset.GetTypedValue<string>("Currency");
                            // The literal "##" is replaced by the local currency. The card is then
                            // stored under that currency, and the rate lookup below is skipped.
                            if (currency == "##")
                                currency = m_localCurrency;

                            m_currencyByCard.Add(cardCode, currency);

                            // A rate is fetched only once per distinct currency. For example, two
                            // suppliers in one foreign currency and one in the local currency give
                            // two entries: the foreign one with the rate looked up for the current
                            // time, and the local one with 1.
                            if (!m_currencyRate.ContainsKey(currency))
                            {
                                double exchange = 1;
                                if (m_localCurrency != currency)
                                    exchange = SboHelper.GetCurrencyRate(currency, DateTime.Now, (SboConnection)dbConnection);
                                m_currencyRate.Add(currency, exchange);
                            }

                            // The label reads as CardName, then Name in parentheses, then " *DEF*"
                            // when the card equals the default column of its row, or " *Alt*"
                            // otherwise.
                            comboBox.ValidValues.Add(cardCode,
                                String.Format("{0} ({1}) {2}",
                                              recordset.GetTypedValue<string>("CardName"),
                                              recordset.GetTypedValue<string>("Name"),
                                              cardCode == m_defaultSupplier ? suffixDef : suffixAlt));
                            recordset.MoveNext();
                        }
                    }
                }
            }
            finally
            {
                m_lockForAddSuppliers = false;
            }

            // Runs only when the rebuild completed without an exception, and after the lock has
            // already been lowered.
            ResetPurchasePriceControls();
        }

        /// <summary>
        /// A null or empty supplier only resets the price controls, and CalculatePrices is not
        /// called. Any other value fills the five rows from cached or freshly loaded prices and
        /// then recalculates, even when no prices exist for that supplier.
        /// </summary>
        private void RefreshPrices(string supplier)
        {
            // Every control update happens inside this scope. The scope is disposed after the
            // finally block has lowered the lock.
            using (new Freezer(this))
            {
                var formMode = FormMode;

                try
                {
                    // Remains true from the reset through CalculatePrices, and is lowered in the
                    // finally block on every exit path.
                    m_lockPrices = true;

                    ResetPurchasePriceControls();

                    if (!String.IsNullOrEmpty(supplier))
                    {
                        CollectionWithDispose<TordeniaPurchasePricesSELNERIO> purchasePrices = null;
                        // A cache hit avoids any database access for this supplier.
                        if (m_listOfPurchasePrices.ContainsKey(supplier))
                            purchasePrices = m_listOfPurchasePrices[supplier];
                        else
                        {
                            // On a miss, the prices for all suppliers of the item are read inside
                            // one transaction scope. Complete is reached only if the reads
                            // succeed; an exception disposes the scope without completing it.
                            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                using (TordeniaDbConnection dbConnection = Parent.GetOpenDbConnection(typeof(SboConnection), true))
                                {
                                    TordeniaPurchasePricesSELNERIOProvider provider = new TordeniaPurchasePricesSELNERIOProvider(dbConnection);
                                    Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>> prices = provider.GetPurchasePrices(m_txtItemCode.Value, false);
                                    // Only card codes not already cached are added, so existing
                                    // cached collections are kept. Filling the cache for the other
                                    // suppliers lets their later selections skip the query.
                                    foreach (string card in prices.Keys)
                                    {
                                        if (!m_listOfPurchasePrices.ContainsKey(card))
                                            m_listOfPurchasePrices.Add(card, prices[card]);
                                    }

                                    // If the supplier is not in the result, purchasePrices stays
                                    // null and the fields keep their reset values. Nothing is
                                    // cached for that card, so the next request for it queries
                                    // again.
                                    if (prices.ContainsKey(supplier))
                                        purchasePrices = prices[supplier];
                                }
                                transaction.Complete();
                            }
                        }

                        if (purchasePrices != null)
                        {
                            // Indexes 0 to 4 map to rows 1 to 5, so the collection must hold at
                            // least five entries. A missing start date becomes an empty text value
                            // rather than a converted date.
                            if (purchasePrices[0].ValidFrom != null)
                                m_txt1PeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[0].ValidFrom.Value);
                            else
                                m_txt1PeriodFrom.Value = string.Empty;
                            if (purchasePrices[1].ValidFrom != null)
                                m_txt2PeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[1].ValidFrom.Value);
                            else
                                m_txt2PeriodFrom.Value = string.Empty;
                            if (purchasePrices[2].ValidFrom != null)
                                m_txt3PeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[2].ValidFrom.Value);
                            else
                                m_txt3PeriodFrom.Value = string.Empty;
                            if (purchasePrices[3].ValidFrom != null)
                                m_txt4PeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[3].ValidFrom.Value);
                            else
                                m_txt4PeriodFrom.Value = string.Empty;
                            if (purchasePrices[4].ValidFrom != null)
                                m_txt5PeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[4].ValidFrom.Value);
                            else
                                m_txt5PeriodFrom.Value = string.Empty;

                            // End dates follow the same rule as start dates: a null ValidTo gives
                            // an empty field.
                            if (purchasePrices[0].ValidTo != null)
                                m_txt1PeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[0].ValidTo.Value);
                            else
                                m_txt1PeriodTo.Value = string.Empty;
                            if (purchasePrices[1].ValidTo != null)
                                m_txt2PeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[1].ValidTo.Value);
                            else
                                m_txt2PeriodTo.Value = string.Empty;
                            if (purchasePrices[2].ValidTo != null)
                                m_txt3PeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[2].ValidTo.Value);
                            else
                                m_txt3PeriodTo.Value = string.Empty;
                            if (purchasePrices[3].ValidTo != null)
                                m_txt4PeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[3].ValidTo.Value);
                            else
                                m_txt4PeriodTo.Value = string.Empty;
                            if (purchasePrices[4].ValidTo != null)
                                m_txt5PeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(purchasePrices[4].ValidTo.Value);
                            else
                                m_txt5PeriodTo.Value = string.Empty;
                            // All numeric values are rendered with m_fmtProvConvert. The same
                            // provider should be used wherever these texts are parsed back.
                            m_txt1GrossPurchasePrice.Value = purchasePrices[0].GrossPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt2GrossPurchasePrice.Value = purchasePrices[1].GrossPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt3GrossPurchasePrice.Value = purchasePrices[2].GrossPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt4GrossPurchasePrice.Value = purchasePrices[3].GrossPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt5GrossPurchasePrice.Value = purchasePrices[4].GrossPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt1QtyDiscountQuantity.Value = purchasePrices[0].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                            m_txt2QtyDiscountQuantity.Value = purchasePrices[1].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                            m_txt3QtyDiscountQuantity.Value = purchasePrices[2].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                            m_txt4QtyDiscountQuantity.Value = purchasePrices[3].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                            m_txt5QtyDiscountQuantity.Value = purchasePrices[4].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                            m_txt1QtyDiscountDiscount.Value = purchasePrices[0].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                            m_txt2QtyDiscountDiscount.Value = purchasePrices[1].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                            m_txt3QtyDiscountDiscount.Value = purchasePrices[2].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                            m_txt4QtyDiscountDiscount.Value = purchasePrices[3].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                            m_txt5QtyDiscountDiscount.Value = purchasePrices[4].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                            m_txt1QtyDiscountCost.Value = purchasePrices[0].QuantityDiscountCost.ToString(m_fmtProvConvert);
                            m_txt2QtyDiscountCost.Value = purchasePrices[1].QuantityDiscountCost.ToString(m_fmtProvConvert);
                            m_txt3QtyDiscountCost.Value = purchasePrices[2].QuantityDiscountCost.ToString(m_fmtProvConvert);
                            m_txt4QtyDiscountCost.Value = purchasePrices[3].QuantityDiscountCost.ToString(m_fmtProvConvert);
                            m_txt5QtyDiscountCost.Value = purchasePrices[4].QuantityDiscountCost.ToString(m_fmtProvConvert);
                            m_txt1NetPurchasePrice.Value = purchasePrices[0].NetPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt2NetPurchasePrice.Value = purchasePrices[1].NetPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt3NetPurchasePrice.Value = purchasePrices[2].NetPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt4NetPurchasePrice.Value = purchasePrices[3].NetPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt5NetPurchasePrice.Value = purchasePrices[4].NetPurchasePrice.ToString(m_fmtProvConvert);
                            m_txt1Transport.Value = purchasePrices[0].Transport.ToString(m_fmtProvConvert);
                            m_txt2Transport.Value = purchasePrices[1].Transport.ToString(m_fmtProvConvert);
                            m_txt3Transport.Value = purchasePrices[2].Transport.ToString(m_fmtProvConvert);
                            m_txt4Transport.Value = purchasePrices[3].Transport.ToString(m_fmtProvConvert);
                            m_txt5Transport.Value = purchasePrices[4].Transport.ToString(m_fmtProvConvert);
                            m_txt1Costs.Value = purchasePrices[0].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt2Costs.Value = purchasePrices[1].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt3Costs.Value = purchasePrices[2].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt4Costs.Value = purchasePrices[3].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt5Costs.Value = purchasePrices[4].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt1LandedCost.Value = purchasePrices[0].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt2LandedCost.Value = purchasePrices[1].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt3LandedCost.Value = purchasePrices[2].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt4LandedCost.Value = purchasePrices[3].ExtraCosts.ToString(m_fmtProvConvert);
                            m_txt5LandedCost.Value = purchasePrices[4].ExtraCosts.ToString(m_fmtProvConvert);
                            // Only the first row with IsDefault set is checked and passed to
                            // UpdateDefaultData by its checkbox UniqueID; default flags on later
                            // rows are ignored. If no row is default and m_useGlobalDefault is
                            // set, the hidden checkbox is selected and UpdateDefaultData receives
                            // null. If neither applies, UpdateDefaultData is not called.
                            if (purchasePrices[0].IsDefault)
                            {
                                m_cb1Default.SelectedWithSetVisible = purchasePrices[0].IsDefault;
                                UpdateDefaultData(m_cb1Default.UniqueID);
                            }
                            else if (purchasePrices[1].IsDefault)
                            {
                                m_cb2Default.SelectedWithSetVisible = purchasePrices[1].IsDefault;
                                UpdateDefaultData(m_cb2Default.UniqueID);
                            }
                            else if (purchasePrices[2].IsDefault)
                            {
                                m_cb3Default.SelectedWithSetVisible = purchasePrices[2].IsDefault;
                                UpdateDefaultData(m_cb3Default.UniqueID);
                            }
                            else if (purchasePrices[3].IsDefault)
                            {
                                m_cb4Default.SelectedWithSetVisible = purchasePrices[3].IsDefault;
                                UpdateDefaultData(m_cb4Default.UniqueID);
                            }
                            else if (purchasePrices[4].IsDefault)
                            {
                                m_cb5Default.SelectedWithSetVisible = purchasePrices[4].IsDefault;
                                UpdateDefaultData(m_cb5Default.UniqueID);
                            }
                            else if (m_useGlobalDefault)
                            {
                                m_cbDefaultHidden.Selected = true;
                                m_cbDefaultHidden.Visible = false;
                                UpdateDefaultData(null);
                            }

                            // The default checkboxes are shown only when the form's pane level
                            // equals the prices pane constant. The hidden checkbox is forced
                            // invisible again after this loop, whichever branch ran above.
                            foreach (var opt in m_listIsDefault)
                                opt.Visible = (PaneLevel == Definitions.SELNERIO_PRICES_PANE_LEVEL_VALUE);
                            m_cbDefaultHidden.Visible = false;
                        }

                        // Runs while m_lockPrices is still true. It runs for every non-empty
                        // supplier, including one with no prices, in which case it works on the
                        // reset control values.
                        CalculatePrices();
                    }
                }
                finally
                {
                    // Lowered even when the load or the field updates throw, so later price
                    // changes are not left blocked.
                    m_lockPrices = false;
                }
            }
        }
    }
}

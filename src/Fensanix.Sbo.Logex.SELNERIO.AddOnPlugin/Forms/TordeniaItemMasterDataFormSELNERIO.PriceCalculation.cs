/*
 * Drives the purchase-price section of an item master data form. It loads suppliers, price lists
 * and the item's gross price, recalculates five rows of purchase prices from percentage fields,
 * clears those fields, and writes the held prices back to the database. LoadData fills the
 * supplier combo and the three price-list references that UpdatePrices later reads.
 * CalculatePrices reads the row text boxes and writes net price and landed cost back into them.
 * UpdatePrices saves the per-supplier entries in m_listOfPurchasePrices and, for default rows,
 * copies prices into the item's price lists. The currency maps m_currencyByCard and m_currencyRate
 * are shared by the calculation and the save.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SELNERIO.Providers;
using System;
using System.Collections.Generic;
using SAPbouiCOM;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Attributes;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Collections;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        /// <summary>
        /// Logger for this form type; LoadData passes it to SboRecordsetHelper.RunQuery.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Events

        /// <summary>
        /// Recomputes net purchase price and landed cost for each of the five price rows from their
        /// text boxes and writes the results back into the form. Afterwards it refreshes the
        /// default row through UpdateDefaultData and re-disables the derived fields.
        /// </summary>
        private void CalculatePrices()
        {
            // The Freezer is disposed at the end of the using block, including when a conversion
            // throws, so the many field writes below happen inside one frozen span of the form.
            using (new Freezer(this))
            {
                // Only the row-1 discount field is tested: when its text is empty, none of the
                // five rows is recalculated, and only DisableControls runs.
                if (!string.IsNullOrEmpty(m_txt1QtyDiscountDiscount.Value))
                {
                    // Starts from the currency shown on the form with a rate of 1, so landed costs
                    // stay unscaled when the supplier or its currency has no known rate.
                    string integerCurrency = m_txtSupplierCurrency.Value;
                    double integerRate = 1;
                    // The rate is taken only when the selected supplier has a currency in
                    // m_currencyByCard and that currency has an entry in m_currencyRate; otherwise
                    // integerRate stays 1.
                    if (m_cmbSupplier.Selected != null && m_currencyByCard.ContainsKey(m_cmbSupplier.Selected.Value))
                    {
                        integerCurrency = m_currencyByCard[m_cmbSupplier.Selected.Value];
                        if (m_currencyRate.ContainsKey(integerCurrency))
                        {
                            integerRate = m_currencyRate[integerCurrency];
                        }
                    }

                    // Each row applies its percentages one after another, each step on the running
                    // value. Example: gross 100, discount 10 gives 90; quantity-discount cost 5
                    // gives 94.5, which is the net price; transport 10 gives 103.95; costs 2 gives
                    // about 106.03; times a rate of 1 this is the landed cost.
                    double val = ConvertToDouble(m_txt1GrossPurchasePrice.Value, m_fmtProvConvert);
                    double disc = ConvertToDouble(m_txt1QtyDiscountDiscount.Value, m_fmtProvConvert);
                    // A discount is subtracted as a percentage of the current value, so 100
                    // percent yields 0 and a negative value raises the price.
                    val = val - ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt1QtyDiscountCost.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    // The net price is stored before transport and costs are added and before the
                    // exchange rate is applied, so only the landed cost is converted.
                    m_txt1NetPurchasePrice.Value = val.ToString(m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt1Transport.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt1Costs.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    // The exchange rate multiplies only the landed cost, after all percentage
                    // steps.
                    val = val * integerRate;
                    m_txt1LandedCost.Value = val.ToString(m_fmtProvConvert);


                    // Row 2 repeats the row-1 steps with its own fields and the same shared rate.
                    val = ConvertToDouble(m_txt2GrossPurchasePrice.Value, m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt2QtyDiscountDiscount.Value, m_fmtProvConvert);
                    val = val - ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt2QtyDiscountCost.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    m_txt2NetPurchasePrice.Value = val.ToString(m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt2Transport.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt2Costs.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    val = val * integerRate;
                    m_txt2LandedCost.Value = val.ToString(m_fmtProvConvert);


                    // Row 3 repeats the same steps with its own fields.
                    val = ConvertToDouble(m_txt3GrossPurchasePrice.Value, m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt3QtyDiscountDiscount.Value, m_fmtProvConvert);
                    val = val - ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt3QtyDiscountCost.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    m_txt3NetPurchasePrice.Value = val.ToString(m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt3Transport.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt3Costs.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    val = val * integerRate;
                    m_txt3LandedCost.Value = val.ToString(m_fmtProvConvert);


                    // Row 4 repeats the same steps with its own fields.
                    val = ConvertToDouble(m_txt4GrossPurchasePrice.Value, m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt4QtyDiscountDiscount.Value, m_fmtProvConvert);
                    val = val - ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt4QtyDiscountCost.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    m_txt4NetPurchasePrice.Value = val.ToString(m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt4Transport.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt4Costs.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    val = val * integerRate;
                    m_txt4LandedCost.Value = val.ToString(m_fmtProvConvert);


                    // Row 5 repeats the same steps with its own fields.
                    val = ConvertToDouble(m_txt5GrossPurchasePrice.Value, m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt5QtyDiscountDiscount.Value, m_fmtProvConvert);
                    val = val - ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt5QtyDiscountCost.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    m_txt5NetPurchasePrice.Value = val.ToString(m_fmtProvConvert);
                    disc = ConvertToDouble(m_txt5Transport.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    disc = ConvertToDouble(m_txt5Costs.Value, m_fmtProvConvert);
                    val = val + ((val * disc) / 100);
                    val = val * integerRate;
                    m_txt5LandedCost.Value = val.ToString(m_fmtProvConvert);

                    // Every selected option button in m_listIsDefault passes its UniqueID to
                    // UpdateDefaultData, so the default row is refreshed from the recalculated
                    // values.
                    foreach (SboOptionButton bSelected in m_listIsDefault)
                    {
                        if (bSelected.Selected)
                        {
                            UpdateDefaultData(bSelected.UniqueID);
                        }
                    }

                    // Focus returns to the row-1 gross price only when that field is visible.
                    if (m_txt1GrossPurchasePrice.Visible)
                    {
                        ActiveControl = m_txt1GrossPurchasePrice;
                    }
                }
                // Runs whether or not a recalculation took place.
                DisableControls();
            }
        }

        #endregion Events

        /// <summary>
        /// Clears every period and price field of the five rows and the default row, and sets the
        /// supplier currency from the selected supplier. It does nothing while
        /// m_lockForAddSuppliers is set.
        /// </summary>
        private void ResetPurchasePriceControls()
        {
            if (!m_lockForAddSuppliers)
            {
                // The currency text is emptied when no supplier is selected or the selected card
                // has no entry in m_currencyByCard.
                if (m_cmbSupplier.Selected != null)
                {
                    if (m_currencyByCard.ContainsKey(m_cmbSupplier.Selected.Value))
                    {
                        m_txtSupplierCurrency.Value = m_currencyByCard[m_cmbSupplier.Selected.Value];
                    }
                    else
                    {
                        m_txtSupplierCurrency.Value = "";
                    }
                }
                else
                {
                    m_txtSupplierCurrency.Value = "";
                }

                _ = FormMode;
                // ----Lock----
                bool lockprices = m_lockPrices;
                try
                {
                    m_lockPrices = true;
                    // Period fields are cleared to empty text, while the numeric fields below are
                    // set to "0"; ConvertToDouble turns either into 0.
                    m_txt1PeriodFrom.Value = "";
                    m_txt2PeriodFrom.Value = "";
                    m_txt3PeriodFrom.Value = "";
                    m_txt4PeriodFrom.Value = "";
                    m_txt5PeriodFrom.Value = "";
                    m_txtDefaultPeriodFrom.Value = "";

                    m_txt1PeriodTo.Value = "";
                    m_txt2PeriodTo.Value = "";
                    m_txt3PeriodTo.Value = "";
                    m_txt4PeriodTo.Value = "";
                    m_txt5PeriodTo.Value = "";
                    m_txtDefaultPeriodTo.Value = "";

                    m_txt1GrossPurchasePrice.Value = "0";
                    m_txt2GrossPurchasePrice.Value = "0";
                    m_txt3GrossPurchasePrice.Value = "0";
                    m_txt4GrossPurchasePrice.Value = "0";
                    m_txt5GrossPurchasePrice.Value = "0";
                    m_txtDefaultGrossPurchasePrice.Value = "0";

                    m_txt1QtyDiscountQuantity.Value = "0";
                    m_txt2QtyDiscountQuantity.Value = "0";
                    m_txt3QtyDiscountQuantity.Value = "0";
                    m_txt4QtyDiscountQuantity.Value = "0";
                    m_txt5QtyDiscountQuantity.Value = "0";
                    m_txtDefaultQtyDiscountQuantity.Value = "0";

                    m_txt1QtyDiscountDiscount.Value = "0";
                    m_txt2QtyDiscountDiscount.Value = "0";
                    m_txt3QtyDiscountDiscount.Value = "0";
                    m_txt4QtyDiscountDiscount.Value = "0";
                    m_txt5QtyDiscountDiscount.Value = "0";
                    m_txtDefaultQtyDiscountDiscount.Value = "0";

                    m_txt1QtyDiscountCost.Value = "0";
                    m_txt2QtyDiscountCost.Value = "0";
                    m_txt3QtyDiscountCost.Value = "0";
                    m_txt4QtyDiscountCost.Value = "0";
                    m_txt5QtyDiscountCost.Value = "0";
                    m_txtDefaultQtyDiscountCost.Value = "0";

                    m_txt1NetPurchasePrice.Value = "0";
                    m_txt2NetPurchasePrice.Value = "0";
                    m_txt3NetPurchasePrice.Value = "0";
                    m_txt4NetPurchasePrice.Value = "0";
                    m_txt5NetPurchasePrice.Value = "0";
                    m_txtDefaultNetPurchasePrice.Value = "0";

                    m_txt1Transport.Value = "0";
                    m_txt2Transport.Value = "0";
                    m_txt3Transport.Value = "0";
                    m_txt4Transport.Value = "0";
                    m_txt5Transport.Value = "0";
                    m_txtDefaultTransport.Value = "0";

                    m_txt1Costs.Value = "0";
                    m_txt2Costs.Value = "0";
                    m_txt3Costs.Value = "0";
                    m_txt4Costs.Value = "0";
                    m_txt5Costs.Value = "0";
                    m_txtDefaultCosts.Value = "0";

                    m_txt1LandedCost.Value = "0";
                    m_txt2LandedCost.Value = "0";
                    m_txt3LandedCost.Value = "0";
                    m_txt4LandedCost.Value = "0";
                    m_txt5LandedCost.Value = "0";
                    m_txtDefaultLandedCost.Value = "0";
                    // The hidden checkbox is shown only long enough to be selected and then hidden
                    // again, so it ends selected but not visible.
                    m_cbDefaultHidden.Visible = true;
                    m_cbDefaultHidden.Selected = true;
                    m_cbDefaultHidden.Visible = false;
                }
                finally
                {
                    // Runs even when one of the field writes throws, so the lock never stays set
                    // by this method.
                    m_lockPrices = lockprices;
                }
            }
        }

        /// <summary>
        /// Makes the calculated fields, the whole default row and the supplier currency read-only.
        /// m_txtDefaultCosts being enabled is the trigger: once this body has run it is disabled,
        /// so later calls do nothing until something enables it again.
        /// </summary>
        private void DisableControls()
        {
            if (m_txtDefaultCosts != null && m_txtDefaultCosts.Enabled)
            {
                // Focus goes to the row-1 gross price only when the prices pane is shown and focus
                // is elsewhere; that field is not in the set disabled below.
                if (ActiveControl != m_txt1GrossPurchasePrice && PaneLevel == Definitions.SELNERIO_PRICES_PANE_LEVEL_VALUE)
                {
                    ActiveControl = m_txt1GrossPurchasePrice;
                }
                string str = m_txt1PeriodFrom.Value;
                m_txt1PeriodFrom.Value = str;

                // Net purchase price and landed cost are results of CalculatePrices, so the user
                // cannot type into them.
                foreach (SboEditText e in m_listLandedCost)
                {
                    e.Enabled = false;
                }
                foreach (SboEditText e in m_listNetPurchasePrice)
                {
                    e.Enabled = false;
                }
                // The default row is filled by UpdateDefaultData, so every field in it is
                // disabled.
                m_txtDefaultLandedCost.Enabled = false;
                m_txtDefaultCosts.Enabled = false;
                m_txtDefaultTransport.Enabled = false;
                m_txtDefaultNetPurchasePrice.Enabled = false;
                m_txtDefaultQtyDiscountCost.Enabled = false;
                m_txtDefaultQtyDiscountDiscount.Enabled = false;
                m_txtDefaultQtyDiscountQuantity.Enabled = false;
                m_txtDefaultGrossPurchasePrice.Enabled = false;
                m_txtDefaultPeriodTo.Enabled = false;
                m_txtDefaultPeriodFrom.Enabled = false;
                m_txtSupplierCurrency.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads the supplier list, the three purchase price lists named by the SELNERIO_GPPL,
        /// SELNERIO_NPPL and SELNERIO_LPPL settings, and the item's current gross price. It can then pick the
        /// default supplier.
        /// </summary>
        private void LoadData()
        {
            // The current form mode is saved here and put back before returning, so loading and an
            // automatic supplier selection leave the form in the mode it had on entry.
            SboFormMode modetemp = FormMode;
            // Starts a fresh supplier-to-prices map on each load; UpdatePrices later saves
            // whatever this map holds.
            m_listOfPurchasePrices = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();

            AddSuppliers(m_cmbSupplier, m_txtItemCode.Value, true);

            // Both providers read through one connection inside a transaction scope; Complete is
            // called only if all reads succeed, otherwise the scope ends without it.
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection conn = Parent.GetOpenDbConnection(typeof(SboConnection), true))
                {
                    TordeniaGeneralSELNERIOProvider provSAL = new TordeniaGeneralSELNERIOProvider(conn);
                    // Each setting resolves to a price list; a null result means that list is
                    // skipped here and in UpdatePrices.
                    m_grossPriceList = provSAL.GetPriceList("SELNERIO_GPPL");
                    m_netPriceList = provSAL.GetPriceList("SELNERIO_NPPL");
                    m_landedCostPriceList = provSAL.GetPriceList("SELNERIO_LPPL");

                    if (m_grossPriceList != null)
                    {
                        string qry = SboCommands.GetGrossPurchasePrice(m_txtItemCode.Value, m_grossPriceList.Value, conn.DbCultureInfo);
                        using (var rs = SboRecordsetHelper.RunQuery(s_log, qry, conn))
                        {
                            // When the query returns no rows, m_grossPurchasePrice keeps whatever
                            // value it had before.
                            if (!rs.EoF)
                            {
                                m_grossPurchasePrice = rs.GetTypedValue<double>("Price");
                            }
                        }
                    }
                }
                trans.Complete();
            }

            // The default supplier is selected automatically only when the option is on, the code
            // is non-empty and the combo's valid values contain it; SupplierSelected then runs as
            // if the user had picked it.
            if (m_autoSelectDefaultSupplier && !string.IsNullOrEmpty(m_defaultSupplier) &&
                m_cmbSupplier.ValidValues != null && m_cmbSupplier.ValidValues.Contains(m_defaultSupplier))
            {
                m_cmbSupplier.SetSelection(m_defaultSupplier);
                SupplierSelected();
            }
            FormMode = modetemp;

            // Re-applies the read-only state after the loading steps.
            DisableControls();
        }

        /// <summary>
        /// Writes every row held in m_listOfPurchasePrices through the purchase-price provider,
        /// updating stored rows by position and adding the rest. For a default row that belongs to
        /// the item's default supplier, or to any supplier when m_useGlobalDefault is set, it also
        /// writes gross, net and landed prices into the item's price lists.
        /// </summary>
        private void UpdatePrices(SboConnection sboConn, bool updateAll)
        {
            // a valtozott, semmiklepen nem toroltt adatokat veszi ki a kontrollokbol
            if (m_cmbSupplier.Selected != null)
            {
                // The selected supplier's current control values are first copied into
                // m_listOfPurchasePrices so the loop below sees them.
                AddUpdatePricesInList(m_cmbSupplier.Selected.Value);
            }

            TordeniaPurchasePricesSELNERIOProvider provPP = new TordeniaPurchasePricesSELNERIOProvider(sboConn);
            // Stored rows are fetched per card code and matched to the in-memory rows by list
            // index.
            var purchasePrices = provPP.GetPurchasePrices(m_txtItemCode.Value, true);// {cardcode: [boPPs]}

            // The item's default supplier card code, trimmed; it decides which default rows reach
            // the item price lists and which currency they get.
            string defaultSup = DBDataSources.Get("OITM").GetValue("CardCode", 0).Trim();

            foreach (string card in m_listOfPurchasePrices.Keys)
            {
                // Entries under an empty card code are skipped entirely.
                if(!string.IsNullOrEmpty(card))
                { 
                    for (int i = 0; i < m_listOfPurchasePrices[card].Count; i++)
                    {
                        TordeniaPurchasePricesSELNERIO purchPrice = m_listOfPurchasePrices[card][i];
                        TordeniaPurchasePricesSELNERIO purchasePricesToSet = null;
                        try
                        {
                            bool doAdd = true;
                            // Row i updates the stored row at index i when one exists, otherwise a
                            // new business object is added. Example: two stored rows and three
                            // held rows mean two updates and one add; matching is by position, not
                            // by Sequence.
                            if (purchasePrices.ContainsKey(card) && i < purchasePrices[card].Count)
                            {
                                purchasePricesToSet = purchasePrices[card][i];
                                doAdd = false;
                            }
                            else
                            {
                                purchasePricesToSet = provPP.GetNewBO();
                            }

                            purchasePricesToSet.CardCode = card;
                            purchasePricesToSet.ExtraCosts = purchPrice.ExtraCosts;
                            purchasePricesToSet.GrossPurchasePrice = purchPrice.GrossPurchasePrice;
                            purchasePricesToSet.IsDefault = purchPrice.IsDefault;
                            purchasePricesToSet.ItemCode = m_txtItemCode.Value;
                            purchasePricesToSet.LandedCost = purchPrice.LandedCost;
                            purchasePricesToSet.NetPurchasePrice = purchPrice.NetPurchasePrice;
                            purchasePricesToSet.QuantityDiscountCost = purchPrice.QuantityDiscountCost;
                            purchasePricesToSet.QuantityDiscountDiscount = purchPrice.QuantityDiscountDiscount;
                            purchasePricesToSet.QuantityDiscountQuantity = purchPrice.QuantityDiscountQuantity;
                            purchasePricesToSet.Sequence = purchPrice.Sequence;
                            purchasePricesToSet.Transport = purchPrice.Transport;
                            purchasePricesToSet.ValidFrom = purchPrice.ValidFrom;
                            purchasePricesToSet.ValidTo = purchPrice.ValidTo;
                            // Both lookups use indexers, so a card without a currency in
                            // m_currencyByCard, or a currency without a rate, raises
                            // KeyNotFoundException for that row.
                            purchasePricesToSet.ExchangeRate = m_currencyRate[m_currencyByCard[card]];

                            if (doAdd)
                            {
                                provPP.AddBO(purchasePricesToSet);
                            }
                            else
                            {
                                provPP.UpdateBO(purchasePricesToSet);
                            }

                            if (purchasePricesToSet.IsDefault)
                            {
                                // Price-list copying needs both the IsDefault flag and either the
                                // global-default option or a match with the item's default
                                // supplier.
                                if (m_useGlobalDefault || purchasePricesToSet.CardCode == defaultSup)
                                {
                                    TordeniaItemProvider itemprov = new TordeniaItemProvider(sboConn);
                                    string curr = "";
                                    // The currency comes from the item's default supplier card,
                                    // not from the row's card; when it is unknown, curr stays
                                    // empty and the gross and net lines keep their currency.
                                    if (m_currencyByCard.ContainsKey(defaultSup))
                                    {
                                        curr = m_currencyByCard[defaultSup];
                                        if (m_currencyRate.ContainsKey(curr))
                                        {
                                            double rate = m_currencyRate[curr];
                                        }
                                    }
                                    string itemCode = purchasePricesToSet.ItemCode;
                                    using (var itemBO = itemprov.GetBO(itemCode))
                                    {
                                        // Walks each price line of the item and writes only the
                                        // lines whose list matches one of the three configured
                                        // lists.
                                        for (int j = 0; j < itemBO.InternalPriceList.Count; j++)
                                        {
                                            itemBO.InternalPriceList.SetCurrentLine(j);
                                            if (m_grossPriceList != null && itemBO.InternalPriceList.PriceList == m_grossPriceList.Value)
                                            {
                                                itemBO.InternalPriceList.Price = purchasePricesToSet.GrossPurchasePrice;
                                                if (!string.IsNullOrEmpty(curr))
                                                {
                                                    itemBO.InternalPriceList.Currency = curr;
                                                }
                                            }
                                            if (m_netPriceList != null && itemBO.InternalPriceList.PriceList == m_netPriceList.Value)
                                            {
                                                itemBO.InternalPriceList.Price = purchasePricesToSet.NetPurchasePrice;
                                                if (!string.IsNullOrEmpty(curr))
                                                {
                                                    itemBO.InternalPriceList.Currency = curr;
                                                }
                                            }
                                            // The landed-cost line always gets the local currency,
                                            // because the landed cost was already multiplied by
                                            // the exchange rate.
                                            if (m_landedCostPriceList != null && itemBO.InternalPriceList.PriceList == m_landedCostPriceList.Value)
                                            {
                                                itemBO.InternalPriceList.Price = purchasePricesToSet.LandedCost;
                                                itemBO.InternalPriceList.Currency = m_localCurrency;
                                            }
                                        }

                                        // Saves the item once after all its price lines have been
                                        // set.
                                        itemprov.UpdateBO(itemBO);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Disposes the business object used for this row whether it was
                            // fetched or newly created, and also when saving throws.
                            purchasePricesToSet?.Dispose();
                        }
                    }
                }
            }
            DisableControls();
        }

        #region Other functions
        private double ConvertToDouble(string value, IFormatProvider provider)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = "0";
            }
            return Convert.ToDouble(value, provider);
        }
        #endregion Other functions
    }
}

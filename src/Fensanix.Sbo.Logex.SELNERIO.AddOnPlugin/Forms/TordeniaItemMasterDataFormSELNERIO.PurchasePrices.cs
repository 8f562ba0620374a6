/*
 * Copies the five purchase-price rows on the item master data form into a per-supplier cache of
 * purchase-price objects. AddUpdatePricesInList first shows the chosen supplier's currency from
 * m_currencyByCard. It then creates the cache dictionary and that supplier's collection if they
 * are missing, and seeds five blank entries when the collection is empty. Each numbered block
 * reads one row's edit texts: numbers are parsed with m_fmtProvConvert and fall back to zero, and
 * dates go through SboHelper or stay null. Each block also stamps the item code, supplier code, a
 * fixed sequence from 1 to 5 and the row's default check box.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    #region  using directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;

    #endregion
    /// <summary>
    /// Represents item master data form.
    /// </summary>
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        #region Private Methods

        /// <summary>
        /// Perform Update of TordeniaPurchasePricesCollection for each chosen supplier.
        /// </summary>
        /// <param name="supplier">chosen supplier</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method is just too long.")]
        private void AddUpdatePricesInList(string supplier)
        {
            // A supplier with no currency entry gets an empty string, so the field is cleared
            // instead of still showing the previously chosen supplier's currency.
            if (m_currencyByCard.ContainsKey(supplier))
            {
                m_txtSupplierCurrency.Value = m_currencyByCard[supplier];
            }
            else
            {
                m_txtSupplierCurrency.Value = string.Empty;
            }

            // The cache is created on first use, so every later call works on the same dictionary
            // and keeps the prices entered for other suppliers.
            if (m_listOfPurchasePrices == null)
            {
                m_listOfPurchasePrices = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();
            }

            // Each supplier code gets its own collection. Calling again for the same supplier
            // overwrites that collection's objects in place rather than adding new ones.
            if (!m_listOfPurchasePrices.ContainsKey(supplier))
            {
                m_listOfPurchasePrices.Add(supplier, new CollectionWithDispose<TordeniaPurchasePricesSELNERIO>());
            }

            // Indices 0 to 4 are used unconditionally below. This seeding covers an empty
            // collection, so any collection that already has entries must hold at least five for
            // the indexing to succeed.
            if (m_listOfPurchasePrices[supplier].Count == 0)
            {
                // Five entries match the five price rows on the form, the PRICE1 to PRICE5 blocks.
                // The entry at index n takes the values of row n+1.
                for (int i = 0; i < 5; i++)
                {
                    m_listOfPurchasePrices[supplier].Add(new TordeniaPurchasePricesSELNERIO());
                }
            }

            #region PRICE1

            // Every entry is stamped with the current item code and the supplier passed in.
            // Entries seeded empty or left over from an earlier call therefore always carry the
            // keys of the current form state.
            m_listOfPurchasePrices[supplier][0].ItemCode = m_txtItemCode.Value;
            m_listOfPurchasePrices[supplier][0].CardCode = supplier;

            // newValue is reused for every numeric field of all five rows. Each parse overwrites
            // it before it is assigned, so no value carries over from one field to the next.
            double newValue;
            // NumberStyles.Any accepts signs, group separators, currency symbols, parentheses and
            // exponents as m_fmtProvConvert defines them. With a provider whose decimal separator
            // is a period and group separator a comma, "1,234.50" becomes 1234.5 and "(5)" becomes
            // -5.
            if (!double.TryParse(m_txt1Costs.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                // Blank or unparsable text stores 0, so an empty field cannot be told apart from
                // an entered zero. The same fallback applies to every numeric field below.
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].ExtraCosts = newValue;

            if (!double.TryParse(m_txt1GrossPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].GrossPurchasePrice = newValue;

            if (!double.TryParse(m_txt1LandedCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].LandedCost = newValue;

            if (!double.TryParse(m_txt1NetPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].NetPurchasePrice = newValue;

            if (!double.TryParse(m_txt1QtyDiscountCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].QuantityDiscountCost = newValue;

            if (!double.TryParse(m_txt1QtyDiscountDiscount.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].QuantityDiscountDiscount = newValue;

            if (!double.TryParse(m_txt1QtyDiscountQuantity.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].QuantityDiscountQuantity = newValue;

            if (!double.TryParse(m_txt1Transport.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][0].Transport = newValue;
            // newDate holds both period dates of every row in turn. Each branch assigns it before
            // use, so an empty field never inherits a date from the field before it.
            DateTime? newDate;

            // A filled period field is first turned into a date from the bound edit text value and
            // then into the SBO date form. An empty field leaves ValidFrom null rather than
            // setting a default date.
            if (!string.IsNullOrEmpty(m_txt1PeriodFrom.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt1PeriodFrom.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][0].ValidFrom = newDate;

            // The end of the period is handled the same way as the start. Nothing here checks that
            // ValidTo falls on or after ValidFrom.
            if (!string.IsNullOrEmpty(m_txt1PeriodTo.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt1PeriodTo.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][0].ValidTo = newDate;
            // Sequence follows the row position, not the content. A row left completely blank
            // still yields an entry with sequence 1, zero amounts and null dates.
            m_listOfPurchasePrices[supplier][0].Sequence = 1;
            // The default flag is taken from this row's check box. No step in this method compares
            // the five flags, so several rows can be marked as default at once.
            m_listOfPurchasePrices[supplier][0].IsDefault = m_cb1Default.SelectedWithSetVisible;
            #endregion

            #region PRICE2

            // Row two repeats the row-one mapping, reading the m_txt2 fields into index 1. Its
            // sequence is 2 and its default flag comes from m_cb2Default.
            m_listOfPurchasePrices[supplier][1].ItemCode = m_txtItemCode.Value;
            m_listOfPurchasePrices[supplier][1].CardCode = supplier;

            if (!double.TryParse(m_txt2Costs.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].ExtraCosts = newValue;

            // The gross purchase price uses the same zero fallback. An unparsable entry in the
            // second row is stored as 0, as in the first row.
            if (!double.TryParse(m_txt2GrossPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].GrossPurchasePrice = newValue;

            if (!double.TryParse(m_txt2LandedCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].LandedCost = newValue;

            if (!double.TryParse(m_txt2NetPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].NetPurchasePrice = newValue;

            if (!double.TryParse(m_txt2QtyDiscountCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].QuantityDiscountCost = newValue;

            if (!double.TryParse(m_txt2QtyDiscountDiscount.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].QuantityDiscountDiscount = newValue;

            if (!double.TryParse(m_txt2QtyDiscountQuantity.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].QuantityDiscountQuantity = newValue;

            if (!double.TryParse(m_txt2Transport.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][1].Transport = newValue;

            // A blank start date in row two clears ValidFrom on the cached entry, even if an
            // earlier call had set it.
            if (!string.IsNullOrEmpty(m_txt2PeriodFrom.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt2PeriodFrom.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][1].ValidFrom = newDate;

            if (!string.IsNullOrEmpty(m_txt2PeriodTo.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt2PeriodTo.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][1].ValidTo = newDate;
            // The sequence numbers 1 to 5 stay tied to indices 0 to 4. Changing the seeding count
            // or the index in one block without the others would leave them out of step.
            m_listOfPurchasePrices[supplier][1].Sequence = 2;
            m_listOfPurchasePrices[supplier][1].IsDefault = m_cb2Default.SelectedWithSetVisible;
            #endregion

            #region PRICE3

            // Row three maps the m_txt3 fields onto index 2 with sequence 3. Its parsing and
            // null-date rules are the same as in the rows above.
            m_listOfPurchasePrices[supplier][2].ItemCode = m_txtItemCode.Value;
            m_listOfPurchasePrices[supplier][2].CardCode = supplier;

            if (!double.TryParse(m_txt3Costs.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].ExtraCosts = newValue;

            if (!double.TryParse(m_txt3GrossPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].GrossPurchasePrice = newValue;

            if (!double.TryParse(m_txt3LandedCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].LandedCost = newValue;

            if (!double.TryParse(m_txt3NetPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].NetPurchasePrice = newValue;

            if (!double.TryParse(m_txt3QtyDiscountCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].QuantityDiscountCost = newValue;

            if (!double.TryParse(m_txt3QtyDiscountDiscount.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].QuantityDiscountDiscount = newValue;

            if (!double.TryParse(m_txt3QtyDiscountQuantity.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].QuantityDiscountQuantity = newValue;

            if (!double.TryParse(m_txt3Transport.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][2].Transport = newValue;

            // A filled start date in row three goes through the same two conversions as the other
            // rows.
            if (!string.IsNullOrEmpty(m_txt3PeriodFrom.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt3PeriodFrom.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][2].ValidFrom = newDate;

            if (!string.IsNullOrEmpty(m_txt3PeriodTo.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt3PeriodTo.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][2].ValidTo = newDate;
            m_listOfPurchasePrices[supplier][2].Sequence = 3;
            // Row three's default flag is copied without any check against the other rows.
            m_listOfPurchasePrices[supplier][2].IsDefault = m_cb3Default.SelectedWithSetVisible;
            #endregion

            #region PRICE4

            // Row four maps the m_txt4 fields onto index 3 with sequence 4. Index 3 exists only
            // because the collection was seeded with five entries or already held them.
            m_listOfPurchasePrices[supplier][3].ItemCode = m_txtItemCode.Value;
            m_listOfPurchasePrices[supplier][3].CardCode = supplier;

            if (!double.TryParse(m_txt4Costs.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].ExtraCosts = newValue;

            if (!double.TryParse(m_txt4GrossPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].GrossPurchasePrice = newValue;

            if (!double.TryParse(m_txt4LandedCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].LandedCost = newValue;

            if (!double.TryParse(m_txt4NetPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].NetPurchasePrice = newValue;

            if (!double.TryParse(m_txt4QtyDiscountCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].QuantityDiscountCost = newValue;

            if (!double.TryParse(m_txt4QtyDiscountDiscount.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].QuantityDiscountDiscount = newValue;

            if (!double.TryParse(m_txt4QtyDiscountQuantity.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].QuantityDiscountQuantity = newValue;

            // Transport costs in row four fall back to 0 when the text cannot be parsed, like
            // every other amount.
            if (!double.TryParse(m_txt4Transport.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][3].Transport = newValue;

            if (!string.IsNullOrEmpty(m_txt4PeriodFrom.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt4PeriodFrom.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][3].ValidFrom = newDate;

            // An empty end date in row four leaves ValidTo null, so the entry has no upper bound
            // on its period.
            if (!string.IsNullOrEmpty(m_txt4PeriodTo.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt4PeriodTo.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][3].ValidTo = newDate;
            m_listOfPurchasePrices[supplier][3].Sequence = 4;
            m_listOfPurchasePrices[supplier][3].IsDefault = m_cb4Default.SelectedWithSetVisible;
            #endregion

            #region PRICE5

            // Row five maps the m_txt5 fields onto index 4, the last seeded entry. It needs a
            // collection of at least five entries, which the seeding loop provides for an empty
            // one.
            m_listOfPurchasePrices[supplier][4].ItemCode = m_txtItemCode.Value;
            m_listOfPurchasePrices[supplier][4].CardCode = supplier;

            if (!double.TryParse(m_txt5Costs.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].ExtraCosts = newValue;

            if (!double.TryParse(m_txt5GrossPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].GrossPurchasePrice = newValue;

            if (!double.TryParse(m_txt5LandedCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].LandedCost = newValue;

            if (!double.TryParse(m_txt5NetPurchasePrice.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].NetPurchasePrice = newValue;

            // Each of the three quantity-discount values in row five is parsed on its own. An
            // unparsable quantity becomes 0 while the cost and discount keep their parsed values.
            if (!double.TryParse(m_txt5QtyDiscountCost.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].QuantityDiscountCost = newValue;

            if (!double.TryParse(m_txt5QtyDiscountDiscount.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].QuantityDiscountDiscount = newValue;

            if (!double.TryParse(m_txt5QtyDiscountQuantity.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].QuantityDiscountQuantity = newValue;

            if (!double.TryParse(m_txt5Transport.Value, NumberStyles.Any, m_fmtProvConvert, out newValue))
            {
                newValue = 0;
            }

            m_listOfPurchasePrices[supplier][4].Transport = newValue;

            if (!string.IsNullOrEmpty(m_txt5PeriodFrom.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt5PeriodFrom.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][4].ValidFrom = newDate;

            if (!string.IsNullOrEmpty(m_txt5PeriodTo.Value))
            {
                newDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txt5PeriodTo.Value));
            }
            else
            {
                newDate = null;
            }

            m_listOfPurchasePrices[supplier][4].ValidTo = newDate;
            // Sequence 5 completes the run from 1 to 5. After this line every one of the five
            // entries reflects the current form, including blank rows.
            m_listOfPurchasePrices[supplier][4].Sequence = 5;
            // The method ends after row five. The updated entries stay in the cache under the
            // supplier key, and no save call is made here.
            m_listOfPurchasePrices[supplier][4].IsDefault = m_cb5Default.SelectedWithSetVisible;
            #endregion
        }

        #endregion
    }
}

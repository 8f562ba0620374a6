/*
 * Fills the default purchase-price text boxes on the item master data form from one of several
 * sources, chosen by the unique ID passed in. Five IDs each copy the ten values of one numbered
 * set of text boxes, sets 1 to 5, straight across as raw text. One further listed ID leaves the
 * default boxes as they are. Any other ID, when m_useGlobalDefault is set, reads the stored
 * purchase-price rows marked as default and converts their dates and numbers to text. The method
 * only writes to the form's controls; it changes neither the flag nor the stored rows.
 */
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        /// <summary>
        /// The only result is the new contents of the Default text boxes. An ID that matches no
        /// case while m_useGlobalDefault is false leaves every box untouched.
        /// </summary>
        private void UpdateDefaultData(string uniqueID)
        {
            switch (uniqueID)
            {
                case "TORDENIA_M_025":
                    // Values are copied exactly as the boxes hold them, with no parsing or
                    // formatting, so whatever a numbered box contains, even empty text, becomes
                    // the default. The same ten assignments repeat in each numbered case, so a new
                    // field has to be added to all five cases and to the row-based branch below.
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

                // Matching this ID explicitly keeps it out of the default branch, so the Default
                // boxes keep their current values instead of being reloaded from the stored rows.
                case "TORDENIA_M_083":
                    break;

                default:
                    // Without the flag, an unknown ID does nothing at all.
                    if (m_useGlobalDefault)
                    {
                        // Each key leads to a list of rows, and the key itself is used only to
                        // reach that list.
                        foreach (string storageUniqueID in m_listOfPurchasePrices.Keys)
                        {
                            for (int i = 0; i < m_listOfPurchasePrices[storageUniqueID].Count; i++)
                            {
                                TordeniaPurchasePricesSELNERIO row = m_listOfPurchasePrices[storageUniqueID][i];
                                // Only the first row marked IsDefault in each list is used,
                                // because the break below skips any later default rows in the same
                                // list.
                                if (row.IsDefault)
                                {
                                    // A missing date clears the box instead of keeping the
                                    // previous default, so an open-ended period shows as empty
                                    // text.
                                    if (m_listOfPurchasePrices[storageUniqueID][i].ValidFrom.HasValue)
                                    {
                                        m_txtDefaultPeriodFrom.Value = SboHelper.ConvertDateToBoundEditTextValue(m_listOfPurchasePrices[storageUniqueID][i].ValidFrom.Value);
                                    }
                                    else
                                    {
                                        m_txtDefaultPeriodFrom.Value = string.Empty;
                                    }
                                    if (m_listOfPurchasePrices[storageUniqueID][i].ValidTo.HasValue)
                                    {
                                        m_txtDefaultPeriodTo.Value = SboHelper.ConvertDateToBoundEditTextValue(m_listOfPurchasePrices[storageUniqueID][i].ValidTo.Value);
                                    }
                                    else
                                    {
                                        m_txtDefaultPeriodTo.Value = string.Empty;
                                    }
                                    // Numbers are turned into text with m_fmtProvConvert, so
                                    // separators follow that provider and not the thread's
                                    // culture. For example, a provider with a comma separator
                                    // would show 12.5 as "12,5".
                                    m_txtDefaultGrossPurchasePrice.Value = m_listOfPurchasePrices[storageUniqueID][i].GrossPurchasePrice.ToString(m_fmtProvConvert);
                                    m_txtDefaultQtyDiscountQuantity.Value = m_listOfPurchasePrices[storageUniqueID][i].QuantityDiscountQuantity.ToString(m_fmtProvConvert);
                                    m_txtDefaultQtyDiscountDiscount.Value = m_listOfPurchasePrices[storageUniqueID][i].QuantityDiscountDiscount.ToString(m_fmtProvConvert);
                                    m_txtDefaultQtyDiscountCost.Value = m_listOfPurchasePrices[storageUniqueID][i].QuantityDiscountCost.ToString(m_fmtProvConvert);
                                    m_txtDefaultNetPurchasePrice.Value = m_listOfPurchasePrices[storageUniqueID][i].NetPurchasePrice.ToString(m_fmtProvConvert);
                                    m_txtDefaultTransport.Value = m_listOfPurchasePrices[storageUniqueID][i].Transport.ToString(m_fmtProvConvert);
                                    m_txtDefaultCosts.Value = m_listOfPurchasePrices[storageUniqueID][i].ExtraCosts.ToString(m_fmtProvConvert);
                                    m_txtDefaultLandedCost.Value = m_listOfPurchasePrices[storageUniqueID][i].LandedCost.ToString(m_fmtProvConvert);
                                    // This break leaves only the inner for loop, and the foreach
                                    // then moves on to the next key. If several lists each hold a
                                    // default row, the one met last in key enumeration order
                                    // supplies the values left in the boxes.
                                    break;
                                }
                            }
                        }
                    }
                    // Reached whether or not the flag was set or any default row was found. When
                    // no row is marked default, the boxes keep their earlier values.
                    break;
            }
        }
    }
}

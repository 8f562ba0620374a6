/*
 * Reads purchase price list numbers from configuration, and copies customer-item special prices
 * from a source view into special prices business objects. GetPriceList fills a static cache of
 * code-to-number pairs on its first call and answers later lookups from that cache, so every
 * instance shares it. GeneratePriceAgreements walks rows sorted by card and item and builds one
 * special prices object per pair. For each pair it sets one date period and adds quantity lines,
 * then saves the object when the pair changes or the rows run out. All of these saves run inside
 * one transaction scope, which is completed only if no exception escapes.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Diagnostics;
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SELNERIO.Providers
{
    public class TordeniaGeneralSELNERIOProvider : SboProvider
    {
        /// <summary>
        /// Maps a configuration code to a price list number and is shared by every instance. It is
        /// reloaded only while it is empty, so if the configuration query returns no rows, every
        /// call runs the query again.
        /// </summary>
        private static Dictionary<string, int> m_listOfPriceLists = new Dictionary<string, int>();

        /// <summary>
        /// Passed to the recordset helper with each query this class runs.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        public TordeniaGeneralSELNERIOProvider()
        { }

        /// <summary>
        /// The connection supplies both the culture used to format query values and the target the
        /// queries run against.
        /// </summary>
        public TordeniaGeneralSELNERIOProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        /// <summary>
        /// Returns the number stored for the given code, or null when the code is not in the cache.
        /// For example, if the configuration row for SELNERIO_NPPL has ConfigValue "3", passing
        /// "SELNERIO_NPPL" returns 3, and any code the query does not select returns null.
        /// </summary>
        public int? GetPriceList(string configValue)
        {
            if (m_listOfPriceLists.Count == 0) //If count == 0 then we will read all PriceLists
            {
                string query = SboCommands.GetPurchasePriceListsFromConfig(this.Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        string code = rs.GetTypedValue<string>("Code");
                        // When a code appears more than once, the first value read is kept.
                        // ConfigValue is read as a string and converted with Convert.ToInt32, so
                        // text that is not a number throws a FormatException.
                        if (!m_listOfPriceLists.ContainsKey(code))
                        m_listOfPriceLists.Add(code,Convert.ToInt32(rs.GetTypedValue<string>("ConfigValue")));
                        rs.MoveNext();//Next cycle
                    }
                }
            }

            if (m_listOfPriceLists.ContainsKey(configValue))
                return m_listOfPriceLists[configValue];
            return null;
        }

        /// <summary>
        /// Writes the period from..to into the special prices for each customer-item pair in the
        /// source view. An existing period is matched on those dates, or on fromUpdate..toUpdate
        /// when both update dates are given.
        /// </summary>
        public void GeneratePriceAgreements(DateTime from, DateTime to, DateTime? fromUpdate, DateTime? toUpdate)
        {
            // If an exception leaves this block before Complete is called, disposing the scope
            // rolls back every AddBO and UpdateBO made in it.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                SboSpecialPricesProvider sboSpecialPricesProvider = new SboSpecialPricesProvider(this.SboConnection);
                SboSpecialPrices prices = null;
                try
                {
                    // These hold the pair currently being built. The source query sorts rows by
                    // CardCode and then ItemCode, so a change in either code means all rows for
                    // the previous pair have been read.
                    string lastCardCode = null;
                    string lastItemCode = null;
                    // True when the current object came from GetNewBO rather than GetBO, which
                    // decides whether it is saved with AddBO or UpdateBO.
                    bool isNew = false;

                    string query = SboCommands.GetPriceAgreementsData(this.Connection.DbCultureInfo);
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        SboSpecialPricesDataAreas dataArea = null;
                        while (!rs.EoF)
                        {
                            if (lastCardCode != rs.GetTypedValue<string>("CardCode") || lastItemCode != rs.GetTypedValue<string>("ItemCode"))
                            {
                                if (prices != null)
                                {
                                    if (isNew)
                                        sboSpecialPricesProvider.AddBO(prices);
                                    else
                                        sboSpecialPricesProvider.UpdateBO(prices);
                                }

                                lastCardCode = rs.GetTypedValue<string>("CardCode");
                                lastItemCode = rs.GetTypedValue<string>("ItemCode");
                                // A null result means there is no stored special price for this
                                // item and card yet, so a new object is created below.
                                prices = sboSpecialPricesProvider.GetBO(lastItemCode, lastCardCode);
                                isNew = false;

                                if (prices == null)
                                {
                                    isNew = true;
                                    prices = sboSpecialPricesProvider.GetNewBO();
                                }

                                // The header values come from the first row of each pair, because
                                // later rows for the same pair skip this block.
                                prices.AutoUpdate = false;
                                prices.ItemCode = lastItemCode;
                                prices.CardCode = lastCardCode;
                                prices.Currency = rs.GetTypedValue<string>("Currency");
                                prices.Price = rs.GetTypedValue<double>("Header_Price");
                                prices.PriceListNum = rs.GetTypedValue<int>("Header_PriceList");
                                prices.DiscountPercent = rs.GetTypedValue<double>("Header_Discount");

                                // Picks the date period to overwrite: one matching the requested
                                // period, one matching the update period, or an empty line with no
                                // price and no discount. A matching period wins over an empty line;
                                // otherwise the first match in list order wins.
                                dataArea = null;
                                foreach (SboSpecialPricesDataAreas tdataArea in prices.SpecialPricesDataAreas)
                                {
                                    if (tdataArea.DateFrom == from && tdataArea.DateTo == to)
                                    {
                                        dataArea = tdataArea;
                                        break;
                                    }
                                    // Clients may have assigned special price periods which have fromUpdate, toUpdate which intersect with the current period.
                                    // if this happens use the original period 
                                    if (fromUpdate.HasValue && toUpdate.HasValue && tdataArea.DateFrom == fromUpdate.Value && tdataArea.DateTo == toUpdate.Value)
                                    {
                                        dataArea = tdataArea;
                                        break;
                                    }
                                    // Example: if the periods are [empty, from..to], the empty one
                                    // is remembered first, then the loop reaches from..to and
                                    // breaks on it, so the matching period wins.
                                    if (dataArea == null && tdataArea.SpecialPrice == 0.0 && tdataArea.Discount == 0.0)
                                    {
                                        dataArea = tdataArea;
                                    }
                                }
                                // When no period matches and none is empty, a new period line is
                                // added to the object.
                                if (dataArea == null)
                                    dataArea = sboSpecialPricesProvider.GetNewAddedSboSpecialPricesDataAreasLine(prices);

                                dataArea.AutoUpdate = false;
                                dataArea.PriceCurrency = rs.GetTypedValue<string>("Currency");
                                dataArea.SpecialPrice = rs.GetTypedValue<double>("Date_Price");
                                dataArea.PriceListNo = rs.GetTypedValue<int>("Date_PriceList");
                                dataArea.Discount = rs.GetTypedValue<double>("Date_Discount");
                                // The chosen period is always given from..to, so a period found
                                // through fromUpdate..toUpdate is moved to the requested dates.
                                dataArea.DateFrom = from;
                                dataArea.DateTo = to;
                            }

                            // Every row, including the first row of a pair, adds or overwrites one
                            // quantity line in the period chosen for that pair.
                            double quantity = rs.GetTypedValue<double>("Quantity");
                            SboSpecialPricesQuantityAreas quantityArea = null;
                            foreach (SboSpecialPricesQuantityAreas tquantityArea in dataArea.SpecialPricesQuantityAreas)
                            {
                                // The first line in list order wins: either one with the same
                                // quantity, or a blank line with quantity zero. Example: with
                                // lines [0, 10] and a row quantity of 10, the zero line is the one
                                // taken.
                                if (tquantityArea.Quantity == quantity || tquantityArea.Quantity == 0.0)
                                {
                                    quantityArea = tquantityArea;
                                    break;
                                }
                            }
                            if (quantityArea == null)
                                quantityArea = sboSpecialPricesProvider.GetNewAddedSboSpecialPricesQuantityAreasLine(dataArea);

                            quantityArea.PriceCurrency = rs.GetTypedValue<string>("Currency");
                            quantityArea.SpecialPrice = rs.GetTypedValue<double>("Quantity_Price");
                            quantityArea.Discount = rs.GetTypedValue<double>("Quantity_Discount");
                            quantityArea.Quantity = quantity;

                            rs.MoveNext();//Next cycle
                        }


                        // The last pair is never followed by a pair change, so it has to be saved
                        // here after the loop.
                        if (prices != null)
                        {
                            if (isNew)
                                sboSpecialPricesProvider.AddBO(prices);
                            else
                                sboSpecialPricesProvider.UpdateBO(prices);
                        }
                    }
                }
                finally
                {
                    // Disposes the object held at the end, whether the loop finished or threw an
                    // exception.
                    if (prices != null)
                    {
                        prices.Dispose();
                        prices = null;
                    }
                }
                // Reached only after all rows are read and saved, which commits them as one unit.
                transactionScope.Complete();
            }
        }
    }
}

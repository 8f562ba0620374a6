/*
 * Finds purchase-price records whose supplier currency has a rate for today that differs from the
 * rate stored on the record. For each one it recomputes the landed cost, writes the new rate and
 * cost back, and copies the gross, net and landed prices into the matching item price-list lines.
 * The price-list numbers and the company admin info are loaded into fields at the start of a run,
 * and the row loop then reads them. All work runs inside one transaction scope, which is completed
 * only after the loop ends. A run handles at most 100 rows, and an exception is logged rather than
 * rethrown.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Fensanix.Sbo.Logex.SELNERIO.Providers;

namespace Fensanix.Sbo.Logex.SELNERIO.UpdatePricesWithExchangeRate
{
    public class UpdatePricesTool
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private string m_connectionString;
        private SboCompanyAdminInfo m_companyAdminInfo;
        /// <summary>
        /// Each run refills these from the price-list codes; when a value is null, item lines for
        /// that list are left unchanged.
        /// </summary>
        private int? m_grossPriceList = null;
        private int? m_netPriceList = null;
        private int? m_landedCostPriceList = null;

        public UpdatePricesTool(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Returns a new open connection on each call; the caller owns it and must dispose it.
        /// </summary>
        private SboConnection GetOpenTordeniaDbConnection()
        {
            SboConnection sboConnection = new SboConnection(m_connectionString);
            sboConnection.Open();
            return sboConnection;
        }

        public void UpdatePricesWithExchangeRate()
        {
            try
            {
                // An exception anywhere inside this block skips scope.Complete, so no part of the
                // run is committed.
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var sboConnection = GetOpenTordeniaDbConnection())
                    {
                        var tordeniaPurchasePricesSELNERIOProvider = new TordeniaPurchasePricesSELNERIOProvider(sboConnection);
                        var generalProvider = new TordeniaGeneralSELNERIOProvider(sboConnection);

                        m_grossPriceList = generalProvider.GetPriceList("SELNERIO_GPPL");
                        m_netPriceList = generalProvider.GetPriceList("SELNERIO_NPPL");
                        m_landedCostPriceList = generalProvider.GetPriceList("SELNERIO_LPPL");

                        var companyProvider = new SboCompanyProvider(sboConnection);
                        // Supplies LocalCurrency, which is set on the landed-cost price line
                        // because the landed cost is already converted with the rate.
                        m_companyAdminInfo = companyProvider.GetAdminInfo();
                        var bpProvider = new SboBusinessPartnerProvider(sboConnection);

                        string query = BuildQuery.GetPurchasePricesAndNewExchangeRate(sboConnection.DbCultureInfo);
                        // Each row pairs one purchase-price record with today's rate for its
                        // business partner's currency.
                        using (ISboRecordset result = SboRecordsetHelper.RunQuery(s_log, query, sboConnection))
                        {
                            // This prints the full match count, even when the 100-row cap stops
                            // the loop earlier.
                            Console.WriteLine(result.RecordCount.ToString() + " lines found to update Prices");
                            int linesFoundCount = 0;
                            while (!result.EoF)
                            {
                                linesFoundCount++;
                                int internalKey = result.GetTypedValue<int>("InternalKey");
                                double landedCost = result.GetTypedValue<double>("NetPurchasePrice");
                                double transport = result.GetTypedValue<double>("Transport");
                                double extraCosts = result.GetTypedValue<double>("ExtraCosts");
                                double rate = result.GetTypedValue<double>("Rate");
                                string cardCode = result.GetTypedValue<string>("CardCode");
                                // Transport and extra costs are percentages, and extra costs apply
                                // to the price after transport. Example: price 100, Transport 10,
                                // ExtraCosts 5, Rate 1.2 gives 100 → 110 → 115.5 → 138.6.
                                landedCost = landedCost + ((landedCost * transport) / 100);
                                landedCost = landedCost + ((landedCost * extraCosts) / 100);
                                landedCost = landedCost * rate;
                                // Storing the new rate makes Rate equal ExchangeRate, so the query
                                // no longer returns this record on a later run the same day.
                                TordeniaPurchasePricesSELNERIO pupr = tordeniaPurchasePricesSELNERIOProvider.GetBO(internalKey);
                                pupr.ExchangeRate = rate;
                                pupr.LandedCost = landedCost;
                                tordeniaPurchasePricesSELNERIOProvider.UpdateBO(pupr);
                                // Item prices change only when the record's CardCode matches the
                                // OITM CardCode returned by the query and the computed landed cost
                                // is positive.
                                if (pupr.CardCode == cardCode && pupr.LandedCost > 0)
                                {
                                    // A new provider is created for each qualifying row on the
                                    // shared connection.
                                    TordeniaItemProvider tordeniaItemProvider = new TordeniaItemProvider(sboConnection);
                                    string currency = "";
                                    string itemCode = pupr.ItemCode;
                                    var item = tordeniaItemProvider.GetBO(itemCode);
                                    try
                                    {
                                        // A line is checked against all three price-list numbers,
                                        // so if two of them were equal, the later assignment would
                                        // overwrite the earlier one.
                                        for (int i = 0; i < item.InternalPriceList.Count; i++)
                                        {
                                            item.InternalPriceList.SetCurrentLine(i);
                                            if (m_grossPriceList.HasValue && item.InternalPriceList.PriceList == m_grossPriceList.Value)
                                            {
                                                item.InternalPriceList.Price = pupr.GrossPurchasePrice;
                                                if (!string.IsNullOrEmpty(currency))
                                                {
                                                    item.InternalPriceList.Currency = currency;
                                                }
                                            }

                                            if (m_netPriceList.HasValue && item.InternalPriceList.PriceList == m_netPriceList.Value)
                                            {
                                                item.InternalPriceList.Price = pupr.NetPurchasePrice;
                                                if (!string.IsNullOrEmpty(currency))
                                                {
                                                    item.InternalPriceList.Currency = currency;
                                                }
                                            }

                                            if (m_landedCostPriceList.HasValue && item.InternalPriceList.PriceList == m_landedCostPriceList.Value)
                                            {
                                                item.InternalPriceList.Price = pupr.LandedCost;
                                                item.InternalPriceList.Currency = m_companyAdminInfo.LocalCurrency;
                                            }
                                        }

                                        // The item is saved once, after every price line has been
                                        // visited.
                                        tordeniaItemProvider.UpdateBO(item);
                                        Console.WriteLine("Item updated :  " + item.ItemCode + " for new Exchange Rate : " + rate);
                                    }
                                    finally
                                    {
                                        // The item is disposed whether the update succeeded or
                                        // threw; the exception still propagates to the outer
                                        // catch.
                                        if (item != null)
                                        {
                                            ((IDisposable)item).Dispose();
                                        }
                                    }
                                }
                                // After the hundredth line the cursor moves past the last record so
                                // EoF ends the loop; the remaining lines wait for a later run.
                                if (linesFoundCount < 100)
                                {
                                    // Below the cap the cursor simply advances, and EoF ends the
                                    // loop once the rows run out.
                                    result.MoveNext();
                                }
                                else
                                {
                                    Console.WriteLine("Max of 100 lines reached");
                                    result.MoveLast();
                                    result.MoveNext();
                                }
                            }
                        }
                    }
                    // This is reached only when every processed row and item update finished
                    // without an exception.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so Main returns normally and the process gives no
                // failure signal beyond this log entry.
                s_log.Error("Error updates prices with exchange rate", ex);
            }
        }

        /// <summary>
        /// Builds the SQL text for the row selection.
        /// </summary>
        private class BuildQuery
        {
            /// <summary>
            /// The joins link each purchase-price record to its business partner, then to that
            /// partner's currency in the rate table, then to its item. Because these are inner
            /// joins, a record with no matching partner, rate or item row is not returned.
            /// </summary>
            internal static string GetPurchasePricesAndNewExchangeRate(CultureInfo cultInfo)
            {
                StringBuilder query = new StringBuilder();

                query.Append("SELECT ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "InternalKey");
                query.Append(",");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "NetPurchasePrice");
                query.Append(",");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "Transport");
                query.Append(",");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "ExtraCosts");
                query.Append(",");
                SqlCommandHelper.AddTableColumnName(query, "ORTT", "Rate");
                query.Append(",");
                SqlCommandHelper.AddTableColumnName(query, "OITM", "CardCode");

                query.Append(" FROM ");
                query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELNERIO_PUPR"));
                query.Append(" INNER JOIN ");
                query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
                query.Append(" on ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "CardCode");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
                query.Append(" INNER JOIN ");
                query.Append(SqlCommandHelper.EscapeTableName("ORTT"));
                query.Append(" on ");
                SqlCommandHelper.AddTableColumnName(query, "ORTT", "Currency");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "OCRD", "Currency");
                query.Append(" INNER JOIN ");
                query.Append(SqlCommandHelper.EscapeTableName("OITM"));
                query.Append(" on ");
                SqlCommandHelper.AddTableColumnName(query, "OITM", "ItemCode");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "ItemCode");

                query.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(query, "ORTT", "RateDate");
                // GETDATE is evaluated on the database server, so "today" is the server's date and
                // not the client's.
                query.Append(" =  CONVERT(DATE,GETDATE()) ");
                query.Append(" AND ");
                // This inequality is what excludes records that already carry today's rate, which
                // makes repeated runs pick up only the rows still pending.
                SqlCommandHelper.AddTableColumnName(query, "ORTT", "Rate");
                query.Append(" <> ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELNERIO_PUPR", "ExchangeRate");

                return query.ToString();
            }
        }
    }
}

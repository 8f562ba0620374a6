/*
 * Looks up shelf-life settings for item, business partner and country combinations, and validates
 * shelf-life rows before they are saved. Three lookups each run a query through SboRecordsetHelper
 * on the provider's Connection. One returns the full business object and fails on more than one
 * match. One returns the day count from the matching row. One, for business partner and country
 * without an item, caches its result in a static dictionary shared by every instance. CheckBO
 * checks that the referenced item and business partner exist and that the day count is not
 * negative.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaShelfLifeItemBusinessPartnerProvider : TordeniaDataInternalKeyProvider<TordeniaShelfLifeItemBusinessPartner>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaShelfLifeItemBusinessPartnerProvider()
        {
        }

        public TordeniaShelfLifeItemBusinessPartnerProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }


        /// <summary>
        /// Zero matches give null and two or more throw, so a caller gets an object only when the
        /// combination is unique.
        /// </summary>
        public TordeniaShelfLifeItemBusinessPartner GetBOShelfLifeOfItemBusinessPartnerAndCountryCode(string itemCode, string cardCode, string countryCode)
        {
            s_log.DebugFormat("Getting shelf life of item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
            string firstBusinessPartnerQuery = SboCommands.GetQueryGetShelfLifeItemBusinessPartnerCountryCode(itemCode, cardCode, countryCode, Connection.DbCultureInfo, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, firstBusinessPartnerQuery, Connection))
            {
                int resultCount = rs.RecordCount;
                switch (resultCount)
                {
                    case 0:
                        s_log.DebugFormat("No shelf life found for item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
                        return null;
                    case 1:
                        s_log.DebugFormat("Shelf life found for item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
                        // The recordset only supplies InternalKey; the full object comes from a
                        // second load through GetBO.
                        return GetBO((int)rs["InternalKey"]);
                    default:
                        s_log.DebugFormat("'{0}' shelf lifes found for item with code '{1}' and business partner with code '{2}' and country code '{3}'", resultCount, itemCode, cardCode, countryCode);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaShelfLifeItemBusinessPartner).ToString(), resultCount));
                }
            }
        }

        /// <summary>
        /// Gets the shelf life in days of item and business partner via item, business partner and country code combination.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="cardCode">The card code.</param>
        /// <param name="countryCode">The country code.</param>
        /// <returns>Null if no shelf life is present or the value if there is.</returns>
        public int? GetShelfLifeOfItemBusinessPartnerAndCountryCode(string itemCode, string cardCode, string countryCode)
        {
            s_log.DebugFormat("Getting shelf life of item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
            DbQueryBuilder firstBusinessPartnerQuery = SboCommands.GetQueryGetShelfLivesItemBusinessPartnerAndCountryCode(itemCode, cardCode, countryCode, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, firstBusinessPartnerQuery, Connection))
            {
                // Unlike the lookup above, several matches are tolerated: the count is only
                // logged, and ShelfLife is read from the row the recordset is positioned on.
                if (!rs.EoF)
                {
                    int resultCount = rs.RecordCount;
                    if (resultCount > 1)
                    {
                        s_log.DebugFormat("'{0}' shelf lives found for item with code '{1}' and business partner with code '{2}' and country code '{3}'", resultCount, itemCode, cardCode, countryCode);
                    }

                    s_log.DebugFormat("Shelf life found for item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
                    return (int)rs["ShelfLife"];
                }

                s_log.DebugFormat("No shelf life found for item with code '{0}' and business partner with code '{1}' and country code '{2}'", itemCode, cardCode, countryCode);
                return null;
            }
        }

        /// <summary>
        /// Private and static, so the cache lasts as long as the process and is shared by every
        /// provider instance, whatever its Connection. Entries are only ever added, in
        /// GetShelfLifeOfBusinessPartnerAndCountryCode, and never removed or refreshed.
        /// </summary>
        private static TordeniaDictionary<string, int?> s_listOfShelfLifeByCustomerCountry;
        /// <summary>
        /// Gets the shelf life in days the of business partner via business partner and country code combination.
        /// </summary>
        /// <param name="cardCode">The card code.</param>
        /// <param name="countryCode">The country code.</param>
        /// <returns></returns>
        public int? GetShelfLifeOfBusinessPartnerAndCountryCode(string cardCode, string countryCode)
        {
            // The key joins both codes with a pipe: cardCode C1 and countryCode NL give "C1|NL",
            // and a null code formats as an empty string.
            string key = string.Format("{0}|{1}", cardCode, countryCode);
            if (s_listOfShelfLifeByCustomerCountry == null)
            {
                s_listOfShelfLifeByCustomerCountry = new TordeniaDictionary<string, int?>();
            }

            // Only a cache miss queries the database. A missing row and an empty U_ShelfLf are
            // both stored as null, so a combination without a value is also queried once only.
            if (!s_listOfShelfLifeByCustomerCountry.ContainsKey(key))
            {
                s_log.DebugFormat("Getting shelf life without item with business partner with code '{0}' and country code '{1}'", cardCode, countryCode);
                string firstBusinessPartnerQuery = SboCommands.GetQueryGetShelfLivesBusinessPartnerAndCountryCode(cardCode, countryCode, Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, firstBusinessPartnerQuery, Connection))
                {
                    if (!rs.EoF)
                    {
                        int resultCount = rs.RecordCount;
                        // As in the item lookup, extra matches are only logged and the current row
                        // is used.
                        if (resultCount > 1)
                        {
                            s_log.DebugFormat("'{0}' shelf lives found without item with business partner with code '{1}' and country code '{2}'", resultCount, cardCode, countryCode);
                        }

                        s_log.DebugFormat("Shelf life found without item with business partner with code '{0}' and country code '{1}'", cardCode, countryCode);
                        object shelfLifeObj = rs["U_ShelfLf"];
                        // A null column value is cached as null instead of being cast, because
                        // unboxing null to int would throw.
                        if (shelfLifeObj == null)
                        {
                            s_log.DebugFormat("Empty Shelf life found without item with business partner with code '{0}' and country code '{1}'", cardCode, countryCode);
                            s_listOfShelfLifeByCustomerCountry.Add(key, null);
                        }
                        else
                        {
                            s_listOfShelfLifeByCustomerCountry.Add(key, (int)shelfLifeObj);
                        }
                    }
                    else
                    {
                        s_log.DebugFormat("No shelf life found without item with business partner with code '{0}' and country code '{1}'", cardCode, countryCode);
                        s_listOfShelfLifeByCustomerCountry.Add(key, null);
                    }
                }
            }

            // The indexer finds the key here, because every branch above adds it on a miss.
            return s_listOfShelfLifeByCustomerCountry[key];
        }

        protected override void CheckBO(Collection<FensanixError> errors, TordeniaShelfLifeItemBusinessPartner bo, bool baseDocumentIsClosing = false)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Only null is rejected here. The existence check below still runs with the same
            // ItemCode, so a null code can add a second error.
            if (bo.ItemCode == null)
            {
                errors.Add(FensanixErrors.ItemCodeOfShelfLifeNotFilledIn(s_log, bo.InternalKey));
            }

            // CardCode is optional: a null or empty code skips the partner check, and only a
            // filled-in code must match an existing business partner.
            if (!String.IsNullOrEmpty(bo.CardCode))
            {
                if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(SboBusinessPartner), bo.CardCode))
                {
                    errors.Add(FensanixErrors.BusinessPartnerNotFoundWithCode(s_log, bo.CardCode));
                }
            }

            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(SboItem), bo.ItemCode))
            {
                errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
            }

            // Zero is accepted; only values below zero are errors.
            if (bo.ShelfLifeInDays < 0)
            {
                errors.Add(FensanixErrors.ShelfLifeOfItemBusinessPartnerCanNotBeNegative(s_log, bo.InternalKey, bo.ShelfLifeInDays));
            }
        }
    }
}

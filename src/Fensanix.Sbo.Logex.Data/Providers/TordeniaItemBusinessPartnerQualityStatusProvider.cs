/*
 * Looks up and validates records that link an item to a business partner with a quality status.
 * GetQualityStatusOfItemAndBusinessPartner returns only the status code and remembers every
 * answer, found or not, in a dictionary shared by all instances.
 * GetBOQualityStatusOfItemBusinessPartner runs the same query without the cache and loads the
 * whole record through the inherited GetBO. CheckBO extends the inherited validation. Both lookups
 * read this.Connection, so it must be set before they are called.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Collections.ObjectModel;
using System.Reflection;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaItemBusinessPartnerQualityStatusProvider : TordeniaDataInternalKeyProvider<TordeniaItemBusinessPartnerQualityStatus>
   {
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      /// <summary>
      /// Static, so cached answers are shared by every provider instance and connection and last
      /// for the life of the type. Nothing in this class removes or refreshes an entry.
      /// </summary>
      private static TordeniaDictionary<string, string> s_listOfQualityStatusByItemBusinessPartner = null;
      private static readonly object s_cacheLock = new object();

      public TordeniaItemBusinessPartnerQualityStatusProvider()
      {
      }

      public TordeniaItemBusinessPartnerQualityStatusProvider(TordeniaDbConnection conn)
      {
         this.Connection = conn;
      }

      public string GetQualityStatusOfItemAndBusinessPartner(string itemCode, string cardCode)
      {
         // Card code comes first in the key, though it is the second parameter: item "A1" and
         // partner "C7" give "C7|A1".
         string key = string.Format("{0}|{1}", cardCode, itemCode);
         // The lock spans the database query, so concurrent callers queue, but no key can be
         // missed and added by two threads at once.
         lock (s_cacheLock)
         {
            if (s_listOfQualityStatusByItemBusinessPartner == null)
            {
               s_listOfQualityStatusByItemBusinessPartner = new TordeniaDictionary<string, string>();
            }

            if(!s_listOfQualityStatusByItemBusinessPartner.ContainsKey(key))
            {
               string query = SboCommands.GetQualityStatusForItemAndBusinessPartner(itemCode, cardCode, this.Connection.DbTool);
               using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
               {
                  // A pair with no row is stored as null, so later calls return null without
                  // querying again. Only the first row's code is used.
                  s_listOfQualityStatusByItemBusinessPartner.Add(key, (!rs.EoF) ? rs.GetTypedValue<string>("QualityStatusCode") : null);
               }
            }

            return s_listOfQualityStatusByItemBusinessPartner[key];
         }
      }

      /// <summary>
      /// Problems are appended to errors rather than thrown, and all checks still run after one
      /// fails.
      /// </summary>
      protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemBusinessPartnerQualityStatus bo, bool baseDocumentIsClosing)
      {
         base.CheckBO(errors, bo, baseDocumentIsClosing);

         if (bo.ItemCode == null)
         {
            errors.Add(FensanixErrors.ItemCodeNotFilledIn(s_log, bo.InternalKey.ToString(), "TORDENIA_IBPQ"));
         }

         // The card code is optional and is only looked up when it is filled in.
         if (!string.IsNullOrEmpty(bo.CardCode))
         {
            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(SboBusinessPartner), bo.CardCode))
            {
               errors.Add(FensanixErrors.BusinessPartnerNotFoundWithCode(s_log, bo.CardCode));
            }
         }

         if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(SboItem), bo.ItemCode))
         {
            errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
         }
      }

      public TordeniaItemBusinessPartnerQualityStatus GetBOQualityStatusOfItemBusinessPartner(string itemCode, string cardCode)
      {
         s_log.DebugFormat("Getting quality status of item with code '{0}' and business partner with code '{1}'", itemCode, cardCode);

         string query = SboCommands.GetQualityStatusForItemAndBusinessPartner(itemCode, cardCode, this.Connection.DbTool);
         using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
         {
            // Uses the same query as the cached lookup, but here the row count decides the
            // outcome. No rows gives null, one row loads the full record by its InternalKey, and
            // more than one throws.
            int recordCount = rs.RecordCount;
            switch (recordCount)
            {
               case 0:
                  {
                     s_log.DebugFormat("No quality status found for item with code '{0}' and business partner with code '{1}'", itemCode, cardCode);
                     return null;
                  }
               case 1:
                  {
                     s_log.DebugFormat("Quality status found for item with code '{0}' and business partner with code '{1}'", itemCode, cardCode);

                     return this.GetBO((int)rs["InternalKey"]);
                  }
               default:
                  {
                     s_log.DebugFormat("'{0}'quality statusses found for item with code '{1}' and business partner with code '{2}'", recordCount, itemCode, cardCode);
                     throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaItemBusinessPartnerQualityStatus).ToString(), recordCount));
                  }
            }
         }
      }
   }
}

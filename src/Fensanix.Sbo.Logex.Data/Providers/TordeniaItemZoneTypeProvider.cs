/*
 * Reads and validates the records that link items to zone types. GetZoneTypesForItem and
 * GetItemsForZoneType walk a recordset and return bare codes, one in each direction.
 * GetZoneTypesOfItem returns the full records through a where clause, and GetItemZoneType finds
 * the single record for an item and zone type pair. The query builders here take the connection's
 * DbCultureInfo. Every method reads this.Connection, so after the parameterless constructor it
 * must be set first.
 */
using Fensanix.Foundation;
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
   public class TordeniaItemZoneTypeProvider : TordeniaDataInternalKeyProvider<TordeniaItemZoneType>
   {
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public TordeniaItemZoneTypeProvider()
      {
      }

      public TordeniaItemZoneTypeProvider(TordeniaDbConnection conn)
      {
         this.Connection = conn;
      }

      public Collection<string> GetZoneTypesForItem(string itemCode)
      {
         s_log.DebugFormat("Getting zone types for item with code '{0}'", itemCode);

         // An item with no zone types yields an empty collection, never null.
         Collection<string> zoneTypeCodes = new Collection<string>();
         string query = SboCommands.GetQueryGetZoneTypesForItem(itemCode, this.Connection.DbCultureInfo);
         using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
         {
            // MoveNext is required on each pass; without it the loop would read the same row
            // forever.
            while (!rs.EoF)
            {
               zoneTypeCodes.Add(rs.GetTypedValue<string>("ZoneTypeCode"));
               rs.MoveNext();
            }
         }

         return zoneTypeCodes;
      }

      public Collection<string> GetItemsForZoneType(string zoneTypeCode)
      {
         s_log.DebugFormat("Getting items for zone type with code '{0}'", zoneTypeCode);

         Collection<string> itemCodes = new Collection<string>();
         // Same pattern as GetZoneTypesForItem in the other direction, returning the item codes of
         // one zone type. An unknown code gives an empty collection.
         string query = SboCommands.GetQueryGetItemsForZoneType(zoneTypeCode, this.Connection.DbCultureInfo);
         using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
         {
            while (!rs.EoF)
            {
               itemCodes.Add(rs.GetTypedValue<string>("ItemCode"));
               rs.MoveNext();
            }
         }

         return itemCodes;
      }

      public Collection<TordeniaItemZoneType> GetZoneTypesOfItem(string itemCode)
      {
         s_log.DebugFormat("Getting zone types for item with code '{0}'", itemCode);

         // The helper fills boCollection in place, and the method returns the collection it
         // created, which is empty if nothing matches.
         Collection<TordeniaItemZoneType> boCollection = new Collection<TordeniaItemZoneType>();
         string whereClause = SboCommands.GetWhereClauseGetZoneTypesOfItem(itemCode, this.Connection.DbCultureInfo);

         TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaItemZoneType), whereClause, null, false, boCollection);

         return boCollection;
      }

      public TordeniaItemZoneType GetItemZoneType(string itemCode, string zoneTypeCode)
      {
         s_log.DebugFormat("Getting item zone type for item with code '{0}' and zone type with code '{1}'", itemCode, zoneTypeCode);

         string query = SboCommands.GetQueryGetItemZoneType(itemCode, zoneTypeCode, this.Connection.DbCultureInfo);
         using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
         {
            // Zero rows gives null, one row loads the full record through the inherited GetBO, and
            // two or more throw. Duplicates for a pair therefore surface as an error rather than a
            // silent pick.
            int recordCount = rs.RecordCount;
            switch (recordCount)
            {
               case 0:
                  {
                     s_log.DebugFormat("No item zone type found for item with code '{0}' and zone type with code '{1}'", itemCode, zoneTypeCode);
                     return null;
                  }
               case 1:
                  {
                     s_log.DebugFormat("Item zone type found for item with code '{0}' and zone type with code '{1}'", itemCode, zoneTypeCode);
                     return this.GetBO(rs.GetTypedValue<int>("InternalKey"));
                  }
               default:
                  {
                     s_log.DebugFormat("'{0}' item zone types found for item with code '{1}' and zone type with code '{2}'", recordCount, itemCode, zoneTypeCode);
                     throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaItemZoneType).ToString(), recordCount));
                  }
            }
         }
      }

      /// <summary>
      /// Unlike the weighing room checks, problems are added to errors here, and every check runs
      /// even after one fails.
      /// </summary>
      protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemZoneType bo, bool baseDocumentIsClosing)
      {
         base.CheckBO(errors, bo, baseDocumentIsClosing);

         if(bo.ItemCode == null)
         {
            errors.Add(FensanixErrors.ItemCodeOfItemZoneTypeNotFilledIn(s_log, bo.InternalKey));
         }

         if (bo.ZoneTypeCode == null)
         {
            errors.Add(FensanixErrors.ZoneTypeCodeOfItemZoneTypeNotFilledIn(s_log, bo.InternalKey));
         }

         // Only the item code is looked up, against TordeniaItem; the zone type code is checked
         // for null alone.
         if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(TordeniaItem), bo.ItemCode))
         {
            errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
         }
      }
   }
}

/*
 * Manages records that give an item, per warehouse, a default storage location or zone. Lookups
 * can collect all matching records for an item through a where clause, fetch one match for an
 * item, warehouse and code through a query, or return the raw recordset. CheckBO requires two
 * things: the item must exist, and the default code must resolve to a zone of the record's
 * warehouse or to a storage location whose general record lies in that warehouse.
 * ChecItemWarehouseDefaultLocation turns those errors into an exception. Adding a record runs the
 * insert and its transaction notification inside one transaction scope.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
using JetBrains.Annotations;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaItemWarehouseDefaultLocationProvider : TordeniaDataInternalKeyProvider<TordeniaItemWarehouseDefaultLocation>
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// This constructor sets no connection itself.
      /// </summary>
      public TordeniaItemWarehouseDefaultLocationProvider()
      {
      }

      public TordeniaItemWarehouseDefaultLocationProvider(
         TordeniaDbConnection conn)
      {
         Connection = conn;
      }

      public Collection<TordeniaItemWarehouseDefaultLocation> GetItemWarehouseDefaultLocationsOfZones(string itemCode)
      {
         s_log.DebugFormat("Getting default warehouse locations for item with code '{0}'", itemCode);

         Collection<TordeniaItemWarehouseDefaultLocation> ret = new Collection<TordeniaItemWarehouseDefaultLocation>();

         // SboCommands builds the where clause from the item code and the connection's database
         // culture. Matching rows are loaded as TordeniaItemWarehouseDefaultLocation objects.
         string whereClause = SboCommands.GetWhereClauseGetBatchAttributesOfItem(itemCode, Connection.DbCultureInfo);

         TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
            s_log,
            Connection,
            typeof(TordeniaItemWarehouseDefaultLocation),
            whereClause,
            null,
            false,
            ret);

         // Holds whatever rows the helper added to it; it is a new collection on each call.
         return ret;
      }

      protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemWarehouseDefaultLocation bo, bool baseDocumentIsClosing)
      {
         // The base checks run first, and this method only appends errors, so the caller sees
         // every problem together.
         base.CheckBO(errors, bo, baseDocumentIsClosing);

         if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaItem), bo.ItemCode))
         {
            errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
         }

         // All three lookups use the same DefaultLocationZone code, because that field may name
         // either a zone or a storage location.
         TordeniaOseStorageLocationGeneralProvider oseStorageLocationGeneralProvider = new TordeniaOseStorageLocationGeneralProvider(Connection);
         TordeniaOseZoneProvider zoneProvider = new TordeniaOseZoneProvider(Connection);
         TordeniaOseGeneralProvider oseGeneralProvider = new TordeniaOseGeneralProvider(Connection);
         TordeniaOseZone zone = zoneProvider.GetBO(bo.DefaultLocationZone);
         TordeniaOseStorageLocationGeneral location = oseStorageLocationGeneralProvider.GetBO(bo.DefaultLocationZone);
         TordeniaOseGeneral containerZone = oseGeneralProvider.GetBO(bo.DefaultLocationZone);
         // The code passes if it is a zone of the record's warehouse. Otherwise it must be a
         // storage location whose general record lies in that warehouse. Example: code Z1 is a
         // zone of warehouse W2, the record says W1, and no storage location Z1 exists, so both
         // errors below are added.
         if (zone == null || zone.TordeniaWarehouseCode != bo.TordeniaWhsCode)
         {
            if (location == null || containerZone == null || containerZone.TordeniaWarehouseCode != bo.TordeniaWhsCode)
            {
               // Both errors are reported because either kind of code could have been meant.
               errors.Add(FensanixErrors.ZoneTypeNotFoundWithCode(s_log, bo.DefaultLocationZone));
               errors.Add(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.DefaultLocationZone));
            }
         }
      }

      public void ChecItemWarehouseDefaultLocation(TordeniaItemWarehouseDefaultLocation bo)
      {
         Collection<FensanixError> errors = new Collection<FensanixError>();
         // baseDocumentIsClosing is always false for this standalone check.
         CheckBO(errors, bo, false);
         if (FensanixErrorHelper.HasErrors(errors))
         {
            // All collected errors are wrapped in one exception, identified by the record's type
            // and InternalKey.
            throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ErrorUpdatingBO(s_log, typeof(TordeniaItemWarehouseDefaultLocation).ToString(), Convert.ToString(bo.InternalKey), errors));
         }

      }

      public TordeniaItemWarehouseDefaultLocation GetItemWarehouseDefaultLocation(string itemCode, string tordeniaWarehouse, string locationOrZoneCode)
      {
         s_log.DebugFormat("Getting item warehouse default location for item with code '{0}' and warehouse '{1}' and code '{2}'",
            itemCode,
            tordeniaWarehouse,
            locationOrZoneCode);

         // A new object is returned even when no single match exists, so the result is never null.
         // Only the three fields copied below are filled.
         TordeniaItemWarehouseDefaultLocation retval = new TordeniaItemWarehouseDefaultLocation();
         string query = SboCommands.GetQueryGetItemDefaultWarehouseLocation(itemCode, tordeniaWarehouse, locationOrZoneCode, Connection.DbCultureInfo);
         using (ISboRecordset rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    query,
                    Connection))
         {
            int recordCount = rs.RecordCount;
            // Only exactly one row fills the result; zero rows or several rows are logged and
            // leave it unfilled. For example, two matching rows give an object whose ItemCode
            // stays unset.
            switch (recordCount)
            {
               case 0:
                  s_log.DebugFormat("No item - Warehouse - default location found for item with code '{0}' and warehouse with code '{1}' and location or zone with code '{2}'",
                     itemCode,
                     tordeniaWarehouse,
                     locationOrZoneCode);
                  break;
               case 1:
                  s_log.DebugFormat("Item - Warehouse - default location found for item with code '{0}' and warehouse with code '{1}' and location or zone with code '{2}'",
                     itemCode,
                     tordeniaWarehouse,
                     locationOrZoneCode);
                  retval.ItemCode = Convert.ToString(rs["ItemCode"]);
                  retval.TordeniaWhsCode = Convert.ToString(rs["TordeniaWhsCode"]);
                  retval.DefaultLocationZone = Convert.ToString(rs["DefaultLocationZone"]);
                  break;
               default:
                  s_log.DebugFormat("'{0}' Item - Warehouse - default location found for item with code '{1}' and warehouse with code '{2}' and location or zone with code '{3}''",
                     recordCount,
                     itemCode,
                     tordeniaWarehouse,
                     locationOrZoneCode);
                  break;
            }
            // Returning inside the using block still disposes the recordset.
            return retval;
         }
      }

      /// <summary>
      /// The insert and the transaction notification share one scope. If either throws, Complete is
      /// never reached, and disposing the scope aborts the transaction.
      /// </summary>
      public override string AddBO(TordeniaItemWarehouseDefaultLocation bo)
      {
         string resultKey;

         // ensure data consistency
         using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
         {
            // add the bo
            resultKey = base.AddBO(bo);

            // transaction note trigger on add
            RunTransactionNotification(bo, SboTransactionType.Add);

            transactionScope.Complete();
         }

         return resultKey;
      }

      public ISboRecordset GetBatchAttributesInfoOfItem(string itemCode)
      {
         s_log.DebugFormat("Getting warehouse default locations for item with code '{0}'", itemCode);

         string query = SboCommands.GetQueryGetItemDefaultWarehouseLocations(itemCode, Connection.DbCultureInfo);
         // The open recordset goes back to the caller, who owns it and must dispose it.
         return SboRecordsetHelper.RunQuery(s_log, query, Connection);
      }
   }
}

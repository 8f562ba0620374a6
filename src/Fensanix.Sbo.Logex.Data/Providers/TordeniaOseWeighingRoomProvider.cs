/*
 * Manages weighing rooms, storage locations that each have an input location, an output location
 * and a default weigh strategy. CheckBO refuses a room whose locations are unknown, are themselves
 * weighing rooms or are used by warehouse automation. It also refuses an active room without both
 * locations, and GetNewBO starts rooms inactive so that a fresh room passes that rule.
 * GetParentWeighingRoomForLocation climbs a location's parent chain to the nearest weighing room.
 * The warehouse queries return views of rooms, and GetFirstActiveWeighingRoomByName takes the
 * first active one by name. All of it runs on this.Connection, which must be set first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaOseWeighingRoomProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseWeighingRoom>
   {
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public TordeniaOseWeighingRoomProvider()
      {
      }

      public TordeniaOseWeighingRoomProvider(TordeniaDbConnection conn)
      {
         this.Connection = conn;
      }


      public override TordeniaOseWeighingRoom GetNewBO()
      {
         TordeniaOseWeighingRoom tordeniaOseWeighingRoom = base.GetNewBO();
         tordeniaOseWeighingRoom.IsActive = false;

         return tordeniaOseWeighingRoom;
      }

      /// <summary>
      /// Every failure here throws a FensanixException at once instead of being added to errors, so
      /// the first problem found stops validation.
      /// </summary>
      protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseWeighingRoom bo, bool baseDocumentIsClosing)
      {
         base.CheckBO(errors, bo, baseDocumentIsClosing);

         bool locationsSet = true;

         if (!string.IsNullOrEmpty(bo.InputLocationCode))
         {
            // The general location provider must return a location whose code equals the input
            // code exactly, compared ordinally and so case-sensitively.
            using (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseStorageLocationGeneral loc = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.InputLocationCode))
            {
               if (loc == null || string.CompareOrdinal(loc.Code, bo.InputLocationCode) != 0)
               {
                  throw new FensanixException(FensanixErrors.UnknownLocationForWeighingRoom(s_log, bo.InputLocationCode, bo.Code, "input"));
               }

               // A location that loads as a weighing room is rejected, so one weighing room cannot
               // serve as another's location.
               using (TordeniaOseWeighingRoom wRoom = this.GetBO(bo.InputLocationCode))
               {
                  if (wRoom != null)
                  {
                     throw new FensanixException(FensanixErrors.LocationForWeighingRoomCannotBeWeighingRoom(s_log, bo.InputLocationCode, bo.Code, "input"));
                  }
               }

               TordeniaOseWarehouseAutomationProvider waProvider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
               if (waProvider.ContainsLocationForWA(new List<string> { bo.InputLocationCode }))
               {
                  throw new FensanixException(FensanixErrors.LocationForWeighingRoomCannotExistAsLocationForWarehouseAutomation(s_log, bo.InputLocationCode, "input"));
               }
            }
         }
         else
         {
            locationsSet = false;
         }

         // The output location gets the same three checks as the input, with "output" in the
         // error.
         if (!string.IsNullOrEmpty(bo.OutputLocationCode))
         {
            using (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseStorageLocationGeneral loc = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.OutputLocationCode))
            {
               if (loc == null || string.CompareOrdinal(loc.Code, bo.OutputLocationCode) != 0)
               {
                  throw new FensanixException(FensanixErrors.UnknownLocationForWeighingRoom(s_log, bo.OutputLocationCode, bo.Code, "output"));
               }

               using (TordeniaOseWeighingRoom wRoom = this.GetBO(bo.OutputLocationCode))
               {
                  if (wRoom != null)
                  {
                     throw new FensanixException(FensanixErrors.LocationForWeighingRoomCannotBeWeighingRoom(s_log, bo.OutputLocationCode, bo.Code, "output"));
                  }
               }

               TordeniaOseWarehouseAutomationProvider waProvider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
               if (waProvider.ContainsLocationForWA(new List<string> { bo.OutputLocationCode }))
               {
                  throw new FensanixException(FensanixErrors.LocationForWeighingRoomCannotExistAsLocationForWarehouseAutomation(s_log, bo.OutputLocationCode, "output"));
               }
            }
         }
         else
         {
            locationsSet = false;
         }

         // Either code may be empty on its own; only an active room needs both. Input "L1" with no
         // output passes while the room is inactive and throws once IsActive is true.
         if (!locationsSet && bo.IsActive)
         {
            throw new FensanixException(FensanixErrors.InOrOutputLocationNotSet(s_log, bo.Code));
         }
      }

      /// <summary>
      /// Copies the four weighing room fields after the inherited copy has run.
      /// </summary>
      public override void Copy(TordeniaOseWeighingRoom source, TordeniaOseWeighingRoom destination)
      {
         base.Copy(source, destination);

         destination.InputLocationCode = source.InputLocationCode;
         destination.IsActive = source.IsActive;
         destination.OutputLocationCode = source.OutputLocationCode;
         destination.DefaultWeighStrategy = source.DefaultWeighStrategy;
      }

      public string GetParentWeighingRoomForLocation(string locationCode)
      {
         return GetParentWeighingRoomForLocation(locationCode, 0);
      }

      /// <summary>
      /// Each step queries the parent of the current code and returns it if it is a weighing room;
      /// otherwise it climbs on from that parent. The counter caps the climb: calls with counter 0
      /// through 1000 query, and the next call returns null, so a cyclic or very deep chain ends
      /// after 1001 lookups. The starting location itself is never returned, only an ancestor.
      /// </summary>
      private string GetParentWeighingRoomForLocation(string locationCode, int counter)
      {
         if(counter > 1000)
         {
            return null;
         }

         string query = SboCommands.GetQueryGetOseParentElement(locationCode, this.Connection.DbCultureInfo);
         using(ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
         {
            if (!rs.EoF)
            {
               string weighingRoomCode = rs.GetTypedValue<string>("ParentCode");

               // DoesBOExists is tried before the emptiness check, and a missing or empty parent
               // ends the climb with null.
               if (this.DoesBOExists(weighingRoomCode))
               {
                  return weighingRoomCode;
               }
               else if (!string.IsNullOrEmpty(weighingRoomCode))
               {
                  counter++;
                  return this.GetParentWeighingRoomForLocation(weighingRoomCode, counter);
               }
            }
         }

         return null;
      }

      public TordeniaOseStorageLocationView GetAllActiveWeighingRoomsOfWarehouse(string oseTordeniaWarehouseCode, string weighStrategy, bool orderByName)
      {
         s_log.DebugFormat("Getting all weighing rooms of fensanix warehouse '{0}'", oseTordeniaWarehouseCode);

         // Passes true where GetAllWeighingRoomsOfWarehouse passes null for the same query
         // argument; otherwise the two methods are the same. The caller owns the returned view and
         // should dispose it.
         string query = SboCommands.GetQueryGetAllWeighingRoomsOfWarehouse(oseTordeniaWarehouseCode, orderByName, weighStrategy, true, this.Connection.DbCultureInfo);
         return SboRecordsetHelper.RunQuery<TordeniaOseStorageLocationView>(s_log, query, this.Connection);
      }

      public TordeniaOseStorageLocationView GetAllWeighingRoomsOfWarehouse(string oseTordeniaWarehouseCode, string weighStrategy, bool orderByName)
      {
         s_log.DebugFormat("Getting all weighing rooms of fensanix warehouse '{0}'", oseTordeniaWarehouseCode);

         string query = SboCommands.GetQueryGetAllWeighingRoomsOfWarehouse(oseTordeniaWarehouseCode, orderByName, weighStrategy, null, this.Connection.DbCultureInfo);
         return SboRecordsetHelper.RunQuery<TordeniaOseStorageLocationView>(s_log, query, this.Connection);
      }

      public string GetFirstActiveWeighingRoomByName(string oseTordeniaWarehouseCode, string weighStrategy)
      {
         string weighingRoomCode = null;

         // Passing true for orderByName makes the first row the first room by name.
         using (TordeniaOseStorageLocationView locationView = this.GetAllActiveWeighingRoomsOfWarehouse(oseTordeniaWarehouseCode, weighStrategy, true))
         {
            // The break means the loop body runs at most once, so only the first row is read. If
            // there are no rooms, the result stays null.
            while (!locationView.EoF)
            {
               weighingRoomCode = locationView.Code;
               break;
            }
         }

         return weighingRoomCode;
      }
   }
}

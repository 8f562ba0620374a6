/*
 * Keeps a process-wide cache of storage locations keyed by code, filled once from a query and then
 * read by static lookups. Constructing the provider with a connection loads the cache if it is
 * still empty. GetLocationDetails returns null until a load has succeeded, and also for unknown
 * codes. Once set, the cache is not reloaded.
 */
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.CalvaRex.DataObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.Providers {
  /// <summary>
  /// This class provides functionality for TordeniaOseStorageLocation entities.
  /// </summary>
  public class TordeniaOseStorageLocationProviderPL : SboProvider {
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Null until the first successful load, and shared by every instance and every connection.
    /// </summary>
    private static TordeniaDictionary<string, StorageLocationWithType> s_storageLocations;

    #region Constructors

    /// <summary>
    /// Standard constructor
    /// </summary>
    public TordeniaOseStorageLocationProviderPL() {
    }

    /// <summary>
    /// Standard constructor
    /// </summary>
    public TordeniaOseStorageLocationProviderPL(TordeniaDbConnection conn) {
      Connection = conn;

      // The load is static and runs only while the cache is empty, so later constructions reuse
      // the first connection's data.
      GetLocationList(conn);
    }

    public static void GetLocationList(TordeniaDbConnection conn) {
      if (s_storageLocations == null) {
        // The cache is assigned only after filling, so if the query fails it stays null and a later
        // call loads it again.
        var locations = new TordeniaDictionary<string, StorageLocationWithType>();
        string query = SboCommands.GetQueryGetStorageLocations(conn.DbTool);
        using (var rst = SboRecordsetHelper.RunQuery(s_log, query, conn)) {
          while (!rst.EoF) {
            var sl = new StorageLocationWithType();

            sl.Code = rst.GetTypedValue<string>("Code");
            // Only the exact value "Y" marks a pick location, so any other value, including
            // lowercase "y", gives false.
            sl.IsPickLoc = rst.GetTypedValue<string>("IsPickLoc") == "Y";
            sl.LocationType = rst.GetTypedValue<string>("LocationType");
            sl.TordeniaWhsCode = rst.GetTypedValue<string>("TordeniaWhsCode");
            sl.Sequence = rst.GetTypedValue<int>("Sequence");
            sl.TypeCode = rst.GetTypedValue<string>("TypeCode");

            locations.Add(sl.Code, sl);

            rst.MoveNext();
          }
        }
        s_storageLocations = locations;
      }
    }

    public static StorageLocationWithType GetLocationDetails(string locationCode) {
      // The null check covers lookups made before any load, which then return null instead of
      // throwing.
      if(s_storageLocations != null && s_storageLocations.ContainsKey(locationCode)) {
        return s_storageLocations[locationCode];
      } else {
        return null;
      }
      
    }

    #endregion Constructors
  }
}

/*
 * Manages dock storage locations. It sets defaults for new docks, adds a dock type check to the
 * base item-storage check, and queries the active loading and unloading docks and the sales-pick
 * destinations of a warehouse. The first loading dock and the first unloading dock of each
 * warehouse are kept in static dictionaries shared by all instances. On add and update,
 * IsDestinationForPicking is overwritten with IsLoadingDock, so a dock saved through this provider
 * is a picking destination exactly when it is a loading dock.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System.Data.Common;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaOseDockProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseDock>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Maps a warehouse code to the code of its first active loading dock. This class only adds
		/// entries, and only for warehouses where a dock was found.
		/// </summary>
		private static TordeniaDictionary<string, string> s_cacheFirstLoadingDockOfWarehouse = new TordeniaDictionary<string, string>();
		private static TordeniaDictionary<string, string> s_cacheFirstUnloadingDockOfWarehouse = new TordeniaDictionary<string, string>();

		public TordeniaOseDockProvider()
		{
		}

		public TordeniaOseDockProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		public override TordeniaOseDock GetNewBO()
		{
			TordeniaOseDock dock = base.GetNewBO();
			dock.IsLoadingDock = false;
			dock.IsUnloadingDock = false;
            dock.IsDestinationForPicking = false;
			return dock;
		}

		/// <summary>
		/// The base rules decide first; a dock adds no item-specific restriction beyond requiring
		/// that the location really is a dock.
		/// </summary>
		public override bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
		{
			if (!base.CanItemBeStoredOnStorageLocation(storageLocation, itemCode, itemQuantityItriKeysBatchNums))
			{
				return false;
			}

			Foundation.Validate.IsOfType(storageLocation, "StorageLocationObject", typeof(TordeniaOseDock));
			
			s_log.DebugFormat("The item with code '{0}' can be stored on dock with code '{1}'.", itemCode, storageLocation.Code);
			return true;
		}

		public TordeniaOseDockWithWarehouseView GetAllActiveLoadingDocksOfWarehouse(string oseWarehouseCode)
		{
			s_log.DebugFormat("Getting all loading docks of fensanix warehouse '{0}'", oseWarehouseCode);

			string query = SboCommands.GetQueryGetAllLoadingDocksOfWarehouse(oseWarehouseCode, this.Connection.DbCultureInfo);
			return SboRecordsetHelper.RunQuery<TordeniaOseDockWithWarehouseView>(s_log, query, this.Connection);
		}

		public TordeniaOseDockWithWarehouseView GetAllActiveUnloadingDocksOfWarehouse(string oseWarehouseCode)
		{
			s_log.DebugFormat("Getting all unloading docks of fensanix warehouse '{0}'", oseWarehouseCode);

			string query = SboCommands.GetQueryGetAllUnloadingDocksOfWarehouse(oseWarehouseCode, this.Connection.DbCultureInfo);
			return SboRecordsetHelper.RunQuery<TordeniaOseDockWithWarehouseView>(s_log, query, this.Connection);
		}

        /// <summary>
        /// Returns the Code of the first row the destination query yields, or null when it yields
        /// none. The flag is passed to the query to widen the set of candidate locations.
        /// </summary>
        public string GetFirstDestinationLocationForSalesPickList(string tordeniaWarehouse, bool alsoGetCanBeDestinationForPicking)
        {
            string query = SboCommands.GetQueryGetAllDestinationLocationsOfWarehouseForSalesPicking(tordeniaWarehouse, alsoGetCanBeDestinationForPicking, this.Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("Code");
                }
            }

            return null;
        }

        public string GetFirstLoadingDockOfWarehouse(string warehouse)
		{
			string firtLoadingDock;
			// On a cache miss the loading-dock view is queried. A warehouse without a loading dock
			// is never cached, so it is queried again on every call.
			if (!s_cacheFirstLoadingDockOfWarehouse.TryGetValue(warehouse, out firtLoadingDock))
			{
				using (TordeniaOseDockWithWarehouseView dockView = this.GetAllActiveLoadingDocksOfWarehouse(warehouse))
				{
					// The view is positioned on its first row, so Code is the first dock in the
					// query's order. With zero rows, null is returned.
					firtLoadingDock = dockView.RecordCount > 0 ? dockView.Code : null;
					if (firtLoadingDock != null)
					{
						s_cacheFirstLoadingDockOfWarehouse.Add(warehouse, firtLoadingDock);
					}
				}
			}

			return firtLoadingDock;
		}

		public string GetFirstUnloadingDockOfWarehouse(string warehouse)
		{
			string firtLoadingDock;
			// Mirrors the loading-dock lookup, using the unloading-dock query and its own cache.
			if (!s_cacheFirstUnloadingDockOfWarehouse.TryGetValue(warehouse, out firtLoadingDock))
			{
				using (TordeniaOseDockWithWarehouseView dockView = this.GetAllActiveUnloadingDocksOfWarehouse(warehouse))
				{
					firtLoadingDock = dockView.RecordCount > 0 ? dockView.Code : null;
					if (firtLoadingDock != null)
					{
						s_cacheFirstUnloadingDockOfWarehouse.Add(warehouse, firtLoadingDock);
					}
				}
			}

			return firtLoadingDock;
		}

		/// <summary>
		/// IsDestinationForPicking is not copied because AddBO and UpdateBO recompute it from
		/// IsLoadingDock when the dock is saved.
		/// </summary>
		public override void Copy(TordeniaOseDock source, TordeniaOseDock destination)
		{
			base.Copy(source, destination);
			destination.IsActive = source.IsActive;
			destination.IsLoadingDock = source.IsLoadingDock;
			destination.IsUnloadingDock = source.IsUnloadingDock;
		}

		public override string AddBO(TordeniaOseDock bo)
		{
			// Any value a caller set for IsDestinationForPicking is replaced, so only loading
			// docks become picking destinations.
			bo.IsDestinationForPicking = bo.IsLoadingDock;
			return base.AddBO(bo);
		}

		public override void UpdateBO(TordeniaOseDock bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			bo.IsDestinationForPicking = bo.IsLoadingDock;
			base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
		}
	}
}

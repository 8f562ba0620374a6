/*
 * Validates where general location elements may sit in the parent hierarchy and finds the
 * warehouse an element belongs to. CheckBO looks parents up by code through a second provider on
 * the same connection and throws when a referenced parent does not exist. GetWarehouseOfElement
 * caches warehouse codes in a static dictionary, but clears the whole dictionary after each lookup
 * unless UseCacheForListOfWhsByOse is true. CheckOseIsDestinationForPickingAndExistsAndIsActive
 * reports whether the destination query finds exactly one row flagged "Y" for picking.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	internal class TordeniaOseGeneralProvider : TordeniaUserTableMasterDataProvider<TordeniaOseGeneral>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Fields

		/// <summary>
		/// Maps an element code to its warehouse code; it is shared by all instances.
		/// </summary>
		static private readonly TordeniaDictionary<string, string> s_listOfWhsByOse = new TordeniaDictionary<string, string>();

		#endregion

		public TordeniaOseGeneralProvider()
		{
		}

		public TordeniaOseGeneralProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseGeneral bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			// A warehouse may have no parent, or a parent without a warehouse code; a parent that
			// carries a warehouse code is an error.
			if (bo.IsWarehouse)
			{
				TordeniaOseGeneralProvider generalProvider = new TordeniaOseGeneralProvider(this.Connection);
				TordeniaOseGeneral parent = null;

				try
				{
					if (bo.ParentCode != null)
					{
						parent = generalProvider.GetBO(bo.ParentCode);
						if (parent != null)
						{
							if (parent.TordeniaWarehouseCode != null)
							{
								errors.Add(FensanixErrors.WarehouseCantExistUnderOtherWarehouse(s_log, bo.Code));
							}
						}
						else
						{
							throw new FensanixException(FensanixErrors.OseParentNotFound(s_log, bo.ParentCode));
						}
					}
				}
				finally
				{
					parent?.Dispose();
				}
			}

			if (bo.IsStorageLocation)
			{
				TordeniaOseGeneralProvider generalProvider = new TordeniaOseGeneralProvider(this.Connection);
				TordeniaOseGeneral parent = null;
				
				bool hasWarehouse = false;
				try
				{
					// A storage location without a parent gets the error, and the loop below does
					// not run.
					if (bo.ParentCode == null)
					{
						errors.Add(FensanixErrors.StorageLocationCanOnlyExistUnderWarehouse(s_log, bo.Code));
					}

					// Walks up the hierarchy until an element has no parent. Each step reads
					// parent.ParentCode, so a missing parent must throw rather than fall through.
					for(var parentCode = bo.ParentCode; parentCode != null; parentCode = parent.ParentCode)
					{
						parent = generalProvider.GetBO(parentCode);
						if (parent != null)
						{
							// Only the direct parent is tested for a warehouse code, because
							// hasWarehouse becomes true after the first step. For example, a
							// location under a bin under a warehouse fails this test, since its
							// direct parent has no warehouse code.
							if (!hasWarehouse)
							{
								if (parent.TordeniaWarehouseCode == null)
								{
									errors.Add(FensanixErrors.StorageLocationCanOnlyExistUnderWarehouse(s_log, bo.Code));
								}

								hasWarehouse = true;
							}

							// A storage location anywhere above the element is rejected.
							// Validation stops at the first one found, so no further errors are
							// added for this element.
							if (parent.IsStorageLocation)
							{
								errors.Add(FensanixErrors.StorageLocationCantExistUnderOtherStorageLocation(s_log, bo.Code));
								return;
							}
						}
						else
						{
							throw new FensanixException(FensanixErrors.OseParentNotFound(s_log, parentCode));
						}
					}
				}
				finally
				{
					parent?.Dispose();
				}
			}
		}

		public static void ClearListOfWhsByOse()
		{
			s_listOfWhsByOse.Clear();
		}
		/// <summary>
		/// Defaults to false, in which case every lookup clears the cache, so each call queries the
		/// database.
		/// </summary>
		public static bool UseCacheForListOfWhsByOse { get; set; }
		public string GetWarehouseOfElement(string oseCode)
		{
			// Zero rows returns null without caching anything. Exactly one row caches its
			// warehouse code, which may be null. More than one row throws.
			if (!s_listOfWhsByOse.ContainsKey(oseCode))
			{
				string query = SboCommands.GetQueryGetWarehouseForOseCode(oseCode, this.Connection.DbCultureInfo);

				using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
				{
					int rowsCount = rs.RecordCount;
					switch (rowsCount)
					{
						case 0:
							s_log.DebugFormat("No OSE object location found with code '{0}'", oseCode);
							return null;

						case 1:
							s_log.DebugFormat("OSE element found with code '{0}'", oseCode);
							s_listOfWhsByOse.Add(oseCode, Convert.ToString(rs["TordeniaWhsCode"]));
							break;

						default:
							s_log.DebugFormat("'{0}' OSE elements found with code '{1}'", rowsCount, oseCode);
							throw new FensanixException(Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseGeneral).ToString(), rowsCount));
					}
				}
			}

			// Read before any clearing so the value survives ClearListOfWhsByOse. When caching is
			// off, the clear also drops entries cached earlier for other codes.
			string warehouseCode = s_listOfWhsByOse[oseCode];
			if (!UseCacheForListOfWhsByOse)
			{
				ClearListOfWhsByOse();
			}

			return warehouseCode;
		}
		
		public bool CheckOseIsDestinationForPickingAndExistsAndIsActive(string code)
		{
			string query = SboCommands.GetQueryGetDestinationForPickList(code, this.Connection.DbCultureInfo);
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
			{
				int rowsCount = rs.RecordCount;
				switch (rowsCount)
				{
				case 0:
					s_log.DebugFormat("Destination with code '{0}' does not exist", code);
					return false;

				case 1:
					// Requires an exact uppercase "Y"; any other value means the destination
					// exists but is not used for picking.
					if ((string)rs["IsDestinationForPicking"] == "Y")
					{
						s_log.DebugFormat("Destination with code '{0}' does exist and is destination for picking", code);
						return true;
					}

					s_log.DebugFormat("Destination with code '{0}' does exist but is not destination for picking", code);
					return false;

				default:
					s_log.DebugFormat("'{0}' Destinations found with code '{1}'", rowsCount, code);
					throw new FensanixException(Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseGeneral).ToString(), rowsCount));
				}
			}
		}
	}
}

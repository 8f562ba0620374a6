/*
 * Manages zone master data and keeps each zone's zone-type lines in step across a zone hierarchy.
 * When a zone is added with a parent code different from its own, or gets a new zone-type line,
 * those types are written to the zone or its child zones as lines with Locked set. Locked lines
 * are the ones these methods remove again when a parent's type line is deleted or a zone's types
 * are rebuilt. Lines without Locked are left alone. Multi-step changes run inside a transaction
 * scope whose Complete is reached only after every step has run. A static cache keeps the type
 * codes for each zone after the first lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaOseZoneProvider : TordeniaOseBaseProvider<TordeniaOseZone>
	{
		public TordeniaOseZoneProvider() { }

		public TordeniaOseZoneProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		/// <summary>
		/// Builds a line linked to the zone but does not add it to ZoneTypes, so the caller must
		/// add it, as Copy does.
		/// </summary>
		public TordeniaLinkZoneZoneType GetNewLinkedZoneType(TordeniaOseZone zone)
		{
			return GetNewMasterDataLine<TordeniaLinkZoneZoneType>(zone);
		}

		public TordeniaLinkZoneZoneType GetNewAddedLinkedZoneType(TordeniaOseZone zone)
		{
			var newLine = GetNewMasterDataLine<TordeniaLinkZoneZoneType>(zone);
			zone.ZoneTypes.Add(newLine);
			return newLine;
		}

		/// <summary>
		/// Reports one error for each repeat of a ZoneTypeCode. For example, codes A, B, A give one
		/// error, and A, A, A give two.
		/// </summary>
		protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseZone bo,
			bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			List<string> zoneTypes = new List<string>();

			foreach (TordeniaLinkZoneZoneType zoneType in bo.ZoneTypes)
			{
				if (!zoneTypes.Contains(zoneType.ZoneTypeCode))
				{
					zoneTypes.Add(zoneType.ZoneTypeCode);
				}
				else
				{
					errors.Add(FensanixErrors.ZoneTypeAlreadyAdded(s_log, bo.Code, zoneType.ZoneTypeCode));
				}
			}
		}

		/// <summary>
		/// Inserting the zone and copying its parent's types share one scope, so if the copy
		/// throws, Complete is skipped and the scope ends uncompleted.
		/// </summary>
		public override string AddBO(TordeniaOseZone bo)
		{
			string docEntry;
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				docEntry = base.AddBO(bo);

				// The copy is skipped when the zone has no parent code or names itself as its
				// parent.
				if (bo.TordeniaZoneCode != null && bo.TordeniaZoneCode != bo.Code)
				{
					CopyParentZoneTypes(bo, bo.TordeniaZoneCode);
				}

				transaction.Complete();
			}

			return docEntry;
		}

		/// <summary>
		/// Collects the ParentCode column of every row the query returns. The collection is empty
		/// when no rows match.
		/// </summary>
		public Collection<string> GetZonesForZoneType(string zoneTypeCode)
		{
			s_log.DebugFormat("Getting zones for zone type with code '{0}'", zoneTypeCode);
			var zoneList = new Collection<string>();

			string sqlQyeryForZones = SboCommands.GetQueryGetZonesForZoneType(zoneTypeCode, Connection.DbCultureInfo);
			using (var recordset = SboRecordsetHelper.RunQuery(s_log, sqlQyeryForZones, Connection, null))
			{
				while (!recordset.EoF)
				{
					zoneList.Add(recordset.GetTypedValue<string>("ParentCode"));
					recordset.MoveNext();
				}
			}

			return zoneList;
		}

		/// <summary>
		/// Adds each type of the source zone to zone as a locked line. Nothing happens when the
		/// source zone is not found or has the same code as zone.
		/// </summary>
		private void CopyParentZoneTypes(TordeniaOseZone zone, string sourceZoneCode)
		{
			using (var sourceZone = GetBO(sourceZoneCode))
			{
				if (sourceZone != null && zone.Code != sourceZone.Code)
				{
					foreach (var sourceZoneType in sourceZone.ZoneTypes)
					{
						AddZoneTypeToChild(sourceZoneType.ZoneTypeCode, zone);
					}
				}
			}
		}

		/// <summary>
		/// After the base delete, the same type is taken off every child of the line's parent zone.
		/// </summary>
		protected override void DeleteLine(TordeniaBusinessObjectLine line)
		{
			base.DeleteLine(line);
			var zoneTypeLine = line as TordeniaLinkZoneZoneType;
			DeleteZoneTypeFromChildZones(zoneTypeLine.ParentCode, zoneTypeLine.ZoneTypeCode);
		}

		/// <summary>
		/// For each child zone, only a locked line with the matching code is removed, so a type set
		/// directly on the child survives. The child is saved only when a line was removed.
		/// </summary>
		private void DeleteZoneTypeFromChildZones(string parentZoneCode, string zoneTypeCode)
		{
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				string sqlSetZoneTypeToChildren = SboCommands.GetQueryGetAllChildZones(parentZoneCode);
				using (var recordset = SboRecordsetHelper.RunQuery(s_log, sqlSetZoneTypeToChildren, Connection, null))
				{
					while (!recordset.EoF)
					{
						string childZoneCode = recordset["Code"] as string;

						using (var childZone = GetBO(childZoneCode))
						{
							if (childZone != null)
							{
								bool updateChildZone = false;
								foreach (TordeniaLinkZoneZoneType zoneTypeLine in childZone.ZoneTypes)
								{
									if (zoneTypeLine.ZoneTypeCode == zoneTypeCode && zoneTypeLine.Locked)
									{
										childZone.ZoneTypes.Remove(zoneTypeLine);
										updateChildZone = true;
										// The loop stops right after Remove, so the enumeration
										// does not go on over a collection that has just changed.
										// Only the first match is removed.
										break;
									}
								}

								if (updateChildZone)
								{
									UpdateBO(childZone, false, false);
								}
							}
						}
						recordset.MoveNext();
					}
				}

				transaction.Complete();
			}
		}

		/// <summary>
		/// Rebuilds the inherited types. Locked lines are first stripped from the zone and its
		/// children, then the parent's types are copied in again. After that, each of the zone's
		/// types, its own and inherited, is pushed to the children. Stripping first means types
		/// inherited from an earlier parent do not stay behind.
		/// </summary>
		public void SetZoneTypes(string zoneCode)
		{
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (var zone = GetBO(zoneCode))
				{
					if (zone != null)
					{
						// Delete zoneTypes 
						RemoveLockedZoneTypes(zone);
						RemoveLockedZoneTypeFromChildZones(zone.Code);
						// Copy ZoneTypes from parent zone
						CopyParentZoneTypes(zone, zone.TordeniaZoneCode);
						foreach (var zoneType in zone.ZoneTypes)
						{
							//set zoneType to child zones 
							AddZoneTypeToChildZones(zone.Code, zoneType.ZoneTypeCode);
						}
					}
				}
				transaction.Complete();
			}
		}

		/// <summary>
		/// The new line and its spread to the child zones are completed together in one scope.
		/// </summary>
		protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
		{
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				base.AddLine(bo, line);

				var zoneTypeLine = line as TordeniaLinkZoneZoneType;
				AddZoneTypeToChildZones(zoneTypeLine.ParentCode, zoneTypeLine.ZoneTypeCode);

				transaction.Complete();
			}
		}

		private void AddZoneTypeToChildZones(string parentZoneCode, string zoneTypeCode)
		{
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				string sqlSetZoneTypeToChildren = SboCommands.GetQueryGetAllChildZones(parentZoneCode);
				using (var recordset = SboRecordsetHelper.RunQuery(s_log, sqlSetZoneTypeToChildren, Connection, null))
				{
					while (!recordset.EoF)
					{
						string childZoneCode = recordset["Code"] as string;
						// Rows for the parent itself are skipped, so the parent never receives its
						// own type as a locked line.
						if (childZoneCode != parentZoneCode)
						{
							using (var childZone = GetBO(childZoneCode))
							{
								AddZoneTypeToChild(zoneTypeCode, childZone);
								UpdateBO(childZone, false, false);
							}
						}
						recordset.MoveNext();
					}
				}

				transaction.Complete();
			}
		}

		/// <summary>
		/// If the child already has the type, that line is marked Locked instead of adding a
		/// duplicate, which keeps CheckBO free of repeat errors. For example, a child with an
		/// unlocked A that receives A ends up with one locked A. Otherwise a new locked line is
		/// appended. The child is saved in both cases.
		/// </summary>
		private void AddZoneTypeToChild(string zoneTypeCode, TordeniaOseZone childZone)
		{
			var isAdded = false;
			foreach (var zt in childZone.ZoneTypes)
			{
				if (zt.ZoneTypeCode == zoneTypeCode)
				{
					isAdded = true;
					zt.Locked = true; 
					break;
				}
			}

			if (!isAdded)
			{
				var newLineZoneType = GetNewAddedLinkedZoneType(childZone);
				newLineZoneType.ZoneTypeCode = zoneTypeCode;
				newLineZoneType.Locked = true;
			}

			UpdateBO(childZone, false, false);
		}

		/// <summary>
		/// Strips every locked line from each child zone other than the parent and saves each
		/// child.
		/// </summary>
		private void RemoveLockedZoneTypeFromChildZones(string parentZoneCode)
		{
			using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				string sqlSetZoneTypeToChildren = SboCommands.GetQueryGetAllChildZones(parentZoneCode);
				using (var recordset = SboRecordsetHelper.RunQuery(s_log, sqlSetZoneTypeToChildren, Connection, null))
				{
					while (!recordset.EoF)
					{
						string childZoneCode = recordset["Code"] as string;
						if (childZoneCode != parentZoneCode)
						{
							using (var childZone = GetBO(childZoneCode))
							{
								RemoveLockedZoneTypes(childZone);
								UpdateBO(childZone, false, false);
							}
						}
						recordset.MoveNext();
					}
				}

				transaction.Complete();
			}
		}

		/// <summary>
		/// When no zone has this code, nothing happens, because the overload below checks for null.
		/// </summary>
		public void RemoveLockedZoneTypes(string zoneCode)
		{
			using (TordeniaOseZone zone = GetBO(zoneCode))
			{
				RemoveLockedZoneTypes(zone);
			}
		}

		/// <summary>
		/// Lines are collected first and removed afterwards, so ZoneTypes is not changed while it
		/// is being enumerated. The zone is saved even when no line was removed.
		/// </summary>
		private void RemoveLockedZoneTypes(TordeniaOseZone zone)
		{
			Collection<TordeniaLinkZoneZoneType> zoneTypeForRemoveCollection = new Collection<TordeniaLinkZoneZoneType>();
			if (zone != null)
			{
				foreach (var zt in zone.ZoneTypes)
				{
					if (zt.Locked)
					{
						zoneTypeForRemoveCollection.Add(zt);
					}
				}

				foreach (TordeniaLinkZoneZoneType zt in zoneTypeForRemoveCollection)
				{
					zone.ZoneTypes.Remove(zt);
				}

				UpdateBO(zone, false, false);
			}
		}

		/// <summary>
		/// The destination's lines are cleared and rebuilt with only ZoneTypeCode copied. Locked is
		/// not carried over, so each new line keeps the value a new line starts with.
		/// </summary>
		public override void Copy(TordeniaOseZone source, TordeniaOseZone destination)
		{
			base.Copy(source, destination);
			destination.ZoneTypes.Clear();
			foreach (var item in source.ZoneTypes)
			{
				var newItem = GetNewLinkedZoneType(destination);
				newItem.ZoneTypeCode = item.ZoneTypeCode;
				destination.ZoneTypes.Add(newItem);
			}
		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region ZoneTypesCache
		/// <summary>
		/// A static cache shared by all provider instances, keyed by zone code, holding each zone's
		/// list of type codes.
		/// </summary>
		static readonly TordeniaDictionary<string, List<string>> s_listOfZoneTypesByZone = new TordeniaDictionary<string, List<string>>();

		/// <summary>
		/// The first call for a code reads the zone and stores its type codes, and later calls
		/// return the stored value without reading again. The result is null when the zone is
		/// missing or has no types. Changes made to the zone afterwards do not alter an entry that
		/// is already stored.
		/// </summary>
		public List<string> GetCachedZoneTypesForZone(string zoneCode)
		{
			if (!s_listOfZoneTypesByZone.ContainsKey(zoneCode))
			{
				s_listOfZoneTypesByZone.Add(zoneCode, null);
				using (var zone = GetBO(zoneCode))
				{
					if (zone?.ZoneTypes != null && zone.ZoneTypes.Count > 0)
					{
						s_listOfZoneTypesByZone[zoneCode] = zone.ZoneTypes.Select(s => s.ZoneTypeCode).ToList();
					}
				}
			}

			return s_listOfZoneTypesByZone[zoneCode];
		}
		#endregion
	}
}

/*
 * Collects pick-list document entries for a wave, a route or a given list, and acts on them. It
 * logs start and stop times, resolves and runs the configured pick list robot, locks and unlocks
 * pick lists for packing, splits a pick line into alternate lines for ad hoc picking, and marks
 * pick lists shipped. Reads go through SboCommands queries whose recordsets are walked until EoF
 * with MoveNext. Changes are saved with UpdateBO. LogStart, LogStop, GetPickListsForAdHocPicking
 * and UpdatePickListStatusToShippedWhenNeeded wrap their work in a TransactionScope that commits
 * only when Complete is reached. The robot type is kept in s_pickListRobotType, so the
 * configuration lookup runs only while that field is still null.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Transactions;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.Providers
{
  public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
  {
    #region "Public"

    /// <summary>
    /// Rows can repeat a DocEntry, so the Contains check keeps each entry once, in the order it
    /// first appears. Collection.Contains is a linear search, so the cost grows with the square of
    /// the row count.
    /// </summary>
    public Collection<int> GetListOfPackedPickListsOfWave(int? waveKey, int? pickListDocEntry)
    {
      Collection<int> listOfPickListEntries = new Collection<int>();
      var query = SboCommands.GetAllPickListsForAllSSCCs(waveKey, pickListDocEntry, true, base.Connection.DbTool);
      using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
      {
        while (!recordRetVal.EoF)
        {
          int pickListDocEntry2 = recordRetVal.GetTypedValue<int>("DocEntry");

          if (!listOfPickListEntries.Contains(pickListDocEntry2))
          {
            listOfPickListEntries.Add(pickListDocEntry2);
          }

          recordRetVal.MoveNext();
        }
      }
      return listOfPickListEntries;
    }

    /// <summary>
    /// Every entry is logged under one timestamp. The first log id that is not -1 becomes the group
    /// id for the remaining entries. For entries 10, 11 and 12, if 10 returns -1 and 11 returns
    /// 500, then 10 and 11 are logged with no group id and 12 is logged with 500.
    /// </summary>
    public void LogStart(int? routeKey, int? waveKey, Collection<int> listOfPickListDocEntries, bool allowToStartNew, string operationType)
    {
      DateTime dateTimeNow = DateTime.Now;

      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        TordeniaDocumentStartStopTimeProvider documentStartStopTimeProvider = new TordeniaDocumentStartStopTimeProvider(Connection);

        // Open pick lists are looked up only when no entries were passed and a wave or route key
        // is present. If both keys are null, the list stays null or empty, nothing is logged, and
        // the scope still completes.
        if (listOfPickListDocEntries == null || listOfPickListDocEntries.Count == 0)
        {
          if (waveKey != null || routeKey != null)
          {
            listOfPickListDocEntries = new Collection<int>();

            var query = SboCommands.GetQueryGetOpenPickLists(routeKey, waveKey, base.Connection.DbCultureInfo);
            using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
            {
              while (!recordRetVal.EoF)
              {
                listOfPickListDocEntries.Add(recordRetVal.GetTypedValue<int>("DocEntry"));

                recordRetVal.MoveNext();
              }
            }
          }
        }

        int? wholeOperationId = null;

        // This check is needed because a null list stays null when neither key is given.
        if (listOfPickListDocEntries != null)
        {
          foreach (int pickListEntry in listOfPickListDocEntries)
          {
            int logId = documentStartStopTimeProvider.LogStartDocument(
              "TORDENIA_PLHE",
              pickListEntry, null, dateTimeNow, operationType, wholeOperationId, allowToStartNew);

            if (!wholeOperationId.HasValue && logId != -1)
            {
              wholeOperationId = logId;
            }
          }
        }

        transactionScope.Complete();
      }
    }

    /// <summary>
    /// Uses the same grouping as LogStart: one timestamp, and the first log id other than -1 is
    /// reused as the group id.
    /// </summary>
    public void LogStop(int? routeKey, int? waveKey, Collection<int> listOfPickListDocEntries, string operationType)
    {
      DateTime dateTimeNow = DateTime.Now;

      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        TordeniaDocumentStartStopTimeProvider documentStartStopTimeProvider = new TordeniaDocumentStartStopTimeProvider(Connection);

        // Unlike LogStart, a null list always triggers the open pick list query, even when both
        // keys are null. An empty list with no keys is kept and the loop below runs zero times.
        if (listOfPickListDocEntries == null || (listOfPickListDocEntries.Count == 0 && (waveKey != null || routeKey != null)))
        {
          listOfPickListDocEntries = new Collection<int>();

          var query = SboCommands.GetQueryGetOpenPickLists(routeKey, waveKey, base.Connection.DbCultureInfo);
          using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
          {
            while (!recordRetVal.EoF)
            {
              listOfPickListDocEntries.Add(recordRetVal.GetTypedValue<int>("DocEntry"));

              recordRetVal.MoveNext();
            }
          }
        }

        int? wholeOperationId = null;
        // No null check is needed here, because the branch above replaces a null list.
        foreach (int pickListEntry in listOfPickListDocEntries)
        {
          int logId = documentStartStopTimeProvider.LogStopDocument(
            "TORDENIA_PLHE",
            pickListEntry, null, dateTimeNow, operationType, wholeOperationId);

          if (!wholeOperationId.HasValue && logId != -1)
          {
            wholeOperationId = logId;
          }
        }
        transactionScope.Complete();
      }
    }

    public IPickListRobot GetPickListRobot()
    {
      if (s_pickListRobotType == null)
      {
        //lock is necessary as the type is not known and was now read from configuration
        //only one thread should be able to read from db and set the object type
        lock (this)
        {
          //if the different thread already read the onfiguration the object type will be set
          //and there is no need to read it again
          if (s_pickListRobotType == null)
          {
            // The robot is configured through property "PLRBT". Its ExtensionCode selects an
            // extension whose Type string is resolved with Type.GetType. That call needs an
            // assembly-qualified name unless the type lives in the calling assembly or the core
            // library.
            var propertyProvider = new TordeniaPropertyProvider(base.Connection);
            TordeniaProperty property = propertyProvider.GetBO("PLRBT");
            var extensionProvider = new TordeniaExtensionProvider(base.Connection);
            using (var extension = extensionProvider.GetBO(property.ExtensionCode))
            {
              if (extension != null)
              {
                string pickListRobotTypeName = extension.Type;
                s_pickListRobotType = Type.GetType(pickListRobotTypeName);
                // If resolution fails, the field stays null, so the next call repeats the
                // configuration lookup and logs the error again.
                if (s_pickListRobotType == null)
                {
                  s_log.ErrorFormat("Picklist robot - The pick list robot of type '{0}' can NOT be found.", pickListRobotTypeName);
                }
              }
              else
              {
                s_log.ErrorFormat("Picklist robot - No picklist robot is set.");
              }
            }
          }
        }
      }

      // Each call creates a fresh robot through its parameterless constructor and gives it this
      // provider's connection. Null is returned when no type could be resolved.
      if (s_pickListRobotType != null)
      {
        var listRobot = (IPickListRobot)Activator.CreateInstance(s_pickListRobotType);
        listRobot.Connection = base.Connection;
        return listRobot;
      }

      return null;
    }

    /// <summary>
    /// Reads the parameter values stored under the same "PLRBT" code that selects the robot, keyed
    /// by string.
    /// </summary>
    public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPickListRobot()
    {
      var tordeniaParameterValueProvider = new TordeniaParameterValueProvider(base.Connection);
      return tordeniaParameterValueProvider.GetParameterValuesAsDictionary("PLRBT", true, true, true, true);
    }

    /// <summary>
    /// Does nothing if either the robot or its parameters come back null.
    /// </summary>
    public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode)
    {
      IPickListRobot robot = GetPickListRobot();
      TordeniaDictionary<string, TordeniaParameterValue> robotParameters = GetParametersPickListRobot();

      if (robot != null && robotParameters != null)
      {
        robot.PerformPickListRobot(tordeniaWarehouseCode, cardCode, robotParameters);
      }
    }

    /// <summary>
    /// Returns true at the first line that is open, has status Ready and has a storage location in
    /// the warehouse automation location list. Returns false when that list is null or empty, or
    /// when no line matches.
    /// </summary>
    public bool HasStorageLocationCodeForPickListLineThatExistAsLocationForWarehouseAutomation(TordeniaPickList document)
    {
      var waProvider = new TordeniaOseWarehouseAutomationProvider(Connection);

      Collection<string> locations = waProvider.GetAllWALocations();
      if (locations != null && locations.Count > 0)
      {
        foreach (var line in document.Lines)
        {
          if (line.LineStatus == TordeniaDocumentLineStatus.Open &&
            line.PickListLineStatus == TordeniaPickListStatus.Ready &&
            !string.IsNullOrEmpty(line.StorageLocationCode) &&
            locations.Contains(line.StorageLocationCode))
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Each entry is loaded, checked and saved one at a time, and no TransactionScope is opened
    /// here. Unless the caller encloses the call in a transaction, lists locked before an exception
    /// stay locked. A null collection fails at the foreach.
    /// </summary>
    public void LockPickListsForPacking(Collection<int> pickListDocEntries)
    {
      foreach (int pickListDocEntry in pickListDocEntries)
      {
        if (s_log.IsDebugEnabled)
        {
          s_log.DebugFormat("Trying to lock pick list with docEntry '{0}' by user '{1}' for packing.", pickListDocEntry, Connection.InternalKeySboUser);
        }
        using (TordeniaPickList document = base.GetBO(pickListDocEntry))
        {
          if ((document) != null)
          {
            // The lock held by another user is checked before the closed status. A closed list
            // locked by someone else therefore reports the lock error, not the closed error. A
            // PackedLockedBy of zero or below counts as unlocked.
            if (document.PackedLockedBy != null && document.PackedLockedBy > 0 && document.PackedLockedBy != Connection.InternalKeySboUser)
            {
              throw new FensanixException(FensanixErrors.PickListAlreadyLockedForPacking(s_log, (int)document.PackedLockedBy, pickListDocEntry));
            }
            if (document.DocStatus != TordeniaDocumentStatus.Closed)
            {
              // A list the current user already holds is skipped without saving, so calling this
              // again for the same user changes nothing.
              if (document.PackedLockedBy == this.Connection.InternalKeySboUser)
              {
                if (s_log.IsDebugEnabled)
                {
                  s_log.DebugFormat(string.Format("The pick list with docEntry '{0}' is already locked by user '{1}' for packing", pickListDocEntry, Connection.InternalKeySboUser));
                }
                continue;
              }
              document.PackedLockedBy = this.Connection.InternalKeySboUser;
              this.UpdateBO(document, false, false);
              if (s_log.IsDebugEnabled)
              {
                s_log.DebugFormat(string.Format("The pick list with docEntry '{0}' is locked by user '{1}' for packing", pickListDocEntry, Connection.InternalKeySboUser));
              }
            }
            else
            {
              throw new FensanixException(FensanixErrors.CannotLockClosedPickList(s_log, pickListDocEntry));
            }
          }
          else
          {
            throw new FensanixException(FensanixErrors.PickListNotFound(s_log, pickListDocEntry));
          }
        }
      }
    }

    /// <summary>
    /// Clears the packing lock whoever holds it; the owner is not compared with the current user. A
    /// list that is not locked is skipped with a warning. A missing list throws, leaving earlier
    /// lists already unlocked.
    /// </summary>
    public void UnlockPickListsForPacking(Collection<int> pickListDocEntries)
    {
      foreach (int pickListDocEntry in pickListDocEntries)
      {
        if (s_log.IsDebugEnabled)
        {
          s_log.DebugFormat("Trying to unlock pick list with docEntry '{0}' for packing.", pickListDocEntry);
        }
        using (TordeniaPickList document = base.GetBO(pickListDocEntry))
        {
          if ((document) != null)
          {
            if (document.PackedLockedBy == null)
            {
              s_log.WarnFormat("Trying to unlock pick list with docEntry '{0}' for packing, but the pick list is not locked for packing.", pickListDocEntry);
              continue;
            }

            if (s_log.IsDebugEnabled)
            {
              s_log.DebugFormat("Unlocking pick list with docEntry '{0}' for packing. It was locked by '{1}' for packing", pickListDocEntry, document.PackedLockedBy);
            }
            document.PackedLockedBy = null;
            this.UpdateBO(document, false, false);
          }
          else
          {
            throw new FensanixException(FensanixErrors.PickListNotFound(s_log, pickListDocEntry));
          }
        }
      }
    }

    public System.Collections.Generic.List<TordeniaPickList> GetPickListsForWave(int waveKey)
    {
      var retVal = new System.Collections.Generic.List<TordeniaPickList>();

      // The column name is escaped and the wave key is formatted for the database culture, which
      // keeps the WHERE text valid for the connected server.
      var whereClause = string.Format("{0} = {1}",
            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"), SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, base.Connection.DbCultureInfo));

      base.GetBOsByWhereClause(s_log, whereClause, null, -1, false, retVal, true);

      return retVal;
    }
    #endregion
    #region "Ad hoc picking"
    /// <summary>
    /// Only the last row's QtyPicked is kept. A query with no rows gives false, and any nonzero
    /// total gives true, negative values included.
    /// </summary>
    public bool PickListHavePickedQuantity(int pickListDocEntry)
    {
      var list = SboCommands.GetTotalPickedQuantityForPicklist(pickListDocEntry, Connection.DbTool);

      double qtyPicked = 0;
      using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, list, base.Connection))
      {
        while (!recordRetVal.EoF)
        {
          qtyPicked = recordRetVal.GetTypedValue<double>("QtyPicked");

          recordRetVal.MoveNext();
        }
      }
      return qtyPicked != 0;
    }
    /// <summary>
    /// The caller's query text is run exactly as given. The rows are converted into a DataSet that
    /// is returned after the scope completes.
    /// </summary>
    public DataSet GetPickListsForAdHocPicking(string query)
    {
      DataSet dsForPackingProposal = null;

      using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
      {
        // On MySql, the grouped open pick list procedure is called first, inside the same
        // transaction scope, before the caller's query runs. The server type is compared by the
        // name of its enum value.
        if (this.Connection.DbTool.DbServerType.ToString() == "MySql")
        {
          var dbQueryBuiler = Connection.DbTool.GetQueryBuilder();
          Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQueryNoReturn(s_log, $"CALL {dbQueryBuiler.AsIdentifier("TORDENIA_SP_GetGroupedInfoOpenPickLists")}(', ')", Connection);
        }

        var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection);
        dsForPackingProposal = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordRetVal);

        tr.Complete();
      }

      return dsForPackingProposal;
    }

    /// <summary>
    /// Finds the line by LineNum. For each alternate, it checks free stock, adds a Ready line and
    /// subtracts the alternate's quantity from the original line. The original line's locking is
    /// then rebuilt. Example: a line of 20 with alternates of 10 and 5 keeps 5 and is re-reserved.
    /// If the alternates total 20, the line is removed. If no line matches, nothing is saved.
    /// </summary>
    public void AdjustPickListLineForAlternates(int pickListDocEntry, int pickListLineNum, Collection<PickingItemInfo> listOfAlternates)
    {
      TordeniaItemAllConnectionsProvider connectionProvider = new TordeniaItemAllConnectionsProvider(Connection);
      TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);
      using (var pickListDocument = base.GetBO(pickListDocEntry))
      {
        foreach (var pickLine in pickListDocument.Lines)
        {
          if (pickLine.LineNum == pickListLineNum)
          {
            var itemInfo = connectionProvider.GetCachedItemInfo(pickLine.ItemCode);

            // The warehouse is derived from the pick list's destination storage location. It stays
            // null when no warehouse info is found for that location.
            string tordeniaWarehouseCode = null;
            TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);
            TordeniaOseWarehouseInfo warehouseInfo = oseProvider.GetTordeniaWarehouseInfo(pickListDocument.DestinationStorageLocationCode);
            if (warehouseInfo != null)
            {
              tordeniaWarehouseCode = warehouseInfo.TordeniaWarehouseCode;
            }
            foreach (PickingItemInfo alternate in listOfAlternates)
            {
              //There might be more alternate lines - foreach on alternates
              var freeStockSearchCriteria = new Fensanix.Sbo.Logex.Data.SearchObjects.GetFreeStockParams
              {
                ItemCode = alternate.ItemCode,
                GroupingLevel = InventoryGroupingLevel.Detail,
                QualityStatusCodes = { alternate.QualityStatusCode },
                ItemTransactionalInfoKey = alternate.ItemTransactionalInfoKey,
                LogisticUnitIdentificationKey = alternate.LogisticUnitIdentKey,
                IgnoreDocType = pickListDocument.ObjType,
                IgnoreDocEntry = pickLine.DocEntry,
                IgnoreDocLine = pickLine.LineNum,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                //do not count free stock from disallowed locations
                StorageLocationCode = alternate.LocationCode,
                ExcludeDisallowedLocations = true
              };

              var freeStock = invProvider.GetFreeQuantity(freeStockSearchCriteria);
              // The alternate quantity is in the line's unit of measure, so it is multiplied by
              // QuantityPerUom. Example: 3 boxes at 12 per box need at least 36 free.
              if (freeStock < alternate.Quantity * pickLine.QuantityPerUom)
              {
                throw new FensanixException(FensanixErrors.NotEnoughFreeLockingsAdHocAlternatePicking(s_log,
                      alternate.ItemCode, alternate.ItemTransactionalInfoKey, alternate.QualityStatusCode, alternate.LocationCode, alternate.LogisticUnitIdentKey));
              }

              //create new picking line for alternates
              var newLine = AddPickListLineReadyBasedOnExisting(pickListDocument, pickLine, alternate.LogisticUnitIdentKey, alternate.LocationCode, alternate.Quantity,
                -1, pickLine.Uom, pickLine.QuantityPerUom, itemInfo, alternate.QuantityUom2, alternate.ItemTransactionalInfoKey);
              // If no new line is created, the original line is still reduced by the alternate's
              // quantity.
              if (newLine != null)
              {
                newLine.QualityStatusCode = alternate.QualityStatusCode;
                pickListDocument.Lines.Add(newLine);
              }
              //adjust pickline
              pickLine.Quantity -= alternate.Quantity;
              pickLine.OpenQuantity -= alternate.Quantity;

              // The second-unit quantities are adjusted only for catch weight items.
              if (itemInfo.IsCatchWeightItem)
              {
                //for uom2
                pickLine.QuantityUom2 = pickLine.QuantityUom2 - alternate.QuantityUom2;
                pickLine.OpenQuantityUom2 = pickLine.OpenQuantityUom2 - alternate.QuantityUom2;
              }
            }
            DeleteInventoryLocking(pickLine);  // if not completely reserved e.g. 10 of 20, 10 is left to be reserved from default location

            // Rounding to 6 decimals lets a leftover such as 0.0000001 from subtracting doubles
            // count as zero. The line is then removed, not re-reserved.
            if (FormattingHelper.RoundSAPDecimal(pickLine.Quantity, 6) <= 0)
            {
              DeleteInventoryLocking(pickLine);  // add ad hoc, delete inventory picking
              pickListDocument.Lines.Remove(pickLine);
            }
            else
            {
              AddInventoryLocking(pickListDocument, pickLine, "RESERVED");
            }

            // The return right after saving ends the loop over Lines. Enumeration therefore never
            // resumes after Lines was added to or removed from.
            this.UpdateBO(pickListDocument, false, false);
            return;
          }
        }
      }
    }
    #endregion
    #region pick list based shipping

    /// <summary>
    /// Unlike GetListOfPackedPickListsOfWave, repeated DocEntry values are kept as the query
    /// returns them.
    /// </summary>
    public Collection<int> GetPickListEntriesForWave(int waveKey)
    {
      Collection<int> listOfPickListEntries = new Collection<int>();
      var query = SboCommands.GetPickListEntriesForShipping(0, System.DateTime.Now, null, null, null, waveKey, false, null, null, base.Connection.DbTool);
      using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
      {
        while (!recordRetVal.EoF)
        {
          int pickListDocEntry = recordRetVal.GetTypedValue<int>("DocEntry");

          listOfPickListEntries.Add(pickListDocEntry);

          recordRetVal.MoveNext();
        }
      }
      return listOfPickListEntries;
    }


    /// <summary>
    /// A route takes precedence: its pick list entries are used and waveKey is still passed to the
    /// query. Explicit entries are used only when there is no route and no wave. With only a wave,
    /// the entry list stays empty and the query filters by wave. Each PickObjType is returned once,
    /// in first-seen order.
    /// </summary>
    public List<string> GetPickListBaseTypes(int? routeEntry, int? waveKey, Collection<int> pickListEntries)
    {
      List<int> pickListEntriesList = new List<int>();
      if (routeEntry.HasValue)
      {
        TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(Connection);
        pickListEntriesList.AddRange(routeProvider.GetPickListEntriesForRoute(routeEntry.Value));
      }
      else if (!waveKey.HasValue && pickListEntries != null && pickListEntries.Count > 0)
      {
        pickListEntriesList.AddRange(pickListEntries);
      }

      List<string> retVal = new List<string>();

      var query = SboCommands.GetQueryGetPickListBaseDocumentTypes(waveKey, pickListEntriesList, Connection.DbTool);
      using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
      {
        while (!recordRetVal.EoF)
        {
          string pickObjType = recordRetVal.GetTypedValue<string>("PickObjType");

          if (!retVal.Contains(pickObjType))
          {
            retVal.Add(pickObjType);
          }

          recordRetVal.MoveNext();
        }
      }
      return retVal;
    }

    /// <summary>
    /// The query lists lines not yet linked to a sales shipping. Only when it returns no rows is
    /// the pick list marked Shipped and saved. Otherwise nothing changes, and the scope still
    /// completes.
    /// </summary>
    public void UpdatePickListStatusToShippedWhenNeeded(int pickListDocEntry)
    {
      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        var query = SboCommands.GetQueryGetPickListLineNotLinkedToTordeniaSalesShipping(pickListDocEntry, Connection.DbTool);

        using (var recordRetVal = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
        {
          if (recordRetVal.EoF)
          {
            using (TordeniaPickList document = base.GetBO(pickListDocEntry))
            {
              document.PickListStatus = TordeniaPickListStatus.Shipped;

              this.UpdateBO(document, true, false);
            }
          }
        }
        transactionScope.Complete();
      }
    }
    #endregion
  }
}

/*
 * Keeps advance shipping notice lines, the expected goods per logistic unit, and turns them into
 * stock documents. Single lines are added inside a transaction scope together with a transaction
 * notification, and bulk helpers overwrite quantities, item versions or folio data one line at a
 * time. Closing and deleting run either as generated SQL or by loading lines and saving them as
 * Closed. Notice files are imported from configured folders through a controller type that is
 * resolved once and cached in a static field, with each file tracked in an interface monitor
 * record. Warehouse-transfer registrations are created by AddASNForWhsTransfers, and their keys
 * are then passed to AddWhsTransfer, which builds one stock transfer from them and closes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Transactions;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using DocumentRef = Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef;
using FolioNumbering = Fensanix.Sbo.Logex.Data.DataObjects.FolioNumbering;
using LogisticUnitGoodsReceipt = Fensanix.Sbo.Logex.Data.DataObjects.LogisticUnitGoodsReceipt;
using ReasonInfo = Fensanix.Sbo.Logex.Data.DataObjects.ReasonInfo;
using SAPbobsCOM;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
  /// <summary>
  /// Provider for advance shipping notice lines (table TORDENIA_ASND). It registers expected goods,
  /// imports notice files, closes or deletes notices, and builds goods receipts and stock transfers
  /// from them.
  /// </summary>
  public class TordeniaAdvanceShippingNoticeProvider : TordeniaDataInternalKeyProvider<TordeniaAdvanceShippingNotice>
  {
    /// <summary>
    /// Static logger for the class; it also serves as the lock object when the import controller
    /// type is resolved.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Controller type shared by every instance. It is null until the first resolution succeeds. If
    /// resolution fails it stays null, so the next call repeats the lookup.
    /// </summary>
    private static Type s_tordeniaAdvanceShippingNoticeInterface;

    public TordeniaAdvanceShippingNoticeProvider() { }

    /// <summary>
    /// Most helper providers created by the methods below are built on this same connection, so
    /// they take part in the same ambient transaction.
    /// </summary>
    public TordeniaAdvanceShippingNoticeProvider(TordeniaDbConnection conn) { Connection = conn; }

    /// <summary>
    /// Every new notice starts with LineStatus Open. The creation methods below also set Open
    /// explicitly.
    /// </summary>
    public override TordeniaAdvanceShippingNotice GetNewBO()
    {
      var newBo = base.GetNewBO();
      newBo.LineStatus = TordeniaDocumentLineStatus.Open;
      return newBo;
    }

    /// <summary>
    /// Validate the if the bo is correct. Seetup some defaults
    /// </summary>
    /// <param name="errors"></param>
    /// <param name="bo"></param>
    /// <param name="baseDocumentIsClosing"></param>
    protected override void CheckBO(Collection<FensanixError> errors, TordeniaAdvanceShippingNotice bo, bool baseDocumentIsClosing)
    {
      // The base checks run first, so their errors come before the ones added here.
      base.CheckBO(errors, bo, baseDocumentIsClosing);

      // A line that is to be placed on a master logistic unit must carry its own LUID. MasterLUID
      // with no LUID gives an error.
      if (bo.MasterLUID.HasValue)
        if (!bo.LUID.HasValue)
          errors.Add(FensanixErrors.CannotMoveNoLUIDToMasterLUID(s_log, bo.MasterLUID.Value));

      // Zero is accepted and only negative quantities are reported. The error carries the line's
      // internal key.
      if (bo.InventoryQuantity < 0)
        errors.Add(FensanixErrors.QuantityShouldBeANonNegativeNumber(s_log, bo.InternalKey));
    }

    /// <summary>
    /// Add a new BO.
    /// </summary>
    /// <param name="bo">The BO to add.</param>
    /// <returns>
    /// The internalkey as a string of the inserted object.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="bo"/> is <see langword="null"/>.</exception>
    /// <exception cref="InvalidTypeException"><paramref name="bo"/> is not a <see cref="TordeniaAdvanceShippingNotice"/>.</exception>
    /// <exception cref="SboException">An SBO exception has been thrown while inserting the <paramref name="bo"/>.</exception>
    public override string AddBO(TordeniaAdvanceShippingNotice bo)
    {
      // The insert and the notification share one scope. If the notification throws, Complete is
      // never reached, and disposing the scope rolls the insert back.
      string result;
      //Start transaction scope.
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        //Add the new BO.
        result = base.AddBO(bo);

        // This runs after the base insert and inside the same scope, so the notification sees the
        // new row.
        RunTransactionNotification(bo, SboTransactionType.Add);

        // Complete transaction scope.
        ts.Complete();
      }
      // End transaction scope.

      // Return result.
      return result;
    }

    /// <summary>
    /// Forwards to the base implementation, which fills coll with the rows matching the where
    /// clause.
    /// </summary>
    public void GetBOsByWhereClause(Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
    {
      base.GetBOsByWhereClause(boType, whereClause, orderByClause, updateLock, coll);
    }

    /// <summary>
    /// Returns the highest group value known to the query plus one, for example 41 gives 42. When
    /// there is no row or the value is NULL, it returns 1.
    /// </summary>
    public int GetNextGroupById()
    {
      var sqlString = SboCommands.GetNextGroupByIdForAdvanceShippingNotice();

      int? groupById = null;
      // The read runs in its own transaction scope, which is completed right after the recordset
      // is closed.
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlString, Connection))
        {
          if (!rs.EoF)
            groupById = rs.GetTypedValue<int?>("GroupBy");
        }
        ts.Complete();
      }

      // A null group stays null here and becomes 1 through the coalesce on the next line.
      int? result = (groupById == null) ? (int?)null : (groupById + 1);
      return result ?? 1;
    }

    /// <summary>
    /// With intfLogDocEntry null, every file in the input folder is imported. Otherwise the single
    /// file of that monitor entry is re-imported from the error folder. Each file gets a monitor
    /// record, is imported in its own retried transaction, and is moved to the archive or error
    /// folder.
    /// </summary>
    public void ImportTordeniaAdvanceShippingNotice(int? intfLogDocEntry)
    {
      try
      {
        var conn = Connection;
        TordeniaConfigProvider configProviter = new TordeniaConfigProvider(conn);
        // Three config records give the input, archive and error folders. The convertor of this
        // first record is also used to convert the two values read after it.
        TordeniaConfig configRecord = configProviter.GetBO("IM_I_PTH");

        IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(configRecord.ConvertorCode);
        string pathIn = Convert.ToString(convertor.ConvertStringToObject(configRecord.ConfigValue));

        configRecord = configProviter.GetBO("IM_I_A_P");
        string pathOut = Convert.ToString(convertor.ConvertStringToObject(configRecord.ConfigValue));

        configRecord = configProviter.GetBO("IM_I_E_P");
        string pathError = Convert.ToString(convertor.ConvertStringToObject(configRecord.ConfigValue));

        var intf = GetTordeniaAdvanceShippingNoticeInterface(conn);

        // CreateDirectory does nothing for a folder that already exists, so the file moves below
        // always have a target folder.
        Directory.CreateDirectory(pathIn);
        Directory.CreateDirectory(pathOut);
        Directory.CreateDirectory(pathError);

        // In reprocessing mode, a placeholder name gives exactly one loop pass. The real path is
        // taken from the monitor record inside the next delegate.
        var files = intfLogDocEntry != null ? new[]{"REPROCESSING"} : intf.GetFiles(pathIn);
        foreach (var file in files)
        {
          var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
          TordeniaInterfaceMonitor intfMon = null;
          FileInfo fi = new FileInfo(file);

          // First retried transaction. A new monitor record is created with status New and the
          // file name. In reprocessing mode the existing record is loaded and fi is pointed at the
          // file in the error folder. This call is outside the per-file try, so an exception here
          // ends the whole run.
          conn.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) =>
          {
            if (intfLogDocEntry == null)
            {
              intfMon = intfMonProv.GetNewBO();
              intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
              intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
              intfMon.InterfaceTypeCode = "TORDENIA_ASND";
              intfMon.FileName = fi.Name;
              intfMonProv.AddBO(intfMon);
            }
            else
            {
              intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
              fi = new FileInfo(Path.Combine(pathError, intfMon.FileName));
              // The raised retry count is only written by the final UpdateBO after the file has
              // been handled.
              intfMon.NumberOfRetries++;
            }

            return true;
          });

          // Tells a failure inside the import apart from a later one. After a successful import
          // the status stays Processed even if moving the file fails.
          bool imported = false;
          try
          {
            List<DocumentRef> linkedDocEntries = null;

            // The controller imports the file on the delegate's connection in a separate retried
            // transaction, and any exception goes to the catch below.
            Connection.InvokeMethodInTransactionWithRetries(
                (connInDelegate, parameters) =>
                {
                  linkedDocEntries = intf.ImportAdvanceShippingNotice(fi.FullName, connInDelegate);

                  return true;
                }
              );
            imported = true;

            // The linked document is stored only when exactly one reference comes back. Zero or
            // several leave the link fields unchanged.
            if (linkedDocEntries != null && linkedDocEntries.Count == 1)
            {
              intfMon.LinkedDocEntry = linkedDocEntries[0].DocEntry;
              intfMon.LinkedDocNum = linkedDocEntries[0].DocEntry;
            }
            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
            intfMonLine.CreateDateTime = DateTime.Now;
            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

            // A processed file keeps its name in the archive folder. File.Move throws if the
            // target already exists, which sends this file down the error path.
            string destPath = Path.Combine(pathOut, fi.Name);
            // Checks if the file exists.
            if (File.Exists(fi.FullName))
              File.Move(fi.FullName, destPath); // Moves the file to the destination path.
            else
              throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
          }
          catch (Exception ex)
          {
            s_log.Error("", ex);
            try
            {
              // Status, error line and file move mirror the success path. The file goes to the
              // error folder, where reprocessing later finds it by its FileName.
              intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
              TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
              intfMonLine.CreateDateTime = DateTime.Now;
              intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
              intfMonLine.Message = SboProvider.GetErrorMessage(ex);

              string destPath = Path.Combine(pathError, fi.Name);
              // Checks if the file exists.
              if (File.Exists(fi.FullName))
                File.Move(fi.FullName, destPath); // Moves the file to the destination path.
              else
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
            }
            catch (Exception iex)
            {
              // If recording the error or moving the file fails, a second error line with this
              // exception's message is added. The record can then carry two error lines.
              s_log.Error("", iex);
              intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
              var intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
              intfMonLine.CreateDateTime = DateTime.Now;
              intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
              intfMonLine.Message = iex.Message;
            }
          }
          // The monitor record is saved in every outcome, including the status, the added lines
          // and the retry count.
          Connection.InvokeMethodInTransactionWithRetries((c, e) =>
          {
            intfMonProv.UpdateBO(intfMon, false, false);
            return true;
          });
        }
      }
      catch (Exception ex)
      {
        // Errors in reading the configuration, creating the folders, resolving the controller or
        // handling a monitor record end the run here. Files not yet reached are left unprocessed.
        s_log.Error("", ex);
      }
    }

    /// <summary>
    /// Update quantities of inventory for the specific ASNs
    /// </summary>
    /// <param name="quantityModifications">
    /// Key = AsnInternalKey
    /// Value = NewQuantity to be set
    /// </param>
    public void UpdateQuantities(TordeniaDictionary<int, double /*newQuantity*/> quantityModifications, DbTool dbTool)
    {
      // Each entry is loaded and saved on its own. No scope is opened here, so the updates are
      // grouped only if the caller holds an ambient transaction.
      foreach (var quantityModificaiton in quantityModifications)
      {
        // get the asn                
        var asn = GetBO(quantityModificaiton.Key);
        // The stored quantity is replaced, not increased. For example, a line with 10 and an entry
        // of 4 ends up with 4.
        asn.InventoryQuantity = quantityModificaiton.Value;
        UpdateBO(asn, false, false);
      }
    }

    /// <summary>
    /// Update one Beas version for the specific ASN
    /// </summary>
    /// <param name="asnIdentifier">Asn identifier</param>
    /// <param name="beasVersion">New Beas version to be set</param>
    public void UpdateBeasVersion(int asnIdentifier, string beasVersion)
    {
      // get the asn                
      var asn = GetBO(asnIdentifier);
      // Only BeasItemVersion changes; the other fields are saved as they were loaded.
      asn.BeasItemVersion = beasVersion;
      UpdateBO(asn, false, false);
    }

    /// <summary>
    /// Update Beas version of inventory for the specific ASNs
    /// </summary>
    /// <param name="beasVersions">
    /// Key = AsnInternalKey
    /// Value = New value for property BeasItemVersion to be set
    /// </param>
    public void UpdateBeasVersions(TordeniaDictionary<int, string /*newVersion*/> beasVersions)
    {
      // Same pattern as UpdateQuantities: one read and one update per key, applied in the
      // dictionary's order.
      foreach (var beasVersion in beasVersions)
      {
        var asn = GetBO(beasVersion.Key);
        asn.BeasItemVersion = beasVersion.Value;
        UpdateBO(asn, false, false);
      }
    }

    /// <summary>
    /// Update folio numbering for the specific ASNs
    /// </summary>
    /// <param name="folioModifications">
    /// Key = AsnInternalKey
    /// Value = New value for PO number and folions to be set
    /// </param>
    public void UpdateFolioNumbering(TordeniaDictionary<int, FolioNumbering /*newFolioInfo*/> folioModifications, DbTool dbTool)
    {
      // The PO number and both folio bounds are overwritten together from each FolioNumbering
      // value.
      foreach (var folioModificaiton in folioModifications)
      {
        // get the asn
        var asn = GetBO(folioModificaiton.Key);
        asn.POINumber = folioModificaiton.Value.POINumber;
        asn.FolioNumberFrom = folioModificaiton.Value.FolioNumberFrom;
        asn.FolioNumberTo = folioModificaiton.Value.FolioNumberTo;
        UpdateBO(asn, false, false);
      }
    }

    /// <summary>
    /// Remove the specific lines from the provided connection.
    /// So far used only for deleting the temporary ASN lines in CrD to support
    /// sorting by most relevant documents.
    /// </summary>
    /// <param name="asnIdentifiers"></param>
    /// <param name="dbConn"></param>
    public void DeleteLines(List<int> asnIdentifiers, TordeniaDbConnection dbConn)
    {
      // The delete SQL is built with dbConn's DbTool and runs on dbConn, not on this provider's
      // Connection.
      var sqlString = SboCommands.GetQueryDeleteASNLines(asnIdentifiers, dbConn.DbTool);
      SboRecordsetHelper.RunQueryNoReturn(s_log, sqlString, dbConn);
    }

    /// <summary>
    /// Instances the controller.
    /// </summary>
    /// <param name="conn">The connection.</param>
    /// <returns></returns>
    private static ITordeniaAdvanceShippingNoticeInterface GetTordeniaAdvanceShippingNoticeInterface(TordeniaDbConnection conn)
    {
      // Double-checked locking lets the type be looked up at most once per successful resolution,
      // while callers after that skip the lock.
      if (s_tordeniaAdvanceShippingNoticeInterface == null)
      {
        lock (s_log)
        {
          if (s_tordeniaAdvanceShippingNoticeInterface == null)
          {
            // The IPMXASN property names an extension whose Type string is loaded with
            // Type.GetType. Without throwOnError, Type.GetType returns null for a type it cannot
            // find, and this is logged below.
            var property = new TordeniaPropertyProvider(conn).GetBO("IPMXASN");
            using (var extension = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
            {
              if (extension != null)
              {
                var typeString = extension.Type;
                s_tordeniaAdvanceShippingNoticeInterface = Type.GetType(typeString);

                if (s_tordeniaAdvanceShippingNoticeInterface == null)
                  s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", typeString);
              }
              else
                s_log.ErrorFormat("TordeniaAdvanceShippingNoticeInterface interface: No controller is set.");
            }
          }
        }
      }
      // Each call creates a fresh controller through its parameterless constructor. A null cached
      // type makes Activator.CreateInstance throw, which the import's outer catch logs.
      return (ITordeniaAdvanceShippingNoticeInterface)Activator.CreateInstance(s_tordeniaAdvanceShippingNoticeInterface);
    }

    /// <summary>
    /// Adds the purchase delivery note for T0 ASN.
    /// </summary>
    /// <param name="cardCode">The card code.</param>
    /// <param name="folioNumbering">The folio numbering.</param>
    /// <param name="locationCode">The location code.</param>
    /// <param name="groupById">The group by id.</param>
    /// <param name="purchaseDeliveryNoteList">The purchase delivery note list.</param>
    /// <returns></returns>
    public KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception(string cardCode, FolioNumbering folioNumbering,
        string locationCode, int groupById, Collection<LogisticUnitGoodsReceipt> purchaseDeliveryNoteList)
    {
      // Loads every notice for the supplier and group, creates delivery notes for the given
      // logistic units, and closes the loaded notices only when at least one document was created.
      KeyValuePair<Collection<DocumentRef>, Collection<int>> result;

      var poProv = new TordeniaPurchaseDeliveryNoteProvider(SboConnection);

      var listOfAsnForCardCode = new List<TordeniaAdvanceShippingNotice>();

      string whereClause = $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "CardCode")} = {SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, Connection.DbCultureInfo)} AND " +
                   $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "GroupBy")} = {SqlCommandHelper.FormatAndEscapeColumnValue(groupById, Connection.DbCultureInfo)}";

      // There is no status filter, so lines of the group that are already closed are loaded and
      // saved as Closed again.
      GetBOsByWhereClause(typeof(TordeniaAdvanceShippingNotice), whereClause, "", false, listOfAsnForCardCode);

      string supplierRefNo = null;
      // The supplier reference comes from the first loaded line. When no line matches it stays
      // null.
      if (listOfAsnForCardCode.Count > 0)
        supplierRefNo = listOfAsnForCardCode[0].SupplierRefNo;

      result = poProv.AddPurchaseDeliveryNoteListOfLogisticUnits(cardCode, folioNumbering, locationCode, purchaseDeliveryNoteList, supplierRefNo, null, null, null);

      // If no document is created, the group's lines stay as they are, so the reception can be
      // tried again.
      if (result.Key != null && result.Key.Count > 0)
      {
        foreach (var listOfAsnForCardCodeItem in listOfAsnForCardCode)
        {
          listOfAsnForCardCodeItem.LineStatus = TordeniaDocumentLineStatus.Closed;
          UpdateBO(listOfAsnForCardCodeItem, true, true);
        }
      }
      return result;
    }

    public void CloseASN(List<int> asnIDs)
    {
      // Returning early on an empty list keeps the IN clause below from being built with nothing
      // in it.
      if (asnIDs == null || asnIDs.Count == 0)
        return;

      var listOfAsnForCardCode = new List<TordeniaAdvanceShippingNotice>();

      string whereClause = $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey")} IN ({SqlCommandHelper.FormatAndEscapeColumnValue(asnIDs, Connection.DbCultureInfo)})";

      GetBOsByWhereClause(typeof(TordeniaAdvanceShippingNotice), whereClause, "", false, listOfAsnForCardCode);

      // Lines are closed and saved one by one. Keys with no matching row simply produce no update.
      foreach (var listOfAsnForCardCodeItem in listOfAsnForCardCode)
      {
        listOfAsnForCardCodeItem.LineStatus = TordeniaDocumentLineStatus.Closed;
        UpdateBO(listOfAsnForCardCodeItem, true, true);
      }
    }
    /// <summary>
    /// Deletes, in its own scope, the registrations that match the base document, the optional base
    /// line and the optional user, using SQL generated for this connection's DbTool.
    /// </summary>
    public void RemoveASNForUser(string baseType, int baseEntry, int? baseLine, int? userSign)
    {
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var sqlString = SboCommands.GetQueryDeleteASNRegistrations(baseType, baseEntry, baseLine, userSign, Connection.DbTool);
        SboRecordsetHelper.RunQueryNoReturn(s_log, sqlString, Connection);
        ts.Complete();
      }
    }
    /// <summary>
    /// Deletes the user's registrations whose base type is AUTO_PO, which are the lines
    /// AddASNForPurchase creates when a receipt has AutoSelectPO and no document reference.
    /// </summary>
    public void RemoveASNForAutoSelectPO(string cardCode, int userSign)
    {
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var sqlString = SboCommands.GetQueryDeleteASNRegistrationsForAutoSelectPO("AUTO_PO", cardCode, userSign, Connection.DbTool);
        SboRecordsetHelper.RunQueryNoReturn(s_log, sqlString, Connection);
        ts.Complete();
      }
    }

    /// <summary>
    /// Closes registrations through generated SQL, matched by base document or by the listed keys.
    /// The connection's internal SBO user key is passed along to the command builder.
    /// </summary>
    public void CloseASN(string baseType, int? baseEntry, int? baseLine, Collection<int> listOfASNkeys)
    {
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var sqlStatement = SboCommands.GetQueryCloseASNRegistrations(baseType, baseEntry, baseLine, listOfASNkeys, Connection.InternalKeySboUser, Connection.DbTool);
        SboRecordsetHelper.RunQueryNoReturn(s_log, sqlStatement, Connection);
        ts.Complete();
      }
    }
    /// <summary>
    /// Creates the ASN for general stock transfers.
    /// </summary>
    /// <param name="batchReceiving">The batch receiving.</param>
    /// <param name="logUnitMove">The log unit move.</param>
    /// <param name="listOfCreatedLuids">
    /// The list of luids that where created within the process
    /// </param>
    /// <returns>
    /// List of ASN keys
    /// </returns>
    public Collection<int> AddASNForWhsTransfers(int batchReceiving, LogisticUnitMove logUnitMove, out Collection<int> listOfCreatedLuids)
    {
      var listOfASNkeys = new Collection<int>();
      listOfCreatedLuids = new Collection<int>();

      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var luidProvider = new TordeniaLogisticUnitIDProvider(Connection);
        var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
        var itemTransProvider = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
        var serialNumberProv = new TordeniaSerialNumberProvider(Connection);
        var serialNumberLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
        var tordeniaOseProv = new TordeniaOseProvider(Connection);

        for (int whI = 0; whI < batchReceiving; whI++)
        {
          // LUID and SSCC are read again from logUnitMove on every pass, so a new unit is made for
          // each pass whenever one is needed.
          int? luid = logUnitMove.LogisticUnitId;
          string sscc = logUnitMove.SSCC;
          if (luid == null)
          {
            // A LUID is created unless reception without a LUID is allowed and both SSCC and
            // supplier pallet number are empty. With an SSCC, the unit is registered under it.
            // Without one, a new SSCC is generated and written to sscc.
            if (logUnitMove.AllowReceptionWithoutLUID == false || !string.IsNullOrEmpty(logUnitMove.SSCC) || !string.IsNullOrEmpty(logUnitMove.SupplierPalletNumber))
            {
              luid = (!string.IsNullOrEmpty(logUnitMove.SSCC)
                        ? luidProvider.NewLogisticUnitID(logUnitMove.SSCC, logUnitMove.SupplierPalletNumber)
                        : luidProvider.GenerateNewLogisticUnitSSCC(logUnitMove.SupplierPalletNumber, out sscc));
              listOfCreatedLuids.Add(luid.Value);
            }
          }
          foreach (var item in logUnitMove.ItemsOnLogisticUnit)
          {
            using (var asnBO = GetNewBO())
            {
              // The base reference is copied only when both entry and line are present, while
              // BaseType is copied in every case.
              if (item.BaseEntry != null && item.BaseLine != null)
              {
                asnBO.BaseEntry = item.BaseEntry.Value;
                asnBO.BaseLine = item.BaseLine.Value;
              }
              asnBO.BaseType = item.BaseType;
              asnBO.ItemCode = item.ItemCode;
              asnBO.ItemTransactionalInfoKey = item.ItemTransactionalInfoKey;
              asnBO.LineStatus = TordeniaDocumentLineStatus.Open;
              asnBO.LUID = luid;
              asnBO.InventoryQuantity = item.Quantity;
              asnBO.QuantityPerUom = item.QuantityPerUom;
              asnBO.QuantityUom2 = item.QuantityUom2;
              asnBO.SSCC = sscc;
              asnBO.StorLocCode = item.DestinationLocationCode;
              asnBO.Uom = item.Uom;
              asnBO.Uom2 = item.Uom2;
              asnBO.CardCode = item.CardCode;
              asnBO.CardName = item.CardName;
              // The destination location's warehouse supplies the warehouse code used when serial
              // numbers are registered.
              var oseWhInfo = tordeniaOseProv.GetTordeniaWarehouseInfo(asnBO.StorLocCode);
              // Item info already present on the item is used in place of the cached lookup.
              var itemInfo = item.ItemInfo ?? itemProvider.GetCachedItemInfo(item.ItemCode);

              if (item.ListOfPackagingTypes.Count > 0)
              {
                if (item.ItemTransactionalInfoKey != null)
                {
                  // Packaging types are copied onto the transactional info only when it has none
                  // yet. Later passes, or info that already has types, add no duplicates.
                  var existingPackagingTypes = itemTransProvider.GetTransactionalPackagingTypes(item.ItemTransactionalInfoKey.Value, false);
                  if (existingPackagingTypes == null || existingPackagingTypes.Count == 0)
                  {
                    foreach (var pack in item.ListOfPackagingTypes)
                    {
                      using (var newPack = itemTransProvider.GetNewBO())
                      {
                        newPack.ItemTransactionalInfoKey = item.ItemTransactionalInfoKey.Value;
                        newPack.PackagingTypeCode = pack.PackagingTypeCode;
                        newPack.Quantity = pack.Quantity;
                        itemTransProvider.AddBO(newPack);
                      }
                    }
                  }
                }
              }

              var listOfSerials = item.ListOfSerialNumbers;
              TordeniaDictionary<string, SerialNumberDetails> serialKeyList = null;
              if (listOfSerials != null)
              {
                // More serials than quantity is rejected, for example 3 serials for a quantity of
                // 2. The exception leaves the scope incomplete, so everything added so far is
                // rolled back.
                if (item.Quantity < listOfSerials.Count)
                  throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, item.ItemCode, item.Quantity, listOfSerials.Count, null));
                // The LUID is passed as the serial location only for items that track serial
                // numbers by location.
                serialKeyList = serialNumberProv.GetCreateSerialNumberKeyList(item.ItemCode, listOfSerials, item.ItemTransactionalInfoKey, false, true, itemInfo.TrackLocationSerialNumber ? luid : null, oseWhInfo.TordeniaWarehouseCode, null);
              }
              // AddBO opens its own scope inside the ambient one and returns the new key as a
              // string, which is parsed here.
              var newAsnId = Convert.ToInt32(AddBO(asnBO));
              listOfASNkeys.Add(newAsnId);
              // Each serial is linked to the new notice with type TORDENIA_ASND and no line.
              // AddWhsTransferXml later reads these links back.
              if (serialKeyList != null)
              {
                foreach (var serialNumber in serialKeyList.Keys)
                {
                  using (var link = serialNumberLinkProvider.GetNewBO())
                  {
                    link.BaseEntry = newAsnId;
                    link.BaseLine = null;
                    link.BaseType = "TORDENIA_ASND";
                    link.SerialKey = serialKeyList[serialNumber].TordeniaInternalKey;
                    serialNumberLinkProvider.AddBO(link);
                  }
                }
              }
            }
          }
        }

        ts.Complete();
      }
      return listOfASNkeys;
    }

    /// <summary>
    /// Adds the Whse transfer on the bases on ASN registrations.
    /// </summary>
    /// <param name="whsTransferRequestDocEntry">The whs transfer request doc entry.</param>
    /// <param name="listOfASNkeys">The list of ASN keys.</param>
    /// <param name="userID">The user ID.</param>
    /// <param name="fromSboWhsCode">From whs code.</param>
    /// <returns></returns>
    public Collection<DocumentRef> AddWhsTransfer(
        int? whsTransferRequestDocEntry, Collection<int> listOfASNkeys, int userID, string fromSboWhsCode)
    {
      // Public entry point; all the work is done by the XML-based builder.
      return AddWhsTransferXml(whsTransferRequestDocEntry, listOfASNkeys, userID, fromSboWhsCode);
    }

    /// <summary>
    /// Adds the Whse transfer on the bases on ASN registrations.
    /// </summary>
    /// <param name="whsTransferRequestDocEntry">The whs transfer request doc entry.</param>
    /// <param name="listOfASNkeys">The list of ASN keys.</param>
    /// <param name="userID">The user ID.</param>
    /// <param name="fromSboWhsCode">From whs code.</param>
    /// <returns></returns>
    private Collection<DocumentRef> AddWhsTransferXml(
        int? whsTransferRequestDocEntry, Collection<int> listOfASNkeys, int userID, string fromSboWhsCode)
    {
      var result = new Collection<DocumentRef>();

      // Validation on type of connection.
      Validate.IsOfType(Connection, "Connection", typeof(SboConnection));

      var itemProv = new TordeniaItemAllConnectionsProvider(Connection);
      var oseProv = new TordeniaStockTransferProvider(SboConnection);
      var serialLinkProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
      var serialProv = new TordeniaSerialNumberProvider(Connection);
      var tordeniaOseProv = new TordeniaOseProvider(Connection);

      // Both dictionaries are filled by reference while lines are added. The outer keys of the
      // serial dictionary are used below as transfer line numbers for the serial links.
      TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersForWharehouseTransfer = null;
      TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsWhenStatusCodesChanged = null;

      // The registrations are selected either by transfer request or by the listed keys, together
      // with the user.
      string query = SboCommands.GetASNRegistrationsWhsTransferInfo(whsTransferRequestDocEntry, null, listOfASNkeys, userID, Connection.DbTool);

      // Start transaction scope.
      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var bo = new TordeniaXmlStockTransfer();
        var xmlBo = bo.BO;

        using (var records = SboRecordsetHelper.RunQuery(s_log, query, Connection))
        {
          // A first pass collects the distinct item codes so their item info can be fetched in one
          // call. MoveFirst then rewinds for the second pass, which builds the lines.
          var listOfItems = new Collection<string>();
          while (!records.EoF)
          {
            var itemCode = records.GetTypedValue<string>("ItemCode");
            if (!listOfItems.Contains(itemCode))
              listOfItems.Add(itemCode);
            records.MoveNext();
          }

          var itemInfoDict = itemProv.GetCachedItemInfoInDictionary(listOfItems);
          records.MoveFirst();

          while (!records.EoF)
          {
            var bol = new DocumentLineInfo();

            // The line is linked to an inventory transfer request only when a request entry was
            // given.
            if (whsTransferRequestDocEntry != null)
              bol.BaseTypeForInv = SboInventoryLinkType.InventoryTransferRequest;

            bol.BaseEntry = records.GetTypedValue<int>("BaseEntry");
            bol.BaseLine = records.GetTypedValue<int>("BaseLine");
            bol.ItemCode = records.GetTypedValue<string>("ItemCode");

            var itemInfo = itemInfoDict[bol.ItemCode];

            bol.ItemDescription = itemInfoDict[bol.ItemCode].Description;

            var vendor = records.GetTypedValue<string>("CardCode");
            // Set LogisticUnit properties
            bol.LogisticUnitIdentKey = records.GetTypedValue<int?>("LogUnitIdentKey");
            bol.SSCC = records.GetTypedValue<string>("SSCC");

            bol.BatchNumber1 = records.GetTypedValue<string>("BatchNumber");
            bol.BatchNumber2 = records.GetTypedValue<string>("InternalBatchNumber");

            // itemInfo is passed by ref, so the catch-weight and serial checks below use whatever
            // this call leaves in it.
            bol.QualityStatusCode = itemProv.GetQualityStatusCodeReception(bol.ItemCode, bol.BatchNumber1, vendor, ref itemInfo);
            bol.BestBeforeDate = records.GetTypedValue<DateTime?>("BestBeforeDate");

            bol.QuantityPerUom = records.GetTypedValue<double>("NumPerMsr");
            // The stored quantity is in inventory units and is turned back into units of measure.
            // For example, 24 with NumPerMsr 6 gives 4, while a NumPerMsr of 0 is treated as 1 and
            // gives 24.
            bol.Quantity = records.GetTypedValue<double>("Quantity") / (bol.QuantityPerUom != 0 ? bol.QuantityPerUom : 1);

            bol.StorageLocationCode = records.GetTypedValue<string>("StorLocCode");

            // With a request, both warehouses come from the query. Without one, the target is the
            // SBO warehouse of the storage location and the source is fromSboWhsCode.
            if (whsTransferRequestDocEntry != null)
            {
              bol.WarehouseCode = records.GetTypedValue<string>("WhsCode");
              bol.FromWarehouseCode = records.GetTypedValue<string>("FromWhsCod");
            }
            else
            {
              bol.WarehouseCode = tordeniaOseProv.GetTordeniaWarehouseInfo(bol.StorageLocationCode).SboWarehouseCode;
              bol.FromWarehouseCode = fromSboWhsCode;
            }

            // The second unit of measure and its quantity are set only for catch-weight items.
            if (itemInfo.IsCatchWeightItem)
            {
              bol.QuantityUom2 = records.GetTypedValue<double?>("QuantityUom2");
              bol.Uom2 = itemInfo.Uom2;
            }

            // Check whether there are serial numbers linked to items.
            if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
            {
              // These are the links AddASNForWhsTransfers and AddASNForPurchase create for each
              // new notice.
              bol.ListOfSerialNumbers = serialLinkProv.GetSerialNumbersLinkedToDocument("TORDENIA_ASND", records.GetTypedValue<int>("InternalKey"), null, null);

              // For SAP serial items managed on release only, the serials not yet known to SAP are
              // found and written onto existing documents, before the transfer refers to them.
              if (itemInfo.HasSAPSerialNumber && itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly)
              {
                var serialNumbers = new List<string>(bol.ListOfSerialNumbers.Keys);

                query = SboCommands.GetQueryGetExistingSAPSerialNumbers(bol.ItemCode, serialNumbers, Connection.DbCultureInfo, Connection.DbTool);

                using (var resultSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                  while (!resultSet.EoF)
                  {
                    var distNumber = resultSet.GetTypedValue<string>("DistNumber");
                    // Every serial that SAP already has is removed, so the list ends up holding
                    // only the missing ones.
                    if (serialNumbers.Contains(distNumber))
                      serialNumbers.Remove(distNumber);

                    resultSet.MoveNext();
                  }
                }

                var updateDocumentRefs = new List<int>();
                if (serialNumbers.Count > 0)
                {
                  // Asks for as many document references in the source warehouse as there are
                  // missing serials, and keeps each AbsEntry only once.
                  query = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(bol.ItemCode, bol.FromWarehouseCode, serialNumbers.Count, Connection.DbCultureInfo, Connection.DbTool);

                  using (var resultSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                  {
                    while (!resultSet.EoF)
                    {
                      var absEntry = resultSet.GetTypedValue<int>("AbsEntry");
                      if (!updateDocumentRefs.Contains(absEntry))
                        updateDocumentRefs.Add(absEntry);

                      resultSet.MoveNext();
                    }
                  }

                  var serialNumberDetailProvider = new SboSerialNumberDetailProvider(SboConnection);
                  serialNumberDetailProvider.UpdateSerialNumbers(updateDocumentRefs, serialNumbers, true);
                }
              }
            }

            // Appends the line to the XML transfer and may add entries to the serial and reason
            // dictionaries passed by ref.
            DocumentInfoHelper.AddDocumentLineInfoToBOMBO(bol, xmlBo, itemInfoDict, Connection, ref listOfSerialNumbersForWharehouseTransfer, ref listOfReasonsWhenStatusCodesChanged);
            records.MoveNext();
          }
        }

        // Check if we have any lines to add, as we are not using AddBO() where this check is done.
        if (xmlBo.StockTransfer_Lines.Count > 0)
        {
          // The stock transfer object type code, as a string, is used both to add the document and
          // as the BaseType of its serial links.
          var sboObjectType = ((int)BoObjectTypes.oStockTransfer).ToString();
          var newBoInternalKey = Convert.ToInt32(
              oseProv.AddBOXml(
                  xmlBo.Head, xmlBo.StockTransfer_Lines, sboObjectType, bo.Serialize));

          var newDocRef = new DocumentRef(sboObjectType, newBoInternalKey);

          // One link is made per serial and transfer line. A serial that appears on several lines
          // is reported only once to SerialNumbersAdded.
          if (listOfSerialNumbersForWharehouseTransfer != null && listOfSerialNumbersForWharehouseTransfer.Count > 0)
          {
            var listOfAddedSerialNumbers = new Collection<string>();
            foreach (var baseLine in listOfSerialNumbersForWharehouseTransfer.Keys)
            {
              var serialKeyList =
                  listOfSerialNumbersForWharehouseTransfer[baseLine];
              foreach (var serialNumber in serialKeyList.Keys)
              {
                using (var link = serialLinkProv.GetNewBO())
                {
                  link.BaseEntry = newBoInternalKey;
                  link.BaseLine = baseLine;
                  link.BaseType = sboObjectType;
                  link.SerialKey = serialKeyList[serialNumber].TordeniaInternalKey;
                  serialLinkProv.AddBO(link);

                  if (!listOfAddedSerialNumbers.Contains(serialNumber))
                    listOfAddedSerialNumbers.Add(serialNumber);
                }
              }
            }
            serialProv.SerialNumbersAdded(listOfAddedSerialNumbers, newDocRef);
          }

          result.Add(newDocRef);
        }

        // The registrations are closed even when no transfer was added. Without a request, the
        // base entry passed is null.
        CloseASN(SboObjectTypes.InventoryTransferRequest, whsTransferRequestDocEntry, null, listOfASNkeys);

        // Complete transaction scope.
        ts.Complete();
      }
      // End transaction scope.

      return result;
    }

    /// <summary>
    /// Add purchase delivery note line based on AS registration
    /// </summary>
    /// <param name="purchaseDeliveryNoteList">The purchase delivery note list.</param>
    /// <param name="cardCode">The card code.</param>
    /// <param name="cardName">Name of the card.</param>
    /// <param name="folioNumbering">The folio numbering.</param>
    /// <param name="containerDocEntry">The container document entry.</param>
    /// <param name="dock">The dock.</param>
    /// <returns>
    /// ASN keys.
    /// </returns>
    public List<int> AddASNForPurchase(Collection<LogisticUnitGoodsReceipt> purchaseDeliveryNoteList,
                                       string cardCode, string cardName, FolioNumbering folioNumbering, int? containerDocEntry, string dock)
    {
      var result = new List<int>();

      using (var ts = TordeniaDbConnection.GetNewTransactionScope())
      {
        var itemProv = new TordeniaItemAllConnectionsProvider(Connection);
        var itemTran = new TordeniaItemTransactionalInfoProvider(Connection);
        var serialNumberProv = new TordeniaSerialNumberProvider(Connection);
        var serialNumberLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
        var tordeniaOse = new TordeniaOseProvider(Connection);
        var qualityProv = new TordeniaQualityLogProvider(Connection);

        foreach (var purchaseGr in purchaseDeliveryNoteList)
        {
          foreach (var itemReceipt in purchaseGr.ItemsOnLogisticUnit)
          {
            using (var asnBO = GetNewBO())
            {
              // Inventory quantity is the receipt quantity times units per measure, for example 4
              // boxes of 6 gives 24. AddWhsTransferXml divides by the same factor again.
              var inventoryQuantity = itemReceipt.Quantity * itemReceipt.QuantityPerUom;

              // The base reference is taken in this order: the purchase document, then the
              // container as TORDENIA_COHE, then AUTO_PO with no entry. If none applies, the base
              // fields stay unset.
              if (itemReceipt.PurchaseDocRef != null)
              {
                asnBO.BaseEntry = itemReceipt.PurchaseDocRef.DocEntry;
                asnBO.BaseLine = itemReceipt.PurchaseDocumentLineNum;
                asnBO.BaseType = itemReceipt.PurchaseDocRef.DocType;
              }
              else if (containerDocEntry != null)
              {
                asnBO.BaseEntry = containerDocEntry.Value;
                asnBO.BaseType = "TORDENIA_COHE";
              }
              else if (itemReceipt.AutoSelectPO)
              {
                asnBO.BaseType = "AUTO_PO";
              }

              asnBO.CardCode = cardCode;
              asnBO.CardName = cardName;

              asnBO.POINumber = folioNumbering.POINumber;
              asnBO.FolioNumberFrom = folioNumbering.FolioNumberFrom;
              asnBO.FolioNumberTo = folioNumbering.FolioNumberTo;

              asnBO.ItemCode = itemReceipt.ItemCode;
              // The transactional info key is looked up, or created, from the item code, both
              // batch numbers and the best-before date.
              asnBO.ItemTransactionalInfoKey = itemTran.GetCreateItemTransactionalInfoKey(itemReceipt.ItemCode, itemReceipt.BatchNumber1, itemReceipt.BatchNumber2, itemReceipt.BestBeforeDate);
              asnBO.LineStatus = TordeniaDocumentLineStatus.Open;
              asnBO.LUID = purchaseGr.LogisticUnitId;
              asnBO.InventoryQuantity = inventoryQuantity;
              asnBO.QuantityPerUom = itemReceipt.QuantityPerUom;
              asnBO.QuantityUom2 = itemReceipt.QuantityUom2;
              asnBO.SSCC = purchaseGr.SSCC;
              // The unit's own location is used when set, otherwise the dock.
              asnBO.StorLocCode = string.IsNullOrEmpty(purchaseGr.SpecificLocationCode) ? dock : purchaseGr.SpecificLocationCode;
              asnBO.Uom2 = itemReceipt.Uom2;
              asnBO.Usage = itemReceipt.Usage;
              asnBO.UnitPrice = itemReceipt.UnitPrice;
              asnBO.IsLogisticCarrier = itemReceipt.IsLogisticCarrierForLogisticUnit;
              asnBO.BeasItemVersion = itemReceipt.BeasItemVersion;
              if (itemReceipt.ReasonInfo != null)
              {
                asnBO.ReasonCode = itemReceipt.ReasonInfo.ReasonCode;
                asnBO.ReasonFreetext = itemReceipt.ReasonInfo.ReasonFreeText;
              }

              var oseWhInfo = tordeniaOse.GetTordeniaWarehouseInfo(asnBO.StorLocCode);
              var itemInfo = itemProv.GetCachedItemInfo(asnBO.ItemCode);
              // Uom always comes from the item's inventory unit, whatever unit the receipt uses.
              asnBO.Uom = itemInfo.InventoryUom;

              var listOfSerials = itemReceipt.ListOfSerialNumbers;
              TordeniaDictionary<string, SerialNumberDetails> serialKeyList = null;
              if (listOfSerials != null)
              {
                // Serials are counted against the inventory quantity, so 4 boxes of 6 allow up to
                // 24 serials. More than that throws and rolls back the scope.
                if (inventoryQuantity < listOfSerials.Count)
                  throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, asnBO.ItemCode, asnBO.InventoryQuantity, listOfSerials.Count, null));
                serialKeyList = serialNumberProv.GetCreateSerialNumberKeyList(asnBO.ItemCode, listOfSerials, asnBO.ItemTransactionalInfoKey, false, true, itemInfo.TrackLocationSerialNumber ? asnBO.LUID : null, oseWhInfo.TordeniaWarehouseCode, null);
              }
              var newAsnId = Convert.ToInt32(AddBO(asnBO));
              // One quality log per zone type is tied to the new notice with DocLine -1. The
              // reason is copied only when it is set.
              if (itemReceipt.ListOfReasonsByZoneType != null && itemReceipt.ListOfReasonsByZoneType.Count > 0)
                foreach (var zoneType in itemReceipt.ListOfReasonsByZoneType.Keys)
                {
                  var reason = itemReceipt.ListOfReasonsByZoneType[zoneType];
                  using (var qualityLog = qualityProv.GetNewBO())
                  {
                    qualityLog.DocEntry = newAsnId;
                    qualityLog.DocLine = -1;
                    qualityLog.ObjectType = "TORDENIA_ASND";
                    if (reason != null)
                    {
                      qualityLog.ReasonCode = reason.ReasonCode;
                      qualityLog.ReasonFreeText = reason.ReasonFreeText;
                    }
                    qualityLog.QualityLogOperationType = "TORDENIA_ZOTY";
                    qualityLog.QualityLogOperationCode = zoneType;
                    qualityProv.AddBO(qualityLog);
                  }
                }

              result.Add(newAsnId);

              // The serials are linked to the new notice in the same way as in
              // AddASNForWhsTransfers.
              if (serialKeyList != null)
              {
                foreach (var serialNumber in serialKeyList.Keys)
                {
                  using (var link = serialNumberLinkProvider.GetNewBO())
                  {
                    link.BaseEntry = newAsnId;
                    link.BaseLine = null;
                    link.BaseType = "TORDENIA_ASND";
                    link.SerialKey = serialKeyList[serialNumber].TordeniaInternalKey;
                    serialNumberLinkProvider.AddBO(link);
                  }
                }
              }
            }
          }
        }
        ts.Complete();
      }

      return result;
    }
    /// <summary>
    /// Returns the open lines ("O") for a base type and entry, optionally limited to one user. The
    /// order and row limit are passed to the base query overload.
    /// </summary>
    public List<TordeniaAdvanceShippingNotice> GetOpenAsnList(string baseType, int baseEntry, string orderBy, int resultLimit, int? userSign)
    {
      var result = new List<TordeniaAdvanceShippingNotice>();

      var sb = new StringBuilder();
      sb.Append($"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType")} = {SqlCommandHelper.FormatAndEscapeColumnValue(baseType, Connection.DbCultureInfo)} AND " +
                $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseEntry")} = {SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, Connection.DbCultureInfo)} AND " +
                $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus")} = {SqlCommandHelper.FormatAndEscapeColumnValue("O", Connection.DbCultureInfo)}");

      if (userSign != null)
      {
        sb.Append($"AND {SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "UserSign")} = {SqlCommandHelper.FormatAndEscapeColumnValue(userSign.Value, Connection.DbCultureInfo)}");
      }

      GetBOsByWhereClause(s_log, sb.ToString(), orderBy, resultLimit, false, result, false);

      return result;
    }

    /// <summary>
    /// Returns the user's open AUTO_PO lines, ordered and limited by the base query overload.
    /// </summary>
    public List<TordeniaAdvanceShippingNotice> GetOpenAsnListForAutoSelectPO(string cardCode, int usersign, string orderBy, int resultLimit)
    {
      var result = new List<TordeniaAdvanceShippingNotice>();

      string whereClause = $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType")} = {SqlCommandHelper.FormatAndEscapeColumnValue("AUTO_PO", Connection.DbCultureInfo)} AND " +
                    $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "UserSign")} = {SqlCommandHelper.FormatAndEscapeColumnValue(usersign, Connection.DbCultureInfo)} AND " +
                    $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus")} = {SqlCommandHelper.FormatAndEscapeColumnValue("O", Connection.DbCultureInfo)}";

      GetBOsByWhereClause(s_log, whereClause, orderBy, resultLimit, false, result, false);

      return result;
    }
  }
}

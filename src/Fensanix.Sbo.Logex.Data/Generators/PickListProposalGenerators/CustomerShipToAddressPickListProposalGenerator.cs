/*
 * Builds pick list proposals for sales documents and warehouse transfer requests, and hands
 * production order requests to PickListProposalHelper. Both document paths run inside one
 * transaction scope: they resolve the warehouse and loading dock, close outdated proposals, query
 * the open lines, sort them and let the helper create or refresh proposals. The sales path also
 * narrows the line selection and, when broken-up sales item BOMs are not allowed, keeps component
 * lines together with their tree root. It compares the proposal list before and after generation
 * to detect proposals created concurrently. ProgressChanged subscribers are attached to each
 * helper, so they receive the helper's progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
  /// <summary>
  /// Class for generating pick list proposals
  /// </summary>
  [Serializable]
  [GenerateExtension(IDs.ExtCode, ConfigParams = new[] { IDs.ExtParamPrioritizeByPickLocations, IDs.ExtParamOrderByFields, IDs.ExtParamOrderByCustomCode, IDs.ExtParamBaseDocumentOrderByFields, IDs.ExtParamAddEmptyRowsWhenQtyToReserveIsZero, IDs.ExtParamAllowBrokenUpSalesItemBOMs, IDs.ExtParamForceBatch, IDs.ExtParamShowProposalsWithPickLists, IDs.ExtParamTryToGroupItemsOn1Proposal, IDs.ExtParamSerialNumbersStockOrderBy, IDs.ExtParamShowProposalInfoScreen, IDs.ExtParamCalculateStockStatus, IDs.ExtParamAvoidGenerationFromNonPickLocations })]
  public class CustomerShipToAddressPickListProposalGenerator : SboProvider, IPickListProposalGenerator
  {
    /// <summary>
    /// The log
    /// </summary>
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public static class Grouping
    {
      public const string General = "General";
    }
    // Each parameter key read in the methods below, such as "PPG-TGIP" or "PBD-ORDB", is the
    // matching constant here without its "PLPGENCA." prefix.
    public static class IDs
    {
      public const string ExtCode = "PLPGENCA";
      public const string ExtParamPrioritizeByPickLocations = "PLPGENCA.PPGG-PBP";
      public const string ExtParamOrderByFields = "PLPGENCA.PST-ORDB";
      public const string ExtParamOrderByCustomCode = "PLPGENCA.PST-OBCC";
      public const string ExtParamBaseDocumentOrderByFields = "PLPGENCA.PBD-ORDB";
      public const string ExtParamAddEmptyRowsWhenQtyToReserveIsZero = "PLPGENCA.PPGG-ERZ";
      public const string ExtParamAllowBrokenUpSalesItemBOMs = "PLPGENCA.PPGG-BSB";
      public const string ExtParamForceBatch = "PLPGENCA.PPGG-FB";
      public const string ExtParamShowProposalsWithPickLists = "PLPGENCA.PPG-SPWP";
      public const string ExtParamTryToGroupItemsOn1Proposal = "PLPGENCA.PPG-TGIP";
      public const string ExtParamSerialNumbersStockOrderBy = "PLPGENCA.PST-SNOR";
      public const string ExtParamShowProposalInfoScreen = "PLPGENCA.PPG-SPIS";
      public const string ExtParamCalculateStockStatus = "PLPGENCA.PPG-CSST";
      public const string ExtParamAvoidGenerationFromNonPickLocations = "PLPGENCA.PPG-AGNP";
    }
    /// <summary>
    /// Progress changed event
    /// </summary>
    public event ProgressChangedEventHandler ProgressChanged;
    /// <summary>
    /// Constructor
    /// </summary>
    public CustomerShipToAddressPickListProposalGenerator()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="connection"></param>
    public CustomerShipToAddressPickListProposalGenerator(TordeniaDbConnection connection)
    {
      Connection = connection;
    }

    /// <summary>
    /// Generate proposal for documents.
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="salesOrderDocEntries"></param>
    /// <param name="salesOrderDocLines"></param>
    /// <param name="warehouse"></param>
    /// <param name="loadingDock"></param>
    /// <param name="salesDocumentsInError"></param>
    /// <returns>Collection of PickList codes</returns>
    public Collection<int> GeneratePickListProposalsForSalesDocs(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> salesOrderDocEntries, List<DocumentLineRef> salesOrderDocLines, string warehouse, string loadingDock, out Collection<DocumentRef> salesDocumentsInError)
    {
      // Assigned first so the out parameter is already set when the method returns early on an
      // empty document list; on the full path it is replaced by the helper's result.
      salesDocumentsInError = new Collection<DocumentRef>();

      // The document list is checked here because its Count is read on the next lines.
      Validate.IsNotNull(salesOrderDocEntries, "salesOrderDocEntries");

      Collection<int> generatedPickListCodes = new Collection<int>();

      // An empty request returns an empty collection without opening a transaction or touching any
      // proposal.
      if (salesOrderDocEntries.Count == 0)
      {
        return generatedPickListCodes;
      }

      // The scope is completed only at the end of the block, so any exception thrown before that,
      // including the concurrency check below, leaves it uncompleted and the work is rolled back
      // when it is disposed.
      using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
      {
        PickListProposalHelper helper = new PickListProposalHelper(Connection);
        // The same query is run twice, once before and once after generation, so the two proposal
        // lists are comparable.
        string getProposalsQuery = SboCommands.GetQueryGetPickListProposalsForDocRef(salesOrderDocEntries, warehouse, Connection.DbCultureInfo);
        List<int> oldProposals = new List<int>();

        // Snapshot of the proposal DocEntries that already exist for these documents in this
        // warehouse before anything is changed.
        using (ISboRecordset rsGetProposals = SboRecordsetHelperCommon.RunQuery(s_log, getProposalsQuery, Connection, null))
        {
          while (!rsGetProposals.EoF)
          {
            oldProposals.Add(rsGetProposals.GetTypedValue<int>("DocEntry"));
            rsGetProposals.MoveNext();
          }
        }

        //  1.) Get parameters for Customer Ship To Address generator
        // 1.1//Prepare providers
        TordeniaPickListProposalProviderBase pickListProposalProvider = new TordeniaPickListProposalProviderBase(Connection);
        TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

        // The warehouse info gives two codes: SboWarehouseCode is used for the line queries and
        // the error message, TordeniaWarehouseCode for looking up open proposals.
        TordeniaOseWarehouseInfo tordeniaWarehouse = new TordeniaOseProvider(this.Connection).GetTordeniaWarehouseInfo(warehouse);
        string sapWarehouse = tordeniaWarehouse.SboWarehouseCode;

        // 1.2//check if dock is selected, if not get the first one
        if (string.IsNullOrEmpty(loadingDock))
        {
          // With no dock given, the first destination location for sales pick lists in the
          // warehouse is used.
          loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
        }
        // Checked again because the fallback lookup can also yield nothing; generation cannot
        // continue without a destination.
        if (string.IsNullOrEmpty(loadingDock))
        {
          throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sapWarehouse));
        }

        // 1.3//Get group proposal parameter
        bool shouldGroup = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);

        // 1.4//Get allow broken up sales item BOMs parameter
        bool allowBrokenUpSalesItemBoms = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-BSB", true);

        // 2.) Close empty/outdated proposals
        s_log.Debug("Deleting open proposals with no pick lists");
        // Open proposals for the requested documents are found by the warehouse code, then closed
        // as needed according to the selected lines and the grouping flag before new lines are
        // read.
        Collection<int> openProposalDocEntries = pickListProposalProvider.GetPickListProposalsForDocRef(salesOrderDocEntries, tordeniaWarehouse.TordeniaWarehouseCode);
        PickListProposalHelper.CloseProposalsIfNeeded(salesOrderDocLines, pickListProposalProvider, shouldGroup, openProposalDocEntries);

        // 3.) Get all open sales order lines (documents)
        s_log.Debug("Getting all open sales order lines");
        // The configured text is converted to a BaseDocumentOrderBy value; both the default text
        // and the fallback value are DocDueDate.
        BaseDocumentOrderBy baseDocOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);
        // Collects each distinct document returned by the first selected-lines query; those
        // documents are then dropped from the working copy of the document list.
        List<DocumentRef> docsWithNoediableQuantityForDI = new List<DocumentRef>();
        // This builder is replaced in both branches below, so its initial value is never run.
        DbQueryBuilder dbQueryBuilder = Connection.DbTool.GetQueryBuilder(false);

        // lock TordeniaDocumentLineLockTable
        helper.HanaLockOnTordeniaDocumentLineLockTable(salesOrderDocEntries);

        // Without a line selection, every open line of every requested document in the SBO
        // warehouse is queried.
        if (salesOrderDocLines == null || salesOrderDocLines.Count == 0)
        {
          dbQueryBuilder = SboCommands.GetQueryGetAllSalesDocLinesForSalesDocEntries(salesOrderDocEntries, baseDocOrderBy, sapWarehouse, true, Connection.DbTool);
        }
        else
        {
          // 3.0.0// select all selected lines for unselected documents 
          Collection<DocumentRef> originalDocsEntries = RuntimeHelper.DeepCopy(salesOrderDocEntries);

          // The first of up to three variants of the selected-lines query; its rows only decide
          // which documents to drop from the copy, and the builder is replaced right after.
          dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(salesOrderDocEntries, salesOrderDocLines, baseDocOrderBy, sapWarehouse, true, true, false, Connection.DbTool);

          using (TordeniaSalesOrderLinesWithNotLockedQuantityView salesOrderLinesWithNotLockedQuantity = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
          {
            while (!salesOrderLinesWithNotLockedQuantity.EoF)
            {

              // A document key is built from the row's object type and DocEntry; several rows of
              // one document give the same key, so it is added once.
              DocumentRef docRef = new DocumentRef(salesOrderLinesWithNotLockedQuantity.ObjectType, salesOrderLinesWithNotLockedQuantity.DocEntry);
              if (!docsWithNoediableQuantityForDI.Contains(docRef))
              {
                docsWithNoediableQuantityForDI.Add(docRef);
              }
              salesOrderLinesWithNotLockedQuantity.MoveNext();
            }
          }

          // Only runs when the first query returned rows; otherwise all requested documents remain
          // in the copy.
          if (docsWithNoediableQuantityForDI.Count > 0)
          {
            // remove all documents in the docsWithNoediableQuantityForDI list from List original list 
            foreach (DocumentRef docRef in docsWithNoediableQuantityForDI)
            {
              // Remove drops one occurrence at a time, so the loop repeats until no matching entry
              // is left, which covers duplicates in the input list.
              while (originalDocsEntries.Contains(docRef))
              {
                originalDocsEntries.Remove(docRef);
              }
            }
          }
          // 3.0.1 // select all selected lines for the remaining documents
          dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(originalDocsEntries, salesOrderDocLines, baseDocOrderBy, sapWarehouse, true, false, false, Connection.DbTool);

          // When broken-up BOMs are not allowed, the line selection is rebuilt so that lines
          // sharing a tree root are taken or left together.
          if (!allowBrokenUpSalesItemBoms)
          {
            List<KeyValuePair<DocumentLineRef, int>> selectedDocumentLines = new List<KeyValuePair<DocumentLineRef, int>>();
            // A deep copy, so the caller's salesOrderDocLines is not changed; it starts as the
            // full selection and loses every line matched below.
            List<DocumentLineRef> documentLinesToRemove = RuntimeHelper.DeepCopy(salesOrderDocLines);
            using (TordeniaSalesOrderLinesWithNotLockedQuantityView queryResult = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
            {
              while (!queryResult.EoF)
              {
                // Only rows with TreeType "I" are recorded, each paired with its TreeRootLineNum.
                if (queryResult.TreeType == "I")
                {
                  KeyValuePair<DocumentLineRef, int> selectedDocumentLine = new KeyValuePair<DocumentLineRef, int>(new DocumentLineRef(queryResult.ObjectType,
                                                                                                                                       queryResult.DocEntry,
                                                                                                                                       queryResult.LineNum),
                                                                                                                   queryResult.TreeRootLineNum);
                  // A pair is kept once even if the query returns the same line several times.
                  if (!selectedDocumentLines.Contains(selectedDocumentLine))
                  {
                    selectedDocumentLines.Add(selectedDocumentLine);
                  }
                }
                queryResult.MoveNext();
              }

              // If no row had TreeType "I", the query for the remaining documents from step 3.0.1
              // is kept unchanged.
              if (selectedDocumentLines.Count > 0)
              {
                // Third query variant, with the last flag set; each of its rows is compared with
                // every recorded pair.
                dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(originalDocsEntries, salesOrderDocLines, baseDocOrderBy, sapWarehouse, true, false, true, Connection.DbTool);
                using (TordeniaSalesOrderLinesWithNotLockedQuantityView docLinesWithSameBaseStockTreeRootLno = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                {
                  while (!docLinesWithSameBaseStockTreeRootLno.EoF)
                  {
                    foreach (KeyValuePair<DocumentLineRef, int> selectedDocumentLine in selectedDocumentLines)
                    {
                      // Lines are matched on the tree root line number within the same document.
                      if (docLinesWithSameBaseStockTreeRootLno.TreeRootLineNum == selectedDocumentLine.Value
                          && docLinesWithSameBaseStockTreeRootLno.DocEntry == selectedDocumentLine.Key.DocEntry && docLinesWithSameBaseStockTreeRootLno.ObjectType == selectedDocumentLine.Key.DocType)
                      {
                        // A line can match several rows, so it may already have been removed by an
                        // earlier match.
                        if (documentLinesToRemove.Contains(selectedDocumentLine.Key))
                        {
                          documentLinesToRemove.Remove(selectedDocumentLine.Key);
                        }
                      }
                    }
                    docLinesWithSameBaseStockTreeRootLno.MoveNext();
                  }
                }
                dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(originalDocsEntries, documentLinesToRemove, baseDocOrderBy, sapWarehouse, true, false, false, Connection.DbTool);
              }
            }
          }
        }

        // Stays empty when the final builder has no text, and the helper is then called with no
        // lines.
        List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> sortedLinesWithEdibleQty = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
        // Skips running an empty query.
        if (dbQueryBuilder.Length > 0)
        {
          using (TordeniaSalesOrderLinesWithNotLockedQuantityView salesOrderLinesWithNotLockedQuantity = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
          {
            // Sorting uses the DocEntries of all requested documents, not the reduced copy,
            // together with the caller's line selection.
            sortedLinesWithEdibleQty = PickListProposalHelper.GetDocLinesSorted(new Collection<int>(salesOrderDocEntries.Select(x => x.DocEntry).ToList()), salesOrderDocLines, salesOrderLinesWithNotLockedQuantity);
          }
        }

        // 4.) Refresh existing and create new proposals
        if (ProgressChanged != null)
        {
          // A new helper is created per call, so handlers added here do not pile up across calls.
          helper.ProgressChanged += ProgressChanged;
        }

        // SALES ORDER
        generatedPickListCodes = helper.GeneratePickListProposalNew(parameters, sortedLinesWithEdibleQty, warehouse, loadingDock, false, salesOrderDocLines, out salesDocumentsInError);

        // Proposals found after generation; any left after removing the generated and the earlier
        // ones must have been created outside this call.
        List<int> newProposals = new List<int>();

        // Same query as the snapshot, run after generation inside the same transaction.
        using (ISboRecordset rsGetProposals = SboRecordsetHelperCommon.RunQuery(s_log, getProposalsQuery, Connection, null))
        {
          while (!rsGetProposals.EoF)
          {
            newProposals.Add(rsGetProposals.GetTypedValue<int>("DocEntry"));
            rsGetProposals.MoveNext();
          }
        }

        // Proposals created or refreshed by this run are not counted as foreign.
        foreach (int oldProposal in generatedPickListCodes)
        {
          newProposals.Remove(oldProposal);
        }

        // Proposals that existed before this run are not counted as foreign either. Example:
        // before {10, 11}, generated {12}, after {10, 11, 12, 13}; 13 remains and the exception is
        // thrown.
        foreach (int oldProposal in oldProposals)
        {
          newProposals.Remove(oldProposal);
        }

        if (newProposals.Count > 0)
        {
          // Throwing here skips scope.Complete, so the proposals generated in this call are rolled
          // back along with everything else.
          throw new FensanixException(FensanixErrors.AnotherUserCreatedProposalForSameSalesOrderSameTime(s_log));
        }

        // Reached only when no foreign proposal was found; this commits the closing, locking and
        // generation steps together.
        scope.Complete();
      }

      // Empty when no documents were given; otherwise the codes returned by the helper.
      return generatedPickListCodes;
    }

    /// <summary>
    /// Generate proposal for documents.
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="whsTranferRequests"></param>
    /// <param name="warehouse"></param>
    /// <param name="loadingDock"></param>
    /// <returns>Collection of PickList codes</returns>
    public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> whsTranferRequests, string warehouse, string loadingDock)
    {
      // Passing null lines sends the call down the all-lines branch of the full overload.
      return GeneratePickListProposalsForWarehouseTransferRequests(parameters, whsTranferRequests, null, warehouse, loadingDock);
    }

    /// <summary>
    /// Generate proposal for documents.
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="whsTranferRequests"></param>
    /// <param name="whsTransferRequestLines"></param>
    /// <param name="warehouse"></param>
    /// <param name="loadingDock"></param>
    /// <returns>Collection of PickList codes</returns>
    public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> whsTranferRequests, List<DocumentLineRef> whsTransferRequestLines, string warehouse, string loadingDock)
    {
      // The request list is checked here because its Count is read on the next lines.
      Validate.IsNotNull(whsTranferRequests, "whsTranferRequests");

      // Returned as is, empty, when no transfer requests are given, without opening a transaction.
      Collection<int> generatedPickListCodes = new Collection<int>();

      if (whsTranferRequests.Count == 0)
      {
        return generatedPickListCodes;
      }

      // Completed only at the end of the block, so an exception anywhere inside leaves the work
      // rolled back.
      using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
      {
        // 1.) Get parameters for Customer Ship To Address generator
        // 1.1//Prepare providers
        TordeniaPickListProposalProviderBase pickListProposalProvider = new TordeniaPickListProposalProviderBase(Connection);
        // Runs the line query below and maps the rows into the view object.
        TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

        // SboWarehouseCode is used for the line queries and the error message;
        // TordeniaWarehouseCode is used for the open-proposal lookup.
        TordeniaOseWarehouseInfo tordeniaWarehouse = new TordeniaOseProvider(this.Connection).GetTordeniaWarehouseInfo(warehouse);
        string sapWarehouse = tordeniaWarehouse.SboWarehouseCode;

        // 1.2//check if dock is selected, if not get the first one
        if (string.IsNullOrEmpty(loadingDock))
        {
          // Same fallback as the sales path: the first destination location for sales pick lists
          // in the warehouse.
          loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
        }
        // Checked again because the fallback lookup can also return nothing.
        if (string.IsNullOrEmpty(loadingDock))
        {
          throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sapWarehouse));
        }

        // 1.3//Get group proposal parameter
        bool shouldGroup = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);

        // 2.) Close empty/outdated proposals
        s_log.Debug("Deleting open warehouse transfer proposals with no pick lists");
        // Open proposals for the transfer requests are looked up and passed, with the possibly
        // null line selection and the grouping flag, to be closed as needed.
        Collection<int> openProposalDocEntries = pickListProposalProvider.GetPickListProposalsForDocRef(whsTranferRequests, tordeniaWarehouse.TordeniaWarehouseCode);
        PickListProposalHelper.CloseProposalsIfNeeded(whsTransferRequestLines, pickListProposalProvider, shouldGroup, openProposalDocEntries);

        // 3.) Get all open transfer request lines (documents)
        s_log.Debug("Getting all open whs transfer request lines");
        // Read with the same key and defaults as the sales path, so both paths order base
        // documents alike by default.
        BaseDocumentOrderBy baseDocOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);

        string query;
        // Only DocEntries are kept; the object type of each reference is not passed to the line
        // queries or the sorting.
        Collection<int> whsTransDocEntries = new Collection<int>();
        foreach (DocumentRef docRef in whsTranferRequests)
        {
          whsTransDocEntries.Add(docRef.DocEntry);
        }

        // No line selection means all open lines of the requests in the SBO warehouse; otherwise
        // only the selected lines are queried.
        if (whsTransferRequestLines == null || whsTransferRequestLines.Count == 0)
        {
          query = SboCommands.GetQueryGetAllWhsTransferLinesForWhsTransferDocEntries(whsTransDocEntries, baseDocOrderBy, sapWarehouse, Connection.DbTool);
        }
        else
        {
          query = SboCommands.GetQueryGetSelectedWhsTransferLinesForWhsTransferDocEntries(whsTransDocEntries, whsTransferRequestLines, baseDocOrderBy, sapWarehouse, Connection.DbTool);
        }

        List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> sortedLinesWithEdibleQty;
        // Unlike the sales path there is no BOM or document pruning; the query text is run
        // directly.
        using (TordeniaSalesOrderLinesWithNotLockedQuantityView salesOrderLinesWithNotLockedQuantity = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
        {
          // The caller's line selection, which may be null, is passed through to the sorting.
          sortedLinesWithEdibleQty = PickListProposalHelper.GetDocLinesSorted(whsTransDocEntries, whsTransferRequestLines, salesOrderLinesWithNotLockedQuantity);
        }

        // 4.) Refresh existing and create new proposals
        PickListProposalHelper helper = new PickListProposalHelper(Connection);
        // Handlers are attached only when someone subscribed, and only to this call's helper.
        if (ProgressChanged != null)
        {
          helper.ProgressChanged += ProgressChanged;
        }
        // This method has no out parameter, so documents reported in error stay local to this
        // call.
        Collection<DocumentRef> documentsInError;
        // Unlike the sales path, no before/after proposal comparison follows, so the scope is
        // completed right after generation.
        generatedPickListCodes = helper.GeneratePickListProposalNew(parameters, sortedLinesWithEdibleQty, warehouse, loadingDock, false, whsTransferRequestLines, out documentsInError);

        scope.Complete();
      }

      return generatedPickListCodes;
    }

    /// <summary>
    /// Generates Inventory transfer request for production orders
    /// </summary>
    /// <param name="parameters">Parameters</param>
    /// <param name="productionOrders">List of dockentries of production orders for which the inventory transfer request will be generated</param>
    /// <param name="warehouse">Warehouse code</param>
    /// <param name="productionLine">Destination location for inventory transfer. If null or empty, default production line will be used.</param>
    /// <returns>Document entries (of inventory transfer requests) of transfers that were generated</returns>
    public Collection<int> GenerateInventoryTransferRequestForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
    {
      // Connection must be an ISboConnection before the helper is asked to create inventory
      // transfer requests.
      Validate.IsOfType(Connection, "Connection", typeof(ISboConnection));

      PickListProposalHelper helper = new PickListProposalHelper(Connection);
      // The helper does all the work; this method adds no transaction scope of its own.
      return helper.GenerateInventoryTransferRequestForProductionOrder(parameters, productionOrders, warehouse, productionLine);
    }

    /// <summary>
    /// Generates InventoryGenEntry for production orders
    /// </summary>
    /// <param name="parameters">Parameters</param>
    /// <param name="productionOrders">List of dockentries of production orders for which the InventoryGenEntry will be generated</param>
    /// <param name="warehouse">Warehouse code</param>
    /// <param name="productionLine">Source location for generated inventory gen entry. If null or empty, default production line will be used.</param>
    /// <returns>Document entries of generated inventory gen entries</returns>
    public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
    {
      // No connection type check is made here, unlike the transfer request method above.
      PickListProposalHelper helper = new PickListProposalHelper(Connection);
      // Delegates fully to the helper with the same arguments and returns its DocEntries
      // unchanged.
      return helper.GeneratePickListProposalsForProductionOrders(parameters, productionOrders, warehouse, productionLine);
    }
  }
}

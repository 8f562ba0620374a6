/*
 * Builds sales delivery notes from bulk shipment items resolved against storage location stock, or
 * from rows of a query over pick list lines. Both paths work inside a transaction scope, group
 * rows into notes per customer or per source document, add lines through DocumentInfoHelper and
 * finish each note in FillHeadAndTextLinesAndPackagesAndAddDeliveryNote. The pick list path also
 * adds unpicked components of sales-type parent items at quantity zero, assigns serial numbers,
 * reprices catch weight lines and links delivery lines back to pick list lines after adding. Both
 * paths then stamp an optional return date on the touched sales orders and invoices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators
{
  /// <summary>
  /// Puts lines from several source documents on one delivery note when grouping is on. The
  /// grouping switch comes from the ExtParamGroupOn1Delivery parameter, and the business partners'
  /// or orders' own grouping flag can override it.
  /// </summary>
  public class OneSalesDeliveryNoteForMultipleSalesOrdersGenerator : OneSalesDocumentForMultipleSalesOrderGeneratorBase
  {
    #region Constants, Constructor and Static
    /// <summary>
    /// String keys for this generator's extension parameters; each key is ExtCode followed by a dot
    /// and a suffix.
    /// </summary>
    public static class IDs
    {
      public const string ExtCode = "SDNMSOGE";

      public const string ExtParamAllowLoadingLUOnNotFullyPackedPL = "SDNMSOGE.SDG-LLPP";
      public const string ExtParamGroupOn1Delivery = "SDNMSOGE.SDG-G1D";
      public const string ExtParamGroupSimilarPicklists = "SDNMSOGE.SDG-GSP";
      public const string ExtParamCopyTextLines = "SDNMSOGE.SDG-CTL";
      public const string ExtParamAllowShippingOfPartialLUID = "SDNMSOGE.SDG-APSL";
      public const string ExtParamGroupingFilterColumns = "SDNMSOGE.SDG-GFC";
      public const string ExtParamJoinClauseForAdditionalInfo = "SDNMSOGE.SDG-JC";
      public const string ExtParamFillPackingInfo = "SDNMSOGE.SDG-FPI";
      public const string ExtParamGroupingFilterOrderBy = "SDNMSOGE.SDG-GFOB";
      public const string ExtParamJoinGroupFilterAdditionOnHeaderLevel = "SDNMSOGE.SDG-GFHL";
    }

    public static class Grouping
    {
      public const string General = "General";
      public const string GROUPING = "Grouping";
    }
    #endregion

    public OneSalesDeliveryNoteForMultipleSalesOrdersGenerator()
      : base()
    { }

    public OneSalesDeliveryNoteForMultipleSalesOrdersGenerator(SboConnection conn)
      : base(conn)
    { }

    /// <summary>
    /// Always false for this generator; the base class decides what the flag controls.
    /// </summary>
    protected override bool AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog
    {
      get { return false; }
    }

    /// <summary>
    /// Splits each bulk item over the inventory records it consumes and puts each resulting line
    /// into a note keyed by card code or by source DocEntry. Each note with lines then gets
    /// additional expenses and is added. Returns the added notes' references in the order the note
    /// dictionary enumerates its values. The caller's bulkShipItemInfos list is changed in place
    /// while items are split.
    /// </summary>
    public override DocumentRef[] AddSalesDeliveryNoteForBulkShipping(
      TordeniaDictionary<string, TordeniaParameterValue> parameters,
      int? docEntry,
      List<BulkShipItemInfo> bulkShipItemInfos,
      ReasonInfo reasonInfo,
      TordeniaDictionary<string, object> deliveryHeaderData,
      DateTime? returnDate)
    {
      #region 0 - preparation

      // place to store the generated document references
      List<DocumentRef> salesDeliveryDocRefs = new List<DocumentRef>();

      // retrieving the parameters from the extended parameter dictionary
      bool groupOn1Delivery = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamGroupOn1Delivery, true);
      // Text lines and packing info default to off when the parameter is absent; groupOn1Delivery
      // defaults to true and may still be replaced by the partners' own setting below.
      bool copyTextLines = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamCopyTextLines, false);
      bool fillPackingInfo = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamFillPackingInfo, false);

      // Holds the note most recently created or looked up in the grouping loop; the finally block
      // disposes only this reference.
      TordeniaSalesDeliveryNote salesDeliveryNote = null;

      #endregion

      try
      {
        // All document updates of this path run in this one scope, and Complete is reached only
        // once every note and return date has been written.
        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
        {
          // Enlists the connection in the ambient transaction the scope has just set up, so
          // provider calls on it take part in that transaction.
          Connection.EnlistTransaction(Transaction.Current);

          // Maps each source document line to the first QuantityPerUom seen for it; handed to
          // FillSBOPackingInfo when packing info is filled.
          TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom = new TordeniaDictionary<DocumentLineRef, double>();

          TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(this.Connection);
          // Some providers take the SBO connection and others the plain connection; both are
          // inherited members.
          TordeniaSalesOrderProvider salesOrderProv = new TordeniaSalesOrderProvider(this.SboConnection);
          TordeniaSalesInvoiceProvider salesInvProv = new TordeniaSalesInvoiceProvider(this.Connection);
          TordeniaExtensionProvider extProv = new TordeniaExtensionProvider(Connection);
          TordeniaOseCompanyProvider companyProv = new TordeniaOseCompanyProvider(this.SboConnection);
          TordeniaBusinessPartnerProvider bpProv = new TordeniaBusinessPartnerProvider(this.SboConnection);
          TordeniaOseStorageLocationProvider storLocProv = new TordeniaOseStorageLocationProvider(this.Connection);

          // Distinct DocEntries of source orders and invoices, gathered while lines are added and
          // used only for the return date update.
          Collection<int> listOfSourceSalesOrders = new Collection<int>();
          Collection<int> listOfSourceSalesInvoices = new Collection<int>();

          // The company's AdditionalExpensesGeneratorCode selects a type to instantiate per note;
          // a null type means no additional expenses are generated.
          TordeniaOseCompanyInfo compInfo = companyProv.GetCompanyInfo();

          Type expenseType = extProv.GetTypeForExpense(compInfo.AdditionalExpensesGeneratorCode);

          bool hasCatchWeightGroupingValueTrue = false;
          bool hasCatchWeightGroupingValueFalse = false;

          // Caches the ItemInfo of the first bulk item seen for each item code; later items with
          // the same code do not replace it.
          TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache = new TordeniaDictionary<string, TordeniaItemInfo>();
          foreach (var addItem in bulkShipItemInfos)
          {
            if (!itemInfosCache.ContainsKey(addItem.ItemInfo.ItemCode))
            {
              itemInfosCache.Add(addItem.ItemInfo.ItemCode, addItem.ItemInfo);
            }
          }

          //determine if group lines or not on 1 delivery note
          foreach (var addItem in bulkShipItemInfos)
          {
            // Loads the business partner of every item, repeated card codes included, and reads
            // its GroupSalesDeliveries value as text. Only "Y" and "N" count, and the scan stops
            // once both have been seen.
            var partner = bpProv.GetBO(addItem.CardCode);
            var value = Convert.ToString(partner.GroupSalesDeliveries.ToString());
            if (!string.IsNullOrEmpty(value))
            {
              switch (value)
              {
                case "Y":
                  hasCatchWeightGroupingValueTrue = true;
                  break;
                case "N":
                  hasCatchWeightGroupingValueFalse = true;
                  break;
              }

              if (hasCatchWeightGroupingValueTrue && hasCatchWeightGroupingValueFalse)
                break;
            }
          }

          // The partners' setting wins only when just one of the two answers occurred: only "Y"
          // turns grouping on and only "N" turns it off. A mix of both, or no answer, keeps the
          // parameter value. For example "Y" and "Y" give true, while "Y" and "N" keep the
          // parameter.
          if (hasCatchWeightGroupingValueTrue != hasCatchWeightGroupingValueFalse)
            groupOn1Delivery = hasCatchWeightGroupingValueTrue;

          // One delivery note per key from GetDictionaryKey: the card code when grouping,
          // otherwise the source DocEntry as text.
          TordeniaDictionary<string, TordeniaSalesDeliveryNote> salesDeliveryNoteGroups = new TordeniaDictionary<string, TordeniaSalesDeliveryNote>();

          #region Retrieve storage locations


          // Splits each item over the inventory records GetItemsToConsume returns for its storage
          // location and the requested quantity in inventory units (Quantity times
          // QuantityPerUom). The first record updates the item itself. Every further record goes
          // into a deep copy inserted just ahead of the item, and i is advanced past each insert
          // so the loop keeps its place. Example: Quantity 10 and QuantityPerUom 5 ask for 50;
          // records of 30 and 20 leave the item at 6 and add a copy of 4 before it.
          for (int i = 0; i < bulkShipItemInfos.Count; i++)
          {
            var addItem = bulkShipItemInfos[i];
            var itemInventories = storLocProv.GetItemsToConsume(addItem.SiloTankCode, null, addItem.ItemInfo.ItemCode, null, null, null, null, addItem.Quantity * addItem.QuantityPerUom, false, out _);
            if (itemInventories.Count > 0)
            {
              // An empty result leaves the item unchanged, so it is shipped with its original
              // batch data and quantity.
              SetShipItemInfoFromInventoryItemInfo(addItem, itemInventories[0]);
            }

            for (int j = 1; j < itemInventories.Count; j++)
            {
              // The copy is taken after the item was updated from the first record.
              // SetShipItemInfoFromInventoryItemInfo then overwrites the stock-specific fields,
              // and the copy keeps the item's other values.
              var newItem = RuntimeHelper.DeepCopy(addItem);
              SetShipItemInfoFromInventoryItemInfo(newItem, itemInventories[j]);
              bulkShipItemInfos.Insert(i, newItem);
              i++;
            }

          }

          #endregion

          //fill the group of sales orders on each delivery
          foreach (var addItem in bulkShipItemInfos)
          {
            #region Filling matrix
            // Looks up or creates the note for this item's group key; with grouping off the key
            // reads DocEntry.Value, which throws when DocEntry is null.
            if (!salesDeliveryNoteGroups.ContainsKey(GetDictionaryKey(addItem, groupOn1Delivery)))
            {
              salesDeliveryNote = delNoteProv.GetNewBO();
              salesDeliveryNoteGroups.Add(GetDictionaryKey(addItem, groupOn1Delivery), salesDeliveryNote);
            }
            else
            {
              salesDeliveryNote = salesDeliveryNoteGroups[GetDictionaryKey(addItem, groupOn1Delivery)];
            }

            // Copies the item into a line description; BestBeforeDate stays null unless the batch
            // reports one.
            var docLineInfo = new DocumentLineInfo()
            {
              BaseType = addItem.BaseType,
              BaseEntry = addItem.DocEntry,
              BaseLine = addItem.LineNr,
              ItemCode = addItem.ItemInfo.ItemCode,
              ItemDescription = addItem.ItemInfo.Description,
              WarehouseCode = addItem.SboWarehouseCode,
              StorageLocationCode = addItem.SiloTankCode,
              Quantity = addItem.Quantity,
              QualityStatusCode = addItem.QualityStatusCode,
              ItemTransactionalInfoKey = addItem.BatchInfo.ItriKey,
              BatchNumber1 = addItem.BatchInfo.BatchNumber,
              BatchNumber2 = addItem.BatchInfo.BatchNumber2,
              BestBeforeDate = addItem.BatchInfo.HasBestBeforeDate ? addItem.BatchInfo.BestBeforeDate : null,
              QuantityPerUom = addItem.QuantityPerUom,
              LogisticUnitIdentKey = addItem.LUID,
              QuantityUom2 = addItem.QuantityUom2,
            };

            // Add header data to the new SAP sales delivery
            AddDeliveryHeadInfo(deliveryHeaderData, salesDeliveryNote);

            // Header values are applied to the note for every item and again when the note is
            // added; creating an empty dictionary here keeps later calls from receiving null.
            if (deliveryHeaderData == null)
            {
              deliveryHeaderData = new TordeniaDictionary<string, object>();
            }

            // A fresh dictionary per item, so SetCorrectSalesItemQuantity below only sees this
            // item's line.
            var salesDeliveryNoteLinesDict       = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>>();
            salesDeliveryNote.CardCode           = addItem.CardCode;
            // The note's card code is overwritten with each item's card code, then the helper adds
            // the described line to the group's note and returns that line.
            var salesDeliveryNoteLine            = DocumentInfoHelper.AddDocumentLineInfoToBO(docLineInfo, salesDeliveryNote, delNoteProv, itemInfosCache);

            // Items without a base link are treated as sales order lines, both in this key and on
            // the line itself, and a missing line number becomes -1. DocEntry must be set, because
            // .Value throws on null. The first QuantityPerUom stored per key is kept.
            var key           = new DocumentLineRef((((int)addItem.BaseType == (int)SboLinkDocumentType.NoLink) ? (int)SboLinkDocumentType.SalesOrder : (int)addItem.BaseType).ToString(), addItem.DocEntry.Value, addItem.LineNr ?? -1);
            if (!listOfQuantityPerUom.ContainsKey(key))
            {
              listOfQuantityPerUom.Add(key, addItem.QuantityPerUom);
            }

            // The line's base type and entry are set again after the helper, with no-link items
            // marked as sales order lines.
            salesDeliveryNoteLine.BaseType = ((int)addItem.BaseType == (int)SboLinkDocumentType.NoLink) ? SboLinkDocumentType.SalesOrder : addItem.BaseType;
            salesDeliveryNoteLine.BaseEntry = addItem.DocEntry.Value;

            // Records each source order or invoice once, so the return date is written once per
            // document.
            if (salesDeliveryNoteLine.BaseType == SboLinkDocumentType.SalesOrder && !listOfSourceSalesOrders.Contains(addItem.DocEntry.Value))
            {
              listOfSourceSalesOrders.Add(addItem.DocEntry.Value);
            }

            if (salesDeliveryNoteLine.BaseType == SboLinkDocumentType.SalesInvoice && !listOfSourceSalesInvoices.Contains(addItem.DocEntry.Value))
            {
              listOfSourceSalesInvoices.Add(addItem.DocEntry.Value);
            }
            string base_key = string.Format("{0}/{1}/{2}", salesDeliveryNoteLine.BaseEntry, salesDeliveryNoteLine.BaseLine,
                                            ((int)salesDeliveryNoteLine.BaseType).ToString());
            KeyValuePair<TordeniaSalesDeliveryNoteLine, double> arr;

            if (salesDeliveryNoteLinesDict.TryGetValue(base_key, out arr))
              salesDeliveryNoteLinesDict[base_key] = new KeyValuePair<TordeniaSalesDeliveryNoteLine, double>(salesDeliveryNoteLine, (arr.Value + addItem.Quantity));
            else
              salesDeliveryNoteLinesDict.Add(base_key, new KeyValuePair<TordeniaSalesDeliveryNoteLine, double>(salesDeliveryNoteLine, addItem.Quantity));

            // Replaces the stored quantity with the line quantity scaled by
            // NumberOfItemsPerSalesUnit over DefaultProductionQuantity; for example quantity 12
            // with 2 items per sales unit and a production quantity of 4 stores 6.
            if (salesDeliveryNoteLine != null)
            {
              double calculatedQty = salesDeliveryNoteLine.Quantity * addItem.ItemInfo.NumberOfItemsPerSalesUnit / addItem.ItemInfo.DefaultProductionQuantity;

              salesDeliveryNoteLinesDict[base_key] = new KeyValuePair<TordeniaSalesDeliveryNoteLine, double>(salesDeliveryNoteLine, calculatedQty);
            }

            // Correct sales item quantity
            SetCorrectSalesItemQuantity(salesDeliveryNoteLinesDict, itemInfosCache);

            #endregion
          }

          // Notes are added only after every item has been placed, so each group holds all its
          // lines.
          foreach (var del in salesDeliveryNoteGroups.Values)
          {
            #region Delivery fill
            // A note that received no lines is skipped and produces no reference.
            if (del.Lines.Count > 0)
            {
              int newDocEntry;
              DocumentRef docRef;

              #region Additional expenses

              if (expenseType != null)
              {
                // A new generator instance per note, given this connection, adds the additional
                // expense data to the note before the note is added.
                var generator = (IAdditionalExpensesGenerator)Activator.CreateInstance(expenseType);
                generator.Connection = this.Connection;
                generator.GenerateAdditionalExpenses(del);
              }

              #endregion

              // Applies header data, optional text lines and packing info, adds the note and
              // appends its reference to salesDeliveryDocRefs.
              FillHeadAndTextLinesAndPackagesAndAddDeliveryNote(salesDeliveryDocRefs, deliveryHeaderData, copyTextLines, del, delNoteProv, itemInfosCache, fillPackingInfo, listOfQuantityPerUom,
                                                                out newDocEntry, out docRef);
            }
            #endregion
          }

          // Return dates are written once, for the source orders and invoices collected from the
          // shipped items.
          AddReturnDateToSourceDocuments(returnDate, salesOrderProv, salesInvProv, listOfSourceSalesOrders, listOfSourceSalesInvoices);

          // Reached only after every note and return date was written; an exception before this
          // point leaves the scope uncompleted.
          scope.Complete();
        }
      }
      finally
      {
        // Disposes the note the variable last referred to, also when an exception escaped.
        salesDeliveryNote?.Dispose();
      }

      // Empty when no item produced a note with lines.
      return salesDeliveryDocRefs.ToArray();
    }

    /// <summary>
    /// Moves one inventory record onto a ship item. LUID, batch data, quality status and
    /// second-unit quantity are copied, and the record's inventory quantity is divided by
    /// QuantityPerUom to give the quantity in the item's unit, e.g. 30 over 5 gives 6.
    /// </summary>
    private static void SetShipItemInfoFromInventoryItemInfo(BulkShipItemInfo item, InventoryItemInfo itemInfo)
    {
      item.LUID = itemInfo.LogisticUnitIdentKey;

      item.BatchInfo.BatchNumber = itemInfo.BatchNumber;
      item.BatchInfo.BatchNumber2 = itemInfo.SecondBatchNumber;
      item.BatchInfo.BestBeforeDate = itemInfo.BestBeforeDate;
      item.BatchInfo.ItriKey = itemInfo.ItemTransactionalInfoKey;
      item.QualityStatusCode = itemInfo.QualityStatusCode;
      item.Quantity = itemInfo.Quantity / item.QuantityPerUom;
      item.QuantityUom2 = itemInfo.QuantityUom2;

    }

    /// <summary>
    /// Creates delivery notes from the lines of the given pick lists in two recordset passes. The
    /// first pass gathers item codes and the orders' grouping flags. The second pass walks the rows
    /// and starts a new note whenever the card code, the grouping filter value or, depending on
    /// grouping, the sales document changes. Each finished note is completed by
    /// FillAndAddDeliveryNote and its reference appended to salesDeliveryDocRefs.
    /// </summary>
    protected override void AddSalesDeliveryNoteFromPickList(TordeniaDictionary<string, TordeniaParameterValue> parameters,
                                                                         Collection<int> pickListEntries,
                                                                         ReasonInfo reasonInfo,
                                                                         List<DocumentRef> salesDeliveryDocRefs,
                                                                         TordeniaDictionary<string, object> deliveryHeaderData,
                                                                         DateTime? returnDate,
                                                                         bool throwException,
                                                                         ref List<Exception> listOfErrors)
    {
      #region 0 - preparation

      // Defaults: grouping on, no text lines, no grouping columns, join clause or extra order, no
      // packing info, and the join on header level.
      bool groupOn1Delivery = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamGroupOn1Delivery, true);
      bool copyTextLines = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamCopyTextLines, false);
      string groupingColumns = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamGroupingFilterColumns, string.Empty);
      string joinClauseForAdditionalInfo = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamJoinClauseForAdditionalInfo, string.Empty);
      bool fillPackingInfo = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamFillPackingInfo, false);
      string groupFilterOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamGroupingFilterOrderBy, string.Empty);
      bool groupJoinOnHeaderLevel = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, OneSalesDocumentForMultipleSalesOrderGeneratorBase.ExtParamJoinGroupFilterAdditionOnHeaderLevel, true);

      // A leading "$" on the column list asks the query builder to escape the field names and is
      // removed, e.g. "$U_A,U_B" becomes the columns U_A and U_B with escaping on. An empty list
      // splits into a single empty column name.
      bool mustEscapeFieldNames = !string.IsNullOrEmpty(groupingColumns) && groupingColumns.StartsWith("$");
      if (mustEscapeFieldNames)
      {
        groupingColumns = groupingColumns.Substring(1);
      }

      IList<string> groupingFilterColumnsArr = groupingColumns.Split(',');

      // Set once any catch weight item priced by weight is added to the current note;
      // FillAndAddDeliveryNote reads it to reprice and then resets it.
      bool foundAtLeast1CatchWeightItemForPriceByWeight = false;

      #endregion

      // The note currently being filled; it is replaced when a new note starts, and the finally
      // block disposes the last one.
      TordeniaSalesDeliveryNote salesDeliveryNote = null;
      try
      {
        // First QuantityPerUom per source document line across all notes of this run, used for
        // packing info.
        TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom = new TordeniaDictionary<DocumentLineRef, double>();

        #region 1 - Force Load SerialNumbers

        // Loads the non-inventory items of the pick lists in a scope of its own, which completes
        // before the main scope opens, so this step is not part of the later scope.
        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
        {
          Connection.EnlistTransaction(Transaction.Current);

          TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProvTmp = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.SboConnection);

          linkProvTmp.LoadAllNonInventoryItems(pickListEntries);

          scope.Complete();
        }


        #endregion


        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
        {
          Connection.EnlistTransaction(Transaction.Current);

          TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.SboConnection);
          TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(this.Connection);
          TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
          TordeniaSalesOrderProvider salesOrderProv = new TordeniaSalesOrderProvider(this.SboConnection);
          TordeniaSalesInvoiceProvider salesInvProv = new TordeniaSalesInvoiceProvider(this.Connection);

          Collection<int> listOfSourceSalesOrders = new Collection<int>();
          Collection<int> listOfSourceSalesInvoices = new Collection<int>();

          TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
          TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);

          // Item code to first QuantityPerUom, and for sales-type parents SalesItemQuantity over
          // ComponentQuantity, filled in the first pass.
          TordeniaDictionary<string, double> itemQuantityPerUoms = new TordeniaDictionary<string, double>();

          // Components of the sales-type parent currently being delivered that have not yet
          // appeared in the recordset. They are keyed "ItemCode|LineNum" with a reference to their
          // sales document line, and leftovers are added at quantity zero.
          TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd = new TordeniaDictionary<string, DocumentLineRef>();
          // The pending component the current row matched last, so consecutive rows for the same
          // component don't rescan the pending list.
          var currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();

          // Pick lists whose reason and delivery data have already been applied, so each pick list
          // is loaded once.
          Collection<int> listOfSourcePickLists = new Collection<int>();

          TordeniaOseCompanyProvider companyProv = new TordeniaOseCompanyProvider(this.SboConnection);
          TordeniaOseCompanyInfo compInfo = companyProv.GetCompanyInfo();
          Type expenseType = new TordeniaExtensionProvider(Connection).GetTypeForExpense(compInfo.AdditionalExpensesGeneratorCode);

          // Serial numbers per delivery line number of the current note; recreated for every new
          // note and filled through AddDocumentLineInfoToBO.
          TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;

          TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfSerialNumberReasonsByLineNum = null;

          // Passed by reference to DocumentInfoHelper and set to null by FillAndAddDeliveryNote
          // after each note, so it never carries lines from one note into the next.
          TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedLines = null;

          // Serial numbers still unassigned per pick list line, loaded once per line and kept for
          // the whole run. Assigned numbers are removed, so later delivery lines from the same
          // pick list line get the rest.
          TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByDocumentKey = new TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>>();

          // Builds the query for the rows to deliver from the pick lists, with grouping columns,
          // optional join clause and order applied.
          DbQueryBuilder query = SboCommands.GetQueryGetItemsToAddOnSalesDeliveryNote(pickListEntries, mustEscapeFieldNames, groupingFilterColumnsArr,
                                                                                      joinClauseForAdditionalInfo, groupFilterOrderBy, groupJoinOnHeaderLevel, this.Connection.DbTool);

          using (TordeniaGetAddSalesDeliveryNoteView recordset = SboRecordsetHelper.RunQuery<TordeniaGetAddSalesDeliveryNoteView>(s_log, query, this.Connection))
          {
            DocumentRef addedSalesDoc = null;

            #region 3.1 - 1st Pass of the recordset to determine selected if a new delivery should be generated.
            // Whether any order row carries "Y" or "N" in U_TORDENIA_GSDL; the check stops once
            // both are found.
            bool hasSalesWithCatchWeightValueTrue = false;
            bool hasSalesWithCatchWeightValueFalse = false;

            Collection<string> itemCodes = new Collection<string>();

            // The first pass collects item codes, the first QuantityPerUom per item, and the
            // per-order grouping flag U_TORDENIA_GSDL. It does not create any documents.
            while (!recordset.EoF)
            {
              if (!itemCodes.Contains(recordset.ItemCode))
              {
                itemCodes.Add(recordset.ItemCode);
              }

              if (!itemQuantityPerUoms.ContainsKey(recordset.ItemCode))
              {
                itemQuantityPerUoms.Add(recordset.ItemCode, recordset.QuantityPerUom);
              }

              if (recordset.SalesItemTreeType != null)
              {
                if ((SboItemTreeType)recordset.SalesItemTreeType == SboItemTreeType.Sales)
                {
                  if (!itemQuantityPerUoms.ContainsKey(recordset.SalesItemItemCode))
                  {
                    // For a component of a sales-type parent, the parent's item code maps to
                    // SalesItemQuantity over ComponentQuantity, e.g. 2 over 6 gives about 0.33;
                    // the first value per code is kept.
                    itemQuantityPerUoms.Add(recordset.SalesItemItemCode, recordset.SalesItemQuantity / recordset.ComponentQuantity);
                  }
                }
              }

              if (!(hasSalesWithCatchWeightValueTrue && hasSalesWithCatchWeightValueFalse))
              {
                if (recordset.SalesDocEntry != null)
                {
                  // Only rows with a sales DocEntry are checked, and values other than "Y" and "N"
                  // are ignored.
                  var value = Convert.ToString(recordset["U_TORDENIA_GSDL"]);

                  if (!string.IsNullOrEmpty(value))
                  {
                    switch (value)
                    {
                      case "Y":
                        hasSalesWithCatchWeightValueTrue = true;
                        break;
                      case "N":
                        hasSalesWithCatchWeightValueFalse = true;
                        break;
                    }
                  }
                }
              }

              recordset.MoveNext();
            }

            // Rewinds for the second pass over the same rows.
            recordset.MoveFirst();

            // Loads item information once for all collected item codes; codes missing later are
            // fetched one by one.
            var itemInfos = itemProv.GetCachedItemInfoInDictionary(itemCodes);

            // Any order with "N" turns grouping off; otherwise any "Y" turns it on, and without
            // either the parameter stands. Unlike the bulk path, a mix of both turns grouping off.
            if (hasSalesWithCatchWeightValueFalse)
            {
              groupOn1Delivery = false;
            }
            else if (hasSalesWithCatchWeightValueTrue)
            {
              groupOn1Delivery = true;
            }

            // Holds the grouping filter value of the current note, not a warehouse code; it is
            // compared with each row's value to decide on a new note.
            string currentWarehouse = null;
            // Per-note collections, replaced after each note is added: pick list link rows, parent
            // lines by sales item key, component quantities for SetCorrectSalesItemQuantity, and
            // the first unit price per delivery line number.
            List<LinkDeliveryPickList> linkDeliveryLinePickListLineList = new List<LinkDeliveryPickList>();
            TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedSalesDeliveryNoteLines = new TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine>();
            TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>> salesDeliveryNoteLinesDict = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>>();
            TordeniaDictionary<int, double> listOfUnitPriceByLineNum = new TordeniaDictionary<int, double>();
            string currentCardCode = null;
            // Warehouse of the last processed row, used when adding the final note's unpicked
            // components.
            string lastWarehouseCode = null;

            #endregion

            #region 3.2 - Second pass grouping lines and gererate new documents if required.

            while (!recordset.EoF)
            {
              // Value of the configured grouping columns for this row; rows with different values
              // never share a note.
              string groupFilterValue = GetGroupingFilterValue(recordset, groupingFilterColumnsArr);

              bool continueCurrentDelivery = false;
              // With no note or sales document started yet, the row always starts a new note.
              if (addedSalesDoc != null || salesDeliveryNote != null)
              {
                // The row belongs to another sales document when its LogCar document type differs
                // from the current one, or when grouping is off and it has a different LogCar
                // DocEntry. Example: with grouping on, two orders of the same customer and
                // grouping value share a note; with grouping off each order gets its own.
                bool otherSalesDocument = addedSalesDoc != null
                                          && (addedSalesDoc.DocType != recordset.SalesDocTypeLogCar
                                              || (recordset.SalesDocEntryLogCar != null
                                                  && addedSalesDoc.DocEntry != recordset.SalesDocEntryLogCar.Value
                                                  && !groupOn1Delivery));

                // The note continues only for the same card code and grouping value; a null
                // current card code always starts a new note.
                continueCurrentDelivery = !otherSalesDocument
                                          && currentCardCode != null
                                          && currentCardCode == recordset.CardCode
                                          && currentWarehouse == groupFilterValue;
              }

              if (!continueCurrentDelivery)
              {
                #region 10 - Delivery fill
                // Adds the current note only when it has lines and a split reason applies; a note
                // without lines is simply replaced below. The warehouse code passed in is that of
                // the row that caused the split.
                if (salesDeliveryNote != null && salesDeliveryNote.Lines.Count > 0
                    && ((!groupOn1Delivery && addedSalesDoc != null)
                        || (addedSalesDoc != null && addedSalesDoc.DocType != recordset.SalesDocTypeLogCar)
                        || (currentCardCode != null && currentCardCode != recordset.CardCode)
                        || currentWarehouse != groupFilterValue))
                {
                  FillAndAddDeliveryNote(salesDeliveryDocRefs, deliveryHeaderData, copyTextLines, ref foundAtLeast1CatchWeightItemForPriceByWeight, salesDeliveryNote, linkProv, delNoteProv, seldProv, senuProv, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent, expenseType, listOfSerialNumbersByLineNum, ref groupedLines, recordset.SboWhsCode, itemInfos, linkDeliveryLinePickListLineList, salesDeliveryNoteLinesDict, listOfUnitPriceByLineNum, fillPackingInfo, listOfQuantityPerUom);

                  // Header data is shared by all notes of this run and is not cleared here, so
                  // values from earlier pick lists also reach later notes.
                  if (deliveryHeaderData == null)
                  {
                    deliveryHeaderData = new TordeniaDictionary<string, object>();
                  }

                  // Starts clean per-note collections, and clears addedSalesDoc so that the next
                  // row's sales document becomes current.
                  linkDeliveryLinePickListLineList = new List<LinkDeliveryPickList>();
                  groupedSalesDeliveryNoteLines = new TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine>();
                  salesDeliveryNoteLinesDict = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>>();
                  addedSalesDoc = null;
                }
                #endregion

                #region 4 - Header info

                // The new note gets fresh serial number and unit price maps, and its card code and
                // grouping value become the current ones.
                listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();

                listOfUnitPriceByLineNum = new TordeniaDictionary<int, double>();


                salesDeliveryNote = delNoteProv.GetNewBO();

                salesDeliveryNote.CardCode = recordset.CardCode;

                currentCardCode = recordset.CardCode;
                currentWarehouse = groupFilterValue;

                #endregion
              }

              #region 5 - Check if last document source document was found and add the document

              // On the first row of each pick list, writes the reason for not fully shipping onto
              // the pick list when one is given, and merges its delivery data into the header
              // data.
              if (!listOfSourcePickLists.Contains(recordset.PickListLineDocEntry))
              {
                TordeniaPickListProvider pickListProv = new TordeniaPickListProvider(this.SboConnection);

                using (var pickList = pickListProv.GetBO(recordset.PickListLineDocEntry))
                {
                  if (reasonInfo != null)
                  {
                    // Only a non-empty reason code or text is written, and the pick list is
                    // updated once if either changed.
                    bool changed = false;
                    if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                    {
                      pickList.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                      changed = true;
                    }
                    if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                    {
                      pickList.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                      changed = true;
                    }

                    if (changed)
                    {
                      pickListProv.UpdateBO(pickList, false, false);
                    }
                  }

                  if (deliveryHeaderData == null)
                  {
                    deliveryHeaderData = new TordeniaDictionary<string, object>();
                  }

                  // Keys already present are kept, so the first pick list that supplies a name
                  // decides its value.
                  foreach (TordeniaPickListDeliveryData deliveryData in pickListProv.GetDeliveryData((int)pickList.DocEntry, true))
                  {
                    if (!deliveryHeaderData.ContainsKey(deliveryData.Name))
                    {
                      deliveryHeaderData.Add(deliveryData.Name, deliveryData.ValueObject);
                    }
                  }
                }

                listOfSourcePickLists.Add(recordset.PickListLineDocEntry);
              }



              // The current sales document comes from SalesDocType and SalesDocEntry, or otherwise
              // from the LogCar pair when both are present; if neither is present the previous one
              // stays.
              if (recordset.SalesDocEntry != null)
              {
                addedSalesDoc = new DocumentRef(recordset.SalesDocType, recordset.SalesDocEntry.Value);
              }
              else if (!string.IsNullOrEmpty(recordset.SalesDocTypeLogCar))
              {
                if (recordset.SalesDocEntryLogCar != null)
                {
                  addedSalesDoc = new DocumentRef(recordset.SalesDocTypeLogCar, recordset.SalesDocEntryLogCar.Value);
                }
              }

              #endregion

              #region 6 - Sales Item Components Handling

              // Identifies the sales-type parent line a component belongs to; rows that are not
              // components give a key that no parent line is registered under.
              string salesItemKey = string.Format("{0}/{1}/{2}", recordset.SalesDocType, recordset.SalesDocEntry, recordset.SalesItemLineNum);

              // When the row is not for a parent already on this note, the pending components of
              // the previous parent are added at quantity zero before moving on.
              if (groupedSalesDeliveryNoteLines.ContainsKey(salesItemKey) == false)
              {
                AddDeliveryLinesForNotPickedComponents(salesDeliveryNote, delNoteProv, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent, ref groupedLines, recordset.SboWhsCode, itemInfos);
              }

              // Stays null for rows that are not components of a sales-type parent.
              TordeniaSalesDeliveryNoteLine salesItemDeliveryNoteLine = null;

              if (recordset.SalesItemTreeType != null)
              {
                if ((SboItemTreeType)recordset.SalesItemTreeType == SboItemTreeType.Sales)
                {
                  s_log.DebugFormat("The item '{0}' on sales line '{1}' is an ingredient of a sales item. Checking if the sales item '{2}' for sales line '{3}' is already added to this delivery.",
                        recordset.ItemCode, recordset.SalesDocLineNum, recordset.SalesItemItemCode, recordset.SalesItemLineNum);

                  // The parent line is added once per note, on the first of its component rows.
                  if (!groupedSalesDeliveryNoteLines.TryGetValue(salesItemKey, out salesItemDeliveryNoteLine))
                  {
                    // Used only for the log message below.
                    double calculatedQty = recordset.Quantity * recordset.SalesItemQuantity / recordset.ComponentQuantity;
                    s_log.DebugFormat("Adding new delivery line for the sales item '{0}' for sales line num '{2}' with quantity '{1}'. So we don't change anything to the quanity of this line.", recordset.SalesItemItemCode, calculatedQty, recordset.SalesItemLineNum);

                    var docLineInfo = new DocumentLineInfo();
                    docLineInfo.ItemCode = recordset.SalesItemItemCode;
                    docLineInfo.ItemDescription = recordset.SalesItemItemDescription;
                    // The parent starts at -1.0. SetCorrectSalesItemQuantity later sets its
                    // quantity from the component quantities, unless GetCorrectSalesItemQuantity
                    // returns double.MaxValue.
                    docLineInfo.Quantity = -1.0;
                    docLineInfo.Uom = recordset.Uom;
                    docLineInfo.QuantityPerUom = recordset.QuantityPerUom;
                    docLineInfo.BaseType = string.IsNullOrEmpty(recordset.SalesDocType) ? SboLinkDocumentType.NoLink : (SboLinkDocumentType)Convert.ToInt32(recordset.SalesDocType);
                    docLineInfo.BaseEntry = recordset.SalesDocEntry.Value;
                    docLineInfo.BaseLine = recordset.SalesItemLineNum;

                    // The parent line is recorded with QuantityPerUom 1.0 for packing info unless
                    // its key already has a value.
                    var key = new DocumentLineRef(((int)docLineInfo.BaseType).ToString(), docLineInfo.BaseEntry ?? -1, docLineInfo.BaseLine ?? -1);
                    if (!listOfQuantityPerUom.ContainsKey(key))
                    {
                      listOfQuantityPerUom.Add(key, 1.0);
                    }

                    docLineInfo.WarehouseCode = recordset.SalesItemSboWhsCode;

                    // The parent line is taken from the sales item's own warehouse and registered
                    // under the sales item key, so later component rows find it.
                    salesItemDeliveryNoteLine = DocumentInfoHelper.AddDocumentLineInfoToBO(docLineInfo, salesDeliveryNote, delNoteProv, itemInfos, ref groupedLines);
                    groupedSalesDeliveryNoteLines.Add(salesItemKey, salesItemDeliveryNoteLine);

                    // When adding a new sales item to a delivery we need to reset the currentSalesItemComponentToAdd, otherwise several different sales item documents will try to add this item component.
                    if (currentSalesItemComponentToAdd.Count > 0)
                    {
                      s_log.Warn("currentSalesItemComponentToAdd should've been empty at this point");
                    }
                    currentSalesItemComponentToAdd.Clear();
                    currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();

                    string salesComponentsQuery = SboCommands.GetQueryGetSalesComponents(salesItemDeliveryNoteLine.BaseEntry, recordset.SalesDocType, salesItemDeliveryNoteLine.BaseLine, this.Connection.DbCultureInfo);
                    using (var salesComponentsRs = SboRecordsetHelper.RunQuery(s_log, salesComponentsQuery, this.Connection))
                    {
                      while (!salesComponentsRs.EoF)
                      {
                        currentSalesItemComponentToAdd.Add(salesComponentsRs.GetTypedValue<string>("ItemCode") + "|" + salesComponentsRs.GetTypedValue<int>("LineNum").ToString(), new DocumentLineRef(recordset.SalesDocType, salesItemDeliveryNoteLine.BaseEntry, salesComponentsRs.GetTypedValue<int>("LineNum")));
                        salesComponentsRs.MoveNext();
                      }
                    }
                  }
                }
              }

              // As we are currently traversing the recordset we are checking if the component for a sales item is on the document. We remove the values from this dictionary, so at the end it
              // should be empty. In the sales record we have one component with ItemCode and the LineNr from the sales item.
              // We get all the ItemCodes and LineNr in a list and add it in the dictionary so we can check if it is in the list when traversing the recordset.
              if (currentSalesItemLastComponent.Key != (recordset.ItemCode + "|" + recordset.SalesDocLineNum.ToString()))
              {
                if (currentSalesItemComponentToAdd.Count > 0)
                {
                  // Cleared first, so it stays empty when no pending component matches the row.
                  currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();
                  Collection<string> keysToRemove = new Collection<string>();

                  foreach (KeyValuePair<string, DocumentLineRef> keyValuePair in currentSalesItemComponentToAdd)
                  {
                    keysToRemove.Add(keyValuePair.Key);

                    if (keyValuePair.Key == (recordset.ItemCode + "|" + recordset.SalesDocLineNum.ToString()))
                    {
                      currentSalesItemLastComponent = keyValuePair;
                      break;
                    }

                    AddLineIfNotInDelivery(salesDeliveryNote, delNoteProv, ref groupedLines, recordset.SboWhsCode, itemInfos,
                                           keyValuePair);
                  }


                  foreach (string keyToRemove in keysToRemove)
                  {
                    currentSalesItemComponentToAdd.Remove(keyToRemove);
                  }

                }
              }


              #endregion

              #region 7 - Line info
              DocumentLineInfo docline = new DocumentLineInfo();

              // Base link fields and the source order or invoice lists are filled only for rows
              // with a sales line number; otherwise the line key below uses -1 for entry and line.
              if (recordset.SalesDocLineNum != null)
              {
                docline.BaseType = string.IsNullOrEmpty(recordset.SalesDocType) ? SboLinkDocumentType.NoLink : (SboLinkDocumentType)Convert.ToInt32(recordset.SalesDocType);
                docline.BaseEntry = recordset.SalesDocEntry.Value;
                docline.BaseLine = recordset.SalesDocLineNum.Value;

                if (docline.BaseType == SboLinkDocumentType.SalesOrder && docline.BaseEntry != null && !listOfSourceSalesOrders.Contains(docline.BaseEntry.Value))
                {
                  listOfSourceSalesOrders.Add(docline.BaseEntry.Value);
                }

                if (docline.BaseType == SboLinkDocumentType.SalesInvoice && docline.BaseEntry != null && !listOfSourceSalesInvoices.Contains(docline.BaseEntry.Value))
                {
                  listOfSourceSalesInvoices.Add(docline.BaseEntry.Value);
                }
              }

              // Key per source line for packing info; the first QuantityPerUom per key is kept.
              var lineKey = new DocumentLineRef(((int)docline.BaseType).ToString(), docline.BaseEntry ?? -1, docline.BaseLine ?? -1);

              if (!listOfQuantityPerUom.ContainsKey(lineKey))
              {
                listOfQuantityPerUom.Add(lineKey, recordset.QuantityPerUom);
              }

              docline.ItemCode = recordset.ItemCode;
              docline.ItemDescription = recordset.ItemDescription;
              docline.LogisticUnitIdentKey = recordset.LogUnitIdentKey;
              docline.MasterLUID = recordset.MasterLUID;
              docline.SSCC = recordset.GetTypedValue<string>("SSCC");
              docline.QualityStatusCode = recordset.QualityStatusCode;
              docline.StorageLocationCode = recordset.StorLocCode;
              docline.WarehouseCode = recordset.SboWhsCode;
              docline.BatchNumber1 = recordset.BatchNumber1;
              docline.BatchNumber2 = recordset.BatchNumber2;
              docline.BestBeforeDate = recordset.BestBeforeDate;
              docline.Quantity = recordset.Quantity;
              docline.Uom = recordset.Uom;
              docline.QuantityPerUom = recordset.QuantityPerUom;

              // Items missing from the preloaded info are fetched one at a time and added, with a
              // warning.
              if (!itemInfos.ContainsKey(docline.ItemCode))
              {
                s_log.WarnFormat("Sales delivery creation: Item with code {0} was not in the item info dictionary ...", docline.ItemCode);

                // retrieve the item info
                itemInfos.Add(docline.ItemCode, itemProv.GetCachedItemInfo(docline.ItemCode));
              }

              // Second-unit quantity and unit are set only for catch weight items.
              if (itemInfos[docline.ItemCode].IsCatchWeightItem)
              {
                docline.QuantityUom2 = recordset.QuantityUom2;
                docline.Uom2 = itemInfos[docline.ItemCode].Uom2;
              }

              // Checked until the first catch weight item priced by weight is found on this note.
              if (!foundAtLeast1CatchWeightItemForPriceByWeight)
              {
                if (itemInfos[docline.ItemCode].IsCatchWeightItem && itemInfos[docline.ItemCode].CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight)
                {
                  foundAtLeast1CatchWeightItemForPriceByWeight = true;
                }
              }


              // Serial-numbered items take as many serial numbers from those linked to their pick
              // list line as the rounded inventory quantity. Convert.ToInt32 rounds to the nearest
              // whole number, with halves going to the even one, so 2.5 needs 2 and 3.5 needs 4.
              if (itemInfos[docline.ItemCode].HasSerialNumber || itemInfos[docline.ItemCode].HasSAPSerialNumber)
              {
                var keyForSerials = string.Format("{0}|{1}|{2}", "TORDENIA_PLHE", recordset.PickListLineDocEntry, recordset.PickListLineLineNum);
                if (!listOfSerialNumbersByDocumentKey.ContainsKey(keyForSerials))
                {
                  listOfSerialNumbersByDocumentKey.Add(keyForSerials,
                                                       seldProv.GetSerialNumbersLinkedToDocument(
                                                         "TORDENIA_PLHE",
                                                         recordset.PickListLineDocEntry,
                                                         recordset.PickListLineLineNum, null));
                }


                docline.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                // Too few remaining serial numbers for this line throws, which leaves the scope
                // uncompleted.
                if (listOfSerialNumbersByDocumentKey[keyForSerials].Keys.Count < Convert.ToInt32(docline.InventoryQuantity))
                {
                  throw new FensanixException(
                    FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, docline.ItemCode,
                                                  docline.InventoryQuantity,
                                                  listOfSerialNumbersByDocumentKey[keyForSerials].Keys.Count));
                }

                // loop the amount needed, 1 serialnumber by document
                for (int i = 0; i < Convert.ToInt32(docline.InventoryQuantity); i++)
                {
                  // next 2 lines are to get the first serialnr from the list!
                  string ikResults = null;
                  // Takes the first remaining key each round and removes it from the cache, so the
                  // same number is not handed out twice from this pick list line.
                  foreach (var key in listOfSerialNumbersByDocumentKey[keyForSerials].Keys)
                  {
                    ikResults = key;
                    break;
                  }

                  docline.ListOfSerialNumbers.Add(ikResults, listOfSerialNumbersByDocumentKey[keyForSerials][ikResults]);
                  listOfSerialNumbersByDocumentKey[keyForSerials].Remove(ikResults);
                }

                delNoteProv.SetEmptySerialNumbers(itemInfos, ref docline);
              }

              // Adds the row's line to the current note, passing the serial number, reason and
              // grouped line maps by reference.
              var salesDeliveryNoteLine = DocumentInfoHelper.AddDocumentLineInfoToBO(docline, salesDeliveryNote, delNoteProv, itemInfos, ref listOfSerialNumbersByLineNum, ref listOfSerialNumberReasonsByLineNum, ref groupedLines);
              // The first row to reach a delivery line number fixes its unit price per inventory
              // unit, e.g. price 12 at 6 per unit stores 2; SetCatchWeightPrice reads it.
              if (!listOfUnitPriceByLineNum.ContainsKey(salesDeliveryNoteLine.LineNum))
              {
                listOfUnitPriceByLineNum.Add(salesDeliveryNoteLine.LineNum, recordset.UnitPrice / recordset.QuantityPerUom);
              }

              // For a component row, records the parent line with the component quantity converted
              // into parent units; e.g. a component line of 6 with SalesItemQuantity 2 and
              // ComponentQuantity 6 stores 2. A later row with the same component base key
              // overwrites it.
              if (salesItemDeliveryNoteLine != null)
              {
                string base_key = string.Format("{0}/{1}/{2}", salesDeliveryNoteLine.BaseEntry, salesDeliveryNoteLine.BaseLine, (int)salesDeliveryNoteLine.BaseType);
                double calculatedQty = salesDeliveryNoteLine.Quantity * recordset.SalesItemQuantity / recordset.ComponentQuantity;
                salesDeliveryNoteLinesDict[base_key] = new KeyValuePair<TordeniaSalesDeliveryNoteLine, double>(salesItemDeliveryNoteLine, calculatedQty);
              }

              // Link row tying this pick list line and move line to the delivery line number; the
              // delivery DocEntry is filled in after the note is added.
              linkDeliveryLinePickListLineList.Add(new LinkDeliveryPickList(recordset.PickListLineDocEntry, recordset.PickListLineLineNum, recordset.MoveDocEntry, recordset.MoveLineNum, null, salesDeliveryNoteLine.LineNum, recordset.DLPLKey, null));

              // find the warehouse code
              lastWarehouseCode = recordset.SboWhsCode;

              #endregion

              recordset.MoveNext();
            }
            #endregion

            #region 8 - Commit last transaction if there is no document added.

            // Commit what is left
            if (salesDeliveryNote != null)
            {
              #region 11 - Delivery fill
              // The last note is added here, because the loop only adds a note when a later row
              // splits it off.
              if (salesDeliveryNote.Lines.Count > 0)
              {
                FillAndAddDeliveryNote(salesDeliveryDocRefs, deliveryHeaderData, copyTextLines, ref foundAtLeast1CatchWeightItemForPriceByWeight, salesDeliveryNote, linkProv, delNoteProv, seldProv, senuProv, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent, expenseType, listOfSerialNumbersByLineNum, ref groupedLines, lastWarehouseCode, itemInfos, linkDeliveryLinePickListLineList, salesDeliveryNoteLinesDict, listOfUnitPriceByLineNum, fillPackingInfo, listOfQuantityPerUom);
              }

              // Return dates are written only when at least one row was read, since otherwise no
              // note exists.
              AddReturnDateToSourceDocuments(returnDate, salesOrderProv, salesInvProv, listOfSourceSalesOrders, listOfSourceSalesInvoices);
              #endregion
            }
            #endregion
          }


          // Reached only after the last note and the return dates are written.
          scope.Complete();
        }
      }
      finally
      {
        salesDeliveryNote?.Dispose();
      }
    }

    #region Helpers

    /// <summary>
    /// Without a return date nothing is loaded; otherwise each collected order and invoice is
    /// loaded, given the date and updated one by one.
    /// </summary>
    private static void AddReturnDateToSourceDocuments(DateTime? returnDate, TordeniaSalesOrderProvider soProv, TordeniaSalesInvoiceProvider siProv,
                                                       Collection<int> listOfSourceSalesOrders, Collection<int> listOfSourceSalesInvoices)
    {
      if (returnDate != null)
      {
        foreach (var soDocEntry in listOfSourceSalesOrders)
        {
          using (var so = soProv.GetBO(soDocEntry))
          {
            so.ReturnDate = returnDate.Value;
            soProv.UpdateBO(so, false, false);
          }
        }

        foreach (var siDocEntry in listOfSourceSalesInvoices)
        {
          using (var si = siProv.GetBO(siDocEntry))
          {
            si.ReturnDate = returnDate.Value;
            siProv.UpdateBO(si, false, false);
          }
        }
      }
    }

    /// <summary>
    /// Finishes one note in a fixed order. Pending components are added first so the parent
    /// quantities can be corrected. Expenses and catch weight prices change the note before it is
    /// added. Serial number links, pick list links and the transaction notification need the new
    /// DocEntry, so they follow AddBO.
    /// </summary>
    private void FillAndAddDeliveryNote(List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, bool copyTextLines,
                                                    ref bool foundAtLeast1CatchWeightItemForPriceByWeight,
                                                    TordeniaSalesDeliveryNote delNote,
                                                    TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv,
                                                    TordeniaSalesDeliveryNoteProvider delNoteProv,
                                                    TordeniaSerialNumberLinkToDocumentProvider seldProv,
                                                    TordeniaSerialNumberProvider senuProv,
                                                    TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd,
                                                    ref KeyValuePair<string, DocumentLineRef> currentSalesItemLastComponent,
                                                    Type expenseType,
                                                    TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum,
                                                    ref TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedLines,
                                                    string warehouseCode,
                                                    TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
                                                    List<LinkDeliveryPickList> linkDeliveryLinePickListLineList,
                                                    TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>> itemLineSalesItemQuantities,
                                                    TordeniaDictionary<int, double> listOfUnitPriceByLineNum,
                                                    bool fillPackingInfo,
                                                    TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom)
    {
      AddDeliveryLinesForNotPickedComponents(delNote, delNoteProv, currentSalesItemComponentToAdd, ref currentSalesItemLastComponent, ref groupedLines, warehouseCode, itemInfosCache);

      SetCorrectSalesItemQuantity(itemLineSalesItemQuantities, itemInfosCache);

      #region Additional expenses

      if (expenseType != null)
      {
        var generator = (IAdditionalExpensesGenerator)Activator.CreateInstance(expenseType);
        generator.Connection = this.Connection;
        generator.GenerateAdditionalExpenses(delNote);
      }

      #endregion

      if (foundAtLeast1CatchWeightItemForPriceByWeight)  // do this only once at least 1 catch weight item has been found
      {
        SetCatchWeightPrice(delNote, listOfUnitPriceByLineNum, itemInfosCache);
      }

      // Reset through the reference so the next note starts without a catch weight flag.
      foundAtLeast1CatchWeightItemForPriceByWeight = false;

      int newDocEntry;
      DocumentRef docRef;

      FillHeadAndTextLinesAndPackagesAndAddDeliveryNote(salesDeliveryDocRefs, deliveryHeaderData, copyTextLines, delNote, delNoteProv, itemInfosCache, fillPackingInfo, listOfQuantityPerUom,
                                                        out newDocEntry, out docRef);

      // Clears and nulls the caller's grouped line map so lines of the next note are not matched
      // against this one.
      groupedLines.Clear();
      groupedLines = null;

      AddSerialNumberLinks(seldProv, senuProv, listOfSerialNumbersByLineNum, newDocEntry, docRef);
      UpdateLinksBetweenDeliveryLinesAndPickListLines(linkProv, linkDeliveryLinePickListLineList, newDocEntry);

      delNoteProv.CallTransactionNotificationForProcessing(newDocEntry);
    }


    /// <summary>
    /// Applies header data, optional text lines and packing info, adds the note, appends its
    /// reference, and returns the new DocEntry together with that reference.
    /// </summary>
    private static void FillHeadAndTextLinesAndPackagesAndAddDeliveryNote(List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, bool copyTextLines,
                                                                          TordeniaSalesDeliveryNote delNote, TordeniaSalesDeliveryNoteProvider delNoteProv,
                                                                          TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, bool fillPackingInfo,
                                                                          TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom,
                                                                          out int newDocEntry, out DocumentRef docRef)
    {
      AddDeliveryHeadInfo(deliveryHeaderData, delNote);

      // only copy text lines when the extension parameter has that value on true or 1
      if (copyTextLines)
      {
        delNoteProv.AddTextLinesToDocument(delNote);
      }

      if (fillPackingInfo)
      {
        delNoteProv.FillSBOPackingInfo(delNote, listOfQuantityPerUom);
      }

      // add the Delivery note to the DI layer before closing Connection
      newDocEntry = Convert.ToInt32(delNoteProv.AddBO(delNote, itemInfosCache));

      // The reference uses the numeric SalesDeliveryNote type as text.
      docRef = new DocumentRef(((int)SboLinkDocumentType.SalesDeliveryNote).ToString(), newDocEntry);
      salesDeliveryDocRefs.Add(docRef);
    }

    /// <summary>
    /// Copies every non-null header value onto the note field named by its key; null values leave
    /// the field unchanged, and a null dictionary does nothing.
    /// </summary>
    private static void AddDeliveryHeadInfo(TordeniaDictionary<string, object> deliveryHeaderData, TordeniaSalesDeliveryNote delNote)
    {
      if (deliveryHeaderData != null)
      {
        foreach (var key in deliveryHeaderData.Keys)
        {
          if (deliveryHeaderData[key] != null)
          {
            delNote[key] = deliveryHeaderData[key];
          }
        }
      }
    }

    /// <summary>
    /// Adds each pending component of the current parent at quantity zero unless the note already
    /// has its line, then empties the pending list and the last-matched component.
    /// </summary>
    private static void AddDeliveryLinesForNotPickedComponents(TordeniaSalesDeliveryNote delNote, TordeniaSalesDeliveryNoteProvider delNoteProv, TordeniaDictionary<string, DocumentLineRef> currentSalesItemComponentToAdd,
                                                        ref KeyValuePair<string, DocumentLineRef> currentSalesItemLastComponent,
                                                        ref TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedLines,
                                                        string warehouseCode,
                                                        TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
    {
      // Only the components that are not processed will be in this list,
      // the rest will be processed in the next iteration of the recordset loop.
      if (currentSalesItemComponentToAdd.Count > 0)
      {
        // For each sales item component add the ItemCode to the list
        foreach (KeyValuePair<string, DocumentLineRef> kv in currentSalesItemComponentToAdd)
        {
          AddLineIfNotInDelivery(delNote, delNoteProv, ref groupedLines, warehouseCode, itemInfosCache, kv);
        }

        // Clear because we added all the remaining sales item components to delivery.
        currentSalesItemComponentToAdd.Clear();
        currentSalesItemLastComponent = new KeyValuePair<string, DocumentLineRef>();
      }
    }

    /// <summary>
    /// Scans the note's lines for one with the same base type, entry and line as the component; an
    /// empty document type counts as no link.
    /// </summary>
    private static void AddLineIfNotInDelivery(TordeniaSalesDeliveryNote delNote, TordeniaSalesDeliveryNoteProvider delNoteProv, ref TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedLines,
                                        string warehouseCode, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, KeyValuePair<string, DocumentLineRef> kv)
    {
      bool isFound = false;
      foreach (TordeniaSalesDeliveryNoteLine line in delNote.Lines)
      {
        if ((int)line.BaseType == (string.IsNullOrEmpty(kv.Value.DocType) ? (int)SboLinkDocumentType.NoLink : Convert.ToInt32(kv.Value.DocType)) &&
            (line.BaseEntry == kv.Value.DocEntry &&
             line.BaseLine == kv.Value.LineNum))
        {
          isFound = true;
          break;
        }
      }

      // if no line with the item code is found then add a new line with quantity 0 (not picked, just for the document).
      if (!isFound)
      {
        AddNewDeliveryLine(delNote, delNoteProv, ref groupedLines, warehouseCode, itemInfosCache, kv);
      }
    }
    /// <summary>
    /// Builds a zero-quantity line for a component with QuantityPerUom 1, taking its item code from
    /// the key before the "|"; e.g. "ABC|5" gives ABC.
    /// </summary>
    private static void AddNewDeliveryLine(TordeniaSalesDeliveryNote delNote, TordeniaSalesDeliveryNoteProvider delNoteProv, ref TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> groupedLines,
                                           string warehouseCode, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, KeyValuePair<string, DocumentLineRef> kv)
    {
      DocumentLineInfo docline = new DocumentLineInfo();
      docline.BaseType = string.IsNullOrEmpty(kv.Value.DocType) ? SboLinkDocumentType.NoLink : (SboLinkDocumentType)Convert.ToInt32(kv.Value.DocType);
      docline.BaseEntry = kv.Value.DocEntry;
      docline.BaseLine = kv.Value.LineNum;
      docline.ItemCode = kv.Key.Split('|')[0];
      docline.WarehouseCode = warehouseCode;
      docline.Quantity = 0;
      docline.QuantityPerUom = 1;
      DocumentInfoHelper.AddDocumentLineInfoToBO(docline, delNote, delNoteProv, itemInfosCache, ref groupedLines);
    }

    /// <summary>
    /// Adds one link per serial number and delivery line to the new delivery, then reports the
    /// distinct serial numbers once, with the delivery reference, to the serial number provider. A
    /// null or empty map adds nothing and makes no report.
    /// </summary>
    public static void AddSerialNumberLinks(TordeniaSerialNumberLinkToDocumentProvider seldProv,
                                            TordeniaSerialNumberProvider senuProv,
                                            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum,
                                            int newDocEntry,
                                            DocumentRef docRef)
    {
      #region 13 - Serial numbers

      if (listOfSerialNumbersByLineNum != null && listOfSerialNumbersByLineNum.Count > 0)
      {
        Collection<string> listOfAllSerialNumber = new Collection<string>();

        foreach (var docLine in listOfSerialNumbersByLineNum.Keys)
        {
          foreach (var sn in listOfSerialNumbersByLineNum[docLine].Keys)
          {

            using (TordeniaSerialNumberLinkToDocument serialDoc = seldProv.GetNewBO())
            {
              serialDoc.BaseEntry = newDocEntry;
              serialDoc.BaseLine = docLine;
              serialDoc.BaseType = ((int)SboLinkDocumentType.SalesDeliveryNote).ToString();
              serialDoc.SerialKey = listOfSerialNumbersByLineNum[docLine][sn].TordeniaInternalKey;

              seldProv.AddBO(serialDoc);

              if (!listOfAllSerialNumber.Contains(sn))
              {
                listOfAllSerialNumber.Add(sn);
              }
            }
          }
        }

        senuProv.SerialNumbersAdded(listOfAllSerialNumber, docRef);

      }
      #endregion
    }

    /// <summary>
    /// Updates the links delivery - picklist
    /// </summary>
    private static void UpdateLinksBetweenDeliveryLinesAndPickListLines(TordeniaLinkSalesDeliveryNoteLinePickListLineProvider linkProv,
                                                                        List<LinkDeliveryPickList> linkDeliveryLinePickListLineList,
                                                                        int newDocEntry)
    {
      // Builds one link record per collected pick list entry with the new delivery DocEntry, with
      // DLPLKey as its InternalKey, and hands them all to the provider in a single call.
      TordeniaLinkSalesDeliveryNoteLinePickListLine[] arrayPickListForDelivery = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linkDeliveryLinePickListLineList.Count];
      for (int i = 0; i < linkDeliveryLinePickListLineList.Count; i++)
      {
        arrayPickListForDelivery[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();

        arrayPickListForDelivery[i].PickListLineDocEntry = linkDeliveryLinePickListLineList[i].PickListDocEntry;
        arrayPickListForDelivery[i].PickListLineLineNum = linkDeliveryLinePickListLineList[i].PickListLineNum;
        arrayPickListForDelivery[i].MoveLineDocEntry = linkDeliveryLinePickListLineList[i].MoveDocEntry;
        arrayPickListForDelivery[i].MoveLineLineNum = linkDeliveryLinePickListLineList[i].MoveLineNum;
        arrayPickListForDelivery[i].SalesDeliveryNoteLineDocEntry = newDocEntry;
        arrayPickListForDelivery[i].SalesDeliveryNoteLineLineNum = linkDeliveryLinePickListLineList[i].SboDeliveryLineNum;
        arrayPickListForDelivery[i].InternalKey = linkDeliveryLinePickListLineList[i].DLPLKey;
      }

      linkProv.UpdateSalesDeliveryLinkUsingDLPLKey(arrayPickListForDelivery);
    }

    /// <summary>
    /// Reprices order-based lines of catch weight items priced by weight from their recorded
    /// weights. The '|'-separated weights are summed, then UnitPrice = base price /
    /// DefaultWeightForPiece * total weight / Quantity. Example: base price 2, piece weight 0.5,
    /// weights "0.4|0.6" and quantity 2 give 2 / 0.5 * 1.0 / 2 = 2.
    /// </summary>
    private static void SetCatchWeightPrice(TordeniaSalesDeliveryNote delNote, TordeniaDictionary<int, double> listOfUnitPriceByLineNum, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
    {
      foreach (var line in delNote.Lines)
      {
        if (itemInfosCache[line.ItemCode].IsCatchWeightItem && itemInfosCache[line.ItemCode].CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight && !string.IsNullOrEmpty(line.TordeniaQuantityUOM2) && line.BaseType == SboLinkDocumentType.SalesOrder)
        {
          var uoms = line.TordeniaQuantityUOM2.Split('|');
          double lineWeight = 0;

          foreach (var uom in uoms)
          {
            // Invariant culture means '.' is the decimal separator whatever the system locale.
            lineWeight += Convert.ToDouble(uom, CultureInfo.InvariantCulture);
          }

          // The base price is the per-inventory-unit price stored for this delivery line number
          // when the line was added.
          double basePrice = listOfUnitPriceByLineNum[line.LineNum];
          line.UnitPrice = (basePrice / itemInfosCache[line.ItemCode].DefaultWeightForPiece) * lineWeight / line.Quantity;
        }
      }
    }

    /// <summary>
    /// Sets each distinct parent line's quantity from the recorded component quantities via
    /// GetCorrectSalesItemQuantity and clears its TordeniaQuantity text; a result of
    /// double.MaxValue leaves the line unchanged.
    /// </summary>
    private void SetCorrectSalesItemQuantity(TordeniaDictionary<string, KeyValuePair<TordeniaSalesDeliveryNoteLine, double>> itemLineSalesItemQuantities, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
    {
      TordeniaDictionary<string, double> keyQuantityPairs = new TordeniaDictionary<string, double>();

      // Flattens the map to base key and quantity for GetCorrectSalesItemQuantity.
      itemLineSalesItemQuantities.ToList().ForEach(item =>
       {
         keyQuantityPairs.Add(item.Key, item.Value.Value);
       }
       );

      // A parent recorded under several component keys is corrected once.
      foreach (var salesItemLine in new HashSet<TordeniaSalesDeliveryNoteLine>(itemLineSalesItemQuantities.Values.ToList().Select(salesItemQuantity => salesItemQuantity.Key)))
      {
        var correctedQuantity = GetCorrectSalesItemQuantity(keyQuantityPairs, itemInfosCache, salesItemLine.BaseEntry, salesItemLine.BaseLine, ((int)salesItemLine.BaseType).ToString(), salesItemLine.ItemCode);
        if (correctedQuantity != double.MaxValue)
        {
          salesItemLine.Quantity = correctedQuantity;

          salesItemLine.TordeniaQuantity = "";
        }
      }
    }

    /// <summary>
    /// Group key for bulk items: the card code when grouping, so all items of one customer share a
    /// note; otherwise the source DocEntry as text, so each source document gets its own note.
    /// </summary>
    private static string GetDictionaryKey(BulkShipItemInfo addItem, bool groupSalesOrderOn1Delivery)
    {
      return string.Format("{0}", groupSalesOrderOn1Delivery ? addItem.CardCode : addItem.DocEntry.Value.ToString());
    }

    #endregion
  }
}

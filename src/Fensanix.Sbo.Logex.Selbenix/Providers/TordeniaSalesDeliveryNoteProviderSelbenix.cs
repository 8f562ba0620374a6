/*
 * Builds one delivery note from the rows of a single sales shipping document, read through a query
 * on the given view, and returns the new delivery's DocEntry. The rows are read twice: the first
 * pass collects the distinct item codes so their item info can be fetched in one call, and the
 * second pass builds one delivery line per row. While it builds each line, it closes the matching
 * shipping line, records pick list links, and keeps the first carrier record seen for each SSCC.
 * The delivery's package collection is then filled by grouping the lines' pipe-separated
 * logistic-unit fields into packages, and the carrier fields are matched to each package by SSCC.
 * Everything up to and including the shipping document's close or update runs inside one
 * transaction scope; the carrier shipping results are written only after that scope ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Selbenix.BusinessObjects;
using Fensanix.Sbo.Logex.Selbenix.DataObjects;
using SAPbobsCOM;
using Fensanix.Foundation.Convertors;
using System.Runtime.CompilerServices;

namespace Fensanix.Sbo.Logex.Selbenix.Providers
{
    /// <summary>
    /// Adds a shipping-to-delivery conversion to the base delivery note provider, together with
    /// private helpers that turn line-level logistic-unit data into the delivery's package and
    /// package-item collections.
    /// </summary>
    public class TordeniaSalesDeliveryNoteProviderSelbenix : TordeniaSalesDeliveryNoteProvider
    {
        #region constructors

        public TordeniaSalesDeliveryNoteProviderSelbenix()
        { }

        /// <summary>
        /// Passes the connection to the base provider; the Connection and SboConnection used below
        /// are not declared in this class.
        /// </summary>
        public TordeniaSalesDeliveryNoteProviderSelbenix(TordeniaDbConnection conn)
            : base(conn)
        { }

        #endregion constructors

        #region ITordeniaSalesDeliveryNoteProvider Members

        /// <summary>
        /// Returns null when the shipping query yields no rows, because no delivery is created
        /// then. Otherwise it returns the key that AddBO produced, after the shipping document has
        /// been closed or updated and the transaction completed.
        /// </summary>
        public int? AddSboSalesDeliveryFromTordeniaSalesShippingSelbenix(int tordeniaDocEntry, string viewName)
        {
            // Stays null unless AddBO runs, and the shipping-result loop after the transaction
            // checks it before running.
            int? salesDeliveryDocEntry = null;
            var itemInfoInDictionary = new TordeniaDictionary<string, TordeniaItemInfo>();
            // Maps each SSCC to the carrier data taken from the first row that carries that SSCC.
            // It is declared outside the transaction because it is read again after the scope has
            // been disposed.
            var shippingInfo = new TordeniaDictionary<string, V33ShippingInfo>();
            // Maps each base line reference to the QuantityPerUom of the first row that refers to
            // it. The packing helpers use it to convert base quantities into units of measure.
            var listOfQuantityPerUom = new TordeniaDictionary<DocumentLineRef, double>();
            // Sums freight once per distinct SSCC. The total is written to the delivery header
            // just before the delivery is added.
            var totalFreightAmount = 0d;
            // Complete is called only after every step inside has succeeded, so an exception
            // anywhere leaves the scope uncompleted when it is disposed.
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                var tordeniaLinkSalesDeliveryNoteLinePickListLineProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);
                var tordeniaSalesShippingProvider = new TordeniaSalesShippingProvider(SboConnection);
                var tordeniaItemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(SboConnection);
                var tordeniaSerialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(SboConnection);
                // These three start as null and are filled by reference inside
                // AddDocumentLineInfoToBO as lines are added, so they accumulate across all rows.
                // The serial-number dictionary is used again after AddBO.
                TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> itemListWithBO = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumbersWithDocumentTypeAndLogisticUnitIdentifier = null;
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasonInfoWithDocumentTypeAndLogisticUnitIdentifier = null;
                var extProvider = new TordeniaExtensionProvider(this.Connection);
                var companyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                // May be null, and in that case no additional-expense generator runs for this
                // delivery.
                Type additionalExpensesGeneratorTypeForExpense = extProvider.GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);
                string sql = SboCommands.GetQueryGetSalesShippingLines(tordeniaDocEntry, viewName, this.Connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection, null))
                {
                    // An empty result skips all creation, but the transaction still completes and
                    // the method returns null.
                    if (!rs.EoF)
                    {
                        // get item additional info
                        var itemList = new Collection<string>();
                        // The first pass collects only distinct item codes. A code is added only
                        // when it is not already present, so each item appears once in the lookup
                        // request.
                        while (!rs.EoF)
                        {
                            var itemCode = Convert.ToString(rs["ItemCode"]);
                            if (!itemList.Contains(itemCode))
                            {
                                itemList.Add(itemCode);
                            }

                            rs.MoveNext();
                        }

                        // The rows are later looked up in this dictionary with the indexer, so
                        // every item code in the result has to be present in the returned
                        // dictionary.
                        itemInfoInDictionary = tordeniaItemAllConnectionProvider.GetCachedItemInfoInDictionary(itemList);
                        // Rewinds the recordset so the second pass starts again from the first
                        // shipping line.
                        rs.MoveFirst();

                        // The shipping object is loaded once. Its lines are closed one by one
                        // through the provider inside the loop, and after the delivery is disposed
                        // their statuses decide whether the whole document is closed.
                        using (var shipping = tordeniaSalesShippingProvider.GetBO(tordeniaDocEntry))
                        {
                            using (var del = GetNewBO())
                            {
                                // Only the customer code and the shipping key are always copied.
                                // The four optional fields below are assigned only when they are
                                // non-empty.
                                del.CardCode = shipping.CardCode;
                                if (!string.IsNullOrEmpty(shipping.DriverName)) { del.DriverName = shipping.DriverName; }
                                if (!string.IsNullOrEmpty(shipping.LicensePlate)) { del.LicensePlate = shipping.LicensePlate; }
                                if (!string.IsNullOrEmpty(shipping.TrailerNumber)) { del.TrailerNumber = shipping.TrailerNumber; }
                                if (!string.IsNullOrEmpty(shipping.TrackNo)) { del.TrackingNumber = shipping.TrackNo; }
                                del.TordeniaSalesShippingDocEntry = shipping.DocEntry;

                                List<TordeniaLinkSalesDeliveryNoteLinePickListLine> tordeniaLinkSalesDeliveryNoteLinePickListLineList = new List<TordeniaLinkSalesDeliveryNoteLinePickListLine>();
                                TordeniaSerialNumberProvider tordeniaSerialNumberProvider;
                                DocumentRef newDoc;
                                DocumentLineInfo documentLineInfo;
                                DocumentLineRef documentLineRef;
                                TordeniaSalesDeliveryNoteLine tordeniaSalesDeliveryNoteLine;
                                TordeniaLinkSalesDeliveryNoteLinePickListLine tordeniaLinkSalesDeliveryNoteLinePickListLine;
                                V33ShippingInfo v33ShippingInfo;
                                // The second pass adds one delivery line per recordset row, in
                                // query order.
                                while (!rs.EoF)
                                {
                                    documentLineInfo = new DocumentLineInfo();
                                    // A missing or non-numeric BaseType becomes -1. BaseEntry and
                                    // BaseLine are read only for rows that link to a base
                                    // document.
                                    documentLineInfo.BaseType = (SboLinkDocumentType)SystemInt32Convertor.ObjectToInt(rs["BaseType"], -1);
                                    if (documentLineInfo.BaseType != SboLinkDocumentType.NoLink)
                                    {
                                        documentLineInfo.BaseEntry = rs.GetTypedValue<int?>("BaseEntry");
                                        documentLineInfo.BaseLine = rs.GetTypedValue<int?>("BaseLine");
                                    }
                                    documentLineInfo.ItemCode = Convert.ToString(rs["ItemCode"]);
                                    documentLineInfo.ItemDescription = Convert.ToString(rs["Dscription"]);
                                    documentLineInfo.WarehouseCode = Convert.ToString(rs["SboWhsCode"]);
                                    documentLineInfo.StorageLocationCode = Convert.ToString(rs["StorLocCode"]);
                                    documentLineInfo.BestBeforeDate = rs.GetTypedValue<DateTime?>("BestBeforeDate");
                                    // A best-before date earlier than 1900, for example
                                    // DateTime.MinValue, is treated as no date and cleared to
                                    // null.
                                    if (documentLineInfo.BestBeforeDate != null && documentLineInfo.BestBeforeDate.Value.Year < 1900)
                                    {
                                        documentLineInfo.BestBeforeDate = null;
                                    }
                                    documentLineInfo.BatchNumber1 = Convert.ToString(rs["BatchNumber"]);
                                    documentLineInfo.BatchNumber2 = Convert.ToString(rs["InternalBatchNumber"]);
                                    documentLineInfo.QualityStatusCode = Convert.ToString(rs["QualityStatusCode"]);
                                    documentLineInfo.LogisticUnitIdentKey = rs.GetTypedValue<int?>("LogUnitIdentKey");
                                    documentLineInfo.SSCC = rs.GetTypedValue<string>("SSCC");
                                    documentLineInfo.Quantity = rs.GetTypedValue<double>("Quantity");
                                    documentLineInfo.Uom = Convert.ToString(rs["Uom"]);
                                    documentLineInfo.QuantityPerUom = Convert.ToDouble(rs["QuantityPerUom"]);
                                    documentLineInfo.QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                                    documentLineInfo.Uom2 = Convert.ToString(rs["Uom2"]);

                                    // Serial numbers are fetched for items flagged with either
                                    // serial-number kind. They are looked up by this shipping
                                    // DocEntry and the row's LineNum under the "TORDENIA_SSHH"
                                    // key, and passed to SetEmptySerialNumbers by reference.
                                    if (itemInfoInDictionary[documentLineInfo.ItemCode].HasSAPSerialNumber || itemInfoInDictionary[documentLineInfo.ItemCode].HasSerialNumber)
                                    {
                                        TordeniaDictionary<string, SerialNumberDetails> serialNumbers = tordeniaSerialNumberLinkToDocumentProvider.GetSerialNumbersLinkedToDocument("TORDENIA_SSHH", tordeniaDocEntry, rs.GetTypedValue<int?>("LineNum"));
                                        documentLineInfo.ListOfSerialNumbers = serialNumbers;
                                        SetEmptySerialNumbers(itemInfoInDictionary, ref documentLineInfo);
                                    }

                                    documentLineRef = new DocumentLineRef(((int)documentLineInfo.BaseType).ToString(), documentLineInfo.BaseEntry ?? -1, documentLineInfo.BaseLine ?? -1);
                                    // When several rows share a base line, the QuantityPerUom of
                                    // the first one is kept and the later values are ignored.
                                    if (!listOfQuantityPerUom.ContainsKey(documentLineRef))
                                    {
                                        listOfQuantityPerUom.Add(documentLineRef, documentLineInfo.QuantityPerUom);
                                    }

                                    // Adds the line to the delivery and returns it, while also
                                    // accumulating the serial-number, reason and item dictionaries
                                    // passed by reference.
                                    tordeniaSalesDeliveryNoteLine = DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>(documentLineInfo, del, this, itemInfoInDictionary, ref serialNumbersWithDocumentTypeAndLogisticUnitIdentifier, ref reasonInfoWithDocumentTypeAndLogisticUnitIdentifier, ref itemListWithBO);

                                    var shippingLineNum = rs.GetTypedValue<int?>("LineNum");
                                    // A row without a LineNum is still delivered, but no shipping
                                    // line is closed for it; only a warning is logged.
                                    if (shippingLineNum == null)
                                    {
                                        s_log.Warn("TordeniaSalesShipping LineNum is empty for DocEntry " + tordeniaDocEntry);
                                    }
                                    else
                                    {
                                        // First throws if no shipping line has this number, and
                                        // that exception aborts the whole method before the
                                        // transaction completes.
                                        TordeniaSalesShippingLine shippingLinetoClose = shipping.Lines.First(l => l.LineNum == shippingLineNum);
                                        s_log.Info("Closing TordeniaSalesShippingLine LineNum " + shippingLineNum + " for DocEntry " + tordeniaDocEntry);
                                        tordeniaSalesShippingProvider.CloseLine(shippingLinetoClose);
                                        s_log.Info("Closed TordeniaSalesShippingLine LineNum " + shippingLineNum + " for DocEntry " + tordeniaDocEntry);
                                    }

                                    TordeniaSalesDeliveryNoteLine tordeniaSalesDeliveryNodeLine = tordeniaSalesDeliveryNoteLine;
                                    // The row price is divided by QuantityPerUom to get a price
                                    // per base unit, so 24.0 with 12 per UoM gives 2.0. A null
                                    // price stays null.
                                    double? grossPrice = rs.GetTypedValue<double?>("Price");
                                    double QuantityPerUoM = rs.GetTypedValue<double>("QuantityPerUom");
                                    double? dblPrice = grossPrice == null ? null : grossPrice.Value / QuantityPerUoM;
                                    SetCatchWeightPrice(tordeniaSalesDeliveryNodeLine, dblPrice, itemInfoInDictionary[tordeniaSalesDeliveryNoteLine.ItemCode]);

                                    tordeniaLinkSalesDeliveryNoteLinePickListLine = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                                    // A PickListLineDocEntry of 0 means the row has no pick list
                                    // link, and only nonzero rows produce link records.
                                    tordeniaLinkSalesDeliveryNoteLinePickListLine.PickListLineDocEntry = SystemInt32Convertor.ObjectToInt(rs["PickListLineDocEntry"]);
                                    if (tordeniaLinkSalesDeliveryNoteLinePickListLine.PickListLineDocEntry != 0)
                                    {
                                        tordeniaLinkSalesDeliveryNoteLinePickListLine.InternalKey = rs.GetTypedValue<int>("InternalKey");
                                        tordeniaLinkSalesDeliveryNoteLinePickListLine.PickListLineLineNum = rs.GetTypedValue<int?>("PickListLineLineNum");
                                        // A pick list line number of -1 is stored as null.
                                        if (tordeniaLinkSalesDeliveryNoteLinePickListLine.PickListLineLineNum == -1)
                                        {
                                            tordeniaLinkSalesDeliveryNoteLinePickListLine.PickListLineLineNum = null;
                                        }
                                        tordeniaLinkSalesDeliveryNoteLinePickListLine.MoveLineDocEntry = rs.GetTypedValue<int>("MoveLineDocEntry");
                                        tordeniaLinkSalesDeliveryNoteLinePickListLine.MoveLineLineNum = rs.GetTypedValue<int>("MoveLineLineNum");
                                        // Only the line number is known at this point. The
                                        // delivery DocEntry is filled in after AddBO.
                                        tordeniaLinkSalesDeliveryNoteLinePickListLine.SalesDeliveryNoteLineLineNum = tordeniaSalesDeliveryNoteLine.LineNum;
                                        tordeniaLinkSalesDeliveryNoteLinePickListLineList.Add(tordeniaLinkSalesDeliveryNoteLinePickListLine);
                                    }

                                    // Rows without an SSCC contribute no carrier data. For rows
                                    // that have one, only the first row per SSCC is stored and
                                    // adds its freight, so two rows with SSCC A at freight 5 and
                                    // one row with SSCC B at freight 3 give a total of 8.
                                    if (!string.IsNullOrEmpty(documentLineInfo.SSCC))
                                    {
                                        if (!shippingInfo.TryGetValue(documentLineInfo.SSCC, out v33ShippingInfo))
                                        {
                                            // insert
                                            v33ShippingInfo = new V33ShippingInfo();
                                            v33ShippingInfo.EVBERA_Key = Convert.ToString(rs["Code"]);
                                            v33ShippingInfo.EVBERA_Track = Convert.ToString(rs["U_EVBERA_TRACK"]);
                                            v33ShippingInfo.EVBERA_Carrier = Convert.ToString(rs["U_EVBERA_CARRIER"]);
                                            v33ShippingInfo.EVBERA_Class = Convert.ToString(rs["U_EVBERA_CLASS"]);
                                            v33ShippingInfo.EVBERA_Freight = Convert.ToDouble(rs["U_EVBERA_FREIGHT"]);
                                            v33ShippingInfo.EVBERA_Weight = Convert.ToDouble(rs["U_EVBERA_WEIGHT"]);
                                            v33ShippingInfo.EVBERA_Dim = Convert.ToString(rs["U_EVBERA_DIM"]);
                                            v33ShippingInfo.EVBERA_ShipAcct = Convert.ToString(rs["U_EVBERA_SHIPACCT"]);

                                            totalFreightAmount += v33ShippingInfo.EVBERA_Freight;

                                            shippingInfo.Add(documentLineInfo.SSCC, v33ShippingInfo);
                                        }
                                    }

                                    rs.MoveNext();
                                }

                                // The generator is created by reflection through its parameterless
                                // constructor and receives the connection. It adds its expenses to
                                // the delivery before the delivery is saved.
                                if (additionalExpensesGeneratorTypeForExpense != null)
                                {
                                    var expenseGeneratorForExpense = (IAdditionalExpensesGenerator)Activator.CreateInstance(additionalExpensesGeneratorTypeForExpense);
                                    expenseGeneratorForExpense.Connection = this.Connection;
                                    expenseGeneratorForExpense.GenerateAdditionalExpenses(del);
                                }

                                // Text lines are added only when the SDG-CTL parameter is true,
                                // with false passed as the fallback value.
                                if (TordeniaParameterValueProvider.GetParameterValue<bool>(GetParametersSalesDeliveryGenerator(), "SDG-CTL", false))
                                {
                                    AddTextLinesToDocument(del);
                                }

                                // Packages are filled before AddBO because they are part of the
                                // document being added.
                                FillSBOPackingInfo(del, listOfQuantityPerUom, shippingInfo);

                                // The header freight field receives the per-SSCC sum built in the
                                // loop.
                                del["U_EVBERA_FREIGHT"] = totalFreightAmount;

                                salesDeliveryDocEntry = Convert.ToInt32(AddBO(del, itemInfoInDictionary, false));

                                // The link records get the delivery DocEntry only now, because it
                                // exists only after AddBO has succeeded.
                                foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in tordeniaLinkSalesDeliveryNoteLinePickListLineList)
                                {
                                    line.SalesDeliveryNoteLineDocEntry = salesDeliveryDocEntry;
                                }

                                tordeniaLinkSalesDeliveryNoteLinePickListLineProvider.UpdateSalesDeliveryLinkUsingDLPLKey(tordeniaLinkSalesDeliveryNoteLinePickListLineList.ToArray());

                                tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(this.Connection);
                                // The new delivery is referenced with object type "15" and its
                                // DocEntry when the collected serial numbers are linked to it.
                                newDoc = new DocumentRef("15", salesDeliveryDocEntry.Value);
                                OneSalesDeliveryNoteForMultipleSalesOrdersGenerator.AddSerialNumberLinks(tordeniaSerialNumberLinkToDocumentProvider, tordeniaSerialNumberProvider, serialNumbersWithDocumentTypeAndLogisticUnitIdentifier, salesDeliveryDocEntry.Value, newDoc);

                                CallTransactionNotificationForProcessing(salesDeliveryDocEntry.Value);
                            }

                            // The shipping document is closed outright only when none of its lines
                            // are still open after this run. Otherwise it is saved, keeping the
                            // line closures made above.
                            if (shipping.Lines.FirstOrDefault(l => l.LineStatus == TordeniaDocumentLineStatus.Open) == null)
                            {
                                s_log.Info("Closing TordeniaSalesShipping for DocEntry " + tordeniaDocEntry);
                                tordeniaSalesShippingProvider.CloseDocumentDirectSQL(shipping);
                                s_log.Info("Closed TordeniaSalesShipping for DocEntry " + tordeniaDocEntry);
                            }
                            else
                            {
                                s_log.Info("Updating TordeniaSalesShipping for DocEntry " + tordeniaDocEntry);
                                tordeniaSalesShippingProvider.UpdateBO(shipping, false, false);
                                s_log.Info("Updated TordeniaSalesShipping for DocEntry " + tordeniaDocEntry);
                            }
                        }
                    }
                }

                transaction.Complete();
            }

            // These updates run outside the completed transaction and only when a delivery was
            // created. There is one call per distinct SSCC, each passing that SSCC's record key
            // and the delivery DocEntry.
            if (salesDeliveryDocEntry != null)
            {
                TordeniaSelbenixV33ShippingProvider v33shippingprovider = new TordeniaSelbenixV33ShippingProvider(Connection);
                foreach (KeyValuePair<string, V33ShippingInfo> shippingResult in shippingInfo)
                {
                    v33shippingprovider.SetShippingResult(shippingResult.Value.EVBERA_Key, (int)salesDeliveryDocEntry);
                }
            }

            return salesDeliveryDocEntry;
        }

        /// <summary>
        /// Describes one package: its logistic unit ID, its parent unit ID (0 when none) and its
        /// SSCC. It is used as a dictionary key, but packages are found by scanning for a matching
        /// LUID, not by key equality.
        /// </summary>
        public class PackageInfo
        {
            public int LUID { get; set; }

            public int MasterLUID { get; set; }

            public string SSCC { get; set; }
        }

        /// <summary>
        /// Holds one item's combined base quantity within a package. QuantityPerUnit turns that
        /// quantity into UoM units when it is written out.
        /// </summary>
        public class PackageItemInfo
        {
            public string ItemCode { get; set; }

            public double Quantity { get; set; }

            public double QuantityPerUnit { get; set; }

            public int UoMEntry { get; set; }
        }

        /// <summary>
        /// Each line's LUID, quantity, SSCC and master LUID fields are pipe-separated lists whose
        /// entries line up by position. For example, LUIDs "10|11", quantities "6|4" and SSCCs
        /// "A|B" put 6 of the line's item into package 10 and 4 into package 11.
        /// </summary>
        private void FillSBOPackingInfo(
            TordeniaSalesDeliveryNote delNote,
            TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom,
            TordeniaDictionary<string, V33ShippingInfo> shippingInfos)
        {
            var packageInfosByPackageItemInfos = new TordeniaDictionary<PackageInfo, List<PackageItemInfo>>();
            var doubleConvertor = new SystemDoubleConvertor();
            var intConvertor = new SystemInt32Convertor();
            foreach(var line in delNote.Lines)
            {
                var luidString = line.LogisticUnitIdentificationKey;
                var luidStringArray = luidString?.Split('|');
                var quantityString = line.TordeniaQuantity;
                var quantityStringArray = quantityString?.Split('|');
                var ssccString = line["U_TORDENIA_SSCC"] as string;
                var ssccStringArray = ssccString?.Split('|');
                var masterLUIDString = line["U_TORDENIA_MLUI"] as string;
                var masterLUIDStringArray = masterLUIDString?.Split('|');
                // A line is processed only when all four fields are absent, in which case it adds
                // nothing, or when all four are present with the same number of entries. Any other
                // combination is logged and the line is skipped. An empty field splits into a
                // single empty entry.
                if (luidStringArray == null && quantityStringArray == null && ssccStringArray == null && masterLUIDStringArray == null ||
                    luidStringArray != null && quantityStringArray != null && ssccStringArray != null && masterLUIDStringArray != null &&
                    luidStringArray.Length == quantityStringArray.Length && luidStringArray.Length == ssccStringArray.Length && luidStringArray.Length == masterLUIDStringArray.Length)
                {
                    if (luidStringArray != null && quantityStringArray != null && ssccStringArray != null && masterLUIDStringArray != null)
                    {
                        for (var i = 0; i < luidStringArray.Length; i++)
                        {
                            luidString = luidStringArray[i];
                            quantityString = quantityStringArray[i];
                            ssccString = ssccStringArray[i];
                            masterLUIDString = masterLUIDStringArray[i];
                            // Empty entries become 0, so a blank LUID groups the quantity under
                            // package 0 and a blank master LUID records 0.
                            var luidInt = !string.IsNullOrEmpty(luidString) ? (int)intConvertor.ConvertStringToObject(luidString) : 0;
                            var quantityDouble = !string.IsNullOrEmpty(quantityString) ? (double)doubleConvertor.ConvertStringToObject(quantityString) : 0;
                            var masterLUIDInt = !string.IsNullOrEmpty(masterLUIDString) ? (int)intConvertor.ConvertStringToObject(masterLUIDString) : 0;

                            // FirstOrDefault over the dictionary returns a default pair with a
                            // null key when no package has this LUID. The first line to mention a
                            // LUID fixes that package's master LUID and SSCC.
                            var pair = packageInfosByPackageItemInfos.FirstOrDefault(p => p.Key.LUID == luidInt);
                            if (pair.Key == null)
                            {
                                pair = new KeyValuePair<PackageInfo, List<PackageItemInfo>>(
                                    new PackageInfo { LUID = luidInt, MasterLUID = masterLUIDInt, SSCC = ssccString },
                                    new List<PackageItemInfo>());
                                packageInfosByPackageItemInfos.Add(pair.Key, pair.Value);
                            }

                            var quantityPerUom = GetQuantityPerUoMForLine(listOfQuantityPerUom, line);

                            // Items are merged only when item code, quantity per unit and UoM
                            // entry all match. For example, two lines of the same item at 12 per
                            // unit with 6 and 18 combine into 24.
                            var item = pair.Value.FirstOrDefault(p => p.ItemCode == line.ItemCode && p.QuantityPerUnit == quantityPerUom && p.UoMEntry == line.UoMEntry);
                            if (item != null)
                            {
                                item.Quantity += quantityDouble;
                            }
                            else
                            {
                                item = new PackageItemInfo()
                                {
                                    ItemCode = line.ItemCode,
                                    Quantity = quantityDouble,
                                    QuantityPerUnit = quantityPerUom,
                                    UoMEntry = line.UoMEntry
                                };
                                pair.Value.Add(item);
                            }
                        }
                    }
                }
                else
                {
                    // The warning names the delivery line by DocEntry, LineNum and visual order;
                    // nothing from this line reaches the packages.
                    s_log.WarnFormat("['LUID's], [TordeniaQuantity] and [SSCC's] columns don't have the same amount of data for Delivery Note with DocEntry {0} in line with LineNum {1} VisOrder {2} and the packages can't be filled for it.", line.SboObject.DocEntry, line.LineNum, line.SboObject.VisualOrder);
                }
            }

            // Packages are written in the dictionary's enumeration order.
            FillSBOPackages(packageInfosByPackageItemInfos, delNote.Packages, shippingInfos);
        }

        /// <summary>
        /// The first package is written into the collection's current entry, and Add is called
        /// before each later package. The package number is the LUID.
        /// </summary>
        private void FillSBOPackages(TordeniaDictionary<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfos, DocumentPackages packages, TordeniaDictionary<string, V33ShippingInfo> shippingInfos)
        {
            var logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(Connection);

            var first = true;
            foreach (var pair in packageItemInfosByPackageInfos)
            {
                if (!first)
                {
                    packages.Add();
                }
                first = false;

                packages.Number = pair.Key.LUID;

                var uf1 = packages.UserFields.Fields.Item("U_TORDENIA_MSSC");
                // The master SSCC is looked up from the master LUID, which is 0 when none was
                // given, and a null result is stored as an empty string.
                var masterSSCC = logisticUnitIDProvider.GetSSCCByLUID(pair.Key.MasterLUID);
                uf1.Value = masterSSCC ?? "";

                var uf2 = packages.UserFields.Fields.Item("U_TORDENIA_SSCC");
                uf2.Value = pair.Key.SSCC ?? "";

                V33ShippingInfo info;
                // Carrier fields are set only when the package's SSCC matches a stored shipping
                // record. Packages without a match leave those user fields unset.
                if (shippingInfos.TryGetValue(uf2.Value.ToString(), out info))
                {
                    packages.UserFields.Fields.Item("U_EVBERA_TRACK").Value = info.EVBERA_Track;
                    packages.UserFields.Fields.Item("U_EVBERA_CARRIER").Value = info.EVBERA_Carrier;
                    packages.UserFields.Fields.Item("U_EVBERA_CLASS").Value = info.EVBERA_Class;
                    packages.UserFields.Fields.Item("U_EVBERA_FREIGHT").Value = info.EVBERA_Freight;
                    packages.UserFields.Fields.Item("U_EVBERA_WEIGHT").Value = info.EVBERA_Weight;
                    packages.UserFields.Fields.Item("U_EVBERA_DIM").Value = info.EVBERA_Dim;
                    packages.UserFields.Fields.Item("U_EVBERA_SHIPACCT").Value = info.EVBERA_ShipAcct;
                }

                FillSBOPackageItems(packages.Items, pair);
            }
        }

        /// <summary>
        /// Uses the same pattern as the packages: the first item goes into the current entry and
        /// Add is called before each later one. The written quantity is the base quantity divided
        /// by the quantity per unit, so 24 at 12 per unit becomes 2.
        /// </summary>
        private static void FillSBOPackageItems(DocumentPackageItems packageItems, KeyValuePair<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfo)
        {
            var first = true;
            foreach (var item in packageItemInfosByPackageInfo.Value)
            {
                if (!first)
                {
                    packageItems.Add();
                }

                first = false;

                packageItems.ItemCode = item.ItemCode;
                packageItems.Quantity = item.Quantity / item.QuantityPerUnit;
                packageItems.UoMEntry = item.UoMEntry;
            }
        }

        /// <summary>
        /// Rebuilds the same kind of key used when the rows were read, but from the delivery line's
        /// own base fields. When no entry is found it returns 1.0, so the quantity passes through
        /// unchanged.
        /// </summary>
        private static double GetQuantityPerUoMForLine(TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom, TordeniaSalesDeliveryNoteLine line)
        {
            var lineRef = new DocumentLineRef(((int)line.BaseType).ToString(), line.BaseEntry, line.BaseLine);
            var quantityPerUoM = 1.0;
            if (listOfQuantityPerUom.ContainsKey(lineRef))
            {
                quantityPerUoM = listOfQuantityPerUom[lineRef];
            }

            return quantityPerUoM;
        }

        #endregion ITordeniaSalesDeliveryNoteProvider Members
    }
}

/*
 * Converts DocumentInfo header and line data into SBO documents in two forms: live document
 * objects built through a SboDocumentProvider or stock-transfer provider, and in-memory row lists
 * (document row, line rows, batch rows, serial rows) for the BOMBO structure. Each line conversion
 * builds a grouping key, then either reuses the line already registered under that key or creates
 * a new one. It then accumulates quantities and fills batches, serials, VAT group, UoM and
 * pipe-joined per-entry user columns. Serial numbers and zone-type reasons are collected into
 * caller-owned dictionaries keyed by line number, and the top-level converters return those
 * dictionaries as null when they are empty. ConvertBoLineToDocumentLineInfo reverses the
 * pipe-joined columns into one DocumentLineInfo per entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Data;
using System.Globalization;
namespace Fensanix.Sbo.Logex.Data.Utilities {
    /// <summary>
    /// Every member is static. The only field is the logger, which is used when a batch-managed row
    /// has no best-before date.
    /// </summary>
    public class DocumentInfoHelper : DocumentInfoHelperBase {
        /// <summary>
        /// Logger named after this class. It is written to only when a batch row for an item with
        /// best-before tracking gets no date to turn into an expiry date.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Header-and-lines conversion with no item cache. The serial and reason dictionaries
        /// collected by the full overload are received into locals and dropped, so callers that
        /// need them must use an out-parameter overload.
        /// </summary>
        public static void ConvertDocumentInfoToNewBO<T, S>(DocumentInfo docInfo, T bo, SboDocumentProvider<T, S> provider) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum;
            ConvertDocumentInfoToNewBO<T,S>(docInfo,bo, provider,null,out listOfSerialNumbersByLineNum,out listOfReasonsByZoneTypeByLineNum);
        }

        /// <summary>
        /// Delegates with onlyConvertHeader set to false, so every line of docInfo is converted and
        /// added to bo.
        /// </summary>
        public static void ConvertDocumentInfoToNewBO<T, S>(DocumentInfo docInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, out TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            ConvertDocumentInfoToNewBO<T, S>(docInfo, bo, provider, itemInfosCache, false, out listOfSerialNumbersByLineNum, out listOfReasonsByZoneTypeByLineNum);
        }
        /// <summary>
        /// Fills a BOMBO document row and its line, batch and serial row lists from docInfo. Branch
        /// and sequence are resolved before any line is converted. Lines are added with noGrouping
        /// true and a fresh, empty grouping map. Because the map is empty rather than null, the
        /// line method does not seed it from rows already in docLines, so only lines added in this
        /// loop can merge with each other.
        /// </summary>
        public static void ConvertDocumentInfoToNewStructure(DocumentInfo docInfo,  TordeniaBOMBODocumentRow bo, List<TordeniaBOMBODocumentLinesRow> docLines, List<TordeniaBOMBODocumentBatchNumbersRow> batchNumbers, List<TordeniaBOMBODocumentSerialNumbersRow> serialNumbers, TordeniaDbConnection connection, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, bool onlyConvertHeader, long boType, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, out TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum) {
            // Both dictionaries start empty and are filled by each line call. They are turned into
            // null at the end when nothing was collected.
            listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            listOfReasonsByZoneTypeByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            
            // Set unconditionally, unlike the other header fields, so any date already on the row
            // is replaced by the current date.
            bo.DocDate = TordeniaXmlBOHelper.DateAsString(DateTime.Now);

            // Each header field below is copied only when the source has a value. Empty strings
            // and null values leave whatever the row already holds.
            if (!string.IsNullOrEmpty(docInfo.CardCode)) {
                bo.CardCode = docInfo.CardCode;
            }
            if (!string.IsNullOrEmpty(docInfo.POINumber)) {
                bo.PointOfIssueCode = docInfo.POINumber;
            }
            if (docInfo.FolioNumberFrom.HasValue) {
                bo.FolioNumberFrom = (long)docInfo.FolioNumberFrom.Value;
            }
            if (docInfo.FolioNumberTo.HasValue) {
                bo.FolioNumberTo = (long)docInfo.FolioNumberTo.Value;
            }
            if (!string.IsNullOrEmpty(docInfo.LicensePlate)) {
                bo.LicensePlate = docInfo.LicensePlate;
            }
            if (!string.IsNullOrEmpty(docInfo.DriverName)) {
                bo.DriverName = docInfo.DriverName;
            }
            if (!string.IsNullOrEmpty(docInfo.TrailerNumber)) {
                // TrailerNumber is written to the row's TrackingNumber here. The live-object
                // converter stores the same value in the U_TORDENIA_TRNR user field instead.
                bo.TrackingNumber = docInfo.TrailerNumber;
            }
            if (docInfo.ProductionRun.HasValue) {
                bo.ProductionRun = (long)docInfo.ProductionRun.Value;
            }
            if (docInfo.ProductionRunQuantity.HasValue) {
                bo.ProductionRunQuantity = docInfo.ProductionRunQuantity.Value;
            }
            if (docInfo.DocRate.HasValue) {
                bo.DocRate = docInfo.DocRate.Value;
            }
            if (!string.IsNullOrEmpty(docInfo.Comments)) {
                bo.Comments = docInfo.Comments;
            }
            if (docInfo.PaymentGroupCode.HasValue) {
                bo.PaymentGroupCode = Convert.ToInt32(docInfo.PaymentGroupCode);
            }
            if (docInfo.GroupNum.HasValue) {
                bo.GroupNumber = Convert.ToInt32(docInfo.GroupNum);
            }
            if (docInfo.TrnspCode.HasValue) {
                bo.TransportationCode = (long)docInfo.TrnspCode.Value;
            }

            // Runs before any line is converted and reads warehouse codes from docInfo's lines,
            // not from the converted rows. It therefore also takes effect when onlyConvertHeader
            // is true.
            SetBranchIDAndSequenceIfNeeded(connection, bo, docInfo.DocumentLines, (int)boType);
            
            // With onlyConvertHeader true, no line, batch or serial rows are produced and both out
            // dictionaries end as null.
            if (!onlyConvertHeader) {
                // Scoped to this conversion. Starting from an empty map rather than null skips the
                // seeding from existing docLines inside AddDocumentLineInfoToBOMBO.
                TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> groupedLines = new TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow>();

                foreach (DocumentLineInfo lineInfo in docInfo.DocumentLines) {
                    // noGrouping is true here. Entries with the same key still merge when they
                    // carry a GroupingKey, have a base type other than Undefined, or are logistic
                    // carriers.
                    AddDocumentLineInfoToBOMBO(lineInfo, (int) boType, docLines, batchNumbers, serialNumbers, connection, itemInfosCache, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum, ref groupedLines,true);
                }
            }

            // Callers receive null instead of an empty dictionary, so they must test for null
            // before reading either result.
            if (listOfSerialNumbersByLineNum.Count == 0) {
                listOfSerialNumbersByLineNum = null;
            }
            if (listOfReasonsByZoneTypeByLineNum.Count == 0) {
                listOfReasonsByZoneTypeByLineNum = null;
            }
        }

        /// <summary>
        /// Fills BranchID and SequenceCode on the row from the start-up values of the connection. A
        /// branch is chosen only when multiple branches are in use and BranchID is not yet
        /// positive. The sequence lookup always runs and uses the BranchID as it stands after that
        /// step.
        /// </summary>
        private static void SetBranchIDAndSequenceIfNeeded(TordeniaDbConnection connection, TordeniaBOMBODocumentRow bo,Collection<DocumentLineInfo> docLines, int boType) {
            StartUpValues startUpVals = StartUpValues.GetStartUpValues(connection);

            if (startUpVals.UseMultipleBranches && bo.BranchID <= 0) { //we should to take it from eruleset, but erulesets don't run from c#
                // Only the first document line's warehouse is checked, so other lines do not
                // influence the branch. If the map is null, there are no lines, the code is empty
                // or the code is unmapped, the branch falls back to the current branch; if that is
                // null too, BranchID stays as it was.
                if (startUpVals.ListOfBranchBySAPWhsCode != null && docLines.Count > 0 && !string.IsNullOrEmpty(docLines[0].WarehouseCode) && startUpVals.ListOfBranchBySAPWhsCode.ContainsKey(docLines[0].WarehouseCode)) {
                    bo.BranchID = startUpVals.ListOfBranchBySAPWhsCode[docLines[0].WarehouseCode];
                } else if (startUpVals.CurrentBranch != null) {
                    bo.BranchID = startUpVals.CurrentBranch.BranchID;
                }
            }

            // boType is looked up as its decimal string, so an int 7 becomes "7". When no sequence
            // is found the result is null and SequenceCode keeps its current value.
            int? sequenceCode = startUpVals.GetSequence(Convert.ToString(boType), bo.BranchID);
            if (sequenceCode != null) {
                bo.SequenceCode = sequenceCode.Value;
            }
        }

       

        /// <summary>
        /// Fills a live SBO document object from docInfo. Each line goes through
        /// AddDocumentLineInfoToBO with the caller's item cache and no grouping map. Each line call
        /// therefore rebuilds its map from bo.Lines and, with noGrouping false, merges into any
        /// line already on the document that has the same key.
        /// </summary>
        public static void ConvertDocumentInfoToNewBO<T, S>(DocumentInfo docInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, bool onlyConvertHeader, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, out TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            listOfReasonsByZoneTypeByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            
            if (!string.IsNullOrEmpty(docInfo.CardCode)) {
                bo.CardCode = docInfo.CardCode;
            }

            // License plate, driver name and trailer number go to user fields by name rather than
            // standard properties. An empty value leaves the field untouched.
            if (!string.IsNullOrEmpty(docInfo.LicensePlate)) {
                bo["U_TORDENIA_LIPL"] = docInfo.LicensePlate;
            }
            if (!string.IsNullOrEmpty(docInfo.DriverName)) {
                bo["U_TORDENIA_DRNA"] = docInfo.DriverName;
            }
            if (!string.IsNullOrEmpty(docInfo.TrailerNumber)) {
                bo["U_TORDENIA_TRNR"] = docInfo.TrailerNumber;
            }
            if (docInfo.DocRate.HasValue) {
                bo.DocRate = docInfo.DocRate.Value;
            }

            // When only the header is converted, the out dictionaries stay empty and are returned
            // as null below.
            if (!onlyConvertHeader) {
                foreach (DocumentLineInfo lineInfo in docInfo.DocumentLines) {
                    AddDocumentLineInfoToBO(lineInfo, bo, provider, itemInfosCache, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum);
                }
            }

            // Same null-for-empty rule as the row converter, so callers check for null rather than
            // Count.
            if (listOfSerialNumbersByLineNum.Count == 0) {
                listOfSerialNumbersByLineNum = null;
            }
            if (listOfReasonsByZoneTypeByLineNum.Count == 0) {
                listOfReasonsByZoneTypeByLineNum = null;
            }
        }

        /// <summary>
        /// Convenience overload with no item cache and no caller grouping map. The serial and
        /// reason dictionaries are created inside the full method and then lost. Grouping follows
        /// the default, with noGrouping false.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T,S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum = null;
            TordeniaDictionary<string, S> groupedLines = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider,null,ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum,ref groupedLines);
        }

        /// <summary>
        /// Keeps the caller's grouping map across calls but passes noGrouping true. An entry
        /// without a GroupingKey, with an Undefined base type and not a logistic carrier therefore
        /// always gets a new line.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, ref TordeniaDictionary<string, S> groupedLines) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider, null, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum, ref groupedLines,true);
        }

        /// <summary>
        /// Lets the caller choose noGrouping. Every other collection is created per call, and the
        /// grouping map is rebuilt from bo.Lines.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider,bool noGrouping) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum = null;
            TordeniaDictionary<string, S> groupedLines = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider, null, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum, ref groupedLines,noGrouping);
        }

        /// <summary>
        /// Takes an item cache only. The grouping map is rebuilt from bo.Lines and noGrouping ends
        /// as false.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T,S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum = null;
            TordeniaDictionary<string, S> groupedLines = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider,itemInfosCache,ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum,ref groupedLines);
        }

        /// <summary>
        /// Uses the caller's cache and grouping map, with noGrouping false, so repeated keys always
        /// merge.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<string, S> groupedLines) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum = null ;
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypeByLineNum = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider, itemInfosCache, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypeByLineNum, ref groupedLines);
        }

        /// <summary>
        /// Collects serials and reasons into the caller's dictionaries. The grouping map is rebuilt
        /// from bo.Lines on each call.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            TordeniaDictionary<string, S> groupedLines = null;
            return AddDocumentLineInfoToBO(lineInfo, bo, provider,itemInfosCache, ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypesByLineNum, ref groupedLines);
        }

        /// <summary>
        /// Fixes noGrouping to false, so any entry whose key is already in groupedLines is merged
        /// into that line.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum, ref TordeniaDictionary<string, S> groupedLines) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            return AddDocumentLineInfoToBO(lineInfo, bo, provider, itemInfosCache,
                ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypesByLineNum, ref groupedLines, false);
        }

        /// <summary>
        /// Adds one DocumentLineInfo entry to a live document and returns the line it touched,
        /// either an existing one or a new one. Quantities, the quantity-2 user field and batch
        /// quantities accumulate across merged entries; most other fields take the latest non-empty
        /// value. Passing the same grouping map and dictionaries by ref keeps merge state between
        /// calls. Null arguments are replaced with new objects and handed back through the ref
        /// parameters, except the cache, which is not passed by ref.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T,S>(DocumentLineInfo lineInfo, T bo, SboDocumentProvider<T, S> provider, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum, ref TordeniaDictionary<string, S> groupedLines,bool noGrouping) where T : SboDocument<S>, new() where S : SboDocumentLine, new() {
            // The cache parameter is not passed by ref, so a cache created here lives only for
            // this call and is not seen by the caller.
            if (itemInfosCache == null) {
                itemInfosCache = new TordeniaDictionary<string, TordeniaItemInfo>();
            }
            // Built on the provider's connection for each call. It serves the item lookup and the
            // VAT lookups below.
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(provider.Connection);
              
            if (listOfSerialNumbersByLineNum == null) {
                listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            }
            if (listOfReasonsByZoneTypesByLineNum == null) {
                listOfReasonsByZoneTypesByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            }

            // Seeds the map from lines already on the document, keyed as
            // BaseType|BaseEntry|BaseLine|ItemCode and keeping the first line for a repeated key.
            // Seeded keys are always in base-reference form, so an entry with a GroupingKey can
            // match only a line registered under its GroupingKey form in this same map.
            if (groupedLines == null) {
                groupedLines = new TordeniaDictionary<string, S>();
                foreach (S groupedLine in bo.Lines) {
                    string groupingKey = string.Join("|", groupedLine.BaseType, groupedLine.BaseEntry, groupedLine.BaseLine, groupedLine.ItemCode);
                    if (!groupedLines.ContainsKey(groupingKey)) {
                        groupedLines.Add(groupingKey, groupedLine);        
                    }
                }
            }
            S line;
            string key;

            // A non-empty GroupingKey takes priority over the base reference: GroupingKey G1 with
            // item A gives GroupingKey|G1|A. Otherwise a missing BaseEntry or BaseLine is written
            // as 0, so entry 100 with no base line and item A gives <BaseType>|100|0|A.
            if (!String.IsNullOrEmpty(lineInfo.GroupingKey))
            {
                key = string.Join("|", "GroupingKey", lineInfo.GroupingKey, lineInfo.ItemCode);
            } else 
            { 
                key = string.Join("|", lineInfo.BaseType,
                                       lineInfo.BaseEntry.HasValue ? lineInfo.BaseEntry.ToString() : "0",
                                       lineInfo.BaseLine.HasValue ? lineInfo.BaseLine.ToString() : "0",
                                       lineInfo.ItemCode);
            }

            // Looks up item details in the cache first and fetches them only on a miss. An item
            // that is not found stays null and is not cached, so it is fetched again on the next
            // call. A null itemInfo skips batches, VAT, UoM, the pipe-joined user columns and
            // serial numbers for this entry.
            TordeniaItemInfo itemInfo = null;
            itemInfosCache?.TryGetValue(lineInfo.ItemCode,out itemInfo);
            if (itemInfo == null) {
                itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(lineInfo.ItemCode);
                if (itemInfo != null) {
                    itemInfosCache?.Add(lineInfo.ItemCode,itemInfo);
                }
            }
            // Reuses the keyed line unless all of these hold: noGrouping is true, GroupingKey is
            // empty, the base type is Undefined, and the item is not a known logistic carrier.
            // With noGrouping true, two entries of a plain item with no base document each get
            // their own line, while two entries of a logistic carrier share one.
            if (groupedLines.ContainsKey(key) && (!String.IsNullOrEmpty(lineInfo.GroupingKey) ||  !noGrouping || (long)lineInfo.BaseType != (int)StockTransferBaseDoc.Undefined || ((long)lineInfo.BaseType == (int)StockTransferBaseDoc.Undefined && itemInfo!=null && itemInfo.IsLogisticCarrier))) {
                line = groupedLines[key];
            } else {
                // The new line is appended through the provider, and only its base type, entry and
                // line are set here. Item and other fields are filled further down for both new
                // and reused lines.
                line = provider.GetNewAddedDocumentLine(bo);
                line.BaseType = lineInfo.BaseType;
                if (lineInfo.BaseEntry.HasValue) {
                    line.BaseEntry = lineInfo.BaseEntry.Value;
                }
                if (lineInfo.BaseLine.HasValue) {
                    line.BaseLine = lineInfo.BaseLine.Value;
                }

                // The guard matters when the key exists but grouping was refused. The map keeps
                // pointing at the earlier line, and the new line is not registered under the key.
                if (!groupedLines.ContainsKey(key)) {
                    groupedLines.Add(key, line);
                }
            }

            //workaround SAP B1 bug for return documnets: lines created with base document (incoming payment) need to have EnableReturnCost set to false.
            if (bo is TordeniaSalesReturn) {
                // tYES is set only for entries without a BaseEntry, and only when the start-up
                // setting is on. The check at the end of this method reads this value again.
                StartUpValues startUpVals = StartUpValues.GetStartUpValues(provider.Connection);
                if (startUpVals.SetEnableReturnCostForReturnLines && !lineInfo.BaseEntry.HasValue) {
                    line.SboObject.EnableReturnCost = SAPbobsCOM.BoYesNoEnum.tYES;
                }
            }

            // Two quantity modes. With a QuantityPerUom other than 1, Quantity grows by
            // InventoryQuantity divided by it, and InventoryQuantity grows by the rounded
            // inventory amount. For example, 24 inventory units at 12 per unit add 2 to Quantity
            // and 24 to InventoryQuantity. With exactly 1, only Quantity grows, by the entry's
            // rounded Quantity.
            if (lineInfo.QuantityPerUom!= 1) {
                line.Quantity += lineInfo.InventoryQuantity / lineInfo.QuantityPerUom;
                line.InventoryQuantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
            } else {
                line.Quantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.Quantity);
            }

            if (lineInfo.QuantityUom2.HasValue) {
                line["U_TORDENIA_QTY2"] = Convert.ToDouble(line["U_TORDENIA_QTY2"]) + lineInfo.QuantityUom2;
            }

            // Uom2 and the shipping method are overwritten by each entry, not accumulated.
            if(!string.IsNullOrEmpty(lineInfo.Uom2)) {
                line["U_TORDENIA_UOM2"] = lineInfo.Uom2;
            }
            if (lineInfo.TrnsCode.HasValue) {
                line.ShippingMethod = lineInfo.TrnsCode.Value;
            }
            // For the quick stock transfer base type, ItemCode and description are left as they
            // already are on the line.
            if ((long)StockTransferBaseDoc.QuickStockTransfer != (long)lineInfo.BaseType) {
                line.ItemCode = lineInfo.ItemCode;
                if (lineInfo.ItemDescription != null) {
                    line.ItemDescription = lineInfo.ItemDescription;
                }
            }
            // An empty warehouse or account code leaves the current value, so a merged line keeps
            // the last non-empty value.
            if (!string.IsNullOrEmpty(lineInfo.WarehouseCode)) {
                line.WarehouseCode = lineInfo.WarehouseCode;
            }
            if (!string.IsNullOrEmpty(lineInfo.AccountCode)) {
                line.AccountCode = lineInfo.AccountCode;
            }
            if (lineInfo.UnitPrice.HasValue) {
                line.UnitPrice = lineInfo.UnitPrice.Value;
            }

            if (lineInfo.Rate.HasValue) {
                line.Rate = lineInfo.Rate.Value;
            }
            // The Tordenia base reference is written as a chain: the entry is written only
            // together with a type, and the line only together with an entry.
            if (!string.IsNullOrEmpty(lineInfo.TordeniaBaseType)) {
                line["U_TORDENIA_BATY"] = lineInfo.TordeniaBaseType;
                if (lineInfo.TordeniaBaseEntry.HasValue) {
                    line["U_TORDENIA_BAEN"] = lineInfo.TordeniaBaseEntry.Value;
                    if (lineInfo.TordeniaBaseLine.HasValue) {
                        line["U_TORDENIA_BALI"] = lineInfo.TordeniaBaseLine.Value;
                    }
                }
            }

            // Reason fields go to user columns and are replaced, not appended, when entries merge
            // into one line.
            if (lineInfo.ReasonInfo != null) {
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonCode)) {
                    line["U_TORDENIA_RSNC"] = lineInfo.ReasonInfo.ReasonCode;
                }
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonFreeText)) {
                    line["U_TORDENIA_UFTX"] = lineInfo.ReasonInfo.ReasonFreeText;
                }
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonLocationCode)) {
                    line["U_TORDENIA_RLCO"] = lineInfo.ReasonInfo.ReasonLocationCode;
                }
            }

            if (itemInfo != null) {
                // Existing batches on the line are matched by number, ignoring case, and a match
                // adds this entry's rounded inventory quantity. Without a match, a batch is added
                // only for a positive inventory quantity, so zero or negative entries create no
                // batch.
                if (itemInfo.HasBatchnumber) {
                    bool found = false;
                    foreach (SboBatchNumber batchNumber in line.BatchNumbers) {
                        if (string.Compare(batchNumber.BatchNumber, lineInfo.BatchNumber1, StringComparison.OrdinalIgnoreCase) == 0) {
                            batchNumber.Quantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                            found = true;
                            break;
                        }
                    }
                    if (!found && lineInfo.InventoryQuantity > 0) {
                        SboBatchNumber batchNumber = provider.GetNewAddedBatchNumber(line);
                        batchNumber.BatchNumber = lineInfo.BatchNumber1;
                        // The best-before date, which may be null, is copied only for items that
                        // track it.
                        if (itemInfo.HasBestBeforeDate) {
                            batchNumber.BestBeforeDate = lineInfo.BestBeforeDate;
                        }
                        batchNumber.Quantity = TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                    }
                }
                //load VatInformation for Logistic Carrier items
                if (itemInfo.IsLogisticCarrier && itemInfo.IsReturnableItem && (long)StockTransferBaseDoc.Undefined == (long)lineInfo.BaseType) {
                    if (bo is TordeniaPurchaseDeliveryNote || bo is TordeniaPurchaseReturn) {
                        DataTable dt = itemAllConnectionsProvider.GetVatInfo(lineInfo.ItemCode);
                        if (dt.Rows.Count > 0) {
                            line.VatGroup = Convert.ToString(dt.Rows[0]["VatGroupPu"]);
                        }
                    } else if (bo is TordeniaSalesDeliveryNote || bo is TordeniaSalesReturn) {
                        DataTable dt = itemAllConnectionsProvider.GetVatInfo(lineInfo.ItemCode);
                        if (dt.Rows.Count > 0) {
                            line.VatGroup = Convert.ToString(dt.Rows[0]["VatGourpSa"]);
                        }
                    }
                }

                // UoM is set only for items whose UomGroupEntry is not -1 and for entries without
                // a base document. Purchase documents use the entry's Uom, or fall back to the
                // inventory UoM and copy the accumulated InventoryQuantity into Quantity. Sales
                // returns fall back to the inventory UoM only when the item has no sales UoM.
                // Other document types are left untouched.
                if ((int)StockTransferBaseDoc.Undefined == (long)lineInfo.BaseType && itemInfo.UomGroupEntry != -1) {
                    if (bo is TordeniaPurchaseDeliveryNote || bo is TordeniaPurchaseReturn) {
                        SboUomProvider uomProvider = new SboUomProvider(provider.SboConnection);
                        if (!string.IsNullOrEmpty(lineInfo.Uom)) {
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(lineInfo.Uom);
                        } else {
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(itemInfo.InventoryUom);
                            line.Quantity = line.InventoryQuantity;
                        }

                    } else if (bo is TordeniaSalesReturn) {
                        if (string.IsNullOrEmpty(itemInfo.SalesUom)) {
                            SboUomProvider uomProvider = new SboUomProvider(provider.SboConnection);
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(itemInfo.InventoryUom);
                            line.Quantity = line.InventoryQuantity;
                        }
                    }
                }


                // Appends this entry's details to the pipe-joined user columns of the line, so a
                // merged line holds one segment per entry.
                AddDocumentLineInfoSpecialValuesToBOLine(line, lineInfo, itemInfo, provider.Connection.DbCultureInfo);
                // Serial numbers are collected under the line's LineNum. A serial already recorded
                // for this line is skipped. Only newly recorded serials create an SAP serial
                // entry, and only for items with SAP serial numbers.
                if (lineInfo.ListOfSerialNumbers != null && lineInfo.ListOfSerialNumbers.Count > 0) {
                    TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers;
                    if (!listOfSerialNumbersByLineNum.TryGetValue(line.LineNum, out listOfSerialNumbers)) {
                        listOfSerialNumbersByLineNum.Add(line.LineNum, listOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>());
                    }
                    foreach (KeyValuePair<string, SerialNumberDetails> kp in lineInfo.ListOfSerialNumbers) {
                        if (!listOfSerialNumbers.ContainsKey(kp.Key)) {
                            listOfSerialNumbers.Add(kp.Key, kp.Value);
                            if (itemInfo.HasSAPSerialNumber) {
                                SboSerialNumber serial = provider.GetNewAddedSerialNumber(line);
                                serial.InternalSerialNumber = kp.Key;
                            }
                        }
                    }
                }
            }

            // Reasons are stored by line number and then by zone type. A ReasonInfo already in the
            // zone's collection, by Contains, is not added again. This step runs even when
            // itemInfo is null.
            if (lineInfo.ListOfReasonsByZoneTypes != null && lineInfo.ListOfReasonsByZoneTypes.Count > 0) {
                TordeniaDictionary<string, Collection<ReasonInfo>> listOfReasonsByZoneTypes;
                if (!listOfReasonsByZoneTypesByLineNum.TryGetValue(line.LineNum, out listOfReasonsByZoneTypes)) {
                    listOfReasonsByZoneTypesByLineNum.Add(line.LineNum, listOfReasonsByZoneTypes = new TordeniaDictionary<string, Collection<ReasonInfo>>());
                }
                foreach (KeyValuePair<string, ReasonInfo> kp in lineInfo.ListOfReasonsByZoneTypes) {
                    Collection<ReasonInfo> listOfReasons;
                    if (!listOfReasonsByZoneTypes.TryGetValue(kp.Key, out listOfReasons)) {
                        listOfReasonsByZoneTypes.Add(kp.Key, listOfReasons = new Collection<ReasonInfo>());
                    }
                    if (!listOfReasons.Contains(kp.Value)) {
                        listOfReasons.Add(kp.Value);
                    }
                }
            }

            // Usage is copied as text on live lines. The row converter parses it as a whole number
            // instead.
            if (!string.IsNullOrEmpty(lineInfo.Usage)) {
                line.Usage = lineInfo.Usage;
            }

            //workaround SAP B1 bug for return documnets: line created with base document (incoming payment) need to have EnableReturnCost set to false.
            if (typeof(T) == typeof(TordeniaSalesReturn) && line.SboObject.EnableReturnCost == SAPbobsCOM.BoYesNoEnum.tYES) {
                line.SboObject.EnableReturnCost = SAPbobsCOM.BoYesNoEnum.tNO;
            }
            // The returned line may be one reused from earlier entries, so callers must not assume
            // it is new.
            return line;
        }

        /// <summary>
        /// Row-based variant with noGrouping false, so any entry whose key is already in
        /// groupedLines merges into that row.
        /// </summary>
        public static TordeniaBOMBODocumentLinesRow AddDocumentLineInfoToBOMBO(DocumentLineInfo lineInfo, int boType, List<TordeniaBOMBODocumentLinesRow> boLines, List<TordeniaBOMBODocumentBatchNumbersRow> batchNumbers, List<TordeniaBOMBODocumentSerialNumbersRow> serialNumbers, TordeniaDbConnection connection, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum, ref TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> groupedLines) {
            return AddDocumentLineInfoToBOMBO(lineInfo, boType, boLines, batchNumbers, serialNumbers, connection, itemInfosCache,
                ref listOfSerialNumbersByLineNum, ref listOfReasonsByZoneTypesByLineNum, ref groupedLines, false);
        }

        /// <summary>
        /// Adds one DocumentLineInfo to in-memory row lists instead of a live document. New line
        /// rows get LineNum equal to the list count, and batch and serial rows point back to their
        /// line through BaseLineNumber. Null lists, cache and dictionaries are replaced with new
        /// objects. Only the ref dictionaries and grouping map reach the caller; lists created here
        /// do not.
        /// </summary>
        public static TordeniaBOMBODocumentLinesRow AddDocumentLineInfoToBOMBO(DocumentLineInfo lineInfo, int boType, List<TordeniaBOMBODocumentLinesRow> boLines, List<TordeniaBOMBODocumentBatchNumbersRow> batchNumbers, List<TordeniaBOMBODocumentSerialNumbersRow> serialNumbers, TordeniaDbConnection connection, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum, ref TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> groupedLines, bool noGrouping) {
            // A null boLines gives a local list that the caller never sees, so the caller must
            // pass its real list to keep the added rows. The same holds for the batch and serial
            // lists.
            if (boLines == null) {
                boLines = new List<TordeniaBOMBODocumentLinesRow>();
            }
            if (batchNumbers == null) {
                batchNumbers = new List<TordeniaBOMBODocumentBatchNumbersRow>();
            }

            if (serialNumbers == null) {
                serialNumbers = new List<TordeniaBOMBODocumentSerialNumbersRow>();
            }
            if (itemInfosCache == null) {
                itemInfosCache = new TordeniaDictionary<string, TordeniaItemInfo>();
            }
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(connection);
              
            if (listOfSerialNumbersByLineNum == null) {
                listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            }
            if (listOfReasonsByZoneTypesByLineNum == null) {
                listOfReasonsByZoneTypesByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            }

            // Seeding works as in the live-object path, but is taken from the row list. It is
            // skipped when the caller passes an empty map.
            if (groupedLines == null) {
                groupedLines = new TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow>();
                foreach (TordeniaBOMBODocumentLinesRow groupedLine in boLines) {
                    string groupingKey = string.Join("|", groupedLine.BaseType, groupedLine.BaseEntry, groupedLine.BaseLine, groupedLine.ItemCode);
                    if (!groupedLines.ContainsKey(groupingKey)) {
                        groupedLines.Add(groupingKey, groupedLine);
                    }
                }
            }
            TordeniaBOMBODocumentLinesRow line;
            string key;

            if (!String.IsNullOrEmpty(lineInfo.GroupingKey))
            {
                key = string.Join("|", "GroupingKey", lineInfo.GroupingKey, lineInfo.ItemCode);
            } else 
            { 
                key = string.Join("|", lineInfo.BaseType,
                                       lineInfo.BaseEntry.HasValue ? lineInfo.BaseEntry.ToString() : "0",
                                       lineInfo.BaseLine.HasValue ? lineInfo.BaseLine.ToString() : "0",
                                       lineInfo.ItemCode);
            }

            TordeniaItemInfo itemInfo = null;
            itemInfosCache?.TryGetValue(lineInfo.ItemCode, out itemInfo);
            if (itemInfo == null)
            {
                itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(lineInfo.ItemCode);
                if (itemInfo != null)
                {
                    itemInfosCache?.Add(lineInfo.ItemCode, itemInfo);
                }
            }

            // Same decision as in the live-object path, only grouped differently. A row is reused
            // unless noGrouping is true, GroupingKey is empty, the base type is Undefined and the
            // item is not a logistic carrier.
            if (groupedLines.ContainsKey(key) && (!String.IsNullOrEmpty(lineInfo.GroupingKey) ||
                ( !noGrouping || (long)lineInfo.BaseType != (int)StockTransferBaseDoc.Undefined ) ||
                ((long)lineInfo.BaseType == (int)StockTransferBaseDoc.Undefined && itemInfo != null && itemInfo.IsLogisticCarrier)))
            {
                line = groupedLines[key];
            } else {
                // LineNum is the list count before the add, so rows are numbered 0, 1, 2 in order;
                // with three rows present the new one gets 3. Batch, serial, reason and
                // serial-dictionary entries all rely on this number.
                line = new TordeniaBOMBODocumentLinesRow();
                line.LineNum = boLines.Count;
                if ((long) StockTransferBaseDoc.QuickStockTransfer != (long)lineInfo.BaseType) {
                    line.ItemCode = lineInfo.ItemCode;
                    line.ItemDescription = lineInfo.ItemDescription;
                }
                line.WarehouseCode =lineInfo.WarehouseCode;
                // The nullable flag is stored as Y or N. When it is null, the column stays unset.
                if (lineInfo.AllowMultipleBatches != null) {
                    line.U_TORDENIA_AMBA = (lineInfo.AllowMultipleBatches.Value) ?"Y": "N";
                }
                
                line.BaseType = (int)lineInfo.BaseType;
                if (lineInfo.BaseEntry.HasValue) {
                    line.BaseEntry = (long)lineInfo.BaseEntry.Value;
                }
                if (lineInfo.BaseLine.HasValue) {
                    line.BaseLine = (long)lineInfo.BaseLine.Value;
                }
                boLines.Add(line);

                // Registered only if the key is absent, so a refused merge leaves the map pointing
                // at the first row with that key.
                if (!groupedLines.ContainsKey(key))
                {
                    groupedLines.Add(key, line);
                }               
            }

            //workaround SAP B1 bug for return documnets: incoming payment need to have EnableReturnCost set to false.
            //lines created with return from delivery note have to have all properties set from original DN regardless of this setting.
            if (boType == (int)SboBODocument.SalesReturn) {
                // Unlike the live path, the flag is stored on the row as the enum's name in text.
                StartUpValues startUpVals = StartUpValues.GetStartUpValues(connection);
                if (startUpVals.SetEnableReturnCostForReturnLines && !lineInfo.BaseEntry.HasValue) {
                    line.EnableReturnCost = SAPbobsCOM.BoYesNoEnum.tYES.ToString();
                }
            }

            // Same two quantity modes as in the live path, plus a rounding step for fractional
            // units.
            if (lineInfo.QuantityPerUom!= 1) {
                line.Quantity += lineInfo.InventoryQuantity / lineInfo.QuantityPerUom;
                if (lineInfo.QuantityPerUom < 1 && itemInfo != null && itemInfo.UomDecimals > 0) {
                    // When one unit holds less than one inventory unit, the decimal count is
                    // reduced by the digits that 1/QuantityPerUom needs. For example,
                    // QuantityPerUom 0.25 with UomDecimals 6 gives ceil(log10 4) = 1, so Quantity
                    // is rounded to 5 decimals. Math.Min keeps the decimal count from dropping
                    // below zero.
                    line.Quantity = Math.Round(line.Quantity, itemInfo.UomDecimals -Math.Min(itemInfo.UomDecimals,(int)Math.Ceiling(Math.Log10(1.0/lineInfo.QuantityPerUom))));
                }
                line.InventoryQuantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo,lineInfo.InventoryQuantity);
            } else {
                line.Quantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo,lineInfo.Quantity);
            }

            // The quantity-2 value is added to the row's running total, so merged entries sum it.
            if (lineInfo.QuantityUom2.HasValue) {
                line.U_TORDENIA_QTY2 += lineInfo.QuantityUom2.Value;
            }

            //this needed only when creating returns from delivery note
            if (lineInfo.Uom2 != null) {
                // Only null is skipped here, so an empty string does replace the current value.
                line.U_TORDENIA_UOM2 =lineInfo.Uom2;
            }
            if ((long)StockTransferBaseDoc.QuickStockTransfer != (long)lineInfo.BaseType) {
                line.ItemCode = lineInfo.ItemCode;
                if (lineInfo.ItemDescription != null) {
                    line.ItemDescription = lineInfo.ItemDescription;
                }
            }
            // WarehouseCode is always overwritten, even with null, so the last merged entry
            // decides it.
            line.WarehouseCode = lineInfo.WarehouseCode;
            if (!string.IsNullOrEmpty(lineInfo.AccountCode)) {
                line.AccountCode = lineInfo.AccountCode;
            }
            if (lineInfo.UnitPrice.HasValue) {
                line.UnitPrice = lineInfo.UnitPrice.Value;
            }

            if (lineInfo.Rate.HasValue) {
                line.Rate = lineInfo.Rate.Value;
            }
            // Production run, production batch and waste flag are set only in the row form; the
            // live-object path does not touch them.
            if (lineInfo.ProductionRun.HasValue) {
                line.ProductionRun = (long)lineInfo.ProductionRun.Value;
            }
            if (lineInfo.ProductionBatch.HasValue) {
                line.ProductionBatch = (long)lineInfo.ProductionBatch.Value;
            }
            // The waste flag is stored as Y or N. When it is null, the row keeps its value.
            if (lineInfo.IsWaste != null) {
                line.IsWaste = (lineInfo.IsWaste.Value) ? "Y" : "N";
            }
            if (lineInfo.TrnsCode.HasValue) {
                line.ShippingMethod = (long)lineInfo.TrnsCode.Value;
            }
            if (!string.IsNullOrEmpty(lineInfo.TordeniaBaseType)) {
                line.U_TORDENIA_BATY = lineInfo.TordeniaBaseType;
                if (lineInfo.TordeniaBaseEntry.HasValue) {
                    line.U_TORDENIA_BAEN = (long)lineInfo.TordeniaBaseEntry.Value;
                    if (lineInfo.TordeniaBaseLine.HasValue) {
                        line.U_TORDENIA_BALI = (long)lineInfo.TordeniaBaseLine.Value;
                    }
                }
            }

            if (lineInfo.ReasonInfo != null) {
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonCode)) {
                    line.U_TORDENIA_RSNC = lineInfo.ReasonInfo.ReasonCode;
                }
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonFreeText)) {
                    line.U_TORDENIA_UFTX = lineInfo.ReasonInfo.ReasonFreeText;
                }
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonLocationCode)) {
                    line.U_TORDENIA_RLCO = lineInfo.ReasonInfo.ReasonLocationCode;
                }
            }

            if (itemInfo != null) {
                // Batch rows are shared across all lines, so a match needs both the batch number,
                // compared ignoring case, and this row's LineNum.
                if (itemInfo.HasBatchnumber) {
                    bool found = false;
                    foreach (TordeniaBOMBODocumentBatchNumbersRow batchNumber in batchNumbers) {
                        if (string.Compare(batchNumber.BatchNumber, lineInfo.BatchNumber1, StringComparison.OrdinalIgnoreCase) == 0 && batchNumber.BaseLineNumber == line.LineNum) {
                            batchNumber.Quantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                            found = true;
                            break;
                        }
                    }
                    if (!found && lineInfo.InventoryQuantity > 0) {
                        TordeniaBOMBODocumentBatchNumbersRow batchNumber = new TordeniaBOMBODocumentBatchNumbersRow();
                        batchNumber.BatchNumber = lineInfo.BatchNumber1;
                        batchNumber.BaseLineNumber = line.LineNum;
                        // The entry's version is stored on the batch and, if the row has none yet,
                        // on the row too. The first entry that carries a version decides the row's
                        // value.
                        batchNumber.U_beas_ver = lineInfo.BeasItemVersion;
                        if (!string.IsNullOrEmpty(lineInfo.BeasItemVersion) && string.IsNullOrEmpty(line.U_beas_ver)) {
                            line.U_beas_ver = lineInfo.BeasItemVersion;
                        }
                        // A missing best-before date is only logged. The batch row is still added,
                        // without an expiry date.
                        if (itemInfo.HasBestBeforeDate) {
                            if (!lineInfo.BestBeforeDate.HasValue) {
                                s_log.Warn($"BestBeforeDate is empty for line: {lineInfo.LineNum} ItemCode: {lineInfo.ItemCode}");
                            } else {
                                // Expiry is written as yyyyMMdd text, the same layout
                                // ConvertBoLineToDocumentLineInfo reads back from the best-before
                                // column.
                                batchNumber.ExpiryDate = lineInfo.BestBeforeDate.Value.ToString("yyyyMMdd");
                            }
                        }
                        batchNumber.Quantity = TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                        batchNumbers.Add(batchNumber);
                    }
                }
                //load VatInformation for Logistic Carrier items
                if (itemInfo.IsLogisticCarrier && itemInfo.IsReturnableItem && (long)StockTransferBaseDoc.Undefined == (long)lineInfo.BaseType) {
                    if (boType == (int)SboBODocument.PurchaseDeliveryNote || boType == (int)SboBODocument.PurchaseReturn) {
                        DataTable dt = itemAllConnectionsProvider.GetVatInfo(lineInfo.ItemCode);
                        if (dt.Rows.Count > 0) {
                            line.VatGroup = Convert.ToString(dt.Rows[0]["VatGroupPu"]);
                        }
                    } else if (boType == (int)SboBODocument.SalesDeliveryNote || boType == (int)SboBODocument.SalesReturn) {
                        DataTable dt = itemAllConnectionsProvider.GetVatInfo(lineInfo.ItemCode);
                        if (dt.Rows.Count > 0) {
                            line.VatGroup = Convert.ToString(dt.Rows[0]["VatGourpSa"]);
                        }
                    }
                }

                // UoM handling as in the live path, with two differences. The purchase fallback
                // sets Quantity to this entry's InventoryQuantity. Sales returns also switch to
                // the inventory UoM when the entry's Uom equals it.
                if ((int)StockTransferBaseDoc.Undefined == (long)lineInfo.BaseType && itemInfo.UomGroupEntry != -1) {
                    if (boType == (int)SboBODocument.PurchaseDeliveryNote || boType == (int)SboBODocument.PurchaseReturn) {
                        SboUomProvider uomProvider = new SboUomProvider((SboConnection)connection);
                        if(!string.IsNullOrEmpty(lineInfo.Uom)) {
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(lineInfo.Uom);
                        } else {
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(itemInfo.InventoryUom);
                            line.Quantity = lineInfo.InventoryQuantity;
                        }

                    } else if (boType == (int)SboBODocument.SalesReturn) {
                        if (string.IsNullOrEmpty(itemInfo.SalesUom) || lineInfo.Uom == itemInfo.InventoryUom) {
                            SboUomProvider uomProvider = new SboUomProvider((SboConnection)connection);
                            line.UoMEntry = uomProvider.GetUomEntryOfUomCode(itemInfo.InventoryUom);
                            line.Quantity = lineInfo.InventoryQuantity;
                        }
                    }
                }

                // Runs only when item details were found, and passes the database culture used to
                // format numbers into the pipe-joined columns.
                AddDocumentLineInfoSpecialValuesToBOMBOLine(line, lineInfo, itemInfo, connection.DbCultureInfo);
                // Serials are recorded under the row's LineNum, with every key of the entry added
                // to that line's dictionary.
                if (lineInfo.ListOfSerialNumbers != null && lineInfo.ListOfSerialNumbers.Count > 0) {
                    TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers;
                    if (!listOfSerialNumbersByLineNum.TryGetValue((int) line.LineNum, out listOfSerialNumbers)) {
                        listOfSerialNumbersByLineNum.Add((int) line.LineNum, listOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>());
                    }
                    foreach (KeyValuePair<string, SerialNumberDetails> kp in lineInfo.ListOfSerialNumbers) {
                        listOfSerialNumbers.Add(kp.Key, kp.Value);
                    }
                    // For items with SAP serial numbers, one serial row is built per key. Each is
                    // linked by BaseLineNumber and carries the system serial number when present,
                    // plus the entry's version.
                    if (itemInfo.HasSAPSerialNumber) {
                        foreach (string key2 in lineInfo.ListOfSerialNumbers.Keys) {
                            TordeniaBOMBODocumentSerialNumbersRow serial = new TordeniaBOMBODocumentSerialNumbersRow();
                            serial.BaseLineNumber = line.LineNum;
                            serial.InternalSerialNumber = key2;
                            serial.U_beas_ver = lineInfo.BeasItemVersion;
                            if (lineInfo.ListOfSerialNumbers[key2].SystemSerialNumber.HasValue) {
                                serial.SystemSerialNumber = (long)lineInfo.ListOfSerialNumbers[key2].SystemSerialNumber.Value;
                            }
                            if (!string.IsNullOrEmpty(lineInfo.BeasItemVersion) && string.IsNullOrEmpty(line.U_beas_ver)) {
                                line.U_beas_ver = lineInfo.BeasItemVersion;
                            }
                            serialNumbers.Add(serial);
                        }
                    }
                }
            }

            // Reasons are recorded for every entry, even when item details were not found.
            AddReasonsByZoneTypes(lineInfo, (int)line.LineNum, listOfReasonsByZoneTypesByLineNum);

            // Usage must parse as a whole number. Any other text is ignored and the row keeps its
            // value.
            if (!string.IsNullOrEmpty(lineInfo.Usage)) {
                long result;
                if (long.TryParse(lineInfo.Usage, out result)){ 
                    line.Usage = result;
                } 
            }
            
            //workaround SAP B1 bug for return documnets: line created with incoming payment need to have EnableReturnCost set to false
            //lines created with return from delivery note have to have all properties set from original DN regardless of this setting.
            if (boType == (int)SboBODocument.SalesReturn) {
                // Applies to every sales-return row after all other steps, so the row leaves this
                // method with EnableReturnCost holding the tNO name.
                line.EnableReturnCost = SAPbobsCOM.BoYesNoEnum.tNO.ToString();
            }

            return line;
        }

        /// <summary>
        /// Writes the entry's per-entry details into the line's user columns as pipe-joined lists,
        /// one segment per entry merged into the line. The logistic-carrier flag is simply
        /// replaced. ConvertBoLineToDocumentLineInfo reads these columns back and needs its checked
        /// columns to hold the same number of segments.
        /// </summary>
        public static void AddDocumentLineInfoSpecialValuesToBOLine(SboDocumentLine line, DocumentLineInfo lineInfo, TordeniaItemInfo itemInfo, CultureInfo dbCultureInfo) {
            SboBooleanConvertor convertor = new SboBooleanConvertor();
            // The carrier flag is overwritten by each entry, so a merged line shows the last
            // entry's value.
            line["U_TORDENIA_ISLC"] = convertor.ConvertBOPropertyToColumn(lineInfo.IsLogisticCarrier);

            string delimiter = "";
            // Whether this is the first entry is decided only from the first segment of
            // U_TORDENIA_QUAN. While that segment is empty, every other column is overwritten rather
            // than appended to. A quantity is always written, so the second call on a line sees a
            // value and starts appending. Example: U_TORDENIA_QUAN "5" plus a new 3 gives "5|3", and
            // U_TORDENIA_BATC "B1" becomes "B1|B2".
            if (line["U_TORDENIA_QUAN"] != null) {
                string[] strSplit = SeparatorDefinition.Split(line["U_TORDENIA_QUAN"]);
                //if there's a value in the parameter then add a delimiter
                if (strSplit.Length > 0 && !string.IsNullOrEmpty(strSplit[0])) {
                    delimiter = '|'.ToString();
                }
            }
            bool firstSplitEntry = string.IsNullOrEmpty(delimiter);
            //Adding the value to the end saparated by a | in case the table was multiline

            string strParam;
            
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BBDT"] as string;
            // A null date still writes an empty segment, so every column keeps the same segment
            // count as the quantity column.
            line["U_TORDENIA_BBDT"] =  strParam + delimiter + (lineInfo.BestBeforeDate != null ? lineInfo.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_QYSC"] as string;
            line["U_TORDENIA_QYSC"] =  strParam + delimiter + lineInfo.QualityStatusCode;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BATC"] as string;
            line["U_TORDENIA_BATC"] = strParam + delimiter + lineInfo.BatchNumber1;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BAT2"] as string;
            line["U_TORDENIA_BAT2"] = strParam + delimiter + lineInfo.BatchNumber2;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_LUID"] as string;
            line["U_TORDENIA_LUID"] =strParam + delimiter + (lineInfo.LogisticUnitIdentKey != null ? lineInfo.LogisticUnitIdentKey.Value.ToString() : "");
            strParam = line["U_TORDENIA_SSCC"] as string;
            line["U_TORDENIA_SSCC"] = strParam + delimiter + lineInfo.SSCC;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_LOCO"] as string;
            line["U_TORDENIA_LOCO"] = strParam + delimiter + lineInfo.StorageLocationCode;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_QUAN"] as string;
            // The quantity is rounded to the item's UoM decimals, or to 6 when item details are
            // missing, and formatted with the database culture.
            line["U_TORDENIA_QUAN"] =  strParam + delimiter + FormattingHelper.RoundSAPDecimal(lineInfo.InventoryQuantity, itemInfo?.UomDecimals ?? 6).ToString(dbCultureInfo);
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_PQY2"] as string;
            line["U_TORDENIA_PQY2"] = strParam + delimiter + (lineInfo.QuantityUom2 != null ? lineInfo.QuantityUom2.Value.ToString(dbCultureInfo) : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_MLUI"] as string;
            line["U_TORDENIA_MLUI"] = strParam + delimiter + (lineInfo.MasterLUID != null ? lineInfo.MasterLUID.Value.ToString() : "");
        }
        
        /// <summary>
        /// Splits the pipe-joined user columns of a line back into one DocumentLineInfo per
        /// segment. Line-wide values such as base reference, item, warehouse, UoM and reason are
        /// copied into each one. Returns an empty collection when the checked columns disagree on
        /// segment count.
        /// </summary>
        public static Collection<DocumentLineInfo> ConvertBoLineToDocumentLineInfo<S>(S line) where S : SboDocumentLine, new() {
            Collection<DocumentLineInfo> lineInfoCollection = new Collection<DocumentLineInfo>();
           
            string[] strBestBeforeDate= SeparatorDefinition.Split(line["U_TORDENIA_BBDT"]);
            string[] strQualityStatusCode = SeparatorDefinition.Split(line["U_TORDENIA_QYSC"]);
            string[] strBatchNumber1 = SeparatorDefinition.Split(line["U_TORDENIA_BATC"]);
            string[] strBatchNumber2 = SeparatorDefinition.Split(line["U_TORDENIA_BAT2"]);
            string[] strLogisticUnitIdentKey = SeparatorDefinition.Split(line["U_TORDENIA_LUID"]);
            string[] strSSCCCode = SeparatorDefinition.Split(line["U_TORDENIA_SSCC"]);
            string[] strStorageLocationCode = SeparatorDefinition.Split(line["U_TORDENIA_LOCO"]);
            string[] strQuantity = SeparatorDefinition.Split(line["U_TORDENIA_QUAN"]);
            string[] strQuantityUom2 = SeparatorDefinition.Split(line["U_TORDENIA_PQY2"]);
            
            // All nine split columns must have the same number of segments. For example, QUAN 5|3
            // with BATC B1 alone gives an empty result. The MLUI and UOM2 columns are not part of
            // this check.
            if (strBestBeforeDate.Length != strQualityStatusCode.Length || strQualityStatusCode.Length != strBatchNumber1.Length || 
                strBatchNumber1.Length !=strBatchNumber2.Length || strBatchNumber2.Length != strLogisticUnitIdentKey.Length || 
                strLogisticUnitIdentKey.Length != strStorageLocationCode.Length || 
                strStorageLocationCode.Length != strQuantity.Length || strQuantity.Length != strQuantityUom2.Length || 
                strQuantityUom2.Length != strBestBeforeDate.Length) {
                return lineInfoCollection;
            }
            //parsing serial array
            for (int i = 0; i < strQuantity.Length; i++) {
                
                // Built once per segment index. QUAN 5|3 with BATC B1|B2 yields two entries, B1
                // with 5 and B2 with 3 inventory units, before division by the units per line
                // unit.
                DocumentLineInfo lineInfo = new DocumentLineInfo();
                lineInfo.BaseEntry = line.BaseEntry;
                lineInfo.BaseLine = line.BaseLine;
                lineInfo.BaseType = line.BaseType;
                if (!string.IsNullOrEmpty(strBatchNumber1[i])) {
                    lineInfo.BatchNumber1 = strBatchNumber1[i];
                }
                if (!string.IsNullOrEmpty(strBatchNumber2[i])) {
                    lineInfo.BatchNumber2 = strBatchNumber2[i];
                }
                if (!string.IsNullOrEmpty(strBestBeforeDate[i])) {
                    // The date must be exactly yyyyMMdd, because ParseExact throws a
                    // FormatException on any other text.
                    lineInfo.BestBeforeDate = DateTime.ParseExact(strBestBeforeDate[i], "yyyyMMdd", null);
                }
                // These are line-wide values: every entry gets the same carrier flag, item, UoM
                // and reason.
                lineInfo.IsLogisticCarrier = "Y".Equals(line["U_TORDENIA_ISLC"]);
                lineInfo.ItemCode = line.ItemCode;
                lineInfo.ItemDescription = line.ItemDescription;
                if (!string.IsNullOrEmpty(strLogisticUnitIdentKey[i])) {
                    lineInfo.LogisticUnitIdentKey = Convert.ToInt32(strLogisticUnitIdentKey[i]);
                }
                lineInfo.SSCC = strSSCCCode[i];
                lineInfo.QualityStatusCode = strQualityStatusCode[i];
                lineInfo.QuantityPerUom = line.QuantityPerUnit;
                // Segments are parsed with the invariant culture and divided by QuantityPerUnit to
                // get line units. For example, 24 at 12 per unit gives Quantity 2 with
                // QuantityPerUom 12.
                lineInfo.Quantity = Convert.ToDouble(strQuantity[i], CultureInfo.InvariantCulture) / line.QuantityPerUnit;
                if (string.IsNullOrEmpty(strQuantityUom2[i])) {
                    lineInfo.QuantityUom2 = null;
                } else {
                    lineInfo.QuantityUom2 = Convert.ToDouble(strQuantityUom2[i], CultureInfo.InvariantCulture);
                }
                lineInfo.Uom = line.UnitsOfMeasurement;
                lineInfo.Uom2 = SboHelper.GetValueCanBeNull(line["U_TORDENIA_UOM2"] as string);
                lineInfo.ReasonInfo.ReasonCode = line["U_TORDENIA_RSNC"] as string;
                lineInfo.ReasonInfo.ReasonFreeText = line["U_TORDENIA_UFTX"] as string;
                lineInfo.StorageLocationCode = strStorageLocationCode[i];
                lineInfo.WarehouseCode = line.WarehouseCode;

                lineInfoCollection.Add(lineInfo);
            }
            return lineInfoCollection;
        }

        /// <summary>
        /// Stock-transfer version. Lines merge only when the entry has a BaseEntry or BaseLine,
        /// with BaseTypeForInv in the key, and the grouping map is rebuilt from bo.Lines on every
        /// call. Entries without a base reference always get a new line. Quantity is added as
        /// given, with no UoM conversion or rounding.
        /// </summary>
        public static S AddDocumentLineInfoToBO<T, S>(DocumentLineInfo lineInfo, T bo, SboStockTransferProvider<T, S> provider,TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum) where T : SboStockTransfer<S> where S : SboStockTransferLine, new() {
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(provider.Connection);

            if (listOfSerialNumbersByLineNum == null) {
                listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            }
            if (listOfReasonsByZoneTypesByLineNum == null) {
                listOfReasonsByZoneTypesByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            }

            // Rebuilt on each call, in the same key order as the key built for the entry below.
            TordeniaDictionary<string, S> groupedLines = new TordeniaDictionary<string, S>();
            foreach (S groupedLine in bo.Lines) {
                string groupingKey = string.Join("|", groupedLine.BaseType, groupedLine.BaseEntry, groupedLine.BaseLine, groupedLine.ItemCode);
                if (!groupedLines.ContainsKey(groupingKey)) {
                    groupedLines.Add(groupingKey, groupedLine);
                }
            }

            S line;
            // Either base value alone is enough to group. The missing one is written as 0 in the
            // key.
            if (lineInfo.BaseEntry !=null || lineInfo.BaseLine!=null) { 
                string key = string.Join("|", lineInfo.BaseTypeForInv,
                                            lineInfo.BaseEntry.HasValue ? lineInfo.BaseEntry.ToString() : "0",
                                            lineInfo.BaseLine.HasValue ? lineInfo.BaseLine.ToString() : "0",
                                            lineInfo.ItemCode);
                if (groupedLines.ContainsKey(key)) {
                    line = groupedLines[key];
                } else {
                    line = provider.GetNewAddedStockTransferLine(bo);
                    line.BaseType = lineInfo.BaseTypeForInv; 
                    if (lineInfo.BaseEntry.HasValue) {
                        line.BaseEntry = lineInfo.BaseEntry.Value;
                    }
                    if (lineInfo.BaseLine.HasValue) {
                        line.BaseLine = lineInfo.BaseLine.Value;
                    }
                    groupedLines.Add(key, line);
                }

                 
            } else { 
                line = provider.GetNewAddedStockTransferLine(bo);
            }

            // Added as given, so merged entries sum their Quantity. There is no rounding or
            // per-unit conversion here.
            line.Quantity += lineInfo.Quantity;
            if (lineInfo.QuantityUom2.HasValue) {
                line["U_TORDENIA_QTY2"] = Convert.ToDouble(line["U_TORDENIA_QTY2"]) + lineInfo.QuantityUom2;
            }
            if (!string.IsNullOrEmpty(lineInfo.Uom2)) {
                line["U_TORDENIA_UOM2"] = lineInfo.Uom2;
            }
            if ((int)StockTransferBaseDoc.QuickStockTransfer != (long)lineInfo.BaseType) {
                line.ItemCode = lineInfo.ItemCode;
                if (lineInfo.ItemDescription != null) {
                    line.ItemDescription = lineInfo.ItemDescription;
                }
            }
            // Both warehouses are overwritten by each entry, including with null.
            line.Warehouse = lineInfo.WarehouseCode;
            line.FromWarehouse = lineInfo.FromWarehouseCode;
            if (lineInfo.UnitPrice.HasValue) {
                line.UnitPrice = lineInfo.UnitPrice.Value;
            }

            if (lineInfo.Rate.HasValue) {
                line.Rate = lineInfo.Rate.Value;
            }
            if (!string.IsNullOrEmpty(lineInfo.TordeniaBaseType)) {
                line["U_TORDENIA_BATY"] = lineInfo.TordeniaBaseType;
                if (lineInfo.TordeniaBaseEntry.HasValue) {
                    line["U_TORDENIA_BAEN"] = lineInfo.TordeniaBaseEntry.Value;
                    if (lineInfo.TordeniaBaseLine.HasValue) {
                        line["U_TORDENIA_BALI"] = lineInfo.TordeniaBaseLine.Value;
                    }
                }
            }

            if (lineInfo.ReasonInfo != null) {
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonCode)) {
                    line["U_TORDENIA_RSNC"] = lineInfo.ReasonInfo.ReasonCode;
                }
                if (!string.IsNullOrEmpty(lineInfo.ReasonInfo.ReasonFreeText)) {
                    line["U_TORDENIA_UFTX"] = lineInfo.ReasonInfo.ReasonFreeText;
                }
            }

            // Cache-first lookup as in the document path. A fetched item is added to the cache
            // only when it is found.
            TordeniaItemInfo itemInfo = null;
            itemInfosCache?.TryGetValue(lineInfo.ItemCode, out itemInfo);
            if (itemInfo == null) {
                itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(lineInfo.ItemCode);
                
                if (itemInfo != null) {
                    itemInfosCache?.Add(lineInfo.ItemCode, itemInfo);
                }
            }
            // Batch handling as in the document path. A case-insensitive match adds the rounded
            // quantity; otherwise a new batch is created only for a positive inventory quantity.
            if (itemInfo.HasBatchnumber) {
                bool found = false;
                foreach (SboBatchNumber batchNumber in line.BatchNumbers) {
                    if (string.Compare(batchNumber.BatchNumber, lineInfo.BatchNumber1, StringComparison.OrdinalIgnoreCase) == 0) {
                        batchNumber.Quantity += TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                        found = true;
                        break;
                    }
                }
                if (!found && lineInfo.InventoryQuantity > 0) {
                    SboBatchNumber batchNumber = provider.GetNewAddedBatchNumber(line);
                    batchNumber.BatchNumber = lineInfo.BatchNumber1;
                    if (itemInfo.HasBestBeforeDate) {
                        batchNumber.BestBeforeDate = lineInfo.BestBeforeDate;
                    }
                    batchNumber.Quantity = TordeniaItemAllConnectionsProvider.RoundQuantity(itemInfo, lineInfo.InventoryQuantity);
                }
            }

            // Resolves to the stock-transfer overload, which also writes the source quality,
            // source unit and source location columns.
            AddDocumentLineInfoSpecialValuesToBOLine(line, lineInfo, itemInfo, provider.Connection.DbCultureInfo);
            // Serial keys are added to the line's dictionary. For items with SAP serial numbers,
            // each key also becomes a serial entry on the line.
            if (lineInfo.ListOfSerialNumbers != null && lineInfo.ListOfSerialNumbers.Count > 0) {
                TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers;
                if (!listOfSerialNumbersByLineNum.TryGetValue(line.LineNum, out listOfSerialNumbers)) {
                    listOfSerialNumbersByLineNum.Add(line.LineNum, listOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>());
                }
                foreach (KeyValuePair<string, SerialNumberDetails> kp in lineInfo.ListOfSerialNumbers) {
                    listOfSerialNumbers.Add(kp.Key, kp.Value);
                }
                if (itemInfo.HasSAPSerialNumber) {
                    foreach (string key in lineInfo.ListOfSerialNumbers.Keys) {
                        SboSerialNumber serial = provider.GetNewAddedSerialNumber(line);
                        serial.InternalSerialNumber = key;
                    }
                }
            }

            // Reasons by zone type are recorded under the line's LineNum, as in the row path.
            AddReasonsByZoneTypes(lineInfo, line.LineNum, listOfReasonsByZoneTypesByLineNum);
            return line;
        }
        /// <summary>
        /// Stock-transfer writer for the pipe-joined columns. It adds source quality status, source
        /// logistic unit key and source storage location columns alongside the target-side values.
        /// </summary>
        public static void AddDocumentLineInfoSpecialValuesToBOLine(SboStockTransferLine line, DocumentLineInfo lineInfo, TordeniaItemInfo itemInfo, CultureInfo dbCultureInfo) {
            SboBooleanConvertor convertor = new SboBooleanConvertor();
            line["U_TORDENIA_ISLC"] = convertor.ConvertBOPropertyToColumn(lineInfo.IsLogisticCarrier);

            // Same first-entry test as the document writer, based only on the first QUAN segment.
            string delimiter = "";
            if (line["U_TORDENIA_QUAN"] != null) {
                string[] strSplit = SeparatorDefinition.Split(line["U_TORDENIA_QUAN"]);
                //if there's a value in the parameter then add a delimiter
                if (strSplit.Length > 0 && !string.IsNullOrEmpty(strSplit[0])) {
                    delimiter = '|'.ToString();
                }
            }
            bool firstSplitEntry = string.IsNullOrEmpty(delimiter);

            string strParam;
            
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BBDT"] as string;
            line["U_TORDENIA_BBDT"] =  strParam + delimiter + (lineInfo.BestBeforeDate != null ? lineInfo.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_QYSC"] as string;
            line["U_TORDENIA_QYSC"] =  strParam + delimiter + lineInfo.QualityStatusCode;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_SQSC"] as string;
            line["U_TORDENIA_SQSC"] = strParam + delimiter + lineInfo.SourceQualityStatus;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BATC"] as string;
            line["U_TORDENIA_BATC"] = strParam + delimiter + lineInfo.BatchNumber1;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_BAT2"] as string;
            line["U_TORDENIA_BAT2"] = strParam + delimiter + lineInfo.BatchNumber2;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_LUID"] as string;
            line["U_TORDENIA_LUID"] = strParam + delimiter + (lineInfo.LogisticUnitIdentKey != null ? lineInfo.LogisticUnitIdentKey.Value.ToString() : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_SLUI"] as string;
            line["U_TORDENIA_SLUI"] = strParam + delimiter + (lineInfo.SourceLogisticUnitIdentificationKey != null ? lineInfo.SourceLogisticUnitIdentificationKey.Value.ToString() : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_SSCC"] as string;
            line["U_TORDENIA_SSCC"] = strParam + delimiter + lineInfo.SSCC;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_LOCO"] as string;
            line["U_TORDENIA_LOCO"] = strParam + delimiter + lineInfo.StorageLocationCode;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_SLOC"] as string;
            line["U_TORDENIA_SLOC"] = strParam + delimiter + lineInfo.SourceStorageLocationCode;
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_QUAN"] as string;
            // Rounded to the item's UoM decimals, or to 6 without item details, and formatted with
            // the database culture.
            line["U_TORDENIA_QUAN"] =  strParam + delimiter + FormattingHelper.RoundSAPDecimal(lineInfo.InventoryQuantity, itemInfo?.UomDecimals ?? 6).ToString(dbCultureInfo);
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_PQY2"] as string;
            line["U_TORDENIA_PQY2"] = strParam + delimiter + (lineInfo.QuantityUom2 != null ? lineInfo.QuantityUom2.Value.ToString(dbCultureInfo) : "");
            strParam = firstSplitEntry ? "" : line["U_TORDENIA_MLUI"] as string;
            line["U_TORDENIA_MLUI"] = strParam + delimiter + (lineInfo.MasterLUID != null ? lineInfo.MasterLUID.Value.ToString() : "");
        }
    }
}

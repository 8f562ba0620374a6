/*
 * Works out why order lines could not be placed on a pick list proposal, orders the sales lines to
 * process, closes proposals that no longer need picking, and holds small data holders for the rest
 * of the partial class. ShowInfoOfProposalReasons first queries free stock with every filter
 * applied. When that finds nothing, it re-queries with filters dropped one at a time, and the
 * first query that finds rows decides the reason, which SetErrorLine writes into a new result
 * line. GetDocLinesSorted reads a view into rows and reorders them only when the entry assembly
 * name contains "Robot". UsedFreeStock keeps running quantity totals at four key levels, and its
 * reads never return less than zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using FensanixErrors = Fensanix.Foundation.FensanixErrors;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    public partial class PickListProposalHelperPL : SboProvider
    {
        /// <summary>
        /// Static logger for the declaring type, shared by the static members and by the
        /// negative-total warnings in the nested UsedFreeStock class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Insert the batch selection info into dictionary if needed.
        /// </summary>
        private static void CheckProposalInfos_AddBatchAttribute(string code, string value,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
            TordeniaDictionary<string, BatchAttributeInfo> listOfBatchAttributeInfos, TordeniaConvertorProvider convProv)
        {
            // Nothing is added when the code is empty, the value is empty, or the code has no
            // entry in listOfBatchAttributeInfos, so the indexer lookup below cannot miss. Calling
            // again with the same code appends another selection to the same collection, so one
            // code can hold several values.
            if (!string.IsNullOrEmpty(code) && listOfBatchAttributeInfos.ContainsKey(code) && !string.IsNullOrEmpty(value))
            {
                // The first value seen for a code creates that code's collection.
                if (!listOfBatchAttributes.ContainsKey(code))
                {
                    listOfBatchAttributes.Add(code, new Collection<BatchAttributeSelectionInfo>());
                }

                var batchAttrSelInfo = new BatchAttributeSelectionInfo();
                batchAttrSelInfo.Code = code;
                batchAttrSelInfo.StringValueFrom = value;
                batchAttrSelInfo.ConvertorCode = listOfBatchAttributeInfos[code].ConvertorCode;
                // StringValueFrom keeps the raw text, while ValueFrom is converted by the
                // convertor registered for this attribute after ReFormatDateTimeIfNecessary has
                // adjusted the string.
                batchAttrSelInfo.ValueFrom = convProv.GetConvertor(batchAttrSelInfo.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(value, batchAttrSelInfo.ConvertorCode));
                listOfBatchAttributes[code].Add(batchAttrSelInfo);
            }
        }

        /// <summary>
        /// Every input line gets exactly one result line, in input order, because every branch
        /// below adds once and then moves to the next line. The order of the checks decides which
        /// reason wins when more than one could apply.
        /// </summary>
        public List<CheckProposalInfo> ShowInfoOfProposalReasons(List<CheckProposalInfo> propInfos)
        {
            List<CheckProposalInfo> errorLines = new List<CheckProposalInfo>();
            foreach (var propInfo in propInfos)
            {
                // A new result line and reason are made for each input line, so no two results
                // share an object.
                var errorLine = new CheckProposalInfo();
                var reasonInfo = new ReasonInfo();
                // A line counts as already proposed when FullStockStatus is "A" or its whole
                // quantity is on a proposal. For example, Quantity 10 with QuantityOnProposal 10
                // matches; Quantity 0 with 0 fails the "> 0" test and goes on to the stock checks.
                if ((propInfo.FullStockStatus == "A") || (propInfo.Quantity == propInfo.QuantityOnProposal && propInfo.Quantity > 0))
                {
                    errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_ALREADY_ON_PROPOSAL"));
                    continue;
                }

                bool firstItemHasQuantity;
                // Query with every filter in place: the shippable quality statuses, the shelf-life
                // list and the batch attributes.
                using (var freeStock = GetFreeStock(propInfo.QualityStatusesThatCanBeShipped, propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate, propInfo.BatchNumber1, propInfo.LUID, true, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), propInfo.ListOfBatchAttributes, out firstItemHasQuantity))
                {
                    // Rows under the full filters mean some stock exists but the line was still
                    // not covered, which is reported as partial. No rows means the queries below
                    // look for the filter that hid the stock.
                    if (freeStock.RecordCount == 0)
                    {
                        
                        // The shelf-life list is replaced by null and the fixed trailing flags
                        // true, false are used, while the shippable quality statuses are kept.
                        // Rows found here mean shelf life blocked the stock.
                        using (TordeniaGetFreeStockBatchNumberBestBeforeDateView filterByShelfLife = GetFreeStock(propInfo.QualityStatusesThatCanBeShipped, propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate, propInfo.BatchNumber1, propInfo.LUID, false, null, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), propInfo.ListOfBatchAttributes, true, false))
                        {
                            if (filterByShelfLife.RecordCount > 0)
                            {
                                //REASON: SHELFLIFE
                                errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_SHELF_LIFE"));
                                // Leaves this line as soon as a reason is found, so the later
                                // queries run only when the earlier ones came back empty.
                                continue;
                            }
                        }                        

                        // Passes an empty quality-status list instead of the shippable one and
                        // keeps the shelf-life list. This and each later query keep the quality
                        // filter dropped.
                        using (TordeniaGetFreeStockBatchNumberBestBeforeDateView filterByQualityStatus = GetFreeStock(new List<string>(), propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate, propInfo.BatchNumber1, propInfo.LUID, false, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), propInfo.ListOfBatchAttributes, out firstItemHasQuantity))
                        {
                            if (filterByQualityStatus.RecordCount > 0)
                            {
                                //REASON: QUALITYSTATUSCODE
                                errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_QUALITY_STATUS")); 
                                continue;
                            }
                        }                      

                        // Same arguments as the quality-status query, but uses the overload ending
                        // in the flags false, true. Rows found here are reported as a location
                        // that is not allowed.
                        using (TordeniaGetFreeStockBatchNumberBestBeforeDateView filterByLocationAccessTypeCode = GetFreeStock(new List<string>(), propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate, propInfo.BatchNumber1, propInfo.LUID, false, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), propInfo.ListOfBatchAttributes, false, true))
                        {
                            if (filterByLocationAccessTypeCode.RecordCount > 0)
                            {
                                //REASON: LOCATION
                                errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_LOCATION_DISALLOWED"));
                                continue;
                            }
                        }                        

                        // Also passes null batch attributes and keeps the false, true flags. Rows
                        // found only now point to the batch attribute selection. If this query is
                        // empty too, the line is reported as having no free stock.
                        using (TordeniaGetFreeStockBatchNumberBestBeforeDateView filterByBatchAttributes = GetFreeStock(new List<string>(), propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate, propInfo.BatchNumber1, propInfo.LUID, false, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), null, false, true))
                        {
                            if (filterByBatchAttributes.RecordCount > 0)
                            {
                                //REASON: BATCHATTRIBUTE
                                errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_BATCH_ATTRIBUTES")); 
                                continue;
                            }
                        }

                        //REASON: NOT_ENOUGH_STOCK
                        errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_NO_FREE_STOCK"));
                    }
                    else
                    {
                        //REASON: PARTIAL
                        errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_PARTIAL_NOT_ALLOWED"));  
                    }
                }
            }
            return errorLines;
        }

        /// <summary>
        /// Fills the given errorLine with the identifying and quantity fields of propInfo, attaches
        /// reasonInfo, and returns that same errorLine instead of a copy. When no free text is
        /// given, ReasonFreeText falls back to the reason code.
        /// </summary>
        private static CheckProposalInfo SetErrorLine(CheckProposalInfo propInfo, CheckProposalInfo errorLine, ReasonInfo reasonInfo, string reasonCode, string reasonFreeText = null)
        {
            reasonInfo.ReasonCode = reasonCode;
            reasonInfo.ReasonFreeText = reasonFreeText ?? reasonCode;

            errorLine.DocEntry = propInfo.DocEntry;
            errorLine.LineNum = propInfo.LineNum;
            errorLine.BaseType = propInfo.BaseType;
            errorLine.ObjectType = propInfo.ObjectType;
            errorLine.ItemCode = propInfo.ItemCode;
            errorLine.Quantity = propInfo.Quantity;
            errorLine.QuantityOnProposal = propInfo.QuantityOnProposal;
            errorLine.VisOrder = propInfo.VisOrder;
            errorLine.ReasonInfo = reasonInfo;

            return errorLine;
        }

        #region Sorting

        /// <summary>
        /// Reads rows from the view's current position until EoF, which leaves the view at its end.
        /// On the non-Robot path the rows come back in view order. On the Robot path only rows that
        /// match a reference are kept, in reference order. A reference listed twice yields its rows
        /// twice.
        /// </summary>
        public static List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> GetDocLinesSorted(Collection<int> docEntries, List<DocumentLineRef> docLines, TordeniaSalesOrderLinesWithNotLockedQuantityView docLinesView)
        {
            var sorted = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
            var unsorted = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();

            while (!docLinesView.EoF)
            {
                unsorted.Add(new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(docLinesView));
                docLinesView.MoveNext();
            }

            // The chosen order depends only on whether the running entry assembly's full name
            // contains "Robot".
            if (Assembly.GetEntryAssembly().FullName.Contains("Robot"))
            {
                s_log.Info("Robot");
                if (docLines != null && docLines.Count > 0)
                {
                    foreach (var docLineRef in docLines)
                    {
                        sorted.AddRange(unsorted.Where(x => x.ObjectType == docLineRef.DocType && x.DocEntry == docLineRef.DocEntry && x.LineNum == docLineRef.LineNum));
                    }
                }
                else
                {
                    foreach (var docEntry in docEntries)
                    {
                        // With no line refs, rows are grouped by doc entry in the order of
                        // docEntries. Within one entry they keep view order.
                        sorted.AddRange(unsorted.Where(x => x.DocEntry == docEntry));
                    }
                }
            }
            else
            {
                s_log.Info("Not Robot");
                sorted = unsorted;
            }

            return sorted;
        }

        #endregion

        #region Quantity calculation on stock batch selection

        /// <summary>
        /// Holds the original and the remaining locked quantity, both plain and Uom2, as plain
        /// fields with no logic of their own.
        /// </summary>
        private class QuantityCalcOnBatchHelper
        {
            public double origLockedQty;
            public double remainingLockedQty;
            public double origLockedQtyUom2;
            public double remainingLockedQtyUom2;
        }
        #endregion

        #region Closing proposals

        /// <summary>
        /// Returns at once when there are no proposal entries. Each loaded proposal is closed only
        /// if none of its scanned lines has been picked and, when docLines is given, every scanned
        /// line belongs to one of docLines.
        /// </summary>
        public static void CloseProposalsIfNeeded(List<DocumentLineRef> docLines, TordeniaPickListProposalProviderPL pickListProposalProvider, bool deleteItems, Collection<int> proposalEntries)
        {
            if (proposalEntries == null || proposalEntries.Count <= 0)
            {
                return;
            }

            var pickCloseList = pickListProposalProvider.GetPickListProposals(proposalEntries.ToList());

            foreach (var proposal in pickCloseList)
            {
                var pickingExists = false;
                var deleteProposal = true;
                var pickingExistsInAnother = false;
                foreach (var line in proposal.Lines)
                {
                    // A line whose base entry and line are not in a non-empty docLines marks the
                    // proposal as shared with other documents. The scan stops there, so later
                    // lines are not checked.
                    if (docLines != null && docLines.Count > 0 && !docLines.Exists(x => x.DocEntry == line.BaseEntry
                            && x.LineNum == line.BaseLine))
                    {
                        pickingExistsInAnother = true;
                        break;
                    }

                    // Any nonzero PickListQuantity means picking has started. The scan stops and
                    // the proposal is kept.
                    if (line.PickListQuantity != 0)
                    {
                        pickingExists = true;
                        break;
                    }
                    else if (line.Quantity > 0)
                    {
                        // An unpicked line that still has quantity keeps the proposal open unless
                        // deleteItems is set.
                        deleteProposal = false;
                    }
                }

                // Non-short-circuit | binds tighter than &&, so this reads "no picking and no
                // shared line and (deleteItems or deleteProposal)". For example, deleteItems false
                // and one line with Quantity 5 and PickListQuantity 0 leaves the proposal open. A
                // proposal with no lines keeps deleteProposal true and is closed.
                if (pickingExists == false && pickingExistsInAnother == false && deleteItems | deleteProposal)
                {
                    pickListProposalProvider.CloseDocument(proposal);
                }
            }
        }

        #endregion

        #region IndirectProductionOrderPrep

        /// <summary>
        /// Builds the error from the logger, code 3000139 and the message with the line code filled
        /// in. It returns the error and does not throw it.
        /// </summary>
        private static FensanixError FensanixErrors_ProductionLineNotFoundWithCode(ILog log, string code)
        {
            return FensanixErrors.CreateError(log, 3000139, "The productionline with code '{0}' not found.", code);
        }

        /// <summary>
        /// Proposal and ProposalFullPallet start as null. The line list and the per-document
        /// partial-supply dictionary are readonly and created up front, so they are never null.
        /// </summary>
        private class PickListProposalData
        {
            public TordeniaPickListProposalPL Proposal;
            public TordeniaPickListProposalPL ProposalFullPallet;
            public readonly List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> SalesDocLines = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
            public readonly TordeniaDictionary<DocumentRef, bool> ListOfPartialSupplyOnHeaderByDocumentRef = new TordeniaDictionary<DocumentRef, bool>();

        }

        /// <summary>
        /// ShelfLifePerItemCode starts as null, while ItemCodes is created up front.
        /// </summary>
        private class CardData
        {
            public TordeniaDictionary<string, int?> ShelfLifePerItemCode;
            public readonly List<string> ItemCodes = new List<string>();
        }

        /// <summary>
        /// Groups the settings passed along when proposal lines are added from free stock. It
        /// includes up to three batch attribute code and value pairs. Nothing here checks that the
        /// fields agree with one another.
        /// </summary>
        public class AddProposalLineUsingFreeStockData
        {
            public IDictionary<string, TordeniaParameterValue> Parameters;
            public bool AddEmptyRows;
            public bool CalculateStockStatus;
            public bool AddEmptyRowsWhenQtyIsZero;
            public FreeStockOrderBy OrderBy;
            public FreeStockSerialNumberOrderBy SerialNumberOrderBy;
            public bool AllowPartialSupplyOnHeader;
            public bool IsSampleOrder;
            public IList<string> QualityStatusesThatCanBeShipped;
            public TordeniaDictionary<string, int?> ShelfLifePerItemCode;
            public string PackagingType;
            public double PackagingTypeQuantity;
            public string BatchAttributeCode1, BatchAttributeValue1, BatchAttributeCode2, BatchAttributeValue2, BatchAttributeCode3, BatchAttributeValue3;
            public bool MinimumQuantityUom2Required;
        }

        /// <summary>
        /// Maps an item code to that item's quantities per location.
        /// </summary>
        private class QtyOnLocationType
        {
            public TordeniaDictionary<string, QtyOnLocations> ItemQtyOnLocations = new TordeniaDictionary<string, QtyOnLocations>();
        }

        /// <summary>
        /// SumQuantity is a separate field. Nothing in this class keeps it equal to the sum of the
        /// QtyOnLocation entries.
        /// </summary>
        private class QtyOnLocations
        {
            public double SumQuantity;
            public TordeniaDictionary<string, double> QtyOnLocation = new TordeniaDictionary<string, double>();
        }

        /// <summary>
        /// Running totals of quantity at four levels: the global key, the key with a LUID, the item
        /// code and the itri key. Add updates every level its key fills in.
        /// </summary>
        public class UsedFreeStock
        {
            /// <summary>
            /// Built by BuildUsedFreeStockKeyNew. WithLuid is null when no stock LUID was given,
            /// and ItriKey can be null.
            /// </summary>
            public struct Key
            {
                public string Global;
                public string WithLuid;
                public string ItemCode;
                public int? ItriKey;
            }

            private readonly TordeniaDictionary<string, double> m_data;
            private readonly TordeniaDictionary<string, double> m_dataWithLuid;
            private readonly TordeniaDictionary<string, double> m_dataItem;
            private readonly TordeniaDictionary<int, double> m_dataItemItri;

            public UsedFreeStock()
            {
                m_data = new TordeniaDictionary<string, double>();
                m_dataWithLuid = new TordeniaDictionary<string, double>();
                m_dataItem = new TordeniaDictionary<string, double>();
                m_dataItemItri = new TordeniaDictionary<int, double>();
            }

            /// <summary>
            /// Each of the source's four dictionaries is handed to a new TordeniaDictionary.
            /// IsChanged is not carried over and starts false.
            /// </summary>
            public UsedFreeStock(UsedFreeStock srcToClone)
            {
                m_data = new TordeniaDictionary<string, double>(srcToClone.m_data);
                m_dataWithLuid = new TordeniaDictionary<string, double>(srcToClone.m_dataWithLuid);
                m_dataItem = new TordeniaDictionary<string, double>(srcToClone.m_dataItem);
                m_dataItemItri = new TordeniaDictionary<int, double>(srcToClone.m_dataItemItri);
            }

            /// <summary>
            /// Set by every Add and reset only by ClearChanged.
            /// </summary>
            public bool IsChanged { get; private set; }

            public void ClearChanged()
            {
                this.IsChanged = false;
            }

            /// <summary>
            /// Joins the parts with '|'. A null argument formats as empty text. For example, ("X1",
            /// 7, "OK", 42) with the default isPickLocation gives Global "X1|7|OK|" and WithLuid
            /// "X1|7|OK||42". A null itriKey gives "X1||OK|".
            /// </summary>
            public static Key BuildUsedFreeStockKeyNew(string itemCode, int? itriKey, string qualityStatusCode, int? stockLuid, string isPickLocation = "")
            {
                Key k;
                k.Global = string.Format("{0}|{1}|{2}|{3}", itemCode, itriKey, qualityStatusCode,isPickLocation);
                k.WithLuid = stockLuid.HasValue ? string.Format("{0}|{1}|{2}|{3}|{4}", itemCode, itriKey, qualityStatusCode, isPickLocation, stockLuid.Value) : null;
                k.ItemCode = itemCode;
                k.ItriKey = itriKey;
                return k;
            }

            /// <summary>
            /// Adds qty, which may be negative, to the global total and to each other level whose
            /// key part is present. A negative result is still stored but logged as a warning. For
            /// example, a current total of 3 and qty -5 stores -2 and logs "3 -5.0".
            /// </summary>
            public void Add(Key key, double qty)
            {
                double cur;
                m_data.TryGetValue(key.Global, out cur); m_data[key.Global] = cur + qty;
                if (cur + qty < 0.0) { s_log.WarnFormat("Negative UsedFreeStock for [{0}]: {1} {2:+0.0;-0.0}", key.Global, cur, qty); };
                if (!string.IsNullOrEmpty(key.WithLuid))
                {
                    m_dataWithLuid.TryGetValue(key.WithLuid, out cur); m_dataWithLuid[key.WithLuid] = cur + qty;
                    if (cur + qty < 0.0) { s_log.WarnFormat("Negative UsedFreeStock for [{0}]: {1} {2:+0.0;-0.0}", key.WithLuid, cur, qty); };
                }
                if (!string.IsNullOrEmpty(key.ItemCode))
                {
                    m_dataItem.TryGetValue(key.ItemCode, out cur); m_dataItem[key.ItemCode] = cur + qty;
                    if (cur + qty < 0.0) { s_log.WarnFormat("Negative UsedFreeStock for item [{0}]: {1} {2:+0.0;-0.0}", key.ItemCode, cur, qty); };
                }
                if (key.ItriKey.HasValue)
                {
                    m_dataItemItri.TryGetValue(key.ItriKey.Value, out cur); m_dataItemItri[key.ItriKey.Value] = cur + qty;
                    if (cur + qty < 0.0) { s_log.WarnFormat("Negative UsedFreeStock for itri [{0}]: {1} {2:+0.0;-0.0}", key.ItriKey.Value, cur, qty); };
                }
                this.IsChanged = true;
            }

            /// <summary>
            /// A key that has a LUID reads only the LUID-level total and never falls back to the
            /// global one. A missing entry reads as 0, and a negative stored total is returned as
            /// 0.
            /// </summary>
            public double Get(Key key)
            {
                double res;
                if (!string.IsNullOrEmpty(key.WithLuid))
                {
                    m_dataWithLuid.TryGetValue(key.WithLuid, out res);
                }
                else
                {
                    m_data.TryGetValue(key.Global, out res);
                }
                return Math.Max(0.0, res);
            }

            /// <summary>
            /// Item-level total. It returns 0 when the key has no item code, and never returns less
            /// than 0.
            /// </summary>
            public double GetItemQuantity(Key key)
            {
                var res = 0.0;
                if (!string.IsNullOrEmpty(key.ItemCode))
                {
                    m_dataItem.TryGetValue(key.ItemCode, out res);
                }
                return Math.Max(0.0, res);
            }

            /// <summary>
            /// Itri-level total. It returns 0 when the key has no itri key, and never returns less
            /// than 0.
            /// </summary>
            public double GetItemItriQuantity(Key key)
            {
                var res = 0.0;
                if (key.ItriKey.HasValue)
                {
                    m_dataItemItri.TryGetValue(key.ItriKey.Value, out res);
                }
                return Math.Max(0.0, res);
            }
        }

        #endregion IndirectProductionOrderPrep

        #region BOM Order Quantity Calculation

        /// <summary>
        /// ReferenceQty is fixed when the object is built. ReservedQty starts at 0.
        /// </summary>
        private class TreeItemQuantity
        {
            public double ReferenceQty;
            public double ReservedQty;

            public TreeItemQuantity(double referenceQty)
            {
                ReferenceQty = referenceQty;
            }
        }

        /// <summary>
        /// Linear search for the first sales line with the same base type, entry and line. It
        /// returns whether that line's TreeType is "I", and returns false when no line matches.
        /// </summary>
        private static bool IsIngredientItemOfSalesBOM(TordeniaPickListProposalLinePL plpLine, List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> salesDocLines)
        {
            foreach (var x in salesDocLines)
            {
                if (plpLine.BaseType == x.ObjectType &&
                    plpLine.BaseEntry == x.DocEntry &&
                    plpLine.BaseLine == x.LineNum)
                {
                    return x.TreeType == "I";
                }
            }

            return false;
        }

        #endregion
    }
}

/*
 * Builds the rows of a stock transfer XML object from DocumentLineInfo entries, one entry per
 * call. AddDocumentLineInfoToBOMBO finds or creates the row and adds the entry's quantities and
 * line fields. It then looks up item info, first in the caller's cache and then through a
 * provider, and calls the stock transfer overload of AddDocumentLineInfoSpecialValuesToBOMBOLine
 * to append the entry's per-entry values to the '|'-separated columns. Last, it records serial
 * numbers and zone-type reasons under the row's LineNum. The two dictionaries passed by ref are
 * shared state: the caller must pass the same instances on each call so that serials and reasons
 * of entries merged into one row accumulate together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    /// <summary>
    /// What the document helpers share: the base-document and document-type codes they test,
    /// the separator of the special-value columns, and the XML (BOMBO) variants that fill the rows
    /// of a stock transfer and the special values of a document row.
    /// </summary>
    public class DocumentInfoHelperBase {

        /// <summary>
        /// Base document of a line, as compared with DocumentLineInfo.BaseType. Undefined is the
        /// value of a line without a base document (SboLinkDocumentType.NoLink); a quick stock
        /// transfer line takes item code and description from its base, not from the entry.
        /// </summary>
        public enum StockTransferBaseDoc {
            /// <summary>
            /// Casting NoLink makes Undefined equal to the raw link value of a line without a base
            /// document, so the enum can be compared directly with that int.
            /// </summary>
            Undefined = (int)SboLinkDocumentType.NoLink,
            /// <summary>
            /// Compared with the int of lineInfo.BaseType in AddDocumentLineInfoToBOMBO; an entry
            /// with this base type leaves the row's ItemCode and ItemDescription untouched.
            /// </summary>
            QuickStockTransfer = -2
        }

        /// <summary>
        /// Document types by their object type code, as passed in boType.
        /// </summary>
        public enum SboBODocument {
            /// <summary>
            /// Each member takes its int from SboLinkDocumentType, so casting between the two enums
            /// keeps the same number.
            /// </summary>
            SalesDeliveryNote = (int)SboLinkDocumentType.SalesDeliveryNote,
            SalesReturn = (int)SboLinkDocumentType.SalesReturn,
            PurchaseDeliveryNote = (int)SboLinkDocumentType.PurchaseDeliveryNote,
            PurchaseReturn = (int)SboLinkDocumentType.PurchaseReturn
        }

        /// <summary>
        /// The special-value columns hold one segment per merged entry, separated by '|'.
        /// </summary>
        public static class SeparatorDefinition {
            public const char Separator = '|';

            /// <summary>
            /// Splits a column value into its segments; an empty column (null) has none.
            /// </summary>
            public static string[] Split(object columnValue) {
                // DBNull is tested as well as null, because a column read from the database may
                // hold it. Both give an empty array rather than the single empty segment that
                // splitting "" would give.
                if (columnValue == null || columnValue == DBNull.Value) {
                    return new string[0];
                }
                // A non-empty value gives one segment per entry: "5|3" gives ["5","3"]. An empty
                // string still gives one empty segment, [""], which is why callers test the first
                // segment and not just the length.
                return Convert.ToString(columnValue, CultureInfo.InvariantCulture).Split(Separator);
            }
        }

        /// <summary>
        /// Adds one DocumentLineInfo to the stock transfer XML: merged into a line with the same
        /// base key when the entry has a base entry or line, else as a new line. Serial numbers
        /// and reasons are collected by LineNum.
        /// </summary>
        public static TordeniaStockTransferBOMBOLinesRow AddDocumentLineInfoToBOMBO(DocumentLineInfo lineInfo, TordeniaStockTransferBOMBO bo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, TordeniaDbConnection connection, ref TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, ref TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum) {
            // Null dictionaries are created here. Because both parameters are ref, the caller gets
            // the new instances back and must pass them in again on the next call.
            if (listOfSerialNumbersByLineNum == null) {
                listOfSerialNumbersByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            }
            if (listOfReasonsByZoneTypesByLineNum == null) {
                listOfReasonsByZoneTypesByLineNum = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
            }

            TordeniaStockTransferBOMBOLinesRow line = null;
            // The base type for the key and for a new row comes from BaseTypeForInv and is
            // formatted invariantly: a value of 15 gives "15".
            string baseType = ((int)lineInfo.BaseTypeForInv).ToString(CultureInfo.InvariantCulture);
            // Entries without a base entry or line always get a line of their own.
            if (lineInfo.BaseEntry != null || lineInfo.BaseLine != null) {
                // The key has the form baseType|entry|line|itemCode, with a missing entry or line
                // written as "0" to match the 0 stored in a new row. For example, base type 17,
                // entry 42, no line and item A1 give "17|42|0|A1".
                string key = string.Join("|", baseType,
                                            lineInfo.BaseEntry.HasValue ? lineInfo.BaseEntry.ToString() : "0",
                                            lineInfo.BaseLine.HasValue ? lineInfo.BaseLine.ToString() : "0",
                                            lineInfo.ItemCode);
                // This is a linear search over the existing rows, so each call costs time in
                // proportion to the row count. The first row whose base type, entry, line and item
                // code join to the same key receives this entry.
                foreach (TordeniaStockTransferBOMBOLinesRow groupedLine in bo.StockTransfer_Lines) {
                    if (string.Join("|", groupedLine.BaseType, groupedLine.BaseEntry, groupedLine.BaseLine, groupedLine.ItemCode) == key) {
                        line = groupedLine;
                        break;
                    }
                }
                // When no row matches, a new row is created and given the base fields, so later
                // entries with the same key merge into it.
                if (line == null) {
                    line = bo.GetNewAddedStockTransferLine();
                    line.BaseType = baseType;
                    line.BaseEntry = lineInfo.BaseEntry ?? 0;
                    line.BaseLine = lineInfo.BaseLine ?? 0;
                }
            } else {
                // An entry without a base entry and without a base line always becomes a row of
                // its own and is never merged.
                line = bo.GetNewAddedStockTransferLine();
            }

            // Quantity and the second-unit quantity add up across merged entries. Most fields
            // below are overwritten by the latest entry instead.
            line.Quantity += lineInfo.Quantity;
            if (lineInfo.QuantityUom2.HasValue) {
                line.U_TORDENIA_QTY2 += lineInfo.QuantityUom2.Value;
            }
            if (!string.IsNullOrEmpty(lineInfo.Uom2)) {
                line.U_TORDENIA_UOM2 = lineInfo.Uom2;
            }
            // For a quick stock transfer entry, the row's ItemCode and ItemDescription stay as
            // they are. Any other entry sets ItemCode, and sets the description only when the
            // entry has one.
            if ((int)StockTransferBaseDoc.QuickStockTransfer != (int)lineInfo.BaseType) {
                line.ItemCode = lineInfo.ItemCode;
                if (lineInfo.ItemDescription != null) {
                    line.ItemDescription = lineInfo.ItemDescription;
                }
            }
            // Both warehouse codes are overwritten by each entry, even with null, unlike the
            // guarded optional fields around them.
            line.WarehouseCode = lineInfo.WarehouseCode;
            line.FromWarehouseCode = lineInfo.FromWarehouseCode;
            if (lineInfo.UnitPrice.HasValue) {
                line.UnitPrice = lineInfo.UnitPrice.Value;
            }
            if (lineInfo.Rate.HasValue) {
                line.Rate = lineInfo.Rate.Value;
            }
            // The Tordenia base references are nested: the entry is written only when a type is
            // present, and the line only when an entry is present.
            if (!string.IsNullOrEmpty(lineInfo.TordeniaBaseType)) {
                line.U_TORDENIA_BATY = lineInfo.TordeniaBaseType;
                if (lineInfo.TordeniaBaseEntry.HasValue) {
                    line.U_TORDENIA_BAEN = lineInfo.TordeniaBaseEntry.Value;
                    if (lineInfo.TordeniaBaseLine.HasValue) {
                        line.U_TORDENIA_BALI = lineInfo.TordeniaBaseLine.Value;
                    }
                }
            }
            // Each reason field is copied only when it is non-empty, so an empty value in a later
            // merged entry keeps what an earlier entry set.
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

            // With a null cache, the null-conditional call skips the lookup and itemInfo stays
            // null, so the provider is asked. A found result is added to the cache for later
            // entries. A null result is not cached and is looked up again on the next call.
            TordeniaItemInfo itemInfo = null;
            itemInfosCache?.TryGetValue(lineInfo.ItemCode, out itemInfo);
            if (itemInfo == null) {
                itemInfo = new TordeniaItemAllConnectionsProvider(connection).GetCachedItemInfo(lineInfo.ItemCode);
                if (itemInfo != null) {
                    itemInfosCache?.Add(lineInfo.ItemCode, itemInfo);
                }
            }

            // Special values are appended before serials and reasons. The row's current QUAN
            // column decides whether this entry starts the segments or adds to them.
            AddDocumentLineInfoSpecialValuesToBOMBOLine(line, lineInfo, itemInfo, connection.DbCultureInfo);
            // Serial numbers are tracked per LineNum, once per key. A key already seen for this
            // row is skipped, so the first details are kept and no second serial row is added.
            if (lineInfo.ListOfSerialNumbers != null && lineInfo.ListOfSerialNumbers.Count > 0) {
                TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers;
                if (!listOfSerialNumbersByLineNum.TryGetValue((int)line.LineNum, out listOfSerialNumbers)) {
                    listOfSerialNumbersByLineNum.Add((int)line.LineNum, listOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>());
                }
                foreach (KeyValuePair<string, SerialNumberDetails> kp in lineInfo.ListOfSerialNumbers) {
                    if (listOfSerialNumbers.ContainsKey(kp.Key)) {
                        continue;
                    }
                    listOfSerialNumbers.Add(kp.Key, kp.Value);
                    // Only items with SAP serial numbers get a serial row in the XML. The serials
                    // of other items are still recorded in the dictionary.
                    if (itemInfo != null && itemInfo.HasSAPSerialNumber) {
                        TordeniaStockTransferBOMBOSerialNumbersRow serial = new TordeniaStockTransferBOMBOSerialNumbersRow();
                        serial.BaseLineNumber = line.LineNum;
                        serial.InternalSerialNumber = kp.Key;
                        // SystemSerialNumber is set only when details exist and carry a value;
                        // otherwise the serial row keeps its default.
                        if (kp.Value != null && kp.Value.SystemSerialNumber.HasValue) {
                            serial.SystemSerialNumber = (long)kp.Value.SystemSerialNumber.Value;
                        }
                        bo.SerialNumbers.Add(serial);
                    }
                }
            }

            // Reasons are stored under the same LineNum as the serials, so all entries merged into
            // one row share one reason list per zone type.
            AddReasonsByZoneTypes(lineInfo, (int)line.LineNum, listOfReasonsByZoneTypesByLineNum);
            return line;
        }

        /// <summary>
        /// Adds the line's reasons per zone type to the line number's list, each reason once.
        /// </summary>
        protected static void AddReasonsByZoneTypes(DocumentLineInfo lineInfo, int lineNum, TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasonsByZoneTypesByLineNum) {
            // An entry without reasons leaves the dictionary unchanged; no empty slot is created
            // for its LineNum.
            if (lineInfo.ListOfReasonsByZoneTypes != null && lineInfo.ListOfReasonsByZoneTypes.Count > 0) {
                TordeniaDictionary<string, Collection<ReasonInfo>> listOfReasonsByZoneTypes;
                if (!listOfReasonsByZoneTypesByLineNum.TryGetValue(lineNum, out listOfReasonsByZoneTypes)) {
                    listOfReasonsByZoneTypesByLineNum.Add(lineNum, listOfReasonsByZoneTypes = new TordeniaDictionary<string, Collection<ReasonInfo>>());
                }
                foreach (KeyValuePair<string, ReasonInfo> kp in lineInfo.ListOfReasonsByZoneTypes) {
                    Collection<ReasonInfo> listOfReasons;
                    if (!listOfReasonsByZoneTypes.TryGetValue(kp.Key, out listOfReasons)) {
                        listOfReasonsByZoneTypes.Add(kp.Key, listOfReasons = new Collection<ReasonInfo>());
                    }
                    // Contains compares using ReasonInfo's Equals, so a reason already in this
                    // zone type's list is not added a second time.
                    if (!listOfReasons.Contains(kp.Value)) {
                        listOfReasons.Add(kp.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the entry's special values to the '|'-separated columns of a document row,
        /// as AddDocumentLineInfoSpecialValuesToBOLine does for a document line.
        /// </summary>
        public static void AddDocumentLineInfoSpecialValuesToBOMBOLine(TordeniaBOMBODocumentLinesRow line, DocumentLineInfo lineInfo, TordeniaItemInfo itemInfo, CultureInfo dbCultureInfo) {
            // ISLC holds a single value that each entry overwrites; it is not appended like the
            // columns below.
            line.U_TORDENIA_ISLC = (string)new SboBooleanConvertor().ConvertBOPropertyToColumn(lineInfo.IsLogisticCarrier);

            // QUAN decides for all columns whether this is the first entry. If QUAN has no segment
            // or an empty first segment, every column is replaced; otherwise every column gets a
            // new segment. For example, QUAN null gives [], which counts as first, while QUAN "2"
            // gives ["2"], so the entry is appended.
            string[] strSplit = SeparatorDefinition.Split(line.U_TORDENIA_QUAN);
            bool firstSplitEntry = !(strSplit.Length > 0 && !string.IsNullOrEmpty(strSplit[0]));

            // A missing value still appends an empty segment, so segment i of every column belongs
            // to the same entry. Dates are written as yyyyMMdd.
            line.U_TORDENIA_BBDT = Append(line.U_TORDENIA_BBDT, firstSplitEntry, lineInfo.BestBeforeDate != null ? lineInfo.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
            line.U_TORDENIA_QYSC = Append(line.U_TORDENIA_QYSC, firstSplitEntry, lineInfo.QualityStatusCode);
            line.U_TORDENIA_BATC = Append(line.U_TORDENIA_BATC, firstSplitEntry, lineInfo.BatchNumber1);
            line.U_TORDENIA_BAT2 = Append(line.U_TORDENIA_BAT2, firstSplitEntry, lineInfo.BatchNumber2);
            line.U_TORDENIA_LUID = Append(line.U_TORDENIA_LUID, firstSplitEntry, lineInfo.LogisticUnitIdentKey != null ? lineInfo.LogisticUnitIdentKey.Value.ToString() : "");
            line.U_TORDENIA_SSCC = Append(line.U_TORDENIA_SSCC, firstSplitEntry, lineInfo.SSCC);
            line.U_TORDENIA_LOCO = Append(line.U_TORDENIA_LOCO, firstSplitEntry, lineInfo.StorageLocationCode);
            // Quantity is rounded by RoundSAPDecimal to the item's UomDecimals, or to 6 when there
            // is no item info. It is formatted in the database culture, as is the second-unit
            // quantity.
            line.U_TORDENIA_QUAN = Append(line.U_TORDENIA_QUAN, firstSplitEntry, FormattingHelper.RoundSAPDecimal(lineInfo.InventoryQuantity, itemInfo?.UomDecimals ?? 6).ToString(dbCultureInfo));
            line.U_TORDENIA_PQY2 = Append(line.U_TORDENIA_PQY2, firstSplitEntry, lineInfo.QuantityUom2 != null ? lineInfo.QuantityUom2.Value.ToString(dbCultureInfo) : "");
            line.U_TORDENIA_MLUI = Append(line.U_TORDENIA_MLUI, firstSplitEntry, lineInfo.MasterLUID != null ? lineInfo.MasterLUID.Value.ToString() : "");
        }

        /// <summary>
        /// The stock transfer row also records the source quality status, source logistic unit and
        /// source location of each entry.
        /// </summary>
        public static void AddDocumentLineInfoSpecialValuesToBOMBOLine(TordeniaStockTransferBOMBOLinesRow line, DocumentLineInfo lineInfo, TordeniaItemInfo itemInfo, CultureInfo dbCultureInfo) {
            // Follows the same scheme as the document row overload, with three extra source
            // columns (SQSC, SLUI, SLOC). These also append a segment for every entry, so
            // positions stay aligned.
            line.U_TORDENIA_ISLC = (string)new SboBooleanConvertor().ConvertBOPropertyToColumn(lineInfo.IsLogisticCarrier);

            string[] strSplit = SeparatorDefinition.Split(line.U_TORDENIA_QUAN);
            bool firstSplitEntry = !(strSplit.Length > 0 && !string.IsNullOrEmpty(strSplit[0]));

            line.U_TORDENIA_BBDT = Append(line.U_TORDENIA_BBDT, firstSplitEntry, lineInfo.BestBeforeDate != null ? lineInfo.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
            line.U_TORDENIA_QYSC = Append(line.U_TORDENIA_QYSC, firstSplitEntry, lineInfo.QualityStatusCode);
            line.U_TORDENIA_SQSC = Append(line.U_TORDENIA_SQSC, firstSplitEntry, lineInfo.SourceQualityStatus);
            line.U_TORDENIA_BATC = Append(line.U_TORDENIA_BATC, firstSplitEntry, lineInfo.BatchNumber1);
            line.U_TORDENIA_BAT2 = Append(line.U_TORDENIA_BAT2, firstSplitEntry, lineInfo.BatchNumber2);
            line.U_TORDENIA_LUID = Append(line.U_TORDENIA_LUID, firstSplitEntry, lineInfo.LogisticUnitIdentKey != null ? lineInfo.LogisticUnitIdentKey.Value.ToString() : "");
            line.U_TORDENIA_SLUI = Append(line.U_TORDENIA_SLUI, firstSplitEntry, lineInfo.SourceLogisticUnitIdentificationKey != null ? lineInfo.SourceLogisticUnitIdentificationKey.Value.ToString() : "");
            line.U_TORDENIA_SSCC = Append(line.U_TORDENIA_SSCC, firstSplitEntry, lineInfo.SSCC);
            line.U_TORDENIA_LOCO = Append(line.U_TORDENIA_LOCO, firstSplitEntry, lineInfo.StorageLocationCode);
            line.U_TORDENIA_SLOC = Append(line.U_TORDENIA_SLOC, firstSplitEntry, lineInfo.SourceStorageLocationCode);
            line.U_TORDENIA_QUAN = Append(line.U_TORDENIA_QUAN, firstSplitEntry, FormattingHelper.RoundSAPDecimal(lineInfo.InventoryQuantity, itemInfo?.UomDecimals ?? 6).ToString(dbCultureInfo));
            line.U_TORDENIA_PQY2 = Append(line.U_TORDENIA_PQY2, firstSplitEntry, lineInfo.QuantityUom2 != null ? lineInfo.QuantityUom2.Value.ToString(dbCultureInfo) : "");
            line.U_TORDENIA_MLUI = Append(line.U_TORDENIA_MLUI, firstSplitEntry, lineInfo.MasterLUID != null ? lineInfo.MasterLUID.Value.ToString() : "");
        }

        /// <summary>
        /// The first entry replaces the column; later entries are appended after the separator.
        /// </summary>
        private static string Append(string column, bool firstSplitEntry, string value) {
            // When the entry is not first, column "5" and value "3" give "5|3". When it is first,
            // the result is "3" whatever the column held before.
            return firstSplitEntry ? value : column + SeparatorDefinition.Separator + value;
        }
    }
}

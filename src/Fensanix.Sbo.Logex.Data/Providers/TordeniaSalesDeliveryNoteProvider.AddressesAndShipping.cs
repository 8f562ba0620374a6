/*
 * Builds and fills address data, unit-of-measure lookups, serial-number updates, catch-weight
 * prices and shipments for the delivery note provider. Address helpers copy the current row of a
 * recordset into the first address extension row, choosing bill-to, ship-to or both by the column
 * names they read. Per-line lookups build a DocumentLineRef from the line's base type, entry and
 * line, and fall back to a default when the dictionary has no entry. The shipping methods all
 * funnel into the collection overload of ShipAllItemsForPickList. That overload loads logistic
 * units and non-inventory items for the pick lists and, if any were found, creates delivery notes
 * through AddSalesDeliveryNote inside a transaction scope.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System.Linq;

using System.Globalization;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Licensing;



namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        /// <summary>
        /// Replaces the header's ship-to code with the business partner's default ship-to and
        /// clears Address2, then copies that address into delNoteAddresses[0], so the list must
        /// hold at least one row. If the address query returns no row, the new code stays set but
        /// the extension row keeps its earlier fields and only a warning is logged.
        /// </summary>
        private void FillShipToAddressByBusinessPartnerDefaultAddress(TordeniaBOMBODocumentRow delNote, List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses)
        {
            TordeniaBusinessPartnerProvider bpProvider = new TordeniaBusinessPartnerProvider(SboConnection);
            TordeniaBusinessPartnerInfo bpInfo = bpProvider.GetBusinessPartnerInfo(delNote.CardCode);
            delNote.ShipToCode = bpInfo.ShipToDefault;
            delNote.Address2 = null;

            string sqlQuery = SboCommands.GetQueryGetAddresses(delNote.CardCode, "S", delNote.ShipToCode, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, this.Connection, null))
            {
                // Only the first row is read, because the fill helper does not advance the
                // recordset.
                if (rs.EoF)
                {
                    s_log.Warn("Business Partner Address doesn't exist for the Address Code: " + delNote.ShipToCode);
                }
                else
                {
                    FillShipToAddressByBusinessPartnerAddress(delNoteAddresses, rs);
                }
            }
        }

        /// <summary>
        /// Writes only to delNoteAddresses[0] and reads only the recordset's current row without
        /// moving it, so the caller decides which row is used. The column names are unsuffixed, the
        /// same set the ship-to variant reads.
        /// </summary>
        private static void FillBillToAddressByBusinessPartnerAddress(List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses, ISboRecordset rs)
        {
            delNoteAddresses[0].BillToBlock = rs.GetTypedValue<string>("Block");
            delNoteAddresses[0].BillToBuilding = rs.GetTypedValue<string>("Building");
            delNoteAddresses[0].BillToCity = rs.GetTypedValue<string>("City");
            delNoteAddresses[0].BillToCountry = rs.GetTypedValue<string>("Country");
            delNoteAddresses[0].BillToCounty = rs.GetTypedValue<string>("County");
            delNoteAddresses[0].BillToState = rs.GetTypedValue<string>("State");
            delNoteAddresses[0].BillToStreet = rs.GetTypedValue<string>("Street");
            delNoteAddresses[0].BillToStreetNo = rs.GetTypedValue<string>("StreetNo");
            delNoteAddresses[0].BillToZipCode = rs.GetTypedValue<string>("ZipCode");
            // The source column is spelled "AdresType" here, while the head-address variant reads
            // "AddrTypeB" and "AddrTypeS"; each name must match its query's column exactly.
            delNoteAddresses[0].BillToAddressType = rs.GetTypedValue<string>("AdresType");
            delNoteAddresses[0].BillToAddress2 = rs.GetTypedValue<string>("Address2");
            delNoteAddresses[0].BillToAddress3 = rs.GetTypedValue<string>("Address3");
            delNoteAddresses[0].BillToGlobalLocationNumber = rs.GetTypedValue<string>("GlblLocNum");
        }

        /// <summary>
        /// Ship-to counterpart of the bill-to helper: the same unsuffixed columns, written to the
        /// ShipTo fields of the first row only.
        /// </summary>
        private static void FillShipToAddressByBusinessPartnerAddress(List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses, ISboRecordset rs)
        {
            delNoteAddresses[0].ShipToBlock = rs.GetTypedValue<string>("Block");
            delNoteAddresses[0].ShipToBuilding = rs.GetTypedValue<string>("Building");
            delNoteAddresses[0].ShipToCity = rs.GetTypedValue<string>("City");
            delNoteAddresses[0].ShipToCountry = rs.GetTypedValue<string>("Country");
            delNoteAddresses[0].ShipToCounty = rs.GetTypedValue<string>("County");
            delNoteAddresses[0].ShipToState = rs.GetTypedValue<string>("State");
            delNoteAddresses[0].ShipToStreet = rs.GetTypedValue<string>("Street");
            delNoteAddresses[0].ShipToStreetNo = rs.GetTypedValue<string>("StreetNo");
            delNoteAddresses[0].ShipToZipCode = rs.GetTypedValue<string>("ZipCode");
            delNoteAddresses[0].ShipToAddressType = rs.GetTypedValue<string>("AdresType");
            delNoteAddresses[0].ShipToAddress2 = rs.GetTypedValue<string>("Address2");
            delNoteAddresses[0].ShipToAddress3 = rs.GetTypedValue<string>("Address3");
            delNoteAddresses[0].ShipToGlobalLocationNumber = rs.GetTypedValue<string>("GlblLocNum");
        }

        /// <summary>
        /// Fills bill-to and ship-to from one row, telling them apart by the "B" and "S" suffixes
        /// on each column name. Here the location number columns are "GlbLocNumB" and "GlbLocNumS",
        /// not the "GlblLocNum" spelling used by the partner-address helpers.
        /// </summary>
        private static void FillBillToShipToAddressesBySalesDocumentHeadAddresses(List<TordeniaBOMBODocumentAddressExtensionsRow> delNoteAddresses, ISboRecordset rs)
        {
            delNoteAddresses[0].BillToBlock = rs.GetTypedValue<string>("BlockB");
            delNoteAddresses[0].BillToBuilding = rs.GetTypedValue<string>("BuildingB");
            delNoteAddresses[0].BillToCity = rs.GetTypedValue<string>("CityB");
            delNoteAddresses[0].BillToCountry = rs.GetTypedValue<string>("CountryB");
            delNoteAddresses[0].BillToCounty = rs.GetTypedValue<string>("CountyB");
            delNoteAddresses[0].BillToState = rs.GetTypedValue<string>("StateB");
            delNoteAddresses[0].BillToStreet = rs.GetTypedValue<string>("StreetB");
            delNoteAddresses[0].BillToStreetNo = rs.GetTypedValue<string>("StreetNoB");
            delNoteAddresses[0].BillToZipCode = rs.GetTypedValue<string>("ZipCodeB");
            delNoteAddresses[0].BillToAddressType = rs.GetTypedValue<string>("AddrTypeB");
            delNoteAddresses[0].BillToAddress2 = rs.GetTypedValue<string>("Address2B");
            delNoteAddresses[0].BillToAddress3 = rs.GetTypedValue<string>("Address3B");
            delNoteAddresses[0].BillToGlobalLocationNumber = rs.GetTypedValue<string>("GlbLocNumB");

            delNoteAddresses[0].ShipToBlock = rs.GetTypedValue<string>("BlockS");
            delNoteAddresses[0].ShipToBuilding = rs.GetTypedValue<string>("BuildingS");
            delNoteAddresses[0].ShipToCity = rs.GetTypedValue<string>("CityS");
            delNoteAddresses[0].ShipToCountry = rs.GetTypedValue<string>("CountryS");
            delNoteAddresses[0].ShipToCounty = rs.GetTypedValue<string>("CountyS");
            delNoteAddresses[0].ShipToState = rs.GetTypedValue<string>("StateS");
            delNoteAddresses[0].ShipToStreet = rs.GetTypedValue<string>("StreetS");
            delNoteAddresses[0].ShipToStreetNo = rs.GetTypedValue<string>("StreetNoS");
            delNoteAddresses[0].ShipToZipCode = rs.GetTypedValue<string>("ZipCodeS");
            delNoteAddresses[0].ShipToAddressType = rs.GetTypedValue<string>("AddrTypeS");
            delNoteAddresses[0].ShipToAddress2 = rs.GetTypedValue<string>("Address2S");
            delNoteAddresses[0].ShipToAddress3 = rs.GetTypedValue<string>("Address3S");
            delNoteAddresses[0].ShipToGlobalLocationNumber = rs.GetTypedValue<string>("GlbLocNumS");
        }

        /// <summary>
        /// Finds the quantity per unit of measure for a line by its base document reference. When
        /// the dictionary has no entry the result is 1, so multiplying by it leaves a quantity
        /// unchanged; an entry of 12 returns 12.
        /// </summary>
        protected static double GetQuantityPerUoMForLine(TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom, TordeniaBOMBODocumentLinesRow line)
        {
            // The key must be built the same way as the keys stored in the dictionary: base type
            // as a string, then entry and line, here cast from the row's fields to int.
            DocumentLineRef documentLineRef = new DocumentLineRef(((int)line.BaseType).ToString(), (int)line.BaseEntry, (int)line.BaseLine);
            double quantityPerUom = 1;
            if (listOfQuantityPerUom.ContainsKey(documentLineRef))
            {
                quantityPerUom = listOfQuantityPerUom[documentLineRef];
            }

            return quantityPerUom;
        }

        /// <summary>
        /// Same lookup for the unit-of-measure entry; -1 is returned when the line's base reference
        /// has no entry.
        /// </summary>
        protected static long GetUoMEntryForLine(TordeniaDictionary<DocumentLineRef, long> listOfUom, TordeniaBOMBODocumentLinesRow line)
        {
            DocumentLineRef documentLineRef = new DocumentLineRef(((int)line.BaseType).ToString(), (int)line.BaseEntry, (int)line.BaseLine);

            long uomEntry = -1;
            if (listOfUom.ContainsKey(documentLineRef))
            {
                uomEntry = listOfUom[documentLineRef];
            }

            return uomEntry;
        }

        /// <summary>
        /// Overload for delivery note line objects, whose BaseEntry and BaseLine are used without a
        /// cast.
        /// </summary>
        protected static double GetQuantityPerUoMForLine(TordeniaDictionary<DocumentLineRef, double> listOfQuantityPerUom, TordeniaSalesDeliveryNoteLine line)
        {
            DocumentLineRef documentLineRef = new DocumentLineRef(((int)line.BaseType).ToString(), line.BaseEntry, line.BaseLine);

            double quantityPerUom = 1;
            if (listOfQuantityPerUom.ContainsKey(documentLineRef))
            {
                quantityPerUom = listOfQuantityPerUom[documentLineRef];
            }
            return quantityPerUom;
        }

        /// <summary>
        /// Does anything only when the cached item has SAP serial numbers and the OnReleaseOnly
        /// manage method; otherwise it returns without a query. The item code must be present in
        /// itemInfosCache.
        /// </summary>
        public void SetEmptySerialNumbers(TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, ref DocumentLineInfo delNoteLine)
        {
            if (itemInfosCache[delNoteLine.ItemCode].HasSAPSerialNumber && itemInfosCache[delNoteLine.ItemCode].ManageMethod == SboItemManageMethod.OnReleaseOnly)
            {
                // A copy of the keys, so the removals below do not change the line's own
                // serial-number dictionary.
                List<string> serialNumbersToUpdate = new List<string>(delNoteLine.ListOfSerialNumbers.Keys);
                string existingSerialNumbersQuery = SboCommands.GetQueryGetExistingSAPSerialNumbers(delNoteLine.ItemCode, serialNumbersToUpdate, this.Connection.DbCultureInfo, Connection.DbTool);
                //it removes already existing serial numbers
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, existingSerialNumbersQuery, this.Connection, null))
                {
                    while (!rs.EoF)
                    {
                        string existingSerial = rs.GetTypedValue<string>("DistNumber");
                        if (serialNumbersToUpdate.Contains(existingSerial))
                        {
                            // Serial numbers already in the database are dropped here, so only new
                            // ones reach the update below.
                            serialNumbersToUpdate.Remove(existingSerial);
                        }
                        rs.MoveNext();
                    }
                }

                // Collects distinct stock record AbsEntry values; the Contains check below keeps
                // duplicates from repeated rows out.
                List<int> serialNumberStockByAbsEntryList = new List<int>();
                //removed already existing serials - the ones that are left should have empty serial number
                if (serialNumbersToUpdate.Count > 0)
                {
                    // The query is given item, warehouse and the count of serial numbers still
                    // left, so it can match stock records to how many serials remain.
                    string serialNumberExistsQuery = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(delNoteLine.ItemCode, delNoteLine.WarehouseCode, serialNumbersToUpdate.Count, this.Connection.DbCultureInfo, Connection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, serialNumberExistsQuery, this.Connection, null))
                    {
                        while (!rs.EoF)
                        {
                            int absentryForStockRecords = rs.GetTypedValue<int>("AbsEntry");
                            if (!serialNumberStockByAbsEntryList.Contains(absentryForStockRecords))
                            {
                                serialNumberStockByAbsEntryList.Add(absentryForStockRecords);
                            }
                            rs.MoveNext();
                        }
                    }

                    SboSerialNumberDetailProvider provider = new SboSerialNumberDetailProvider(SboConnection);
                    // The distinct AbsEntry list and the remaining serial numbers are passed
                    // together, with true as the third argument; how they are paired is up to the
                    // serial-number provider.
                    provider.UpdateSerialNumbers(serialNumberStockByAbsEntryList, serialNumbersToUpdate, true);
                }
            }
        }

        /// <summary>
        /// Reprices a catch-weight line by actual weight when all conditions hold, otherwise leaves
        /// UnitPrice untouched. Example: unit price 10, default weight 2 per piece, UOM2 "1.5|2.5"
        /// (sum 4), quantity 2 gives 10 / 2 * 4 / 2 = 10, which matches the original price because
        /// the weighed total equals two default pieces.
        /// </summary>
        protected static void SetCatchWeightPrice(TordeniaSalesDeliveryNoteLine line, double? unitPrice, TordeniaItemInfo itemInfo)
        {
            if (unitPrice.HasValue && itemInfo.IsCatchWeightItem && 
                itemInfo.CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight
                && !String.IsNullOrEmpty(line.TordeniaQuantityUOM2) && line.BaseType == SboLinkDocumentType.SalesOrder) //we decided not to change prices on IT
            {
                string[] uom2splits = line.TordeniaQuantityUOM2.Split('|');
                double summuom2 = 0;

                foreach (string uom2spl in uom2splits)
                {
                    summuom2 += Convert.ToDouble(uom2spl, CultureInfo.InvariantCulture); 
                }

                // The arithmetic is in double, so a zero DefaultWeightForPiece or zero Quantity
                // yields infinity or NaN instead of an exception.
                line.UnitPrice = unitPrice.Value/itemInfo.DefaultWeightForPiece*summuom2/line.Quantity; 
            }
        }

        /// <summary>
        /// Overload for document line rows, where BaseType is a long and is compared with the enum
        /// cast to long.
        /// </summary>
        protected static void SetCatchWeightPrice(TordeniaBOMBODocumentLinesRow line, double? unitPrice, TordeniaItemInfo itemInfo)
        {
            if (unitPrice.HasValue && itemInfo.IsCatchWeightItem &&
                itemInfo.CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight
                && !String.IsNullOrEmpty(line.TordeniaQuantityUOM2) && line.BaseType == (long)SboLinkDocumentType.SalesOrder) //we decided not to change prices on IT
            {
                string[] uom2splits = line.TordeniaQuantityUOM2.Split('|');
                double summuom2 = 0;

                foreach (string uom2spl in uom2splits)
                {
                    summuom2 += Convert.ToDouble(uom2spl, CultureInfo.InvariantCulture);
                }

                // Same formula as the overload for TordeniaSalesDeliveryNoteLine. Keep the two
                // overloads in step when either changes.
                line.UnitPrice = unitPrice.Value / itemInfo.DefaultWeightForPiece * summuom2 / line.Quantity;
            }
        }

        /// <summary>
        /// Loads the delivery note by DocEntry, sets its CMR number and saves it within one
        /// transaction scope. A missing document only logs a warning.
        /// </summary>
        public void AddCMRNumberToSalesDeliveryNote(string cmrNumber, int deliveryDocEntry)
        {
            using (TransactionScope sboTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaSalesDeliveryNote bo = base.GetBO(deliveryDocEntry))
                {
                    if (bo != null)
                    {
                        bo.CMRNumber = cmrNumber;
                        base.UpdateBO(bo, false, false);
                    }
                    else
                    {
                        s_log.WarnFormat("AddCMRNumberToSalesDeliveryNote - Did not find SalesDeliveryNote with docEntry '{0}'", deliveryDocEntry);
                    }
                }
                // Reached on both the found and the not-found path. An exception from GetBO or
                // UpdateBO skips it, so the scope is disposed without completing and its work is
                // rolled back.
                sboTransaction.Complete();
            }
        }

        /// <summary>
        /// Returns one entry per row, holding the open quantity and the line number, for the given
        /// document, item and SSCC; if no row matches, the collection is empty.
        /// </summary>
        public Collection<OpenQuantityBySalesDeliveryLineNum> GetOpenQuantityListForItemByLineNum(int docEntry, string itemCode, string sscc)
        {
            Collection<OpenQuantityBySalesDeliveryLineNum> openQuantityList = new Collection<OpenQuantityBySalesDeliveryLineNum>();

            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
            string sqlQuery = SboCommands.GetQueryGetOpenQtyFromSalesDelivery(docEntry, itemCode,sscc, this.Connection.DbCultureInfo);

            using (ISboRecordset rs = commandProvider.RunQuery(sqlQuery))
            {
                while (!rs.EoF)
                {
                    OpenQuantityBySalesDeliveryLineNum openData = new OpenQuantityBySalesDeliveryLineNum();
                    openData.OpenQuantity = Convert.ToDouble(rs["OpenQty"]);
                    openData.LineNum = Convert.ToInt32(rs["LineNum"]);
                    openQuantityList.Add(openData);

                    rs.MoveNext();
                }
            }

            return openQuantityList;
        }
        /// <summary>
        /// Wraps a single pick list in a collection and ships it with no return date.
        /// </summary>
        public DocumentRef[] ShipAllItemsForPickList(int pickListDocEntry, TordeniaDictionary<string, object> deliveryHeaderData)
        {
            Collection<int> picklistEntries = new Collection<int>();
            picklistEntries.Add(pickListDocEntry);

            return ShipAllItemsForPickList(picklistEntries, deliveryHeaderData, null);
        }

        /// <summary>
        /// Same as the single pick list overload, but passes the given return date on.
        /// </summary>
        public DocumentRef[] ShipAllItemsForPickList(int pickListDocEntry, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate)
        {
            Collection<int> picklistEntries = new Collection<int>();
            picklistEntries.Add(pickListDocEntry);

            return ShipAllItemsForPickList(picklistEntries, deliveryHeaderData, returnDate);
        }

        /// <summary>
        /// Gathers the distinct DocEntry values of pick lists packed for the wave and ships them
        /// together with no return date. If the wave has no such pick lists, an empty collection is
        /// passed on.
        /// </summary>
        public DocumentRef[] ShipAllItemsForWave(int waveKey, TordeniaDictionary<string, object> deliveryHeaderData)
        {
            Collection<int> picklistEntries = new Collection<int>();
            string sqlQuery = SboCommands.GetPickListsPackedForWave(waveKey, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, this.Connection, null))
            {
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");
                    if (!picklistEntries.Contains(docEntry))
                    {
                        picklistEntries.Add(docEntry);
                    }
                    rs.MoveNext();
                }
            }

            return ShipAllItemsForPickList(picklistEntries, deliveryHeaderData, null);
        }
        /// <summary>
        /// Ships every pick list in the collection. Inside one transaction scope it first loads
        /// each logistic unit found for the pick lists, then loads non-inventory items. Delivery
        /// notes are created only if at least one of these steps found something; otherwise the
        /// empty array is returned.
        /// </summary>
        public DocumentRef[] ShipAllItemsForPickList(Collection<int> picklistEntries, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate)
        {
            // Starts as an empty array rather than null, so callers get a usable result when
            // nothing is shipped.
            DocumentRef[] deliveryNotesToCreate = new DocumentRef[0];

            bool makeShipment = false;
            using (TransactionScope sboTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                //logistic units
                string sqlQueryNotMappedSSCCs = SboCommands.GetSSCCsToShip(null, picklistEntries, null, null, null, null, null, null, Connection.DbCultureInfo);
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
                TordeniaLogisticUnitIDProvider logisticUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);
                using (ISboRecordset oRecordSet = commandProvider.RunQuery(sqlQueryNotMappedSSCCs))
                {
                    while (!oRecordSet.EoF)
                    {
                        // Rows with a null LUID are skipped; any row with a value loads that unit
                        // and marks the shipment as needed.
                        int? luid = oRecordSet.GetTypedValue<int?>("LUID");
                        if (luid.HasValue)
                        {
                            logisticUnitProvider.LoadLogisticUnit(luid.Value);
                            makeShipment = true;
                        }
                        oRecordSet.MoveNext();
                    }
                }
                //not logistic units
                TordeniaLinkSalesDeliveryNoteLinePickListLineProvider provider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);
                // A true result from the non-inventory load also triggers shipment, even when no
                // logistic unit was found.
                if (provider.LoadAllNonInventoryItems(picklistEntries))
                {
                    makeShipment = true;
                }

                if (makeShipment)
                {
                    List<Exception> ignoredExceptions = null;
                    // Any exceptions gathered in ignoredExceptions are not examined after the
                    // call.
                    deliveryNotesToCreate = AddSalesDeliveryNote(null, null, picklistEntries, null, deliveryHeaderData, returnDate, true, ref ignoredExceptions);
                }

                sboTransaction.Complete();
            }

            return deliveryNotesToCreate;
        }

        /// <summary>
        /// Ships the pick list only when it is reported as packed; otherwise it returns an empty
        /// array. The pick-list check and the shipping run inside this method's own transaction
        /// scope.
        /// </summary>
        public DocumentRef[] ShipPickListWhenNeeded(int pickListDocEntry)
        {
            DocumentRef[] deliveryNotesToCreate = new DocumentRef[0];

            using (TransactionScope sboTransaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (new TordeniaPickListProvider(this.Connection).IsPickListPacked(pickListDocEntry))
                {
                    deliveryNotesToCreate = ShipAllItemsForPickList(pickListDocEntry, null);
                }
                sboTransaction.Complete();
            }
            return deliveryNotesToCreate;
        }

        public void CallTransactionNotificationForProcessing(int docEntry)
        {
            // Runs the stored procedure with the sales delivery object type, the literal arguments
            // "P" and 1, the key column name "DocEntry" and the document entry as a string. The
            // first argument tells whether the connection is a direct connection. The results are
            // then handed to ProcessTransactionNotificationResults along with the log.
            SboRecordsetHelperCommon.ProcessTransactionNotificationResults(Connection.DbTool.ExecuteTordeniaSP(Connection is TordeniaDbConnectionDirect, new object[]{Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.SalesDelivery, "P", 1, "DocEntry", docEntry.ToString()}), s_log);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Foundation.Collections;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaPickListProvider: TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
	{

	    /// <summary>
	    /// Performs the skip packing operation and creates adhoc moves for items that are not connected to the used packing station.
	    /// </summary>
	    /// <param name="docEntry"> Entry of the pick list</param>
	    /// <param name="skipItemInfos">Item info list of items which will be skipped from the pick list</param>
	    /// <param name="reasonInfo"> Info about the reason which triggered the skip packing operation</param>
	    /// <param name="destLocationCode"> Destination location code for move creation</param>
	    /// <param name="cashRegisterPacking"> in case of cash register packing there are no adhoc moves, we send the info back to opos</param>
	    public void SkipItemsDuringPacking(int docEntry, List<PackingItemInfo> skipItemInfos, ReasonInfo reasonInfo, string srcLocationCode, string destLocationCode, int? destLUID, string logisticCarrierCode, bool cashRegisterPacking)
        {
            var moveProvider = new TordeniaMoveProvider(this.Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            var uniqueItemCodes = new Collection<string>();
            foreach (var skipItemInfo in skipItemInfos)
            {
                if (!uniqueItemCodes.Contains(skipItemInfo.ItemCode))
                {
                    uniqueItemCodes.Add(skipItemInfo.ItemCode);
                }
            }
            var itemInfoCache = itemProvider.GetCachedItemInfoInDictionary(uniqueItemCodes);

            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var plBO = GetBO(docEntry))
                {
                    foreach (var packInfo in skipItemInfos)
                    {
                        // find the pick list line of the item which was skiped from the packing
                        TordeniaPickListLine plLine = plBO.Lines.FirstOrDefault(w => w.LineNum == packInfo.PickListLineNum);

                        // original pick quantity
                        double openQty = plLine.OpenQuantity;
                        
                        // if nothing was packed, remove the line from the pick list
                        if (plLine.QuantityPacked == 0)
                        {
                            if (reasonInfo != null)
                            {
                                plLine.ReasonCodeNotFullPicking = reasonInfo.ReasonCode;
                                plLine.ReasonFreeTextNotFullPicking = reasonInfo.ReasonFreeText;
                            }
                            CloseLine(plLine);
                            ReduceQuantityOnProposal(plLine);
                        }

                        else if (plLine.OpenQuantity - plLine.QuantityPacked > 0)
                        {
                            plLine.Quantity = plLine.QuantityPacked;
                            plLine.QuantityPicked = plLine.Quantity;
                            
                            // refresh open quantity
                            plLine.OpenQuantity = plLine.Quantity;
                            plLine.QuantityUom2 = plLine.QuantityPackedUom2;
                            plLine.OpenQuantityUom2 = plLine.QuantityPackedUom2;

                            plLine.PickListLineStatus = TordeniaPickListStatus.Packed;

                            // update all proposal related tables
                            UpdateLinkedTablesAfterUndoPicking(plLine, FormattingHelper.RoundSAPDecimal(openQty - plLine.QuantityPacked, plLine.QuantityPerUom != 1 ? 6 : itemInfoCache[plLine.ItemCode].UomDecimals), packInfo.QuantityUom2, itemInfoCache[plLine.ItemCode]);

                            // create a new picklistline for the skipped quantity
                            var newPlLine = AddPickListLineBasedOnExisting(plBO, plLine, plLine.LogisticUnitIdentKey, null, openQty - plLine.QuantityPacked, plLine.Sequence, TordeniaPickListStatus.NotReady, plLine.Uom, plLine.QuantityPerUom, itemProvider.GetCachedItemInfo(plLine.ItemCode), packInfo.QuantityUom2);
                            newPlLine.PickListLineStatus = TordeniaPickListStatus.NotReady;

                            newPlLine.Quantity = openQty - plLine.QuantityPacked;
                            newPlLine.QuantityPicked = newPlLine.Quantity;
                            newPlLine.OpenQuantity = newPlLine.Quantity;
                            newPlLine.OriginalQuantity = newPlLine.Quantity;
                            newPlLine.QuantityPacked = 0;

                            if (reasonInfo != null)
                            {
                                newPlLine.ReasonCodeNotFullPicking = reasonInfo.ReasonCode;
                                newPlLine.ReasonFreeTextNotFullPicking = reasonInfo.ReasonFreeText;
                            }
                            plBO.Lines.Add(newPlLine);
                            CloseLine(newPlLine);

                            if (plLine.OriginalQuantity > plLine.QuantityPacked)
                            {
                                ReduceQuantityOnProposal(newPlLine);
                            }
                        }
                        UpdateBO(plBO, false);
                    }
                }
                if (!cashRegisterPacking)
                {
                    var moveItemInfos = new List<MoveItemInfo>();
                    foreach (var skipItemInfo in skipItemInfos)
                    {
                        MoveItemInfo itemInfo = new MoveItemInfo();
                        itemInfo.BaseEntry = skipItemInfo.PickListDocEntry;
                        itemInfo.BaseLine = skipItemInfo.PickListLineID;
                        itemInfo.BaseType = "SKIP_PACK";
                        itemInfo.ItemTransactionalInfoKey = skipItemInfo.ItemTransactionalInfoKey;
                        itemInfo.DestinationLogisticUnitIdentKey = destLUID;
                        itemInfo.DestinationQualityStatusCode = skipItemInfo.QualityStatusCode;
                        itemInfo.DestinationLocationCode = destLocationCode;
                        itemInfo.ItemCode = skipItemInfo.ItemCode;
                        itemInfo.ItemDescription = skipItemInfo.ItemDescription;
                        itemInfo.SourceLogisticUnitIdentKey = skipItemInfo.LogisticUnitIdentKey;
                        itemInfo.SourceQualityStatusCode = skipItemInfo.QualityStatusCode;
                        itemInfo.SourceLocationCode = skipItemInfo.LocationCode;
                        itemInfo.Uom = skipItemInfo.Uom;
                        itemInfo.Uom2 = skipItemInfo.Uom2;
                        itemInfo.QuantityPerUom = skipItemInfo.QuantityPerUom;
                        itemInfo.Quantity = skipItemInfo.Quantity;
                        itemInfo.QuantityPerUom = skipItemInfo.QuantityPerUom;
                        itemInfo.QuantityUom2 = skipItemInfo.QuantityUom2;
                        itemInfo.ListOfSerialNumbers = skipItemInfo.ListOfSerialNumbers;
                        moveItemInfos.Add(itemInfo);
                    }

                    if (moveItemInfos.Count > 0)
                    {
                        if (!String.IsNullOrEmpty(logisticCarrierCode))
                        {
                            var invProv = new TordeniaInventoryProvider(Connection);
                            MoveItemInfo logisticCarrierInfo =
                                invProv.GetMoveItemInfoForFreeLogisticCarrier(destLocationCode, logisticCarrierCode);
                            logisticCarrierInfo.DestinationLocationCode = destLocationCode;
                            logisticCarrierInfo.DestinationLogisticUnitIdentKey = destLUID;
                            moveItemInfos.Add(logisticCarrierInfo);
                        }
                        moveProvider.MakeAdHocMove(moveItemInfos, destLUID, destLocationCode);
                    }
                }
                transaction.Complete();
            }
        }
		
		public void SetPickListLineToPickedOrPackedOrPartiallyPacked (int docEntry, int lineID, ReasonInfo reasonInfo)
		{
			using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope()) 
			{
				using (TordeniaPickList plBO = GetBO(docEntry)) 
				{
					foreach (TordeniaPickListLine plLine in plBO.Lines) 
					{
						if (plLine.LineNum == lineID) 
						{
							if (plLine.PickListLineStatus == TordeniaPickListStatus.NotReady ||
								plLine.PickListLineStatus == TordeniaPickListStatus.PartiallyPicked ||
								plLine.PickListLineStatus == TordeniaPickListStatus.PartiallyReady ||
								plLine.PickListLineStatus == TordeniaPickListStatus.Ready) 
							{
	                            plLine.PickListLineStatus = TordeniaPickListStatus.Picked;
                                if (reasonInfo != null)
                                {
                                    plLine.ReasonCodeNotFullPicking = reasonInfo.ReasonCode;
                                    plLine.ReasonFreeTextNotFullPicking = reasonInfo.ReasonFreeText;
                                }
			                    plLine.OpenQuantity = plLine.QuantityPicked;
								if (plLine.QuantityPickedUom2 != null)
								{
									plLine.OpenQuantityUom2 = plLine.QuantityPickedUom2;
								}
	                            if (plLine.QuantityPicked == 0) 
	                            {
	                                CloseLine(plLine);
	                                ReduceQuantityOnProposal(plLine);
	                            }
	                            else if (plLine.QuantityPacked == plLine.OpenQuantity) 
	                            {
	                                plLine.PickListLineStatus = TordeniaPickListStatus.Packed;
	                            }
	                            else if (plLine.QuantityPacked > 0) 
	                            {
	                                plLine.PickListLineStatus = TordeniaPickListStatus.PartiallyPacked;
	                            }
                                UpdateBO(plBO, false);
								break;
							}
                            throw new FensanixException(FensanixErrors.CannotSetPickListLineToPicked(s_log, plBO.DocEntry.Value, plLine.LineNum.Value, plLine.PickListLineStatus.ToString()));
						}
					}
				}
				transaction.Complete();
			}
		}

        private void ReduceQuantityOnProposal(TordeniaPickListLine plLine)
        {
            if (plLine != null && plLine.BaseEntry.HasValue && plLine.BaseType == "TORDENIA_PLPH")
            {
                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var proposalProvider = new TordeniaPickListProposalProvider(Connection);
                    var lineLockProvider = new TordeniaDocumentLineLockProvider(Connection);
                    var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(plLine.ItemCode);

                    using (TordeniaPickListProposal proposalBO = proposalProvider.GetBO(plLine.BaseEntry.Value))
                    {
                        foreach (TordeniaPickListProposalLine proposalLine in proposalBO.Lines)
                        {
                            if (proposalLine.LineNum == plLine.BaseLine)
                            {
                                proposalLine.Quantity -= plLine.OriginalQuantity;
                                proposalLine.OpenQuantity -= plLine.OriginalQuantity;
                                proposalLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(proposalLine.Quantity, itemInfo);
                                proposalLine.OpenQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(proposalLine.OpenQuantity, itemInfo);
                                lineLockProvider.UnlockQuantitySalesOrderLineByPickListProposalLine(proposalLine, plLine.OriginalQuantity);
                                proposalProvider.UpdateBO(proposalBO, false);
                                break;
                            }
                        }
                    }
                    transaction.Complete();
                }
            }
        }
		
		public void AddQuantityPacked(int pickListDocEntry, int pickListLineNum, double quantity, double? quantityUom2, int uomDecimals)
		{
			using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope()) 
			{
				bool wasUOM2Added = false;
				var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
				using (TordeniaPickList plBO = GetBO(pickListDocEntry)) 
				{
					if (plBO != null)
					{
						foreach (TordeniaPickListLine plLine in plBO.Lines)
						{
							if (plLine.LineNum == pickListLineNum) 
							{
								plLine.QuantityPacked = FormattingHelper.RoundSAPDecimal(plLine.QuantityPacked + quantity, uomDecimals);

								if (quantityUom2.HasValue)
								{
									if (plLine.QuantityPackedUom2 != null)
										plLine.QuantityPackedUom2 += quantityUom2.Value;
									else
										plLine.QuantityPackedUom2 = quantityUom2.Value;
								}

								double openQty = FormattingHelper.RoundSAPDecimal(plLine.QuantityPicked - plLine.QuantityPacked, uomDecimals);

								if (openQty == 0 && plLine.MinimumQuantityUom2Required)
								{
									if (plLine.QuantityUom2 != null && plLine.QuantityPackedUom2.Value < plLine.QuantityUom2.Value) 
									{
										double uom2ToHandle = plLine.QuantityUom2.Value - plLine.QuantityPackedUom2.Value;
										plLine.QuantityUom2 -= uom2ToHandle;
										plLine.OpenQuantityUom2 -= uom2ToHandle;

                                        var pickListLineToAddWeightIninto = GetPickListLineToAddMinimumWeightTo(plBO, plLine);

                                        if (pickListLineToAddWeightIninto != null)
                                        {
                                            pickListLineToAddWeightIninto.QuantityUom2 += uom2ToHandle;
                                        }
                                        else
										{
                                            openQty = 1/plLine.QuantityPerUom;
                                            // we have changed the proposal, so we need to refresh it
                                            wasUOM2Added = true;

                                            TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(plLine.ItemCode);

                                            TordeniaPickListLine newPlLine = AddPickListLineBasedOnExisting(plBO, plLine, null, null, openQty, int.MaxValue, TordeniaPickListStatus.NotReady, plLine.Uom, plLine.QuantityPerUom, itemInfo, uom2ToHandle);
 
                                            if(newPlLine != null)
                                            {
                                                plBO.Lines.Add(newPlLine);

                                                InventoryItemInfo inventoryItemInfo = new InventoryItemInfo();
                                                inventoryItemInfo.ItemCode = plLine.ItemCode;
                                                inventoryItemInfo.ItemTransactionalInfoKey = plLine.ItemTransactionalInfoKey;

                                                Collection<InventoryItemInfo> freeStock = GetListOfAllowedStock(plBO.DocEntry.Value, inventoryItemInfo, null, itemInfo, 1, (plBO.PickObjType == TordeniaPickObjectType.Production));
                                                double availableQuantity = 0;
                                                foreach (InventoryItemInfo invInfo in freeStock)
                                                {
                                                    availableQuantity += invInfo.Quantity;
                                                }

                                                if (availableQuantity < 1)
                                                {
                                                    throw new FensanixException(FensanixErrors.NotEnoughFreeStock(s_log, newPlLine.ItemCode, newPlLine.ItemTransactionalInfoKey, newPlLine.QualityStatusCode));
                                                }
                                            }
                                        }
                                    }
								}

								if (plLine.OpenQuantity == plLine.QuantityPacked ||
									plLine.QuantityPicked == plLine.QuantityPacked) 
								{
									if (plBO.PickObjType == TordeniaPickObjectType.Production)
									{	
										CloseLine(plLine);
									}
									else
									{
										plLine.PickListLineStatus = TordeniaPickListStatus.Packed;
									}
								}
								else if (plLine.QuantityPacked > 0) 
								{
									plLine.PickListLineStatus = TordeniaPickListStatus.PartiallyPacked;
								}

                                this.UpdateBO(plBO, false);

								if (plBO.PickObjType == TordeniaPickObjectType.Production || plBO.PickObjType == TordeniaPickObjectType.WhsTransferProd)
								{
									UpdatePickedQuantityForProduction(plLine.DocEntry.Value, plLine.LineNum.Value, quantity, plBO.PickObjType);
								}

								break;
							}
						}
					}
				}

                if (wasUOM2Added)
				{
					MakePicklistReadyFromDocEntry(pickListDocEntry);
				}

				transaction.Complete();
			}
		}

        public Collection<int> GeneratePickListWave(Collection<int> listOfProposals)
        {
            return GeneratePickListWave(listOfProposals, false);
        }

		public Collection<int> GeneratePickListWave(Collection<int> listOfProposals, bool lockForUser)
        {
            return GeneratePickListWave(listOfProposals, lockForUser, null);
        }

        public Collection<int> GeneratePickListWave(Collection<int> listOfProposals, bool lockForUser, int? priority)
        {
            Collection<int> listOfPickLists = new Collection<int>();
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                var waveProvider = new TordeniaWaveProvider(Connection);
                var priorityProvider = new TordeniaPriorityProvider(Connection);

                // find out what is the warehouse code of the proposals, and allow only one warehouse code
                string query = SboCommands.GetQueryGetTordeniaWarehouseForPicklistProposals(listOfProposals, Connection.DbCultureInfo);

                using (var itemCursor = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (itemCursor.RecordCount > 1)
                    {
                        throw new FensanixException(FensanixErrors.DifferentWarehousesWhenCreatingWave(s_log));
                    }
                }

                query = SboCommands.GetQueryGetPickObjectTypesForPicklistProposals(listOfProposals, Connection.DbCultureInfo);

                using (var itemCursor = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    int numberOfProductions = 0;
                    int numberOfNonproductions = 0;

                    while (!itemCursor.EoF)
                    {
                        if (itemCursor.GetTypedValue<string>("PickObjType") == "Production")
                        {
                            numberOfProductions++;
                        }
                        else
                        {
                            numberOfNonproductions++;
                        }
                        itemCursor.MoveNext();
                    }

                    if(numberOfNonproductions > 0 && numberOfProductions > 0)
                    {
                        throw new FensanixException(FensanixErrors.DifferentPickObjectTypesWhenCreatingWave(s_log));
                    }
                }
                

                // add wave

                using (var waveBO = waveProvider.GetNewBO())
                {
                    waveBO.DueDate = DateTime.MaxValue;

                    waveBO.Priority = priorityProvider.GetLowestPriority().Sequence;

                    waveBO.SameDelivery = true;
                    if (lockForUser)
                    {
                        waveBO.LockedBy = Connection.InternalKeySboUser;
                    }

                    waveProvider.AddBO(waveBO);
                    PickListProposalToPickListGenerator pickListGenerator = new PickListProposalToPickListGenerator(Connection);

                    string waveLocation = null;
                    foreach (int plInternalKey in listOfProposals)
                    {
                        int? plDocEntry = pickListGenerator.GeneratePickList(plInternalKey, waveBO, priority, ref waveLocation);
                        if (plDocEntry != null)
                        {
                            listOfPickLists.Add((int)plDocEntry);
                        }
                    }

                    // add necessary information to wave description
                    if (listOfPickLists.Count > 0)
                    {
                        if (!waveBO.SameDelivery)
                        {
                            StringBuilder descriptions = new StringBuilder();
                            var separator = string.Empty;

                            using (DbDataReader pickLists = Connection.CreateCommand(SboCommands.GetPickListsShippingIDs(listOfPickLists, Connection.DbCultureInfo)).ExecuteReader())
                            {
                                while (pickLists.Read())
                                {
                                    descriptions.Append(separator);
                                    separator = ", ";
                                    if (!Tester.IsNullOrEmpty(pickLists["ShippingID"]))
                                    {
                                        descriptions.AppendFormat("[{0}] ", pickLists["ShippingID"]);
                                    }
                                    descriptions.Append(pickLists["DocEntry"]);
                                }
                            }
                            waveBO.Description = StringHelper.Truncate(descriptions.ToString(), 254);

                            waveProvider.UpdateBO(waveBO, false);
                        }
                    }
                }
                transaction.Complete();
            }
            return listOfPickLists;
        }

        public Collection<int> ExtendWave(IList<int> listOfProposals, TordeniaWave wave)
        {
            Validate.IsNotNull(wave, "wave");

            Collection<int> listOfPickLists = new Collection<int>();
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                var waveProvider = new TordeniaWaveProvider(Connection);

                if (wave.InternalKey == 0)
                {
                    // add new wave
                    waveProvider.AddBO(wave);
                }

                PickListProposalToPickListGenerator pickListGenerator = new PickListProposalToPickListGenerator(Connection);

                string waveLocation = null;
                if(wave.SameDelivery)
                {
                    // get the destination location for this wave from the first production
                    string getDestinationLoc = SboCommands.GetFirstProductionInfoFromWave(wave.InternalKey, Connection.DbTool);
                    using (var recDestinationLoc = SboRecordsetHelper.RunQuery(s_log, getDestinationLoc , Connection))
                    {
                        if (!recDestinationLoc.EoF)
                        {
                            waveLocation = recDestinationLoc.GetTypedValue<string>("DestStorLocCode");
                        }
                    }
                }

                foreach (int plInternalKey in listOfProposals)
                {
                    int? plDocEntry = pickListGenerator.GeneratePickList(plInternalKey, wave, null, ref waveLocation);
                    if (plDocEntry != null)
                    {
                        listOfPickLists.Add((int)plDocEntry);
                    }
                }

                // add necessary information to wave description
                if (listOfPickLists.Count > 0)
                {
                    if (!wave.SameDelivery)
                    {
                        StringBuilder description = new StringBuilder(wave.Description);
                        foreach (int plDocEntry in listOfPickLists)
                        {
                            if (description.Length > 0)
                            {
                                description.Append(", ");
                            }
                            description.Append(plDocEntry);
                        }
                        wave.Description = description.ToString().Substring(0, Math.Min(254, description.ToString().Length));

                        waveProvider.UpdateBO(wave, false);
                    }
                }
                transaction.Complete();
            }
            return listOfPickLists;
        }

        public string GetPickPackRemarks(Collection<int> listOfPickListDocEntries)
        {
            if (listOfPickListDocEntries == null || listOfPickListDocEntries.Count == 0)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            string query = SboCommands.GetQueryGetPickPackRemarksForPickList(listOfPickListDocEntries, Connection.DbTool);
            TordeniaCommandProviderInternal commandProv = new TordeniaCommandProviderInternal(Connection);
            string separator = "";
            using (ISboRecordset remarksCursor = commandProv.RunQuery(query))
            {
                while (!remarksCursor.EoF)
                {
                    string remark = remarksCursor.GetTypedValue<string>("PickPackRemarks");

                    if (!string.IsNullOrEmpty(remark))
                    {
                        sb.Append(separator);
                        sb.Append(remark);
                        separator = ";";
                    }
                    remarksCursor.MoveNext();
                }
            }
            return sb.ToString();
        }

        public bool IsPickListClosed(int docEntry)
        {
            bool isClosed = true;
            using (var picklistBO = GetBO(docEntry))
            {
                if (picklistBO != null)
                {
                    if (picklistBO.DocStatus != TordeniaDocumentStatus.Closed)
                    {
                        isClosed = false;
                    }
                }
            }
            return isClosed;

        }

		public bool IsPickListPicked(int docEntry)
		{
			bool isPicked = false;
			var status = GetPicklistStatusByDocEntry(docEntry);
			if (status != null)
			{
				if (status == TordeniaPickListStatus.Picked || status == TordeniaPickListStatus.PartiallyPacked || status == TordeniaPickListStatus.Packed || status == TordeniaPickListStatus.PartiallyDelivered)
				{
					isPicked = true;
				}
			}
			return isPicked;
		}
    }
}

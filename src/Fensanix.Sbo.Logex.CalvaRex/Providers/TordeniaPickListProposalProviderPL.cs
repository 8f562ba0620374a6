/*
 * Validates, stores, closes and deletes pick list proposals, together with the stock reservations
 * and document-line locks their lines hold, and builds new proposals through a configurable
 * generator. When a line is added, quantity is first locked on a sales-type base line. After the
 * base provider stores the line, older inventory locking details are moved into temporary locks
 * owned by the line and the line's own RESERVED lock is written. Deleting, closing, consuming and
 * replacing lines release these locks again. AddBO and UpdateBO recompute the header stock
 * statuses from the lines, and AddBO, UpdateBO and DeleteBO each run in a transaction scope and
 * raise a transaction notification. Generation and the manager-screen queries rely on types named
 * by the PLPGEN and PPMCTRL extensions, cached in static fields that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator;
using PickListProposalHelperPL = Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator.PickListProposalHelperPL;
using TordeniaPickListProposalPL = Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.TordeniaPickListProposalPL;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Validate = Fensanix.Foundation.Validate;
using Utilities = Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.CalvaRex.Providers
{
    /// <summary>
    /// Generator and manager controller types are resolved once per process from the "PLPGEN" and
    /// "PPMCTRL" property extensions and cached in static fields, so a configuration change needs a
    /// restart to take effect.
    /// </summary>
    public class TordeniaPickListProposalProviderPL : TordeniaDocumentProvider<TordeniaPickListProposalPL, TordeniaPickListProposalLinePL>
    {
        /// <summary>
        /// Generator type named by the PLPGEN extension. It stays null until a lookup succeeds, and
        /// every instance of the provider shares it.
        /// </summary>
        private static Type s_pickListProposalGeneratorType;
        /// <summary>
        /// Controller type named by the PPMCTRL extension, or typeof(DBNull) once the extension is
        /// known to be missing. Every instance shares it.
        /// </summary>
        private static Type s_picklistProposalManagerControllerType;

        /// <summary>
        /// Leaves Connection unset, so the caller must assign one before calling any member that
        /// reads this.Connection.
        /// </summary>
        public TordeniaPickListProposalProviderPL()
        {
        }

        public TordeniaPickListProposalProviderPL(TordeniaDbConnection conn)
        {
            // Every helper provider this class creates is built on this same connection.
            this.Connection = conn;
        }

        /// <summary>
        /// Both stock statuses start at None, so a new line counts as having no stock until its
        /// creator sets a status. SetStockStatuses later folds these line values into the header.
        /// </summary>
        protected override TordeniaPickListProposalLinePL GetNewLine(TordeniaPickListProposalPL bo, bool autoLineNum)
        {
            TordeniaPickListProposalLinePL line = base.GetNewLine(bo, autoLineNum);
            line.FullStockStatus = TordeniaPickListProposalStockStatus.None;
            line.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.None;
            return line;
        }

        protected override void CheckBOLine(Collection<FensanixError> errors, TordeniaPickListProposalLinePL line)
        {
            // The base line checks run first. The base type check below only adds to the same
            // error collection, so all problems are reported together.
            base.CheckBOLine(errors, line);

            // A null BaseType is allowed. Otherwise only the listed sales types and goods receipt
            // are accepted.
            if (line.BaseType != null && !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesOrder, line.BaseType) &&
                !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, line.BaseType) &&
                !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesQuotation, line.BaseType) &&
                !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, line.BaseType) &&
		        !Utilities.SboHelper.IsSameObjectType(SboObjectType.oInventoryGenEntry, line.BaseType))
            {
                // The error carries the line's DocEntry and LineNum, which may still be null for a
                // line that has not been stored.
                errors.Add(FensanixErrors.NotSupportedBaseTypeForPickListProposalLine(s_log, line.DocEntry, line.LineNum, line.BaseType));
            }
        }

        /// <summary>
        /// Reports problems by adding to the error collection rather than by throwing. A closed
        /// proposal is checked only for open pick lists, and an open one for partner status and
        /// move targets. Every line is checked for UoM decimals in both cases, and the base
        /// provider's checks run last.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaPickListProposalPL bo, bool baseDocumentIsClosing)
        {
            // A proposal can be closed only when none of its pick lists are still open.
            if (bo.DocStatus == TordeniaDocumentStatus.Closed)
            {
                // The open-pick-list query runs in its own transaction scope.
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var commandProvider = new TordeniaCommandProviderInternal(this.Connection);

                    // DocEntry.Value throws for a proposal that has never been saved, so this
                    // branch needs a closed proposal that already exists.
                    string queryGetTheOpenedPicklist = SboCommands.GetQueryGetTheOpenedPicklistInPicklistProposal(bo.DocEntry.Value, this.Connection.DbCultureInfo);
                    if (commandProvider.RunQuery(queryGetTheOpenedPicklist).RecordCount > 0)
                    {
                        errors.Add(FensanixErrors_PickListStilOpenWhenClosingPickListProposal(s_log, bo.DocEntry.Value));
                    }
                    
                    // The scope is completed whether or not an open pick list was found; the
                    // outcome is reported only through the error collection.
                    ts.Complete();
                }
            }
            else
            {
                // A sales proposal is checked for an active partner even when CardCode is empty.
                if (!String.IsNullOrEmpty(bo.CardCode) || (bo.PickObjType == TordeniaPickObjectType.Sales)) // only needed when the customer is filled in, or when its a sales picklist proposal
                {
                    var partnerProvider = new TordeniaBusinessPartnerProvider();
                    // For a sales proposal with an empty CardCode, the empty code is passed on as
                    // it is, and the outcome depends on the partner provider.
                    if (!partnerProvider.IsBusinessPartnerCurrentlyActive(bo.CardCode, this.Connection))
                    {
                        errors.Add(FensanixErrors.CannotCreateUpdatePickListProposalForFrozenBusinessPartner(s_log, bo.CardCode, bo.CardName));
                    }
                }

                // Move and transfer proposals (types O and I) need both a target location and a
                // target warehouse.
                if (bo.PickObjType == TordeniaPickObjectType.WhsTransferProd || bo.PickObjType == TordeniaPickObjectType.WhsTransfer)
                {
                    if (String.IsNullOrEmpty(bo.MoveToLocationCode) || String.IsNullOrEmpty(bo.MoveToWarehouse))
                    {
                        // A proposal that has not been saved has no DocEntry yet, so -1 is
                        // reported in the error in its place.
                        errors.Add(FensanixErrors.PickListProposalForMoveNeedsMoveToLocations(s_log, bo.DocEntry ?? -1));
                    }
                }              
            }

            var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Item data is fetched once for the distinct item codes of all lines. For example,
            // five lines over two items request two items.
            var itemInfos = itemProvider.GetCachedItemInfoInDictionary(bo.Lines.Select(s => s.ItemCode).Distinct().ToList());

            foreach (var line in bo.Lines)
            {
                // The indexer throws if an item is missing from the cache result; every line's
                // item code was requested above.
                var itemInfo = itemInfos[line.ItemCode];

                // The decimal check applies only to lines in the base unit. The quantity must
                // already be rounded to the item's UoM decimals; up to 7 decimals are compared so
                // that rounding noise is tolerated.
                if (line.QuantityPerUom == 1)
                {
                    // Example: with 2 UoM decimals a quantity of 1.25 passes, while 1.255 differs
                    // from its value rounded to 2 decimals and adds an error.
                    if (Math.Round(line.Quantity, 7, MidpointRounding.AwayFromZero) != FormattingHelper.RoundSAPDecimal(line.Quantity, itemInfo.UomDecimals)) //Allow tordenia to set some bigger quantity decimals
                    {
                        errors.Add(FensanixErrors.QuantityAndNumberOfUomDecimalsAreNotCompatibleForPickListProposalLine(s_log, line.DocEntry, line.LineNum, line.Quantity, itemInfo.UomDecimals, itemInfo.ItemCode));
                    }
                }
            }

            // The base document checks run after this provider's own, so their errors follow these
            // in the collection.
            base.CheckBO(errors, bo, baseDocumentIsClosing);
        }

        /// <summary>
        /// Wraps the base add with two side effects: a quantity lock on a sales-type base line
        /// before the line is stored, and an inventory reservation after it. An exception from
        /// either step reaches the caller.
        /// </summary>
        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            // Both casts use as, so a business object or line of another type skips all locking
            // and is only added by the base provider.
            var picklistProposal = bo as TordeniaPickListProposalPL;
            var picklistProposalLine = line as TordeniaPickListProposalLinePL;

            // Only sales-type bases (sales order, invoice, quotation, reserve invoice) lock
            // quantity on their source line. Goods-receipt bases pass validation but are not
            // line-locked.
            if (picklistProposal != null && picklistProposalLine?.BaseType != null)
            {
                if (Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesOrder, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesQuotation, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, picklistProposalLine.BaseType))
                {
                    var lineLockProvider = new TordeniaDocumentLineLockProviderPL(this.Connection);
                    lineLockProvider.LockQuantitySalesOrderLineByPickListProposalLine(picklistProposalLine);
                }
            }

            base.AddLine(bo, line);

            // Inventory is reserved only after the base line has stored the line, so DocEntry and
            // LineNum are available for the lock owner. Zero quantities and lines with locking
            // level NONE reserve nothing.
            if (picklistProposal != null && picklistProposalLine != null && picklistProposalLine.Quantity > 0
                && picklistProposalLine.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking)
            {
                // Lines added here always reserve with the status code RESERVED.
                // AddInventoryLocking is virtual and takes the code as an argument.
                AddInventoryLocking(picklistProposal, picklistProposalLine, "RESERVED");
            }
        }

        /// <summary>
        /// Reserves stock for one stored proposal line in three steps. It moves older reservations
        /// into temporary locks owned by the line, writes the line's own locking detail, and
        /// optionally adds one fixed temporary lock. The proposal's DocEntry and the line's LineNum
        /// are read with Value, so both must be set.
        /// </summary>
        protected virtual void AddInventoryLocking(TordeniaPickListProposalPL pickListProposal, TordeniaPickListProposalLinePL line, string inventoryLockStatusCode)
        {
            Validate.IsNotNull(pickListProposal, "PickListProposal");
            Validate.IsNotNull(line, "PickListProposalLine");

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Adding inventory locking for pick list proposal line with DocEntry '{0}' and LineNum '{1}'.", line.DocEntry, line.LineNum);
            }

            TordeniaItemInfo itemInfo = new TordeniaItemAllConnectionsProvider(this.Connection).GetCachedItemInfo(line.ItemCode);
            // Non-inventory items added to the pick list hold no stock, so no locking is created
            // for them.
            if (itemInfo.AddNonInventoryItemOnPickList)
            {
                return;
            }

            TordeniaInventoryLockingDetailProvider provider = new TordeniaInventoryLockingDetailProvider(this.Connection);
            TordeniaTempInventoryLockingProvider tempProvider = new TordeniaTempInventoryLockingProvider(this.Connection);

            String tordeniaWarehouseCode = null;
            // The proposal's destination storage location selects the warehouse. When no warehouse
            // info is found, the code stays null and every lock written below carries a null
            // TordeniaWhsCode.
            var warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(pickListProposal.DestinationStorageLocation);
            if (warehouseInfo != null)
            {
                tordeniaWarehouseCode = warehouseInfo.TordeniaWarehouseCode;
            }

            // Existing reservations held by the customer, order or base line are moved into
            // temporary locks owned by this proposal line, up to the line quantity. This keeps
            // stock already reserved for the order from being counted twice.
            CollectionWithDispose<TordeniaInventoryLockingDetail> detailLockings = provider.GetInventoryLockingDetailsByCustomerOrOrderOrBase(line.ItemCode, pickListProposal.CardCode, line.BaseType, line.BaseEntry, line.BaseLine, line.ItemTransactionalInfoKey, true);

            // Quantities on a line are in its unit of measure; multiplying by QuantityPerUom gives
            // inventory units. For example, 3 boxes of 12 pieces reserve 36 pieces.
            double quantity = line.Quantity * line.QuantityPerUom;

            // A null result skips the transfer entirely and goes straight to writing the line's
            // own lock.
            if (detailLockings != null)
            {
                foreach (TordeniaInventoryLockingDetail detailLocking in detailLockings)
                {
                    // Each detail gives up at most what is still needed, rounded to the item's UoM
                    // decimals. For example, with 36 needed and details of 20 and 30, the first is
                    // taken whole (20, leaving 16) and the second is split into 16 moved and 14
                    // left.
                    var realQuantity = FormattingHelper.RoundSAPDecimal(Math.Min(quantity, detailLocking.Quantity), itemInfo.UomDecimals);
                    // quantity now holds the part of the line that moved reservations do not yet
                    // cover.
                    quantity = quantity - realQuantity;

                    // A detail consumed in full is deleted after its copy is stored. A partial one
                    // keeps the remainder, with its second-UoM weight recalculated from the
                    // remaining pieces.
                    if (realQuantity >= detailLocking.Quantity)
                    {
                        using (TordeniaTempInventoryLocking tempLocking = tempProvider.GetNewBO())
                        {
                            tempProvider.CopyFromInventoryLockingDetail(tempLocking, detailLocking);

                            // The LockedBy fields tie the temporary lock to this proposal line
                            // under the fixed type TORDENIA_PLPH, so lookups by locker find it per
                            // proposal line.
                            tempLocking.LockedByType = "TORDENIA_PLPH";
                            tempLocking.LockedByEntry = pickListProposal.DocEntry.Value;
                            tempLocking.LockedByLine = line.LineNum.Value;

                            tempProvider.AddBO(tempLocking);
                        }

                        // The source detail is removed only after its copy has been saved, so an
                        // exception before this point leaves the original reservation in place.
                        provider.DeleteBO(detailLocking);
                    }
                    else
                    {
                        // The detail is reduced before it is copied. The copy therefore starts
                        // from the remaining values, and its Quantity and QuantityUom2 are then
                        // overwritten with the moved share.
                        detailLocking.Quantity = FormattingHelper.RoundSAPDecimal(detailLocking.Quantity - realQuantity, itemInfo.UomDecimals);
                        detailLocking.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(detailLocking.Quantity, itemInfo);

                        using (TordeniaTempInventoryLocking tempLocking = tempProvider.GetNewBO())
                        {
                            tempProvider.CopyFromInventoryLockingDetail(tempLocking, detailLocking);

                            tempLocking.LockedByType = "TORDENIA_PLPH";
                            tempLocking.LockedByEntry = pickListProposal.DocEntry.Value;
                            tempLocking.LockedByLine = line.LineNum.Value;

                            tempLocking.Quantity = realQuantity;
                            tempLocking.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(tempLocking.Quantity, itemInfo);

                            tempProvider.AddBO(tempLocking);
                        }

                        // The reduced detail is saved after its temporary counterpart. Together
                        // the two still add up to the detail's former quantity, apart from
                        // rounding.
                        provider.UpdateBO(detailLocking, false, false);
                    }

                    // Stop once the line quantity is covered. The negated test also stops on NaN.
                    if (!(quantity > 0))
                    {
                        break;
                    }
                }

            }

            // The proposal line's own reservation is always written for the full line quantity,
            // whether or not older reservations covered it.
            using (TordeniaInventoryLockingDetail inventoryLockingDetail = provider.GetNewBO())
            {
                // The reservation is based on the proposal line itself: its ObjType, DocEntry and
                // LineNum. DeleteInventoryLocking and CloseLine look locks up by such a base.
                inventoryLockingDetail.BaseType = pickListProposal.ObjType;
                inventoryLockingDetail.BaseEntry = pickListProposal.DocEntry.Value;
                inventoryLockingDetail.BaseLine = line.LineNum.Value;
                inventoryLockingDetail.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
                inventoryLockingDetail.ItemCode = line.ItemCode;
                inventoryLockingDetail.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
                // Example: 3 units of 12 with 0 UoM decimals reserve 36. With a QuantityPerUom of
                // 0.5 and 0 decimals, 3 units give 1.5, which is rounded to a whole number.
                inventoryLockingDetail.Quantity = FormattingHelper.RoundSAPDecimal((line.Quantity * line.QuantityPerUom), itemInfo.UomDecimals);
                inventoryLockingDetail.QualityStatusCode = line.QualityStatusCode;
                inventoryLockingDetail.InventoryLockingLevel = line.InventoryLockingLevel;
                inventoryLockingDetail.InventoryLockStatusCode = inventoryLockStatusCode;
                // The UoM2 values are taken from the line without conversion, whereas the moved
                // temporary locks have their weight recalculated from pieces.
                inventoryLockingDetail.QuantityUom2 = line.QuantityUom2;
                inventoryLockingDetail.Uom2 = line.Uom2;
                inventoryLockingDetail.TordeniaWhsCode = tordeniaWarehouseCode;

                provider.AddBO(inventoryLockingDetail);
            }

            // An explicit QuantityForTempLock adds one more FIXED temporary lock against the base
            // line. The base entry and base line must be set here, or reading their Value throws.
            if (line.QuantityForTempLock.HasValue)
            {
                // This lock's quantity is QuantityForTempLock as given, neither multiplied by
                // QuantityPerUom nor rounded. Its locking level is always ItemDetail, whatever the
                // line's own level.
                using (TordeniaTempInventoryLocking tempLocking = tempProvider.GetNewBO())
                {
                    tempLocking.LockedByType = "TORDENIA_PLPH";
                    tempLocking.LockedByEntry = pickListProposal.DocEntry.Value;
                    tempLocking.LockedByLine = line.LineNum.Value;

                    tempLocking.BaseType = line.BaseType;
                    tempLocking.BaseEntry = line.BaseEntry.Value;
                    tempLocking.BaseLine = line.BaseLine.Value;

                    tempLocking.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
                    tempLocking.ItemCode = line.ItemCode;
                    tempLocking.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
                    tempLocking.Quantity = line.QuantityForTempLock.Value;
                    tempLocking.QualityStatusCode = line.QualityStatusCode;
                    tempLocking.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
                    tempLocking.InventoryLockStatusCode = inventoryLockStatusCode;
                    tempLocking.QuantityUom2 = line.QuantityUom2;
                    tempLocking.Uom2 = line.Uom2;
                    tempLocking.TordeniaWhsCode = tordeniaWarehouseCode;

                    tempProvider.AddBO(tempLocking);
                }
            }
        }

        /// <summary>
        /// Releases what AddLine took. The base-line quantity lock of a sales-type base goes first,
        /// then the line's own reservations, and then the base provider removes the line. Temporary
        /// locks owned by the line are not touched here.
        /// </summary>
        protected override void DeleteLine(TordeniaBusinessObjectLine line)
        {
            var picklistProposalLine = line as TordeniaPickListProposalLinePL;

            if (picklistProposalLine?.BaseType != null)
            {
                if (Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesOrder, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesQuotation, picklistProposalLine.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, picklistProposalLine.BaseType))
                {
                    var lineLockProvider = new TordeniaDocumentLineLockProviderPL(this.Connection);
                    lineLockProvider.UnlockQuantitySalesOrderLineByPickListProposalLine(picklistProposalLine, null);
                }
            }

            if (picklistProposalLine != null)
            {
                // The reservation lookup uses the line's DocEntry and LineNum, so it needs a line
                // that has been stored.
                DeleteInventoryLocking(picklistProposalLine);
            }

            base.DeleteLine(line);
        }

        /// <summary>
        /// Deletes every inventory locking detail whose base is this proposal line, inside one
        /// transaction scope that completes only after each delete has succeeded.
        /// </summary>
        protected virtual void DeleteInventoryLocking(TordeniaPickListProposalLinePL line)
        {
            Validate.IsNotNull(line, "PickListProposalLine");

            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaInventoryLockingDetailProvider lockProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);
                // DocEntry.Value throws for a line that has not been saved, so only stored lines
                // can have their reservations removed here.
                foreach (TordeniaInventoryLockingDetail invLockDetail in
                    lockProvider.GetInventoryLockingDetailsByBase(Utilities.SboAttributeHelper.GetObjectType(typeof(TordeniaPickListProposalPL)), line.DocEntry.Value, line.LineNum, true))
                {
                    lockProvider.DeleteBO(invLockDetail);
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Adds the proposal and its lines in one transaction scope, then writes the serial-number
        /// links, and returns the DocEntry string from the base add. If any step throws, Complete
        /// is never reached and the scope is disposed without completing.
        /// </summary>
        public override string AddBO(TordeniaPickListProposalPL bo)
        {
            string picklistProposalDocEntry;
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Header stock statuses are recomputed from the lines before every add or update.
                SetStockStatuses(bo);

                try
                {
                    // Item caching in the locking provider is switched on only while lines are
                    // added, and is always reset, even when the add fails.
                    TordeniaInventoryLockingDetailProvider.SetCachingItri(true);
                    picklistProposalDocEntry = base.AddBO(bo);
                }
                finally
                {
                    TordeniaInventoryLockingDetailProvider.SetCachingItri(false);
                }

                // Serial-number links need the DocEntry assigned by the add, so they are written
                // after it inside the same transaction.
                base.RunTransactionNotification(bo, SboTransactionType.Add);

                var serialNumberLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);
                foreach (var line in bo.Lines)
                {
                    // A line with a null or empty serial list adds no links. Each serial number
                    // gets one link keyed by the proposal DocEntry, the LineNum and the object
                    // type.
                    if (line.ListOfSerialNumbers != null && line.ListOfSerialNumbers.Count > 0)
                    {
                        foreach (var serialNumber in line.ListOfSerialNumbers)
                        {
                            using (var link = serialNumberLinkProvider.GetNewBO())
                            {
                                link.BaseEntry = bo.DocEntry.Value;
                                link.BaseLine = line.LineNum;
                                // The object type comes from the class attribute of the proposal
                                // type, the same value DeleteInventoryLocking uses for its
                                // lookups.
                                link.BaseType = Utilities.SboAttributeHelper.GetObjectType(typeof(TordeniaPickListProposalPL));
                                link.SerialKey = serialNumber.SerialKey;

                                serialNumberLinkProvider.AddBO(link);
                            }
                        }
                    }
                }

                ts.Complete();
            }

            return picklistProposalDocEntry;
        }

        /// <summary>
        /// Recomputes the header statuses, saves through the base provider and raises an update
        /// notification, all in one transaction scope. UpdateAfterQuantityAdjustment and
        /// AdjustQuantityOfProposalLinesForClosedPickLists call it several times inside their own
        /// scopes.
        /// </summary>
        public override void UpdateBO(TordeniaPickListProposalPL bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                SetStockStatuses(bo);
                base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
                base.RunTransactionNotification(bo, SboTransactionType.Update);

                ts.Complete();
            }
        }

        /// <summary>
        /// Runs the lock cleanup, the base delete and the delete notification in one scope.
        /// IsDeleteBOValid is a separate method that this one does not call.
        /// </summary>
        public override void DeleteBO(TordeniaPickListProposalPL bo)
        {
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Temporary locks are turned back into regular locks before the document rows are
                // removed.
                this.CleanupLockings(bo);
                base.DeleteBO(bo);
                base.RunTransactionNotification(bo, SboTransactionType.Delete);

                ts.Complete();
            }
        }

        /// <summary>
        /// Opens no transaction scope of its own around the three steps.
        /// </summary>
        public override void CloseDocument(TordeniaPickListProposalPL document)
        {
            // Order matters: lockings are restored first, then a linked transfer request may be
            // closed, then the document itself is closed.
            this.CleanupLockings(document);
            this.CloseWhsTransferRequest(document);
            base.CloseDocument(document);
        }

        /// <summary>
        /// Checks whether any open pick list still refers to the proposal and hands the result to
        /// ResetTempLockingToLocking. DocEntry.Value means the proposal must already be stored.
        /// </summary>
        private void CleanupLockings(TordeniaPickListProposalPL document)
        {
            var provider = new TordeniaTempInventoryLockingProviderPL(this.Connection);
            String query = SboCommands.GetQueryGetTheOpenedPicklistInPicklistProposal(document.DocEntry.Value, this.Connection.DbCultureInfo);
            Boolean openPickListsFound;
            // The recordset is disposed right after its count is read; only the boolean is kept.
            using (var result = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                openPickListsFound = result.RecordCount > 0;
            }
            // The second argument tells the locking provider whether no open pick list still
            // depends on this proposal.
            provider.ResetTempLockingToLocking(document, !openPickListsFound);
        }

        /// <summary>
        /// Runs only for WhsTransfer proposals and reads Lines[0], so such a proposal needs at
        /// least one line when it is closed.
        /// </summary>
        private void CloseWhsTransferRequest(TordeniaPickListProposalPL document)
        {
            if (document.PickObjType == TordeniaPickObjectType.WhsTransfer)
            {
                // Only the first line is inspected; a transfer proposal is taken to come from a
                // single transfer request. The request is closed only on an SBO connection, and
                // only when no other proposal still links to it.
                if (document.Lines[0].BaseEntry != null && document.Lines[0].BaseType == "1250000001" 
                    && (this.Connection is SboConnection))
                {
                    string query = Fensanix.Sbo.Logex.Data.SboCommands.GetAllPicklistProposalsLinkedToWhsTransfer(document.Lines[0].BaseEntry, document.Lines[0].DocEntry);
                    using (var results = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        if (results.RecordCount == 0)
                        {
                            int whsTransferDocEntry = document.Lines[0].BaseEntry.Value;
                            // The transfer request provider uses the SboConnection property, which
                            // the condition above has limited to the case where Connection is an
                            // SboConnection.
                            TordeniaStockTransferRequestProvider whsTransferProvider = new TordeniaStockTransferRequestProvider(this.SboConnection);
                            using (var whsTransfer = whsTransferProvider.GetBO(whsTransferDocEntry))
                            {
                                whsTransferProvider.CloseBO(whsTransfer);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the base provider close the line first, then releases the lock on a sales-type base
        /// line and deletes the line's own reservations. Temporary locks owned by the line are not
        /// touched here.
        /// </summary>
        protected override void CloseLine(TordeniaPickListProposalLinePL line)
        {
            base.CloseLine(line);

            // Unlike the other checks, this one runs even when BaseType is null; it depends on
            // IsSameObjectType returning false for null.
            if (Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesOrder, line.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, line.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesQuotation, line.BaseType) ||
                    Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice, line.BaseType))
            {
                TordeniaDocumentLineLockProviderPL lineLockProvider =
                    new TordeniaDocumentLineLockProviderPL(this.Connection);
                lineLockProvider.UnlockQuantitySalesOrderLineByPickListProposalLine(line, null);
            }

            TordeniaInventoryLockingDetailProvider provider = new TordeniaInventoryLockingDetailProvider(this.Connection);

            // Performs the same lookup as DeleteInventoryLocking, but without a transaction scope
            // of its own.
            foreach (TordeniaInventoryLockingDetail lockingDetail in provider.GetInventoryLockingDetailsByBase(
                Utilities.SboAttributeHelper.GetObjectType(typeof(TordeniaPickListProposalPL)), line.DocEntry.Value,
                line.LineNum, true))
            {
                provider.DeleteBO(lockingDetail);
            }
        }

        /// <summary>
        /// Called when a pick list line takes stock from a proposal line. It records the picked
        /// quantity on first use, drops the proposal line's reservations and saves the line, all in
        /// one scope.
        /// </summary>
        internal void ConsumePickListProposalLineByPickListLine(TordeniaPickListLine pickListLine)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("PickListLine with docEntry '{0}' and lineNum '{1}' is consuming '{2}' items from line of type '{3}' docEntry '{4}' and lineNum '{5}'.",
                        pickListLine.DocEntry, pickListLine.LineNum, pickListLine.Quantity, pickListLine.BaseType, pickListLine.BaseEntry, pickListLine.BaseLine);
                }

                // The pick list line's BaseEntry and BaseLine point to the proposal line, and
                // Value throws InvalidOperationException when either is null.
                TordeniaPickListProposalLinePL pickListProposalLine = this.GetDocLineOfBO(pickListLine.BaseEntry.Value, pickListLine.BaseLine.Value, true);

                // PickListQuantity is recorded only on the first consumption, and only when it
                // fits the proposal line. Later pick lines do not accumulate.
                if (pickListLine.Quantity <= pickListProposalLine.Quantity && pickListProposalLine.PickListQuantity == 0)
                {
                    // Example: for a proposal line of 10, a first pick line of 6 records 6, and a
                    // later one of 4 leaves it at 6. A first pick line of 12 records nothing.
                    pickListProposalLine.PickListQuantity = pickListLine.Quantity;
                }

                // Once picked, the proposal line's reservation is released, because the pick list
                // takes over the stock.
                DeleteInventoryLocking(pickListProposalLine);
                
                // Only this line is saved. The header stock statuses are not recomputed, because
                // UpdateBO is not called.
                base.UpdateLineOfBO(pickListProposalLine);

                scope.Complete();
            }
        }

        /// <summary>
        /// Combines one status per line into a header status. The first line sets the start value;
        /// any mix of statuses gives YELLOW. For example, GREEN, GREEN gives GREEN; GREEN, RED
        /// gives YELLOW; RED, RED gives RED. With no lines the result is GREEN.
        /// </summary>
        private static TordeniaPickListProposalStockStatus GetStockStatus(TordeniaPickListProposalPL pickListProposal, System.Reflection.PropertyInfo lineProperty)
        {
            TordeniaPickListProposalStockStatus stockStatus;
            var firstEntry = true;
            stockStatus = TordeniaPickListProposalStockStatus.All;
            foreach (var line in pickListProposal.Lines)
            {
                // Each line's status is read by reflection from the given property and unboxed to
                // the enum.
                var lineStockStatus = (TordeniaPickListProposalStockStatus)lineProperty.GetValue(line, null);

                if (firstEntry)
                {
                    stockStatus = lineStockStatus;
                    firstEntry = false;
                }
                else
                {
                    switch (lineStockStatus)
                    {
                        case TordeniaPickListProposalStockStatus.None:
                            // None after a run of All gives Partially, and after None it stays
                            // None. Example: All, None gives Partially, while None, None gives
                            // None.
                            if (stockStatus == TordeniaPickListProposalStockStatus.All)
                            {
                                stockStatus = TordeniaPickListProposalStockStatus.Partially;
                            }
                            break;
                        case TordeniaPickListProposalStockStatus.Partially:
                            stockStatus = TordeniaPickListProposalStockStatus.Partially;
                            break;
                        case TordeniaPickListProposalStockStatus.All:
                            // All after anything other than All gives Partially. Example: None,
                            // All gives Partially, while All, All stays All.
                            if (stockStatus != TordeniaPickListProposalStockStatus.All)
                            {
                                stockStatus = TordeniaPickListProposalStockStatus.Partially;
                            }
                            break;
                        default:
                            // The message always shows NotExpiredStockStatus, whichever property
                            // is being combined.
                            throw new FensanixException(string.Format("Not supported pick list proposal stock status '{0}'", line.NotExpiredStockStatus));
                    }
                }
            }
            return stockStatus;
        }

        /// <summary>
        /// The property names are passed as strings. If either line property is renamed,
        /// GetProperty returns null and GetStockStatus fails at the first line.
        /// </summary>
        private static void SetStockStatuses(TordeniaPickListProposalPL pickListProposal)
        {
            Type type = typeof(TordeniaPickListProposalLinePL);
            pickListProposal.FullStockStatus = GetStockStatus(pickListProposal, type.GetProperty("FullStockStatus"));
            pickListProposal.NotExpiredStockStatus = GetStockStatus(pickListProposal, type.GetProperty("NotExpiredStockStatus"));
        }

        /// <summary>
        /// Adds to the base provider's errors rather than replacing them, so the result is empty
        /// only when both the base checks and the pick list check pass.
        /// </summary>
        public override Collection<FensanixError> IsDeleteBOValid(TordeniaPickListProposalPL bo)
        {
            Collection<FensanixError> errors = base.IsDeleteBOValid(bo);

            var alreadyUsed = false;
            // A proposal from which any pick list quantity has been taken cannot be deleted.
            foreach (var line in bo.Lines)
            {
                // Example: lines with PickListQuantity 0, 0 and 3 block the delete, while all
                // zeros allow it.
                if (line.PickListQuantity > 0)
                {
                    alreadyUsed = true;
                    break;
                }
            }
            
            if (alreadyUsed)
            {
                errors.Add(FensanixErrors.PickListProposalAlreadyUsed(s_log, bo.DocEntry.Value));
            }

            return errors;
        }

        /// <summary>
        /// Returns the open recordset, which the caller must dispose. A null routeLineNum is passed
        /// on to the query builder as it is.
        /// </summary>
        public ISboRecordset GetPickListProposalsOfRouteLine(int routeDocEntry, int? routeLineNum)
        {
            string query = SboCommands.GetQueryGetPickListProposalsOfRouteLine(routeDocEntry, routeLineNum, this.Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }

        /// <summary>
        /// Works like GetPickListProposalsOfRouteLine, but uses the query for open proposals only.
        /// The caller disposes the recordset.
        /// </summary>
        public ISboRecordset GetOpenPickListProposalsOfRouteLine(int routeDocEntry, int? routeLineNum)
        {
            string query = SboCommands.GetQueryGetOpenPickListProposalsOfRouteLine(routeDocEntry, routeLineNum, this.Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }

        public int? GetPickListProposalOfRouteForCustomerOnAddress(int route, string cardCode, string shipToCode)
        {
            s_log.DebugFormat("Getting pick list proposal of route with code '{0}' for customer with code '{1}' at address '{2}'.", route, cardCode, shipToCode);
            int? entry = null;
            var query = SboCommands.GetQueryGetPickListProposalOfRouteForCustomerOnAddress(route, cardCode, shipToCode, this.Connection.DbCultureInfo);

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                var count = recordset.RecordCount;

                // A route, customer and ship-to address should match at most one proposal. More
                // than one throws; none returns null.
                switch (count)
                {
                    case 0:
                        s_log.DebugFormat("Pick list proposal of route with code '{0}' for customer with code '{1}' at address '{2}' does not exist.",
                            route, cardCode, shipToCode);
                        break;
                    case 1:
                        // The value is unboxed straight to int, so the DocEntry column must come
                        // back as a boxed Int32.
                        entry = (int)recordset["DocEntry"];
                        s_log.DebugFormat("Pick list proposal of route with code '{0}' for customer with code '{1}' at address '{2}' found with entry '{3}'.", route, cardCode, shipToCode, entry.Value);
                        break;
                    default:
                        s_log.DebugFormat("'{0}' Pick list proposal stops found with code '{1}' for customer with code '{2}' at address '{3}'", count, route, cardCode, shipToCode);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaOseGeneral).ToString(), count));
                }
            }
            return entry;
        }

        /// <summary>
        /// Collects DocEntry from every row in query order. No matches give an empty collection,
        /// never null.
        /// </summary>
        public Collection<int> GetPickListProposalForCustomerAndShipToAddress(string customer, string shipToAddress)
        {
            s_log.DebugFormat("Getting pick list proposal for customer '{0}' with ship to address '{1}'", customer, shipToAddress);

            Collection<int> results = new Collection<int>();

            string query = SboCommands.GetQueryGetPickListProposalForCustomerAndShipToAddress(customer, shipToAddress, this.Connection.DbCultureInfo);

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!recordset.EoF)
                {
                    results.Add(recordset.GetTypedValue<int>("DocEntry"));
                    recordset.MoveNext();
                }
            }

            return results;
        }

        /// <summary>
        /// Works like GetPickListProposalForCustomerAndShipToAddress, but filters by document
        /// references and warehouse code. docRefs must not be null, because its Count is read
        /// first.
        /// </summary>
        public Collection<int> GetPickListProposalsForDocRef(Collection<DocumentRef> docRefs, string tordeniaWarehouseCode)
        {
            s_log.Debug("Getting pick list proposal for doc refs");

            Collection<int> results = new Collection<int>();

            // An empty reference list returns an empty collection without running a query.
            if (docRefs.Count == 0)
            {
                return results;
            }

            string query = SboCommands.GetQueryGetPickListProposalsForDocRef(docRefs, tordeniaWarehouseCode, this.Connection.DbCultureInfo);

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!recordset.EoF)
                {
                    results.Add(recordset.GetTypedValue<int>("DocEntry"));
                    recordset.MoveNext();
                }
            }

            return results;
        }

        /// <summary>
        /// Finds the customer's sales documents for the address and generates proposals for them.
        /// With no documents it returns an empty collection without touching the generator.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForCustomerAddress(string customer, string shipToAddress, string warehouse, ProgressChangedEventHandler progress, string loadingDock)
        {
            var picklistProposalHelper = new PickListProposalHelperPL(this.Connection);
            var docEntries = picklistProposalHelper.GetSalesDocumentEntriesForCustomerAddress(customer, shipToAddress);
            
            if (docEntries.Count != 0)
            {
                // The arguments follow the order of the five-parameter overload, so the null here
                // is overruleParameters and loadingDock comes last.
                return this.GeneratePickListProposalsForSalesOrders(docEntries, warehouse, progress, null, loadingDock);
            }
            else
            {
                return new Collection<int>();
            }
        }

        /// <summary>
        /// Convenience overload that discards the list of sales documents in error.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesOrders(Collection<DocumentRef> salesOrderDocEntries, string warehouse,
            ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters, String loadingDock)
        {
            Collection<DocumentRef> _;
            return this.GeneratePickListProposalsForSalesOrders(salesOrderDocEntries, warehouse, loadingDock, progress, overruleParameters, out _);
        }

        /// <summary>
        /// Passes null lines, so proposals are generated for whole documents.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesOrders(Collection<DocumentRef> salesOrderDocEntries, string warehouse, String loadingDock,
            ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters, out Collection<DocumentRef> salesDocumentsInError)
        {
            salesDocumentsInError = null;
            return this.GeneratePickListProposalsForSalesOrders(salesOrderDocEntries, null, warehouse, loadingDock, progress, overruleParameters, out salesDocumentsInError);
        }

        /// <summary>
        /// Main sales path. It resolves a new generator and the PLPGEN parameters, applies the
        /// overrides, attaches the progress handler and runs the generator. salesDocumentsInError
        /// is whatever the generator returns, or null when nothing ran.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesOrders(Collection<DocumentRef> salesOrderDocEntries,
           List<DocumentLineRef> salesOrderDocLines, string warehouse, String loadingDock,
           ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters, out Collection<DocumentRef> salesDocumentsInError)
        {
            salesDocumentsInError = null;
            Collection<int> results = null;

            IPickListProposalGenerator generator = this.GetPickListProposalGenerator();
            IDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersProposalGenerator();

            // With no generator or no parameters, the result is null rather than an empty
            // collection.
            if (generator != null && generatorParameters != null)
            {
                if (overruleParameters != null)
                {
                    // Overrides are applied to a deep copy, so the parameter dictionary the
                    // provider returned is left unchanged.
                    var tmpParameters = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(generatorParameters);
                    foreach (var kvp in overruleParameters)
                    {
                        // Overrides replace or add entries by key. Example: parameters A and B
                        // with overrides for B and C give A, the overriding B, and C.
                        tmpParameters[kvp.Key] = kvp.Value;
                    }
                    generatorParameters = tmpParameters;
                }

                if (progress != null)
                {
                    // Each call creates a new generator instance, so the attached handler goes
                    // with that instance and is not detached.
                    generator.ProgressChanged += progress;
                }

                // An empty lines list is turned into null, so the generator sees either real lines
                // or none.
                if (salesOrderDocLines != null && salesOrderDocLines.Count > 0)
                {
                    results = generator.GeneratePickListProposalsForSalesDocs(generatorParameters, salesOrderDocEntries, salesOrderDocLines, warehouse, loadingDock, out salesDocumentsInError);
                }
                else
                {
                    results = generator.GeneratePickListProposalsForSalesDocs(generatorParameters, salesOrderDocEntries, null, warehouse, loadingDock, out salesDocumentsInError);
                }
            }

            return results;
        }

        /// <summary>
        /// Passes null lines, so whole transfer requests are used.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(Collection<DocumentRef> whsTransferRequests, string warehouse, String loadingDock,
            ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters)
        {
            return this.GeneratePickListProposalsForWarehouseTransferRequests(whsTransferRequests, null, warehouse, loadingDock, progress, overruleParameters);
        }

        /// <summary>
        /// Follows the same pattern as the sales overload, but passes the lines list to the
        /// generator unchanged, whether empty or not. The result is null when no generator or
        /// parameters are available.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(Collection<DocumentRef> whsTransferRequests, List<DocumentLineRef> whsTransferRequestLines, string warehouse, String loadingDock,
           ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters)
        {
            Collection<int> results = null;

            IPickListProposalGenerator generator = this.GetPickListProposalGenerator();
            IDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersProposalGenerator();

            if (generator != null && generatorParameters != null)
            {
                if (overruleParameters != null)
                {
                    var tmpParameters = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(generatorParameters);
                    foreach (var kvp in overruleParameters)
                    {
                        tmpParameters[kvp.Key] = kvp.Value;
                    }
                    generatorParameters = tmpParameters;
                }

                if (progress != null)
                {
                    generator.ProgressChanged += progress;
                }                

                results = generator.GeneratePickListProposalsForWarehouseTransferRequests(generatorParameters, whsTransferRequests, whsTransferRequestLines, warehouse, loadingDock);
            }

            return results;
        }

        /// <summary>
        /// Follows the same pattern for production orders, handing productionLine to the generator
        /// with the warehouse. The result is null when nothing ran.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForProduction(Collection<DocumentRef> productionOrders, string warehouse, String productionLine,
          ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters)
        {
            Collection<int> results = null;

            IPickListProposalGenerator generator = this.GetPickListProposalGenerator();
            IDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersProposalGenerator();

            if (generator != null && generatorParameters != null)
            {
                if (overruleParameters != null)
                {
                    var tmpParameters = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(generatorParameters);
                    foreach (var kvp in overruleParameters)
                    {
                        tmpParameters[kvp.Key] = kvp.Value;
                    }
                    generatorParameters = tmpParameters;
                }

                if (progress != null)
                {
                    generator.ProgressChanged += progress;
                }

                results = generator.GeneratePickListProposalsForProductionOrders(generatorParameters, productionOrders, warehouse, productionLine);
            }

            return results;
        }

        /// <summary>
        /// Unlike the other generator entry points, starts with an empty collection, so missing
        /// configuration yields an empty result rather than null.
        /// </summary>
        public Collection<int> GenerateInventoryTransferRequestForProductionOrders(Collection<DocumentRef> productionOrders, string warehouse, String productionLine,
          ProgressChangedEventHandler progress, IDictionary<string, TordeniaParameterValue> overruleParameters)
        {
            Collection<int> results = new Collection<int>();

            IPickListProposalGenerator generator = this.GetPickListProposalGenerator();
            IDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersProposalGenerator();

            if (generator != null && generatorParameters != null)
            {
                if (overruleParameters != null)
                {
                    var tmpParameters = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(generatorParameters);
                    foreach (var kvp in overruleParameters)
                    {
                        tmpParameters[kvp.Key] = kvp.Value;
                    }
                    generatorParameters = tmpParameters;
                }

                if (progress != null)
                {
                    generator.ProgressChanged += progress;
                }

                results = generator.GenerateInventoryTransferRequestForProductionOrders(generatorParameters, productionOrders, warehouse, productionLine);
            }

            return results;
        }

        /// <summary>
        /// Reads the parameter values stored under PLPGEN, the same code that names the generator
        /// extension. The four flags are passed on as they are.
        /// </summary>
        public TordeniaDictionary<String, TordeniaParameterValue> GetParametersProposalGenerator()
        {
            var provider = new TordeniaParameterValueProvider(Connection);
            return provider.GetParameterValuesAsDictionary("PLPGEN", true, true, true, true);
        }

        /// <summary>
        /// Returns a new generator instance on every call, with this provider's Connection
        /// assigned, or null when no type could be resolved.
        /// </summary>
        private IPickListProposalGenerator GetPickListProposalGenerator()
        {
            // Double-checked lock around the static type cache. It locks the instance, so two
            // providers may both resolve the type, which only repeats the lookup. If the type is
            // not found it stays null and is resolved again on the next call.
            if (s_pickListProposalGeneratorType == null)
            {
                lock (this)
                {
                    if (s_pickListProposalGeneratorType == null)
                    {
                        TordeniaPropertyProvider provider = new TordeniaPropertyProvider(Connection);

                        // The PLPGEN property record supplies the extension code, and the
                        // extension's Type string names the generator type.
                        var prop = provider.GetBO("PLPGEN");

                        using (var extension = new TordeniaExtensionProvider(this.Connection).GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string type = extension.Type;
                                // Type.GetType searches only the calling assembly and mscorlib for
                                // a name that is not assembly-qualified, so a generator in another
                                // assembly needs an assembly-qualified name.
                                s_pickListProposalGeneratorType = System.Type.GetType(type);

                                if (s_pickListProposalGeneratorType == null)
                                {
                                    s_log.ErrorFormat("GetPickListProposalGenerator - The picklist proposal generator of type '{0}' can NOT be found.", type);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Picklist proposal generator - No picklist proposal generator is set.");
                            }
                        }
                    }
                }
            }

            if (s_pickListProposalGeneratorType != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor on the
                // configured type, and the cast fails if the type does not implement the generator
                // interface.
                IPickListProposalGenerator retVal = (IPickListProposalGenerator)Activator.CreateInstance(s_pickListProposalGeneratorType);
                // The connection is assigned after construction, so a generator cannot use it in
                // its constructor.
                retVal.Connection = Connection;
                return retVal;
            }

            return null;
        }

        /// <summary>
        /// Replaces the proposal lines whose quantity changed with new lines, matching them to the
        /// list by InternalKey. Each changed line is removed from the document, its base-line lock
        /// released and its temporary locks copied back into regular locks. Raw queries then delete
        /// the old rows and locks, and new lines with the new quantity are created after free-stock
        /// and ordered-quantity checks. Lines absent from the list stay as they are, and everything
        /// runs in one transaction scope.
        /// </summary>
        public void UpdateAfterQuantityAdjustment(TordeniaPickListProposalPL pickListProposal, String tordeniaWarehouseCode, Collection<PicklistProposalLineInfo> list)
        {
            // New lines are numbered after the highest existing LineNum. For example, lines 0, 1
            // and 4 give a first new line of 5.
            int count = 0;
            foreach (var line in pickListProposal.Lines)
            {
                count = Math.Max(count, line.LineNum.Value + 1);
            }

            Validate.IsNotNull(pickListProposal, "PickListProposal");

            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDocumentLineLockProviderPL documentLineLockProvider =
                   new TordeniaDocumentLineLockProviderPL(Connection);
                // The helper providers all share the proposal's connection and are created once
                // for the whole adjustment.
                TordeniaTempInventoryLockingProvider tempInventoryLockingProvider = new TordeniaTempInventoryLockingProvider(Connection);
                TordeniaInventoryLockingDetailProvider inventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                TordeniaSerialNumberLinkToDocumentProvider linkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);

                Collection<TordeniaPickListProposalLinePL> linesToBeRemoved = new Collection<TordeniaPickListProposalLinePL>();

                // Each proposal line is compared with the list entry that has the same
                // InternalKey. A line with no entry is kept.
                foreach (var line in pickListProposal.Lines)
                {
                    foreach (PicklistProposalLineInfo lineInfo in list)
                    {
                        if (line.InternalKey == lineInfo.InternalKey)
                        {
                            if (line.Quantity != lineInfo.Quantity)
                            {
                                linesToBeRemoved.Add(line);
                            }
                            else
                            {
                                // With an equal quantity, the line is kept unless it requires a
                                // minimum UoM2 and the list gives a different, non-null UoM2.
                                // Example: both quantities 10, MinimumQuantityUom2Required set,
                                // UoM2 5 on the line and 6 in the list, so the line is replaced.
                                if (!line.MinimumQuantityUom2Required || lineInfo.QuantityUom2 == null ||
                                    line.QuantityUom2 == lineInfo.QuantityUom2)
                                {
                                    break;
                                }

                                linesToBeRemoved.Add(line);
                            }
                            break;
                        }
                    }
                }

                // Holds the item codes of the group of new lines not yet saved. A repeated item
                // code closes the group.
                Collection<string> listOfGroup = new Collection<string>();

                //Delete Removed Lines

                if (linesToBeRemoved.Count > 0)
                {
                    // The base-line unlock below runs for every removed line, whatever its base
                    // type.
                    foreach (var line in linesToBeRemoved)
                    {
                        // Each removed line gives back its base-line quantity lock, and its
                        // temporary locks are turned back into regular inventory locks before the
                        // rows are deleted.
                        pickListProposal.Lines.Remove(line);

                        //Unlock the line

                        documentLineLockProvider.UnlockQuantitySalesOrderLineByPickListProposalLine(line, null);

                        //Unlock all the Temporary locks of the line
                        var tempInventoryLocks = tempInventoryLockingProvider.GetTempInventoryLockingByLockedBy(pickListProposal.ObjType, pickListProposal.DocEntry.Value, line.LineNum);
                        // A null result means there are no temporary locks to restore.
                        if (tempInventoryLocks != null)
                        {
                            foreach (var tempLock in tempInventoryLocks)
                            {
                                using (var inventoryLock = inventoryLockingDetailProvider.GetNewBO())
                                {
                                    // The temporary lock's data is copied into a new regular lock.
                                    // The temporary rows themselves are removed by a query further
                                    // down.
                                    inventoryLockingDetailProvider.CopyFromTempInventoryLocking(inventoryLock, tempLock);
                                    inventoryLockingDetailProvider.AddBO(inventoryLock);
                                }
                            }
                        }

                    }

                    //Deleting All Lines is too simple. Any line that is created on a wrong moment ( when a line is removed temporarly )
                    //Would be left out. And we need larger lines to get grouped before smaller lines ( or larger linenum in picklist proposal lines )
                    string tmpQuery = SboCommands.GetQueryDeleteProposalLines(linesToBeRemoved, this.Connection.DbCultureInfo);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, tmpQuery, Connection);
                    // The reservations and temporary locks of the replaced lines are deleted by
                    // query only after the temporary locks have been copied into regular locks
                    // above.
                    tmpQuery = SboCommands.GetQueryDeleteLockingFromProposalLines(pickListProposal.DocEntry.Value, linesToBeRemoved, this.Connection.DbCultureInfo);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, tmpQuery, Connection);
                    tmpQuery = SboCommands.GetQueryDeleteTempLockingFromProposalLines(pickListProposal.DocEntry.Value, linesToBeRemoved, this.Connection.DbCultureInfo);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, tmpQuery, Connection);

                    // The header-only update after the raw deletes saves the reduced line set
                    // before the replacement lines are created.
                    UpdateBO(pickListProposal, true, false);

                    //Add New Lines.
                    var openQuantities = new TordeniaDictionary<String, Double>();
                    // Open quantities of the base lines are read only for sales proposals. The key
                    // has the form "objType|docEntry|lineNum".
                    if (pickListProposal.PickObjType == TordeniaPickObjectType.Sales)
                    {
                        // Only the base lines of removed lines are queried, so only those keys
                        // enter openQuantities.
                        string query = SboCommands.GetQueryGetOpenQuantityBySalesDocLines(linesToBeRemoved, this.Connection.DbTool);
                        using (var results = new TordeniaCommandProviderInternal(this.Connection).RunQuery(query))
                        {
                            while (!results.EoF)
                            {
                                string objType = Convert.ToString(results["ObjType"]);
                                int baseEntry = results.GetTypedValue<int>("DocEntry");
                                int baseLine = results.GetTypedValue<int>("LineNum");
                                // The open quantity is later reduced by the list quantity as
                                // given, not multiplied by QuantityPerUom.
                                double quantity = results.GetTypedValue<double>("OpenQty");

                                openQuantities.Add(objType + "|" + baseEntry + "|" + baseLine, quantity);

                                results.MoveNext();
                            }
                        }
                    }

                    var osewarProvider = new TordeniaOseCompanyProvider(Connection);
                    TordeniaOseCompanyInfo osecompany = null;
                    TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);

                    // Errors are collected across all replaced lines instead of being thrown at
                    // once, so every line is still rebuilt in memory before the first error is
                    // thrown.
                    var errors = new List<FensanixException>();
                    foreach (var line in linesToBeRemoved)
                    {
                        //Collect all changes per iteration 
                        var lineInfo = itemInfoProvider.GetCachedItemInfo(line.ItemCode);

                        // When an item code repeats, the pending group is saved first. This way
                        // earlier replacement lines lock their stock before the free-stock check
                        // for the next line of the same item.
                        if (listOfGroup.Contains(line.ItemCode))
                        {
                            //Save the results of the group if the group is being finished
                            this.UpdateBO(pickListProposal, false, false);
                            listOfGroup.Clear();
                        }
                        // Example: removed lines for items A, B, A are saved after A and B are
                        // queued, just before the second A. Items A, B, C are saved only at the
                        // end.
                        listOfGroup.Add(line.ItemCode);

                        //Continue further doing inventoryProvider changes

                        double availableQuantity = 0;

                        // Free stock is counted only for inventory items that use locking.
                        if (line.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking && lineInfo.IsInventoryItem)
                        {
                            // The search leaves out stock held for the line's own base document
                            // and stock in disallowed locations, and uses the due date plus shelf
                            // life to decide what counts as expired.
                            GetFreeStockParams searchParam = new GetFreeStockParams
                            {
                                ItemTransactionalInfoKey =
                                    line.ItemTransactionalInfoKey,
                                GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate,
                                ItemCode = line.ItemCode,
                                CardCode = pickListProposal.CardCode,
                                DateToGetExpiredStock = pickListProposal.DueDate,
                                QualityStatusCodes = new Collection<string> { line.QualityStatusCode },
                                AddShelfLifeToDateToGetExpiredStock = true,
                                OrderBy = FreeStockOrderBy.POSITION,
                                IgnoreDocEntry = line.BaseEntry,
                                IgnoreDocLine = line.BaseLine,
                                IgnoreDocType = line.BaseType,
                                ExcludeDisallowedLocations = true,
                                TordeniaWarehouseCode = tordeniaWarehouseCode
                            };

                            // A logistic unit key narrows the search to that unit and groups by
                            // LUID instead of by batch and best-before date.
                            if (line.LogisticUnitIdentKey != null)
                            {
                                searchParam.LogisticUnitIdentificationKey = line.LogisticUnitIdentKey;
                                searchParam.GroupingLevel = InventoryGroupingLevel.LUID;
                            }

                            using (var results = inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(searchParam))
                            {

                                while (!results.EoF)
                                {
                                    // Free stock is summed over all returned rows, whatever their
                                    // batch or location.
                                    availableQuantity += results.Quantity;
                                    results.MoveNext();
                                }
                            }
                        }

                        PicklistProposalLineInfo lineInfoInPicklistProposalLineInfo = null;
                        // Finds the list entry for this line, which is the same entry that caused
                        // the line to be replaced.
                        foreach (var proposalLineInfo in list)
                        {
                            if (proposalLineInfo.InternalKey == line.InternalKey)
                            {
                                lineInfoInPicklistProposalLineInfo = proposalLineInfo;
                                break;
                            }
                        }

                        // Lines without locking, and non-inventory items, skip the stock check by
                        // treating the requested quantity as available.
                        if (line.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemNoLocking ||
                            !lineInfo.IsInventoryItem)
                        {
                            // lineInfoInPicklistProposalLineInfo is not null here, because only
                            // lines matched to an entry of the input list were queued for removal.
                            availableQuantity = lineInfoInPicklistProposalLineInfo.Quantity *
                                                line.QuantityPerUom;
                        }

                        // The comparison is made in inventory units. Example: a list quantity of 3
                        // with QuantityPerUom 12 needs 36; free stock rows of 20 and 10 give 30,
                        // so an error is recorded and the loop carries on.
                        if (availableQuantity < lineInfoInPicklistProposalLineInfo.Quantity * line.QuantityPerUom)
                        {
                            errors.Add(new FensanixException(FensanixErrors_NotEnoughFreeStock(s_log, line.ItemCode, line.ItemTransactionalInfoKey, line.QualityStatusCode)));
                        }

                        // Example: BaseType X, BaseEntry 100 and BaseLine 2 give X|100|2. A null
                        // BaseEntry or BaseLine becomes an empty part, as in X||.
                        string openQuantityKey = line.BaseType + "|" + line.BaseEntry + "|" + line.BaseLine;

                        if (openQuantities.ContainsKey(openQuantityKey))
                        {
                            // Each replacement subtracts its quantity from the base line's open
                            // quantity. A negative result means the order is exceeded, which is
                            // allowed only when the company setting permits it.
                            openQuantities[openQuantityKey] -= lineInfoInPicklistProposalLineInfo.Quantity;
                            // Example: with 10 open, replacements of 4 and then 7 leave 6 and then
                            // -1, and the second adds an error unless exceeding is allowed.
                            // Company info is read once, on the first negative result.
                            if (openQuantities[openQuantityKey] < 0)
                            {
                                if (osecompany == null)
                                {
                                    osecompany = osewarProvider.GetCompanyInfo();
                                }

                                if (!osecompany.AllowPickListProposalExceedOrderedQuantity)
                                {
                                    errors.Add(new FensanixException(FensanixErrors_QuantityOnProposalLineMoreThanOrderedQuantity(s_log, pickListProposal.DocEntry, line.BaseEntry, line.BaseLine)));
                                }
                            }
                        }

                        //Prepare for adding a new line to picklist proposal

                        TordeniaPickListProposalLinePL addedLine = this.GetNewAddedLine(pickListProposal);
                        addedLine.SetLineNum(count);
                        count++;

                        addedLine.BaseEntry = line.BaseEntry;
                        addedLine.BaseLine = line.BaseLine;
                        addedLine.BaseType = line.BaseType;
                        addedLine.FullStockStatus = line.FullStockStatus;
                        addedLine.InventoryLockingLevel = line.InventoryLockingLevel;
                        addedLine.ItemCode = line.ItemCode;
                        addedLine.ItemDescription = line.ItemDescription;
                        addedLine.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
                        addedLine.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
                        addedLine.NotExpiredStockStatus = line.NotExpiredStockStatus;
                        addedLine.QualityStatusCode = line.QualityStatusCode;
                        addedLine.Quantity = lineInfoInPicklistProposalLineInfo.Quantity;
                        addedLine.QuantityPerUom = line.QuantityPerUom;
                        addedLine.Uom = line.Uom;
                        addedLine.Uom2 = line.Uom2;
                        addedLine.ForceBatch = line.ForceBatch;
                        addedLine.IsSampleOrder = line.IsSampleOrder;
                        addedLine.MinimumQuantityUom2Required = line.MinimumQuantityUom2Required;
                        // A list UoM2 is used only for lines that require a minimum UoM2.
                        // Otherwise the weight is recalculated from the new quantity.
                        if (addedLine.MinimumQuantityUom2Required && lineInfoInPicklistProposalLineInfo.QuantityUom2 != null)
                        {
                            addedLine.QuantityUom2 = lineInfoInPicklistProposalLineInfo.QuantityUom2;
                        }
                        else
                        {
                            addedLine.QuantityUom2 =
                                TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(addedLine.Quantity,
                                    lineInfo);
                        }

                        if (lineInfo.HasSerialNumber || lineInfo.HasSAPSerialNumber)
                        {
                            // The old line's serial links are found by the fixed type
                            // TORDENIA_PLPH, the proposal DocEntry and the old LineNum.
                            var serialNumberList = linkProvider.GetLinkedDocumentSerialNumberObject(
                                "TORDENIA_PLPH", line.DocEntry.Value, line.LineNum);

                            if (serialNumberList.Count > 0)
                            {
                                // Serial links move to the new line number only when their count
                                // fits the new quantity in inventory units.
                                if (Convert.ToDouble(serialNumberList.Count) >
                                    lineInfoInPicklistProposalLineInfo.Quantity * line.QuantityPerUom)
                                {
                                    // Example: 5 linked serials against a new quantity of 4 pieces
                                    // add an error, while 4 or fewer serials are moved to the new
                                    // line number.
                                    errors.Add(new FensanixException(
                                        FensanixErrors.LinkedSerialNumbersDoNotMatchDocumentQuantity(s_log,
                                            "TORDENIA_PLPH",
                                            line.DocEntry.Value, line.LineNum.Value)));
                                }
                                else
                                {
                                    foreach (var serialNumber in serialNumberList)
                                    {
                                        // Moving each link keeps the serial numbers with the
                                        // replacement line, and every link is saved on its own.
                                        serialNumber.BaseLine = addedLine.LineNum;
                                        linkProvider.UpdateBO(serialNumber, false, false);
                                    }
                                }
                            }
                        }
                    }

                    // All lines are checked first; only the first error is thrown, which rolls
                    // back the whole transaction.
                    if (errors.Count > 0)
                    {
                        throw errors[0];
                    }

                    //End updates, save the results of the group
                    UpdateBO(pickListProposal, false, false);

                    // Runs after the group save and covers only the base lines of removed sales
                    // lines, because other proposal types leave openQuantities empty.
                    foreach (var couple in openQuantities.Keys)
                    {
                        var coupleParts = couple.Split('|');
                        // Status follows what is still open on the order. If some quantity is left
                        // and every line of the base is GREEN, the last such line is marked
                        // YELLOW; if nothing is left, all its lines become GREEN.
                        if (openQuantities[couple] > 0)
                        {
                            TordeniaPickListProposalLinePL selectedLine = null;
                            foreach (var line in pickListProposal.Lines)
                            {
                                // Lines are matched to the key by string form. A null BaseEntry or
                                // BaseLine gives an empty string and matches the empty part of the
                                // key.
                                if (line.BaseType != coupleParts[0] || line.BaseEntry.ToString() != coupleParts[1] ||
                                    line.BaseLine.ToString() != coupleParts[2])
                                {
                                    continue;
                                }

                                if (line.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.All ||
                                    line.FullStockStatus != TordeniaPickListProposalStockStatus.All)
                                {
                                    // A single line of the base that is not All in both statuses
                                    // cancels the marking for that base.
                                    selectedLine = null;
                                    break;
                                }
                                selectedLine = line;
                            }

                            if (selectedLine != null)
                            {
                                selectedLine.FullStockStatus = TordeniaPickListProposalStockStatus.Partially;
                                selectedLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.Partially;
                            }
                        }
                        else if (openQuantities[couple] == 0)
                        {
                            // Reached only when the open quantity is exactly zero. A negative
                            // value, which gets this far only when exceeding is allowed, changes
                            // no status.
                            foreach (var line in pickListProposal.Lines)
                            {
                                if (line.BaseType != coupleParts[0] || line.BaseEntry.ToString() != coupleParts[1] || line.BaseLine.ToString() != coupleParts[2])
                                {
                                    continue;
                                }

                                line.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                line.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                            }
                        }
                    }
                }
                // The final save also runs when no line changed. UpdateBO recomputes the header
                // from the line statuses set above.
                UpdateBO(pickListProposal, false, false);
                ts.Complete();
            }
        }

        /// <summary>
        /// Sets the route line and location on the proposal, then the route on its pick lists, both
        /// in one transaction scope. Null route values are passed to the queries as given.
        /// </summary>
        public void UpdateRouteLine(int docEntry, int? routeDocEntry, int? routeLineNum, string locationCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetQueryUpdateRouteLineOfPickListProposal(docEntry, routeDocEntry, routeLineNum, locationCode, this.Connection.DbCultureInfo);
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);

                query = SboCommands.GetQueryUpdateRouteOfPickListsOnProposal(docEntry, routeDocEntry, this.Connection.DbCultureInfo);
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);

                scope.Complete();
            }
        }

        /// <summary>
        /// Copies the header fields and then every line into the destination, adding each line
        /// through AddLine so that locks are handled as for a new line. The destination's other
        /// header fields keep their values.
        /// </summary>
        public void CopyPickListProposal(TordeniaPickListProposalPL source, TordeniaPickListProposalPL destination)
        {

            destination.CardCode = source.CardCode;
            destination.CardName = source.CardName;
            destination.DestinationStorageLocation = source.DestinationStorageLocation;
            destination.DueDate = source.DueDate;
            destination.PickPackRemarks = source.PickPackRemarks;
            destination.Remarks = source.Remarks;
            destination.RouteLineDocEntry = source.RouteLineDocEntry;
            destination.RouteLineLineNum = source.RouteLineLineNum;
            destination.ShipToAddress = source.ShipToAddress;
            destination.ShipToCode = source.ShipToCode;
            foreach (TordeniaPickListProposalLinePL detailLocking in source.Lines)
            {
                CopyPickListProposalLine(detailLocking, destination, true);
            }
        }

        /// <summary>
        /// Builds a line from the source. With addToBO false, the line is only created and
        /// returned, neither added nor locked.
        /// </summary>
        public TordeniaPickListProposalLinePL CopyPickListProposalLine(TordeniaPickListProposalLinePL sourceLine, TordeniaPickListProposalPL destination, bool addToBO)
        {
            // With addToBO set, the line is added before its fields are copied, so any locking
            // done by AddLine sees the new line's defaults rather than the source values.
            TordeniaPickListProposalLinePL pickListProposalLine = this.GetNewLine(destination, false);

            if (addToBO == true)
            {
                this.AddLine(destination, pickListProposalLine);
            }

            pickListProposalLine.BaseEntry = sourceLine.BaseEntry;
            pickListProposalLine.BaseLine = sourceLine.BaseLine;
            pickListProposalLine.BaseType = sourceLine.BaseType;
            pickListProposalLine.InventoryLockingLevel = sourceLine.InventoryLockingLevel;
            pickListProposalLine.ItemCode = sourceLine.ItemCode;
            pickListProposalLine.ItemDescription = sourceLine.ItemDescription;
            pickListProposalLine.ItemTransactionalInfoKey = sourceLine.ItemTransactionalInfoKey;
            pickListProposalLine.LogisticUnitIdentKey = sourceLine.LogisticUnitIdentKey;
            pickListProposalLine.PickListQuantity = 0; // zero on copy
            pickListProposalLine.QualityStatusCode = sourceLine.QualityStatusCode;
            pickListProposalLine.Quantity = sourceLine.Quantity;
            pickListProposalLine.QuantityPerUom = sourceLine.QuantityPerUom;
            pickListProposalLine.QuantityUom2 = sourceLine.QuantityUom2;
            pickListProposalLine.Uom = sourceLine.Uom;
            pickListProposalLine.Uom2 = sourceLine.Uom2;
            pickListProposalLine.FullStockStatus = sourceLine.FullStockStatus;
            pickListProposalLine.NotExpiredStockStatus = sourceLine.NotExpiredStockStatus;
            pickListProposalLine.ForceBatch = sourceLine.ForceBatch;
            return pickListProposalLine;
        }

        /// <summary>
        /// Applies closed pick lists to a proposal. A fully picked line is closed, a partly picked
        /// line stays open with a reduced quantity, and a proposal with no lines left is closed.
        /// Everything runs in one transaction scope, and a DocEntry with no proposal does nothing.
        /// </summary>
        public void AdjustQuantityOfProposalLinesForClosedPickLists(int docEntry, Collection<TordeniaPickListLine> pickListLines)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDocumentLineLockProviderPL documentLineLockProvider = new TordeniaDocumentLineLockProviderPL(this.Connection);
                Collection<TordeniaPickListProposalLinePL> linesToBeRemoved = new Collection<TordeniaPickListProposalLinePL>();

                using (TordeniaPickListProposalPL picklistProposal = this.GetBO(docEntry))
                {
                    if (picklistProposal != null)
                    {
                        foreach (TordeniaPickListProposalLinePL picklistProposalLine in picklistProposal.Lines)
                        {
                            foreach (TordeniaPickListLine pickListLine in pickListLines)
                            {
                                // Pick list lines are matched to proposal lines through their
                                // BaseEntry and BaseLine, and the first match for a line ends the
                                // search.
                                if (pickListLine.BaseLine == picklistProposalLine.LineNum && pickListLine.BaseEntry == picklistProposalLine.DocEntry)
                                {
                                    // A partly picked line is reduced by the picked amount, and
                                    // its base-line lock is reduced as well. The line is then
                                    // closed in any case, even when only part of it was picked.
                                    if (pickListLine.Quantity != picklistProposalLine.Quantity)
                                    {
                                        // Example: a proposal line of 10 with a pick line of 4 is
                                        // left with Quantity 6, and OpenQuantity falls by 4 as
                                        // well. UoM2 falls only when both sides have a value.
                                        picklistProposalLine.Quantity -= pickListLine.Quantity;
                                        picklistProposalLine.OpenQuantity -= pickListLine.Quantity;
                                        if (picklistProposalLine.QuantityUom2 != null && pickListLine.QuantityUom2 != null)
                                        {
                                            picklistProposalLine.QuantityUom2 = (double)(picklistProposalLine.QuantityUom2 - pickListLine.QuantityUom2);
                                        }

                                        // Lines without a sales-type base have no document line
                                        // lock to adjust.
                                        if (picklistProposalLine.BaseType == null ||
                                            (!Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesOrder,
                                            picklistProposalLine.BaseType) && !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice,
                                            picklistProposalLine.BaseType) && !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesInvoice,
                                            picklistProposalLine.BaseType) && !Utilities.SboHelper.IsSameObjectType(SboObjectType.SalesQuotation,
                                            picklistProposalLine.BaseType)))
                                        {
                                            // Leaving the pick-list loop here also skips the Add
                                            // below, so the reduced line stays open.
                                            break;
                                        }

                                        using (var line = documentLineLockProvider.GetDocumentLineLockByDocument(picklistProposalLine.BaseType, picklistProposalLine.BaseEntry.Value,
                                            picklistProposalLine.BaseLine.Value, picklistProposalLine.ItemTransactionalInfoKey, false))
                                        {
                                            if (line != null)
                                            {
                                                // The base-line lock shrinks by the picked quantity.
                                                // When no lock is found, this step is skipped.
                                                line.LockedQuantity -= pickListLine.Quantity;
                                                if (line.LockedQuantityUom2 != null && pickListLine.QuantityUom2 != null)
                                                {
                                                    line.LockedQuantityUom2 = (double)(line.LockedQuantityUom2 - pickListLine.QuantityUom2);
                                                }
                                                documentLineLockProvider.UpdateBO(line, false, false); ;
                                            }
                                            // This break also leaves the pick-list loop before the
                                            // Add below, so a partly picked sales line stays open
                                            // with its reduced quantity.
                                            break;
                                        }
                                    }
                                    // Reached only when the pick list line's quantity equals the
                                    // proposal line's, so only fully picked lines are closed.
                                    linesToBeRemoved.Add(picklistProposalLine);
                                    break;
                                }
                            }
                        }

                        foreach (TordeniaPickListProposalLinePL line in linesToBeRemoved)
                        {
                            // CloseLine releases the base-line lock and deletes the reservations
                            // of each fully picked line.
                            this.CloseLine(line);
                        }

                        UpdateBO(picklistProposal, false, false);

                        // A proposal left with no open lines is closed as a whole.
                        if (picklistProposal.Lines.Count == 0)
                        {
                            // CloseDocument restores the temporary locks before the document
                            // itself is closed.
                            CloseDocument(picklistProposal);
                        }
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Copies only the properties mapped to columns, plus the base SBO fields. Lines are new
        /// objects, while reference-typed values are shared with the source.
        /// </summary>
        public static TordeniaPickListProposalPL Clone(TordeniaPickListProposalPL src)
        {
            var docInfo = BusinessObjectsInfo.Instance[typeof(TordeniaPickListProposalPL)];
            var lineInfo = BusinessObjectsInfo.Instance[typeof(TordeniaPickListProposalLinePL)];

            var src2 = new TordeniaPickListProposalPL();
            // The base SBO fields are copied before the column-mapped properties.
            src2.CopySboBusinesObjectFields(src);

            foreach (var docProp in docInfo.Properties)
            {
                // Properties without a column definition keep the new object's defaults.
                if (docProp.ColumnDefinition != null)
                {
                    var val = docProp.PropertyInfo.GetValue(src, null);
                    docProp.PropertyInfo.SetValue(src2, val, null);
                }
            }

            foreach (var line in src.Lines)
            {
                // Each line is a new object, filled only from the column-mapped line properties.
                var line2 = new TordeniaPickListProposalLinePL();

                foreach (var lineProp in lineInfo.Properties)
                {
                    if (lineProp.ColumnDefinition != null)
                    {
                        var val = lineProp.PropertyInfo.GetValue(line, null);
                        lineProp.PropertyInfo.SetValue(line2, val, null);
                    }
                }

                src2.Lines.Add(line2);
            }

            return src2;
        }

        public BaseDocumentOrderBy GetBaseDocumentOrderBy()
        {
            // Reads PBD-ORDB from the generator parameters, with DocDueDate as both the default
            // text and the convertor's fallback value.
            IDictionary<string, TordeniaParameterValue> generatorParameters = this.GetParametersProposalGenerator();
            if (generatorParameters != null)
            {
                return TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(
                        TordeniaParameterValueProvider.GetParameterValue<string>(generatorParameters, "PBD-ORDB", "DocDueDate"),
                        BaseDocumentOrderBy.DocDueDate);
            }

            return BaseDocumentOrderBy.DocDueDate;
        }

        /// <summary>
        /// Any generator other than the standard PickListProposalGenerator, including none at all,
        /// counts as grouping orders.
        /// </summary>
        public bool IsGroupOrders()
        {
            // A new generator instance is created just for this type test, and the is test is
            // false for null.
            return !(this.GetPickListProposalGenerator() is PickListProposalGenerator);
        }

        public bool ShowProposalsWithPickLists()
        {
            // True only when a generator and parameters both exist and PPG-SPWP is true; PPG-SPWP
            // defaults to false.
            var generator = GetPickListProposalGenerator();
            var generatorParameters = GetParametersProposalGenerator();

            return (generator != null && generatorParameters != null
                && TordeniaParameterValueProvider.GetParameterValue<Boolean>(generatorParameters, "PPG-SPWP", false));
        }

        public bool ShowProposalsInfoScreen()
        {
            var generator = GetPickListProposalGenerator();
            var generatorParameters = GetParametersProposalGenerator();

            // The info screen is shown by default when the generator or its parameters are
            // missing.
            return (generator == null || generatorParameters == null
                || TordeniaParameterValueProvider.GetParameterValue<Boolean>(generatorParameters, "PPG-SPIS", false));
        }

        /// <summary>
        /// Returns U_TORDENIA_SHLF from the first row for the line. No row or a null value gives
        /// null.
        /// </summary>
        public int? GetShelfLifeOverride(string objType, int docEntry, int lineNumber)
        {
            int? retVal = null;

            string query = null;
            // Shelf-life overrides are read only for types "17" and "13"; other types return null.
            if (objType == "17")
            {
                query = SboCommands.GetShelfLifeOverrideForSalesOrderLine(docEntry, lineNumber, this.Connection.DbCultureInfo, this.Connection.DbTool);
            }
            else if (objType == "13")
            {
                query = SboCommands.GetShelfLifeOverrideForARReserveInvoice(docEntry, lineNumber, this.Connection.DbCultureInfo, this.Connection.DbTool);
            }

            if (query != null)
            {
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!recordset.EoF)
                    {
                        retVal = recordset.GetTypedValue<int?>("U_TORDENIA_SHLF");
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the base type, entry and line from the first row only. When no row comes back, all
        /// three stay null.
        /// </summary>
        public void GetPickListProposalBaseType(int pickListProposalDocEntry, out string baseType, out int? baseEntry, out int? baseLine)
        {
            baseType = null;
            baseEntry = null;
            baseLine = null;
            string query = SboCommands.GetQueryGetPickListProposalBaseDocument(pickListProposalDocEntry, this.Connection.DbCultureInfo, this.Connection.DbTool);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!recordset.EoF)
                {
                    baseType = recordset.GetTypedValue<string>("BaseType");
                    baseEntry = recordset.GetTypedValue<int?>("BaseEntry");
                    baseLine = recordset.GetTypedValue<int?>("BaseLine");
                }
            }
        }

        /// <summary>
        /// Loads the full proposals whose DocEntry is in the list, using an IN clause with escaped
        /// table and column names and values formatted for the connection's culture.
        /// </summary>
        public List<TordeniaPickListProposalPL> GetPickListProposals(List<int> proposalsDocEntry)
        {
            List<TordeniaPickListProposalPL> results = new List<TordeniaPickListProposalPL>();
            
            string whereClause = string.Format("{0} IN ({1})", 
                SqlCommandHelper.EscapeTableColumnName(SboAttributeHelper.GetTableName(typeof(TordeniaPickListProposalPL)), "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(proposalsDocEntry, this.Connection.DbCultureInfo));

            // The base method fills the results list in place, and that list is then returned.
            base.GetBOsByWhereClause(s_log, whereClause, null, -1, false, results, true);

            return results;
        }

        /// <summary>
        /// Returns a new controller instance on each call, or null when no controller extension is
        /// configured. No Connection is set on the created instance.
        /// </summary>
        public IPicklistProposalManagerController GetPicklistProposalManagerController()
        {
            // A missing extension is cached as typeof(DBNull), so "no controller" is remembered
            // and the lookup is not repeated. An unresolvable type name throws and is not cached.
            if( s_picklistProposalManagerControllerType == null )
            {
                // The static logger serves as the lock object, so every instance contends for the
                // same lock.
                lock (s_log)
                {
                    if (s_picklistProposalManagerControllerType == null)
                    {
                        var proper = new TordeniaPropertyProvider(this.Connection);
                        var prop = proper.GetBO("PPMCTRL");

                        using (var extension = new TordeniaExtensionProvider(this.Connection).GetBO(prop.ExtensionCode))
                        {
                            if (extension == null)
                            {
                                // Caching DBNull makes later calls return null without another
                                // lookup.
                                s_picklistProposalManagerControllerType = typeof(DBNull);
                                s_log.InfoFormat("Picklist Proposal Manager - No controller is set.");
                                return null;
                            }

                            string type = extension.Type;
                            s_picklistProposalManagerControllerType = System.Type.GetType(type);

                            if (s_picklistProposalManagerControllerType == null)
                            {
                                throw new FensanixException("Picklist proposal manager - The controller of type '" + type + "' can NOT be found.");
                            }
                        }
                    }
                }
            }

            if( s_picklistProposalManagerControllerType == typeof(DBNull) )
            {
                return null;
            }

            // Needs a public parameterless constructor on the configured type, and the cast fails
            // if the type does not implement the controller interface.
            return (IPicklistProposalManagerController)Activator.CreateInstance(s_picklistProposalManagerControllerType);
        }

        /// <summary>
        /// Builds the manager query from the controller's order-by clause and view name, or returns
        /// null when there is no controller or no PPMCTRL parameters.
        /// </summary>
        public string GetPicklistProposalManagerQuery(PicklistProposalManagerParams queryParams, PicklistProposalManagerOptions options)
        {
            var controller = this.GetPicklistProposalManagerController();
            var parameters = GetParametersPicklistProposalManagerController();

            if (controller != null && parameters != null)
            {
                // Any option other than Main or WarehouseTransferRequests is treated as
                // PicklistProposals.
                if( options != PicklistProposalManagerOptions.Sales && options != PicklistProposalManagerOptions.Transfer )
                {
                    options = PicklistProposalManagerOptions.Production;
                }

                // At this point options is Sales, Transfer or Production.
                var orderByClause = controller.GetOrderBy(parameters, options);
                var view = controller.GetViewName(parameters, options);

                // The query text is built by the shared command builder for the connection's
                // database tool.
                return Fensanix.Sbo.Logex.Data.SboCommands.GetPicklistProposalManagerQuery(orderByClause, view, queryParams, this.Connection.DbTool);
            }

            return null;
        }

        /// <summary>
        /// Reads the parameters stored under PPMCTRL, the same code that names the controller
        /// extension.
        /// </summary>
        public TordeniaDictionary<String, TordeniaParameterValue> GetParametersPicklistProposalManagerController()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(Connection);
            return provider.GetParameterValuesAsDictionary("PPMCTRL", true, true, true, true);
        }

        /// <summary>
        /// Passes the option to the controller unchanged, whereas GetPicklistProposalManagerQuery
        /// folds other options into Production.
        /// </summary>
        public String GetPicklistProposalManagerScreenLocalizationKey(PicklistProposalManagerOptions option)
        {
            var controller = this.GetPicklistProposalManagerController();
            var parameters = GetParametersPicklistProposalManagerController();

            if (controller != null && parameters != null)
            {
                return controller.GetLocalizationKey(parameters, option);
            }

            return null;
        }

        /// <summary>
        /// Creates transfer requests for the production orders, then generates proposals for the
        /// orders themselves and for each transfer request per source warehouse. It returns the
        /// distinct proposal entries, and each phase opens its own connection from the shared
        /// manager.
        /// </summary>
        public static List<int> CreatPicklistProposalForProductionOrders(string whsCode, string productionLine, Collection<DocumentRef> listOfProductionOrderDocEntries)
        {
            List<int> allPicklistProposalsDocEntry = new List<int>();
            Collection<int> itrDocEntry;
            string tordeniaWarehouseCode;

            // Transfer requests are created and committed in their own transaction on an SBO
            // connection before the proposals are generated on a database connection.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    var picklistProposalProvider = new TordeniaPickListProposalProviderPL(conn);
                    var warehouseProvider = new TordeniaOseWarehouseProvider(conn);
                    // The SBO warehouse code is mapped once here and reused in the second phase on
                    // the database connection.
                    tordeniaWarehouseCode = warehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(whsCode);

                    itrDocEntry = picklistProposalProvider
                        .GenerateInventoryTransferRequestForProductionOrders(listOfProductionOrderDocEntries, tordeniaWarehouseCode, productionLine, null, null);
                }
                ts.Complete();
            }

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var picklistProposalProvider = new TordeniaPickListProposalProviderPL(conn);
                    var warehouseProvider = new TordeniaOseWarehouseProvider(conn);

                    // Production proposals come first in the result. Transfer proposals follow and
                    // are added only when not already present.
                    allPicklistProposalsDocEntry.AddRange(picklistProposalProvider.GeneratePickListProposalsForProduction
                        (listOfProductionOrderDocEntries, //Can't see possibilities for documents to get in an exception. 
                        tordeniaWarehouseCode, productionLine, null, null));

                    if (itrDocEntry != null)
                    {
                        foreach (var itrDocEntries in itrDocEntry)
                        {
                            Collection<string> itrWhsCod = new Collection<string>();  
                            // The request's source warehouse codes are collected without
                            // duplicates. Example: rows W1, W2, W1 give W1 and W2.
                            string queryGetFromWarehouseCodes = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(itrDocEntries, conn.DbTool);
                            using (var warehouseCods = SboRecordsetHelper.RunQuery(s_log, queryGetFromWarehouseCodes, conn))
                            {
                                while (!warehouseCods.EoF)
                                {
                                    var fromWarehouse = warehouseCods.GetTypedValue<string>("FromWhsCod");
                                    if (!itrWhsCod.Contains(fromWarehouse))
                                        itrWhsCod.Add(fromWarehouse);
                                   

                                    warehouseCods.MoveNext();
                                }
                            }

                            Collection<DocumentRef> whsTransferReq = new Collection<DocumentRef>();
                            whsTransferReq.Add(new DocumentRef(SboObjectType.StockTransferRequest, itrDocEntries));

                            // One proposal run is made for each distinct source warehouse of a
                            // transfer request. Entries already collected are not added again.
                            foreach (var fromWarehouse in itrWhsCod)
                            {
                                // Each source warehouse is mapped to its own warehouse code before
                                // generation, so one request can give proposals for several
                                // warehouses.
                                var fromTordeniaWarehouse = warehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(fromWarehouse);
                                Collection<int> picklistProposalDocEntries = picklistProposalProvider.GeneratePickListProposalsForWarehouseTransferRequests
                                    (whsTransferReq, fromTordeniaWarehouse, null, null, null);

                                foreach (var proposalDocEntry in picklistProposalDocEntries)
                                {
                                    if (!allPicklistProposalsDocEntry.Contains(proposalDocEntry))
                                        allPicklistProposalsDocEntry.Add(proposalDocEntry);
                                }

                            }
                        }
                    }
                }
                ts.Complete();
            }

            return allPicklistProposalsDocEntry;
        }

        #region Errors

        /// <summary>
        /// Builds the error for a proposal that still has open pick lists, with a fixed numeric
        /// code and message text.
        /// </summary>
        private static FensanixError FensanixErrors_PickListStilOpenWhenClosingPickListProposal(ILog log, int docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000190,
                "Cannot close: At least 1 open pick list found for the Picklist Proposal with doc entry {0}.", new object[] { docEntry });
        }

        /// <summary>
        /// Builds the error for too little free stock for a replacement line. A null transactional
        /// key fills its placeholder with an empty value.
        /// </summary>
        private static FensanixError FensanixErrors_NotEnoughFreeStock(ILog log, String itemCode, Int32? itemTransactionalInfoKey, String qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000191,
                "There is not enough free stock for item with code '{0}', itemtransactionalinfokey '{1}', and qualitystatus '{2}'.", new object[] { itemCode, itemTransactionalInfoKey, qualityStatusCode });
        }

        /// <summary>
        /// Builds the error for a replacement quantity that exceeds the ordered quantity. Null
        /// entries or line numbers appear as empty values in the message.
        /// </summary>
        private static FensanixError FensanixErrors_QuantityOnProposalLineMoreThanOrderedQuantity(ILog log, int? proposalEntry, int? baseEntry, int? baseLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000192,
                "The quantity for proposal with entry '{0}' is more than what is ordered for order with entry '{1}', linenum '{2}'.", new object[] { proposalEntry, baseEntry, baseLineNum });
        }
        #endregion

        /// <summary>
        /// Logger named after the declaring type through reflection. It also serves as the lock
        /// object in GetPicklistProposalManagerController.
        /// </summary>
        private static readonly ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}

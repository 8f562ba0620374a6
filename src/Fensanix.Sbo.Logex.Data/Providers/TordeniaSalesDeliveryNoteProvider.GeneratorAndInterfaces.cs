/*
 * Ships a pick list for a customer collecting the goods and rolls back the parts of it that were
 * not packed. Everything runs inside one transaction scope. First, partly packed lines are split,
 * so that the packed share moves onto the logistic unit being packed on. Next, the whole pick list
 * is shipped. Then each line still partly shipped is reset to Ready, and, where its unit is still
 * at the pick destination, a reverse move is added. The other members resolve extension types once
 * per process from a property code and cache them in static fields. They also read parameter sets
 * and filter delivery references for automatic invoicing.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Transactions;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
    using Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators;

    public partial class TordeniaSalesDeliveryNoteProvider
        : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        #region Public methods

        /// <summary>
        /// Returns the document references produced by ShipAllItemsForPickList. All pick list, move
        /// and link changes made before and after that call belong to the same transaction.
        /// </summary>
        public DocumentRef[] ShipCurrentPackedItemsForCustomerCollect(int pickListDocEntry, int? luidToPackOn, DateTime? returnDate)
        {
            // The unit to pack on is checked for null before any provider is created or any data
            // is touched.
            Foundation.Validate.IsNotNull(luidToPackOn, "luidToPackOn");

            DocumentRef[] docRefResult;
            // Every update below is made under this scope. If an exception leaves the block before
            // Complete is called, the scope is disposed uncompleted, and the work done in it is
            // not committed.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The three providers share this provider's connection, so their work runs under
                // the same ambient transaction.
                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(this.Connection);

                TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(this.Connection);
                TordeniaLinkPickListLastMoveProvider linkPickListLastMoveProvider = new TordeniaLinkPickListLastMoveProvider(this.Connection);

                //recreate unloaded packed lines
                if (luidToPackOn.HasValue)
                {
                    //recreate old picklist unloaded lines with packed quantities
                    using (TordeniaPickList pickList = pickListProvider.GetBO(pickListDocEntry))
                    {
                        // The loop below walks this snapshot and not pickList.Lines itself. Lines
                        // added to the pick list during the split are therefore not enumerated,
                        // and the live collection is never changed while it is being enumerated.
                        Collection<TordeniaPickListLine> pickListLines = new Collection<TordeniaPickListLine>();
                        foreach (TordeniaPickListLine pickListLineSource in pickList.Lines)
                        {
                            pickListLines.Add(pickListLineSource);
                        }

                        // recreate unloaded subpallets with packed quantities
                        foreach (TordeniaPickListLine pickListLineSource in pickListLines)
                        {
                            // Only partly packed lines are split. For example, picked 10 and
                            // packed 4 gives a new line for 6 with status PartiallyShipped, while
                            // the source line shrinks to 4 and becomes Shipped. Lines with nothing
                            // packed, or with everything packed, are left as they are.
                            if (pickListLineSource.QuantityPacked < pickListLineSource.QuantityPicked && pickListLineSource.QuantityPacked > 0)
                            {
                                TordeniaItemInfo itemInfo = new TordeniaItemAllConnectionsProvider(this.Connection).GetCachedItemInfo(pickListLineSource.ItemCode);

                                // The source line's locking is removed here and is added again
                                // further down, once its quantities have shrunk to the packed
                                // amount.
                                pickListProvider.DeleteInventoryLocking(pickListLineSource);

                                // The new line takes the unpacked remainder in both units. The
                                // second unit is computed in the same way, as picked minus packed.
                                TordeniaPickListLine newPickListLine = pickListProvider.AddPickListLineBasedOnExisting(pickList,
                                    pickListLineSource,
                                    null, 
                                    pickListLineSource.StorageLocationCode,
                                    pickListLineSource.QuantityPicked - pickListLineSource.QuantityPacked,
                                    pickListLineSource.Sequence,
                                    TordeniaPickListStatus.PartiallyShipped,
                                    pickListLineSource.Uom,
                                    pickListLineSource.QuantityPerUom,
                                    itemInfo, 
                                    pickListLineSource.QuantityPickedUom2 - pickListLineSource.QuantityPackedUom2);
                                Foundation.Validate.IsNotNull(newPickListLine, "NewLine");

                                // When a line has several link rows, the last one is taken. It is
                                // pointed at the new line, so the most recent move now follows the
                                // unpacked remainder. That remainder is what the reverse move step
                                // further down relies on.
                                using (ISboRecordset recordSetLink = linkPickListLastMoveProvider.GetBOByPickList(pickListDocEntry, pickListLineSource.LineNum))
                                {
                                    if (!recordSetLink.EoF)
                                    {
                                        recordSetLink.MoveLast();
                                        using (TordeniaLinkPickListLastMove tordeniaLinkPickListLastMove = linkPickListLastMoveProvider.GetBO(recordSetLink.GetTypedValue<int>("InternalKey")))
                                        {
                                            tordeniaLinkPickListLastMove.PickLineLineNum = newPickListLine.LineNum;
                                            linkPickListLastMoveProvider.UpdateBO(tordeniaLinkPickListLastMove, false, false);
                                        }
                                    }
                                }

                                // The new remainder line stays on the logistic unit it came from.
                                // Meanwhile the source line is moved to luidToPackOn just below.
                                newPickListLine.LogisticUnitIdentKey = pickListLineSource.LogisticUnitIdentKey;
                                pickListProvider.UpdateLineOfBO(newPickListLine);

                                pickListLineSource.LogisticUnitIdentKey = luidToPackOn;
                                // Quantity, open quantity and picked quantity are all set to the
                                // packed amount in both units, so the source line describes only
                                // what will ship.
                                pickListLineSource.Quantity = pickListLineSource.QuantityPacked;
                                pickListLineSource.OpenQuantity = pickListLineSource.QuantityPacked;
                                pickListLineSource.QuantityPicked = pickListLineSource.QuantityPacked;
                                pickListLineSource.PickListLineStatus = TordeniaPickListStatus.Shipped;
                                pickListLineSource.QuantityUom2 = pickListLineSource.QuantityPackedUom2;
                                pickListLineSource.OpenQuantityUom2 = pickListLineSource.QuantityPackedUom2;
                                pickListLineSource.QuantityPickedUom2 = pickListLineSource.QuantityPackedUom2;

                                // add inventory locking for modified source line
                                pickListProvider.AddInventoryLocking(pickList, pickListLineSource, "RESERVED");

                                // The source line is saved only after its locking has been added
                                // again with the reduced quantities.
                                pickListProvider.UpdateLineOfBO(pickListLineSource);
                            }
                        }
                    }
                }

                //ship packed lines
                docRefResult = ShipAllItemsForPickList(pickListDocEntry, null, returnDate);

                //place rest of the picklist lines to original wh
                using (TordeniaPickList pickList = pickListProvider.GetBO(pickListDocEntry))
                {
                    // Maps each logistic unit on the pick list to a storage location. If the query
                    // returns the same unit more than once, the first row wins, and later rows are
                    // skipped by the ContainsKey check.
                    String queryGetLuidOnPickList = SboCommands.GetQueryGetLuidOnPickList(pickListDocEntry, this.Connection.DbCultureInfo);
                    TordeniaDictionary<int, string> luidToStorageLocationFromQuery = new TordeniaDictionary<int, string>();
                    using (ISboRecordset recordSetQuery = SboRecordsetHelper.RunQuery(s_log, queryGetLuidOnPickList, this.Connection))
                    {
                        while (!recordSetQuery.EoF)
                        {
                            if (!luidToStorageLocationFromQuery.ContainsKey(recordSetQuery.GetTypedValue<int>("LogUnitIdentKey")))
                            {
                                luidToStorageLocationFromQuery.Add(recordSetQuery.GetTypedValue<int>("LogUnitIdentKey"),
                                    recordSetQuery.GetTypedValue<string>("StorLocCode"));
                            }
                            recordSetQuery.MoveNext();
                        }
                    }

                    // The pick list is loaded again after shipping, so this loop sees the line
                    // statuses and quantities as they stand after ShipAllItemsForPickList.
                    foreach (TordeniaPickListLine pickListLine in pickList.Lines)
                    {
                        // Only lines that still hold a picked quantity and remain PartiallyShipped
                        // are rolled back. The remainder lines created by the split above are
                        // given this status when they are created.
                        if (pickListLine.QuantityPicked > 0 && pickListLine.PickListLineStatus == TordeniaPickListStatus.PartiallyShipped)
                        {
                            TordeniaItemInfo itemInfo = new TordeniaItemAllConnectionsProvider(this.Connection).GetCachedItemInfo(pickListLine.ItemCode);

                            // Locking is removed before the line's quantities and location change,
                            // and is added again further down with the reset values.
                            pickListProvider.DeleteInventoryLocking(pickListLine);

                            // A reverse move is made only for a line that has a logistic unit.
                            // That unit must either be missing from the query result or sit at the
                            // pick list's destination location. Lines without a unit skip the move
                            // but are still reset below.
                            if (pickListLine.LogisticUnitIdentKey.HasValue && (!luidToStorageLocationFromQuery.ContainsKey(pickListLine.LogisticUnitIdentKey.Value) ||
                                luidToStorageLocationFromQuery[pickListLine.LogisticUnitIdentKey.Value] == pickList.DestinationStorageLocationCode))
                            {
                                using (ISboRecordset recordSetLink = linkPickListLastMoveProvider.GetBOByPickList(pickListDocEntry, pickListLine.LineNum))
                                {
                                    if (!recordSetLink.EoF)
                                    {
                                        // The earlier move is located through the MoveDocEntry
                                        // stored on the first link row for this line.
                                        using (TordeniaMove move = moveProvider.GetBO(recordSetLink.GetTypedValue<int>("MoveDocEntry")))
                                        {
                                            foreach (TordeniaMoveLine moveLine in move.Lines)
                                            {
                                                // Only the one move line named by the link is
                                                // copied. The new move starts at the destination
                                                // of that earlier move, ends at its source and carries the
                                                // remaining picked quantity. The break stops after
                                                // the first match.
                                                if (moveLine.LineNum == recordSetLink.GetTypedValue<int>("MoveLineNum"))
                                                {
                                                    using (TordeniaMove newMove = moveProvider.GetNewBO())
                                                    {
                                                        TordeniaMoveLine newLine = moveProvider.GetNewAddedLine(newMove);
                                                        // The new move keeps the line's own logistic unit as
                                                        // its destination. It carries the picked quantities
                                                        // of the pick line, not those of the earlier move
                                                        // line.
                                                        newLine.DestinationLogisticUnitIdentKey = pickListLine.LogisticUnitIdentKey;
                                                        newLine.DestinationQualityStatusCode = moveLine.DestinationQualityStatusCode;
                                                        newLine.DestinationStorageLocationCode = moveLine.SourceStorageLocationCode;
                                                        newLine.ItemCode = moveLine.ItemCode;
                                                        newLine.ItemDescription = moveLine.ItemDescription;
                                                        newLine.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                                                        newLine.Quantity = pickListLine.QuantityPicked;
                                                        newLine.QuantityPerUom = moveLine.QuantityPerUom;
                                                        newLine.QuantityUom2 = pickListLine.QuantityPickedUom2;
                                                        // Both the source and the destination quality status
                                                        // are taken from the earlier move's destination
                                                        // quality status, so the quality status is the same
                                                        // at both ends of the move.
                                                        newLine.SourceQualityStatusCode = moveLine.DestinationQualityStatusCode;
                                                        newLine.SourceStorageLocationCode = moveLine.DestinationStorageLocationCode;
                                                        newLine.Uom = moveLine.Uom;
                                                        newLine.Uom2 = moveLine.Uom2;
                                                        moveProvider.AddBO(newMove);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The line is reset to Ready, with no picked quantity, location or
                            // logistic unit, and with no item-level locking. The second unit
                            // quantity is cleared only for catch weight items.
                            pickListLine.QuantityPicked = 0;
                            if (itemInfo.IsCatchWeightItem)
                            {
                                pickListLine.QuantityPickedUom2 = 0;
                            }
                            pickListLine.StorageLocationCode = null;
                            pickListLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemNoLocking;
                            pickListLine.LogisticUnitIdentKey = null;
                            pickListLine.PickListLineStatus = TordeniaPickListStatus.Ready;

                            // Locking is added again with the reset values before the line is
                            // saved. After that, the line's link rows are deleted. This step reads
                            // DocEntry and LineNum as values, so both must be set on the line.
                            pickListProvider.AddInventoryLocking(pickList, pickListLine, "RESERVED");

                            pickListProvider.UpdateLineOfBO(pickListLine);
                            linkPickListLastMoveProvider.DeleteLink(pickListLine.DocEntry.Value, pickListLine.LineNum.Value);
                        }
                    }
                }

                // The scope is marked complete only after the shipment and every rollback step
                // have run without throwing.
                transactionScope.Complete();
            }

            return docRefResult;
        }

        /// <summary>
        /// Resolves the generator type named by the extension on property "SALDELGE" and caches it
        /// in a static field. Every call then returns a new instance bound to this connection, or
        /// null if the type could not be resolved.
        /// </summary>
        public ISalesDeliveryNoteGenerator GetSalesDeliveryGenerator()
        {
            // The outer check avoids taking the lock once the type is cached. The inner check
            // stops a second thread from resolving it again. While the field is still null, each
            // call repeats the lookup and logs the error again.
            if (s_salesDeliveryGeneratorType == null)
            {
                lock (this)
                {
                    if (s_salesDeliveryGeneratorType == null)
                    {
                        TordeniaProperty property = new TordeniaPropertyProvider(this.Connection).GetBO("SALDELGE");
                        using (TordeniaExtension ext = new TordeniaExtensionProvider(this.Connection).GetBO(property.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                string extType = ext.Type;
                                // TypeResolver is called with false, and a type it cannot find
                                // leaves the field null. That case is logged here rather than
                                // raised.
                                s_salesDeliveryGeneratorType = TypeResolver.GetType(extType, false);

                                if (s_salesDeliveryGeneratorType == null)
                                {
                                    s_log.ErrorFormat("Sales delivery note generator - The generator of type '{0}' can NOT be found.", extType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Sales delivery note generator - No generator is set.");
                            }
                        }
                    }
                }
            }

            if (s_salesDeliveryGeneratorType != null)
            {
                // A fresh generator is created on every call and is given this provider's
                // connection before it is returned, so callers never share a generator instance.
                ISalesDeliveryNoteGenerator generator = (ISalesDeliveryNoteGenerator)Activator.CreateInstance(s_salesDeliveryGeneratorType);
                generator.Connection = this.Connection;

                return generator;
            }

            return null;
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSalesDeliveryGenerator()
        {
            // Reads the parameter set under the same property code "SALDELGE" that the generator
            // is resolved from, and returns it as a dictionary.
            return new TordeniaParameterValueProvider(this.Connection).GetParameterValuesAsDictionary("SALDELGE", true, true, true, true);
        }

        /// <summary>
        /// Returns only the sales deliveries (document type 15) whose shipping type has U_TORDENIA_AUIN
        /// set to "Y". Other types, and deliveries the query finds no row for, are left out. An
        /// empty input gives an empty array.
        /// </summary>
        public DocumentRef[] GetDocumentRefsForAutomaticInvoice(DocumentRef[] docRefs)
        {
            List<DocumentRef> result = new List<DocumentRef>();
            foreach (DocumentRef item in docRefs)
            {
                if (item.DocType == 15.ToString())
                {
                    // Runs one query per delivery, and only the first row of each result is read.
                    String currentQueryToExecute = SboCommands.GetQueryGetShippingTypeForSalesDelivery(item.DocEntry, this.Connection.DbTool);
                    using (ISboRecordset recordSetQuery = SboRecordsetHelper.RunQuery(s_log, currentQueryToExecute, this.Connection))
                    {
                        if (!recordSetQuery.EoF)
                        {
                            if (recordSetQuery.GetTypedValue<string>("U_TORDENIA_AUIN") == "Y")
                            {
                                // A new reference is built from the document type and entry
                                // instead of adding the input item itself.
                                result.Add(new DocumentRef(item.DocType, item.DocEntry));
                            }
                        }
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Add text lines to document.
        /// </summary>
        /// <param name="bo">The bo.</param>
        public void AddTextLinesToDocument(TordeniaSalesDeliveryNote bo)
        {
            // A null document is ignored without any error. Any other document is passed on with
            // the three remaining arguments set to null.
            if (bo != null)
            {
                AddTextLinesToDeliveryDocument(bo, null, null, null);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Follows the same lazy, double-checked resolution as the generator, using property
        /// "ISBOSDLN". It locks on the static s_log and uses the connection it is given. Each call
        /// returns a new instance, and unlike the generator, no connection is assigned to that
        /// instance.
        /// </summary>
        private static ISboSalesDeliveryInterface GetSboSalesDeliveryInterface(TordeniaDbConnection conn)
        {
            if (s_sboSalesDeliveryInterface == null)
            {
                // This lock object is the same one used by the second interface resolver below, so
                // resolution of the two interfaces never runs at the same time.
                lock (s_log)
                {
                    if (s_sboSalesDeliveryInterface == null)
                    {
                        TordeniaProperty property = new TordeniaPropertyProvider(conn).GetBO("ISBOSDLN");
                        using (TordeniaExtension ext = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                string extType = ext.Type;
                                s_sboSalesDeliveryInterface = TypeResolver.GetType(extType, false);

                                if (s_sboSalesDeliveryInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }

            // If the type could not be resolved, it is still null here and null is returned, as in
            // the generator method.
            return s_sboSalesDeliveryInterface != null ? (ISboSalesDeliveryInterface)Activator.CreateInstance(s_sboSalesDeliveryInterface) : null;
        }

        /// <summary>
        /// Reads the "ISBOSDL2" parameter set through the connection passed in, not this provider's
        /// own connection.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSalesDelivery2Interface(TordeniaDbConnection conn)
        {
            return new TordeniaParameterValueProvider(conn).GetParameterValuesAsDictionary("ISBOSDL2", true, true, true, true);
        }

        /// <summary>
        /// Same pattern as the first interface resolver, but it reads property "ISBOSDL2" and
        /// caches the result in its own static field. If that type cannot be resolved, the next
        /// call tries again.
        /// </summary>
        private static ISboSalesDelivery2Interface GetSboSalesDelivery2Interface(TordeniaDbConnection conn)
        {
            if (s_sboSalesDelivery2Interface == null)
            {
                lock (s_log)
                {
                    if (s_sboSalesDelivery2Interface == null)
                    {
                        TordeniaProperty property = new TordeniaPropertyProvider(conn).GetBO("ISBOSDL2");
                        using (TordeniaExtension ext = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                string extType = ext.Type;
                                s_sboSalesDelivery2Interface = TypeResolver.GetType(extType, false);

                                if (s_sboSalesDelivery2Interface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", extType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }

            // Returns a new, unconfigured instance on each call, or null while the type is
            // unresolved.
            return s_sboSalesDelivery2Interface != null ? (ISboSalesDelivery2Interface)Activator.CreateInstance(s_sboSalesDelivery2Interface) : null;
        }

        #endregion
    }
}

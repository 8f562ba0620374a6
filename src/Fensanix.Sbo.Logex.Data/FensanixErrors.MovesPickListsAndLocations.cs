/*
 * Builds the error values for moves, pick lists, routes, storage locations, inventory locking,
 * production lines, zones, printers and quality statuses in the Logex data layer. Every method
 * makes exactly one call to Fensanix.Foundation.FensanixErrors.CreateError, passing the caller's
 * log, a fixed error number, a message template and the caller's values. It returns the
 * FensanixError it gets back without throwing it, so the caller decides whether to throw, return
 * or collect it. The methods share no state and can be called in any order. The foundation class
 * is written with its full namespace because, inside this partial class, the bare name
 * FensanixErrors would resolve to this class itself.
 */
using System.Linq;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Placeholders for producing <see cref="FensanixError" /> of optimization.
    /// Occupies the range 3000090-3000409
    /// </summary>
    public static partial class FensanixErrors
    {
        /// <summary>
        /// The consumer type arrives as text and fills {0}. The pick list proposal line, move order
        /// line and pick list line each have their own variant, with numbers 3000090, 3000091 and
        /// 3000095.
        /// </summary>
        public static FensanixError ConsumerTypeNotSupportedByPickListProposalLine(ILog log, string consumerType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000090, "The consumer type '{0}' is not supported by the pick list proposal line.", consumerType);
        }

        public static FensanixError ConsumerTypeNotSupportedByMoveOrderLine(ILog log, string consumerType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000091, "The consumer type '{0}' is not supported by the move order line.", consumerType);
        }

        /// <summary>
        /// Pairs with MoveLineCanNotBeDeleted, and both texts say move lines can only be inserted.
        /// DocEntry and line num are nullable ints and fill {0} and {1} in parameter order.
        /// </summary>
        public static FensanixError MoveLineCanNotBeUpdated(ILog log, int? docEntry, int? lineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000093, "The move line with DocEntry '{0}' and line num '{1}' can not be updated. Move lines can only be inserted!", docEntry, lineNum);
        }

        public static FensanixError MoveLineCanNotBeDeleted(ILog log, int? docEntry, int? lineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000092, "The move line with DocEntry '{0}' and line num '{1}' can not be deleted. Move lines can only be inserted!", docEntry, lineNum);
        }

        /// <summary>
        /// baseType is the last parameter but the first value after the message, so it fills {0},
        /// while docEntry and lineNum fill {1} and {2}. For baseType "X", docEntry 12 and lineNum
        /// 3, the text starts: The base type 'X' is not supported for the move line with docEntry
        /// '12' and lineNum '3'.
        /// </summary>
        public static FensanixError NotSupportedBaseTypeForMoveLine(ILog log, int? docEntry, int? lineNum, string baseType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000094, "The base type '{0}' is not supported for the move line with docEntry '{1}' and lineNum '{2}'. The base type must be NULL or must be of the type pick list, production order or move order.", baseType, docEntry, lineNum);
        }

        public static FensanixError ConsumerTypeNotSupportedByPickListLine(ILog log, string consumerType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000095, "The consumer type '{0}' is not supported by the pick list line.", consumerType);
        }

        /// <summary>
        /// The line status is passed as text, not as TordeniaPickListStatus, so its spelling in the
        /// message is whatever the caller passes. The text states the rule: a line without a
        /// storage location may only be 'Not Ready'.
        /// </summary>
        public static FensanixError WrongStatusForPickListLineWithNoStorLoc(ILog log, int? docEntry, int? lineNum, string pickListLineStatus)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000096, "The pick list line with docEntry '{0}' lineNum '{1}' has no storage location but has status '{2}'. This is not allowed. A pick list line with no storage location can only have status 'Not Ready'.", docEntry, lineNum, pickListLineStatus);
        }

        /// <summary>
        /// The message reports the SSCC as already moved away from the location, with sscc in {0}
        /// and locationCode in {1}. Its number, 3000257, stands apart from the 30001xx numbers
        /// around it.
        /// </summary>
        public static FensanixError StockNotExistsOnLUIDLocation(ILog log, string sscc, string locationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000257, "SSCC {0} has already been moved from {1}", sscc, locationCode);
        }

        /// <summary>
        /// The values are passed in a different order than the parameters. The lock line's type,
        /// docEntry and lineNum fill {0} to {2}, the source line's type, docEntry and lineNum fill
        /// {3} to {5}, and the source quantity fills {6}. For lock line L/7/0 and source line S/9/2
        /// with quantity 5, the text names L, 7, 0 first and then S, 9, 2, 5.
        /// </summary>
        public static FensanixError QuantityDocumentLineLockBecomesNegative(ILog log, string sourceLineType, int? sourceLineDocEntry, int? sourceLineLineNum, double sourceLineQuantity, string docLockLineType, int? docLockLineDocEntry, int? docLockLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000097, "The quantity of document lock line of type '{0}' with docEntry '{1}' and lineNum '{2}' will become negative after unlocking by the document of type '{3}', docEntry '{4}', lineNum '{5}' and quantity '{6}'.", docLockLineType, docLockLineDocEntry, docLockLineNum, sourceLineType, sourceLineDocEntry, sourceLineLineNum, sourceLineQuantity);
        }

        /// <summary>
        /// Passes the same three lock line values, in the same order, as the first three
        /// placeholders of QuantityDocumentLineLockBecomesNegative, so both messages identify a
        /// lock line the same way.
        /// </summary>
        public static FensanixError NoDocumentLineLockFound(ILog log, string docLockLineType, int? docLockLineDocEntry, int? docLockLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000098, "The document lock line of type '{0}', docEntry '{1}' and lineNum '{2}' could not be found.", docLockLineType, docLockLineDocEntry, docLockLineNum);
        }

        /// <summary>
        /// As in NotSupportedBaseTypeForMoveLine, baseType goes first into {0} and docEntry and
        /// lineNum follow. Only the list of allowed base types in the text differs between the two.
        /// </summary>
        public static FensanixError NotSupportedBaseTypeForPickListProposalLine(ILog log, int? docEntry, int? lineNum, string baseType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000099, "The base type '{0}' is not supported for the pick list proposal line with docEntry '{1}' and lineNum '{2}'. The base type must be NULL or must be of type sales order, sales invoice, whs transfer or production order.", baseType, docEntry, lineNum);
        }

        /// <summary>
        /// Both statuses are TordeniaPickListStatus values passed as they are. The list status
        /// fills {0} and the line status fills {1}, so swapping the arguments swaps the two quoted
        /// statuses.
        /// </summary>
        public static FensanixError WrongStatusPickList(ILog log, TordeniaPickListStatus pickListStatus, TordeniaPickListStatus pickListLineStatus)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000100, "The pick list has status '{0}' and a pick list line has status '{1}'. This is not possible. If we want to deliver something everything must be picked.", pickListStatus, pickListLineStatus);
        }

        /// <summary>
        /// Takes the same enum type as WrongStatusPickList. A C# enum variable can also hold a
        /// number that matches none of its named members, and such a value is passed on unchanged.
        /// </summary>
        public static FensanixError UnknownPickListStatus(ILog log, TordeniaPickListStatus pickListStatus)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000101, "The pick list status '{0}' is unknown by the system!", pickListStatus);
        }

        /// <summary>
        /// Unlike the move line methods, docEntry and line number here are plain ints, so a value
        /// must always be supplied.
        /// </summary>
        public static FensanixError CanOnlyAddPickListLineBaseOnNotReadyPickListLine(ILog log, int existingPickListEntry, int existingPickListLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000102, "The existing pick list line with docEntry '{0}' and lineNum '{1}' does not have the status 'Not Ready'. Only a pick list line that is based on an existing pick list line with status 'Not Ready' can be added.", existingPickListEntry, existingPickListLineNum);
        }

        /// <summary>
        /// Pairs with CanOnlyAddPickListLineBaseOnNotReadyPickListLine. Adding a line based on an
        /// existing one and deleting a line both depend on the 'Not Ready' status.
        /// </summary>
        public static FensanixError CanOnlyDeletePickListLineThatIsNotReady(ILog log, int pickListEntry, int pickListLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000104, "The pick list line with docEntry '{0}' and lineNum '{1}' can not be deleted because it has not the status 'Not Ready'", pickListEntry, pickListLineNum);
        }
        
        /// <summary>
        /// The logisticCarrierCode value is what the message shows as the item code in {0}.
        /// </summary>
        public static FensanixError NotEnoughFreeStockOfLogisticCarrier(ILog log, string logisticCarrierCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000105, "There is not enough free stock for item with code '{0}'", logisticCarrierCode);
        }
        
        /// <summary>
        /// The int reportCode fills {0}. The text does not name the report type that was expected
        /// or the one that was found.
        /// </summary>
        public static FensanixError ShippingLabelReportHasIncorrectReportType(ILog log, int reportCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000106, "The shipping label report with code '{0}' does not have the correct report type.", reportCode);
        }
        /// <summary>
        /// stopEntry is turned into a string with ToString before the call, whereas the other int
        /// values in this class are passed unconverted. For 42 the text shows '42'.
        /// </summary>
        public static FensanixError PickListProposalAlreadyUsed(ILog log, int stopEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000107, "The pick list proposal with code '{0}' is already used to generate a picklist and cant be deleted therefore", stopEntry.ToString());
        }

        /// <summary>
        /// The status arrives as text, as in WrongStatusForPickListLineWithNoStorLoc, while
        /// docEntry and lineNum are required ints.
        /// </summary>
        public static FensanixError CannotSetPickListLineToPicked(ILog log, int docEntry, int lineNum, string status)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000108, "The picklist line with docentry '{0}' and line number '{1}' cannnot be set to picked because it has the status '{2}'.", docEntry, lineNum, status);
        }
        /// <summary>
        /// The three standard loading dock checks on a route template each get their own number:
        /// not assigned for loading 3000109, missing or inactive 3000110, and not a picking
        /// destination 3000187. The route template code fills {0} and the dock code fills {1}.
        /// </summary>
        public static FensanixError StandardLoadingDockIsNotALoadingDock(ILog log, string routeTemplate, string standardLoadingDock)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000109, "The route template with code '{0}' has a standard loading dock with code '{1}' that is not assigned for loading", routeTemplate, standardLoadingDock);
        }
        public static FensanixError StandardDockDoesNotExistsOrIsInactive(ILog log, string routeTemplate, string standardLoadingDock)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000110, "The route template with code '{0}' has a standard loading dock with code '{1}' that does not exist or is inactive", routeTemplate, standardLoadingDock);
        }
        public static FensanixError StandardDockNotDestinationForPickingOrDoesNotExists(ILog log, string routeTemplate, string standardLoadingDock)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000187, "The route template with code '{0}' has a standard loading dock with code '{1}' that is not a destination for picking or does not exist", routeTemplate, standardLoadingDock);
        }
        /// <summary>
        /// Uses 3000187, the same number as StandardDockNotDestinationForPickingOrDoesNotExists, so
        /// the two are told apart only by their text. This one names a route by its nullable
        /// docentry rather than a route template by code.
        /// </summary>
        public static FensanixError DestinationIsNotDestinationForPickingOrDoesNotExists(ILog log, int? routeEntry, string loadingDock)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000187, "The route with docentry '{0}' has a loading dock with code '{1}' that is not a destination for picking or does not exist", routeEntry, loadingDock);
        }
        /// <summary>
        /// routeKey is a required int and fills {0}. The message covers only the case of a route
        /// that is already closed.
        /// </summary>
        public static FensanixError CannotCloseClosedRoute(ILog log, int routeKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000111, "Cannot close the route with key '{0}' because the route was closed.", routeKey);
        }
        /// <summary>
        /// Both identifications are nullable ints. The source fills {0} and the destination fills
        /// {1}, so the caller must pass them in that order for the text to read correctly.
        /// </summary>
        public static FensanixError SrcLogUnitIDNotEqualDestLogUnitID(ILog log, int? srcLogUnitID, int? destLogUnitID)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000112, "If the logistic unit has to be moved in 1 time then the source logistic unit identification '{0}' must be equal to the destination logistic unit identification '{1}' and this is not the case.", srcLogUnitID, destLogUnitID);
        }
        /// <summary>
        /// Forms a pair with the next method. A carrier outside a logistic unit may only go to the
        /// default location (3000113), and a carrier inside one may only go elsewhere (3000114).
        /// Both receive the default location so the text can name it.
        /// </summary>
        public static FensanixError LogisticCarrierNotPartOfLogisticUnitMustBeStoredOnDefaultLocation(ILog log, string itemCode , string defaultStorageLocation, string destStorageLocation)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000113, "Logistic carriers '{0}' that are NOT part of a logistic unit can only be stored on the default storage location '{1}' and not on the storage location '{2}'.", itemCode, defaultStorageLocation, destStorageLocation);
        }
        /// <summary>
        /// The logistic unit is identified by its int entry, which fills {1} between the item code
        /// in {0} and the default location in {2}.
        /// </summary>
        public static FensanixError LogisticCarrierPartOfLogisticUnitCanNotBeStoredOnDefaultLocation(ILog log, string itemCode, int logisticUnitEntry, string defaultStorageLocation)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000114, "Logistic carriers '{0}' that are part of a logistic unit '{1}' can only be stored on a location different from the default storage location '{2}'.", itemCode, logisticUnitEntry, defaultStorageLocation);
        }    
        /// <summary>
        /// quantity is the last parameter but fills {1}, and storageLocation fills {2}. For item A,
        /// location L1 and quantity 2.5, the text reads: The item with code 'A' and added quantity
        /// '2.5' can not be stored on the storage location with code 'L1'.
        /// </summary>
        public static FensanixError ItemCanNotBeStoredOnStorageLocation(ILog log, string itemCode, string storageLocation, double quantity)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000115, "The item with code '{0}' and added quantity '{1}' can not be stored on the storage location with code '{2}'.", itemCode, quantity, storageLocation);
        }      
        /// <summary>
        /// All five inventory keys fill {0} to {4} in parameter order. The transactional info key
        /// and the logistic unit key are nullable.
        /// </summary>
        public static FensanixError ItemCanNotBeMovedBecauseItIsLocked(ILog log, string itemCode, int? itemtransactionalInfoKey, string locationCode, int? logisticUnitIdentKey, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000134, "The item with code '{0}', item transactional info key '{1}', location '{2}', logistic unit key '{3}', quality status code '{4}' cannot be moved because the item is locked.", itemCode, itemtransactionalInfoKey, locationCode, logisticUnitIdentKey, qualityStatusCode);
        }

        /// <summary>
        /// The warehouse code is the first parameter but fills {1}, and the storage location code
        /// fills {0}, so the location leads the sentence.
        /// </summary>
        public static FensanixError StorageLocationCanNotBeFoundInWarehouse(ILog log, string tordeniaWarehouseCode, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000116, "The storage location with code '{0}' can not be found in the warehouse with code '{1}'. The storage location must be an active storage location in the warehouse..", storageLocationCode, tordeniaWarehouseCode);
        }        
        /// <summary>
        /// Reports that the warehouse setting naming where logistic carriers are stored is empty.
        /// ItemCanNotBeStoredOnStorageLocationForLogisticCarriers reports an item that is not a
        /// carrier placed on that location.
        /// </summary>
        public static FensanixError StorageLocationCodeLogisticCarriersNotFilledInOnWarehouse(ILog log, string tordeniaWarehouseCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000117, "The storage location code to store the logistic carriers on is not filled in on the TORDENIA warehouse with code'{0}'.", tordeniaWarehouseCode);
        }         
        /// <summary>
        /// itemCode fills {0} and the carrier location code fills {1}.
        /// </summary>
        public static FensanixError ItemCanNotBeStoredOnStorageLocationForLogisticCarriers(ILog log, string itemCode, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000118, "The item with code '{0}' that is not a logistic carrier can not be stored on the location '{1}' that is used for storing the logistic carriers.", itemCode, storageLocationCode);
        }

        /// <summary>
        /// Internal, so only code in this assembly can call it. Its log parameter is named s_log.
        /// loadingDock fills {0}, routeEntry fills {1}, and the new and old warehouse codes fill
        /// {2} and {3}.
        /// </summary>
        internal static FensanixError NewLoadingDockDoesNotBelongToSameWarehouse(ILog s_log, int routeEntry, string loadingDock, string newDockWarehouse, string oldDockWarehouse)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(s_log, 3000119, "The new loading dock with code '{0}' from the route with key '{1}' belongs to warehouse with code '{2}' and not to the previous warehouse with code '{3}'.", loadingDock, routeEntry, newDockWarehouse, oldDockWarehouse);
        }


        /// <summary>
        /// sscc is typed object and is turned into text with ToString before the call. A null sscc
        /// therefore throws NullReferenceException here instead of producing an error, so callers
        /// must pass a non-null value.
        /// </summary>
        public static FensanixError SSCCValueIsNotValid(ILog log, object sscc, string name)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000121, "The sscc with value '{0}' and name '{1}' is not valid.", sscc.ToString(), name);
        }

        /// <summary>
        /// The six InventoryLocking...NotFilledIn methods each report one field missing for the
        /// locking level passed as text. Their numbers are not in file order: storage location
        /// 3000122, LUID 3000123, batch number 3000124, best before date 3000125, item code
        /// 3000126, quality status 3000127.
        /// </summary>
        public static FensanixError InventoryLockingBatchnumberNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000124, "The batchnumber must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        public static FensanixError InventoryLockingBestBeforeDateNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000125, "The best before date must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        public static FensanixError InventoryLockingItemCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000126, "The item code must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        public static FensanixError InventoryLockingLUIDNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000123, "The LUID must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        public static FensanixError InventoryLockingQualityStatusCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000127, "The quality status code must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        public static FensanixError InventoryLockingStorageLocationCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000122, "The storage location code must be filled in for inventory locking level '{0}'.", inventoryLockingLevel);
        }

        /// <summary>
        /// The grouping level arrives as text and fills {0}. The text does not name the function
        /// that rejected it.
        /// </summary>
        public static FensanixError InventoryGroupingLevelNotSupported(ILog log, string inventoryGroupingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000128, "The grouping level '{0}' is not supported in this function.", inventoryGroupingLevel);
        }      

        /// <summary>
        /// lineCount fills {1} and type fills {2}, and {2} appears twice. For location L1, 3 lines
        /// and type T, the text ends: of type 'T'. 3 lines found of type 'T'. It shares 3000129
        /// with StorageLocationAlreadyUsedForLogFile, whose text names one using object by its key.
        /// </summary>
        internal static FensanixError StorageLocationAlreadyUsed(ILog log, string storageLocationCode, int lineCount, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000129, "The storage location '{0}' cannot be deleted if it has been used by business object(s) of type '{2}'. {1} lines found of type '{2}'. Check the log file for more details.", storageLocationCode, lineCount, type);
        }      

        /// <summary>
        /// type fills {1} and key fills {2}. key is typed object, so keys of any type can be passed
        /// as they are.
        /// </summary>
        internal static FensanixError StorageLocationAlreadyUsedForLogFile(ILog log, string storageLocationCode, object key, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000129, "The storage location '{0}' is already used on business object of type '{1}' and key '{2}'.", storageLocationCode, type, key);
        }

        /// <summary>
        /// The device ID, storage location code and page size code fill {0} to {2} in parameter
        /// order, so the text shows the full lookup that found no printer.
        /// </summary>
        internal static FensanixError NoPrinterFoundForDeviceIDLocationCodePageSizeCode(ILog log, string deviceID, string locationCode, string pageSizeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000132, "No printer found for deviceID '{0}', storage location code '{1}' and page size code '{2}'.", deviceID, locationCode, pageSizeCode);
        }

        /// <summary>
        /// lineNum fills {0} and docEntry fills {1}, the reverse of the parameter order. The text
        /// says line numbers count from zero, so the caller passes a zero-based index, for example
        /// 0 for the first line.
        /// </summary>
        internal static FensanixError ItemCodeNotFilledInOnDocumentLine(ILog log, int docEntry, int lineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000133, "The itemCode is not filled in on line number '{0}' (starting from zero) of document with docEntry '{1}'.", lineNum, docEntry);
        }

        internal static FensanixError ReasonNotFound(ILog log, string reasonCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000135, "The reason with code '{0}' was not found.", reasonCode);
        }

        /// <summary>
        /// Pairs with InvalidChecksumSSCC. Both take the SSCC as a string, unlike
        /// SSCCValueIsNotValid, which takes an object.
        /// </summary>
        internal static FensanixError SSCCAlreadyExistsInSystem(ILog log, string sscc)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000136, "The sscc with value '{0}' already exists in the system.", sscc);
        }

        internal static FensanixError InvalidChecksumSSCC(ILog log, string sscc)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000137, "The sscc with value '{0}' has an incorrect checksum.", sscc);
        }

        /// <summary>
        /// docEntry is the production order's key and fills {0}.
        /// </summary>
        internal static FensanixError ProductionLineAlreadySetForProductionOrder(ILog log, int docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000138, "The productionline for production order with key '{0}' is already set", docEntry);
        }

        internal static FensanixError ProductionLineNotFoundWithCode(ILog log, string code)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000139, "The productionline with code '{0}' not found.", code);
        }

        /// <summary>
        /// locationType fills {2} and comes first in the sentence, directly before the word
        /// location. A value such as input gives: The input location with code '...'. The output
        /// case also has its own method, UnknownOutputLocationForProductionLine, with number
        /// 3000141.
        /// </summary>
        internal static FensanixError UnknownLocationForProductionLine(ILog log, string inputLocationCode, string productionLineCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000140, "The {2} location with code '{0}' for the production line with code '{1}' not found.", inputLocationCode, productionLineCode, locationType);
        }
        internal static FensanixError UnknownOutputLocationForProductionLine(ILog log, string outputLocationCode, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000141, "The output location with code '{0}' for the production line with code '{1}' not found.", outputLocationCode, productionLineCode);
        }
        /// <summary>
        /// Follows the same pattern as UnknownLocationForProductionLine, with locationType in {2}
        /// leading the sentence. Its fixed-output counterpart is
        /// OutputLocationForProductionLineCannotBeProductionLine, with number 3000143.
        /// </summary>
        internal static FensanixError LocationForProductionLineCannotBeProductionLine(ILog log, string inputLocationCode, string productionLineCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000142, "The {2} location with code '{0}' for the production line with code '{1}' cannot be a production line.", inputLocationCode, productionLineCode, locationType);
        }
        internal static FensanixError OutputLocationForProductionLineCannotBeProductionLine(ILog log, string outputLocationCode, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000143, "The output location with code '{0}' for the production line with code '{1}' cannot be a production line.", outputLocationCode, productionLineCode);
        }
        /// <summary>
        /// Reports that a production line cannot be active while either location is missing. The
        /// text does not say which of the two is missing.
        /// </summary>
        internal static FensanixError InOrOutputLocationNotSet(ILog log, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000144, "The production line with code '{0}' cannot be active because the in- or output location is not set.", productionLineCode);
        }
        /// <summary>
        /// oseZoneCode fills {0}, but {1} appears first in the text, so the duplicated zone type
        /// code comes first in the sentence. BinItemAlreadyAdded and SiloTankItemAlreadyAdded
        /// follow the same pattern.
        /// </summary>
        internal static FensanixError ZoneTypeAlreadyAdded(ILog log, string oseZoneCode, string zoneTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000145, "The zone type with code '{1}' is added more than once on the ose zone with code '{0}'.", oseZoneCode, zoneTypeCode);
        }
        internal static FensanixError BinItemAlreadyAdded(ILog log, string oseBinCode, string binItemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000146, "The bin item with code '{1}' is added more than once on the ose bin with code '{0}'.", oseBinCode, binItemCode);
        }
        /// <summary>
        /// Both item-zoneType checks take only the record's internal key, because the field they
        /// report as empty cannot identify the record itself.
        /// </summary>
        internal static FensanixError  ItemCodeOfItemZoneTypeNotFilledIn(ILog log, int itemZoneTypeKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000147, "The item code is not filled in for the item-zoneType with internalKey '{0}'.", itemZoneTypeKey);
        }
        internal static FensanixError ZoneTypeCodeOfItemZoneTypeNotFilledIn(ILog log, int itemZoneTypeKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000148, "The zone type code is not filled in for the item-zoneType with internalKey '{0}'.", itemZoneTypeKey);
        }
        internal static FensanixError ZoneTypeNotFoundWithCode(ILog log, string zoneTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000149, "The zone type with code '{0}' could not be found.", zoneTypeCode);
        }
        /// <summary>
        /// itemCode fills {0}, zoneTypeCode fills {1}, and the existing record's internal key fills
        /// {2}, so the text points to the record that already holds the pair.
        /// </summary>
        internal static FensanixError ItemZoneTypeAlreadyExist(ILog log, string itemCode, string zoneTypeCode, int internalKeyItemZoneType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000150, "The item zone type with code '{0}' and zone type with code '{1}' already exist. The internal key is '{2}'.", itemCode, zoneTypeCode, internalKeyItemZoneType);
        }

        /// <summary>
        /// The five CannotDelete methods from here on take the code or key of the object being
        /// deleted and state only that at least one user exists. No count of users is passed.
        /// </summary>
        internal static FensanixError CannotDeletePageSizeThatIsUsedByPrinter(ILog log, string pageSizeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000151, "The page size with code '{0}' cannot be deleted because it is used by at least 1 printer.", pageSizeCode);
        }
        internal static FensanixError CannotDeletePageSizeThatIsUsedByReport(ILog log, string pageSizeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000152, "The page size with code '{0}' cannot be deleted because it is used by at least 1 report.", pageSizeCode);
        }
        internal static FensanixError CannotDeleteZoneTypeThatIsUsedByItem(ILog log, string zoneTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000153, "The zone type with code '{0}' cannot be deleted because it is used by at least 1 Item.", zoneTypeCode);
        }
        internal static FensanixError CannotDeleteZoneTypeThatIsUsedByZone(ILog log, string zoneTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000154, "The zone type with code '{0}' cannot be deleted because it is used by at least 1 Zone.", zoneTypeCode);
        }
        internal static FensanixError CannotDeleteReportThatIsUsedByPrintEvent(ILog log, int reportKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000155, "The report with key '{0}' cannot be deleted because it is used by at least 1 print event.", reportKey);
        }

        public static FensanixError FensanixStoredProcedureIsNotInstalled(ILog log)
        {
            // The message tells the user what to do: copy the closing lines of
            // TORDENIA_SP_TransactionNotification into SBO_SP_TransactionNotification, the
            // transaction notification procedure of SAP Business One.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000156, "The Fensanix stored procedure is not installed or not correctly installed. Copy the last lines that you can find in TORDENIA_SP_TransactionNotification to SBO_SP_TransactionNotification.");
        }

        /// <summary>
        /// The four quality status delete checks, 3000157 to 3000160, differ only in where the
        /// status is still in use: inventory, the company default, an item default or a transition.
        /// </summary>
        public static FensanixError CannotDeleteQualityStatusThatIsUsedByInventory(ILog log, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000157, "The quality status '{0}' cannot be deleted because there is inventory that uses this quality status.", qualityStatusCode);
        }
        public static FensanixError CannotDeleteQualityStatusThatIsUsedByDefaultCompanyStatus(ILog log, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000158, "The quality status '{0}' cannot be deleted because it is used as default quality status defined on the company.", qualityStatusCode);
        }
        public static FensanixError CannotDeleteQualityStatusThatIsUsedByDefaultItemStatus(ILog log, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000159, "The quality status '{0}' cannot be deleted because it is used as default quality status defined on the item.", qualityStatusCode);
        }
        public static FensanixError CannotDeleteQualityStatusThatIsUsedByQualityStatusTransition(ILog log, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000160, "The quality status '{0}' cannot be deleted because it is used in a quality status transition.", qualityStatusCode);
        }
        /// <summary>
        /// Reports a pair of statuses with no matching quality status transition. The from status
        /// fills {0} and the to status fills {1}.
        /// </summary>
        public static FensanixError QualityStatusChangeNotAllowed(ILog log, string fromQualityStatusCode, string toQualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000161, "The quality status '{0}' cannot be changed to quality status '{1}' because it is not defined in the quality status transition.", fromQualityStatusCode, toQualityStatusCode);
        }
        /// <summary>
        /// Takes only the two location codes, so the text names the source and destination
        /// locations, not the two warehouses that differ.
        /// </summary>
        public static FensanixError MoveToDifferentWarehouse(ILog log, string sourceLocationCode, string destinationLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000162, "The move is incorrect because the warehouse of source location with code '{0}' is different from the warehouse of destination location with code '{1}'.", sourceLocationCode, destinationLocationCode);
        }

        /// <summary>
        /// Same pattern as BinItemAlreadyAdded: the silo tank code fills {0}, and the duplicated
        /// item code in {1} comes first in the sentence.
        /// </summary>
        internal static FensanixError SiloTankItemAlreadyAdded(ILog log, string oseSiloTankCode, string siloTankItemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000163, "The silo tank item with code '{1}' is added more than once on the ose silo tank with code '{0}'.", oseSiloTankCode, siloTankItemCode);
        }

        /// <summary>
        /// parentProductionLineCode fills {0}. The text does not name the child production line
        /// that refers to the missing parent.
        /// </summary>
        internal static FensanixError UnknownParentProductionLine(ILog log, string parentProductionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000164, "The parent production line with code '{0}' does not exist.", parentProductionLineCode);
        }
    }
}

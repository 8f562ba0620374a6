/*
 * Builds domain error objects for line-up locations, stock consumption, pick lists, waves,
 * reasons, imported ship-to addresses, cycle counting, location locking, barcodes, inventory
 * locking and packing. Each factory method except UnexpectedError forwards to
 * Fensanix.Foundation.FensanixErrors.CreateError. It passes the caller's log, a fixed numeric
 * error code, an English message template and, when the text needs values, an object array whose
 * positions fill the numbered placeholders. UnexpectedError builds its whole text from an
 * exception chain instead. The methods keep no state and call only CreateError, so they can be
 * used in any order, and the caller decides what to do with the returned FensanixError.
 */
using System;
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Diagnostics;

using SAPbobsCOM;


namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
        #region 30001xx

        /// <summary>
        /// Arguments keep parameter order, so {0} is the production line and {1} the location added
        /// twice. For example, line "PL1" and location "L7" give a message naming L7 as repeated on
        /// PL1.
        /// </summary>
        internal static FensanixError CanBeLinedUpLocationAlreadyAdded(ILog log, string oseProductionLineCode, string canBeLinedUpLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000165, "The can be lined up location with code '{1}' is added more than once on the ose production line with code '{0}'.", new object[] { oseProductionLineCode, canBeLinedUpLocationCode });

        }

        /// <summary>
        /// Reports one storage item whose configured minimum quantity exceeds its maximum. The item
        /// code is the only value placed in the text.
        /// </summary>
        internal static FensanixError MinimumQuantityLargerThanMaximumQuantity(ILog log, string oseStorageItemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000166, "The minimum quantity is larger than the maximum quantity for the storage item with code '{0}'.", new object[] { oseStorageItemCode });

        }

        /// <summary>
        /// Used when a location offered for lining up does not have CanBeLinedUp set to true. Only
        /// the location code fills {0}.
        /// </summary>
        internal static FensanixError CanBeLinedUpLocationCannotBeLinedUp(ILog log, string canBeLinedUpLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000167, "The can be lined up location with code '{0}' cannot be added because it does not have the property 'CanBeLinedUp' set to true.", new object[] { canBeLinedUpLocationCode });

        }

        /// <summary>
        /// The array reverses the parameter order: the location code is element 0 and the
        /// production line element 1, because the template names the location first. Reordering the
        /// array without editing the template would swap the two codes in the message.
        /// </summary>
        internal static FensanixError LocationUsedForCanBeLinedUpLocation(ILog log, string productionLineCode, string canBeLinedUpLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000168, "Cannot perform action because the can be lined up location with code '{0}' is used by the production line with code '{1}'.", new object[] { canBeLinedUpLocationCode, productionLineCode });
        }

        /// <summary>
        /// Same reversal as the line-up variant: locationCode fills {0} and productionLineCode
        /// fills {1}. The message therefore reads "location X is used by production line Y".
        /// </summary>
        internal static FensanixError LocationUsedByProductionLine(ILog log, string productionLineCode, string locationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000169, "Cannot perform action because the location with code '{0}' is used by the production line with code '{1}'.", new object[] { locationCode, productionLineCode });
        }

        /// <summary>
        /// The needed quantity is passed as a double and fills {2}, after the location code and the
        /// item code.
        /// </summary>
        public static FensanixError NotEnoughStockForConsummation(ILog log, string locationCode, string itemCode, double quantity)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000170, "There is not enough stock available to consume from location with code '{0}' for item with code '{1}'. The needed quantity is {2}.", new object[] { locationCode, itemCode, quantity });
        }
        /// <summary>
        /// The array keeps parameter order, but the template prints {4} before {3}, so the allowed
        /// deviation appears before the missing quantity. For example, missing 2.5 with deviation
        /// 0.1 reads "The allowed deviation is: '0.1'. The missing quantity is: '2.5'."
        /// </summary>
        public static FensanixError NotEnoughStockForConsumption(ILog log, string locationCode, string itemCode, int prodOrderDocEntry, double missingQuantity, double allowedDeviation)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000170, "There is not enough stock available to consume from location with code '{0}' for item with code '{1}' for production order with docentry '{2}'. The allowed deviation is: '{4}'. The missing quantity is: '{3}'.", new object[] { locationCode, itemCode, prodOrderDocEntry, missingQuantity, allowedDeviation });
        }

        /// <summary>
        /// luid is the key of the target logistic unit that is already in use for picking. It is
        /// the only argument and fills {0}.
        /// </summary>
        internal static FensanixError MoveOnPickedLuidNotAllowed(ILog log, int luid)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000171, "You cannot move the item to the logistic unit with key '{0}' because it is used for picking.", new object[] { luid });
        }

        /// <summary>
        /// Raised for a step list whose output list repeats an item code. Only the repeated code is
        /// reported, not how often it occurs.
        /// </summary>
        internal static FensanixError StepListInvalidMultipleOutputsWithSameItemCode(ILog log, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000172, "The steplist is invalid because the output list contains the item with code '{0}' multiple times.", new object[] { itemCode });
        }

        /// <summary>
        /// Companion of the minimum/maximum check. It applies when the minimum quantity plus the
        /// replenish quantity exceeds the maximum for one storage item.
        /// </summary>
        internal static FensanixError MinimumAndReplenishQuantityLargerThanMaximumQuantity(ILog log, string oseStorageItemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000166, "The sum of minimum quantity and replenish quantity is larger than the maximum quantity for the storage item with code '{0}'.", new object[] { oseStorageItemCode });
        }

        #endregion

        #region 30002xx

        /// <summary>
        /// Takes no caller data. The table name TORDENIA_EXDB is passed as the lone argument, so
        /// {0} always names that table.
        /// </summary>
        internal static FensanixError ExtraDbNameNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000174, "The extra database name is not filled in in the database table {0}", new object[] { "TORDENIA_EXDB" });
        }

        /// <summary>
        /// pickListLineNum is nullable; when it has no value it is boxed as a null element of the
        /// array. The four keys identify both ends of the pick list to move link whose quantity
        /// would drop below zero.
        /// </summary>
        public static FensanixError LinkPickListLastMoveQuantityBelowZero(ILog log, int pickListDocEntry, int? pickListLineNum, int moveDocEntry, int moveLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000175, "The quantity for link between picklist with docentry '{0} and linenum '{1}' and last move with docentry '{2} and linenum '{3}' goes below zero.", new object[] { pickListDocEntry, pickListLineNum, moveDocEntry, moveLineNum });
        }

        /// <summary>
        /// The script's error text follows a CR LF pair in the template, so a multi-line error
        /// report starts on its own line.
        /// </summary>
        public static FensanixError ReportFilterScriptCompileError(ILog log, string errorMsg)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000176, "Trying to compile a report filter script resulted in error:\r\n{0}", new object[] { errorMsg });
        }

        /// <summary>
        /// Same layout as the compile variant, but for failures while running the report filter
        /// script. errorMsg again follows a line break.
        /// </summary>
        public static FensanixError ReportFilterScriptExecuteError(ILog log, string errorMsg)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000177, "Trying to execute a report filter script resulted in error:\r\n{0}", new object[] { errorMsg });
        }

        /// <summary>
        /// dbVersion is the target version of an upgrade that is refused while pick lists are still
        /// open.
        /// </summary>
        public static FensanixError CannotUpgradeDBVersionOpenPickList(ILog log, int dbVersion)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000178, "Cannot upgrade the database to version '{0}' because there are open picklists. Please re-install previous version and make sure that there are no open picklist.", new object[] { dbVersion });
        }

        /// <summary>
        /// The array interleaves the values rather than following parameter order. {0} to {3} are
        /// the pick list and move keys, {4} and {5} the pick list line's quantity per UoM and UoM,
        /// and {6} and {7} the move line's. All keys are nullable and become null elements when
        /// absent.
        /// </summary>
        public static FensanixError QuantityPerUomOrUomMayNotBeDifferentBetweenPicklistLineAndMoveLine(ILog log, int? pickListDocEntry, int? pickListLineNum, int? moveDocEntry, int? moveLineNum, double quantityPerUomPickListLine, double quantityPerUomMoveLine, string uomPickListLine, string uomMoveLine)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000179, "The quantity per Uom '{4}' or Uom '{5}' for link between picklist with docentry '{0} and linenum '{1}' and quantity per Uom '{6}' or uom '{7}' of move with docentry '{2}' and linenum '{3}' must be the same. This is not the case.", new object[] { pickListDocEntry, pickListLineNum, moveDocEntry, moveLineNum, quantityPerUomPickListLine, uomPickListLine, quantityPerUomMoveLine, uomMoveLine });
        }

        /// <summary>
        /// Uses the same interleaving for a move order line: {4} and {5} print the move order
        /// line's quantity per UoM and UoM side by side, and {6} and {7} print the move line's. The
        /// nullable document and line keys fill {0} to {3}.
        /// </summary>
        public static FensanixError QuantityPerUomOrUomMayNotBeDifferentBetweenMoveOrderLineAndMoveLine(ILog log, int? moveOrderDocEntry, int? moveOrderLineNum, int? moveDocEntry, int? moveLineNum, double quantityPerUomMoveOrderLine, double quantityPerUomMoveLine, string uomMoveOrderLine, string uomMoveLine)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000180, "The quantity per Uom or Uom '{4} {5}' for link between move order with docentry '{0}' and linenum '{1}' and quantity per Uom '{6} {7}' of move with docentry '{2}' and linenum '{3}' must be the same. This is not the case.", new object[] { moveOrderDocEntry, moveOrderLineNum, moveDocEntry, moveLineNum, quantityPerUomMoveOrderLine, uomMoveOrderLine, quantityPerUomMoveLine, uomMoveLine });
        }

        /// <summary>
        /// Raised when a production line's configured rest location code cannot be resolved. The
        /// rest location fills {0} and the production line {1}.
        /// </summary>
        internal static FensanixError UnknownRestLocationForProductionLine(ILog log, string restLocationCode, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000181, "The rest location with code '{0}' for the production line with code '{1}' not found.", new object[] { restLocationCode, productionLineCode });
        }

        /// <summary>
        /// Needs only the production line code, since the rejected rest location is that same line.
        /// </summary>
        internal static FensanixError RestLocationForProductionLineCannotBeProductionLineItself(ILog log, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000142, "The rest location for the production line with code '{0}' cannot be the production line itself.", new object[] { productionLineCode });
        }

        /// <summary>
        /// Deletion guard for a reason code that is referenced by at least one pick list.
        /// </summary>
        internal static FensanixError CannotDeleteReasonThatIsUsedByPickList(ILog log, string reasonCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000183, "The reason with code '{0}' cannot be deleted because it is used by at least 1 picklist.", new object[] { reasonCode });
        }

        /// <summary>
        /// Deletion guard for a reason code that is referenced by at least one route.
        /// </summary>
        internal static FensanixError CannotDeleteReasonThatIsUsedByRoute(ILog log, string reasonCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000184, "The reason with code '{0}' cannot be deleted because it is used by at least 1 route.", new object[] { reasonCode });
        }

        /// <summary>
        /// Deletion guard for a reason code that is referenced by at least one purchase return.
        /// </summary>
        internal static FensanixError CannotDeleteReasonThatIsUsedByPurchaseReturn(ILog log, string reasonCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000185, "The reason with code '{0}' cannot be deleted because it is used by at least 1 purchase return.", new object[] { reasonCode });
        }

        /// <summary>
        /// Deletion guard for a reason code that is referenced by at least one sales return.
        /// </summary>
        internal static FensanixError CannotDeleteReasonThatIsUsedBySalesReturn(ILog log, string reasonCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000186, "The reason with code '{0}' cannot be deleted because it is used by at least 1 sales return.", new object[] { reasonCode });
        }

        /// <summary>
        /// itemTransactionalInfoKey is nullable. Together with the item code and quality status
        /// code it identifies the stock that lacks free quantity, and all three are printed in
        /// parameter order.
        /// </summary>
        internal static FensanixError NotEnoughFreeStock(ILog log, string itemCode, int? itemTransactionalInfoKey, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000191, "There is not enough free stock for item with code '{0}', itemtransactionalinfokey '{1}', and qualitystatus '{2}'.", new object[] { itemCode, itemTransactionalInfoKey, qualityStatusCode });
        }

        /// <summary>
        /// All three keys are nullable. The proposal entry fills {0}, and the order entry and line
        /// number fill {1} and {2}.
        /// </summary>
        internal static FensanixError QuantityOnProposalLineMoreThanOrderedQuantity(ILog log, int? proposalEntry, int? baseEntry, int? baseLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000192, "The quantity for proposal with entry '{0}' is more than what is ordered for order with entry '{1}', linenum '{2}'.", new object[] { proposalEntry, baseEntry, baseLineNum });
        }

        /// <summary>
        /// The wave key is the only argument. The error is for a close attempt while pick lists of
        /// that wave remain open.
        /// </summary>
        internal static FensanixError CannotCloseWaveWithOpenPickList(ILog log, int waveKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000193, "Cannot close the wave witk key '{0}' because there are one or more open picklists.", new object[] { waveKey });
        }

        /// <summary>
        /// The parameters come in the order lockedBy, waveKey, but the array puts waveKey first. As
        /// a result {0} is the wave and {1} the id of the user holding the lock.
        /// </summary>
        public static FensanixError WaveAlreadyLocked(ILog log, int lockedBy, int waveKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000194, "The wave with key '{0}' is already locked by the user with id '{1}'.", new object[] { waveKey, lockedBy });
        }

        /// <summary>
        /// Rejects locking a wave that is already closed; only the wave key is reported.
        /// </summary>
        public static FensanixError CannotLockClosedWave(ILog log, int waveKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000195, "Cannot lock the wave with key '{0}' because the wave is closed.", new object[] { waveKey });
        }

        /// <summary>
        /// Reports a wave key that matched no wave.
        /// </summary>
        public static FensanixError WaveNotFound(ILog log, int waveKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000196, "The wave with key '{0}' was not found.", new object[] { waveKey });
        }

        /// <summary>
        /// Composes its text by hand instead of passing an argument array. Only the exception's own
        /// message and the message of its direct inner exception are appended.
        /// </summary>
        public static FensanixError UnexpectedError(ILog log, Exception ex)
        {
            // Starts as null. C# string concatenation treats null as empty, so when ex is null the
            // final text is just "An unexpected error occurred." with nothing added.
            string message = null;

            if (ex != null)
            {
                // Each message goes on its own line via Environment.NewLine. For example,
                // ex.Message "Timeout" with inner message "Socket closed" gives the base sentence,
                // a line break, Timeout, a line break, then Socket closed.
                message += Environment.NewLine;
                message += ex.Message;
                // Reads just one level of nesting; an inner exception's own inner exception is not
                // included.
                if (ex.InnerException != null)
                {
                    message += Environment.NewLine;
                    message += ex.InnerException.Message;
                }
            }

            // Calls the CreateError overload without an argument array, so the composed string is
            // passed as the complete message text.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000197, "An unexpected error occurred." + message);
        }

        /// <summary>
        /// docEntry identifies the pick list proposal whose route line is still open, which blocks
        /// closing it.
        /// </summary>
        internal static FensanixError RouteLineOpenWhenClosingPickListProposal(ILog log, int docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000198, "The Picklist Proposal with doc entry {0} cannot be closed because the route line is not closed.", new object[] { docEntry });
        }

        /// <summary>
        /// docEntry identifies the closed proposal from which a pick list was requested.
        /// </summary>
        internal static FensanixError PickListProposalClosedWhenCreatingPickList(ILog log, int docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000199, "The picklist cannot be created because the Picklist Proposal with doc entry {0} is closed.", new object[] { docEntry });
        }

        /// <summary>
        /// Reports a quantity that is not rounded to the item's number of decimals. For example,
        /// 1.234 for an item set to 2 decimals puts 1.234, 2 and the item code into {0} to {2}.
        /// </summary>
        public static FensanixError QuantityNotRoundedCorrectly(ILog log, double quantity, int numberOfDecimals, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000200, "The quantity '{0}' is not rounded to '{1}' decimals for item with code '{2}'", new object[] { quantity, numberOfDecimals, itemCode });
        }

        /// <summary>
        /// The quantity that could not be released, the pick list doc entry and the item code fill
        /// {0} to {2} in parameter order.
        /// </summary>
        internal static FensanixError QuantityToReleaseForPickListNotComplete(ILog log, double quantity, int pickListDocEntry, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000201, "The quantity '{0}' could not be released for picklist with id '{1}' and itemCode '{2}'", new object[] { quantity, pickListDocEntry, itemCode });
        }

        /// <summary>
        /// The array reverses the parameters: the quality status code fills {0} and the production
        /// line {1}.
        /// </summary>
        internal static FensanixError QualityStatusCodeNotAllowedOnProductionLine(ILog log, string productionLineCode, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000202, "The quality status '{0}' is not allowed on the production line '{1}'", new object[] { qualityStatusCode, productionLineCode });
        }

        /// <summary>
        /// Guard against deactivating a storage location that still holds stock; only its code is
        /// reported.
        /// </summary>
        internal static FensanixError InactiveStorageLocationUsedForInventory(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000203, "The storage location '{0}' is used to store products. So the storage location cannot be inactive", new object[] { storageLocationCode });
        }

        /// <summary>
        /// Guard against deleting a configuration entry marked as a system configuration;
        /// configCode fills {0}.
        /// </summary>
        internal static FensanixError CannotDeleteSystemConfig(ILog log, string configCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000152, "The config with code '{0}' cannot be deleted because it is a system configuration", new object[] { configCode });
        }

        /// <summary>
        /// filePath is inserted as given, without any normalisation, in {0}.
        /// </summary>
        public static FensanixError FileNotFound(ILog log, string filePath)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000205, "The file '{0}' cannot be found", new object[] { filePath });
        }

        /// <summary>
        /// cardCode names the business partner that has no ship-to address to compare against.
        /// </summary>
        public static FensanixError NoShipToAddressFoundForBP(ILog log, string cardCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000206, "The businesspartner with code '{0}' has no ship to address", new object[] { cardCode });
        }

        /// <summary>
        /// The four ship-to comparisons share one layout: {0} is the business partner, {1} the
        /// value stored on its ship-to address, and {2} the differing imported value. This one
        /// compares the country.
        /// </summary>
        public static FensanixError IncorrectCountryImportedShipToAddressFoundForBP(ILog log, string cardCode, string bpCountry, string importedCountry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000207, "The country '{1}' of the ship to address for businesspartner with code '{0}' is different from the imported country '{2}'", new object[] { cardCode, bpCountry, importedCountry });
        }

        /// <summary>
        /// Same layout as the country check, comparing the zip code.
        /// </summary>
        public static FensanixError IncorrectZipCodeImportedShipToAddressFoundForBP(ILog log, string cardCode, string bpZipCode, string importedZipCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000208, "The zip code '{1}' of the ship to address for businesspartner with code '{0}' is different from the imported zip code '{2}'", new object[] { cardCode, bpZipCode, importedZipCode });
        }

        /// <summary>
        /// Same layout as the country check, comparing the street.
        /// </summary>
        public static FensanixError IncorrectStreetImportedShipToAddressFoundForBP(ILog log, string cardCode, string bpStreet, string importedStreet)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000209, "The street '{1}' of the ship to address for businesspartner with code '{0}' is different from the imported street '{2}'", new object[] { cardCode, bpStreet, importedStreet });
        }

        /// <summary>
        /// Same layout as the country check, comparing the city.
        /// </summary>
        public static FensanixError IncorrectCityImportedShipToAddressFoundForBP(ILog log, string cardCode, string bpCity, string importedCity)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000210, "The city '{1}' of the ship to address for businesspartner with code '{0}' is different from the imported city '{2}'", new object[] { cardCode, bpCity, importedCity });
        }

        /// <summary>
        /// The non-returnable item code fills {0}, and the returnable-items storage location that
        /// refused it fills {1}.
        /// </summary>
        public static FensanixError ItemCanNotBeStoredOnStorageLocationForReturnableItems(ILog log, string itemCode, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000211, "The item with code '{0}' that is not a returnable item can not be stored on the location '{1}' that is used for storing the returnable items.", new object[] { itemCode, storageLocationCode });
        }

        /// <summary>
        /// productionLine is the line code, and prodDocNum is the number of the order already
        /// active on it.
        /// </summary>
        public static FensanixError AnotherProductionOrderActiveOnProductionLine(ILog log, string productionLine, int prodDocNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000212, "The production line with code '{0}' has already an active production order linked to it with number '{1}'.", new object[] { productionLine, prodDocNum });
        }

        /// <summary>
        /// productionDocNum is the document number of the order that still has items to line up.
        /// </summary>
        public static FensanixError StillItemsToLineUp(ILog log, int productionDocNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000213, "There are still items to line up for production order with docnum '{0}'.", new object[] { productionDocNum });
        }

        /// <summary>
        /// The array puts methodName first and depth second to match the template. depth is the
        /// loop count the caller passes in.
        /// </summary>
        public static FensanixError EndlessLoopDetected(ILog log, int depth, string methodName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000214, "The method with name '{0}' has been looped {1} times. This means there was an endless loop.", new object[] { methodName, depth });
        }

        /// <summary>
        /// The array reverses the parameters: the ingredient item code fills {0} and the parent
        /// production order docentry {1}.
        /// </summary>
        public static FensanixError CannotFindProductionOrderForIngredientThatNeedsToBeProduced(ILog log, int productionDocentry, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000215, "Cannot find production order for ingredient '{0}' of productionorder with docentry '{1}'", new object[] { itemCode, productionDocentry });
        }

        /// <summary>
        /// Has no arguments. It applies when the selected pick list proposals have destination
        /// locations in more than one warehouse.
        /// </summary>
        internal static FensanixError DifferentWarehousesWhenCreatingWave(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000216, "There are picklist proposals with destination locations located on different warehouses. This is not possible.");
        }

        /// <summary>
        /// The rest location fills {0} and the production line {1}. It covers a rest location that
        /// is itself a production line.
        /// </summary>
        internal static FensanixError RestLocationForProductionLineCannotBeProductionLine(ILog log, string restLocationCode, string productionLineCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000217, "The rest location with code '{0}' for the production line with code '{1}' cannot be a production line.", new object[] { restLocationCode, productionLineCode });
        }

        /// <summary>
        /// The Lost and Found location code fills {0}. Moves to or from it are limited to the Cycle
        /// counting move type.
        /// </summary>
        public static FensanixError MoveFromOrToLostAndFoundLocationOnlyAllowedForTypeCycleCounting(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000218, "The move from or to the 'Lost and found' location '{0}' is only allowed for move type 'Cycle counting'.", new object[] { storageLocationCode });
        }

        /// <summary>
        /// The location fills {0}, the requesting user {1} and the user currently holding the lock
        /// {2}.
        /// </summary>
        public static FensanixError LockedLocationCannotBeLockedByAnotherUser(ILog log, string storageLocationCode, int toBeLockedBy, int lockedBy)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000219, "The location '{0}' cannot be locked by user '{1}', because it is locked by user '{2}'", new object[] { storageLocationCode, toBeLockedBy, lockedBy });
        }

        /// <summary>
        /// The counting location whose count cannot be skipped fills {0}.
        /// </summary>
        public static FensanixError SkippingCountIsNotAllowed(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000220, "Counting location '{0}' cannot be skipped.", new object[] { storageLocationCode });
        }

        /// <summary>
        /// cycleCountType is the unrecognised type value, printed as received.
        /// </summary>
        public static FensanixError UnknownCycleCountType(ILog log, string cycleCountType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000221, "The cucle count type '{0}' is not known by the system.", new object[] { cycleCountType });
        }

        /// <summary>
        /// The array reverses the parameters: storageLocationCode fills {0} and the warehouse code
        /// {1}.
        /// </summary>
        public static FensanixError StorageLocationCanNotBeTheLostAndFoundLocationInWarehouse(ILog log, string tordeniaWarehouseCode, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000222, "The storage location with code '{0}' can not be the lost and found location in the warehouse with code '{1}'. The storage location must be an active, non pick storage location in the warehouse..", new object[] { storageLocationCode, tordeniaWarehouseCode });
        }

        /// <summary>
        /// The locked location's code fills {0}. It applies to moves in either direction.
        /// </summary>
        public static FensanixError CannotMoveFromOrToLockedLocation(ILog log, string locationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000223, "Cannot move items to or from the storage location with code '{0}' because the location is locked.", new object[] { locationCode });
        }
        /// <summary>
        /// Guard against making the warehouse's Lost and Found location a pick location.
        /// </summary>
        internal static FensanixError LostAndFoundLocationCannotBePickLocation(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000224, "The storage location '{0}' is used as 'Lost and Found' location. So the storage location cannot be a pick location", new object[] { storageLocationCode });
        }

        /// <summary>
        /// Guard against deactivating a location that serves as Lost and Found.
        /// </summary>
        internal static FensanixError InactiveStorageLocationUsedForLostAndFound(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000225, "The storage location '{0}' is used as 'Lost and Found' location. So the storage location cannot be inactive", new object[] { storageLocationCode });
        }

        /// <summary>
        /// Guard against deactivating a location that serves as the logistic carrier location.
        /// </summary>
        internal static FensanixError InactiveStorageLocationUsedForLogisticCarriers(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000226, "The storage location '{0}' is used as 'Logistic carrier' location. So the storage location cannot be inactive", new object[] { storageLocationCode });
        }

        /// <summary>
        /// Guard against deactivating a location that serves as the returnable items location.
        /// </summary>
        internal static FensanixError InactiveStorageLocationUsedForReturnableItems(ILog log, string storageLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000227, "The storage location '{0}' is used as 'Returnable items' location. So the storage location cannot be inactive", new object[] { storageLocationCode });
        }

        /// <summary>
        /// The counted location fills {0}, and the warehouse lacking a Lost and Found location
        /// fills {1}.
        /// </summary>
        internal static FensanixError NoLostAndFoundLocationSet(ILog log, string storageLocationCode, string tordeniaWhsCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000228, "The storage location '{0}' is being counted, but there is no 'Lost and Found' location defined for the warehouse with code '{1}'.", new object[] { storageLocationCode, tordeniaWhsCode });
        }

        /// <summary>
        /// The counted location fills {0}, and the doc entry of the pick list holding its stock
        /// fills {1}.
        /// </summary>
        internal static FensanixError CountedLocationCannotBeProcessedBecauseActivePicklistLocksStock(ILog log, string storageLocationCode, int picklistDocEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000229, "The storage location '{0}' is being counted, but the stock is locked by picklist '{1}'. You have to close the picklist first.", new object[] { storageLocationCode, picklistDocEntry });
        }

        /// <summary>
        /// Both keys are nullable and become null elements when absent. Item, location,
        /// transactional info key and logistic unit id fill {0} to {3}.
        /// </summary>
        public static FensanixError NotEnoughStockToPerformIssue(ILog log, string itemCode, string locationCode, int? itemTransactionalInfoKey, int? luid)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000230, "There is not enough stock for item with code '{0}', location '{1}', item transactional info key '{2}' and logistic unit id '{3}' to perform the goods issue.",
                new object[] { itemCode, locationCode, itemTransactionalInfoKey, luid });
        }

        /// <summary>
        /// The barcode, item and packaging type fill {0} to {2}. This covers a barcode already in
        /// use at packaging type level.
        /// </summary>
        public static FensanixError DuplicatedBarcodeInItemPackagingType(ILog log, string barcode, string itemCode, string packagingTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000231, "The barcode '{0}' is already used for item '{1}' and packaging type '{2}'.",
                new object[] { barcode, itemCode, packagingTypeCode });
        }

        /// <summary>
        /// Item-level counterpart of the packaging type check: only the barcode and item code are
        /// reported.
        /// </summary>
        public static FensanixError DuplicatedBarcodeInItem(ILog log, string barcode, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000232, "The barcode '{0}' is already used for item '{1}'.",
                new object[] { barcode, itemCode });
        }

        /// <summary>
        /// The five temporary inventory locking checks share one shape: the locking level string
        /// fills {0}, and each method names one required field that level lacks. This one covers
        /// the storage location code.
        /// </summary>
        public static FensanixError TempInventoryLockingStorageLocationCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000233, "The storage location code must be filled in for inventory locking level '{0}'.", 
                new object[] { inventoryLockingLevel });
        }

        /// <summary>
        /// Required-field check for the batch number at the given locking level.
        /// </summary>
        public static FensanixError TempInventoryLockingBatchnumberNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000234, "The batchnumber must be filled in for inventory locking level '{0}'.",
                new object[] { inventoryLockingLevel });
        }

        /// <summary>
        /// Required-field check for the best before date at the given locking level.
        /// </summary>
        public static FensanixError TempInventoryLockingBestBeforeDateNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000235, "The best before date must be filled in for inventory locking level '{0}'.",
                new object[] { inventoryLockingLevel });
        }

        /// <summary>
        /// Required-field check for the item code at the given locking level.
        /// </summary>
        public static FensanixError TempInventoryLockingItemCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000236, "The item code must be filled in for inventory locking level '{0}'.",
                new object[] { inventoryLockingLevel });
        }

        /// <summary>
        /// Required-field check for the quality status code at the given locking level.
        /// </summary>
        public static FensanixError TempInventoryLockingQualityStatusCodeNotFilledIn(ILog log, string inventoryLockingLevel)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000237, "The quality status code must be filled in for inventory locking level '{0}'.",
                new object[] { inventoryLockingLevel });
        }

        /// <summary>
        /// Has no arguments. It applies when the source document is not open or has unsaved
        /// changes.
        /// </summary>
        public static FensanixError PickListProposalCanOnlyBeCreatedFromOpenUnchangedDocument(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000238, "A PickList Proposal can only be created from an open and unchanged document.");
        }

        /// <summary>
        /// The contact name fills {0} and the business partner code {1}.
        /// </summary>
        public static FensanixError ContactPersonNotFound(ILog log, string contactName, string cardCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000217, "The contact person with name '{0}' for business partner with code '{1}' cannot be found.", new object[] { contactName, cardCode });
        }

        /// <summary>
        /// The array order is freeQty, openQty, pickListDocEntry, but the template prints {2}
        /// before {1}. For example, free 3, open 5 and pick list 42 read "free stock is '3', but
        /// the open quantity of picklist '42' is '5'".
        /// </summary>
        public static FensanixError NotEnoughFreeStockToChangeBatchNumberForPickList(ILog log, double freeQty, double openQty, int pickListDocEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000240, "The quantity of free stock is '{0}', but the open quantity of picklist '{2}' is '{1}'. So this batch number cannot be taken.", 
                new object[] { freeQty, openQty, pickListDocEntry });
        }

        /// <summary>
        /// pickedItri and newItri are the batch keys printed as {0} and {1}. The pick list doc
        /// entry fills {2}.
        /// </summary>
        public static FensanixError ChangingBatchNumberForPickListIsNotAllowedBecauseOtherBatchIsAlreadyPicked(ILog log, int pickedItri, int newItri, int pickListDocEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000241, "Multiple batches not allowed: The batch with key '{0}' has already been picked for picklist '{2}' so the batch with key '{1}' is not allowed.",
                new object[] { pickedItri, newItri, pickListDocEntry });
        }

        /// <summary>
        /// quantityToPack fills {0}, the unpackable remainder {1} and the pick list {2}. The
        /// template prints the pick list before the remainder.
        /// </summary>
        public static FensanixError CannotPackQuantity(ILog log, double quantityToPack, double remainingQuantity, int pickListDocEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000242, "The quantity to pack '{0}' of picklist '{2}' cannot be packed. There remains '{1}' of stock unable to pack.",
                new object[] { quantityToPack, remainingQuantity, pickListDocEntry });
        }
        #endregion
    }
}

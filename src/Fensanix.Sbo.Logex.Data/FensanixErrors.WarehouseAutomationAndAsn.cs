/*
 * Builds this data layer's warehouse-automation, location, pick-list, serial-number, batch and
 * ASN-import errors as FensanixError values. Every method is a static factory. It forwards its
 * ILog unchanged, a fixed numeric code, a composite message with {n} placeholders and the caller's
 * values (if any) to CreateError in Fensanix.Foundation. It then returns whatever that call gives
 * back. No method keeps state or calls another, so they can be used in any order. The caller
 * decides what happens to the returned error, since no condition is checked here.
 */
using System.Collections.Generic;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
        /// <summary>
        /// Entry and line are int?, so a link without those values can still be reported. The three
        /// values fill {0} to {2} in parameter order.
        /// </summary>
        public static FensanixError SerialNumberLinkMultipleBatchesNotAllowed(ILog log, string linkDocumentType, int? linkDocumentDocEntry, int? linkDocumentLineNum)
        {
            // The call is qualified with Fensanix.Foundation because, inside this class, the bare
            // name FensanixErrors binds to this partial class itself rather than to the Foundation
            // type that supplies CreateError.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000309,
                "The new serial number link for document of type '{0}' and docentry '{1}' and line '{2}' is not allowed because multiple batches are not allowed.", linkDocumentType, linkDocumentDocEntry, linkDocumentLineNum);
        }

        /// <summary>
        /// Uses the same three link values as the multiple-batches error, in the same {0} to {2}
        /// order, under its own code. Nothing here compares the link count with the open quantity.
        /// </summary>
        public static FensanixError SerialNumberLinkCannotBeMoreThanOpenQuantity(ILog log, string linkDocumentType, int? linkDocumentDocEntry, int? linkDocumentLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000310,
                "The number of serial number link for document of type '{0}' and docentry '{1}' and line '{2}' cannot be more than open quantity.", linkDocumentType, linkDocumentDocEntry, linkDocumentLineNum);
        }

        /// <summary>
        /// Unlike the link errors above, docEntry and lineNum are plain int here, so the document
        /// position must be known when the mismatch is reported.
        /// </summary>
        public static FensanixError LinkedSerialNumbersDoNotMatchDocumentQuantity(ILog log, string objType, int docEntry, int lineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000311,
                "Linked serial numbers for document with type '{0}' and doc entry '{1}' and lineNum '{2}' do not match the quantity.", objType, docEntry, lineNum);
        }

        /// <summary>
        /// Parameter order and message order differ. qualityStatusCode is passed first and fills
        /// {0}, while pickLocationCode fills {1}, so swapping the arguments at the call site would
        /// swap them in the text.
        /// </summary>
        internal static FensanixError QualityStatusCodeNotAllowedOnPickLocation(ILog log, string pickLocationCode, string qualityStatusCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000312,
                "The quality status '{0}' is not allowed on a pick location ({1})", qualityStatusCode, pickLocationCode);
        }

        /// <summary>
        /// All codes go into the single {0} slot as one pre-quoted string. For {"A1", "B2"}, the
        /// join gives A1', 'B2 and the outer quotes make 'A1', 'B2'. An empty array yields '', and
        /// a null array makes string.Join throw ArgumentNullException before CreateError runs.
        /// </summary>
        internal static FensanixError StorageLocationsCanNotBeMovedToAnotherWarehouseWhileHavingInventory(ILog log, string[] storLocs)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000313,
                "Storage Location(s) {0} can not be moved to another warehouse while having inventory.", $"'{string.Join("', '", storLocs)}'");
        }

        /// <summary>
        /// Formats storLocs exactly like the inventory variant above, so the same quoting, empty
        /// and null cases apply. Only the code and the reason in the text differ.
        /// </summary>
        internal static FensanixError StorageLocationsCanNotBeMovedToAnotherWarehouseWhileReferencedByCurrentWarehouse(ILog log, string[] storLocs)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000314,
                "Storage Location(s) {0} can not be moved to another warehouse while referenced by current warehouse.", $"'{string.Join("', '", storLocs)}'");
        }

        /// <summary>
        /// The text names the document the serial number is already linked to. Its type, entry and
        /// line fill {0} to {2} in parameter order.
        /// </summary>
        public static FensanixError SerialNumberLinkAlreadyLinkedToDocument(ILog log, string linkDocumentType, int? linkDocumentDocEntry, int? linkDocumentLineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000315,
                "The serial number is already linked to document of type '{0}' and docentry '{1}' and line '{2}'.", linkDocumentType, linkDocumentDocEntry, linkDocumentLineNum);
        }

        /// <summary>
        /// linkDocumentType fills {0} and itemCode fills {1}.
        /// </summary>
        public static FensanixError SerialNumberImportCountIncorrect(ILog log, string linkDocumentType, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000318,
                "The number of serial number to link to document of type '{0}' and item '{1}' and line '{2}' is not the same as the number of serial numbers in stock.", linkDocumentType, itemCode);
        }

        /// <summary>
        /// The duplicate itriKey fills {0}. The uniqueness rule stated in the text is not checked
        /// here.
        /// </summary>
        public static FensanixError BBDCannotBeChangedDuplicateBatchFound(ILog log, string itriKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000319,
                "The best before date cannot be changed. Best before date, batchnumber, internal batchnumber and itemcode need to be unique with every batch. Duplicate itri: {0}", itriKey);
        }

        /// <summary>
        /// Expression-bodied like several members below. user is passed second and fills {1}, while
        /// zoneCode, passed third, fills the {2} that the text places before it.
        /// </summary>
        internal static FensanixError WaveItemAlreadyLocked(ILog log, int waveKey, int user, string zoneCode) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000287, "Wave with key '{0}' and zone {2}is already locked for user with key '{1}'", waveKey, user, zoneCode);

        /// <summary>
        /// parameterName is the second parameter but the last argument, so it fills {3}. docEntry
        /// fills {0}, originalValue fills {1} and newValue fills {2}.
        /// </summary>
        internal static FensanixError StopTimeRegistrationIncorrectBaseDocument(ILog log, int docEntry, string parameterName, string originalValue, string newValue) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000320, "The time registration with doc entry '{0}' has an incorrect base document reference. The original value '{1}' is different from new value '{2}' for parameter '{3}'.", docEntry, originalValue, newValue, parameterName);

        /// <summary>
        /// The argument order is reversed relative to the parameters: baseType fills {0} and
        /// objectType fills {1}.
        /// </summary>
        public static FensanixError NotSupportedBaseTypeForObject(ILog log, string objectType, string baseType) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000321, "The base type '{0}' is not supported for a document with type '{1}'.", baseType, objectType);

        /// <summary>
        /// locationType is passed last and fills {2}, which the text places before the location
        /// code in {1}. The unresolved inputLocationCode fills {0}.
        /// </summary>
        internal static FensanixError UnknownInputLocationForLocation(ILog log, string inputLocationCode, string locationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000322,
                "The input location with code '{0}' for the location of type {2} with code '{1}' not found.", inputLocationCode, locationCode, locationType);
        }

        /// <summary>
        /// locationCode fills {0} and locationType fills {1}, though the type comes first in the
        /// sentence.
        /// </summary>
        internal static FensanixError InputOutputLocationNotSet(ILog log, string locationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000323,
                "The location of type {1} with code '{0}' cannot be active because the input/output location(s) are not set.", locationCode, locationType);
        }

        /// <summary>
        /// Uses the same placement as InputOutputLocationNotSet: {0} is the location code and {1}
        /// its type. Which input locations coincide is not reported.
        /// </summary>
        internal static FensanixError InputLocationsAreTheSame(ILog log, string locationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000324,
                "The input locations cannot be the same for location of type {1} with code '{0}'.", locationCode, locationType);
        }

        /// <summary>
        /// Mirrors BBDCannotBeChangedDuplicateBatchFound, with the duplicate itriKey in {0}, but
        /// the text concerns a change of the internal batch number and it has its own code.
        /// </summary>
        public static FensanixError InternalBatchNumberCannotBeChangedDuplicateBatchFound(ILog log, string itriKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000325,
                "The internal batchnumber cannot be changed. Best before date, batchnumber, internal batchnumber and itemcode need to be unique with every batch. Duplicate itri: {0}", itriKey);
        }

        /// <summary>
        /// Built like UnknownInputLocationForLocation, with the unresolved output code in {0}, the
        /// location code in {1} and its type in {2}.
        /// </summary>
        internal static FensanixError UnknownOutputLocationForLocation(ILog log, string outputLocationCode, string locationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000326,
                "The output location with code '{0}' for the location of type {2} with code '{1}' not found.", outputLocationCode, locationCode, locationType);
        }

        /// <summary>
        /// Only the location code ({0}) and type ({1}) are reported, not which input location
        /// matches the output location.
        /// </summary>
        internal static FensanixError OutputAndInputLocationsAreTheSame(ILog log, string locationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000327,
                "The output location cannot be the same as an input location for location of type {1} with code '{0}'.", locationCode, locationType);
        }

        /// <summary>
        /// luid fills {0}, quantityToLoad fills {1} and quantityAllowed fills {2}. The comparison
        /// of the two quantities is not made here.
        /// </summary>
        internal static FensanixError LoadingMoreThanWhatIsAllowed(ILog log, int luid, int pickList, double quantityToLoad, double quantityAllowed)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000327,
                "The LUID '{0}' to load is trying to load quantity = {1}, but only '{2}' is allowed.", luid, quantityToLoad, quantityAllowed);
        }

        /// <summary>
        /// luid fills {0} and the target location code fills {1}. Whether the location belongs to
        /// warehouse automation is not checked here.
        /// </summary>
        public static FensanixError PickedSSCCCannotBeMovedToWAL(ILog log, int luid, string location)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000329, "The picked SSCC with LUID '{0}' cannot be moved to a Warehouse Automation location with code '{1}'.", luid, location);
        }

        /// <summary>
        /// This factory and the two after it each report one special storage-location setting of a
        /// warehouse, with its code as the only value in {0}. Each collision therefore names which
        /// setting clashes with an automation location.
        /// </summary>
        internal static FensanixError LogisticCarriersStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(ILog log, string storageLocationCodeLogisticCarriers)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000330,
                "The sto. loc. logistic carries with code '{0}' for the warehouse cannot be the same as a location for a warehouse automation.", storageLocationCodeLogisticCarriers);
        }

        internal static FensanixError LostAndFoundStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(ILog log, string storageLocationCodeLostAndFound)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000331,
                "The sto. loc. lost and found with code '{0}' for the warehouse cannot be the same as a location for a warehouse automation.", storageLocationCodeLostAndFound);
        }

        internal static FensanixError ReturnableItemStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(ILog log, string storageLocationCodeReturnableItem)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000332,
                "The sto. loc. returnable item with code '{0}' for the warehouse cannot be the same as a location for a warehouse automation.", storageLocationCodeReturnableItem);
        }

        /// <summary>
        /// locationType fills {1} and the code fills {0}, though the type comes first in the text.
        /// This one message therefore covers any production-line location kind the caller names.
        /// </summary>
        internal static FensanixError LocationForProductionLineCannotExistAsLocationForWarehouseAutomation(ILog log, string inputLocationCode, string locationType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000333,
                "The {1} location with code '{0}' for the production line cannot be the same as a location for a warehouse automation.", inputLocationCode, locationType);
        }

        /// <summary>
        /// Output and rest locations of a production line each have a dedicated factory with a
        /// fixed word in the text, unlike the type-parameterised factory above.
        /// </summary>
        internal static FensanixError OutputLocationForProductionLineCannotExistAsLocationForWarehouseAutomation(ILog log, string outputLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000334,
                "The output location with code '{0}' for the production line cannot be the same as a location for a warehouse automation.", outputLocationCode);
        }

        internal static FensanixError RestLocationForProductionLineCannotExistAsLocationForWarehouseAutomation(ILog log, string restLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000335,
                "The rest location with code '{0}' for the production line cannot be the same as a location for a warehouse automation.", restLocationCode);
        }

        /// <summary>
        /// The six factories from here on report the reverse direction. Each covers an automation
        /// input, input-with-box or output code that is already used as a warehouse or
        /// production-line location, with one factory per pair.
        /// </summary>
        internal static FensanixError InputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(ILog log, string inputLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000336,
                "The input location with code '{0}' for the warehouse automation cannot be the same as a location for a warehouse.", inputLocationCode);
        }

        /// <summary>
        /// Same input code in {0} as the warehouse variant above, but the clash is with a
        /// production-line location.
        /// </summary>
        internal static FensanixError InputLocationForWarehouseAutomationCannotExistAsLocationForProductLine(ILog log, string inputLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000337,
               "The input location with code '{0}' for the warehouse automation cannot be the same as a location for a production line.", inputLocationCode);
        }

        /// <summary>
        /// The input-with-box location code fills {0}; the production-line counterpart follows.
        /// </summary>
        internal static FensanixError InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(ILog log, string inputWithBoxLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000338,
                "The input with box location with code '{0}' for the warehouse automation cannot be the same as a location for a warehouse.", inputWithBoxLocationCode);
        }

        internal static FensanixError InputWithBoxLocationForWarehouseAutomationCannotExistAsLocationForProductLine(ILog log, string inputWithBoxLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000339,
                "The input with box location with code '{0}' for the warehouse automation cannot be the same as a location for a production line.", inputWithBoxLocationCode);
        }

        /// <summary>
        /// The output-location pair repeats the input pattern: this factory covers warehouses, and
        /// the next covers production lines.
        /// </summary>
        internal static FensanixError OutputLocationForWarehouseAutomationCannotExistAsLocationForWarehouse(ILog log, string outputLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000340,
                "The output location with code '{0}' for the warehouse automation cannot be the same as a location for a warehouse.", outputLocationCode);
        }

        internal static FensanixError OutputLocationForWarehouseAutomationCannotExistAsLocationForProductLine(ILog log, string outputLocationCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000341,
               "The output location with code '{0}' for the warehouse automation cannot be the same as a location for a production line.", outputLocationCode);
        }

        /// <summary>
        /// Reports the document instead of the offending location code: objType fills {0} and the
        /// nullable docEntry fills {1}. The text does not name which line holds the automation
        /// location.
        /// </summary>
        internal static FensanixError StorageLocationCodeForPickListLineCannotExistAsLocationForWarehouseAutomation(ILog log, string objType, int? docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000342,
                "A warehouse automation location exists for document of type '{0}' with docentry '{1}'.", objType, docEntry);
        }

        /// <summary>
        /// Hands CreateError the errors gathered by the caller together with the pick list's
        /// nullable docEntry. The message text names only the doc entry.
        /// </summary>
        internal static FensanixError CannotClosePickList(ILog log, ICollection<FensanixError> errors, int? docEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000343, "The picklist with docentry '{0}' cannot be closed.", errors, docEntry);

        /// <summary>
        /// Takes a non-nullable docEntry, unlike the close variant, and passes the errors
        /// collection ahead of it in the same way.
        /// </summary>
        internal static FensanixError CannotUpdatePickList(ILog log, ICollection<FensanixError> errors, int docEntry) =>
                    Fensanix.Foundation.FensanixErrors.CreateError(log, 3000343, "The picklist with docentry '{0}' cannot be updated.", errors, docEntry);

        /// <summary>
        /// The move direction is fixed by which factory is used: this one covers moves into a WA
        /// location, and the next covers moves out of one. Both report the location code in {0}.
        /// </summary>
        internal static FensanixError DirectMoveToWALocationIsNotAllowed(ILog log, string waLocation) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000344,
                "A direct move to WA location '{0}' is not allowed.", waLocation);

        internal static FensanixError DirectMoveFromWALocationIsNotAllowed(ILog log, string waLocation) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000345, 
                "A direct move from WA location '{0}' is not allowed.", waLocation);

        /// <summary>
        /// inputLocationCode fills {0}. The message states that a box code is required but carries
        /// no box value itself.
        /// </summary>
        internal static FensanixError MoveToInputWithBoxRequiresBoxCode(ILog log, string inputLocationCode) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000346, "When moving to input location with box '{0}', the box code needs to be filled in.", inputLocationCode);

        /// <summary>
        /// Only the transfer order's docEntry is reported, not which line or location involved a WA
        /// location.
        /// </summary>
        internal static FensanixError WhsTransferOrderDoesNotAllowMoveToFromWALocation(ILog log, int docEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000347, "The WHS Transfer order '{0}' does not allow moves from/to WA locations", docEntry);

        /// <summary>
        /// lockedBy is the first value parameter but fills {1}, while plDocEntry fills {0}.
        /// </summary>
        public static FensanixError PickListAlreadyLockedForPacking(ILog log, int lockedBy, int plDocEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000348, "The pick list with doc entry '{0}' is already locked by the user with id '{1}' for packing.", plDocEntry, lockedBy);

        /// <summary>
        /// Any proposal reported through this factory gets the hint about docks at the destination
        /// warehouse, whatever left its move-to locations empty. plpDocEntry fills {0}.
        /// </summary>
        public static FensanixError PickListProposalForMoveNeedsMoveToLocations(ILog log, int plpDocEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000349, "The pick list proposal for moves with doc entry '{0}' needs to have the 'move to location(s)' filled in. Possibly the destination warehouse has no docks.",
                plpDocEntry);

        /// <summary>
        /// Takes no values, so the message names no proposal.
        /// DifferentPickObjectTypesWhenCreatingWave below is the companion for differing pick
        /// object types.
        /// </summary>
        internal static FensanixError MixedProposalTypesWhenCreatingWave(ILog log) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000350, "There are picklist proposals for move and sales when creating the wave. This is not possible.");

        /// <summary>
        /// The text states the rule: when any line of the move order has a WA or output location as
        /// its source, every line must share one source storage location. docEntry is nullable and
        /// fills {0}.
        /// </summary>
        public static FensanixError AllMoveOrderLinesShouldHaveTheSameSourceStorageLocation(ILog log, int? docEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000351, "All source storage locations for move order '{0}' should be the same when one of the lines has a WA location/output location as a source storage location.", docEntry);

        /// <summary>
        /// pickListDocEntry, lineNum and itemCode fill {0} to {2} in parameter order.
        /// </summary>
        public static FensanixError QuantityPackedMoreThanQuantityPicked(ILog log, int? pickListDocEntry, int? lineNum, string itemCode) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000352, "The quantity packed is more than what was picked for pick list '{0}' , linenum '{1}' and item '{2}'", pickListDocEntry, lineNum, itemCode);


        /// <summary>
        /// The line's current status fills {3} as text supplied by the caller. The pick list, line
        /// and item fill {0} to {2}, though the item is named first in the sentence.
        /// </summary>
        public static FensanixError PickingPickListLineAlreadyPicked(ILog log, int? pickListDocEntry, int? lineNum, string itemCode, string status) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000352, "Cannot pick item {2} for picklist {0}, line {1} because the line is in status '{3}'", pickListDocEntry, lineNum, itemCode, status);

        /// <summary>
        /// cardCode and cardName are joined as '{0}: {1}' in the text, so C1 and Alpha read 'C1:
        /// Alpha'.
        /// </summary>
        public static FensanixError CannotCreateUpdatePickListProposalForFrozenBusinessPartner(ILog log, string cardCode, string cardName) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000354, "Cannot create/update picklist proposal for inactive (frozen) business partner '{0}: {1}'", cardCode, cardName);

        /// <summary>
        /// Same layout as the proposal variant, but for the pick list itself and under the next
        /// code.
        /// </summary>
        public static FensanixError CannotCreateUpdatePickListForFrozenBusinessPartner(ILog log, string cardCode, string cardName) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000355, "Cannot create/update picklist for inactive (frozen) business partner '{0}: {1}'", cardCode, cardName);

        /// <summary>
        /// Takes no values: the message only states that the warehouse must be set before a
        /// proposal is created.
        /// </summary>
        public static FensanixError PickListProposalCanOnlyBeCreatedIfWarehouseIsSet(ILog log) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000356, "A PickList proposal can only be created if the warehouse is set.");

        /// <summary>
        /// Companion to the warehouse check for proposals that depend on a production line.
        /// </summary>
        public static FensanixError PickListProposalCanOnlyBeCreatedIfProductionLineIsSet(ILog log) =>
           Fensanix.Foundation.FensanixErrors.CreateError(log, 3000357, "A pick list proposal can only be created if the production line is set.");

        /// <summary>
        /// proposalEntry fills {0}. The message does not say which quantities were short.
        /// </summary>
        public static FensanixError PickListForProductionNotForCompleteQuantity(ILog log, int proposalEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000358, "Not all quantities are available for proposal {0}.", proposalEntry);

        public static FensanixError PickListForProductionNotReleased(ILog log, int proposalEntry) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000359, "The production order is not released for proposal {0}.", proposalEntry);

        /// <summary>
        /// Takes no values, like MixedProposalTypesWhenCreatingWave, so neither the proposals nor
        /// their pick object types appear in the text.
        /// </summary>
        internal static FensanixError DifferentPickObjectTypesWhenCreatingWave(ILog log) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000360, "There are picklist proposals with different pick object types. This is not possible.");

        /// <summary>
        /// sboWhsCode fills {0}. Nothing here checks which other warehouse already uses it.
        /// </summary>
        internal static FensanixError SboWarehouseAssignedMustBeUnique(ILog log, string sboWhsCode) =>
            Fensanix.Foundation.FensanixErrors.CreateError(log, 3000361, "Sbo warehouse '{0}' assigned to this Tordenia warehouse is already used by another Tordenia Warehouse.", sboWhsCode);

        /// <summary>
        /// itemCode fills {0} and packagingTypeCode fills {1}, though the text names the packaging
        /// type first.
        /// </summary>
        public static FensanixError PackagingTypeNotInUomGroup(ILog log, string itemCode, string packagingTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000231, "The packaging type '{1}' does not exist in UomGroup for item '{0}'.", itemCode, packagingTypeCode);
        }

        /// <summary>
        /// quantityInFile is passed last and fills {3}, shown first in the text, while
        /// quantityInGroup fills {2}. For example, a group quantity of 12 and a file quantity of 10
        /// read as quantity '10' not matching quantity '12'.
        /// </summary>
        public static FensanixError PackagingTypeQuantityDoesNotMatchUomGroupDef(ILog log, string itemCode, string packagingTypeCode, double quantityInGroup, double quantityInFile)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000231, "The quantity '{3}' for packaging type '{1}' and item '{0}' does not match quantity '{2}' in UomGroup.", itemCode, packagingTypeCode, quantityInGroup, quantityInFile);
        }

        /// <summary>
        /// The ASN message's filePath fills {0}. The closed lines themselves are not listed.
        /// </summary>
        public static FensanixError CannotProcessASNMessageForClosedLines(ILog log, string filePath)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000362, "The ASN-message '{0}' cannot be processed because there are already closed ASN-lines found.", filePath);
        }

        /// <summary>
        /// filePath fills {0} and the missing docEntry fills {1}.
        /// </summary>
        public static FensanixError CannotProcessASNMessageForNotExistingDocEntries(ILog log, string filePath, int docEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000362, "The ASN-message '{0}' cannot be processed because docEntry {1} does not exist.", filePath, docEntry);
        }

        /// <summary>
        /// filePath fills {0} and supplierPalletId fills {1}. The stock found for that pallet is
        /// not part of the message.
        /// </summary>
        public static FensanixError CannotProcessASNMessagSupplierPalletNumberAlreadyHasStock(ILog log, string filePath, string supplierPalletId)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000364, "The ASN-message '{0}' cannot be processed because supplierPalletId {1} already exist in the system with stock.", filePath, supplierPalletId);
        }

        /// <summary>
        /// The four values fill {0} to {3} in parameter order, so the entry, the line number and
        /// the document type of the missing line are all reported.
        /// </summary>
        public static FensanixError CannotProcessASNMessageForNotExistingDocEntriesOrLineNums(ILog log, string filePath, int docEntry, int lineNum, string docType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000365, "The ASN-message '{0}' cannot be processed because DocEntry '{1}' and LineNumber '{2}' of documentType '{3}' does not exist.", filePath, docEntry, lineNum, docType);
        }

        /// <summary>
        /// This factory and the next five cover each mismatch between an item's setting and the
        /// supplied value. Each case is either set but missing, or not set but supplied, for batch
        /// number, internal batch number and best before date. In all six, itemCode fills {0} and
        /// the document type fills {1}.
        /// </summary>
        public static FensanixError ItemHasBatchnumberNoBatchnumberProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000366, "The item '{0}' has batchnumber set but no batchnumber is provided. DocumentType: '{1}'", itemCode, type);
        }

        /// <summary>
        /// The reverse case of the factory above: the item has no batch number setting, yet one was
        /// supplied.
        /// </summary>
        public static FensanixError ItemHasNoBatchnumberBatchnumberProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000367, "The item '{0}' has no batchnumber set but batchnumber is provided. DocumentType: '{1}'", itemCode, type);
        }

        /// <summary>
        /// Same pair for the internal batch number, starting with the case where it is required but
        /// absent.
        /// </summary>
        public static FensanixError ItemHasInternalBatchnumberNoInternalBatchnumberProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000368, "The item '{0}' has internalbatchnumber set but no internalbatchnumber is provided. DocumentType: '{1}'", itemCode, type);
        }

        public static FensanixError ItemHasNoInternalBatchnumberInternalBatchnumberProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000369, "The item '{0}' has no internalbatchnumber set but internalbatchnumber is provided. DocumentType: '{1}'", itemCode, type);
        }

        /// <summary>
        /// Same pair for the best before date, starting with the case where it is required but
        /// absent.
        /// </summary>
        public static FensanixError ItemHasBBDNoBBDProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000370, "The item '{0}' has bestbeforedate set but no bestbeforedate is provided. DocumentType: '{1}'", itemCode, type);
        }

        public static FensanixError ItemHasNoBBDBBDProvided(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000371, "The item '{0}' has no bestbeforedate set but bestbeforedate is provided. DocumentType: '{1}'", itemCode, type);
        }

        /// <summary>
        /// Only the ordered quantity is passed; the ASN total that exceeded it is not part of the
        /// arguments.
        /// </summary>
        public static FensanixError CannotProcessASNMessageIfTotalQtyInASNExceedsOrderQty(ILog log, int docEntry, int lineNum, string docType, double qtyOrdered, string filePath)
        {
            // The literal "TORDENIA_ASND" fills {1}. The ordered quantity fills {2}, then docEntry,
            // lineNum and docType fill {3} to {5}, with filePath in {0}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000372, "Cannot process ASN Message '{0}'. Quantity in ASN-message and '{1}' cannot exceed ordered quantity '{2}' of docentry '{3}', lineNum '{4}' of documentType '{5}'.", filePath, "TORDENIA_ASND", qtyOrdered, docEntry, lineNum, docType);
        }

        /// <summary>
        /// itemCode fills {0}, and the document's type, entry and line fill {1} to {3}. The item
        /// code actually on that line is not included.
        /// </summary>
        public static FensanixError ItemNotFoundInDocument(ILog log, string itemCode, string objType, int docEntry, int lineNum)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000373, "ItemCode '{0}' does not match itemcode on Document of type '{1}' DocEntry '{2}' LineNum '{3}'", itemCode, objType, docEntry, lineNum);
        }

        /// <summary>
        /// productionOrderDocEntry fills {0}. Nothing here checks whether a production line is
        /// assigned.
        /// </summary>
        public static FensanixError ProductLineNeedsToBeSet(ILog log, int productionOrderDocEntry)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000374, "Cannot start ProductionOrder '{0}'. You need to assign a productionline first.", productionOrderDocEntry);
        }

        /// <summary>
        /// sscc fills {0} and luid fills {1}, the reverse of their parameter order. The same holds
        /// for the sub-LUID factory that follows.
        /// </summary>
        public static FensanixError CannotUseLuidWithStockAsMasterLuid(ILog log, int luid, string sscc)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000375, "SSCC '{0}' contains stock, it can not be used as a Master Logistic Unit. Luid: '{1}'", sscc, luid);
        }

        public static FensanixError CannotUseSubLuidAsMasterLuid(ILog log, int luid, string sscc)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000376, "SSCC '{0}' has a Master Logistic Unit, it can not be used as a Master Logistic Unit. Luid: '{1}'", sscc, luid);
        }

        /// <summary>
        /// luid, the only value, fills {0}, as it also does in the full-move factory below.
        /// </summary>
        public static FensanixError CannotMoveStockToMasterLuid(ILog log, int luid)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000377, "Cannot move stock to master logistic Unit. LUID: '{0}'", luid);
        }

        public static FensanixError MoveOfMasterLogisticUnitCanOnlyBeFull(ILog log, int luid)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000378, "When moving a master logistic unit, it needs to be a full move. LUID: '{0}'", luid);
        }

        /// <summary>
        /// value, batchAttributeCode and convertor fill {0}, {1} and {2}, so the value leads the
        /// text even though it is the last parameter.
        /// </summary>
        public static FensanixError BatchAttributeValueNotInCorrectFormat(ILog log, string batchAttributeCode, string convertor, string value)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000379, "The value '{0}' for batch attribute with code '{1}' is not valid for convertor '{2}'.", value, batchAttributeCode, convertor);
        }

        /// <summary>
        /// Uses the same value-first layout as the format check, without the convertor. The list of
        /// valid values is not included.
        /// </summary>
        public static FensanixError BatchAttributeValueNotInValidValueList(ILog log, string batchAttributeCode, string value)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000379, "The value '{0}' for batch attribute with code '{1}' is not in the valid value list.", value, batchAttributeCode);
        }

        /// <summary>
        /// itemCode fills {0} and the object type fills {1}. No quantity value is part of the
        /// message.
        /// </summary>
        public static FensanixError QuantityUom2ShouldBeSetForCatchWeightItem(ILog log, string itemCode, string type)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000380, "The quantity for uom2 for item '{0}' should be set for a catch weight item in object of type '{1}'.", itemCode, type);
        }

        /// <summary>
        /// sboWhsCode fills {0}. Nothing here looks the warehouse up.
        /// </summary>
        internal static FensanixError SboWarehouseDoesNotExist(ILog log, string sboWhsCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000381, "Sbo warehouse '{0}' does not exist.", sboWhsCode);
        }

        /// <summary>
        /// luid fills {0}. Neither the source nor the target warehouse is named in the text.
        /// </summary>
        internal static FensanixError PackedSSCCCannotBeMovedToAnotherWarehouse(ILog log, int luid)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000382, "Picked Luid '{0}' cannot be moved to another warehouse.", luid);
        }
    }
}

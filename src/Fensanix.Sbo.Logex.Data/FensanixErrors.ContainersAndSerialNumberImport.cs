/*
 * Builds error objects for warehouse, picking, production, serial number, container, move order,
 * weighing room and location attribute rules. Every method hands CreateError the log, a numeric
 * error code, a message and the values to show in it, and returns what CreateError produces. Most
 * messages are composite-format templates whose {n} placeholders index into the values that
 * follow, so the order of those values, not the order of the method's parameters, decides what
 * lands where. The methods keep no state and can be called in any order. Methods marked internal
 * can be reached only from inside this assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
		/// <summary>
		/// The doc entry is passed as an int and fills the single {0} placeholder, so callers
		/// report the production order by its numeric key rather than by a document number string.
		/// </summary>
		public static FensanixError ProductionOrderIsNotDissasembly(ILog log, int productionDocEntry)
		{
			return CreateError(log, 3000383, "The production order with doc entry '{0}' is not a disassembly order.", productionDocEntry);
		}

        /// <summary>
        /// Only the location code is reported; the quality status that was rejected is not part of
        /// the message, so callers that need it in the text must log it separately.
        /// </summary>
        public static FensanixError LocationHasStockWithQualityStatusThatIsNotAllowed(ILog log, string locationCode)
        {
            return CreateError(log, 3000384, "The location with code '{0}' has stock with a quality status that is not allowed.", locationCode);
        }

        /// <summary>
        /// Placeholder order differs from parameter order: value fills {0}, qualityTypeCode fills
        /// {1} and convertor fills {2}. For example, value "abc", type "TEMP" and convertor
        /// "Decimal" give "The value 'abc' for quality type with code 'TEMP' is not valid for
        /// convertor 'Decimal'."
        /// </summary>
        public static FensanixError QualityValueNotInCorrectFormat(ILog log, string qualityTypeCode, string convertor,
            string value)
        {
            return CreateError(log, 3000385,
                "The value '{0}' for quality type with code '{1}' is not valid for convertor '{2}'.", value,
                qualityTypeCode, convertor);
        }

        /// <summary>
        /// The rejected value fills {0} and the quality type code fills {1}, the reverse of the
        /// parameter order.
        /// </summary>
        public static FensanixError QualityValueNotInValidValueList(ILog log, string qualityTypeCode, string value)
        {
            return CreateError(log, 3000386,
                "The value '{0}' for quality type with code '{1}' is not in the valid value list.", value, qualityTypeCode);
        }

        /// <summary>
        /// The Sbo warehouse code is the only value shown; no location code appears because none
        /// was found.
        /// </summary>
        public static FensanixError DestinationLocationForPickListNotFound(ILog log, string sboWarehouse)
        {
            return CreateError(log, 3000387, "No destination location found for picking for Sbo warehouse with code '{0}'.", sboWarehouse);
        }

        /// <summary>
        /// Reachable only from inside this assembly; the extension name fills {0}.
        /// </summary>
        internal static FensanixError ExtensionIsNotSet(ILog log, string extensionName)
        {
            return CreateError(log, 3000388, "The extension for '{0}' is not set.", extensionName);
        }

        public static FensanixError BatchNumberNotFound(ILog log, string batchNumber)
        {
            return CreateError(log, 3000389, "No row found for batch '{0}' in Available Batches.", batchNumber);
        }

        /// <summary>
        /// Unlike the neighbouring batch errors, this one reports the item code rather than a
        /// batch, since the point is that no batch was supplied at all.
        /// </summary>
        public static FensanixError BatchNumberWasNotGivenForItem(ILog log, string itemCode)
        {
            return CreateError(log, 3000467, "No batch number was given for item '{0}'.", itemCode);
        }

        /// <summary>
        /// Parameter and placeholder order differ: value fills {0}, batchnumber fills {1} and
        /// freeQty fills {2}. For example, value 12, freeQty 8 and batch "B1" read "Selected
        /// quantity has an invalid value (12). The free quantity for batch 'B1' is 8." Both doubles
        /// are passed unformatted, so the text shows whatever the format step makes of them.
        /// </summary>
        public static FensanixError InvalidQuantityForBatch(ILog log, double value, double freeQty, string batchnumber)
        {
            return CreateError(log, 3000390,
                "Selected quantity has an invalid value ({0}). The free quantity for batch '{1}' is {2}.", value, batchnumber, freeQty);
        }

        /// <summary>
        /// Takes no values, so the message carries no placeholders and reads the same on every
        /// call.
        /// </summary>
        public static FensanixError TotalNeededColumnNotEqualsZero(ILog log)
        {
            return CreateError(log, 3000387,
                "Total needed column not equals zero in Rows for Document.");
        }

        /// <summary>
        /// The enum is turned into text with ToString before it is passed, which yields the member
        /// name for a defined value and the underlying number for a value with no named member.
        /// </summary>
        public static FensanixError WrongStatusPickListLineForQuantity(ILog log, TordeniaPickListStatus pickListLineStatus)
        {
            return CreateError(log, 3000100,
                "The pick list line has status '{0}' but has no open quantity. This is not possible.", pickListLineStatus.ToString());
        }

        /// <summary>
        /// A fixed message with no values; callers decide when a pick list counts as linked to a
        /// route.
        /// </summary>
        public static FensanixError SetCustomerCollectIsNotAllowed(ILog log)
        {
            return CreateError(log, 3000393, "Change customer collect property is not allowed because this picklist is already linked to a route.");
        }

        /// <summary>
        /// The item code fills {0} and the object type name fills {1}, letting one error serve
        /// every business object that carries a uom2 quantity.
        /// </summary>
        public static FensanixError QuantityUom2CannotBeSetForNonCatchWeightItem(ILog log, string itemCode, string type)
        {
            return CreateError(log, 3000394, "The quantity for uom2 for item '{0}' cannot be set for a non-catch weight item in object of type '{1}'.", itemCode, type);
        }

        /// <summary>
        /// The values go in as whsPickList, pickList, whsRoute so that they fill {0}, {1} and {2}
        /// in the order the sentence needs; for example "W01", 250 and "W02" read "The warehouse
        /// 'W01' for pick list/proposal 250 does not match warehouse 'W02' on the route."
        /// </summary>
        public static FensanixError PickListWarehouseDoesNotMatchRouteWarehouse(ILog log, string whsPickList,
            string whsRoute, int pickList)
        {
            return CreateError(log, 3000395, "The warehouse '{0}' for pick list/proposal {1} does not match warehouse '{2}' on the route.",
                whsPickList, pickList, whsRoute);
        }

        /// <summary>
        /// The nullable key fills the {1} placeholder.
        /// </summary>
        internal static FensanixError BatchNotAllowedForBatchAttributesForPicking(ILog log, string itemCode,
            int? itemTransactionalInfoKey)
        {
            return CreateError(log, 3000396, "The batch with itemtransactionalinfokey '{1}' is not allowed for picking, because it does not match the required batch attributes.", itemCode, itemTransactionalInfoKey);
        }

        /// <summary>
        /// Both LUIDs are ints; the sub LUID fills {0} and the master LUID fills {1}.
        /// </summary>
        internal static FensanixError CannotMoveSubLUIDOutOfPackedMasterLUID(ILog log, int luid, int masterLuid)
        {
            return CreateError(log, 3000397, "Cannot move sub luid '{0}' out of packed master luid '{1}'", luid, masterLuid);
        }

        /// <summary>
        /// The zone and OSE code appear without quotes around them in the text, unlike most other
        /// messages here.
        /// </summary>
        internal static FensanixError DuplicatePutAwayZoneOnOSE(ILog log, string putAwayZone, string oseCode)
        {
            return CreateError(log, 3000398,
                "The assigned put away zone {0} is already assigned in OSE with code {1}.", putAwayZone, oseCode);
        }

        /// <summary>
        /// The sequence is an int and fills {0}; the OSE code fills {1}.
        /// </summary>
        internal static FensanixError DuplicatePutAwayZoneSequenceOnOSE(ILog log, int sequence, string oseCode)
        {
            return CreateError(log, 3000399,
                "The assigned put away zone sequence {0} already exists in OSE with code {1}.", sequence, oseCode);
        }

        public static FensanixError SerialNumberQuantityDoesNotMatchLinkQuantity(ILog log, string itemcode, double qty,
            int numberOfSerialNumbers)
        {
            return CreateError(log, 3000400, "Serial number quantity {0} for item {1} does not match the number of serial links {2} on document.",
                numberOfSerialNumbers, itemcode, qty);
        }

        /// <summary>
        /// The production doc entry fills {0} and the item code fills {1}, so the message names
        /// both the order and the line item that was looked for.
        /// </summary>
        public static FensanixError ProductionOrderLineNotFound(ILog log, int productionDocEntry, string itemcode)
        {
            return CreateError(log, 3000401, "Production order line for production order with docentry {0} for item {1} is not found.",
                productionDocEntry, itemcode);
        }

        /// <summary>
        /// The thin client code is the only value and fills {0}.
        /// </summary>
        public static FensanixError WorkflowNotSelected(ILog log, string thinClientCode)
        {
            return CreateError(log, 3000401, "There is no workflow selected for thin client with code {0}.", thinClientCode);
        }

        /// <summary>
        /// The {0:n6} placeholder asks for the quantity in numeric format with six decimals and
        /// group separators, so a tiny value such as 0.0000004 shows as 0.000000 instead of in
        /// scientific notation; the item code fills {1} and the object type fills {2}.
        /// </summary>
        public static FensanixError QuantityTooSmallToHaveQuantityUom2ForCatchWeightItem(ILog log, double quantity, string itemCode, string type)
        {
            return CreateError(log, 3000403, "The quantity {0:n6} for item '{1}' is too small to have a quantity uom2 for a catch weight item in object of type '{2}'.", quantity, itemCode, type);
        }

        /// <summary>
        /// The serial number list is collapsed into a single string by
        /// SqlCommandHelper.FormatAndEscapeColumnValue with the invariant culture before it is
        /// passed; that string fills {0}, which the text places after the item code in {1}.
        /// </summary>
        public static FensanixError SerialNumbersDoNotExist(ILog log, IList<string> serialNumbers, string itemCode)
        {
            return CreateError(log, 3000404, "Some serial numbers for item with code '{1}' do not exist. Serial numbers: {0}", SqlCommandHelper.FormatAndEscapeColumnValue(serialNumbers, CultureInfo.InvariantCulture), itemCode);
        }

        /// <summary>
        /// Builds the serial number text the same way as SerialNumbersDoNotExist, so both messages
        /// list the numbers in the same form.
        /// </summary>
        public static FensanixError SerialNumbersAlreadyUsed(ILog log, IList<string> serialNumbers, string itemCode)
        {
            return CreateError(log, 3000405, "Some serial numbers for item with code '{1}' are already used. Serial numbers: {0}", SqlCommandHelper.FormatAndEscapeColumnValue(serialNumbers, CultureInfo.InvariantCulture), itemCode);
        }

        public static FensanixError CycleCountProcessNoPrice(ILog log, string itemCode)
        {
            return CreateError(log, 3000406, "Cycle count: No price is set for item {0}.", itemCode);
        }

        /// <summary>
        /// The message says the LUID is NULL, so only the target master LUID can be reported; it
        /// fills {0}.
        /// </summary>
        internal static FensanixError CannotMoveNoLUIDToMasterLUID(ILog log, int masterLuid)
        {
            return CreateError(log, 3000407, "The LUID cannot be NULL for a move to master luid '{0}'.", masterLuid);
        }

        /// <summary>
        /// The internal key is reported rather than the quantity itself, which identifies the row
        /// but not the offending value.
        /// </summary>
        internal static FensanixError QuantityShouldBeANonNegativeNumber(ILog log, int internalKey)
        {
            return CreateError(log, 3000430, "Quantity should be a non negative number for key {0}", internalKey);
        }

        /// <summary>
        /// Shares code 3000408 with MoveOrderSourceMasterLUIDMandatory; the two are told apart only
        /// by their message text.
        /// </summary>
        internal static FensanixError MoveOrderSourceMasterLUIDNotAllowedForStockLevel(ILog log, int masterLuid)
        {
            return CreateError(log, 3000408, "The master LUID {0} cannot be entered if stock level is different from 'Master LUID'.", masterLuid);
        }

        /// <summary>
        /// The line number fills {0}; callers pass the number they want the user to see.
        /// </summary>
        internal static FensanixError MoveOrderSourceMasterLUIDMandatory(ILog log, int lineNumber)
        {
            return CreateError(log, 3000408, "The master LUID for line {0} needs to be filled in.", lineNumber);
        }

        /// <summary>
        /// Parameter and placeholder order are reversed: field fills {0} and masterLUID fills {1},
        /// giving for example "The field Batch for master LUID 17 needs to be empty."
        /// </summary>
        internal static FensanixError MoveOrderMasterLUIDFieldShouldBeEmpty(ILog log, int masterLUID, string field)
        {
            return CreateError(log, 3000410, "The field {0} for master LUID {1} needs to be empty.", field, masterLUID);
        }

        internal static FensanixError MoveOrderDuplicatedMasterLUID(ILog log, int masterLUID)
        {
            return CreateError(log, 3000411, "The master LUID {0} occurs more than once.", masterLUID);
        }

        /// <summary>
        /// The container id fills {0} and the card code it was compared against fills {1}.
        /// </summary>
        internal static FensanixError ContainerHasOrdersFromDifferentBusinessPartners(ILog log, int containerID, string cardCode)
        {
            return CreateError(log, 3000412, "The container {0} has orders for different business partners than {1}.", containerID, cardCode);
        }

        /// <summary>
        /// The container id and the card code that was entered are both shown so the user can see
        /// which value has to be cleared.
        /// </summary>
        internal static FensanixError ContainerCardCodeCannotBeEnteredForRoute(ILog log, int containerID, string cardCode)
        {
            return CreateError(log, 3000413, "The container {0} has card code {1} entered, but no card code can be entered for type 'Route'", containerID, cardCode);
        }

        /// <summary>
        /// The values are passed as itemCode, type, weight, quantity, percentage and fill {0} to
        /// {4}, while the sentence uses them in the order {2}, {0}, {3}, {4}, {1}. For example "A",
        /// "Delivery", 10.4, 10, 2 reads "The weight '10.4' for item 'A' and quantity '10' is not
        /// within the tolerance of 2% for object of type 'Delivery'."
        /// </summary>
        public static FensanixError WeightForCatchWeightIsNotWithinTolerance(ILog log, string itemCode, string type, double weight, double quantity, double percentage)
        {
            return CreateError(log, 3000414, "The weight '{2}' for item '{0}' and quantity '{3}' is not within the tolerance of {4}% for object of type '{1}'.", itemCode, type, weight, quantity, percentage);
        }

        /// <summary>
        /// Uses an interpolated string, so the message is fully built here, with the current
        /// culture, before CreateError sees it. Nullable values that are null render as empty text,
        /// so a null containerDocEntry shows as "container ''", and a double such as 1.5 may show
        /// as "1,5" under a culture with a comma decimal separator.
        /// </summary>
        public static FensanixError ContainerQuantityPerUomDifferent(ILog log, int? containerDocEntry, int? lineNum, int baseEntry, int? baseLine, string baseType, double? containerQtyPerUom, double baseQtyPerUom)
        {
            return CreateError(log, 3000415, $"Incorrect quantity per uom for container '{containerDocEntry}' and line '{lineNum}' for base entry '{baseEntry}' and line '{baseLine}' of type '{baseType}': '{containerQtyPerUom}' <> {baseQtyPerUom}");
        }

        /// <summary>
        /// Built with interpolation like ContainerQuantityPerUomDifferent, so null doc entry, line
        /// or base line values show as '' and availableQty is formatted with the current culture.
        /// </summary>
        public static FensanixError ContainerOpenQuantityExceeded(ILog log, int? containerDocEntry, int? lineNum, int baseEntry, int? baseLine, string baseType, double availableQty)
        {
            return CreateError(log, 3000416, $"Available open quantity ({availableQty}) exceeded for container '{containerDocEntry}' and line '{lineNum}' for base entry '{baseEntry}' and line '{baseLine}' of type '{baseType}'.");
        }

        /// <summary>
        /// The workflow name is interpolated in parentheses, so an empty name shows as "()".
        /// </summary>
        public static FensanixError TordeniaWorkflowAlreadyExists(ILog log, string workflow)
        {
            return CreateError(log, 3000418,
                   $"Workflow ({workflow}) already exists in the database.");
        }

        /// <summary>
        /// The values fill {0} to {4} as docEntry, lineNum, quantity, uomDecimals, itemCode while
        /// the sentence shows quantity and decimals first. Null doc entry or line number fill their
        /// placeholders with no visible value.
        /// </summary>
        public static FensanixError QuantityAndNumberOfUomDecimalsAreNotCompatibleForPickListProposalLine(ILog log, int? docEntry,
            int? lineNum, double quantity, double uomDecimals, string itemCode)
        {
            return CreateError(log, 3000419, "Quantity: {2} and number of uom decimals: {3} are not compatible for picklist proposal line DocEntry: {0}, LineNum: {1}, Item: {4}", docEntry,
                lineNum, quantity, uomDecimals, itemCode);
        }

        /// <summary>
        /// locationType fills {2} but appears first in the text, so a type of "input", code "L1"
        /// and room "WR1" read "The input location with code 'L1' for the weighing room with code
        /// 'WR1' cannot be a weighing room."
        /// </summary>
        internal static FensanixError LocationForWeighingRoomCannotBeWeighingRoom(ILog log, string inputLocationCode,
            string weighingRoomCode, string locationType)
        {
            return CreateError(log, 3000420,
                "The {2} location with code '{0}' for the weighing room with code '{1}' cannot be a weighing room.",
                inputLocationCode,
                weighingRoomCode, locationType);
        }

        /// <summary>
        /// Uses the same placeholder layout as LocationForWeighingRoomCannotBeWeighingRoom, so
        /// callers can pass the same three values to either.
        /// </summary>
        internal static FensanixError UnknownLocationForWeighingRoom(ILog log, string inputLocationCode,
            string weighingRoomCode, string locationType)
        {
            return CreateError(log, 3000421,
                "The {2} location with code '{0}' for the weighing room with code '{1}' not found.",
                inputLocationCode, weighingRoomCode, locationType);
        }

        /// <summary>
        /// Here locationType fills {1} and the location code fills {0}; no weighing room code is
        /// part of this message.
        /// </summary>
        internal static FensanixError LocationForWeighingRoomCannotExistAsLocationForWarehouseAutomation(ILog log, string inputLocationCode,
            string locationType)
        {
            return CreateError(log, 3000422,
                "The {1} location with code '{0}' for the weighing room cannot be the same as a location for a warehouse automation.",
                inputLocationCode, locationType);
        }

        /// <summary>
        /// The consumer type arrives as a string, so callers convert any enum value to text before
        /// calling.
        /// </summary>
        public static FensanixError ConsumerTypeNotSupportedByWeighOrderLine(ILog log, string consumerType)
        {
            return CreateError(log, 3000423, "The consumer type '{0}' is not supported by the weigh order line.", consumerType);
        }

        /// <summary>
        /// Code 3000170 sits outside the 3000383 and later range used by most methods here.
        /// </summary>
        public static FensanixError NotAllStockToConsumeForItemIsFound(ILog log, string itemCode)
        {
            return CreateError(log, 3000170, "Not all stock to consume for '{0}' is found!", itemCode);
        }

        public static FensanixError UndoPickingIncorrectPickListLineStatus(ILog log, int pickListDocEntry, int lineNum)
        {
            return CreateError(log, 3000424, "Cannot undo picking: Incorrect pick list status for line with docentry {0} and line {1}", pickListDocEntry, lineNum);
        }

        /// <summary>
        /// The full track number is echoed back in the text, not only its length.
        /// </summary>
        public static FensanixError TrackNoTooLong(ILog log, string trackNo)
        {
            return CreateError(log, 3000425, "Track No is too long: {0}", trackNo);
        }
        
        /// <summary>
        /// Only the item code is reported; neither the current stock nor the maximum appears in the
        /// text.
        /// </summary>
        public static FensanixError CurrentStockMoreThanMaxQuantity(ILog log, string itemCode)
        {
            return CreateError(log, 3000426, "Current stock for item {0} is more than the specified Max Quantity", itemCode);
        }
        
        /// <summary>
        /// The counterpart of CurrentStockMoreThanMaxQuantity, reporting only the item code.
        /// </summary>
        public static FensanixError CurrentStockLessThanMinQuantity(ILog log, string itemCode)
        {
            return CreateError(log, 3000427, "Current stock for item {0} is less than the specified Min Quantity", itemCode);
        }

        /// <summary>
        /// The serial numbers are copied to an array and joined with ", ", so "A1" and "B2" become
        /// "A1, B2" and an empty collection becomes empty text. A null collection makes ToArray
        /// throw ArgumentNullException before CreateError is reached.
        /// </summary>
        public static FensanixError UndoPickingSerialNumberMoveNotAllowedBecauseNOLinkedPicklist(ILog log,
            ICollection<string> serialNumbers, string itemCode, int? itri)
        {
            return CreateError(log, 3000428, 
                "Undo Picking - There is no linked Picklist document for serial numbers ('{0}') for item code '{1}', itri '{2}' on LUID '{3}'",
                String.Join(", ", serialNumbers.ToArray()), itemCode, itri);
        }

        /// <summary>
        /// Code 3000058 sits well below the range used by the other methods here.
        /// </summary>
        public static FensanixError AllergenNotFoundWithCode(ILog log, string allergenCode)
        {
            return CreateError(log, 3000058, "The Allergen with code '{0}' could not be found.", allergenCode);
        }
        
        /// <summary>
        /// A fixed message with no values; callers raise it when another user is building a
        /// proposal for the same sales order.
        /// </summary>
        public static FensanixError AnotherUserCreatedProposalForSameSalesOrderSameTime(ILog log)
        {
            return CreateError(log, 3000429, "Another user is creating a PickList Proposal for this Sales Order at this time. Please try again later. If this error persists please contact your system administrator.");
        }

        /// <summary>
        /// All three scanned details are shown together; a null SSCC or batch number fills its
        /// placeholder with no visible text.
        /// </summary>
        public static FensanixError CashRegisterPackingNotEnoughFreeStockForScannedBarcodes(ILog log, string itemCode, string sscc, string batchNumber)
        {
            return CreateError(log, 3000431, "Cannot pick the stock: The scanned barcode contained stock details (Item with code '{0}', SSCC '{1}', Batch number '{2}') that cannot be picked.", itemCode, sscc, batchNumber);
        }

        public static FensanixError CashRegisterPackingNotEnoughFreeStockForSerialNumber(ILog log, string itemCode)
        {
            return CreateError(log, 3000432, "Cannot pick the stock: The scanned serial numbers contained stock details (Item with code '{0}') that cannot be picked.", itemCode);
        }

        /// <summary>
        /// The object type name fills {0} inside the quotes at the end of the message.
        /// </summary>
        public static FensanixError NoMatchingRecordsFound(ILog log, string objectTypeName)
        {
            return CreateError(log, 3000433, "No Matching Records Found '{0}'", objectTypeName);
        }

        public static FensanixError AllTheFieldsAreMandatory(ILog log)
        {
            return CreateError(log, 3000434, "All the fields are mandatory");
        }

        /// <summary>
        /// The caller supplies the field description shown to the user, not an internal field name.
        /// </summary>
        public static FensanixError FieldIsMandatory(ILog log, string fieldDescription)
        {
            return CreateError(log, 3000435, "'{0}' is mandatory", fieldDescription);
        }

        public static FensanixError ObjectIsClosed(ILog log, string objectTypeName)
        {
            return CreateError(log, 3000436, "Object '{0}' is closed", objectTypeName);
        }

        /// <summary>
        /// The checked text fills {0} and the expected prefix fills {1}.
        /// </summary>
        public static FensanixError DoesntStartWithPrefix(ILog log, string text, string prefix)
        {
            return CreateError(log, 3000437, "'{0}' doesn't start with the prefix: '{1}'.", text, prefix);
        }

        public static FensanixError DoesntEndWithSuffix(ILog log, string text, string suffix)
        {
            return CreateError(log, 3000438, "'{0}' doesn't end with the suffix: '{1}'.", text, suffix);
        }

        /// <summary>
        /// The length is an int and fills {1} after the checked text in {0}.
        /// </summary>
        public static FensanixError IsShorterThanLength(ILog log, string text, int length)
        {
            return CreateError(log, 3000439, "'{0}' is shorter than the length {1}.", text, length);
        }

        public static FensanixError IsLongerThanLength(ILog log, string text, int length)
        {
            return CreateError(log, 3000440, "'{0}' is longer than the length {1}.", text, length);
        }
        /// <summary>
        /// The total length fills {0}, text1 fills the prefix slot {1} and text2 fills the suffix
        /// slot {2}; for example 6, "AB" and "XYZW" read "Sum of prefix 'AB' and suffix 'XYZW'
        /// lengths is greater or equal to total length 6."
        /// </summary>
        public static FensanixError SumOfPrefixSuffixLengthsIsGreaterOrEqualToTotalLength(ILog log, int length, string text1, string text2)
        {
            return CreateError(log, 3000443, "Sum of prefix '{1}' and suffix '{2}' lengths is greater or equal to total length {0}.", length, text1, text2);
        }

        /// <summary>
        /// Only the text is reported; the offending characters are not picked out.
        /// </summary>
        public static FensanixError ContainsDisallowedCharacters(ILog log, string text)
        {
            return CreateError(log, 3000441, "'{0}' contains disallowed characters.", text);
        }

        /// <summary>
        /// The requested length fills {0}; how many numbers remain is not shown.
        /// </summary>
        public static FensanixError NotEnoughSerialNumberForLength(ILog log, int length)
        {
            return CreateError(log, 3000442, "Not enough serial numbers left for the length {0}.", length);
        }

        public static FensanixError NumberOfSerialNumbersShouldBeMoreThanZero(ILog log)
        {
            return CreateError(log, 3000444, "'Number of Serial Numbers' should be more than 0.");
        }

        public static FensanixError DuplicatedSerialNumbersInTheFile(ILog log)
        {
            return CreateError(log, 3000445, "There are duplicated serial numbers in the file.");
        }

        /// <summary>
        /// The serial number is quoted in {0} so that leading or trailing spaces stay visible to
        /// the user.
        /// </summary>
        public static FensanixError SerialNumberMayOnlyContainDigitsAndCapitalLetters(ILog log, string serialNumber)
        {
            return CreateError(log, 3000446, "Serial number '{0}' may only contain digits or capital letters.", serialNumber);
        }

        public static FensanixError SerialNumberAlreadyExistsCantBeImported(ILog log, string serialNumber)
        {
            return CreateError(log, 3000447, "Serial number '{0}' already exists, can't be imported.", serialNumber);
        }

        /// <summary>
        /// The LUID arrives as a string here, unlike the int LUIDs in the move order messages
        /// above.
        /// </summary>
        public static FensanixError NumberOfSelectedLinesForLuidDoesntMatchTheTordeniaQuantityOfTheDocumentLine(ILog log, string luid)
        {
            return CreateError(log, 3000449, "Number of selected lines for LUID '{0}' doesn't match the Tordenia Quantity of the document line", luid);
        }

        public static FensanixError NumberOfSelectedLinesForBatchNumberDoesntMatchTheTordeniaQuantityOfTheDocumentLine(ILog log, string batchNumber)
        {
            return CreateError(log, 3000450, "Number of selected lines for Batch Number '{0}' doesn't match the Tordenia Quantity of the document line", batchNumber);
        }

        public static FensanixError NumberOfSelectedLinesDoesntMatchTheQuantityOfTheDocumentLine(ILog log)
        {
            return CreateError(log, 3000451, "Number of selected lines doesn't match the Quantity of the document line");
        }

        /// <summary>
        /// Chooses between two texts under the same code 3000452. When docEntry has no value or
        /// objectType is null, only the serial number is shown; otherwise the document type and
        /// entry are added. For example "SN1", "17" and 42 read "Serial number 'SN1' is reserved
        /// for another document, doctype: 17, docentry: 42.", while "SN1", "17" and null fall back
        /// to the short form.
        /// </summary>
        public static FensanixError SerialNumberIsReservedForAnotherDocument(ILog log, string serialNumber, string objectType, int? docEntry)
        {
            if (!docEntry.HasValue || objectType == null)
            {
                return CreateError(log, 3000452, "Serial number '{0}' is reserved for another document.", serialNumber);
            }
            return CreateError(log, 3000452, "Serial number '{0}' is reserved for another document, doctype: {1}, docentry: {2}.", serialNumber, objectType, docEntry);
        }

        /// <summary>
        /// The pool code fills {1}, telling the user which pool holds the serial number.
        /// </summary>
        public static FensanixError SerialNumberIsNotAvailable(ILog log, string serialNumber, string poolCode)
        {
            return CreateError(log, 3000453, "Serial number '{0}' is not available, it is in pool: {1}.", serialNumber, poolCode);
        }

        public static FensanixError SerialNumberIsAlreadyInPool(ILog log, string serialNumber)
        {
            return CreateError(log, 3000454, "Cannot use serial number '{0}' because it exists in a pool.", serialNumber);
        }

        public static FensanixError NoRowSelected(ILog log)
        {
            return CreateError(log, 3000455, "No row selected. Please select a row.");
        }

        /// <summary>
        /// The verification code fills {0} and the location that already uses it fills {1}, the
        /// reverse of the parameter order.
        /// </summary>
        internal static FensanixError DuplicatedVerificationCodeFound(ILog log, string locationCode,
            string verificationCode)
        {
            return CreateError(log, 3000456,
                "Cannot use verification code '{0}' because it is used as 'code' or 'verification code' by the location with code '{1}'. Verification codes must be unique and not exist as 'Code' of a location.",
                verificationCode, locationCode);
        }

        internal static FensanixError CodeUsedAsVerificationCode(ILog log, string locationCode,
            string verificationCode)
        {
            return CreateError(log, 3000457,
                "Cannot use location code '{0}' because it is used as 'verification code' by the location with code '{1}'. Verification codes must be unique and not exist as 'Code' of a location.",
                verificationCode, locationCode);
        }

        /// <summary>
        /// The object name fills {0}; callers pass a name meant for the user to read.
        /// </summary>
        internal static FensanixError BusinessObjectHasNoRows(ILog log, string objectName)
        {
            return CreateError(log, 3000458,
                   "Business object '{0}' has no rows.", objectName);
        }

        public static FensanixError OseAttributeValueNotInCorrectFormat(ILog log, string oseAttributeCode,
            string convertor, string value)
        {
            return CreateError(log, 3000459,
               "The attribute value entered is incorrect for the type. Check the Location Attribute Types table for the correct type.", oseAttributeCode, value, convertor);
        }

        /// <summary>
        /// The placeholders follow the sentence, not the parameters: oseCode fills {0},
        /// oseAttributeCode fills {1} and parentOseCode fills {2}, giving for example "The
        /// OSE/Attribute 'A1'/'COLOR' cannot be deleted because the parent 'A' has the same
        /// attribute."
        /// </summary>
        public static FensanixError OseAttributeCannotBeDeletedBecauseOfParent(ILog log, string oseCode, string parentOseCode, string oseAttributeCode)
        {
            return CreateError(log, 3000461,
               "The OSE/Attribute '{0}'/'{1}' cannot be deleted because the parent '{2}' has the same attribute.", oseCode, oseAttributeCode, parentOseCode);
        }

        public static FensanixError OseAttributeValueNotInValidValueList(ILog log, string oseAttributeCode,
            string value)
        {
            return CreateError(log, 3000460, "The selected attribute value is incorrect. Check the TORDENIA_OAVV table for the valid values.", oseAttributeCode, value);
        }

        /// <summary>
        /// A fixed message; the rule it names is that the automated storage needs exactly one
        /// default input location.
        /// </summary>
        public static FensanixError DefaultInputLocationIsNotCorrect(ILog log)
        {
            return CreateError(log, 3000462, "You must have one default input location for the automated storage.");
        }
    }
}

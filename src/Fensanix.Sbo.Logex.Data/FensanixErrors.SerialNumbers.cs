/*
 * Builds the error objects for serial-number, batch, location, picking and move checks in the
 * logistics data layer. Each static factory method picks a fixed error number and an English
 * message template, then passes the log, number, template and values to the shared CreateError in
 * Fensanix.Foundation. The values after the template fill its numbered placeholders in order. That
 * is why many methods pass their parameters in a different order from their signatures. Methods
 * that take a Collection<FensanixError> call the CreateError overload that also receives that
 * list, while the others pass only the values. The methods hold no state and never call one
 * another, so callers may use any of them in any order.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
        /// <summary>
        /// String.IsNullOrEmpty treats null and "" the same, so either gives the short template. A
        /// column name made only of spaces picks the longer template and prints those spaces after
        /// "column". Example: ("PT1", "ITEM1", "") gives "The item packaging type with code 'PT1'
        /// for item 'ITEM1' cannot be deleted because it is in use."
        /// </summary>
        public static FensanixError CannotDeleteItemPackagingTypeBecauseItIsUsed(ILog log, string packagingTypeCode, string itemCode, string columnName)
        {
            // With no column name, the shorter template is used and has no {2}. The column name is
            // still passed as an argument but does not appear in that message.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000243, String.IsNullOrEmpty(columnName) ? "The item packaging type with code '{0}' for item '{1}' cannot be deleted because it is in use." : "The item packaging type with code '{0}' for item '{1}' cannot be deleted. It is used in column {2}.", packagingTypeCode, itemCode, columnName);
        }

        public static FensanixError InvalidQuantityOrPrice(ILog log, double quantity, double price)
        {
            // The text does not say which of the two values failed the caller's check, so both are
            // always shown side by side. For example, quantity 0 and price 3 give "Quantity (0)
            // and/or price (3) has an invalid value."
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000244, "Quantity ({0}) and/or price ({1}) has an invalid value.", quantity, price);
        }

        public static FensanixError PackagingTypeAlreadyUsedAsUOM(ILog log, string itemCode, string packagingTypeCode)
        {
            // The signature lists the item first, but the packaging type is {0} in the text. The
            // two strings are therefore passed swapped, and exchanging them here would put each
            // value in the wrong slot.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000245, "The packaging type '{0}' is already used as UOM for item '{1}'.", packagingTypeCode, itemCode);
        }

        public static FensanixError WarehouseTransferNotAllowed(ILog log)
        {
            // No values are passed, so every call produces the same fixed text under 3000246, with
            // nothing that identifies the warehouses involved.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000246, "Warehouse transfer is not allowed.");
        }

        /// <summary>
        /// whsDescription is the label of the missing field and is quoted as {0}. For example,
        /// ("source warehouse", "15", "T1") reads "The 'source warehouse' is not filled in for 'T1'
        /// with key '15'."
        /// </summary>
        public static FensanixError WarehouseNotFilledIn(ILog log, string whsDescription, string key, string objectType)
        {
            // Arguments go in placeholder order, so the object type is passed before the key even
            // though the parameters list the key first.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000247, "The '{0}' is not filled in for '{1}' with key '{2}'.", whsDescription, objectType, key);
        }

        /// <summary>
        /// LocationIsRequired further down uses the same four values in the same order, differing
        /// only in its number and in saying "required" instead of "not allowed". Callers can
        /// therefore switch between the two without reordering arguments.
        /// </summary>
        public static FensanixError LocationNotAllowed(ILog log, string locationDescription, string key, string objectType, int? lineNum)
        {
            // The object type ({1}) is passed before the key ({2}) to match the template. The
            // nullable line number fills {3}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000248, "The '{0}' is not allowed for '{1}' with key '{2}' and linenumber '{3}'.", locationDescription, objectType, key, lineNum);
        }

        public static FensanixError ItriShouldBeSetForStockLevelDetail(ILog log, int? lineNum)
        {
            // This pairs with ItriCannotBeSet below. This one reports a batch id missing where the
            // stock level is 'detail', and that one reports a batch id given for an item without
            // batch/BBD. Both identify the problem only by the nullable line number.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000249, "The batch id for line '{0}' should be set when stock level is 'detail'.", lineNum);
        }

        public static FensanixError ItriCannotBeSet(ILog log, int? lineNum)
        {
            // Only the line number is passed, so the message names neither the item nor the batch
            // id that was rejected.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000250, "The batch id for line '{0}' cannot be set if item has no batch/BBD.", lineNum);
        }

        /// <summary>
        /// itriKey is an int shown inside quotes as {0}. For example, ("A", 12, "B") reads "The
        /// batch id '12' is not linked to item 'A', but it is linked to 'B'."
        /// </summary>
        public static FensanixError ItriDoesNotBelongToItem(ILog log, string itemCode, int itriKey, string itriItemCode)
        {
            // The batch id key is {0}, and the requested item is {1}, ahead of the item it is
            // actually linked to.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000251, "The batch id '{0}' is not linked to item '{1}', but it is linked to '{2}'.", itriKey, itemCode, itriItemCode);
        }

        public static FensanixError AllDestinationLocationsShouldBeTheSame(ILog log, int? docEntry)
        {
            // This pairs with AllDestinationLUIDsShouldBeTheSame: 3000252 is for differing
            // destination locations and 3000253 for differing destination LUIDs. Both identify the
            // move order by its nullable docEntry alone.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000252, "All destination locations for move order '{0}' should be the same.", docEntry);
        }

        public static FensanixError AllDestinationLUIDsShouldBeTheSame(ILog log, int? docEntry)
        {
            // Same shape as the location check above, with only the number and the word LUID
            // changed.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000253, "All destination LUID's for move order '{0}' should be the same.", docEntry);
        }

        public static FensanixError CombinationSupplierPalletNumberItemBatchDoesNotExist(ILog log, string supplierPalletNumber, string itemCode, string batchNumber, int docNum, int lineNum, string baseType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000254, "The combination for supplier pallet number '{0}' and item '{1}' and/or batch '{2}' does not exist. Order {3}, line {4}, type {5}", supplierPalletNumber, itemCode, batchNumber, docNum, lineNum, baseType);
        }

        /// <summary>
        /// itemTransactionalInfoKey and luid are nullable ints and fill {2} and {3}. The five
        /// lookup keys are passed in signature order.
        /// </summary>
        public static FensanixError FreeStockDetailForPickListReturnsMoreThanOneRow(ILog log, string itemCode, string qualityStatusCode, int? itemTransactionalInfoKey, int? luid, string locationCode)
        {
            // The number stays 3000079, outside the surrounding range, so existing references to
            // this error keep matching.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000079, "The free stock for item with code '{0}', quality status '{1}', item transactional info key '{2}' and logistic unit id '{3}' and location '{4}' to make a pick list returned more than one row.", itemCode, qualityStatusCode, itemTransactionalInfoKey, luid, locationCode);
        }

        public static FensanixError NotSupportedObjectTypeForLookUp(ILog log, string objectType)
        {
            // 3000256 covers lookups on a whole object, and 3000263 below is its line-level
            // counterpart with the same single objectType value.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000256, "The object type '{0}' is not supported for lookup.", objectType);
        }

        public static FensanixError LoadedSSCCCannotBeMoved(ILog log, int luid)
        {
            // luid is a non-nullable int here, so the caller must already hold a concrete logistic
            // unit id before reporting it.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000257, "The loaded SSCC with LUID '{0}' cannot be moved.", luid);
        }

        public static FensanixError SAPCrystalReportsNotFound(ILog log, string code)
        {
            // The code is the only value passed and is quoted as {0}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000258, "The SAP Crystal reports with code '{0}' cannot be found.", code);
        }

        public static FensanixError AutoLineUpNoLocationFound(ILog log, string itemCode)
        {
            // Only the item code is passed; the message does not carry the warehouse or quantity
            // that the line up was tried for.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000259, "The automatic line up for item '{0}' returned no location.", itemCode);
        }

        public static FensanixError ItriShouldBeSetForItem(ILog log, string itemCode, string type)
        {
            // type fills {1}. For example, ("A", "T1") reads "The batch id for item 'A' on type
            // 'T1' should be set."
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000260, "The batch id for item '{0}' on type '{1}' should be set.", itemCode, type);
        }

        /// <summary>
        /// The pick list key comes last in the arguments because it is {2} in the template. The
        /// error is also added to the given list.
        /// </summary>
        public static FensanixError SerialNumberNotValidForPickList(ILog log, int pickList, string serialNumber, string itemCode, Collection<FensanixError> errors)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000261, "Serial number '{0}' of item '{1}' is not allowed for picklist '{2}'.", errors, serialNumber, itemCode, pickList);
        }

        public static FensanixError SerialNumberAlreadyLinkedToPickList(ILog log, string serialNumber, string itemCode)
        {
            // Unlike SerialNumberNotValidForPickList, this takes no error list and no pick list
            // key, so the message does not say which pick list already holds the serial number.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000262, "Serial number '{0}' of item '{1}' is already used on a picklist.", serialNumber, itemCode);
        }

        public static FensanixError NotSupportedObjectTypeForLineLookUp(ILog log, string objectType)
        {
            // Line-level twin of NotSupportedObjectTypeForLookUp, under its own number 3000263.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000263, "The object type '{0}' is not supported for line lookup.", objectType);
        }

        /// <summary>
        /// This overload passes the caller's list, so the created error is also added there. It
        /// keeps number 3000264 and the text of the overload below, so both report identically.
        /// </summary>
        public static FensanixError SerialNumberAlreadyInStock(ILog log, string serialNumber, Collection<FensanixError> errors)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000264, "Serial number '{0}' is already in stock, so it cannot be added again.", errors, serialNumber);
        }

        /// <summary>
        /// This is the same number and text as the overload above, for callers that keep no error
        /// list.
        /// </summary>
        public static FensanixError SerialNumberAlreadyInStock(ILog log, string serialNumber)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000264, "Serial number '{0}' is already in stock, so it cannot be added again.", serialNumber);
        }

        public static FensanixError SerialNumberNotInStock(ILog log, string serialNumber)
        {
            // This is the opposite case to SerialNumberAlreadyInStock (3000264) and has its own
            // number 3000417. Unlike most templates here, its text ends without a full stop.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000417, "Serial number '{0}' is not in stock", serialNumber);
        }

        /// <summary>
        /// The linked serial-number count is an int, while the document quantity is a double. For
        /// example, ("X", 5, 3) gives "Serial number quantity 3 for item X does not match the
        /// quantity 5 on document."
        /// </summary>
        public static FensanixError SerialNumberQuantityDoesNotMatch(ILog log, string itemcode, double qty, int numberOfSerialNumbers, Collection<FensanixError> errors = null)
        {
            // A null list selects the overload without one, so the error is still created and
            // logged but not collected. Both branches keep the same number 3000265 and the same
            // argument order.
            if (errors == null)
            {
                // The caller's serial-number count leads the argument list because it is {0},
                // ahead of the item code and the document quantity.
                return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000265, "Serial number quantity {0} for item {1} does not match the quantity {2} on document.",numberOfSerialNumbers, itemcode, qty);
            } 

            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000265, "Serial number quantity {0} for item {1} does not match the quantity {2} on document.", errors, numberOfSerialNumbers, itemcode, qty);
        }

        public static FensanixError NotEnoughSerialNumbersInThePool(ILog log, string itemcode, string poolCode, int numberOfSerialNumbers)
        {
            // The quantity is {1} and the pool is {2}, so the arguments are reordered from the
            // parameter order.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000448, "There are not enough serial numbers for item {0} with quantity {1} in the pool {2}.", itemcode, numberOfSerialNumbers, poolCode);
        }

        public static FensanixError SerialNumberForRangeShouldBeNumeric(ILog log, string serialNumber)
        {
            // The message quotes the whole serial number as given, not only the last section that
            // failed to be numeric.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000266, "Last section of serial number '{0}' for calculating a range needs to be numeric.", serialNumber);
        }

        public static FensanixError SerialNumberForRangeAmountDigitsShouldBeEqual(ILog log, string startSerialNumber, string endSerialNumber)
        {
            // The two range endpoints are shown in the order given, start as {0} and end as {1}.
            // The text does not include the digit counts that differed.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000316, "Serial Number range between '{0}' and '{1}' is invalid. Number of digits need to match", startSerialNumber, endSerialNumber);
        }

        public static FensanixError SerialNumberForRangePrefixDoesNotMatch(ILog log, string startSerialNumber, string endSerialNumber)
        {
            // Together with the two methods above, this covers the range checks: a last section
            // that is not numeric, last sections with unequal digit counts, and prefixes that
            // differ.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000317, "The prefixes of serial numbers '{0}' and '{1}' do not match.", startSerialNumber, endSerialNumber);
        }


        public static FensanixError SerialNumberNotValidForPurchaseOrder(ILog log, int docEntry, string serialNumber, Collection<FensanixError> errors)
        {
            // The serial number is {0} and the document entry is {1}. The error is also added to
            // the given list.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000261, "Serial number '{0}' is not allowed for purchase order '{1}'.", errors, serialNumber, docEntry);
        }

        public static FensanixError SerialNumberInStockWithAnotherItri(ILog log, string serialNumber)
        {
            // This is one of three "already in stock" variants, for another batch/BBD, another
            // warehouse or another LUID. This one takes only the serial number, so the conflicting
            // batch is not named.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000267, "Serial number '{0}' is already in stock with another batch/bbd.", serialNumber);
        }

        public static FensanixError ItemCodeNotFilledIn(ILog log, string key, string objectType)
        {
            // The signature lists key before objectType, but the template shows the object type
            // first as {0}. The two are therefore passed swapped, as in WarehouseNotFilledIn.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000268, "The item code is not filled in for '{0}' with key '{1}'.", objectType, key);
        }

        public static FensanixError SerialNumberInStockWithAnotherWhs(ILog log, string serialNumber)
        {
            // Like the batch variant above, only the serial number is passed, so the other
            // warehouse is not named in the text.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000269, "Serial number '{0}' is already in stock on another warehouse.", serialNumber);
        }

        public static FensanixError SerialNumberNotValidForMove(ILog log, int? baseEntry, string baseType, string serialNumber, Collection<FensanixError> errors)
        {
            // The base entry is last because it is {2}. The error is also added to the given list.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000270, "Serial number '{0}' is not allowed for move with basetype '{1}' and baseentry '{2}'.", errors, serialNumber, baseType, baseEntry);
        }

        public static FensanixError PickListLinesAlreadyShipped(ILog log)
        {
            // No values are passed, so the message does not say which pick list or which lines
            // were already shipped.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000271, "One or more PickList Lines have already been shipped.");
        }

        public static FensanixError SerialNumberNotValid(ILog log,string objType, string serialNumber, Collection<FensanixError> errors)
        {
            // The error is also added to the given list.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000272, "Serial number '{0}' is not allowed for type '{1}'.", errors, serialNumber, objType);
        }

        public static FensanixError MaximumSerialNumberInStockIsReached(ILog log, int numberToAdd, double numberAllowedToAdd, string tordeniaWarehouse, int? luid)
        {
            // Only the branch with a warehouse has four placeholders. Without a warehouse, the
            // LUID moves to {2}, so the argument order must match whichever template is chosen.
            if (!string.IsNullOrEmpty(tordeniaWarehouse))
            {
                // For example, values 5, 2, "W1", 7 fill {0} to {3}. The text then names warehouse
                // 'W1' and LUID '7' before saying 5 were being added but only 2 are allowed.
                // numberAllowedToAdd is a double, while numberToAdd is an int.
                return Fensanix.Foundation.FensanixErrors.CreateError(log,
                    3000273,
                    "The maximum quantity of serial numbers in stock for warehouse '{2}' and LUID '{3}' is reached. You are trying to add {0} new serial numbers, but only {1} new serial numbers are allowed.",
                    numberToAdd,
                    numberAllowedToAdd,
                    tordeniaWarehouse,
                    luid);
            }
            // In this branch the warehouse is null or empty and is left out of the arguments
            // entirely. Both branches keep the number 3000273, so callers see one error number
            // whichever text is chosen.
            return Fensanix.Foundation.FensanixErrors.CreateError(log,
                3000273,
                "The maximum quantity of serial numbers in stock for LUID '{2}' is reached. You are trying to add {0} new serial numbers, but only {1} new serial numbers are allowed.",
                numberToAdd,
                numberAllowedToAdd,
                luid);
        }


        public static FensanixError ItemDoesNotSupportSerialNumbers(ILog log, string itemCode)
        {
            // Only the item code is passed and quoted as {0}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000274, "The item with code '{0}' does not support serial numbers.", itemCode);
        }

        public static FensanixError LocationIsRequired(ILog log, string locationDescription, string key, string objectType, int? lineNum)
        {
            // As in LocationNotAllowed, objectType is passed before key to match {1} and {2}, and
            // the nullable line number fills {3}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000275, "The '{0}' is required for '{1}' with key '{2}' and linenumber '{3}'.", locationDescription, objectType, key, lineNum);
        }


        public static FensanixError SerialNumberNotLinkedToDocument(ILog log, string serialNumber, string itemCode, int? itri, string documentType)
        {
            // The values follow the signature order, so no reordering is needed. itri is nullable
            // and fills {2}. The template has no closing full stop.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000276, "The serial number '{0}' for item with code '{1}' and itri '{2}' is not linked to document of type '{3}'", serialNumber, itemCode, itri, documentType);
        }

        public static FensanixError ItriNotFound(ILog log, string batchnumber, string batchnumber2, DateTime? bbd, string itemCode)
        {
            // The nullable best-before date fills {2} between the batch numbers and the item code.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000277, "The combination for batchnumber '{0}', batchnumber2 '{1}', bbd '{2}' for item with code '{3}' was not found.", batchnumber, batchnumber2, bbd, itemCode);
        }


        public static FensanixError SerialNumbersCannotBeLinkedToMoveOrderWhenNoSerialNumbersNeedToBeAsked(ILog log, string srcTordeniaWhsCode, string destTordeniaWhsCode)
        {
            // This pairs with the move variant further down (3000281). Both pass the source
            // warehouse as {0} and the destination as {1}; only the document wording and number
            // differ.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000278, "Serial numbers cannot be linked to move order because the move from whs '{0}' to '{1}' does not require serial numbers.", srcTordeniaWhsCode, destTordeniaWhsCode);
        }

        public static FensanixError QuantityOnProposalCannotExceedTheOpenQuantityOnInvoice(ILog log, double qtyDOLL, double qtyInvoice)
        {
            // The proposal total is {0} and the open invoice quantity is {1}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000279, "The total quantity {0} on proposals cannot exceed the open quantity {1} on invoice", qtyDOLL, qtyInvoice);
        }

        public static FensanixError OSEStorageLocationCannotChangeWarehouse(ILog log, string code, string whsSource, string whsDestination)
        {
            // The location code and both warehouses are unquoted in this text. The source is
            // passed before the destination to match {1} and {2}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000280, "The location with code {0} cannot change from warehouse {1} to {2}. Warehouse changes are not allowed.", code, whsSource, whsDestination);
        }

        public static FensanixError SerialNumbersCannotBeLinkedToMoveWhenNoSerialNumbersNeedToBeAsked(ILog log, string srcTordeniaWhsCode, string destTordeniaWhsCode)
        {
            // Same values and order as the move order variant above, under 3000281 and worded for
            // a plain move.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000281, "Serial numbers cannot be linked to move because the move from whs '{0}' to '{1}' does not require serial numbers.", srcTordeniaWhsCode, destTordeniaWhsCode);
        }
        
        public static FensanixError BaseDocumentUsedInOtherContainer(ILog log)
        {
            // Carries no values, so the message does not say which base documents or containers
            // clash.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000282, "One or more base documents are used in other containers");
        }

        public static FensanixError SerialNumberRangeNotFound(ILog log, string startSerialNumber, string endSerialNumber)
        {
            // The endpoints fill {0} and {1} around the "->" in the text, start first.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000266, "Serial number range '{0}' -> '{1}' not found in database.", startSerialNumber, endSerialNumber);
        }

        /// <summary>
        /// For example, (10, 2, "T1") reads "The base document of type T1, with docEntry 10 and
        /// lineNum 2 is used more than once in the container."
        /// </summary>
        public static FensanixError BaseDocumentUsedMoreThanOnceInContainer(ILog log, int baseEntry, int baseLine, string objectType)
        {
            // The object type is the third argument but is shown first in the text as {2}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000284, "The base document of type {2}, with docEntry {0} and lineNum {1} is used more than once in the container.", baseEntry, baseLine, objectType);
        }

        internal static FensanixError QualityStatusCodeNotAllowed(ILog log, string actionType, string qualityStatusCode)
        {
            // The status is {0} and the action is {1}, which is the reverse of the parameter
            // order.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000285, "The quality status '{0}' is not allowed for '{1}'", qualityStatusCode, actionType);
        }

        public static FensanixError ReceivingMoreThanOrderedNotAllowed(ILog log, string objectType, int? docEntry, int? lineNum, string itemCode, double quantity)
        {
            // The item and quantity lead the text, so they are passed before the order
            // identifiers.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000286, "Receiving more than what was ordered for item '{0}' with quantity {1} for order of type {2} with docentry {3} and line {4}. This is not allowed.", itemCode, quantity, objectType, docEntry, lineNum);
        }

        /// <summary>
        /// Example: waveKey 4 and user 9 give "Wave with key '4' ... is already locked for user
        /// with key '9'". The item, itri, luid, location and quality fill {2} to {6} between them.
        /// </summary>
        internal static FensanixError WaveItemAlreadyLocked(ILog log, int waveKey, int user, string itemCode, int? itri, int? luid, string locationCode, string qualityStatusCode)
        {
            // The user key is {1} and is passed second, although the text mentions it last.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000287, "Wave with key '{0}' and item {2}, itri {3}, luid {4}, location {5}, quality {6} is already locked for user with key '{1}'", waveKey, user, itemCode, itri, luid, locationCode, qualityStatusCode);
        }

        internal static FensanixError UnableToPickFullQuantity(ILog log, string itemCode, int? itri, int? luid, string locationCode, string qualityStatusCode, double remainingQuantity)
        {
            // All six values follow the signature order, with the remaining quantity, a double,
            // last as {5}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000288, "Unable to pick full quantity for item {0}, itri {1}, luid {2}, location {3}, quality {4}. Remaining quantity to pick is {5}'",itemCode,itri,luid,locationCode,qualityStatusCode,remainingQuantity);
        }

        internal static FensanixError DocumentHasNoLines(ILog log, string type)
        {
            // The type is shown unquoted as {0}, and the template has no closing full stop.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000289, "The document of type {0} does not contain a line", type);
        }

        public static FensanixError FormatBatchNuberGeneratorFailed(ILog log, string errorMsg)
        {
            // The message from the generator is placed on its own line after a CRLF.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000290, "Trying to generate batch number based on format resulted in error:\r\n{0}", errorMsg);
        }

        internal static FensanixError NotEnoughFreeStockAdHocAlternatePicking(ILog log, string itemCode, int? itemTransactionalInfoKey, string qualityStatusCode)
        {
            // This pairs with NotEnoughFreeLockingsAdHocAlternatePicking below. This one reports
            // too little free stock by item, transactional info key and quality status. That one
            // adds the location and LUID and reports too few lockings.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000291, "There is not enough free stock for alternate picking: item with code '{0}', itemtransactionalinfokey '{1}', and qualitystatus '{2}'.", itemCode, itemTransactionalInfoKey, qualityStatusCode);
        }

        internal static FensanixError NotEnoughFreeLockingsAdHocAlternatePicking(ILog log, string itemCode, int? itemTransactionalInfoKey, string qualityStatusCode, string locationCode, int? luid)
        {
            // The five values follow the signature order. Both the transactional info key and the
            // LUID are nullable ints.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000292, "There is not enough free lockings to change for alternate picking: item with code '{0}', itemtransactionalinfokey '{1}', qualitystatus '{2}', location '{3}', luid '{4}'.", itemCode, itemTransactionalInfoKey, qualityStatusCode, locationCode, luid );
        }

        public static FensanixError CombinationLockedLUIDNeededLUIDDoesNotExist(ILog log, int lockedLUID, int neededLUID, int docNum, int lineNum, string baseType)
        {
            // The locked LUID is {0} and the needed LUID is {1}, followed by order, line and type
            // as in the supplier pallet check above.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000293, "The combination for locked LUID '{0}' and needed LUID '{1}' does not exist. Order {2}, line {3}, type {4}", lockedLUID, neededLUID, docNum, lineNum, baseType);
        }

        public static FensanixError NeededLUIDForProposalIsLocked(ILog log, int luid, int docNum, int lineNum, string baseType)
        {
            // Uses the same order, line and type tail as the previous method, with the single
            // locked LUID as {0}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000294, "The needed LUID '{0}' is locked. Order {1}, line {2}, type {3}", luid, docNum, lineNum, baseType);
        }

        public static FensanixError LUIDShouldBeSetForSerialNumberTrackingLocation(ILog log, string itemCode)
        {
            // This pairs with the next method. This one reports a missing LUID where the serial
            // numbers track the location, and that one a LUID given where they do not. Both take
            // only the item code.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000295, "Item '{0}': The LUID should be set for serial numbers tracking the location.", itemCode);
        }

        public static FensanixError LUIDShouldNotBeSetForSerialNumberWithoutTrackingLocation(ILog log, string itemCode)
        {
            // Same single value as the method above, under 3000296.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000296, "Item '{0}': The LUID should NOT be set for serial numbers without tracking the location.", itemCode);
        }

        public static FensanixError SerialNumberInStockWithAnotherLUID(ILog log, string serialNumber, int luid)
        {
            // The existing LUID is shown as {1}, after the serial number.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000297, "Serial number '{0}' is already in stock with another LUID: {1}.", serialNumber, luid);
        }

        public static FensanixError SerialNumbersCanOnlyBeLinkedToOpenUnchangedDocument(ILog log)
        {
            // No values are passed; the message states the rule without naming the document.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000298, "Serial numbers can only be linked to an open and unchanged document.");
        }

        /// <summary>
        /// For example, objType "T1", docEntry 50, lineNum 1, 4 linked and line quantity 3 reads
        /// "There are more serial numbers (4) linked to document of type 'T1' with docentry '50'
        /// than the quantity (3) available on line '1'."
        /// </summary>
        public static FensanixError SerialNumbersLinkedMoreThanQuantityOnDocument(ILog log, string objType, int? docEntry, int? lineNum, int numberOfLinkedSerialNumbers, double lineQuantity)
        {
            // Two values swap from the parameter order: the line quantity is {3} and the line
            // number is {4}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000299, "There are more serial numbers ({0}) linked to document of type '{1}' with docentry '{2}' than the quantity ({3}) available on line '{4}'.", numberOfLinkedSerialNumbers, objType, docEntry, lineQuantity, lineNum);
        }
        
        internal static FensanixError ProductionOrderCannotBeStartedBeforeWeighingComponents(ILog log, int docNum, string[] itemsToWeightBeforeStart)
        {
            // string.Join builds a single comma-separated {1}, so {"A","B"} gives "A, B". An empty
            // array yields an empty component list, and a null array makes string.Join throw
            // before any error is created.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000300, "Production order {0} cannot be started before weighing component(s) {1}.", docNum, string.Join(", " , itemsToWeightBeforeStart));
        }

        public static FensanixError SerialNumberDoesNotMatchFormat(ILog log, string serialNumber, string itemCode, string format)
        {
            // The values follow the signature order, so the expected format is shown last as {2},
            // after the serial number and item.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000301, "Serial number '{0}' for item '{1}' does not match format '{2}'.", serialNumber, itemCode, format);
        }

        public static FensanixError SerialNumberLinkDataIncorrect(ILog log)
        {
            // No values are passed, so the text does not say which link field was wrong.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000302, "Serial number link data is incorrect.");
        }

        public static FensanixError SerialNumbersLinkedToPickListButScannedSerialNumberNotInList(ILog log, int pickListDocEntry, int pickListLineNum, string serialNumber)
        {
            // The pick list entry and line fill {0} and {1}, and the scanned serial number comes
            // last as {2}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000303, "Serial numbers linked to pick list '{0}' and line '{1}', but scanned serial number '{2}' is not in the list.", pickListDocEntry, pickListLineNum, serialNumber);
        }

        public static FensanixError SerialNumbersLinkedToPickListSoNoConsolidationIsAllowed(ILog log, int waveKey)
        {
            // Only the wave key is passed, so the message names neither the pick list nor the
            // consolidated items.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000304, "Serial numbers linked to pick list in wave '{0}' and pick items are consolidated. This is not allowed.", waveKey);
        }

        public static FensanixError LinkedSerialNumbersDoNotMatchLockedQuantity(ILog log, string objType, int docEntry, int lineNum)
        {
            // The values follow the signature order, type first. docEntry and lineNum are
            // non-nullable ints here.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000305, "Linked serial numbers for document with type '{0}' and doc entry '{1}' and lineNum '{2}' do not match locked quantity.", objType, docEntry, lineNum);
        }

        public static FensanixError SerialNumberInStockNotAllowedWhenCreatingNewStock(ILog log, string serialNumber)
        {
            // This has a separate number, 3000306, and a shorter text than
            // SerialNumberAlreadyInStock (3000264). Callers can therefore tell a clash when
            // creating new stock apart from the general case.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000306, "Serial number '{0}' is already in stock.", serialNumber);
        }

        public static FensanixError SerialNumberWasNotPartOfBaseDocument(ILog log, string serialNumber, string baseType, int baseEntry, int? baseLine, string objType)
        {
            // The object type is {1} and comes before the base document fields, not after them as
            // in the parameters.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000307, "Serial number '{0}' for object type '{1}' does not belong to base document of type '{2}', docentry '{3}', linenum '{4}'.", serialNumber, objType, baseType, baseEntry, baseLine);
        }

        /// <summary>
        /// The link document fields are passed last, so the text reads from the serial number and
        /// its stock position to the document that holds the link.
        /// </summary>
        public static FensanixError SerialNumberMoveToOtherLUIDNotAllowedBecauseOfLink(ILog log, string serialNumber, string itemCode, int? itri, int? luid, string linkDocumentType, int? linkDocumentDocEntry)
        {
            // The nullable link document fields fill {4} and {5}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 3000308, "The serial number '{0}' for item with code '{1}',  itri '{2}' on LUID '{3}' is linked to document of type '{4}' with docentry '{5}'", serialNumber, itemCode, itri, luid, linkDocumentType, linkDocumentDocEntry);
        }
    }
}

/*
 * Creates the error objects that the logistics data layer reports, such as missing records,
 * missing required fields, lock conflicts, invalid hierarchy placements, out-of-range SSCC values
 * and stock shortfalls. Each public or internal factory pairs a fixed numeric code in the 3000000
 * range with an English message format and positional arguments. It hands them, with the caller's
 * log, to the private CreateError wrapper, which forwards to the Foundation library's own error
 * factory. The methods share no state and can be called in any order. Each one returns a
 * FensanixError, and the caller decides what to do with it.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
        /// <summary>
        /// Every factory below goes through this wrapper. The call is fully qualified because,
        /// inside this class, the bare name FensanixErrors resolves to this class itself, so an
        /// unqualified FensanixErrors.CreateError would call this method again and recurse without
        /// end. The params array is forwarded unchanged, so factories with no placeholders pass an
        /// empty array.
        /// </summary>
        private static FensanixError CreateError(ILog log, int errorCode, string format, params object[] parameters)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, errorCode, format, parameters);
        }

        /// <summary>
        /// Code 3000000 starts this class's range. Each factory has its own code, except the two
        /// ItemLabelOnItemNumberOfCopiesNotCorrect overloads, which share one. The codes are not in
        /// source order, so check the whole class for a free number before adding a new one.
        /// </summary>
        public static FensanixError OseAlreadyExistingWithCode(ILog log, string code)
        {
            return CreateError(log, 3000000, "There exists already an organizational structure element with code '{0}'", code);
        }

        public static FensanixError OseNotFoundWithCode(ILog log, string code)
        {
            return CreateError(log, 3000001, "The organizational structure element with code '{0}' could not be found.", code);
        }

        public static FensanixError OseParentNotFound(ILog log, string code)
        {
            return CreateError(log, 3000002, "The organizational structure parent element with code '{0}' could not be found.", code);
        }

        /// <summary>
        /// The Type argument fills {0}, so the message shows the type's ToString text, which for a
        /// System.Type is its full name.
        /// </summary>
        public static FensanixError OseTypeCodeNotFound(ILog log, Type type)
        {
            return CreateError(log, 3000003, "The type code with for type '{0}' could not be found.", type);
        }

        public static FensanixError OseTypeNotFoundWithCode(ILog log, string code)
        {
            return CreateError(log, 3000004, "The OSE type with code '{0}' could not be found.", code);
        }

        /// <summary>
        /// Builds a message whose wording names the kind of base document. Only the item code, the
        /// docEntry object and the card code go in as placeholders.
        /// </summary>
        public static FensanixError NoOpenPOLineFoundForItemCode(ILog log, DocumentRef docEntry, string itemCode,
            string cardCode)
        {
            // The generic label covers both a null docEntry and any DocType the switch does not
            // list.
            var baseDocName = "<purchase-doc>";
            if (docEntry != null)
            {
                // Only purchase orders and purchase invoices get a specific name. Any other
                // document type keeps the generic label through the default branch.
                switch (docEntry.DocType)
                {
                    case SboObjectTypes.PurchaseOrder:
                        baseDocName = "PurchaseOrder";
                        break;
                    case SboObjectTypes.PurchaseInvoice:
                        baseDocName = "PurchaseInvoice";
                        break;
                    default:
                        baseDocName = "<purchase-doc>";
                        break;
                }
            }
            
            // baseDocName is joined into the format string itself rather than passed as an
            // argument, so it appears twice. With a purchase order the text reads "No open
            // PurchaseOrder lines found ... in PurchaseOrder with doc entry ...". The docEntry
            // object fills {1}, and when it is null it is passed through as a null argument.
            return CreateError(log, 3000005, "No open " + baseDocName + " lines found for item with code '{0}' in " + baseDocName + " with doc entry '{1}' and cardcode '{2}'.", itemCode, docEntry, cardCode);
        }

        /// <summary>
        /// This and the next two factories report breaches of the organizational structure's
        /// nesting rules, keyed by the code of the element that was rejected.
        /// </summary>
        public static FensanixError StorageLocationCantExistUnderOtherStorageLocation(ILog log, string code)
        {
            return CreateError(log, 3000006, "Organisational structure with code '{0}' of type storage location can't exist under other storage location.", code);
        }

        public static FensanixError WarehouseCantExistUnderOtherWarehouse(ILog log, string code)
        {
            return CreateError(log, 3000007, "Organisational structure with code '{0}' of type warehouse can't exist under other warehouse.", code);
        }

        public static FensanixError StorageLocationCanOnlyExistUnderWarehouse(ILog log, string code)
        {
            return CreateError(log, 3000008, "Organisational structure with code '{0}' of type storage location can only exist under warehouse.", code);
        }

        /// <summary>
        /// bo is dereferenced twice, once by GetType and once by DocEntry, so a null bo throws a
        /// NullReferenceException before any error is built. Callers must pass a real document.
        /// </summary>
        public static FensanixError InvalidBaseTypeForMakingMove(ILog log, ITordeniaDocument bo)
        {
            return CreateError(log, 3000012, "The business object of type '{0}' with docEntry '{1}' is not valid to use as a base document for making a move.", bo.GetType(), bo.DocEntry);
        }

        public static FensanixError DefaultPrinterAlreadyExistsForPageSize(ILog log, string pageSizeCode)
        {
            return CreateError(log, 3000015, "There is already a default printer for pagesize with code '{0}'.", pageSizeCode);
        }

        public static FensanixError PageSizeCodeOfReportIsNotFilledIn(ILog log, string reportName)
        {
            return CreateError(log, 3000017, "The page size is not filled in for report with name '{0}'. The page size must be set.", reportName);
        }

        /// <summary>
        /// Its code, 3000016, sits numerically between the page-size and report-type errors above
        /// and below, even though it concerns printers.
        /// </summary>
        public static FensanixError WindowsPrinterNameOfPrinterIsNotFilledIn(ILog log, string printerCode)
        {
            return CreateError(log, 3000016, "The windows printer name of printer '{0}' is not filled in. Please fill in a windows printer name.", printerCode);
        }

        public static FensanixError ReportTypeCodeOfReportIsNotFilledIn(ILog log, string reportName)
        {
            return CreateError(log, 3000018, "The report type of the report with name '{0}' is not filled in.", reportName);
        }

        /// <summary>
        /// It has no placeholder because the missing name cannot identify the report. The same
        /// pattern appears in NameOfWorkflowIsNotFilledIn.
        /// </summary>
        public static FensanixError NameOfReportIsNotFilledIn(ILog log)
        {
            return CreateError(log, 3000019, "The name of the report is not filled in.");
        }

        public static FensanixError PathOfReportIsNotFilledIn(ILog log, string reportName)
        {
            return CreateError(log, 3000020, "The path of the report with name '{0}' is not filled in.", reportName);
        }

        public static FensanixError WorkflowTypeOfWorkflowIsNotFilledIn(ILog log, string workflowName)
        {
            return CreateError(log, 3000022, "The workflow type of the workflow with name '{0}' is not filled in.", workflowName);
        }

        /// <summary>
        /// {0} is the key of the report being saved and {1} is the key of the existing report it
        /// clashes with. For example, (log, 12, 5) yields "Cannot save report with key '12'. The
        /// report with key '5' has the same path and page size."
        /// </summary>
        public static FensanixError ReportFoundWithSamePathAndPageSize(ILog log, int currentKey, int samePathReportKey)
        {
            return CreateError(log, 3000024, "Cannot save report with key '{0}'. The report with key '{1}' has the same path and page size.", currentKey, samePathReportKey);
        }

        public static FensanixError WorkflowFoundWithSameType(ILog log, int code)
        {
            return CreateError(log, 3000025, "The workflow with code '{0}' has the same type.", code);
        }

        public static FensanixError GoodsReceiptLabelReportHasIncorrectReportType(ILog log, int reportCode)
        {
            return CreateError(log, 3000026, "The goods receipt label report with code '{0}' does not have the correct report type.", reportCode);
        }

        public static FensanixError ItemLabelReportHasIncorrectReportType(ILog log, int reportCode)
        {
            return CreateError(log, 3000130, "The item label report with code '{0}' does not have the correct report type.", reportCode);
        }

        /// <summary>
        /// Both overloads return code 3000131. The one with packagingTypeCode only adds the
        /// packaging type to the message, so the code alone does not tell the two cases apart.
        /// </summary>
        public static FensanixError ItemLabelOnItemNumberOfCopiesNotCorrect(ILog log, string itemCode)
        {
            return CreateError(log, 3000131, "The number of copies for the item label for item with code '{0}' must be at least 1.", itemCode);
        }

        public static FensanixError ItemLabelOnItemNumberOfCopiesNotCorrect(ILog log, string itemCode, string packagingTypeCode)
        {
            return CreateError(log, 3000131, "The number of copies for the item label for item with code '{0}' and packaging type '{1}' must be at least 1.", itemCode, packagingTypeCode);
        }

        /// <summary>
        /// This and the next two errors concern the single company record. They carry no arguments
        /// because there is at most one company to refer to.
        /// </summary>
        public static FensanixError OnlyOneCompanyAllowed(ILog log)
        {
            return CreateError(log, 3000027, "There is only one company allowed.");
        }

        public static FensanixError CompanyNotFound(ILog log)
        {
            return CreateError(log, 3000028, "No company was found.");
        }

        public static FensanixError GoodsReceiptLabelReportNotFound(ILog log)
        {
            return CreateError(log, 3000029, "The goods receipt label report defined on the company was not found.");
        }

        public static FensanixError BusinessPartnerWithAddressAlreadyAddedToRoute(ILog log, string cardCode, string address, string routeCode)
        {
            return CreateError(log, 3000033, "The business partner with code '{0}' and address code '{1}' is already added to the route with code '{2}'", cardCode, address, routeCode);
        }

        public static FensanixError InvalidAddressCodeForBusinessPartner(ILog log, string cardCode, string addressCode)
        {
            return CreateError(log, 3000075, "The business partner with code '{0}' has invalid ship to address with code '{1}'.", cardCode, addressCode);
        }

        /// <summary>
        /// The arguments are reordered relative to the parameters: moDocEntry fills {0} and
        /// lockedBy fills {1}. For example, MoveOrderAlreadyLocked(log, 7, 42) yields "The move
        /// order with doc entry '42' is already locked by the user with id '7'."
        /// </summary>
        public static FensanixError MoveOrderAlreadyLocked(ILog log, int lockedBy, int moDocEntry)
        {
            return CreateError(log, 3000034, "The move order with doc entry '{0}' is already locked by the user with id '{1}'.", moDocEntry, lockedBy);
        }

        /// <summary>
        /// Locking and unlocking a closed move order have separate codes, 3000050 and 3000051, so
        /// the message and code show which operation was refused.
        /// </summary>
        public static FensanixError CannotLockClosedMoveOrder(ILog log, int moDocEntry)
        {
            return CreateError(log, 3000050, "Cannot lock the move order with docentry '{0}' because the move order was closed.", moDocEntry);
        }

        public static FensanixError CannotUnlockClosedMoveOrder(ILog log, int moDocEntry)
        {
            return CreateError(log, 3000051, "Cannot unlock the move order with docentry '{0}' because the move order was closed.", moDocEntry);
        }

        /// <summary>
        /// MoveOrderNotFound (3000052) and MoveOrderNotFoundWithDocEntry (3000035) report the same
        /// missing move order under different codes and wording. Picking one fixes the code that is
        /// reported.
        /// </summary>
        public static FensanixError MoveOrderNotFound(ILog log, int moDocEntry)
        {
            return CreateError(log, 3000052, "The move order with docentry '{0}' was not found.", moDocEntry);
        }

        public static FensanixError MoveOrderNotFoundWithDocEntry(ILog log, int docEntry)
        {
            return CreateError(log, 3000035, "Move order with document entry '{0}' not found!", docEntry);
        }

        public static FensanixError ReportNotFoundWithCode(ILog log, int reportCode)
        {
            return CreateError(log, 3000040, "The report with code '{0}' could not be found.", reportCode);
        }

        public static FensanixError PageSizeNotFoundWithCode(ILog log, string pageSizeCode)
        {
            return CreateError(log, 3000041, "The page size with code '{0}' could not be found.", pageSizeCode);
        }

        public static FensanixError ReportTypeNotFoundWithCode(ILog log, string reportTypeCode)
        {
            return CreateError(log, 3000042, "The report type with code '{0}' could not be found.", reportTypeCode);
        }

        /// <summary>
        /// It belongs with the other "not filled in" checks even though its code, 3000023, is lower
        /// than those of the neighboring not-found errors.
        /// </summary>
        public static FensanixError ReportPathOfCompanyIsNotFilledIn(ILog log, string companyCode)
        {
            return CreateError(log, 3000023, "The report path of the company with code '{0}' is not filled in.", companyCode);
        }

        public static FensanixError NameOfWorkflowIsNotFilledIn(ILog log)
        {
            return CreateError(log, 3000043, "The name of the workflow is not filled in.");
        }

        public static FensanixError WorkflowNotFoundWithCode(ILog log, int workflowCode)
        {
            return CreateError(log, 3000044, "The workflow with code '{0}' could not be found.", workflowCode);
        }

        /// <summary>
        /// Workflows can be reported missing either by integer code (3000044) or by name (3000189).
        /// The name variant uses a code far outside the nearby block.
        /// </summary>
        public static FensanixError WorkflowNotFoundWithName(ILog log, string workflowName)
        {
            return CreateError(log, 3000189, "The workflow with name '{0}' could not be found.", workflowName);
        }

        public static FensanixError PageSizeCodeOfPrinterIsNotFilledIn(ILog log, string printerCode)
        {
            return CreateError(log, 3000045, "The page size is not filled in for printer with code '{0}'. The page size must be set.", printerCode);
        }

        public static FensanixError PutAwayOrderGeneratorNotFoundWithCode(ILog log, string putAwayOrderGeneratorCode)
        {
            return CreateError(log, 3000046, "The put away order generator with code '{0}' could not be found.", putAwayOrderGeneratorCode);
        }

        /// <summary>
        /// The three strings map in order to {0}, {1} and {2}: the generator code, the extension
        /// type it actually has, and the type it should have.
        /// </summary>
        public static FensanixError PutAwayOrderGeneratorHasIncorrectExtensionType(ILog log, string putAwayOrderGeneratorCode, string incorrectType, string correctType)
        {
            return CreateError(log, 3000047, "The put away order generator with code '{0}' has incorrect extension type '{1}'. The extension type should be '{2}'.", putAwayOrderGeneratorCode, incorrectType, correctType);
        }

        /// <summary>
        /// docEntry is nullable and is passed through as is, so a null entry gives a message
        /// without a document number in the quotes.
        /// </summary>
        public static FensanixError AllSrcLogUnitIDsAreNotEqualOrNotFilledIn(ILog log, int? docEntry)
        {
            return CreateError(log, 3000048, "All the source logistic units of the move order with entry '{0}' have to be filled in and have to be equal if the logistic unit has to be moved in 1 time.", docEntry);
        }

        /// <summary>
        /// It is the destination counterpart of the previous error, but its text only requires the
        /// codes to be equal, not filled in.
        /// </summary>
        public static FensanixError AllDestLogUnitCodesAreNotEqual(ILog log, int? docEntry)
        {
            return CreateError(log, 3000049, "All the destination logistic units of the move order with entry '{0}' have to be equal if the logistic unit has to be moved in 1 time.", docEntry);
        }

        public static FensanixError OnlyOneSSCCRowAllowed(ILog log)
        {
            return CreateError(log, 3000053, "There is only one sscc row allowed.");
        }

        /// <summary>
        /// The three longs map to the current value, the start and the end of the range, as "The
        /// current sscc '{0}' should be in the range '{1} - {2}'."
        /// </summary>
        public static FensanixError CurrentSSCCNotInRange(ILog log, long currentSSCC, long startRange, long endRange)
        {
            return CreateError(log, 3000054, "The current sscc '{0}' should be in the range '{1} - {2}'.", currentSSCC, startRange, endRange);
        }

        /// <summary>
        /// Its code, 3000120, lies outside the 3000053 to 3000056 block used by the other SSCC
        /// errors.
        /// </summary>
        public static FensanixError StartSSCCRangeIsLargerThenEndSSCCRange(ILog log, long startRange, long endRange)
        {
            return CreateError(log, 3000120, "The start of the sscc range '{0}' is larger then the end '{1}'.", startRange, endRange);
        }

        /// <summary>
        /// Only the input value is reported. The limit it exceeded is not part of the message.
        /// </summary>
        public static FensanixError CurrentSSCCTooBig(ILog log, long currentSSCC)
        {
            return CreateError(log, 3000055, "Cannot create new sscc because the input '{0}' to make the sscc is too big.", currentSSCC);
        }

        public static FensanixError NoSSCCDefined(ILog log)
        {
            return CreateError(log, 3000056, "There is no sscc defined yet.");
        }

        /// <summary>
        /// shelfLife is passed before itemCode, so it fills {0} and the item code fills {1}. For
        /// example, ("A1", -3) yields "The shelf life(-3) of item with code 'A1' can not be
        /// negative."
        /// </summary>
        public static FensanixError ShelfLifeOfItemCanNotBeNegative(ILog log, string itemCode, int shelfLife)
        {
            return CreateError(log, 3000057, "The shelf life({0}) of item with code '{1}' can not be negative. It can only be 0 or positive.", shelfLife, itemCode);
        }

        public static FensanixError ItemNotFoundWithCode(ILog log, string itemCode)
        {
            return CreateError(log, 3000058, "The item with code '{0}' could not be found.", itemCode);
        }

        public static FensanixError BusinessPartnerNotFoundWithCode(ILog log, string cardCode)
        {
            return CreateError(log, 3000059, "The business partner with code '{0}' could not be found.", cardCode);
        }

        /// <summary>
        /// Shelf-life records for item and business partner pairs are identified here by their
        /// integer internal key, because the item code or card code is the field that is missing.
        /// </summary>
        public static FensanixError ItemCodeOfShelfLifeNotFilledIn(ILog log, int shelfLifeItemBusinessPartnerKey)
        {
            return CreateError(log, 3000060, "The item code is not filled in for the item-businesspartner shelf life with internalKey '{0}'.", shelfLifeItemBusinessPartnerKey);
        }

        public static FensanixError CardCodeOfShelfLifeNotFilledIn(ILog log, int shelfLifeItemBusinessPartnerKey)
        {
            return CreateError(log, 3000061, "The card code is not filled in for the item-businesspartner shelf life with internalKey '{0}'.", shelfLifeItemBusinessPartnerKey);
        }

        /// <summary>
        /// The placeholders appear in the text in the order {1} then {0}, while the arguments stay
        /// in parameter order. With key 9 and shelf life -2 the message reads "The shelf life(-2)
        /// in days of item-businesspartner shelf life with internalKey '9' ...".
        /// </summary>
        public static FensanixError ShelfLifeOfItemBusinessPartnerCanNotBeNegative(ILog log, int shelfLifeItemBusinessPartnerKey, int shelfLife)
        {
            return CreateError(log, 3000062, "The shelf life({1}) in days of item-businesspartner shelf life with internalKey '{0}' can not be negative. It can only be 0 or positive.", shelfLifeItemBusinessPartnerKey, shelfLife);
        }

        /// <summary>
        /// internalKeyShelfLife fills {2} and names the existing record that the new item and card
        /// code pair would duplicate.
        /// </summary>
        public static FensanixError ShelfLifeForItemBusinessPartnerAlreadyExist(ILog log, string itemCode, string cardCode, int internalKeyShelfLife)
        {
            return CreateError(log, 3000063, "The shelf life for item with code '{0}' and business partner with code '{1}' already exist. The internal key is '{2}'.", itemCode, cardCode, internalKeyShelfLife);
        }

        /// <summary>
        /// As with move orders, plDocEntry fills {0} and lockedBy fills {1}, the reverse of the
        /// parameter order.
        /// </summary>
        public static FensanixError PickListProposalAlreadyLocked(ILog log, int lockedBy, int plDocEntry)
        {
            return CreateError(log, 3000064, "The pick list proposal with doc entry '{0}' is already locked by the user with id '{1}'.", plDocEntry, lockedBy);
        }

        /// <summary>
        /// It is internal, so only code in this assembly (or one it grants access to) can create
        /// it. The docEntry placeholder is not quoted in the message.
        /// </summary>
        internal static FensanixError PickListStilOpenWhenClosingPickListProposal(ILog log, int docEntry)
        {
            return CreateError(log, 3000190, "Cannot close: At least 1 open pick list found for the Picklist Proposal with doc entry {0}.", docEntry);
        }

        /// <summary>
        /// The pick-list-proposal lock and unlock errors follow the same pattern as the move-order
        /// ones, with separate codes for each operation.
        /// </summary>
        public static FensanixError CannotLockClosedPickListProposal(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000066, "Cannot lock the pick list proposal with docentry '{0}' because the pick list proposal was delivered.", plDocEntry);
        }

        public static FensanixError CannotUnlockClosedPickListProposal(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000067, "Cannot unlock the pick list proposal with docentry '{0}' because the pick list proposal was delivered.", plDocEntry);
        }

        public static FensanixError PickListProposalNotFound(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000068, "The pick list proposal with docentry '{0}' was not found.", plDocEntry);
        }

        /// <summary>
        /// It is the document-entry twin of PickListProposalNotFound, again with a different code
        /// (3000065 versus 3000068).
        /// </summary>
        public static FensanixError PickListProposalNotFoundWithDocEntry(ILog log, int docEntry)
        {
            return CreateError(log, 3000065, "Pick list proposal with document entry '{0}' not found!", docEntry);
        }

        public static FensanixError QualityStatusNotFound(ILog log, string qsCode)
        {
            return CreateError(log, 3000069, "The quality status '{0}' not found!", qsCode);
        }

        /// <summary>
        /// It uses the same reordering as the other lock errors: plDocEntry is {0} and lockedBy is
        /// {1}.
        /// </summary>
        public static FensanixError PickListAlreadyLocked(ILog log, int lockedBy, int plDocEntry)
        {
            return CreateError(log, 3000070, "The pick list with doc entry '{0}' is already locked by the user with id '{1}'.", plDocEntry, lockedBy);
        }

        public static FensanixError CannotLockClosedPickList(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000072, "Cannot lock the pick list with docentry '{0}' because the pick list was delivered.", plDocEntry);
        }

        /// <summary>
        /// The update, destination-location and invalid-location errors use codes in the 3000500
        /// range, apart from the rest of the pick-list block.
        /// </summary>
        public static FensanixError CannotUpdateClosedPickList(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000507, "Cannot update the pick list with docentry '{0}' because the pick list is already closed.", plDocEntry);
        }

        public static FensanixError CannotChangeDestLocationForProductionPickList(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000509, "Cannot change the destination storage location of the pick list with docentry '{0}' because the pick list is for production.", plDocEntry);
        }

        public static FensanixError InvalidDestLocationForPickList(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000510, "The given destination storage location for pick list with docentry '{0}' is invalid.", plDocEntry);
        }

        public static FensanixError CannotUnlockClosedPickList(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000073, "Cannot unlock the pick list with docentry '{0}' because the pick list was delivered.", plDocEntry);
        }

        public static FensanixError PickListNotFound(ILog log, int plDocEntry)
        {
            return CreateError(log, 3000074, "The pick list with docentry '{0}' was not found.", plDocEntry);
        }

        public static FensanixError PickListNotFoundWithDocEntry(ILog log, int docEntry)
        {
            return CreateError(log, 3000071, "Pick list with document entry '{0}' not found!", docEntry);
        }

        /// <summary>
        /// This error and the next one are keyed by the item and quality status. The shortfall
        /// error covers too little free stock, and the other covers a free-stock lookup that
        /// unexpectedly returned more than one row.
        /// </summary>
        public static FensanixError NotEnoughFreeStockForPickList(ILog log, string itemCode, string qualityStatusCode)
        {
            return CreateError(log, 3000076, "There is not enough free stock for item with code '{0}' and quality status '{1}' for the pick list.", itemCode, qualityStatusCode);
        }

        public static FensanixError FreeStockForPickListReturnsMoreThanOneRow(ILog log, string itemCode, string qualityStatusCode)
        {
            return CreateError(log, 3000077, "The free stock for item with code '{0}' and quality status '{1}' to make a pick list returned more than one row.", itemCode, qualityStatusCode);
        }

        /// <summary>
        /// itemTransactionalInfoKey and luid are nullable. When one is null it is passed through as
        /// a null argument, while the message keeps the field's label.
        /// </summary>
        public static FensanixError NotEnoughFreeStockByLUIDForPickList(ILog log, string itemCode, string qualityStatusCode, int? itemTransactionalInfoKey, int? luid)
        {
            return CreateError(log, 3000078, "There is not enough free stock for item with code '{0}', quality status '{1}', item transactional info key'{2}' and logistic unit id '{3}' to make a pick list.", itemCode, qualityStatusCode, itemTransactionalInfoKey, luid);
        }

        public static FensanixError FreeStockByLUIDForPickListReturnsMoreThanOneRow(ILog log, string itemCode, string qualityStatusCode, int? itemTransactionalInfoKey, int? luid)
        {
            return CreateError(log, 3000079, "The free stock for item with code '{0}', quality status '{1}', item transactional info key '{2}' and logistic unit id '{3}' to make a pick list returned more than one row.", itemCode, qualityStatusCode, itemTransactionalInfoKey, luid);
        }

        public static FensanixError OseStorageLocationNotFoundWithCode(ILog log, string code)
        {
            return CreateError(log, 3000080, "The storage location with code '{0}' could not be found.", code);
        }

        /// <summary>
        /// This error and the next one report a code mismatch between the linked OSE records that
        /// describe one structure element. The message tells the user to contact support.
        /// </summary>
        public static FensanixError CodeOfOseStorageLocationAndOseBaseAreDifferent(ILog log, string codeOseBase, string codeOseStorageLocation)
        {
            return CreateError(log, 3000081, "Internal error. The OSE base '{0}' and the OSE storage location '{1}' have a different code. This is not allowed. Contact Fensanix Support.", codeOseBase, codeOseStorageLocation);
        }

        public static FensanixError CodeOfOseBaseAndOseGeneralAreDifferent(ILog log, string codeOseBase, string codeOseGeneral)
        {
            return CreateError(log, 3000082, "Internal error. The OSE base '{0}' and the OSE general '{1}' have a different code. This is not allowed. Contact Fensanix Support.", codeOseBase, codeOseGeneral);
        }

        public static FensanixError OseDockCanNotBeAPickLocation(ILog log, string code)
        {
            return CreateError(log, 3000083, "The OSE dock with code '{0}' can not be a pick location.", code);
        }

        /// <summary>
        /// It is internal like PickListStilOpenWhenClosingPickListProposal, so code outside this
        /// assembly cannot create it unless the assembly grants access.
        /// </summary>
        internal static FensanixError RouteTemplateNotFound(ILog log, string templateCode)
        {
            return CreateError(log, 3000084, "The route template with code '{0}' was not found.", templateCode);
        }

        public static FensanixError LogisticUnitIdentNotFoundWithKey(ILog log, int luidKey)
        {
            return CreateError(log, 3000085, "The logistic unit identification with key '{0}' could not be found.", luidKey);
        }

        /// <summary>
        /// It flags an element with no warehouse code, using the same {0} code convention as the
        /// other OSE errors.
        /// </summary>
        public static FensanixError OseHasNoWarehouse(ILog log, string code)
        {
            return CreateError(log, 3000086, "The organizational structure element with code '{0}' has no Fensanix warehouse code!", code);
        }

        /// <summary>
        /// docEntry and lineNum are nullable, so a line that was never saved can still be reported
        /// with empty values.
        /// </summary>
        public static FensanixError PickListProposalLineCanNotBeUpdated(ILog log, int? docEntry, int? lineNum)
        {
            return CreateError(log, 3000087, "The pick list proposal line with DocEntry '{0}' and line num '{1}' can not be updated. Pick list proposal lines can only be inserted or deleted but not updated!", docEntry, lineNum);
        }

        /// <summary>
        /// It is the pick-list version of the previous rule: lines may only be inserted or deleted.
        /// </summary>
        public static FensanixError PickListLineCanNotBeUpdated(ILog log, int? docEntry, int? lineNum)
        {
            return CreateError(log, 3000088, "The pick list line with DocEntry '{0}' and line num '{1}' can not be updated. Pick list lines can only be inserted or deleted but not updated!", docEntry, lineNum);
        }

        /// <summary>
        /// The arguments are reordered so that baseType fills {0}, docEntry fills {1} and lineNum
        /// fills {2}. For example, (log, 10, 3, "X") yields "The base type 'X' is not supported for
        /// the pick list line with docEntry '10' and lineNum '3'."
        /// </summary>
        public static FensanixError NotSupportedBaseTypeForPickListLine(ILog log, int? docEntry, int? lineNum, string baseType)
        {
            return CreateError(log, 3000089, "The base type '{0}' is not supported for the pick list line with docEntry '{1}' and lineNum '{2}'. The base type must be NULL or must be of the type route stop or sales order.", baseType, docEntry, lineNum);
        }
    }
}

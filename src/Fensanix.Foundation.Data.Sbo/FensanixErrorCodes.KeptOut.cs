/*
 * Gives every error of this data assembly a fixed integer code as a public constant, so callers
 * can raise and compare errors by number rather than by message text. The class holds only
 * constants, with no state and no methods. Apart from 4149, every value falls between 41000 and
 * 41117, and no two constants share a value. The order of declaration follows the numbers except
 * where 41117 is declared. Because C# copies const values into the assemblies that use them when
 * those assemblies are compiled, a changed number reaches callers only after they are rebuilt.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Contains all the error codes for all errors in this data assembly.
    /// </summary>
    public static class FensanixErrorCodes
    {
        //start with 41000
        public const int SboConnectingError = 41000;
        /// <summary>
        /// Codes are meant to run upward from 41000 and each should name exactly one error.
        /// </summary>
        public const int ConnectionAlreadyEnlistedToOtherTransaction = 41001;
        /// <summary>
        /// Codes 41002 to 41004 all concern the connection string: a general error, a parameter it
        /// may not contain, and a failure while parsing it.
        /// </summary>
        public const int ConnectionStringError = 41002;
        public const int NotSupportedParameterInConnectionString = 41003;
        public const int ErrorWhenParsingConnectionString = 41004;
        /// <summary>
        /// Codes 41005 to 41007 concern opening a connection: a full connection collection, an
        /// unrecognised server type, and any other failure while connecting.
        /// </summary>
        public const int MaximumNumberOfConnectionsReachedInCollection = 41005;
        public const int UnknownSboServerType = 41006;
        public const int UnknownErrorWhenConnecting = 41007;
        public const int UnknownErrorGettingBO = 41008;
        /// <summary>
        /// A failed add can carry 41010, 41025 or 41027, and a failed update can carry 41009, 41026
        /// or 41028, so code that handles every add or update failure must test all three numbers.
        /// </summary>
        public const int ErrorUpdatingBO = 41009;
        public const int ErrorAddingBO = 41010;
        public const int UnknownErrorGettingNewBO = 41011;
        public const int MoreThanOneBusinessObjectFound = 41012;
        /// <summary>
        /// Codes 41013 to 41024 concern recordset access. For example, 41022 marks a result with no
        /// rows, while 41023 marks any row count other than one.
        /// </summary>
        public const int ErrorGettingBOUsingRecordset = 41013;
        public const int ErrorGettingEmptyRecordset = 41014;
        public const int ErrorUpdatingBOUsingRecordset = 41015;
        public const int ErrorInsertingBOUsingRecordset = 41016;
        public const int ErrorGettingRecordset = 41017;
        /// <summary>
        /// These count mismatches between internal and external collections follow the same pattern
        /// as the payment codes 41109 and 41110.
        /// </summary>
        public const int BankAccountsCountInternalDifferentExternal = 41018;
        public const int ContactEmployeesCountInternalDifferentExternal = 41019;
        public const int ErrorRunningRecordsetQuery = 41020;
        public const int MoreThanOneBusinessObjectFoundByQuery = 41021;
        public const int NoRecordsInRecordset = 41022;
        public const int NumberOfRecordsInRecordsetIsNotOne = 41023;
        public const int ErrorDeletingBOUsingRecordset = 41024;
        public const int UnknownErrorAddingBO =  41025;
        public const int UnknownErrorUpdatingBO = 41026;
        public const int SboErrorAddingBO = 41027;
        public const int SboErrorUpdatingBO = 41028;
        /// <summary>
        /// The four no-object user table codes, 41029 to 41032, have master data counterparts
        /// fourteen numbers higher, at 41043 to 41046.
        /// </summary>
        public const int CodeValueUserTableNoObjectChanged = 41029;
        public const int CodeValueUserTableNoObjectAlreadyUsed = 41030;
        public const int CodeValueUserTableNoObjectIsEmpty = 41031;
        public const int NameValueUserTableNoObjectIsEmpty = 41032;
        public const int UnknownErrorDeletingBO = 41033;
        public const int SboErrorDeletingBO = 41034;
        public const int NoDocumentNumberDefined = 41035;
        public const int DocumentNumberIsNotDefinedUnique = 41036;
        /// <summary>
        /// Both 41037 and 41048 mark a business object that lacks a required attribute. They differ
        /// only in which attribute is missing.
        /// </summary>
        public const int NoSboUserDefinedObjectAttributeOnBusinessObject = 41037;
        public const int KeyMustBeTypeInteger = 41038;
        public const int InternalKeySboUserConnectionNotFound = 41039;
        public const int CanNotGetInternalKeySboUserIfConnectionNotOpen = 41040;
        public const int UnknownSboDataSourceValue = 41041;
        public const int BusinessObjectChangedByOtherUser = 41042;
        public const int CodeValueUserTableMasterDataChanged = 41043;
        public const int CodeValueUserTableMasterDataAlreadyUsed = 41044;
        public const int CodeValueUserTableMasterDataIsEmpty = 41045;
        public const int NameValueUserTableMasterDataIsEmpty = 41046;
        public const int TordeniaLinesAttributeMustBeDefinedOnACollection = 41047;
        public const int NoSboTableDefinitionAttributeOnBusinessObject = 41048;
        /// <summary>
        /// This value is 4149, outside the 41000 range that every other code here uses.
        /// </summary>
        public const int IsNoSboUserTable = 4149;
        public const int HasNoTableDescription = 41050;
        public const int DbVersionNumberNotSupported = 41051;
        public const int BranchVersionNumberNotSupported = 41052;
        public const int WrongUserTableTypeForUdo = 41053;
        public const int CompanyAlreadySetOnSboConnection = 41054;
        public const int FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey = 41055;
        /// <summary>
        /// Raised when more than one primary key is found; this code names only that error.
        /// </summary>
        public const int MoreThenOnePrimaryKeyFound = 41056;
        /// <summary>
        /// Has its own code, distinct from MoreThenOnePrimaryKeyFound.
        /// </summary>
        public const int BatchNumbersCanNotBeEditAfterSave = 41117;
        /// <summary>
        /// This constant comes after 41117 in the file, but its value takes up the sequence again
        /// right after 41056.
        /// </summary>
        public const int TordeniaDocumentHasNoLines = 41057;
        public const int NoPrimaryKeyFound = 41058;
        public const int NoParentLinkFound = 41059;
        public const int MoreThenOneParentLinkFound = 41060;
        public const int ErrorWhenExecutingTransactionNotification = 41061;
        /// <summary>
        /// 41062 is kept separate from 41061, so a caller can tell a failed transaction
        /// notification from one that returned no recordset.
        /// </summary>
        public const int NoRecordSetReturnedWhenExecutingTransactionNotification = 41062;
        public const int NoObjectTypeDefinedOnBusinessObject = 41063;
        public const int UnsupportedTypeAsPrimaryKey = 41064;
        public const int BaseEntryNotFilledIn = 41065;
        public const int CanNotDeleteConsumedLine = 41066;
        public const int CanNotUpdateLineIfNoVersionColumn = 41067;
        /// <summary>
        /// Codes 41068 to 41075 cover localization keys, properties, values and languages.
        /// </summary>
        public const int LocalizationKeyNotFilledIn = 41068;
        public const int LocalizationPropertyCanNotBeNull = 41069;
        public const int LocalizationKeyAlreadyExists = 41070;
        public const int ApplicationTypeNotFound = 41071;
        public const int ApplicationTypeCodeIsNotFilledIn = 41072;
        public const int LocalizationPropertyHasNoLocalizationValues = 41073;
        public const int LocalizationKeyHasNoLocalizationProperties = 41074;
        public const int LanguageNotFoundWithCode = 41075;
        public const int ExtensionNotFoundWithCode = 41076;
        /// <summary>
        /// Codes 41076 to 41079 cover extensions and their types. The parameter error for an
        /// extension is at 41106.
        /// </summary>
        public const int InterfaceTypeNotFilledIn = 41077;
        public const int ExtensionTypeNotFilledIn = 41078;
        public const int ExtensionTypeNotFoundWithCode = 41079;
        /// <summary>
        /// Deletion has four codes: 41024 for the recordset path, 41033 for unknown errors, 41034
        /// for SBO errors, and this general one at 41080.
        /// </summary>
        public const int ErrorDeletingBO = 41080;
        public const int ItemNotFound = 41081;
        public const int InvalidUsernameOrPassword = 41082;
        public const int SboParameterAlreadyAddedToCommand = 41083;
        public const int DbVersionIncorrect = 41084;
        public const int CanNotGetSboUserNameIfConnectionNotOpen = 41085;
        public const int UserHasNoAuthorization = 41086;
        public const int BusinessObjectDoesNotHasOnePrimaryKey = 41087;
        public const int TransactionMustBeStarted = 41088;
        public const int TableNameNotFilledIn = 41089;
        public const int ColumnNameNotFilledIn = 41090;
        public const int AlreadyHistoryConfigForTableName = 41091;
        public const int AlreadyHistoryConfigLineForColumnName = 41092;
        /// <summary>
        /// Codes 41093 and 41094 separate a license server that is still initializing from a
        /// connection to it that failed.
        /// </summary>
        public const int SAPLicenseServerInitializing = 41093;
        public const int ConnectionSAPLicenseServerFailed = 41094;
        /// <summary>
        /// Open quantity checks use two codes: 41095 for the base quantity and 41100 for the
        /// quantity in the second unit of measure.
        /// </summary>
        public const int OpenQuantityOnDocLineLowerThanZero = 41095;
        public const int SAPDatabaseDoesNotExist = 41096;
        public const int ExternalDatabaseMissingInConnectionString = 41097;
        public const int UserTableTypeCanNotBeChanged = 41098;
        public const int QuantityPerUomIsZero = 41099;
        public const int OpenQuantityUom2OnDocLineLowerThanZero = 41100;
        public const int UnknownFailureRemovingUdoColumns = 41101;
        public const int StartTransactionIdDifferentFromEndTransactionId = 41102;
        public const int RequestedDbConnectionTypeNotAvailable = 41103;
        public const int ConvertorWithSboCodeNotFound = 41104;
        public const int ConvertorTypeCouldNotBeCreated = 41105;
        public const int ParameterValueMissingForExtension = 41106;
        public const int GeneralSAPError = 41107;
        public const int GeneralParameterCodeNotFoundForParameterValue = 41108;
        public const int PaymentInvoicesInternalDifferentExternal = 41109;
        public const int PaymentChecksInternalDifferentExternal = 41110;
        /// <summary>
        /// Closing follows the same SBO and unknown pair used for adding, updating and deleting:
        /// 41111 and 41112.
        /// </summary>
        public const int SboErrorClosingBO = 41111;
        public const int UnknownErrorClosingBO = 41112;
        public const int SoftwareVersionIncorrect = 41113;
        public const int CannotUpdateMoveOrderFromWarehouseAutomationLocation = 41114;
        /// <summary>
        /// The last constant declared is not the highest value. The highest, 41117, is declared
        /// earlier with the primary key codes.
        /// </summary>
        public const int UomNotFound = 41115;
        /// <summary>
        /// A new error code should take a number not already used here, not
        /// just the next one after this.
        /// </summary>
        public const int DirectConnectionDoesnotWork = 41116;
    }
}

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Contains the error codes for TORDENIA extension specific errors.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// The SBO connecting error.
        /// </summary>
        public const int SboConnectingError = 41000;

        /// <summary>
        /// The connection already enlisted to other transaction.
        /// </summary>
        public const int ConnectionAlreadyEnlistedToOtherTransaction = 41001;

        /// <summary>
        /// The connection string error.
        /// </summary>
        public const int ConnectionStringError = 41002;

        /// <summary>
        /// The not supported parameter in connection string.
        /// </summary>
        public const int NotSupportedParameterInConnectionString = 41003;

        /// <summary>
        /// The error when parsing connection string.
        /// </summary>
        public const int ErrorWhenParsingConnectionString = 41004;

        /// <summary>
        /// The maximum number of connections reached in collection.
        /// </summary>
        public const int MaximumNumberOfConnectionsReachedInCollection = 41005;

        /// <summary>
        /// The unknown SBO server type.
        /// </summary>
        public const int UnknownSboServerType = 41006;

        /// <summary>
        /// The unknown error when connecting.
        /// </summary>
        public const int UnknownErrorWhenConnecting = 41007;

        /// <summary>
        /// The unknown error getting BO.
        /// </summary>
        public const int UnknownErrorGettingBO = 41008;

        /// <summary>
        /// The error updating BO.
        /// </summary>
        public const int ErrorUpdatingBO = 41009;

        /// <summary>
        /// The error adding BO.
        /// </summary>
        public const int ErrorAddingBO = 41010;

        /// <summary>
        /// The unknown error getting new BO.
        /// </summary>
        public const int UnknownErrorGettingNewBO = 41011;

        /// <summary>
        /// The more than one business object found.
        /// </summary>
        public const int MoreThanOneBusinessObjectFound = 41012;

        /// <summary>
        /// The error getting BO using recordset.
        /// </summary>
        public const int ErrorGettingBOUsingRecordset = 41013;

        /// <summary>
        /// The error getting empty recordset.
        /// </summary>
        public const int ErrorGettingEmptyRecordset = 41014;

        /// <summary>
        /// The error updating BO using recordset.
        /// </summary>
        public const int ErrorUpdatingBOUsingRecordset = 41015;

        /// <summary>
        /// The error inserting BO using recordset.
        /// </summary>
        public const int ErrorInsertingBOUsingRecordset = 41016;

        /// <summary>
        /// The error getting recordset.
        /// </summary>
        public const int ErrorGettingRecordset = 41017;

        /// <summary>
        /// The bank accounts count internal different external.
        /// </summary>
        public const int BankAccountsCountInternalDifferentExternal = 41018;

        /// <summary>
        /// The contact employees count internal different external.
        /// </summary>
        public const int ContactEmployeesCountInternalDifferentExternal = 41019;

        /// <summary>
        /// The error running recordset query.
        /// </summary>
        public const int ErrorRunningRecordsetQuery = 41020;

        /// <summary>
        /// The more than one business object found by query.
        /// </summary>
        public const int MoreThanOneBusinessObjectFoundByQuery = 41021;

        /// <summary>
        /// The no records in recordset.
        /// </summary>
        public const int NoRecordsInRecordset = 41022;

        /// <summary>
        /// The number of records in recordset is not one.
        /// </summary>
        public const int NumberOfRecordsInRecordsetIsNotOne = 41023;

        /// <summary>
        /// The error deleting BO using recordset.
        /// </summary>
        public const int ErrorDeletingBOUsingRecordset = 41024;

        /// <summary>
        /// The unknown error adding BO.
        /// </summary>
        public const int UnknownErrorAddingBO = 41025;

        /// <summary>
        /// The unknown error updating BO.
        /// </summary>
        public const int UnknownErrorUpdatingBO = 41026;

        /// <summary>
        /// The SBO error adding BO.
        /// </summary>
        public const int SboErrorAddingBO = 41027;

        /// <summary>
        /// The SBO error updating BO.
        /// </summary>
        public const int SboErrorUpdatingBO = 41028;

        /// <summary>
        /// The code value user table (no object) changed.
        /// </summary>
        public const int CodeValueUserTableNoObjectChanged = 41029;

        /// <summary>
        /// The code value user table (no object) already used.
        /// </summary>
        public const int CodeValueUserTableNoObjectAlreadyUsed = 41030;

        /// <summary>
        /// The code value user table (no object) is empty.
        /// </summary>
        public const int CodeValueUserTableNoObjectIsEmpty = 41031;

        /// <summary>
        /// The name value user table (no object) is empty.
        /// </summary>
        public const int NameValueUserTableNoObjectIsEmpty = 41032;

        /// <summary>
        /// The unknown error deleting BO.
        /// </summary>
        public const int UnknownErrorDeletingBO = 41033;

        /// <summary>
        /// The SBO error deleting BO.
        /// </summary>
        public const int SboErrorDeletingBO = 41034;

        /// <summary>
        /// The no document number defined.
        /// </summary>
        public const int NoDocumentNumberDefined = 41035;

        /// <summary>
        /// The document number is not defined unique.
        /// </summary>
        public const int DocumentNumberIsNotDefinedUnique = 41036;

        /// <summary>
        /// The no SBO user defined object attribute on business object.
        /// </summary>
        public const int NoSboUserDefinedObjectAttributeOnBusinessObject = 41037;

        /// <summary>
        /// The key must be type integer.
        /// </summary>
        public const int KeyMustBeTypeInteger = 41038;

        /// <summary>
        /// The internal key SBO user connection not found.
        /// </summary>
        public const int InternalKeySboUserConnectionNotFound = 41039;

        /// <summary>
        /// The can not get internal key SBO user if connection not open.
        /// </summary>
        public const int CanNotGetInternalKeySboUserIfConnectionNotOpen = 41040;

        /// <summary>
        /// The unknown SBO data source value.
        /// </summary>
        public const int UnknownSboDataSourceValue = 41041;

        /// <summary>
        /// The business object changed by other user.
        /// </summary>
        public const int BusinessObjectChangedByOtherUser = 41042;

        /// <summary>
        /// The code value user table (master data) changed.
        /// </summary>
        public const int CodeValueUserTableMasterDataChanged = 41043;

        /// <summary>
        /// The code value user table (master data) already used.
        /// </summary>
        public const int CodeValueUserTableMasterDataAlreadyUsed = 41044;

        /// <summary>
        /// The code value user table (master data) is empty.
        /// </summary>
        public const int CodeValueUserTableMasterDataIsEmpty = 41045;

        /// <summary>
        /// The name value user table (master data) is empty.
        /// </summary>
        public const int NameValueUserTableMasterDataIsEmpty = 41046;

        /// <summary>
        /// The Fensanix lines attribute must be defined on a collection.
        /// </summary>
        public const int TordeniaLinesAttributeMustBeDefinedOnACollection = 41047;

        /// <summary>
        /// The no SBO table definition attribute on business object.
        /// </summary>
        public const int NoSboTableDefinitionAttributeOnBusinessObject = 41048;

        /// <summary>
        /// The table is no SBO user table.
        /// </summary>
        public const int IsNoSboUserTable = 4149;

        /// <summary>
        /// The has no table description.
        /// </summary>
        public const int HasNoTableDescription = 41050;

        /// <summary>
        /// The db version number not supported.
        /// </summary>
        public const int DbVersionNumberNotSupported = 41051;

        /// <summary>
        /// The branch version number not supported.
        /// </summary>
        public const int BranchVersionNumberNotSupported = 41052;

        /// <summary>
        /// The wrong user table type for UDO.
        /// </summary>
        public const int WrongUserTableTypeForUdo = 41053;

        /// <summary>
        /// The company already set on SBO connection.
        /// </summary>
        public const int CompanyAlreadySetOnSboConnection = 41054;

        /// <summary>
        /// The TORDENIA business object has no identity column as primary key.
        /// </summary>
        public const int FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey = 41055;

        /// <summary>
        /// The more then on primary key found.
        /// </summary>
        public const int MoreThenOnePrimaryKeyFound = 41056;

        /// <summary>
        /// The TordeniaBatchNumbers cannot be edited after save
        /// </summary>
        public const int BatchNumbersCanNotBeEditAfterSave = 41117;

        /// <summary>
        /// The Fensanix document has no lines.
        /// </summary>
        public const int TordeniaDocumentHasNoLines = 41057;

        /// <summary>
        /// The no primary key found.
        /// </summary>
        public const int NoPrimaryKeyFound = 41058;

        /// <summary>
        /// The no parent link found.
        /// </summary>
        public const int NoParentLinkFound = 41059;

        /// <summary>
        /// The more then one parent link found.
        /// </summary>
        public const int MoreThenOneParentLinkFound = 41060;

        /// <summary>
        /// The error when executing transaction notification.
        /// </summary>
        public const int ErrorWhenExecutingTransactionNotification = 41061;

        /// <summary>
        /// The no record set returned when executing transaction notification.
        /// </summary>
        public const int NoRecordSetReturnedWhenExecutingTransactionNotification = 41062;

        /// <summary>
        /// The no object type defined on business object.
        /// </summary>
        public const int NoObjectTypeDefinedOnBusinessObject = 41063;

        /// <summary>
        /// The unsupported type as primary key.
        /// </summary>
        public const int UnsupportedTypeAsPrimaryKey = 41064;


        /// <summary>
        /// The base entry is not filled in.
        /// </summary>
        public const int BaseEntryNotFilledIn = 41065;

        /// <summary>
        /// Can not delete consumed line.
        /// </summary>
        public const int CanNotDeleteConsumedLine = 41066;

        /// <summary>
        /// Can not update line if no version column is present in table.
        /// </summary>
        public const int CanNotUpdateLineIfNoVersionColumn = 41067;

        /// <summary>
        /// Key for localization is not filled.
        /// </summary>
        public const int LocalizationKeyNotFilledIn = 41068;

        /// <summary>
        /// Localization property's key and/or language code is null.
        /// </summary>
        public const int LocalizationPropertyCanNotBeNull = 41069;

        /// <summary>
        /// Localization key already exists.
        /// </summary>
        public const int LocalizationKeyAlreadyExists = 41070;

        /// <summary>
        /// Application type not found.
        /// </summary>
        public const int ApplicationTypeNotFound = 41071;

        /// <summary>
        /// Application type code is not filled in.
        /// </summary>
        public const int ApplicationTypeCodeIsNotFilledIn = 41072;

        /// <summary>
        /// Property has no localization values.
        /// </summary>
        public const int LocalizationPropertyHasNoLocalizationValues = 41073;

        /// <summary>
        /// Localization key has no properties.
        /// </summary>
        public const int LocalizationKeyHasNoLocalizationProperties = 41074;

        /// <summary>
        /// Language not found for code.
        /// </summary>
        public const int LanguageNotFoundWithCode = 41075;

        /// <summary>
        /// Extension not found for code.
        /// </summary>
        public const int ExtensionNotFoundWithCode = 41076;

        /// <summary>
        /// Interface type not filled in.
        /// </summary>
        public const int InterfaceTypeNotFilledIn = 41077;

        /// <summary>
        /// Extension type not filled in.
        /// </summary>
        public const int ExtensionTypeNotFilledIn = 41078;

        /// <summary>
        /// Extension type not found for code.
        /// </summary>
        public const int ExtensionTypeNotFoundWithCode = 41079;

        /// <summary>
        /// The error deleting bo.
        /// </summary>
        public const int ErrorDeletingBO = 41080;

        /// <summary>
        /// Item couldn't be found with the given conditions.
        /// </summary>
        public const int ItemNotFound = 41081;

        /// <summary>
        /// The invalid username or password.
        /// </summary>
        public const int InvalidUsernameOrPassword = 41082;

        /// <summary>
        /// The sbo parameter already added to command.
        /// </summary>
        public const int SboParameterAlreadyAddedToCommand = 41083;

        /// <summary>
        /// The db version incorrect.
        /// </summary>
        public const int DbVersionIncorrect = 41084;

        /// <summary>
        /// The can not get sbo user name if connection not open.
        /// </summary>
        public const int CanNotGetSboUserNameIfConnectionNotOpen = 41085;

        /// <summary>
        /// The user has no authorization.
        /// </summary>
        public const int UserHasNoAuthorization = 41086;

        /// <summary>
        /// The business object does not has one primary key.
        /// </summary>
        public const int BusinessObjectDoesNotHasOnePrimaryKey = 41087;

        /// <summary>
        /// The transaction must be started.
        /// </summary>
        public const int TransactionMustBeStarted = 41088;

        /// <summary>
        /// The table name is not filled in.
        /// </summary>
        public const int TableNameNotFilledIn = 41089;

        /// <summary>
        /// The column name is not filled in.
        /// </summary>
        public const int ColumnNameNotFilledIn = 41090;

        /// <summary>
        /// The already history config for that table name.
        /// </summary>
        public const int AlreadyHistoryConfigForTableName = 41091;

        /// <summary>
        /// The already history config for that column name.
        /// </summary>
        public const int AlreadyHistoryConfigLineForColumnName = 41092;

        /// <summary>
        /// The SAP license server initializing error.
        /// </summary>
        public const int SAPLicenseServerInitializing = 41093;

        /// <summary>
        /// The connection SAP license server fail.
        /// </summary>
        public const int ConnectionSAPLicenseServerFailed = 41094;
        /// <summary>
        /// The open quantity is lower than 0.
        /// </summary>
        public const int OpenQuantityOnDocLineLowerThanZero = 41095;

        /// <summary>
        /// The SAP database does not exist.
        /// </summary>
        public const int SAPDatabaseDoesNotExist = 41096;

        /// <summary>
        /// External database name is missing in connection string.
        /// </summary>
        public const int ExternalDatabaseMissingInConnectionString = 41097;

        /// <summary>
        /// User table type cannot be changed.
        /// </summary>
        public const int UserTableTypeCanNotBeChanged = 41098;

        /// <summary>
        /// The quanity per uom is 0.
        /// </summary>
        public const int QuantityPerUomIsZero = 41099;

        /// <summary>
        /// The open quantity in uom2 is lower than 0.
        /// </summary>
        public const int OpenQuantityUom2OnDocLineLowerThanZero = 41100;

        /// <summary>
        /// Failure when removing udo columns
        /// </summary>
        public const int UnknownFailureRemovingUdoColumns = 41101;

        /// <summary>
        /// StartTransactionId different from EndTransactionId
        /// </summary>
        public const int StartTransactionIdDifferentFromEndTransactionId = 41102;

        /// <summary>
        /// Requested database connection type not available
        /// </summary>
        public const int RequestedDbConnectionTypeNotAvailable = 41103;

        /// <summary>
        /// Unknown convertor SBO type.
        /// </summary>
        public const int ConvertorWithSboCodeNotFound = 41104;

        /// <summary>
        /// The convertor type could not be created.
        /// </summary>
        public const int ConvertorTypeCouldNotBeCreated = 41105;

        /// <summary>
        /// Parameter value missing for an extension
        /// </summary>
        public const int ParameterValueMissingForExtension = 41106;

        /// <summary>
        /// The SAP GeneralService returned an error
        /// </summary>
        public const int GeneralSAPError = 41107;

        /// <summary>
        /// The SAP's general parameter code not found for parameter value
        /// </summary>
        public const int GeneralParameterCodeNotFoundForParameterValue = 41108;
        /// <summary>
        /// The business object's invoices count is internal differnt from external.
        /// </summary>
        public const int PaymentInvoicesInternalDifferentExternal = 41109;
        /// <summary>
        /// The business object's checks count is internal differnt from external.
        /// </summary>
        public const int PaymentChecksInternalDifferentExternal = 41110;
        /// <summary>
        /// The SBO error closing BO.
        /// </summary>
        public const int SboErrorClosingBO = 41111;

        /// <summary>
        /// The unknown error closing BO.
        /// </summary>
        public const int UnknownErrorClosingBO = 41112;

        /// <summary>
        /// The software version is not identical with db version,
        /// </summary>
        public const int SoftwareVersionIncorrect = 41113;

        /// <summary>
        /// You cannot update Move order from warehouse automation location
        /// </summary>
        public const int CannotUpdateMoveOrderFromWarehouseAutomationLocation = 41114;

        /// <summary>
        /// The unit of measure is not found.
        /// </summary>
        public const int UomNotFound = 41115;

        /// <summary>
        /// The direct connection does not work.
        /// </summary>
        public const int DirectConnectionDoesnotWork = 41116;
    }
}

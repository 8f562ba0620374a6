using System;
using System.Collections;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Class containing the errors of the Data Module Sbo DLL
    /// </summary>
   public static class FensanixErrors
    {
        /// <summary>
        /// An error occurred during connection with the SBO
        /// </summary>
        public static FensanixError SboConnectingError(ILog log, string serverName, string companyName, int errorCode, string errorDescription)
        {
            // The server and company arguments are passed company first, so {0} is the company and
            // {1} the server, the reverse of the parameter order.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboConnectingError, "Error when connecting to company '{0}' on server '{1}' of Sap Business One. The SBO error code is '{2}' and the description '{3}'", companyName, serverName, errorCode, errorDescription);
        }

        /// <summary>
        /// Connection already enlisted to an other transaction
        /// </summary>
        public static FensanixError ConnectionAlreadyEnlistedToOtherTransaction(ILog  log, string transactionLocalIdentifier, string baseTransactionIdentifier)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConnectionAlreadyEnlistedToOtherTransaction, "The connection is already enlisted to an other transaction with local identifier '{0}'. The base identification of the transaction is '{1}'!", transactionLocalIdentifier, baseTransactionIdentifier);
        }

        /// <summary>
        /// Connection string not correct
        /// </summary>
        public static FensanixError ConnectionStringError(ILog log, string connectionString)
        {
            // The connection string that failed is logged in full as {0}, followed by a literal
            // template of the expected keys.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConnectionStringError, "There is an error in the connection string '{0}'. The format of the connection string is: ServerType=MSSQL;Server=server;CompanyDB=companyDB;UseTrusted=false;DbUserName=DBUser;DbPassword=DBPassword;UserName=UserName;Password=Password;Pooling=true;MinPoolSize=0;MaxPoolSize=50", connectionString);
        }

        /// <summary>
        /// A not supported parameter is in the connection string.
        /// </summary>
        public static FensanixError NotSupportedParameterInConnectionString(ILog log, string connectionString, string notSupportedParameter)
        {
            // {1} is the unsupported parameter and {0} the full connection string, so the text
            // names the parameter before the string.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NotSupportedParameterInConnectionString, "There is a parameter '{1}' in the connection string '{0}' that is not supported!", connectionString, notSupportedParameter);
        }

        /// <summary>
        /// Error when parsing a connection string
        /// </summary>
        public static FensanixError ErrorWhenParsingConnectionString(ILog log, string connectionString, string keyName, string value, Exception exception)
        {
            // The arguments are passed key, value, connection string, so {0} is keyName and {2}
            // the connection string, unlike the parameter order. The whole exception is formatted
            // into {3}, not only its message.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorWhenParsingConnectionString, "There was an error when parsing the key '{0}' with value '{1}' of the connection string '{2}'. The error is {3}. ", keyName, value, connectionString, exception);
        }

        /// <summary>
        /// The maximum number of connections in the collection is reached.
        /// </summary>
        internal static FensanixError MaximumNumberOfConnectionsReachedInCollection(ILog log, int maximumNumberOfConnections, SboConnectionString connectionString)
        {
            // Placeholder {1} appears before {0} in the text. With 50 and a string S, the message
            // reads "...for the connection string 'S'. The maximum number of connections is 50."
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.MaximumNumberOfConnectionsReachedInCollection, "The maximum number of connections in the collection is reached for the connection string '{1}'. The maximum number of connections is {0}.", maximumNumberOfConnections, connectionString);
        }

        /// <summary>
        /// The SboServerType could not be mapped to an enum.
        /// </summary>
        public static FensanixError UnknownSboServerType(ILog log, string sboServerType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownSboServerType, "The SBO server type '{0}' can not be converted to a known enumeration!", sboServerType);
        }

        /// <summary>
        /// Unknown error 
        /// </summary>
        public static FensanixError UnknownErrorWhenConnecting(ILog log, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorWhenConnecting, "Unknown error '{0}' when connection to SAP Business One.", exception);
        }
        /// <summary>
        /// Unknown error getting BO from SBO
        /// </summary>
        public static FensanixError UnknownErrorGettingBO(ILog log, string businessObjectType, string boKey, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorGettingBO, "Unknown error when getting BO '{0}' using key '{1}' in SBO. The exception '{2}'", businessObjectType, boKey, exception);
        }
        /// <summary>
        /// Error when updating a BO in SBO
        /// </summary>
        public static FensanixError SboErrorUpdatingBO(ILog log, string businessObjectType, string boKey, int errorCode, string errorDescription)
        {
            // boKey is passed last and shown through {3}, so the key is printed first although it
            // is the fourth argument. For example, type "Orders", code 5 and key "12" give "...key
            // '12' of type 'Orders'...code '5'...".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboErrorUpdatingBO, "SBO error when updating BO with key '{3}' of type '{0}' in SBO with error code '{1}' and description '{2}'", businessObjectType, errorCode, errorDescription, boKey);
        }

        /// <summary>
        /// There where some unknown errors that occurred updating business object
        /// </summary>
        public static FensanixError ErrorUpdatingBO(ILog log, string businessObjectType, string boKey, System.Collections.Generic.ICollection<FensanixError> errors)
        {
            // The errors collection is passed ahead of the format arguments, so {0} and {1} refer
            // to businessObjectType and boKey, not to the collection.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorUpdatingBO, "Error when updating BO with key '{1}' of type '{0}' in SBO.", errors, businessObjectType, boKey);
        }

        /// <summary>
        /// There where an other unknown error that occurred updating business object
        /// </summary>
        public static FensanixError UnknownErrorUpdatingBO(ILog log, string businessObjectType, string boKey, Exception exception)
        {
            // The exception is argument {1} and boKey is {2}. Keep this order if the wording
            // changes, or the key and the exception text swap places.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorUpdatingBO, "Unknown error when updating BO with key '{2}' of type '{0}' in SBO with exception '{1}'", businessObjectType, exception, boKey);
        }

        /// <summary>
        /// Error when adding a BO in SBO
        /// </summary>
        public static FensanixError SboErrorAddingBO(ILog log, string businessObjectType, string boKey, int errorCode, string errorDescription)
        {
            // Same argument layout as the update variant. boKey is last and appears through {3}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboErrorAddingBO, "SBO error when adding BO with key '{3}' of type '{0}' in SBO with error code '{1}' and description '{2}'", businessObjectType, errorCode, errorDescription, boKey);
        }

        /// <summary>
        /// There where some unknown errors that occurred during adding business object
        /// </summary>
        public static FensanixError ErrorAddingBO(ILog log, string businessObjectType, string boKey, Collection<FensanixError> errors)
        {
            // The collection comes before the format arguments. Here {0} is boKey and {1} the
            // type, the opposite of ErrorUpdatingBO.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorAddingBO, "Errors when adding BO with key '{0}' of type '{1}' to SBO.", errors, boKey, businessObjectType);
        }

        /// <summary>
        /// Unknown error during adding of a business object
        /// </summary>
        public static FensanixError UnknownErrorAddingBO(ILog log, string businessObjectType, string boKey, Exception exception)
        {
            // Only exception.Message goes into the text, so a null exception throws a
            // NullReferenceException here before any error is created.
            return Fensanix.Foundation.FensanixErrors.CreateError(log,FensanixErrorCodes.UnknownErrorAddingBO, "Unknown error when adding BO with key '{0}' of type '{1}' in SBO with exception message '{2}'.", boKey, businessObjectType, exception.Message);
        }
        /// <summary>
        /// Unknown error getting new BO from SBO
        /// </summary>
        public static FensanixError UnknownErrorGettingNewBO(ILog log, string businessObjectType, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorGettingNewBO, "Unknown error when getting new BO '{0}' in SBO. The exception is '{1}'", businessObjectType, exception);
        }
        /// <summary>
        /// There are more BO's found in the SBO while there should only exist and be one BO
        /// </summary>
        public static FensanixError MoreThanOneBusinessObjectFound(ILog log, string businessObjectType, int numberOfBusinessObjectsFound)
        {
            // {1} is the count and {0} the type, so with type "Items" and 3 the text reads "There
            // are 3 business objects found of type 'Items'".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.MoreThanOneBusinessObjectFound, "There are {1} business objects found of type '{0}' in SBO. Normally maximum 1 business object could be found.", businessObjectType, numberOfBusinessObjectsFound);
        }
        /// <summary>
        /// Error getting a BO using a recordset
        /// </summary>
        public static FensanixError ErrorGettingBOUsingRecordset(ILog log, string query, Exception exception)
        {
            // The full exception object is formatted, so {1} shows whatever its ToString returns,
            // including the stack trace for standard exceptions.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorGettingBOUsingRecordset, "Query for the SBO Internal Key: {0} has thrown the following exception {1}.", query, exception);
        }

        /// <summary>
        /// Error inserting BO using recordset.
        /// </summary>
        public static FensanixError ErrorInsertingBOUsingRecordset(ILog log, string update, Exception exception)
        {
            // exception.Message is dereferenced, so a null exception fails inside this factory
            // instead of producing an error.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorInsertingBOUsingRecordset, "Error when inserting recordset '{0}' in SBO with exception message '{1}'", update, exception.Message);
        }
        /// <summary>
        /// Error updating BO Using Recordset.
        /// </summary>
        public static FensanixError ErrorUpdatingBOUsingRecordset(ILog log, string update, Exception exception)
        {
            // As with the insert variant, only the message of the exception is formatted, and a
            // null exception throws here.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorUpdatingBOUsingRecordset, "Error when updating recordset '{0}' in SBO with exception message '{1}'", update, exception.Message);
        }

        /// <summary>
        /// Got exception while executing query for generating empty recordsets.
        /// </summary>
        public static FensanixError ErrorGettingEmptyRecordset(ILog log, string tableName, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorGettingEmptyRecordset, "Query for an empty recordset of table {0} resulted in the following exception {1}.", tableName, exception);
        }

        /// <summary>
        /// An error occurred when running a recordset query.
        /// </summary>
        public static FensanixError ErrorGettingRecordset(ILog log, string query, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorGettingRecordset, "Error when running recordSet query '{0}'. Thrown the following exception {1}.", query, exception);
        }

        /// <summary>
        /// Number of BP bank accounts is different between fensanix and sbo.
        /// </summary>
        public static FensanixError BankAccountsCountInternalDifferentExternal(ILog log, string businessObjectType, string cardCode, int fensanixNumberOfBankAccounts, int sboNumberOfBankAccounts)
        {
            // The cardCode argument fills the slot labelled "document with number" ({2}), and the
            // type fills {3}. The two counts come first as {0} and {1}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BankAccountsCountInternalDifferentExternal, "The number of BP Bank Accounts is different between the fensanix document object ({0}) and the SBO document object({1}) for the document with number '{2}' of type '{3}'. It is not allowed to remove BP bank accounts or maybe a new BP bank account was not added to the collection.", fensanixNumberOfBankAccounts, sboNumberOfBankAccounts, cardCode, businessObjectType);
        }

        /// <summary>
        /// Number of contact employees is different between fensanix and sbo.
        /// </summary>
        public static FensanixError ContactEmployeesCountInternalDifferentExternal(ILog log, string businessObjectType, string cardCode, int fensanixNumberOfContactEmployees, int sboNumberOfContactEmployees)
        {
            // The same layout as the bank account message: counts as {0} and {1}, cardCode as {2},
            // type as {3}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ContactEmployeesCountInternalDifferentExternal, "The number of contact employees is different between the fensanix document object ({0}) and the SBO document object({1}) for the document with number '{2}' of type '{3}'. It is not allowed to remove contact employees or maybe a new contact employee was not added to the collection.", fensanixNumberOfContactEmployees, sboNumberOfContactEmployees, cardCode, businessObjectType);
        }

        /// <summary>
        /// Error running a query on the database.
        /// </summary>
        public static FensanixError ErrorRunningRecordsetQuery(ILog log, string query, Exception exception)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorRunningRecordsetQuery, "There was an error when executing the query '{0}'. The error was '{1}'.", query, exception);
        }

        /// <summary>
        /// More the 1 business object found by the query.
        /// </summary>
        public static FensanixError MoreThanOneBusinessObjectFoundByQuery(ILog log, string query, int numberOfObjectsFound)
        {
            // {0} is the query and {1} the number of objects returned. Exactly one object is
            // expected.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.MoreThanOneBusinessObjectFoundByQuery, "The query '{0}' for getting a business object has return '{1}' business objects while only 1 was expected.", query, numberOfObjectsFound);
        }
        /// <summary>
        /// There are no records in the recordset
        /// </summary>
        public static FensanixError NoRecordsInRecordset(ILog log, string parameterName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoRecordsInRecordset, "There are no records in the recordset('{0}')", parameterName);
        }
        /// <summary>
        /// There is only expected 1 record in the recordset
        /// </summary>
        public static FensanixError NumberOfRecordsInRecordsetIsNotOne(ILog log, string parameterName)
        {
            // Covers both zero records and more than one record, since only exactly one is
            // accepted.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NumberOfRecordsInRecordsetIsNotOne, "The number of records in the recordset('{0}') is not one.", parameterName);
        }

        /// <summary>
        /// Error when deleting BO from SBO
        /// </summary>
        public static FensanixError ErrorDeletingBOUsingRecordset(ILog log, string delete, Exception exception)
        {
            // The whole exception object, not only its message, is formatted into {1}, although
            // the text says "exception message".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorDeletingBOUsingRecordset, "Error when deleting recordset '{0}' in SBO with exception message '{1}'", delete, exception);
        }
        /// <summary>
        /// CodeValue of a UDO may not be changed
        /// </summary>
        public static FensanixError CodeValueUserTableNoObjectChanged(ILog log, string businessObjectType, string oldCode, string newCode)
        {
            // The code change is shown as "old->new". For example, "A1" to "B2" on type "X" gives
            // "('A1->B2') of business object 'X'".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableNoObjectChanged, "It is not allowed to change the code value('{1}->{2}') of business object '{0}'.", businessObjectType, oldCode, newCode);
        }
        /// <summary>
        /// The code value is used for an other UDO there may not be any duplicate code values
        /// </summary>
        public static FensanixError CodeValueUserTableNoObjectAlreadyUsed(ILog log, string businessObjectType, string code)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableNoObjectAlreadyUsed, "The code '{1}' is already used for business object '{0}'. The code must be unique.", businessObjectType, code);
        }
        /// <summary>
        /// The code has no value
        /// </summary>
        public static FensanixError CodeValueUserTableNoObjectIsEmpty(ILog log, string businessObjectType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableNoObjectIsEmpty, "The code field is empty or null for the new business object '{0}'.", businessObjectType);
        }
        /// <summary>
        /// The name has no value
        /// </summary>
        public static FensanixError NameValueUserTableNoObjectIsEmpty(ILog log, string businessObjectType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NameValueUserTableNoObjectIsEmpty, "The name field is empty or null for the new business object '{0}'.", businessObjectType);
        }
        /// <summary>
        /// Unknown error deleting BO from SBO
        /// </summary>
        public static FensanixError UnknownErrorDeletingBO(ILog log, string businessObjectType, string boKey, Exception exception)
        {
            // The whole exception is formatted into {2}, although the text speaks of a message.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorDeletingBO, "Unknown error when deleting BO '{0}' using key '{1}' in SBO. The exception message is '{2}'", businessObjectType, boKey, exception);
        }
        /// <summary>
        /// Error when deleting a BO in SBO
        /// </summary>
        public static FensanixError SboErrorDeletingBO(ILog log, string businessObjectType, string boKey, int errorCode, string errorDescription)
        {
            // boKey is passed last and rendered through {3}, ahead of the error code in the text.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboErrorDeletingBO, "SBO error when deleting BO with key '{3}' of type '{0}' in SBO with error code '{1}' and description '{2}'", businessObjectType, errorCode, errorDescription, boKey);
        }
        /// <summary>
        /// no internal key number found for the user defined object.
        /// </summary>
        public static FensanixError NoDocumentNumberDefined(ILog log, string objectCode, string docSubType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoDocumentNumberDefined, "No document number defined for the user defined object with code '{0}' and document sub type '{1}'", objectCode, docSubType);
        }
        /// <summary>
        /// should only be 1 internal key number found for the user defined object.
        /// </summary>
        public static FensanixError DocumentNumberIsNotDefinedUnique(ILog log, string objectCode, string docSubType, int documentNumbersFound)
        {
            // The count is the first argument, so {0} is the number found and {1}, {2} the object
            // code and sub type.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.DocumentNumberIsNotDefinedUnique, "There are {0} document numbers found for the user defined object '{1}' with document sub type '{2}'.", documentNumbersFound, objectCode, docSubType);
        }
        /// <summary>
        /// Error when an user defined object attribute is missing.
        /// </summary>
        public static FensanixError NoSboUserDefinedObjectAttributeOnBusinessObject(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoSboUserDefinedObjectAttributeOnBusinessObject, "There is no SboUserDefinedObjectAttribute defined on the business object of type '{0}'.", boType);
        }
        /// <summary>
        /// key must be of type integer
        /// </summary>
        public static FensanixError KeyMustBeTypeInteger(ILog log, string boType, object key)
        {
            // The key's runtime type is worked out here. A null key prints "null" for the type
            // instead of throwing, and otherwise the full type name, such as "System.String", is
            // used.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.KeyMustBeTypeInteger, "The key '{1}' of the business object of type '{0}' must be of the type integer. The type of the key is '{2}'", boType, key, key == null ? "null" : key.GetType().ToString());
        }

        /// <summary>
        /// Internal key of SBO user not found.
        /// </summary>
        public static FensanixError InternalKeySboUserConnectionNotFound(ILog log, string userCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InternalKeySboUserConnectionNotFound, "The internal key of the SBO user with code '{0}' could not be found.", userCode);
        }

        /// <summary>
        /// Can not get the internal key of the SBO user if the connection is closed. Always open the connection first.
        /// </summary>
        public static FensanixError CanNotGetInternalKeySboUserIfConnectionNotOpen(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CanNotGetInternalKeySboUserIfConnectionNotOpen, "Can not get the internal key of the SBO user if the connection is not open.");
        }

        /// <summary>
        /// Sbo data source value not known.
        /// </summary>
        public static FensanixError UnknownSboDataSourceValue(ILog log, string sboDataSourceValue)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownSboDataSourceValue, "The value '{0}' of the DataSource is not known by the system.", sboDataSourceValue);
        }

        /// <summary>
        /// Business object has been changed by an other user while trying to update it
        /// </summary>
        public static FensanixError BusinessObjectChangedByOtherUser(ILog log, string boType, string key)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BusinessObjectChangedByOtherUser, "The business object of type '{0}' with code '{1}' was changed by an other user.", boType, key);
        }

        /// <summary>
        /// CodeValue of a UDO may not be changed
        /// </summary>
        public static FensanixError CodeValueUserTableMasterDataChanged(ILog log, string businessObjectType, string oldCode, string newCode)
        {
            // Same text as CodeValueUserTableNoObjectChanged, but a separate error number (41043)
            // for master data tables. Callers tell the two cases apart by the number, not the
            // wording.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableMasterDataChanged, "It is not allowed to change the code value('{1}->{2}') of business object '{0}'.", businessObjectType, oldCode, newCode);
        }
        /// <summary>
        /// The code value is used for an other UDO there may not be any duplicate code values
        /// </summary>
        public static FensanixError CodeValueUserTableMasterDataAlreadyUsed(ILog log, string businessObjectType, string code)
        {
            // Text identical to the no-object variant. Only the number 41044 marks it as the
            // master data case.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableMasterDataAlreadyUsed, "The code '{1}' is already used for business object '{0}'. The code must be unique.", businessObjectType, code);
        }
        /// <summary>
        /// The code has no value
        /// </summary>
        public static FensanixError CodeValueUserTableMasterDataIsEmpty(ILog log, string businessObjectType)
        {
            // Paired with 41031. The wording is shared and only the number differs.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CodeValueUserTableMasterDataIsEmpty, "The code field is empty or null for the new business object '{0}'.", businessObjectType);
        }
        /// <summary>
        /// The name has no value
        /// </summary>
        public static FensanixError NameValueUserTableMasterDataIsEmpty(ILog log, string businessObjectType)
        {
            // Paired with 41032. The wording is shared and only the number differs.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NameValueUserTableMasterDataIsEmpty, "The name field is empty or null for the new business object '{0}'.", businessObjectType);
        }

        /// <summary>
        /// TORDENIA lines attribute not on a collection error.
        /// </summary>
        public static FensanixError TordeniaLinesAttributeMustBeDefinedOnACollection(ILog log, string propertyType)
        {
            // The rule in the text: TordeniaLinesAttribute is accepted only on a
            // CollectionWithDispose<T> property, and propertyType names the type that was found
            // instead.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.TordeniaLinesAttributeMustBeDefinedOnACollection, "The attribute TordeniaLinesAttribute can only be put on a CollectionWithDispose<T> property. The property can not have the type '{0}'.", propertyType);
        }

        /// <summary>
        /// The SboTableDefinitionAttribute attribute is missing on business object type.
        /// </summary>
        public static FensanixError NoSboTableDefinitionAttributeOnBusinessObject(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoSboTableDefinitionAttributeOnBusinessObject, "There is no SboTableDefinitionAttribute defined on the business object of type '{0}'.", boType);
        }

        /// <summary>
        /// The business object with table name is not a user table
        /// </summary>
        public static FensanixError IsNoSboUserTable(ILog log, string tableName)
        {
            // Carries the number 4149 as written, which is outside the 41xxx sequence used by the
            // other errors.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.IsNoSboUserTable, "The business object with table name '{0}' is no SBO user table. To be a user table the property IsSboUserTable must be set in the attribute SboTableDefinitionAttribute of the type.", tableName);
        }
        /// <summary>
        /// Raised for a user table whose table description is empty, since the description is
        /// mandatory for user tables.
        /// </summary>
        public static FensanixError HasNoTableDescription(ILog log, string tableName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.HasNoTableDescription, "The business object with table name  '{0}' of a user table has no table description. This is a mandatory field for a user table.", tableName);
        }
        /// <summary>
        /// The database version number is not supported by the running software.
        /// </summary>
        public static FensanixError DbVersionNumberNotSupported(ILog log, int dbVersionNumber)
        {
            // dbVersionNumber is an int and is shown as is, with no version formatting.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.DbVersionNumberNotSupported, "The database version number '{0}' is not supported by the system.", dbVersionNumber);
        }
        /// <summary>
        /// The database version number is not supported by the running software.
        /// </summary>
        public static FensanixError BranchVersionNumberNotSupported(ILog log, int branchVersionNumber)
        {
            // Carries 41051, the same number as DbVersionNumberNotSupported. Only the text says
            // whether the database or the branch version was rejected.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 41051, "The branch version number '{0}' is not supported by the system.", branchVersionNumber);
        }

        /// <summary>
        /// The user defined object is not of a correct table type.
        /// </summary>
        public static FensanixError WrongUserTableTypeForUdo(ILog log, SboUserTableType wrongUserTableType)
        {
            // Only Master data and Document table types are valid for a UDO. wrongUserTableType is
            // formatted by its enum name.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.WrongUserTableTypeForUdo, "The user defined object is of a wrong table type '{0}'. The type should be Master data or Document", wrongUserTableType);
        }

        /// <summary>
        /// The company is already set on the SBO connection.
        /// </summary>
        public static FensanixError CompanyAlreadySetOnSboConnection(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CompanyAlreadySetOnSboConnection, "The company is already set on the SBO connection.");
        }

        /// <summary>
        /// No identity column is found on the Fensanix business object.
        /// </summary>
        public static FensanixError FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.FensanixBusinessObjectHasNoIdentityColumnAsPrimaryKey, "The business object of type '{0}' has no identity column as primary key.", boType);
        }

        /// <summary>
        /// More then one key found for type.
        /// </summary>
        public static FensanixError MoreThenOnePrimaryKeyFound(ILog log, string businessObjectType, int numberOfBusinessObjectsFound)
        {
            // {1} is the count and {0} the type, so two keys on "Orders" read "There are 2 primary
            // keys found for type 'Orders'".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.MoreThenOnePrimaryKeyFound, "There are {1} primary keys found for type '{0}' in SBO. Only one is supported for this function.", businessObjectType, numberOfBusinessObjectsFound);
        }
        /// <summary>
        /// It is not allowed to edit the batch numbers after they are saved to the database.
        /// </summary>
        public static FensanixError BatchNumbersCanNotBeEditAfterSave(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BatchNumbersCanNotBeEditAfterSave, "Batch numbers can not be edit after a save to database.");
        }

        /// <summary>
        /// A document contains no lines.
        /// </summary>
        public static FensanixError TordeniaDocumentHasNoLines(ILog log, int? docEntry)
        {
            // docEntry is nullable. A null entry is formatted as an empty string, giving "entry
            // ''".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.TordeniaDocumentHasNoLines, "The document with entry '{0}' has no lines. A document must have at least one line.", docEntry);
        }

        /// <summary>
        /// The business object has no primary key columns specified.
        /// </summary>
        public static FensanixError NoPrimaryKeyFound(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoPrimaryKeyFound, "No primary key columns are found on the business object of type '{0}'. A Fensanix business object must have a column defined as primary key.", boType);
        }
        /// <summary>
        /// The business object has no parent link property specified.
        /// </summary>
        public static FensanixError NoParentLinkFound(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoParentLinkFound, "No parent link property is found on the business object of type '{0}'. A Fensanix business object line must have a parent link property.", boType);
        }
        /// <summary>
        /// More the 1 parent link property found.
        /// </summary>
        public static FensanixError MoreThenOneParentLinkFound(ILog log, string businessObjectType, int numberOfParentLinksFound)
        {
            // {1} is the count and {0} the type. Exactly one parent link is allowed on a line.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.MoreThenOneParentLinkFound, "There are {1} parent link properties found for type '{0}'. Only 1 parent link can be defined on a business object line.", businessObjectType, numberOfParentLinksFound);
        }
        /// <summary>
        /// An error occurred when executing a transaction notification: SP_xx: error
        /// </summary>
        public static FensanixError ErrorWhenExecutingTransactionNotification(ILog log, int errorNumber, string errorMessage)
        {
            // Builds a compact "SP_<number>: <message>" text. For example, 10 and "Locked" give
            // "SP_10: Locked".
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorWhenExecutingTransactionNotification, "SP_{0}: {1}", errorNumber, errorMessage);
        }
        /// <summary>
        /// An error occurred when getting the result from a transaction notification: SP_xx: error
        /// </summary>
        public static FensanixError NoRecordSetReturnedWhenExecutingTransactionNotification(ILog log)
        {
            // The expected result of SBO_SP_TransactionNotification is one recordset of two
            // fields: the error number first, then the error message. Any other shape is reported
            // here.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoRecordSetReturnedWhenExecutingTransactionNotification, "The returned recordset of SBO_SP_TransactionNotification is not in the correct format. The format should be 1 recordset with 2 fields. The first field the error number and the second field the error message.");
        }

        /// <summary>
        /// No object type defined on the business object
        /// </summary>
        public static FensanixError NoObjectTypeDefinedOnBusinessObject(ILog log, string boType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoObjectTypeDefinedOnBusinessObject, "There is no object type defined on the business object of type '{0}'", boType);
        }
        /// <summary>
        /// The type of the primary key could not be handled.
        /// </summary>
        public static FensanixError UnsupportedTypeAsPrimaryKey(ILog log, string typePrimaryKey)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnsupportedTypeAsPrimaryKey, "The type '{0}' is not supported as primary key.", typePrimaryKey);
        }

        /// <summary>
        /// The base entry is not filled in on a document line that has a base type.
        /// </summary>
        public static FensanixError BaseEntryNotFilledIn(ILog log, string docType, int docEntry, int docLineNum)
        {
            // The base entry is mandatory once a base type is filled in. All three identifiers are
            // non-nullable ints here.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BaseEntryNotFilledIn, "The base entry is not filled for document line of type '{0}' with docEntry '{1}' and lineNum '{2}'. This is mandatory if the base type if filled in.", docType, docEntry, docLineNum);
        }

        /// <summary>
        /// The quantity per UOM may not be zero
        /// </summary>
        public static FensanixError QuatityPerUomIsZero(ILog log, string docType, int docEntry, int docLineNum)
        {
            // Numbered 41099 although it sits between 41065 and 41066. Zero quantity per UOM is
            // the rejected value.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 41099, "The quantity per UOM may not be zero for document line of type '{0}' with docEntry '{1}' and lineNum '{2}'.", docType, docEntry, docLineNum);
        }

        /// <summary>
        /// Can not remove a line of a document. Line was already consumed.
        /// </summary>
        public static FensanixError CanNotDeleteConsumedLine(ILog log, int? docEntry, int? docLineNum)
        {
            // Nullable ints. A missing entry or line number appears as '' in the text.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CanNotDeleteConsumedLine, "Can not delete a document line with docEntry '{0}' and lineNum '{1}' were a quantity is already consumed.", docEntry, docLineNum);
        }

        /// <summary>
        /// A version column must be defined on a line to allow changes to the line.
        /// </summary>
        public static FensanixError CanNotUpdateLineIfNoVersionColumn(ILog log, string lineType)
        {
            // Updating a line requires a version column on the line type.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CanNotUpdateLineIfNoVersionColumn, "Can not update line of type '{0}' because the line has no version column.", lineType);
        }

        /// <summary>
        /// The localization key is not filled in.
        /// </summary>
        public static FensanixError LocalizationKeyNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LocalizationKeyNotFilledIn, "The localization key is not filled in.");
        }

        /// <summary>
        /// The value of the localization may not be null
        /// </summary>
        public static FensanixError LocalizationPropertyCanNotBeNull(ILog log, string localizationKey)
        {
            // NULL is rejected, but an empty string is an accepted localization value.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LocalizationPropertyCanNotBeNull, "The localization property of localization key '{0}' can not be NULL. An empty string is allowed.", localizationKey);
        }

        /// <summary>
        /// The localization key already exists for the key, escription and language code.
        /// </summary>
        public static FensanixError LocalizationKeyAlreadyExists(ILog log, string localizationkey, string applicationTypeCode)
        {
            // Uniqueness is checked on the combination of localization key and application type
            // code.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LocalizationKeyAlreadyExists, "The localization key with localizationKey '{0}' and applicationTypeCode '{1}' already exists in the system.", localizationkey, applicationTypeCode);
        }

        /// <summary>
        /// The application type could not be found.
        /// </summary>
        public static FensanixError ApplicationTypeNotFound(ILog log, string applicationTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ApplicationTypeNotFound, "The application type with code '{0}' could not be found.", applicationTypeCode);
        }

        /// <summary>
        /// The application type code is not filled in.
        /// </summary>
        public static FensanixError ApplicationTypeCodeIsNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ApplicationTypeCodeIsNotFilledIn, "The application type could is not filled in and is a mandatory field.");
        }

        /// <summary>
        /// The localization has no localization lines.
        /// </summary>
        public static FensanixError LocalizationPropertyHasNoLocalizationValues(ILog log, string localizationKey, string localizationProperty)
        {
            // Each localization property needs at least one value.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LocalizationPropertyHasNoLocalizationValues, "The localization key '{0}' and property '{1}' have no localization values. The property should have at least one value.", localizationKey, localizationProperty);
        }
        /// <summary>
        /// The localization has no localization lines.
        /// </summary>
        public static FensanixError LocalizationKeyHasNoLocalizationProperties(ILog log, string localizationKey)
        {
            // Each localization key needs at least one property.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LocalizationKeyHasNoLocalizationProperties, "The localization key '{0}' has no properties. At least one property should be defined for this localization key.", localizationKey);
        }
        /// <summary>
        /// The language could not be found in the system.
        /// </summary>
        public static FensanixError LanguageNotFoundWithCode(ILog log, int languageCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.LanguageNotFoundWithCode, "The language with code '{0}' could not be found!", languageCode);
        }
        /// <summary>
        /// The extension could not be found in the database.
        /// </summary>
        public static FensanixError ExtensionNotFoundWithCode(ILog log, string extensionCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ExtensionNotFoundWithCode, "The extension with code '{0}' could not be found!", extensionCode);
        }
        /// <summary>
        /// The interface type is not filled in
        /// </summary>
        public static FensanixError InterfaceTypeNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InterfaceTypeNotFilledIn, "The interface type is not filled in. This property must always be filled in.");
        }
        /// <summary>
        /// The extension type is not filled in
        /// </summary>
        public static FensanixError ExtensionTypeNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ExtensionTypeNotFilledIn, "The extension type is not filled in. This property must always be filled in.");
        }
        /// <summary>
        /// The extension type could not be found in the database.
        /// </summary>
        public static FensanixError ExtensionTypeNotFoundWithCode(ILog log, string extensionTypeCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ExtensionTypeNotFoundWithCode, "The extension type with code '{0}' could not be found!", extensionTypeCode);
        }
        /// <summary>
        /// There where some unknown errors that occurred during deleting business object
        /// </summary>
        public static FensanixError ErrorDeletingBO(ILog log, string businessObjectType, string boKey, Collection<FensanixError> errors)
        {
            // The errors collection precedes the format arguments. {0} is boKey and {1} the type.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ErrorDeletingBO, "Errors when deleting BO with key '{0}' of type '{1}' to SBO.", errors, boKey, businessObjectType);
        }
        /// <summary>
        /// The item could not be found in the system.
        /// </summary>
        public static FensanixError ItemNotFound(ILog log, string itemCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ItemNotFound, "The item with code '{0}' could not be found.", itemCode);
        }

        /// <summary>
        /// The username or password is invalid.
        /// </summary>
        public static FensanixError InvalidUsernameOrPassword(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InvalidUsernameOrPassword, "The username and/or password is invalid.");
        }

        /// <summary>
        /// The sbo parameter is already added to the command.
        /// </summary>
        public static FensanixError SboParameterAlreadyAddedToCommand(ILog log, string parameterName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboParameterAlreadyAddedToCommand, "The parameter with name '{0}' is already added to the command.", parameterName);
        }
        
        /// <summary>
        /// The database version is inncorrect.
        /// </summary>
        public static FensanixError DbVersionIncorrect(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.DbVersionIncorrect, "The database version is incorrect. Please update database by running UpdateDatabaseTool.");
        }
        /// <summary>
        /// Can not get the name of the SAP business one user if the connection is closed. Always open the connection first.
        /// </summary>
        public static FensanixError CanNotGetSboUserNameIfConnectionNotOpen(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CanNotGetSboUserNameIfConnectionNotOpen, "Can not get the Sap Business One user name if the connection is not open.");
        }
        /// <summary>
        /// The user has no authorization to for the permission
        /// </summary>
        public static FensanixError UserHasNoAuthorization(ILog log, string userName, string permissionID)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UserHasNoAuthorization, "The user '{0}' has no authorization to do this for permission with ID '{1}' .", userName, permissionID);
        }
        /// <summary>
        /// The business object type can only handle a primary key if it has 1 primary key.
        /// </summary>
        public static FensanixError BusinessObjectDoesNotHasOnePrimaryKey(ILog log, string businessObjectType)
        {
            // Raised for both a composite primary key and no primary key at all.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BusinessObjectDoesNotHasOnePrimaryKey, "The business object of type '{0}' does not have one primary key. It has a composite primary key or no primary key.", businessObjectType);
        }
        /// <summary>
        /// The transaction must be running to do an insert/update/delete on a business object
        /// </summary>
        public static FensanixError TransactionMustBeStarted(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.TransactionMustBeStarted, "When updating/inserting/deleting a business object then a transaction must be running. This is not the case.");
        }

        /// <summary>
        /// There is no table name specified. The table name can not be empty.
        /// </summary>
        public static FensanixError TableNameNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.TableNameNotFilledIn, "The table name property is not filled in. This is required field.");
        }

        /// <summary>
        /// There is no column name specified. The column name can not be empty.
        /// </summary>
        public static FensanixError ColumnNameNotFilledIn(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ColumnNameNotFilledIn, "The column name property is not filled in. This is required field.");
        }

        /// <summary>
        /// The history config is already there for a configured table. Duplicate table names can not exist on the table of history configuration.
        /// </summary>
        public static FensanixError AlreadyHistoryConfigForTableName(ILog log, string tableName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.AlreadyHistoryConfigForTableName, "There is already a history configuration object for table with name '{0}'", tableName);
        }

        /// <summary>
        /// An history config could already exist for the combination of table and column.
        /// </summary>
        public static FensanixError AlreadyHistoryConfigLineForColumnName(ILog log, string tableName, string columnName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.AlreadyHistoryConfigLineForColumnName, "There is already a history configuration line object for table with name '{0}' and column '{1}'", tableName, columnName);
        }

        /// <summary>
        /// SAP license sever is initializing.
        /// </summary>
        public static FensanixError SAPLicenseServerInitializing(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 41093, "SAP License server is initializing. Please wait one minute before reconnecting.");
        }
        /// <summary>
        /// Connection with SAP license sever failed.
        /// </summary>
        public static FensanixError ConnectionSAPLicenseServerFailed(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 41094, "The connection with SAP license server failed.");
        }

        /// <summary>
        /// Cannot change quantity on a doc-line when open quantity is lower than zero.
        /// </summary>
        public static FensanixError OpenQuantityOnDocLineLowerThanZero(ILog log, int? docEntry, int? docLineNum)
        {
            // Nullable entry and line number. A null prints as ''. The check is on open quantity
            // below zero.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.OpenQuantityOnDocLineLowerThanZero, "Cannot change quantity on a document line with docEntry '{0}' and lineNum '{1}' because open quantity is lower than zero.", docEntry, docLineNum);
        }
        /// <summary>
        /// Cannot connect in desiered database
        /// </summary>
        public static FensanixError SAPDatabaseDoesNotExist(ILog log, string databaseName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SAPDatabaseDoesNotExist, "The SAP database with name '{0}' does not exist.", databaseName);
        }

        /// <summary>
        /// The extra database is missing in the connection string.
        /// </summary>
        public static FensanixError ExternalDatabaseMissingInConnectionString(ILog log, string connectionString)
        {
            // The text refers to the key as "ExtraDb=", which is absent from the connection string
            // in {0}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ExternalDatabaseMissingInConnectionString, "The ExtraDb= is missing in the connection string '{0}'", connectionString);
        }

        /// <summary>
        /// Can not change the SBO user table type.
        /// </summary>
        public static FensanixError UserTableTypeCanNotBeChanged(ILog log, string userTableName, SboUserTableType sourceType, SboUserTableType destType)
        {
            // Both table types are formatted by their enum names. A user table's type is fixed
            // once it is created.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UserTableTypeCanNotBeChanged, "The table type of table '{0}' can not be changed from '{1}' to '{2}'. A type of a user defined table can not be changed.", userTableName, sourceType, destType);
        }
        /// <summary>
        /// Cannot change quantity for uom2 on a doc-line when open quantity is lower than zero.
        /// </summary>
        public static FensanixError OpenQuantityUom2OnDocLineLowerThanZero(ILog log, int? docEntry, int? docLineNum)
        {
            // Same rule as 41095, but for the uom2 open quantity.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.OpenQuantityUom2OnDocLineLowerThanZero, "Cannot change quantity for uom2 on a document line with docEntry '{0}' and lineNum '{1}' because open quantity for uom2 is lower than zero.", docEntry, docLineNum);
        }

        /// <summary>
        /// Unknown error when deleting FormColumns or FindColumns from a user defined object
        /// </summary>
        public static FensanixError UnknownFailureRemovingUdoColumns(ILog log, string userDefinedObjectName, string tableName)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownFailureRemovingUdoColumns, "Unknown failure removing FormColumns or FindColumns from a user defined object '{0}' on table '{1}'.", userDefinedObjectName, tableName);
        }

        /// <summary>
        /// Transaction ID stored at start is different from I got when stopping my transaction. SAP Error.
        /// </summary>
        public static FensanixError StartTransactionIdDifferentFromEndTransactionId(ILog log, long startTransactionId, long endTransactionId)
        {
            // Both IDs are longs, so values above int.MaxValue print in full.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.StartTransactionIdDifferentFromEndTransactionId, "The transaction ID '{0}' when we started is different from the transaction ID '{1}' when we stopped. This is not possible. This is maybe because of a bug in SAP when a deadlock occurs.", startTransactionId, endTransactionId);
        }

        /// <summary>
        /// Requested DbConnection type is not available.
        /// </summary>
        public static FensanixError RequestedDbConnectionTypeNotAvailable(ILog log, string dbConnType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.RequestedDbConnectionTypeNotAvailable, "The request DbConnection type '{0}' is not available.", dbConnType);
        }

        /// <summary>
        /// The convertor could not be found in the system.
        /// </summary>
        public static FensanixError ConvertorWithSboCodeNotFound(ILog log, string convertorCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConvertorWithSboCodeNotFound, "The convertor with SAP Business One code '{0}' could not be found!", convertorCode);
        }

        /// <summary>
        /// The convertor type could not be created.
        /// </summary>
        public static FensanixError ConvertorTypeCouldNotBeCreated(ILog log, string convertorType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConvertorTypeCouldNotBeCreated, "The convertor of type '{0}' could not be created.", convertorType);
        }

        /// <summary>
        /// The parameter value of an extension is missing.
        /// </summary>
        public static FensanixError ParameterValueMissingForExtension(ILog log, string parameterCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ParameterValueMissingForExtension, "The parameter value for parameter '{0}' is missing.", parameterCode);
        }

        /// <summary>
        /// A general SAP error occurred.
        /// </summary>
        public static FensanixError GeneralSAPError(ILog log, string sapDescription)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.GeneralSAPError, "SAP error occured. SAP description: {0}", sapDescription);
        }

        /// <summary>
        /// The parameter code of an general parameter could not be found.
        /// </summary>
        public static FensanixError GeneralParameterCodeNotFoundForParameterValue(ILog log, string parameterCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.GeneralParameterCodeNotFoundForParameterValue, "The general parameter with code '{0}' for parametervalue cannot be found.", parameterCode);
        }
        /// <summary>
        /// Number of payment invoices is different between fensanix and sbo.
        /// </summary>
        public static FensanixError PaymentInvoicesInternalDifferentExternal(ILog log, string businessObjectType, int docEntry, int fensanixNumberOfInvoices, int sboNumberOfInvoices)
        {
            // docEntry fills {2} and the type {3}. The fensanix count is {0} and the SBO count is
            // {1}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.PaymentInvoicesInternalDifferentExternal, "The number of payment invoices is different between the fensanix document object ({0}) and the SBO document object({1}) for the document with number '{2}' of type '{3}'. It is not allowed to remove invoices or maybe a new invoice was not added to the collection.", fensanixNumberOfInvoices, sboNumberOfInvoices, docEntry, businessObjectType);
        }
        /// <summary>
        /// Number of payment checks is different between fensanix and sbo.
        /// </summary>
        public static FensanixError PaymentChecksInternalDifferentExternal(ILog log, string businessObjectType, int docEntry, int fensanixNumberOfChecks, int sboNumberOfChecks)
        {
            // Same layout as the payment invoice message. The trailing sentence speaks of
            // invoices, though the counts here are checks.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.PaymentChecksInternalDifferentExternal, "The number of payment checks is different between the fensanix document object ({0}) and the SBO document object({1}) for the document with number '{2}' of type '{3}'. It is not allowed to remove invoices or maybe a new invoice was not added to the collection.", fensanixNumberOfChecks, sboNumberOfChecks, docEntry, businessObjectType);
        }
        /// <summary>
        /// Error closing BO in SBO
        /// </summary>
        public static FensanixError SboErrorClosingBO(ILog log, string businessObjectType, string boKey, int errorCode, string errorDescription)
        {
            // boKey is last and rendered through {3}, as in the add, update and delete SBO errors.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SboErrorClosingBO, "SBO error when closing BO with key '{3}' of type '{0}' in SBO with error code '{1}' and description '{2}'", businessObjectType, errorCode, errorDescription, boKey);
        }

        /// <summary>
        /// Unknown error during closing order in SAP.
        /// </summary>
        public static FensanixError UnknownErrorClosingBO(ILog log, string businessObjectType, string boKey, Exception exception)
        {
            // The exception is {1} and boKey is {2}. The whole exception object is formatted, not
            // only its message.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownErrorClosingBO, "Unknown error when closing BO with key '{2}' of type '{0}' in SBO with exception '{1}'", businessObjectType, exception, boKey);
        }

        /// <summary>
        /// Software version incorrect
        /// </summary>
        public static FensanixError SoftwareVersionIncorrect(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.SoftwareVersionIncorrect, "The software version is incorrect. Please update the software on your local device.");
        }
        /// <summary>
        /// Number of special prices data area count is different between fensanix and sbo.
        /// </summary>
        public static FensanixError SpecialPricesDataAreasCountInternalDifferentExternal(ILog log, string businessObjectType, string itemCode, string cardCode, int fensanixNumber, int sboNumber)
        {
            // Uses 41019, the number of the contact employee message. itemCode is passed last but
            // shown through {4}, and cardCode through {2}.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, 41019, "The number of special prices data areas is different between the fensanix document object ({0}) and the SBO document object({1}) for the itemcode '{4}' and cardcode '{2}' of type '{3}'. It is not allowed to remove contact employees or maybe a new contact employee was not added to the collection.", fensanixNumber, sboNumber, cardCode, businessObjectType, itemCode);
        }
        /// <summary>
        /// A business object can not be updated if its source storage location is a warehouse automation location.
        /// </summary>
        public static FensanixError CannotUpdateMoveOrderFromWarehouseAutomationLocation(ILog log, string boType, string key)
        {
            // A move order whose source storage location is a warehouse automation location cannot
            // be updated.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.CannotUpdateMoveOrderFromWarehouseAutomationLocation, "The business object of type '{0}' with code '{1}' can not be updated, because it's source storage location is a warehouse automation location.", boType, key);
        }
        /// <summary>
        /// The UOM could not be found in the system.
        /// </summary>
        public static FensanixError UomNotFound(ILog log, string uomCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UomNotFound, "The uom with code '{0}' could not be found.", uomCode);
        }
        /// <summary>
        /// DB is not connected
        /// </summary>
        public static FensanixError DirectConnectionDoesnotWork(ILog log)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.DirectConnectionDoesnotWork, "The database direct connection does not work.");
        }
    }
}

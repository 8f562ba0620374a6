/*
 * Manages SAP Business One user field definitions through the DI API IUserFieldsMD object and
 * keeps them in line with the column attributes declared on business object types. Lookups go
 * either by table and numeric field id straight through the DI API, or by table and name through a
 * SQL query that resolves the name to an id and then hands over to the id lookup.
 * AddUpdateUserFields walks the properties of business object types. For each user-field column it
 * either creates a new field from the attribute, or compares the existing field with the attribute
 * in SetAddUpdateValues and writes back only when something differs. DI API failures are reported
 * with the company's last error code and description, and any other exception is wrapped in a
 * FensanixException.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Fensanix.Foundation.Diagnostics;


namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for user field metadata. Lookups by table plus field id or name return null when
    /// nothing matches. Add, update and remove go through the wrapped IUserFieldsMD object, and any
    /// non-zero DI API result becomes a FensanixException.
    /// </summary>
    public class SboUserFieldMDProvider : Fensanix.Foundation.Data.Sbo.Providers.Generics.SboBOProviderBase<SboUserFieldMD>
    {
        /// <summary>
        /// Logger bound to the declaring type, shared by every instance of this provider.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Sets Connection at once, so the SQL-based lookups and GetUserFields can be used straight
        /// after construction.
        /// </summary>
        public SboUserFieldMDProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Leaves Connection unset; it must be assigned before GetBO by name, GetWhereClauseGetBO
        /// or GetUserFields run, because they all read Connection.
        /// </summary>
        public SboUserFieldMDProvider()
            : base()
        {
        }

        /// <summary>
        /// Returns a blank user field wrapper, which AddUserField fills in and then passes to
        /// AddBO.
        /// </summary>
        public override SboUserFieldMD GetNewBO()
        {
            try
            {
                s_log.Debug("Getting new user field");

                // Asks the DI API connection for a fresh oUserFields object; nothing is loaded
                // into it at this point.
                var sboReceipt = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserFieldsMD>(
                    SboConnection,
                    SAPbobsCOM.BoObjectTypes.oUserFields);

                return ConvertSboObjectToBO(sboReceipt);
            }
            catch (FensanixException)
            {
                // Errors already raised as FensanixException are rethrown as they are, so the
                // catch below does not wrap them a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped together with the business object type name, and
                // the original exception is kept as the inner exception.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    ex),
                    ex);
            }
        }

        /// <summary>
        /// A user field is identified by its table and its field id together, so a single string
        /// key cannot locate one.
        /// </summary>
        public override SboUserFieldMD GetBO(string key)
        {
            throw new NotSupportedException("Use the function with the fieldID and the table name");      
        }

        /// <summary>
        /// Gets the BO with the specified table name, and userfield id
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="userFieldId"></param>
        /// <returns>The found user field, and null when no user field is found.</returns>
        public SboUserFieldMD GetBO(string tableName, int userFieldId)
        {
            // Records that the lookup found nothing; the finally block uses it to decide whether
            // the COM object has to be released here.
            bool isGetNewObjectCalled = false;
            SAPbobsCOM.IUserFieldsMD sboObject = null;
            try
            {
                s_log.DebugFormat("Getting user field from table '{0}' and with user field ID '{1}'",
                    tableName,
                    userFieldId);

                // Each call creates its own DI API object, and GetByKey then loads a single field
                // into it.
                sboObject = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IUserFieldsMD>(
                    SboConnection,
                    SAPbobsCOM.BoObjectTypes.oUserFields);

                // GetByKey returns false when the table has no field with this id; that case is
                // logged and answered with null instead of an exception.
                if (sboObject.GetByKey(tableName, userFieldId) == true)
                {
                    s_log.DebugFormat("User field found from table '{0}' with user field ID '{1}'.",
                        tableName,
                        userFieldId);

                    // On success the COM object is handed to the returned wrapper, so it is not
                    // released in the finally block.
                    return ConvertSboObjectToBO(sboObject);
                }
                else
                {
                    s_log.InfoFormat("NO User field found from table '{0}' with user field ID '{1}'.",
                        tableName,
                        userFieldId);

                    isGetNewObjectCalled = true;
                    return null;
                }
            }
            catch (FensanixException)
            {
                // Rethrown unchanged so callers see the original error without a second layer of
                // wrapping.
                throw;
            }
            catch (Exception ex)
            {
                // The context text for the error is the table name and the field id joined by a
                // comma, with the id formatted in the invariant culture.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    tableName + "," + userFieldId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    ex),
                    ex);
            }
            finally
            {
                // Releases the COM object only on the not-found path, because in that case no
                // wrapper was created to hold it.
                if ((isGetNewObjectCalled == true) && (sboObject != null))
                {
                    // ReleaseComObject drops the runtime callable wrapper's reference, and
                    // GC.Collect then lets the DI API object be freed promptly.
                    Marshal.ReleaseComObject(sboObject);
                    sboObject = null;
                    GC.Collect();
                }  
            }
        }

        /// <summary>
        /// Builds the SQL condition AliasID = name AND TableID = table, with both values escaped
        /// and formatted for the database culture.
        /// </summary>
        private string GetWhereClauseGetBO(string tableName, string userFieldName)
        {
            StringBuilder stringBuilder = new StringBuilder(255);
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("AliasID"));
            stringBuilder.Append(" = ");
            // The name is first passed through GetUserFieldNameWithoutU, so the value compared
            // with AliasID is that result and not the name as the caller gave it.
            stringBuilder.Append(
                SqlCommandHelper.FormatAndEscapeColumnValue(
                    SboUserMDHelper.GetUserFieldNameWithoutU(userFieldName),
                    Connection.DbCultureInfo));
            stringBuilder.Append(" AND ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("TableID"));
            stringBuilder.Append(" = ");
            stringBuilder.Append(
                SqlCommandHelper.FormatAndEscapeColumnValue(tableName, Connection.DbCultureInfo));

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Gets the BO with the specified table name, and userfield name
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="userFieldName"></param>
        /// <returns>The found user field, null if no user field is found.</returns>
        public SboUserFieldMD GetBO(string tableName, string userFieldName)
        {
            try
            {
                s_log.DebugFormat("Getting user field from table '{0}' and with user field name '{1}'",
                    tableName,
                    userFieldName);

                //can't get userfieldmd directly because in SQL there is poor support for parameterized queries where some parameter is name of the column in condition.
                DataTable dataTable = new DataTable();
                // The query only reads FieldID; the id found is then used for a normal DI API
                // lookup, so the returned field is a full IUserFieldsMD object.
                DbQueryBuilder queryBuilder = Connection.DbTool.GetQueryBuilder(false);
                // The source table is the one mapped to SboUserFieldMD in BusinessObjectsInfo, and
                // the condition comes from GetWhereClauseGetBO.
                queryBuilder.Append("SELECT ", 
                    queryBuilder.AsIdentifier("FieldID"),
                    " FROM ", 
                    queryBuilder.AsIdentifier(BusinessObjectsInfo.Instance[typeof(SboUserFieldMD)].TableName), " WHERE ",
                    GetWhereClauseGetBO(tableName, userFieldName));

                // The reader is loaded into a DataTable and disposed before the rows are
                // inspected, so the command is finished when the count is taken.
                using (DbDataReader dataReader =
                    Connection.CreateCommand(queryBuilder).ExecuteReader())
                {
                    dataTable.Load(dataReader);
                }

                int rowCount = dataTable.Rows.Count;
                switch (rowCount)
                {
                    // No matching row means the field does not exist; AddUpdateUserfield relies on
                    // this null to decide to add the field.
                    case 0:
                        s_log.DebugFormat("No business object found for userfield '{0}' of table '{1}'",
                            userFieldName,
                            tableName);
                        return null;
                    case 1:
                        // Exactly one row: its FieldID is passed on to the id-based overload,
                        // which does the real load and also returns null if the id is not found.
                        int userFieldID = (int)dataTable.Rows[0]["FieldID"];
                        return GetBO(tableName, userFieldID);
                    default:
                        // Two or more rows for one table and name break the expected uniqueness
                        // and are raised as an error carrying the row count.
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(
                            s_log,
                            typeof(SboUserFieldMD).ToString(),
                            rowCount));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The context text here joins table and field name with a dot, whereas the id
                // overload uses a comma.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    tableName + "." + userFieldName,
                    ex),
                    ex);
            }
        }

        /// <summary>
        /// The onlyUpdateHeader and baseDocumentIsClosing flags are not used here; the whole
        /// wrapped object is written with a single DI API Update call.
        /// </summary>
        public override void UpdateBO(SboUserFieldMD bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            Validate.IsNotNull(bo, "SboUserFieldMD");

            try
            {
                s_log.Debug("Updating user field");

                // A non-zero result means the update failed, and the details must be read from the
                // company's last error.
                if (bo.SboObject.Update() != 0)
                {
                    SboFieldType updateBoType = bo.Type;
                    int fieldSize = bo.Size;

                    // Code and description are read straight after the failed call, before any
                    // other DI API call can replace them.
                    int sboCompanyErrorCode = SboConnection.Company.GetLastErrorCode();
                    string sboCompanyErrorDescription = SboConnection.Company.GetLastErrorDescription();

                    // One failure is tolerated: an Alpha field of size 1 whose error description
                    // contains that particular number is only logged as a warning and the method
                    // returns normally.
                    if (updateBoType == SboFieldType.Alpha && fieldSize == 1 && sboCompanyErrorDescription.Contains("480000166"))
                    {
                        s_log.Warn($"{bo.TableName}.{bo.Name}: {sboCompanyErrorCode}: {sboCompanyErrorDescription}");
                    }
                    else
                    {
                        throw new FensanixException(
                            FensanixErrors.SboErrorUpdatingBO(s_log,
                            typeof(SboUserFieldMD).ToString(),
                            bo.TableName + "." + bo.Name,
                            sboCompanyErrorCode,
                            sboCompanyErrorDescription));
                    }
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    bo.TableName + "." + bo.Name,
                    ex),
                    ex);
            }
        }

        /// <summary>
        /// Adds the new field through the DI API and returns the key the company reports for the
        /// object just created.
        /// </summary>
        public override string AddBO(SboUserFieldMD bo)
        {
            Validate.IsNotNull(bo, "SboUserFieldMD");
            try
            {
                s_log.Debug("Adding user field");

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log,
                        typeof(SboUserFieldMD).ToString(), 
                        bo.TableName + "." + bo.Name,
                        SboConnection.Company.GetLastErrorCode(),
                        SboConnection.Company.GetLastErrorDescription()));
                }

                // GetNewObjectKey is read right after a successful Add, so it refers to this
                // field.
                return SboConnection.Company.GetNewObjectKey();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    bo.TableName + "." + bo.Name,
                    ex),
                    ex);
            }
        }

        protected override void CheckBO(Collection<FensanixError> errors, SboUserFieldMD bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (!string.IsNullOrEmpty(bo.LinkedTable))
            {
                bo.LinkedTable = bo.LinkedTable.TrimStart('@');
            }
        }

        /// <summary>
        /// Removes the field through the DI API object held by the wrapper, so the wrapper must
        /// come from a lookup that loaded an existing field.
        /// </summary>
        public override void DeleteBO(SboUserFieldMD bo)
        {
            Validate.IsNotNull(bo, "SboUserFieldMD");
            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting user field with name '{0}'",
                        bo.Name);
                }

                // Remove returns non-zero on failure, and that is turned into a FensanixException
                // with the company's last error code and description.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(
                        s_log,
                        typeof(SboUserFieldMD).ToString(),
                        bo.TableName + "." + bo.Name,
                        SboConnection.Company.GetLastErrorCode(),
                        SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(
                    s_log,
                    typeof(SboUserFieldMD).ToString(),
                    bo.TableName + "." + bo.Name,
                    ex),
                    ex);
            }
        }

        /// <summary>
        /// Returns false without touching the database when the attribute is not marked as a user
        /// field; otherwise it adds or updates the field and returns true.
        /// </summary>
        public bool AddUpdateUserfield(string tableName, SboColumnDefinitionAttribute columnDefAttr)
        {
            Validate.IsNotNull(columnDefAttr, "SboColumnDefinitionAttribute");
            Validate.IsNotNullOrEmpty(tableName, "TableName");

            if (!columnDefAttr.IsUserField)
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("The column attribute for column with name '{0}' is not a user field so no update/add of the userfield can be done.",
                        columnDefAttr.ColumnName);
                }
                return false;
            }

            // The field is looked up by its column name; the using block disposes the wrapper
            // whether the field is updated or left unchanged.
            using (SboUserFieldMD userField = GetBO(tableName, columnDefAttr.ColumnName))
            {
                if (userField == null)
                {
                    // Null from the lookup means no such field exists for this table yet, so a new
                    // one is built from the attribute.
                    AddUserField(tableName, columnDefAttr);
                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat("The userfield for the column with name '{0}' is added.",
                            columnDefAttr.ColumnName);
                    }
                }
                else
                {
                    // The existing field is compared with the attribute and written only when
                    // SetAddUpdateValues reports a difference.
                    UpdateUserField(userField, columnDefAttr);
                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat("The userfield for the column with name '{0}' is updated.",
                            columnDefAttr.ColumnName);
                    }
                }
            }

            return true;
        }

        public bool AddUpdateUserfield(BusinessObjectInfo boInfo, BusinessObjectPropertyInfo property)
        {
            Validate.IsNotNull(property, "BusinessObjectPropertyInfo");

            SboColumnDefinitionAttribute columnDefinition = property.ColumnDefinition;
            // A property without a column definition has no database column, so there is no user
            // field to create and false is returned.
            if (columnDefinition == null)
            {
                //This must be a field used by other SDKs and has no db column. It's not our business.
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("The property '{0}' does not has the SboColumnDefinitionAttribute so no update/add of the userfield can be done.",
                        property.PropertyInfo.Name);
                }
                return false;
            }

            // Delegates with the table name from the business object info, so the field belongs to
            // that business object's table.
            return AddUpdateUserfield(boInfo.TableName, columnDefinition);
        }

        /// <summary>
        /// Only on this add path are table, name, type and subtype set, so an existing field's type
        /// is never changed by an update.
        /// </summary>
        private void AddUserField(string tableName, SboColumnDefinitionAttribute attr)
        {
            using (SboUserFieldMD userfield = GetNewBO())
            {
                // Description, default value, mandatory flag, edit size, valid values and linked
                // table are set first through the same routine the update path uses.
                SetAddUpdateValues(userfield, attr);

                userfield.TableName = tableName;
                // The stored name is the column name passed through GetUserFieldNameWithoutU,
                // matching the AliasID the name lookup searches for.
                userfield.Name = SboUserMDHelper.GetUserFieldNameWithoutU(attr.ColumnName);
                userfield.Type = attr.FieldType;
                userfield.SubType = attr.FieldSubType;
                if (!string.IsNullOrEmpty(attr.LinkedTable))
                {
                    userfield.LinkedTable = attr.LinkedTable.TrimStart('@');
                }

                // AddBO throws on a DI API failure, and the using block disposes the wrapper in
                // both cases.
                AddBO(userfield);
            }
        }

        /// <summary>
        /// Skips the DI API Update call when nothing differs, so repeated synchronisation runs do
        /// not rewrite unchanged fields.
        /// </summary>
        private void UpdateUserField(SboUserFieldMD userField, SboColumnDefinitionAttribute attr)
        {
            bool updateResult = SetAddUpdateValues(userField, attr);
            if (updateResult)
            {
                UpdateBO(userField, false, false);
            }
        }

        /// <summary>
        /// Sets the Userfield BO with the definitions from the attrinformation.
        /// Can be executed on a new BO or an existing BO to set the differences.
        /// </summary>
        /// <param name="userField">The userfield to extend or update</param>
        /// <param name="attr">The column information for the userfield</param>
        /// <returns>True if any value is altered, False if not value is altered</returns>
        private static bool SetAddUpdateValues(SboUserFieldMD userField, SboColumnDefinitionAttribute attr)
        {
            // Throws when the attribute has no description, so every user field gets one.
            Validate.IsNotNull(attr.ColumnDescription, "ColumnDescription");

            bool updateResult = false;

            //We will cut the string to max 80 characters to not disturb the tables.
            const int maxDescriptionLength = 80;
            // Long descriptions are shortened in place on the attribute itself: 100 characters
            // become the first 77 plus "...", 80 in total.
            if (attr.ColumnDescription.Length > maxDescriptionLength)
            {
                attr.ColumnDescription = attr.ColumnDescription.Remove(maxDescriptionLength - 3) + "...";
            }

            // Ordinal comparison, so a change in letter case alone also counts as a difference and
            // triggers an update.
            if (string.CompareOrdinal(userField.Description, attr.ColumnDescription) != 0)
            {
                userField.Description = attr.ColumnDescription;
                updateResult = true;
            }

            // Null and empty string are treated as the same default value; only a real difference
            // sets the field and marks it as changed.
            if (string.CompareOrdinal(userField.DefaultValue, attr.DefaultValue) != 0)
            {
                //There are situations that the SBO returns NULL for the default value, while we convert in 
                //this code to a empty string. We will call this no change to prevent endless update repetitions. 

                if (!string.IsNullOrEmpty(userField.DefaultValue) || !string.IsNullOrEmpty(attr.DefaultValue))
                {
                    userField.DefaultValue = attr.DefaultValue;
                    updateResult = true;
                }
            }

            // The mandatory flag is copied whenever it differs from the attribute, in either
            // direction.
            if (attr.IsMandatory != userField.Mandatory)
            {
                userField.Mandatory = attr.IsMandatory;
                updateResult = true;
            }

            //Check if the edit size is bigger than the current edit size.
            if (userField.EditSize < attr.FieldSize
                && userField.Type != SboFieldType.Alpha
                && attr.FieldType != SboFieldType.Alpha)
            {
                // Edit size only grows and only when neither side is Alpha: a stored size of 10
                // with an attribute size of 20 becomes 20, while 20 against 10 stays 20.
                userField.EditSize = attr.FieldSize;
                updateResult = true;
            }

            //Set/Add the valid values.

            SboValidValue[] validColumnValues = attr.ValidColumnValues;
            // An attribute with no valid values leaves the existing valid values untouched; values
            // already stored are never removed here.
            if (validColumnValues.Length > 0)
            {
                //Retrieve the existing values.
                TordeniaDictionary<string, int> validValueAndPosDict = new TordeniaDictionary<string, int>();
                // Maps each existing value to its line index so each attribute value can be
                // matched to its line without searching again.
                for (int i = 0; i < userField.SboObject.ValidValues.Count; i++)
                {
                    userField.SboObject.ValidValues.SetCurrentLine(i);
                    // Each line must be made current with SetCurrentLine before its Value can be
                    // read, because the collection exposes only the current line.
                    validValueAndPosDict.Add(
                        userField.SboObject.ValidValues.Value, i);
                }

                //Now check against the Attr valid values.
                foreach (SboValidValue validColumnValue in validColumnValues)
                {
                    //If the value exists, select the line where it exists, otherwise select the next available line.
                    if (validValueAndPosDict.ContainsKey(validColumnValue.Value))
                    {
                        // A value that already exists is edited in place on its own line, so only
                        // its description can actually change.
                        userField.SboObject.ValidValues.SetCurrentLine(
                            validValueAndPosDict[validColumnValue.Value]);
                    }
                    else
                    {
                        //Move the cursor the next line to add a valid-value (If the cursor is not already on a empty line).
                        if (userField.SboObject.ValidValues.Count > 0) //allows add new row.
                        {
                            // When the collection already has lines a new one is appended and
                            // becomes current; when the count is zero the cursor is left where it
                            // is and that line is filled.
                            userField.SboObject.ValidValues.Add();
                        }
                    }

                    //Update value and description of the row.
                    if (string.CompareOrdinal(userField.SboObject.ValidValues.Value, validColumnValue.Value) != 0)
                    {
                        // Writes to whichever line is current at this point, either the matched
                        // line or the newly added one.
                        userField.SboObject.ValidValues.Value = validColumnValue.Value;
                        updateResult = true;
                    }
                    if (string.CompareOrdinal(userField.SboObject.ValidValues.Description, validColumnValue.Description) != 0)
                    {
                        userField.SboObject.ValidValues.Description = validColumnValue.Description;
                        updateResult = true;
                    }
                }
            }

            // A null linked table is compared as an empty string and leading '@' marks are
            // removed, matching the form stored by CheckBO and AddUserField.
            string attrColumnLinkedTable = attr.LinkedTable == null ? "" : attr.LinkedTable.TrimStart('@');

            // Case-insensitive, so "ITEMS" and "items" count as the same linked table and do not
            // trigger an update.
            if (string.Compare(userField.LinkedTable, attrColumnLinkedTable, StringComparison.OrdinalIgnoreCase) != 0)
            {
                userField.LinkedTable = attrColumnLinkedTable;
                updateResult = true;
            }

            // True when at least one of the checks above changed the field; UpdateUserField calls
            // UpdateBO only in that case.
            return updateResult;
        } 

        /// <summary>
        /// Synchronises every user-field property of one business object type and returns the
        /// combined result of the individual calls.
        /// </summary>
        public bool AddUpdateUserFields(Type boType)
        {
            Validate.IsNotNull(boType, "BusinessObjectType");

            bool result = true;
            var boInfo = BusinessObjectsInfo.Instance[boType];
            foreach (var property in boInfo.Properties)
            {                
                // ColumnDefinition is read directly here, so every property of the type must have
                // one for this loop to get past it.
                if (property.ColumnDefinition.IsUserField)
                {
                    // With &&, once result is false the remaining calls are no longer made.
                    result = result && AddUpdateUserfield(boInfo, property);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the single-type overload this one returns nothing and keeps going after each
        /// call, whatever that call returns.
        /// </summary>
        public void AddUpdateUserFields(Type[] boTypes)
        {
            // for Documents and DocumentLines the field names already handled are remembered,
            // to avoid the same user field being added multiple times.
            Collection<string> documentFieldNames = new Collection<string>();
            Collection<string> documentLineFieldNames = new Collection<string>();
            // Types are handled in array order, so the first type that declares a given column
            // name decides how that field is defined.
            foreach (Type boType in boTypes)
            {
                var boInfo = BusinessObjectsInfo.Instance[boType];
                // These flags decide which remembered name list a type's fields are checked
                // against and added to.
                bool isDocumentLine = boType.IsSubclassOf(typeof(SboDocumentLine));
                bool isDocument = boType.IsSubclassOf(typeof(ISboDocument));
                foreach (var property in boInfo.Properties)
                {
                    var columnDefinition = property.ColumnDefinition;
                    if (columnDefinition.IsUserField)
                    {
                        // A name already handled for the same kind of type is skipped, so a field
                        // shared by several types is added or updated only once per run.
                        if (isDocument && documentFieldNames.Contains(columnDefinition.ColumnName))
                        {
                            continue;
                        }
                        if (isDocumentLine && documentLineFieldNames.Contains(columnDefinition.ColumnName))
                        {
                            continue;
                        }
                        // The names are recorded only after this call returns, so a call that
                        // throws leaves its name unrecorded.
                        AddUpdateUserfield(boInfo, property);
                        if (isDocumentLine)
                        {
                            documentLineFieldNames.Add(columnDefinition.ColumnName);
                        }
                        if (isDocument)
                        {
                            documentFieldNames.Add(columnDefinition.ColumnName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps a raw DI API object; null gives null, and any object that is not an IUserFieldsMD
        /// fails validation.
        /// </summary>
        protected override SboUserFieldMD ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IUserFieldsMD));

            return new SboUserFieldMD((SAPbobsCOM.IUserFieldsMD)obj);
        }

        /// <summary>
        /// This method retrieves the user fields from a sbo table.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>A list of keyvalue pairs with 'key' the column name of the userfield and the 'value' the description of the userfield</returns>
        public List<KeyValuePair<string, string>> GetUserFields(string tableName)
        {
            // Each entry pairs a field's AliasID with its Descr text, in the order the recordset
            // returns them.
            List<KeyValuePair<string, string>> userFieldsList = new List<KeyValuePair<string, string>>();

            // The query text comes from SboCommands for the connection's database tool, so it
            // matches the database in use.
            var query = SboCommands.GetQueryGetUserFields(Connection.DbTool, tableName);

            // The recordset is disposed when reading ends, even if reading a row throws.
            using (var objRecordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Reads until EoF; an empty result gives an empty list rather than null.
                while (objRecordSet.EoF == false)
                {
                    string columnName = objRecordSet.GetTypedValue<string>("AliasID");
                    string description = objRecordSet.GetTypedValue<string>("Descr");

                    userFieldsList.Add(new KeyValuePair<string, string>(columnName, description));
                    // Advancing the cursor is what ends the loop; without MoveNext the first row
                    // would be read forever.
                    objRecordSet.MoveNext();
                }
            }

            return userFieldsList;
        }
    }
}

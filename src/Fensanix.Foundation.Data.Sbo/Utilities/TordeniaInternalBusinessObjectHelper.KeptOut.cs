using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Validation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Helper for handling <see cref="SboBusinessObject"/> and it's children.
    /// </summary>
    public static class TordeniaInternalBusinessObjectHelper
    {
        public static string ArchiveDatabase;

        /// <summary>
        /// Logger for failures that have no caller-supplied log, such as the missing-transaction
        /// check and clone comparison errors.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Adds the where clause primary keys.
        /// </summary>
        /// <param name="qb">The dbQueryBuilder.</param>
        /// <param name="bo">The business object.</param>        
        private static void AddWhereClausePrimaryKeys(DbQueryBuilder qb, SboBusinessObject bo)
        {
            Collection<BusinessObjectPropertyInfo> pKeys = BusinessObjectsInfo.Instance[bo.GetType()].PrimaryKeys;

            bool first = true;

            foreach (BusinessObjectPropertyInfo pKey in pKeys)
            {
                // The AND goes before every key but the first, so two keys give "A = 1 AND B = 2".
                if (!first)
                {
                    qb.Append(new object[] { " AND " });
                }
                else
                {
                    first = false;
                }

                object pKeyValue = pKey.PropertyInfo.GetValue(bo, null);
                qb.Append(new object[] { qb.AsIdentifier(pKey.ColumnDefinition.ColumnName), " = ", qb.AsOwnType(pKeyValue) });
            }
        }

        /// <summary>
        /// Inserts the BO into the table and returns the primary key of the inserted row.
        /// </summary>
        /// <param name="connection">The database company connection.</param>
        /// <param name="bo">The business object.</param>
        /// <param name="useDateTimeMilliSec">If set to <c>true</c> the DateTime fields will be inserted with milliseconds. Otherwise only seconds.</param>
        /// <returns>Value of the auto-generated primary key.</returns>
        /// <remarks>
        /// Do not use for tables with object key such as multi-identifiers tables, like SD1_ODBC.
        /// </remarks>
        [CLSCompliant(false)]
        public static int? InsertBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection, bool useDateTimeMilliSec = false)
        {
            if (!connection.InTransaction)
            {
                // Rejecting early means no INSERT is built or run outside a transaction.
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            Validate.IsNotNull(bo, "SboBusinessObject");
            Validate.IsNotNull(connection, "SboConnection");

            var isHana = connection.ConnectionStringObject.ServerType == SboServerType.HANA;

            DbQueryBuilder qb = connection.DbTool.GetQueryBuilder(useDateTimeMilliSec);

            var boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
            try
            {
                // Becomes true when an auto-increment primary key is seen. That switches both the
                // statement shape and how the new key is read back.
                bool useAutoIncrement = false;

                qb.Append(new object[] { "INSERT INTO ", qb.AsIdentifier(boInfo.TableName), " ( " });

                Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

                // Null before the first column, so the column list starts without a leading comma.
                string valueSeparator = null;
                // Values are collected in the same order as the column names appended to qb. The
                // two lists must stay in step.
                ArrayList values = new ArrayList();
                foreach (BusinessObjectPropertyInfo propInfo in properties)
                {
                    var colDef = propInfo.ColumnDefinition;
                    // Columns marked FunctionSbo are never written.
                    if (colDef.FieldFunctionType == FieldFunctionType.FunctionSbo)
                    {
                        continue;
                    }
                    // On SQL Server the identity column is left out of the column list and the
                    // database assigns it. On HANA the column must be named explicitly and fed
                    // from the table's sequence.
                    if (colDef.IsAutoIncrement && colDef.IsPrimaryKey)
                    {
                        useAutoIncrement = true;
                        if (isHana)//In HANA we need to insert column name and value using special method.
                        {
                            string autoIncColName = colDef.ColumnName;
                            qb.Append(new object[] { valueSeparator, qb.AsIdentifier(autoIncColName) });
                            valueSeparator = ", ";
                            // The sequence is named after the table with "_S", e.g. table X gives
                            // sequence "X_S". SqlCodeString keeps the expression unquoted in the
                            // value list.
                            values.Add(new SqlCodeString(qb.AsIdentifier(boInfo.TableName + "_S") + ".nextval"));
                        }
                    }
                    else
                    {
                        // Version window: 0 means no bound. Example: with TordeniaBoStyleVersion
                        // 3, a column with from 2 and up-to 0 is written, and a column with from 4
                        // is skipped. The same window is used for clone, select and read, so a
                        // column is read back only if it is written.
                        if (colDef.UsedFromBoStyleVersion == 0 || colDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                        {
                            if (colDef.UsedUpToBoStyleVersion == 0 || colDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                            {
                                string colName = colDef.ColumnName;
                                qb.Append(new object[] { valueSeparator, qb.AsIdentifier(colName) });
                                valueSeparator = ", ";
                                var colConverter = colDef.SboBOColumnConverter;
                                object value = propInfo.PropertyInfo.GetValue(bo, null);
                                // Wrapped properties are unwrapped to their plain value before
                                // conversion, so converters only ever see raw values.
                                IBusinessObjectProperty prop = value as IBusinessObjectProperty;
                                if (prop != null)
                                {
                                    value = prop.ValueAsObject;
                                }
                                if (colConverter != null)
                                {
                                    value = colConverter.ConvertBOPropertyToColumn(value);
                                }
                                //NULL INSERT SOLUTION
                                //we may not send NULL for mandatory columns
                                if (value == null && propInfo.ColumnDefinition.IsMandatory)
                                {
                                    value = propInfo.ColumnDefinition.DefaultValue;
                                }
                                values.Add(value);
                            }
                        }
                    }
                }

                // HANA uses INSERT ... SELECT ... FROM dummy here, because the value list holds
                // the sequence expression. The VALUES form serves every other case.
                if (useAutoIncrement && isHana)
                {
                    qb.Append(new object[] { " ) SELECT ", values, " FROM dummy" });
                }
                else
                {
                    qb.Append(new object[] { " ) VALUES ( ", values, " )" });
                }
                int? foundAutoIncrement;

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) { 

                    if (useAutoIncrement)
                    {
                        // On HANA, currval read on the same command and session returns the value
                        // that nextval just produced for this insert.
                        if (isHana)
                        {
                            DbCommand command = connection.CreateCommand(qb.ToString());
                            command.ExecuteNonQuery();
                            command.CommandText = "SELECT " + qb.AsIdentifier(boInfo.TableName + "_S") + ".currval FROM dummy";
                            foundAutoIncrement = SystemInt32Convertor.ObjectToIntOrNull(command.ExecuteScalar());
                        }
                        else
                        {
                            // The identity is read in the same batch as the INSERT; SCOPE_IDENTITY()
                            // gives this statement's, not one raised by a trigger on the table.
                            qb.Append(new object[] { "; SELECT SCOPE_IDENTITY() AS NEWID;" });
                            foundAutoIncrement = SystemInt32Convertor.ObjectToIntOrNull(connection.CreateCommand(qb.ToString()).ExecuteScalar());
                        }
                    }
                    else
                    {
                        connection.CreateCommand(qb.ToString()).ExecuteNonQuery();
                        // No auto-increment column means there is no key to return. Callers get
                        // null.
                        foundAutoIncrement = null;
                    }
                    scope.Complete();
                }
                return foundAutoIncrement;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.ErrorInsertingBOUsingRecordset(log, qb.ToString(), ex));
            }
        }

        /// <summary>
        /// Deletes the BO.
        /// </summary>
        /// <param name="connection">The database company connection.</param>
        /// <param name="bo">The business object.</param>
        public static void DeleteBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection)
        {
            if (!connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            var qb = connection.DbTool.GetQueryBuilder(false);

            try
            {
                var boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
                Validate.IsNotNull(bo, "SboBusinessObject");
                Validate.IsNotNull(connection, "SboConnection");

                qb.Append(new object[] { "DELETE FROM " });
                qb.Append(new object[] { qb.AsIdentifier(boInfo.TableName) });
                qb.Append(new object[] { " WHERE " });
                AddWhereClausePrimaryKeys(qb, bo);
                var sql = qb.ToString();
                connection.CreateCommand(sql).ExecuteNonQuery();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.ErrorDeletingBOUsingRecordset(log, qb.ToString(), ex));
            }
        }

        /// <summary>
        /// Clones the BO using reflection.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="boSource">The business object source.</param>
        /// <param name="throwExceptionOnError">If set to true then the exception is thrown. Otherwise exception is not thrown and return value will be null.</param>
        /// <returns>Cloned object.</returns>
        public static T CloneBOUsingReflection<T>(ILog log, T boSource, bool throwExceptionOnError) where T : SboBusinessObject
        {
            try
            {
                Type boType = boSource.GetType();

                var boInfo = BusinessObjectsInfo.Instance[boType];
                // The type needs a public parameterless constructor.
                var boTarget = (SboBusinessObject)Activator.CreateInstance(boType);

                //1.) copy property info
                foreach (BusinessObjectPropertyInfo propInfo in boInfo.Properties)
                {
                    var colDef = propInfo.ColumnDefinition;
                    if (colDef.UsedFromBoStyleVersion == 0 || colDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                    {
                        if (colDef.UsedUpToBoStyleVersion == 0 || colDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                        {
                            object propValue = propInfo.PropertyInfo.GetValue(boSource, null);
                            propInfo.PropertyInfo.SetValue(boTarget, propValue, null);
                        }
                    }
                }

                return (T)boTarget;
            }
            catch
            {
                if (throwExceptionOnError)
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Updates the BO using recordset.
        /// </summary>
        /// <param name="connection">The database company connection.</param>
        /// <param name="bo">The business object.</param>
        public static void UpdateBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection)
        {
            if (!connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            var qb = connection.DbTool.GetQueryBuilder(false);

            try
            {
                var boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
                Validate.IsNotNull(bo, "SboBusinessObject");
                Validate.IsNotNull(connection, "SboConnection");

                qb.Append(new object[] { "UPDATE " });
                qb.Append(new object[] { qb.AsIdentifier(boInfo.TableName) });
                qb.Append(new object[] { " SET " });

                Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

                string firstSeparator = null;

                // Guards against emitting "UPDATE t SET  WHERE ...", which would be invalid SQL.
                bool hasColumnToUpdate = false;
                foreach (var propInfo in properties)
                {
                    var colDef = propInfo.ColumnDefinition;
                    // Key columns are never rewritten, because they identify the row in the WHERE
                    // clause. Non-updatable and FunctionSbo columns are skipped too.
                    if (colDef.IsPrimaryKey || !colDef.CanBeUpdated || colDef.FieldFunctionType == FieldFunctionType.FunctionSbo)
                    {
                        continue;
                    }

                    if (colDef.UsedFromBoStyleVersion != 0 && colDef.UsedFromBoStyleVersion > boInfo.TordeniaBoStyleVersion)
                    {
                        continue;
                    }

                    if (colDef.UsedUpToBoStyleVersion != 0 && colDef.UsedUpToBoStyleVersion < boInfo.TordeniaBoStyleVersion)
                    {
                        continue;
                    }

                    var convertor = colDef.SboBOColumnConverter;
                    object value = propInfo.PropertyInfo.GetValue(bo, null);
                    bool isChanged = true;
                    // Without a snapshot every eligible column counts as changed. A comparison
                    // error also leaves the column marked changed, so it is written rather than
                    // lost.
                    if (bo.SelfCloneForDBUpdate != null)
                    {
                        try
                        {
                            var valueOriginal = propInfo.PropertyInfo.GetValue(bo.SelfCloneForDBUpdate, null);
                            // Both null, or Equals true, counts as unchanged.
                            if ((valueOriginal == null && value == null) || (valueOriginal != null && valueOriginal.Equals(value)))
                            {
                                isChanged = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error("Error during check of clone for column " + colDef.ColumnName + ": ", ex);
                        }
                    }

                    // For wrapped properties the Changed flag decides, overriding the snapshot
                    // comparison. The new value is what gets written.
                    if (value is IBusinessObjectProperty prop)
                    {
                        if ((prop.Flags & BusinessObjectPropertyFlags.Changed) != 0)
                        {
                            value = prop.NewValueAsObject;//use new value
                        }
                        else
                        {
                            //value remains same so don't needed to be updated
                            isChanged = false;
                        }
                    }

                    if (!isChanged)
                    {
                        continue;
                    }
                    hasColumnToUpdate = true;

                    // Conversion happens only after the change decision, so comparisons use
                    // property-level values, not column values.
                    if (convertor != null)
                    {
                        value = convertor.ConvertBOPropertyToColumn(value);
                    }

                    // firstSeparator is null on the first column, so no leading comma is emitted.
                    qb.Append(new object[] { firstSeparator });
                    firstSeparator = ", ";
                    qb.Append(new object[] { qb.AsIdentifier(colDef.ColumnName), " = ", qb.AsOwnType(value) });
                }

                if (hasColumnToUpdate)
                {
                    qb.Append(new object[] { " WHERE " });
                    AddWhereClausePrimaryKeys(qb, bo);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, qb, connection);
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBOUsingRecordset(log, qb.ToString(), ex));
            }
            // The snapshot is refreshed after a successful run, even when nothing was written, so
            // later updates compare against the state now in the database. On failure the old
            // snapshot stays.
            bo.SelfCloneForDBUpdate = TordeniaInternalBusinessObjectHelper.CloneBOUsingReflection(log, bo, false);
        }

        /// <summary>
        /// Converts the current row of SBO recordset to BO object.
        /// </summary>
        /// <param name="typeBO">The dbType BO.</param>
        /// <param name="rs">The recordset.</param>
        /// <returns>Casted business object.</returns>
        public static SboBusinessObject ConvertSboRecordsetRowToBO(Type typeBO, ISboRecordset rs)
        {

            if (rs.EoF)
            {
                return null;
            }
            Validate.IsNotNull(typeBO, "TypeBO");
            Validate.IsNotNull(rs, "ISboRecordset");

            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeBO];

            var bo = (SboBusinessObject)Activator.CreateInstance(typeBO);

            Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

            // Only the last FunctionSbo property is remembered. It is not read from the row but
            // forced to false after the other columns are set.
            BusinessObjectPropertyInfo primaryKeyOfColIsActiveInfo = null;
            foreach (BusinessObjectPropertyInfo propInfo in properties)
            {
                var colDef = propInfo.ColumnDefinition;
                if (colDef.FieldFunctionType == FieldFunctionType.FunctionSbo)
                {
                    primaryKeyOfColIsActiveInfo = propInfo;
                    continue;
                }
                if (colDef.UsedFromBoStyleVersion == 0 || colDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                {
                    if (colDef.UsedUpToBoStyleVersion == 0 || colDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                    {
                        // DBNull becomes null before conversion, so converters and wrappers never
                        // see DBNull.
                        object val = rs[colDef.ColumnName];
                        if (DBNull.Value.Equals(val))
                        {
                            val = null;
                        }
                        var converter = colDef.SboBOColumnConverter;
                        if (converter != null)
                        {
                            val = converter.ConvertColumnToBOProperty(val);
                        }
                        else if (val is decimal) //this needs to be applied because .NET has problem with converting version 3 decimal to required type double, getting error - unable to cast
                        {
                            val = Convert.ToDouble(val);
                        }
                        // Wrapper properties are not replaced. The instance created by the
                        // constructor gets the row value as its old value, and that same instance
                        // is set back.
                        if (typeof(IBusinessObjectProperty).IsAssignableFrom(propInfo.PropertyInfo.PropertyType))
                        {
                            var boProp = (IBusinessObjectProperty)propInfo.PropertyInfo.GetValue(bo, null);
                            boProp.OldValueAsObject = val;
                            val = boProp;
                        }
                        propInfo.PropertyInfo.SetValue(bo, val, null);
                    }
                }
            }

            if (primaryKeyOfColIsActiveInfo != null)
            {
                primaryKeyOfColIsActiveInfo.PropertyInfo.SetValue(bo, false, null);
            }
            // The snapshot is taken after loading, so an object written back without changes
            // produces no UPDATE.
            bo.SelfCloneForDBUpdate = CloneBOUsingReflection(s_log, bo, false);

            return bo;
        }

        /// <summary>
        /// Converts the current row of SBO recordset to BO object.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="rs">The recordset.</param>
        /// <returns>Casted business object.</returns>
        public static T ConvertSboRecordsetRowToBO<T>(ISboRecordset rs) where T : SboBusinessObject, new()
        {
            return (T)ConvertSboRecordsetRowToBO(typeof(T), rs);
        }

        /// <summary>
        /// Converts the SBO recordset to BO collection.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="rs">The recordset.</param>
        /// <returns>
        /// The business object collection.
        /// </returns>
        public static CollectionWithDispose<T> ConvertSboRecordsetToBOCollection<T>(ISboRecordset rs) where T : SboBusinessObject, new()
        {
            Validate.IsNotNull(rs, "ISboRecordset");
            var coll = new CollectionWithDispose<T>();

            if (rs.RecordCount == 0)
            {
                return coll;
            }
            // Rewinds the cursor, so rows already passed are included. The recordset is left at
            // EoF afterward.
            rs.MoveFirst();

            while (!rs.EoF)
            {
                T bo = ConvertSboRecordsetRowToBO<T>(rs);
                coll.Add(bo);
                rs.MoveNext();
            }

            return coll;
        }

        /// <summary>
        /// Converts the current row of data record to BO object.
        /// </summary>
        /// <param name="boInfo">The business object info.</param>
        /// <param name="dr">The dataRecord.</param>
        /// <returns>
        /// A business object.
        /// </returns>
        public static SboBusinessObject ConvertToBO(BusinessObjectInfo boInfo, IDataRecord dr)
        {
            Validate.IsNotNull(boInfo, "boInfo");
            Validate.IsNotNull(dr, "IDataRecord");

            var bo = (SboBusinessObject)Activator.CreateInstance(boInfo.BusinessObjectType);

            Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

            BusinessObjectPropertyInfo primaryKeyOfColIsActiveInfo = null;
            foreach (BusinessObjectPropertyInfo propInfo in properties)
            {
                var colDef = propInfo.ColumnDefinition;
                if (colDef.FieldFunctionType == FieldFunctionType.FunctionSbo)
                {
                    primaryKeyOfColIsActiveInfo = propInfo;
                    continue;
                }
                if (colDef.UsedFromBoStyleVersion == 0 || colDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                {
                    if (colDef.UsedUpToBoStyleVersion == 0 || colDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                    {
                        object val = dr[colDef.ColumnName];
                        if (DBNull.Value.Equals(val))
                        {
                            val = null;
                        }
                        var converter = colDef.SboBOColumnConverter;
                        if (converter != null)
                        {
                            val = converter.ConvertColumnToBOProperty(val);
                        }
                        else if (val is decimal) //this needs to be applied because .NET has problem with converting version 3 decimal to required type double, getting error - unable to cast
                        {
                            val = Convert.ToDouble(val);
                        }
                        else if (val is int)//dealing issue where companyDB provides int values to be assigned to short property
                        {
                            if (typeof(short) == propInfo.PropertyInfo.PropertyType || typeof(short?) == propInfo.PropertyInfo.PropertyType)
                            {
                                val = Convert.ToInt16(val);
                            }
                        }

                        //property type itself should be generic.
                        if (typeof(IBusinessObjectProperty).IsAssignableFrom(propInfo.PropertyInfo.PropertyType))
                        {
                            var boProp = (IBusinessObjectProperty)propInfo.PropertyInfo.GetValue(bo, null);
                            boProp.OldValueAsObject = val;
                            val = boProp;
                        }
                        propInfo.PropertyInfo.SetValue(bo, val, null);
                    }
                }
            }

            if (primaryKeyOfColIsActiveInfo != null)
            {
                primaryKeyOfColIsActiveInfo.PropertyInfo.SetValue(bo, false, null);
            }


            // Snapshot for change detection in the update method. Null if cloning fails, which
            // makes every column count as changed.
            bo.SelfCloneForDBUpdate = CloneBOUsingReflection(s_log, bo, false);

            return bo;
        }

        /// <summary>
        /// Converts the BO collection to DataSet.
        /// </summary>
        /// <param name="bos">The business objects collection.</param>
        /// <returns>DataSet containing properties of all objects from the collection.</returns>
        public static DataSet ConvertBOToDataSet(ILog log, IList bos)
        {
            log.Debug("Converting SboBusinessObject to DataSet");
            Validate.IsNotNull(bos, "Business Object Collection");
            Validate.IsGeneric(bos.GetType(), "Business Object Collection");
            PropertyInfo[] boProperties = bos.GetType().GetGenericArguments()[0].GetProperties();

            var ds = new DataSet
            {
                Locale = System.Globalization.CultureInfo.InvariantCulture
            };
            DataTable dt = ds.Tables.Add("BusinessObject");
            foreach (PropertyInfo boProperty in boProperties)
            {
                dt.Columns.Add(boProperty.Name, Nullable.GetUnderlyingType(boProperty.PropertyType) ?? boProperty.PropertyType).AllowDBNull = true;
                log.DebugFormat("Column with name '{0}' added to the dataSet. By default DBNull values are not allowed for this column.", boProperty.Name);
            }

            foreach (SboBusinessObject bo in bos)
            {
                PropertyInfo[] propertiesOforder = bo.GetType().GetProperties();
                object[] propValues = new object[propertiesOforder.Length];

                for (int i = 0; i < boProperties.Length; i++)
                {
                    propValues[i] = propertiesOforder[i].GetValue(bo, null);
                }

                // true for acceptChanges, so the rows load as Unchanged.
                dt.LoadDataRow(propValues, true);
                log.DebugFormat("Row added to the DataSet with values: {0}.", propValues.ToString());
            }
            return ds;
        }

        /// <summary>
        /// Determines whether the DB object with given key exists.
        /// </summary>
        /// <remarks>
        /// This method does not allow transactions but does not require super user lock
        /// </remarks>
        /// <param name="connection">The database company connection.</param>
        /// <param name="boType">Type of the business object.</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// true if any entity with given key is found; otherwise, false.
        /// </returns>
        public static bool DoesBOExists(ILog log, TordeniaDbConnection connection, Type boType, object key)
        {
            string tableName;
            string priKeyColumnName;
            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(boType, out tableName, out priKeyColumnName);

            using (var rs = SboRecordsetHelper.RunQuery(log, SboCommands.GetQueryGetCountRecords(tableName, priKeyColumnName, key, connection.DbCultureInfo), connection, (List<KeyValuePair<string, object>>)null))
            {
                return (rs.RecordCount >= 1) && (Convert.ToInt32(rs[0]) == 1);
            }
        }

        /// <summary>
        /// Gets the BO by key.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="connection">The database company connection.</param>
        /// <param name="bo">The BO instance, containing key values. This instance will not be changed.</param>
        /// <returns>New instance of BO type or null if nothing is found.</returns>
        public static T GetBOByKey<T>(ILog log, TordeniaDbConnection connection, T bo) where T : SboBusinessObject, new()
        {
            return GetBOByKey(log, connection, bo, false);
        }

        /// <summary>
        /// With updateLock the table lock hint from the query builder is added to the select. More
        /// than one match disposes every loaded object before throwing.
        /// </summary>
        internal static T GetBOByKey<T>(ILog log, TordeniaDbConnection connection, T bo, bool updateLock) where T : SboBusinessObject, new()
        {
            var qb = connection.DbTool.GetQueryBuilder(false);
            // Only the key condition is built here. GetBOsByWhereClause adds the SELECT and WHERE
            // keywords.
            AddWhereClausePrimaryKeys(qb, bo);

            var coll = new CollectionWithDispose<SboBusinessObject>();
            GetBOsByWhereClause(log, connection, typeof(T), qb.ToString(), null, updateLock, coll);

            switch (coll.Count)
            {
                case 0:
                    return null;
                case 1:
                    return (T)coll[0];
                default:
                    coll.ClearItemsWithDispose();
                    throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), coll.Count));
            }
        }

        /// <summary>
        /// Adds the SELECT FROM statement for ISboRecordset or IDataReader. Also adds isNull(column_name) as IS_NULL_column_name for every column if coverted version is used. Version after is in use and isNull is not deprecated. 
        /// </summary>
        /// <param name="qb">The query builder.</param>
        /// <param name="boInfo">The BusinessObject info.</param>
        /// <param name="updateLock">If set to <c>true</c> the READUNCOMMITTED statement is added.</param>
        /// <param name="resultsLimit">Determines a limit on how many results are returned. 0 if query should return all results available.</param>
        /// <param name="addIsNullColumns">If true, additional IS_NULL columns are added for columns that can be null.</param>
        public static void AddSelectFromStatementGetBO(DbQueryBuilder qb, BusinessObjectInfo boInfo, bool updateLock, int resultsLimit, bool addIsNullColumns)
        {
            if (resultsLimit <= 0)
            {
                qb.Append(new object[] { "SELECT " });
            }
            else
            {
                qb.AppendFormat("SELECT TOP {0} ", resultsLimit);
            }

            bool first = true;
            foreach (BusinessObjectPropertyInfo propInfo in boInfo.Properties)
            {
                var colDef = propInfo.ColumnDefinition;
                if (colDef.FieldFunctionType == FieldFunctionType.FunctionSbo)
                {
                    continue;
                }
                if (colDef.UsedFromBoStyleVersion == 0 || colDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                {
                    if (colDef.UsedUpToBoStyleVersion == 0 || colDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                    {
                        if (!first)
                        {
                            qb.Append(new object[] { ", " });
                        }
                        else
                        {
                            first = false;
                        }

                        if (colDef.SboBOColumnConverterType == typeof(SboDateTimeConvertor))
                        {
                            //fix for hana < SP9 because of no observed internal field for seconds fractions
                            if (qb.Tool.DbServerType == DbServerType.HanaServer)
                            {
                                // The HANA format keeps milliseconds, e.g. "2020-01-02
                                // 03:04:05.123".
                                qb.Append(new object[] { "TO_VARCHAR( ", qb.AsIdentifier(colDef.ColumnName), ", 'YYYY-MM-DD HH24:MI:SS.FF3' ) AS ", qb.AsIdentifier(colDef.ColumnName) });
                            }
                            else
                            {
                                // Style 126 is the ISO 8601 text form with the time part and
                                // fractional seconds.
                                qb.Append(new object[] { "CONVERT( VARCHAR(40), ", qb.AsIdentifier(colDef.ColumnName), ", 126 ) AS ", qb.AsIdentifier(colDef.ColumnName) });
                            }
                        }
                        else
                        {
                            // When IS_NULL columns are requested, nullable columns are selected
                            // together with a companion column reporting whether the value is
                            // null.
                            if (addIsNullColumns && colDef.CanBeNull)
                            {
                                qb.Append(new object[] { SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(colDef.ColumnName) });
                            }
                            else
                            {
                                qb.Append(new object[] { qb.AsIdentifier(colDef.ColumnName) });
                            }
                        }
                    }
                }
            }
            // The line break before FROM only affects the SQL text. The lock hint must come right
            // after the table name.
            qb.Append(new object[] { "\r\n FROM ", qb.AsIdentifier(boInfo.TableName) });

            if (updateLock)
            {
                qb.Append(new object[] { qb.TableUpdateLock });
            }
        }

        /// <summary>
        /// Converts object to some other desired type if possible.
        /// Only types that are supported are Int16, Int32, Int64, nullable int or Int64.
        /// </summary>
        /// <param name="val">Value that has to be converted.</param>
        /// <param name="type">Type that you want to convert to.</param>
        /// <returns>Object that was converted to the desired type.</returns>
        public static object ConvertToType(Object val, Type type)
        {
            switch(Type.GetTypeCode(type))
            {
                case TypeCode.Int16:
                    return Convert.ToInt16(val);
                case TypeCode.Int32:
                    return Convert.ToInt32(val);
                case TypeCode.Int64:
                    return Convert.ToInt64(val);
                case TypeCode.Object:
                    if (type.IsGenericType && type.Name == "Nullable`1")
                    {
                        if (!string.IsNullOrEmpty((string)val))
                        {
                            return ConvertToType(val, type.GetGenericArguments()[0]);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    break;
            }
            throw new ArgumentException("Unsupported type", "type");
        }

        /// <summary>
        /// Gets the archived historicized BO identified by given keys.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/> that is parentBOType of the archived one.</typeparam>
        /// <param name="log">The SDK Utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="keys">The historicized BO key defining arguments as string.</param>
        /// <returns>New instance of BO type or null if nothing is found.</returns>
        public static T GetArchivedBOByKey <T>(ILog log, TordeniaDbConnection dbConn, params string[] keys) where T : SboBusinessObject, new()
        {
            DbQueryBuilder qb = dbConn.DbTool.GetQueryBuilder(false);

            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

            string valueSeparator = null;
            for (int i = 0; i < boInfo.PrimaryKeys.Count; i++)
            {
                Type keyType = boInfo.PrimaryKeys[i].PropertyInfo.PropertyType;
                object keyConverted = ConvertToType(keys[i], keyType);

                qb.Append(new object[] { valueSeparator, qb.AsIdentifier(boInfo.PrimaryKeys[i].ColumnDefinition.ColumnName), " = ", qb.AsOwnType(keyConverted) });

                valueSeparator = " AND ";
            }

            var coll = new CollectionWithDispose<SboBusinessObject>();
            GetArchivedBOsByWhereClause(log, dbConn, boInfo, qb.ToString(), null, coll);

            switch (coll.Count)
            {
                case 0:
                    return null;
                case 1:
                    return (T)coll[0];
                default:
                    coll.ClearItemsWithDispose();
                    throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), coll.Count));
            }
        }

        /// <summary>
        /// Returns BO list by provided where clause.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="log">The SDK Utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="boType">Type of the business object.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <param name="updateLock">if set to <c>true</c> statement for allowing read uncommited is added.</param>
        /// <returns>List of BO that satisfies the where clause.</returns>
        static public List<T> GetBOsByWhereClause<T>(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, bool updateLock)
        {
            var res = new List<T>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(log, dbConn, typeof(T), whereClause, orderByClause, updateLock, res);
            return res;
        }

        /// <summary>
        /// Returns BO list by provided where clause with limited number of results.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="SboBusinessObject"/>.</typeparam>
        /// <param name="log">The SDK Utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="boType">Type of the business object.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <param name="resultsLimit">Determines a limit on how many results are returned.</param>
        /// <param name="updateLock">if set to <c>true</c> statement for allowing read uncommited is added.</param>
        /// <returns>List of BO that satisfies the where clause.</returns>
        static public List<T> GetBOsByWhereClause<T>(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, int resultsLimit, bool updateLock)
        {
            var res = new List<T>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(log, dbConn, typeof(T), whereClause, orderByClause, resultsLimit, updateLock, res);
            return res;
        }

        /// <summary>
        /// Returns BO list by provided where clause.
        /// </summary>
        /// <param name="log">The SDK utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="boType">Type of the business object.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <param name="updateLock">if set to <c>true</c> statement for allowing read uncommited is added.</param>
        /// <param name="coll">The collection.</param>
        public static void GetBOsByWhereClause(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            var qb = dbConn.DbTool.GetQueryBuilder(false);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];

            bool addIsNullColumns = !dbConn.ReturnsNullValues;

            AddSelectFromStatementGetBO(qb, boInfo, updateLock, 0, addIsNullColumns);
            if (!string.IsNullOrEmpty(whereClause))
            {
                qb.Append(new object[] { " WHERE ", whereClause });
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                qb.Append(new object[] { " ORDER BY ", orderByClause });
            }

            using (DbDataReader dr = dbConn.CreateCommand(qb.ToString()).ExecuteReader())
            {
                while (dr.Read())
                {
                    SboBusinessObject bo = ConvertToBO(boInfo, dr);

                    coll.Add(bo);
                }
            }
        }

        /// <summary>
        /// Helper method for getting archived BO by where clause.
        /// </summary>
        /// <param name="log">The SDK Utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="boInfo">The BO information.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <param name="coll">The colection that has to be filled.</param>
        internal static void GetArchivedBOsByWhereClause (ILog log, TordeniaDbConnection dbConn, BusinessObjectInfo boInfo, 
            string whereClause, string orderByClause, IList coll)
        {
            var qb = dbConn.DbTool.GetQueryBuilder(false);

            bool addIsNullColumns = !dbConn.ReturnsNullValues;

            AddSelectFromStatementGetBO(qb, boInfo, false, 0, addIsNullColumns);
            if (!string.IsNullOrEmpty(whereClause))
            {
                qb.Append(new object[] { " WHERE ", whereClause });
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                qb.Append(new object[] { " ORDER BY ", orderByClause });
            }

            // Every occurrence of the quoted live table name in the text is replaced by the
            // archive prefix plus the quoted archive table name. This includes occurrences inside
            // whereClause or orderByClause.
            string archivedQuery = qb.ToString().Replace(qb.AsIdentifier(boInfo.TableName), ArchivingInfo.GI.TablePrefix + qb.AsIdentifier(boInfo.ArchiveTableName));

            using (DbDataReader dr = dbConn.CreateCommand(archivedQuery).ExecuteReader())
            {
                while (dr.Read())
                {
                    SboBusinessObject bo = ConvertToBO(boInfo, dr);

                    coll.Add(bo);
                }
            }
        }

        /// <summary>
        /// Returns BO list by provided where clause. This method limits the number of results, if the supplied value is positive.
        /// </summary>
        /// <param name="log">The SDK Utilities log.</param>
        /// <param name="dbConn">The database connection.</param>
        /// <param name="boType">Type of the business object.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <param name="resultsLimit">Determines a limit on how many results are returned. 0 if query should return all results available.</param>
        /// <param name="updateLock">if set to <c>true</c> statement for allowing read uncommited is added.</param>
        /// <param name="coll">The collection.</param>
        public static void GetBOsByWhereClause(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, int resultsLimit, bool updateLock, IList coll)
        {
            var qb = dbConn.DbTool.GetQueryBuilder(false);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];

            bool addIsNullColumns = !dbConn.ReturnsNullValues;

            AddSelectFromStatementGetBO(qb, boInfo, updateLock, resultsLimit, addIsNullColumns);
            if (!string.IsNullOrEmpty(whereClause))
            {
                qb.Append(new object[] { "\r\n WHERE ", whereClause });
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                qb.Append(new object[] { "\r\n ORDER BY ", orderByClause });
            }

            using (DbDataReader dr = dbConn.CreateCommand(qb.ToString()).ExecuteReader())
            {
                while (dr.Read())
                {
                    SboBusinessObject bo = ConvertToBO(boInfo, dr);
                    coll.Add(bo);
                }
            }
        }
    }
}

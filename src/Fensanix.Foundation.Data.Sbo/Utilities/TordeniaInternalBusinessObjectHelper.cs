/*
 * Maps SboBusinessObject instances to database rows and back by reflecting over each type's
 * BusinessObjectInfo, whose column definitions decide which properties take part. Inserts, updates
 * and deletes build SQL text with a DbQueryBuilder. They require a connection that is already in a
 * transaction, and they pick the row through AddWhereClausePrimaryKeys. Reads build a SELECT
 * through AddSelectFromStatementGetBO, run it, and turn each row into an object with ConvertToBO
 * or ConvertSboRecordsetRowToBO. Loading, inserting or updating an object stores a reflection
 * clone in SelfCloneForDBUpdate, and UpdateBOUsingRecordset later compares against that clone so
 * it writes only changed columns. Archive reads reuse the same SELECT but point it at the archive
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Helper for Fensanix internal usage only. Not intended for external Fensanix applications.
    /// </summary>
    public static class TordeniaInternalBusinessObjectHelper
    {
        /// <summary>
        /// The name of the Archive db
        /// </summary>
        public static string ArchiveDatabase;

        /// <summary>
        /// Logger keyed on this helper's type. Several methods log through it instead of the log
        /// the caller passes, for example the transaction guard and the clone comparison errors in
        /// the update.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region CRUD helpers

        /// <summary>
        /// Appends "column = value" pairs for every primary-key property of bo, joined by AND and
        /// with no leading WHERE, which callers append themselves. For keys Id = 7 and Line = 2 it
        /// yields roughly Id = 7 AND Line = 2, with identifier quoting and literal form decided by
        /// the builder. With an empty PrimaryKeys collection nothing is appended.
        /// </summary>
        private static void AddWhereClausePrimaryKeys(DbQueryBuilder qb, SboBusinessObject bo)
        {
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
            
            Collection<BusinessObjectPropertyInfo> primaryKeys = boInfo.PrimaryKeys;
            // Suppresses the AND before the first pair only.
            bool first = true;
            foreach (BusinessObjectPropertyInfo boPropInfo in primaryKeys)
            {
                if (!first)
                {
                    qb.Append(" AND ");
                }
                else { first = false; }

                // Read by reflection from the live object, so the condition uses the key values
                // the object holds at call time.
                object val = boPropInfo.PropertyInfo.GetValue(bo, null);
                // The value goes into the statement text as a literal produced by AsOwnType, not
                // as a command parameter.
                qb.Append(qb.AsIdentifier(boPropInfo.ColumnDefinition.ColumnName), " = ", qb.AsOwnType(val));
            }
        }

        /// <summary>
        /// Execute INSERT query for specified Business Object. Automatically updates Id of inserted BO in case of autoincremented primary key.
        /// Doesn't touch UDFs, they are used only by DAO.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="bo"></param>
        /// <param name="connection"></param>
        /// <param name="useDateTimeMilliSec">If true, milliseconds are used in DateTime database fields. If false, milliseconds are rounded to nearest seconds.</param>
        /// <returns>Identity of inserted BO. Null if BO hasn't an autoincremented primary key. </returns>
        [CLSCompliant(false)]
        public static int? InsertBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection, bool useDateTimeMilliSec = false)
        {
            // Every write helper here refuses to run unless the connection reports an open
            // transaction, and throws TransactionMustBeStarted otherwise.
            if (!connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            Validate.IsNotNull(bo, "SboBusinessObject");
            Validate.IsNotNull(connection, "SboConnection");

            // True only for the HANA server type. That flag selects the sequence-based identity
            // path and the INSERT ... SELECT ... FROM dummy form below.
            bool isOracle = connection.ConnectionStringObject.ServerType == SboServerType.HANA;

            // useDateTimeMilliSec is passed to the builder, so DateTime literals keep or round
            // away milliseconds. Only the insert lets callers choose; delete and update always
            // pass false.
            DbQueryBuilder q_OtsAr = connection.DbTool.GetQueryBuilder(useDateTimeMilliSec);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];

            // Building and running the SQL both sit inside this try, so any failure can be
            // reported together with the statement text gathered so far.
            try
            {
                // Set once an auto-increment primary key is met. It decides both the shape of the
                // statement and how the new key is read back.
                bool identityUsed = false;

                q_OtsAr.Append("INSERT INTO ", q_OtsAr.AsIdentifier(boInfo.TableName), " ( ");

                Collection<BusinessObjectPropertyInfo> boProperties = boInfo.Properties;
                // Null before the first column, so no separator is written, then a comma for every
                // later column.
                string koma = null;

                // Values in column order, appended later as one list after the column names. Each
                // entry must therefore be added in the same iteration as its column name, or
                // values shift onto the wrong columns.
                ArrayList columnValueMap = new ArrayList();

                foreach (BusinessObjectPropertyInfo boProperty in boProperties)
                {
                    SboColumnDefinitionAttribute scd = boProperty.ColumnDefinition;
                    
                    if (scd.FieldFunctionType == TordeniaFieldFunctionType.IsChanged)
                    {
                        // set automatically in code only
                        continue;
                    }

                    // For servers other than isOracle, the key column is left out of both lists
                    // entirely, so the database assigns its value.
                    if (scd.IsAutoIncrement && scd.IsPrimaryKey)
                    {
                        // LevelKey column (Can be AutoIncrement but without PrimaryKey) need to be added to sql query.
                        identityUsed = true;
                        if (isOracle)
                        {
                            #region OCL
                            // oracle - BOs with Identity column
                            string colName = scd.ColumnName;
                            // The key column is placed at its own position in the column list, and
                            // the matching value is the sequence expression TableName_S.nextval.
                            q_OtsAr.Append(koma, q_OtsAr.AsIdentifier(colName));
                            koma = ", ";
                            // Wrapped in SqlCodeString instead of being added as a plain string
                            // value.
                            columnValueMap.Add(new SqlCodeString(q_OtsAr.AsIdentifier(boInfo.TableName + "_S") + ".nextval"));
                            #endregion
                        }
                    }
                    else if ((scd.UsedFromBoStyleVersion == 0 || scd.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion) && (scd.UsedUpToBoStyleVersion == 0 || scd.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion))
                    {
                        // Reached only inside the style-version window. A column counts when
                        // UsedFromBoStyleVersion is 0 or at most the type's
                        // TordeniaBoStyleVersion, and UsedUpToBoStyleVersion is 0 or at least it.
                        // With UsedFrom 2 and UsedUpTo 0, a version-3 type includes the column and
                        // a version-1 type omits it.
                        string colName = scd.ColumnName;
                        q_OtsAr.Append(koma, q_OtsAr.AsIdentifier(colName));
                        koma = ", ";
                        ISboBOPropertyColumnConvertor customConvertor = scd.SboBOColumnConverter;
                        object value = boProperty.PropertyInfo.GetValue(bo, null);
                        // Wrapper properties are unwrapped to ValueAsObject before conversion, so
                        // the converter and the literal see the plain value.
                        IBusinessObjectProperty itrbz = value as IBusinessObjectProperty;
                        if (itrbz != null)
                        {
                            value = itrbz.ValueAsObject;
                        }

                        if (customConvertor != null)
                        {
                            // The converter maps the property value to its column representation
                            // before the null default is applied.
                            value = customConvertor.ConvertBOPropertyToColumn(value);
                        }

                        // A null that is still null after conversion on a mandatory column is
                        // replaced by the column's DefaultValue, which is not itself passed
                        // through the converter.
                        if (value == null && boProperty.ColumnDefinition.IsMandatory)
                        {
                            value = boProperty.ColumnDefinition.DefaultValue;
                        }

                        columnValueMap.Add(value);
                    }
                }

                // With an identity on isOracle, the values include a nextval expression, so the
                // row is written as INSERT ... SELECT values FROM dummy; every other case uses a
                // VALUES list.
                if (identityUsed && isOracle)
                {
                    // ORACLE IDENTITY - BO with Identity Column
                    q_OtsAr.Append(" ) SELECT ", columnValueMap, " FROM dummy");
                }
                else
                {
                    q_OtsAr.Append(" ) VALUES ( ", columnValueMap, " )");
                }

                // The scope covers execution and the clone. Complete runs only after both succeed;
                // leaving by an exception disposes the scope uncompleted, which
                // System.Transactions treats as an abort.
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    int? identity;
                    // Only a statement with an identity needs a second read for the generated key.
                    if (identityUsed)
                    {
                        if (isOracle)
                        {
                            // oracle - currval is valid within session only
                            // the record must be inserted to let seq number spread
                            DbCommand insertCommand = connection.CreateCommand(q_OtsAr.ToString());
                            insertCommand.ExecuteNonQuery();
                            // The same command object is reused, so currval is read in the same
                            // session right after the insert that advanced the sequence.
                            insertCommand.CommandText = "SELECT " + q_OtsAr.AsIdentifier(boInfo.TableName + "_S") + ".currval FROM dummy";
                            identity = SystemInt32Convertor.ObjectToIntOrNull(insertCommand.ExecuteScalar());
                        }
                        else
                        {
                            // The identity is fetched in the same batch as the INSERT so
                            // ExecuteScalar returns the new key; SCOPE_IDENTITY() reports the last
                            // identity generated in the current scope, ignoring any raised by a
                            // trigger on the target table.
                            q_OtsAr.Append("; SELECT SCOPE_IDENTITY() AS NEWID;");	// append last inserted ID
                            identity = SystemInt32Convertor.ObjectToIntOrNull(connection.CreateCommand(q_OtsAr.ToString()).ExecuteScalar());
                        }
                    }
                    else
                    {
                        // Without an identity there is no key to read back, and the method returns
                        // null.
                        DbCommand insertCommand = connection.CreateCommand(q_OtsAr.ToString());
                        insertCommand.ExecuteNonQuery();
                        identity = null;
                    }
                    // As after an update: a later update compares against the row just inserted,
                    // not against one this object was loaded from (another company's, in a copy).
                    bo.SelfCloneForDBUpdate = CloneBOUsingReflection(log, bo, false);
                    // Reached only after the statement and the clone both succeeded.
                    ts.Complete();

                    return identity;
                }
            }
            catch (FensanixException)
            {
                // FensanixException passes through unchanged so it is not wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is wrapped together with the SQL text built so far, which may
                // be partial if building itself failed.
                throw new FensanixException(FensanixErrors.ErrorInsertingBOUsingRecordset(log, q_OtsAr.ToString(), e));
            }
        }

        /// <summary>
        /// Delete SboBusinessObject from DB without any additional code logic. Based on primary keys and table name.
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="connection"></param>
        public static void DeleteBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection)
        {
            // Same transaction guard as the insert.
            if (!connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            // Created before the try so the catch can put its text into the error.
            DbQueryBuilder q_O_Del = connection.DbTool.GetQueryBuilder(false);

            try
            {
                BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
                Validate.IsNotNull(bo, "SboBusinessObject");
                Validate.IsNotNull(connection, "SboConnection");

                q_O_Del.Append("DELETE FROM ");
                q_O_Del.Append(q_O_Del.AsIdentifier(boInfo.TableName));
                q_O_Del.Append(" WHERE ");
                // Rows are matched by primary-key values only. With a composite key, every key
                // column must match.
                AddWhereClausePrimaryKeys(q_O_Del, bo);

                // The affected-row count from ExecuteNonQuery is discarded, so deleting zero rows
                // raises no error.
                connection.CreateCommand((string)q_O_Del).ExecuteNonQuery();
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.ErrorDeletingBOUsingRecordset(log, q_O_Del.ToString(), e));
            }
        }

        /// <summary>
        /// Clone SboBusinessObject. Current logic works with all TordeNia Style Version fields and ignores CUFs.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="boSource"></param>
        /// <param name="throwExceptionOnError"></param>
        /// <returns></returns>
        public static T CloneBOUsingReflection<T>(ILog log, T boSource, bool throwExceptionOnError) where T : SboBusinessObject
        {
            try
            {

                // Uses the runtime type, so a subclass passed as T is cloned as that subclass.
                Type boType = boSource.GetType();
                BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];
                // Needs a public parameterless constructor on the runtime type. Properties outside
                // the version window keep whatever that constructor gave them.
                SboBusinessObject boTarget = (SboBusinessObject)Activator.CreateInstance(boType);
                // Copies every property inside the version window, IsChanged ones included. Each
                // value is passed to the setter exactly as the getter returned it, so
                // reference-typed values are shared between source and clone unless the setter
                // copies them.
                foreach (BusinessObjectPropertyInfo boProperty in boInfo.Properties)
                {
                    SboColumnDefinitionAttribute scd = boProperty.ColumnDefinition;
                    if (scd.UsedFromBoStyleVersion == 0 || scd.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion)
                    {
                        if (scd.UsedUpToBoStyleVersion == 0 || scd.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion)
                        {
                            object value = boProperty.PropertyInfo.GetValue(boSource, null);
                            boProperty.PropertyInfo.SetValue(boTarget, value, null);
                        }
                    }
                }

                return (T)boTarget;
            }
            catch
            {
                // Any failure, including a null boSource, either propagates or yields null.
                // Callers in this file pass false, so a failed clone leaves SelfCloneForDBUpdate
                // null, and the next update then writes every eligible column.
                if (throwExceptionOnError)
                {
                    throw;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Update SboBusinessObject in DB without any additional code logic. Based on primary keys and table name.
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="connection"></param>
        public static void UpdateBOUsingRecordset(ILog log, SboBusinessObject bo, TordeniaDbConnection connection)
        {
            // Same transaction guard as insert and delete.
            if (!connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            // Created before the try so the catch can include its text.
            DbQueryBuilder q_OUpd = connection.DbTool.GetQueryBuilder(false);

            try
            {
                #region UpdateBOUsingRecordsetWholeRow

                BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[bo.GetType()];
                Validate.IsNotNull(bo, "SboBusinessObject");
                Validate.IsNotNull(connection, "SboConnection");

                q_OUpd.Append("UPDATE ");
                q_OUpd.Append(q_OUpd.AsIdentifier(boInfo.TableName));
                q_OUpd.Append(" SET ");

                Collection<BusinessObjectPropertyInfo> boProperties = boInfo.Properties;
                string koma = null;
                bool atLeastOneFieldChanged = false;//relevant when we got both changed Properties and changed CUF fields...in this case just do update once

                foreach (BusinessObjectPropertyInfo boProperty in boProperties)
                {
                    SboColumnDefinitionAttribute scd = boProperty.ColumnDefinition;

                    // Keys are never assigned. They only identify the row in the WHERE clause.
                    if (scd.IsPrimaryKey)
                    {
                        continue;
                    }
                    if (!scd.CanBeUpdated)
                    {
                        // do not put to query
                        continue;
                    }
                    if (scd.FieldFunctionType == TordeniaFieldFunctionType.IsChanged)
                    {
                        // set automatically in code only
                        continue;
                    }

                    // Same style-version window as the insert.
                    if ((scd.UsedFromBoStyleVersion == 0 || scd.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion) && (scd.UsedUpToBoStyleVersion == 0 || scd.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion))
                    {
                        ISboBOPropertyColumnConvertor customConvertor = scd.SboBOColumnConverter;

                        object value = boProperty.PropertyInfo.GetValue(bo, null);

                        bool addThisColumn = true;

                        // Compares against the snapshot taken at load, insert or the last update;
                        // equal values, or both null, drop the column. With snapshot Qty 5 and
                        // current Qty 5, Qty is left out, while Name changed from A to B is
                        // written.
                        if (bo.SelfCloneForDBUpdate != null)
                        {
                            try
                            {
                                object valueBefore = boProperty.PropertyInfo.GetValue(bo.SelfCloneForDBUpdate, null);
                                if (valueBefore == null && value == null || valueBefore != null && valueBefore.Equals(value))
                                {
                                    addThisColumn = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed comparison is only logged. addThisColumn stays true, so
                                // the column is written anyway.
                                s_log.Error("Error during check of clone for column " + scd.ColumnName + ": ", ex);
                            }
                        }

                        // Wrapper properties override the snapshot result. They are written with
                        // NewValueAsObject only when the NewValue flag is set, and skipped
                        // otherwise even if the comparison found a difference.
                        IBusinessObjectProperty itrbz = value as IBusinessObjectProperty;
                        if (itrbz != null)
                        {
                            if ((itrbz.Flags & BOPropFlag.NewValue) != 0)
                            { value = itrbz.NewValueAsObject; }
                            else { addThisColumn = false; }
                        }

                        if (addThisColumn)
                        {

                            // Any single written column makes the statement worth sending.
                            atLeastOneFieldChanged = true;

                            // Conversion runs after the change check, so the comparison is between
                            // property values, not column values.
                            if (customConvertor != null)
                            {
                                value = customConvertor.ConvertBOPropertyToColumn(value);
                            }

                            q_OUpd.Append(koma);
                            koma = ", ";
                            q_OUpd.Append(q_OUpd.AsIdentifier(scd.ColumnName));
                            q_OUpd.Append(" = ");
                            q_OUpd.Append(q_OUpd.AsOwnType(value));
                        }
                    }
                }

                // When nothing changed, no statement is sent at all, so a SET with no assignments
                // never reaches the database.
                if (atLeastOneFieldChanged)
                {
                    q_OUpd.Append(" WHERE ");
                    AddWhereClausePrimaryKeys(q_OUpd, bo);

                    // Executed through SboRecordsetHelperCommon with this helper's logger rather
                    // than the caller's.
                    SboRecordsetHelperCommon.RunQueryNoReturn(s_log, q_OUpd, connection);
                }

                #endregion
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBOUsingRecordset(log, q_OUpd.ToString(), e));
            }

            // Outside the try, so the snapshot is refreshed only after a successful or skipped
            // update. On failure the old snapshot stays, and the same changes are found again on
            // the next call.
            bo.SelfCloneForDBUpdate = CloneBOUsingReflection(log, bo, false);
        }

        /// <summary>
        /// Used to convert a row from SboRecordset to a Business Object.
        /// </summary>
        /// <param name="rs">SboRecordset with all the relevant data fetched from Database of SBO</param>
        /// <returns>One single BO - row of given ISboRecordset converted to BusinessObject </returns>
        public static SboBusinessObject ConvertSboRecordsetRowToBO(Type typeBO, ISboRecordset rs)
        {
            // An exhausted recordset yields null instead of an object.
            if (rs.EoF)
            {
                return null;
            }

            Validate.IsNotNull(typeBO, "TypeBO");
            Validate.IsNotNull(rs, "ISboRecordset");

            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeBO];

            // A fresh object from the parameterless constructor. Wrapper properties are read from
            // it below, so its constructor must have created them.
            SboBusinessObject bo = (SboBusinessObject)Activator.CreateInstance(typeBO);

            Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

            // Remembered so it can be set after every other property.
            BusinessObjectPropertyInfo isChangedBOProperty = null;

            foreach (BusinessObjectPropertyInfo boPropertyInfo in properties)
            {
                SboColumnDefinitionAttribute boPropColumnDef = boPropertyInfo.ColumnDefinition;
                if (boPropColumnDef.FieldFunctionType == TordeniaFieldFunctionType.IsChanged)
                {
                    isChangedBOProperty = boPropertyInfo;

                    continue;
                }

                if ((boPropColumnDef.UsedFromBoStyleVersion == 0 || boPropColumnDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion) && (boPropColumnDef.UsedUpToBoStyleVersion == 0 || boPropColumnDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion))
                {
                    // Columns are read by name from the current row.
                    object value = rs[boPropColumnDef.ColumnName];

                    // DBNull becomes null before any converter sees it.
                    if (DBNull.Value.Equals(value))
                    {
                        value = null;
                    }

                    // A converter takes precedence. Without one, decimal column values are turned
                    // into double, so such properties are expected to be double.
                    ISboBOPropertyColumnConvertor customConvertor = boPropColumnDef.SboBOColumnConverter;
                    if (customConvertor != null)
                    {
                        value = customConvertor.ConvertColumnToBOProperty(value);
                    }
                    else if (value is decimal)
                    {
                        value = Convert.ToDouble(value);
                    }

                    // For wrapper-typed properties, the instance already on the new object
                    // receives the value as OldValueAsObject and is set back. Loaded values
                    // therefore count as old, not new, and an update writes them only after
                    // NewValue is flagged.
                    if (typeof(IBusinessObjectProperty).IsAssignableFrom(boPropertyInfo.PropertyInfo.PropertyType))
                    {
                        IBusinessObjectProperty boPropertyField = (IBusinessObjectProperty)boPropertyInfo.PropertyInfo.GetValue(bo, null);
                        boPropertyField.OldValueAsObject = value;
                        value = boPropertyField;
                    }
                    boPropertyInfo.PropertyInfo.SetValue(bo, value, null);
                }
            }
            // Assigned last, so the object starts with IsChanged false whatever the other setters
            // did.
            if (isChangedBOProperty != null)
            {
                isChangedBOProperty.PropertyInfo.SetValue(bo, false, null);
            }

            // Snapshot that UpdateBOUsingRecordset compares against later.
            bo.SelfCloneForDBUpdate = CloneBOUsingReflection(s_log, bo, false);

            return bo;
        }

        public static T ConvertSboRecordsetRowToBO<T>(ISboRecordset rs) where T : SboBusinessObject, new()
        {
            // The cast yields null at end of file, because null converts to any reference type.
            return (T)ConvertSboRecordsetRowToBO(typeof(T), rs);
        }

        public static CollectionWithDispose<T> ConvertSboRecordsetToBOCollection<T>(ISboRecordset rs) where T : SboBusinessObject, new()
        {
            Validate.IsNotNull(rs, "ISboRecordset");

            CollectionWithDispose<T> boCollection = new CollectionWithDispose<T>();
            // An empty recordset gives an empty collection without moving the cursor.
            if (rs.RecordCount == 0)
            {
                return boCollection;
            }
            else
            {
                // Rewinds so rows already passed by earlier reads are included. The recordset is
                // left at end of file afterwards.
                rs.MoveFirst();
                while (!rs.EoF)
                {
                    T bo = ConvertSboRecordsetRowToBO<T>(rs);
                    boCollection.Add(bo);

                    rs.MoveNext();
                }
                return boCollection;
            }
        }

        /// <summary>
        /// ConvertToBO
        /// </summary>
        /// <param name="boInfo"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static SboBusinessObject ConvertToBO(BusinessObjectInfo boInfo, IDataRecord dr)
        {
            // Same mapping as ConvertSboRecordsetRowToBO, but it reads from an IDataRecord and
            // receives the BusinessObjectInfo. That lets it run once per row of an open reader
            // without a type lookup.
            Validate.IsNotNull(boInfo, "boInfo");
            Validate.IsNotNull(dr, "IDataRecord");

            SboBusinessObject bo = (SboBusinessObject)Activator.CreateInstance(boInfo.BusinessObjectType);

            Collection<BusinessObjectPropertyInfo> properties = boInfo.Properties;

            BusinessObjectPropertyInfo isChangedBOProperty = null;

            foreach (BusinessObjectPropertyInfo boPropertyInfo in properties)
            {
                SboColumnDefinitionAttribute boPropColumnDef = boPropertyInfo.ColumnDefinition;
                if (boPropColumnDef.FieldFunctionType == TordeniaFieldFunctionType.IsChanged)
                {
                    isChangedBOProperty = boPropertyInfo;

                    continue;
                }

                if ((boPropColumnDef.UsedFromBoStyleVersion == 0 || boPropColumnDef.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion) && (boPropColumnDef.UsedUpToBoStyleVersion == 0 || boPropColumnDef.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion))
                {
                    object value = dr[boPropColumnDef.ColumnName];

                    if (DBNull.Value.Equals(value))
                    {
                        value = null;
                    }

                    ISboBOPropertyColumnConvertor customConvertor = boPropColumnDef.SboBOColumnConverter;
                    if (customConvertor != null)
                    {
                        value = customConvertor.ConvertColumnToBOProperty(value);
                    }
                    else if (value is decimal)
                    {
                        value = Convert.ToDouble(value);
                    }
                    else if (value is Int32)
                    {
                        // Int32 values narrow to Int16 for short or short? properties, so 12
                        // becomes (short)12. Values outside -32768..32767 throw OverflowException
                        // from Convert.ToInt16.
                        if (typeof(Int16) == boPropertyInfo.PropertyInfo.PropertyType || typeof(Int16?) == boPropertyInfo.PropertyInfo.PropertyType)
                        {
                            value = Convert.ToInt16(value);
                        }
                    }

                    if (typeof(IBusinessObjectProperty).IsAssignableFrom(boPropertyInfo.PropertyInfo.PropertyType))
                    {
                        IBusinessObjectProperty boPropertyField = (IBusinessObjectProperty)boPropertyInfo.PropertyInfo.GetValue(bo, null);

                        boPropertyField.OldValueAsObject = value;

                        value = boPropertyField;
                    }
                    boPropertyInfo.PropertyInfo.SetValue(bo, value, null);
                }
            }
            if (isChangedBOProperty != null)
            {
                // Set last, so a freshly read object reports no change.
                isChangedBOProperty.PropertyInfo.SetValue(bo, false, null);
            }

            // Snapshot for later change detection, as in the recordset variant.
            bo.SelfCloneForDBUpdate = CloneBOUsingReflection(s_log, bo, false);

            return bo;
        }

        /// <summary>
        /// ConvertBOToDataSet
        /// </summary>
        /// <param name="log"></param>
        /// <param name="bos"></param>
        /// <returns></returns>
        public static DataSet ConvertBOToDataSet(ILog log, IList bos)
        {
            log.Debug("Converting SboBusinessObject to DataSet");
            Validate.IsNotNull(bos, "Business Object Collection");
            // Requires a generic collection type, because its first generic argument is taken as
            // the row type.
            Validate.IsGeneric(bos.GetType(), "Business Object Collection");

            Type bo_type = bos.GetType().GetGenericArguments()[0];

            // Make all columns of the returnting table
            PropertyInfo[] properties_bo = bo_type.GetProperties();

            // Create the dataset to fill and add the columns
            DataSet ds = new DataSet();
            // Invariant culture keeps the DataSet's formatting independent of the current thread
            // culture.
            ds.Locale = CultureInfo.InvariantCulture;
            DataTable table = ds.Tables.Add("BusinessObject");

            // One column per public property of the declared element type, named after the
            // property.
            foreach (PropertyInfo property_bo in properties_bo)
            {
                // By default allow NULL values. Entity object should allow to change this.
                table.Columns.Add(property_bo.Name, Nullable.GetUnderlyingType(property_bo.PropertyType) ?? property_bo.PropertyType).AllowDBNull = true;
                log.DebugFormat("Column with name '{0}' added to the dataSet. By default DBNull values are not allowed for this column.", property_bo.Name);
            }

            // Now go through all the Properties and fill the corresponding row
            foreach (SboBusinessObject entity in bos)
            {
                // Fetch properties of the entity instead of the declared property using bo_type.GetProperties();
                // Excel for example uses hidden properties. Those are hidden for purpose of template engine.
                PropertyInfo[] entityProperties = entity.GetType().GetProperties();

                // Create row - fill data from properties - it has to be in exactly same order as the properties are
                // created.
                object[] row =
                    new object[entityProperties.Length];
                // Values are matched to columns by index, so they line up only when the runtime
                // type's property order starts with the declared type's properties.
                for (int idx = 0; idx < properties_bo.Length; ++idx)
                {
                    row[idx] = entityProperties[idx].GetValue(entity,
                                                           null);
                }
                // With acceptChanges true, the row is added in the Unchanged state. The table has
                // no primary key, so every call adds a new row.
                table.LoadDataRow(row,
                                  true);
                log.DebugFormat("Row added to the DataSet with values: {0}.", row.ToString());
            }

            return ds;
        }

        /// <summary>
        /// DoesBOExists
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="key"></param>
        /// <param name="boType"></param>
        /// <returns></returns>
        public static bool DoesBOExists(ILog log, TordeniaDbConnection connection, Type boType, object key)
        {
            string tableName;
            string primaryKeyColumName;

            // Resolves the table and one primary-key column for the type, so only a single key
            // value can be checked.
            SboBusinessObjectHelper.GetPrimaryKeyTableAndColumnName(boType, out tableName, out primaryKeyColumName);

            // Runs a count query for that key value; the recordset is disposed when the block
            // ends.
            using (ISboRecordset recordSet = SboRecordsetHelperCommon.RunQuery(log, SboCommands.GetQueryGetCountRecords(tableName, primaryKeyColumName, key, connection.DbCultureInfo), connection, null))
            {
                if (recordSet.RecordCount >= 1)
                {
                    // Returns true only for a count of exactly 1. Zero, or duplicates counted as 2
                    // or more, give false.
                    int recordsCount = Convert.ToInt32(recordSet[0]);
                    if (recordsCount == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// DoesBOExists
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="key"></param>
        /// <param name="tableName"></param>
        /// <param name="primaryKeyName"></param>
        /// <returns></returns>
        public static bool DoesBOExists(ILog log, TordeniaDbConnection connection, string tableName, string primaryKeyColumName, object key)
        {
            // Same count check as the type-based overload, with table and key column given
            // directly.
            using (ISboRecordset recordSet = SboRecordsetHelperCommon.RunQuery(log, SboCommands.GetQueryGetCountRecords(tableName, primaryKeyColumName, key, connection.DbCultureInfo), connection, null))
            {
                if (recordSet.RecordCount >= 1)
                {
                    int recordsCount = Convert.ToInt32(recordSet[0]);
                    if (recordsCount == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// GetBOByKey
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="bo"></param>
        /// <returns></returns>
        public static T GetBOByKey<T>(ILog log, TordeniaDbConnection connection, T bo)
            where T : SboBusinessObject, new()
        {
            // Plain read without an update lock.
            return GetBOByKey<T>(log, connection, bo, false);
        }

        /// <summary>
        /// GetBOByKey
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="bo"></param>
        /// <param name="updateLock"></param>
        /// <returns></returns>
        internal static T GetBOByKey<T>(ILog log, TordeniaDbConnection connection, T bo, bool updateLock)
            where T : SboBusinessObject, new()
        {
            // The builder only renders the key conditions, and its text becomes the where clause
            // of the SELECT.
            DbQueryBuilder q_OGEN_1 = connection.DbTool.GetQueryBuilder(false);
            AddWhereClausePrimaryKeys(q_OGEN_1, bo);

            CollectionWithDispose<SboBusinessObject> unitsOfMeasureColl = new CollectionWithDispose<SboBusinessObject>();
            // updateLock appends the builder's TableUpdateLock text after the table name.
            GetBOsByWhereClause(log, connection, typeof(T), q_OGEN_1.ToString(), null, updateLock, unitsOfMeasureColl);

            // Zero rows gives null, one row gives that object, and more than one is an error.
            if (unitsOfMeasureColl.Count == 0)
            {
                return null;
            }
            else if (unitsOfMeasureColl.Count == 1)
            {
                return (T)unitsOfMeasureColl[0];
            }
            else
            {
                //dispose all
                unitsOfMeasureColl.ClearItemsWithDispose();

                // Every loaded object is disposed before MoreThanOneBusinessObjectFound is thrown.
                throw
                    new FensanixException(
                        FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), unitsOfMeasureColl.Count));
            }
        }

        /// <summary>
        /// AddSelectFromStatementGetBO
        /// </summary>
        /// <param name="qb"></param>
        /// <param name="boInfo"></param>
        /// <param name="updateLock"></param>
        /// <param name="resultsLimit"></param>
        /// <param name="addIsNullColumns"></param>
        public static void AddSelectFromStatementGetBO(DbQueryBuilder qb, BusinessObjectInfo boInfo, bool updateLock, int resultsLimit, bool addIsNullColumns)
        {
            // A resultsLimit of 0 or less adds no TOP clause; 10 gives SELECT TOP 10 followed by
            // the column list.
            if (resultsLimit <= 0)
            {
                // mssql, base doesn't limit the number of results.
                qb.Append("SELECT ");
            }
            else
            {
                qb.AppendFormat("SELECT TOP {0} ", resultsLimit);
            }
            bool first = true;

            foreach (var colDef in boInfo.Properties)
            {
                var scd = colDef.ColumnDefinition;

                // IsChanged columns have no database column to select.
                if (scd.FieldFunctionType == TordeniaFieldFunctionType.IsChanged)
                {
                    // do not use in this base function
                    continue;
                }
                // Same style-version window as the writes, so reads and writes cover the same
                // columns.
                if ((scd.UsedFromBoStyleVersion == 0 || scd.UsedFromBoStyleVersion <= boInfo.TordeniaBoStyleVersion) && (scd.UsedUpToBoStyleVersion == 0 || scd.UsedUpToBoStyleVersion >= boInfo.TordeniaBoStyleVersion))
                {
                    if (!first)
                    {
                        qb.Append(", ");
                    }
                    else
                    {
                        first = false;
                    }

                    // Columns using SboDateTimeConvertor are read as text and aliased back to
                    // their own name, so ConvertToBO finds them by name and the converter parses
                    // the string. HANA formats with three fractional digits; other servers use
                    // CONVERT style 126, which is ISO 8601 text.
                    if (scd.SboBOColumnConverterType == typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors.SboDateTimeConvertor))
                    {
                        if (qb.Tool.DbServerType == DbServerType.HANA)
                        {
                            // Use microseconds format, SAP returns always 3-numbers microseconds! Before was the same as for SQL Server
                            qb.Append("TO_VARCHAR( ", qb.AsIdentifier(scd.ColumnName), ", 'YYYY-MM-DD HH24:MI:SS.FF3' ) AS ", qb.AsIdentifier(scd.ColumnName));// format.DateTime1Long
                        }
                        else
                        {
                            qb.Append("CONVERT( VARCHAR(40), ", qb.AsIdentifier(scd.ColumnName), ", 126 ) AS ", qb.AsIdentifier(scd.ColumnName));
                        }
                    }
                    else if (addIsNullColumns && scd.CanBeNull)
                    {
                        // Used only for nullable, non-date columns when addIsNullColumns is set.
                        // The select text comes from GetSelectPartsColumnAndIsColumnNull, and date
                        // columns never reach this branch.
                        qb.Append(SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(scd.ColumnName));
                    }
                    else
                    {
                        qb.Append(qb.AsIdentifier(scd.ColumnName));
                    }
                }
            }

            // FROM starts on its own line, followed by the builder-quoted table name.
            qb.Append("\r\n FROM ");

            qb.Append(qb.AsIdentifier(boInfo.TableName));

            if (updateLock)
            {
                // The lock text goes right after the table name and before any WHERE the caller
                // appends.
                qb.Append(qb.TableUpdateLock);
            }
        }

        /// <summary>
        /// GetBOsByWhereClause
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="boType"></param>
        /// <param name="whereClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="updateLock"></param>
        /// <returns></returns>
        public static List<T> GetBOsByWhereClause<T>(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, bool updateLock)
        {
            // Fills a new List<T> through the non-generic overload, using typeof(T) as the type.
            List<T> unitsOfMeasureColl = new List<T>();
            GetBOsByWhereClause(log, dbConn, typeof(T), whereClause, orderByClause, updateLock, unitsOfMeasureColl);

            return unitsOfMeasureColl;
        }

        /// <summary>
        /// GetBOsByWhereClause
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="boType"></param>
        /// <param name="whereClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="resultsLimit"></param>
        /// <param name="updateLock"></param>
        /// <returns></returns>
        public static List<T> GetBOsByWhereClause<T>(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, int resultsLimit, bool updateLock)
        {
            // Same as the overload above, with the row limit passed through.
            List<T> unitsOfMeasureColl = new List<T>();
            GetBOsByWhereClause(log, dbConn, typeof(T), whereClause, orderByClause, resultsLimit, updateLock, unitsOfMeasureColl);

            return unitsOfMeasureColl;
        }

        /// <summary>
        /// GetBOsByWhereClause
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="boType"></param>
        /// <param name="whereClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="updateLock"></param>
        /// <param name="coll"></param>
        public static void GetBOsByWhereClause(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            DbQueryBuilder q_CWH = dbConn.DbTool.GetQueryBuilder(false);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];

            // addIsNullColumns is the inverse of the connection's ReturnsNullValues.
            bool addIsNullColumns = !dbConn.ReturnsNullValues;
            AddSelectFromStatementGetBO(q_CWH, boInfo, updateLock, 0, addIsNullColumns);

            // whereClause and orderByClause are inserted as given, after the keywords, so they
            // must be SQL for the connection's dialect.
            if (!string.IsNullOrEmpty(whereClause))
            {
                q_CWH.Append(" WHERE ", whereClause);
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                q_CWH.Append(" ORDER BY ", orderByClause);
            }

            // Each row becomes an object through ConvertToBO, and the reader is disposed when the
            // loop ends or throws. coll must accept SboBusinessObject items, or IList.Add rejects
            // them.
            using (DbDataReader drBOs = dbConn.CreateCommand(q_CWH.ToString()).ExecuteReader())
            {
                while (drBOs.Read())
                {
                    SboBusinessObject bo = ConvertToBO(boInfo, drBOs);

                    coll.Add(bo);
                }
            }
        }

        /// <summary>
        /// GetBOsByWhereClause
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="boType"></param>
        /// <param name="whereClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="resultsLimit"></param>
        /// <param name="updateLock"></param>
        /// <param name="coll"></param>
        public static void GetBOsByWhereClause(ILog log, TordeniaDbConnection dbConn, Type boType, string whereClause, string orderByClause, int resultsLimit, bool updateLock, IList coll)
        {
            DbQueryBuilder q_CWH = dbConn.DbTool.GetQueryBuilder(false);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];

            bool addIsNullColumns = !dbConn.ReturnsNullValues;
            // Differs from the overload above only in the row limit and the line breaks before
            // WHERE and ORDER BY.
            AddSelectFromStatementGetBO(q_CWH, boInfo, updateLock, resultsLimit, addIsNullColumns);

            if (!string.IsNullOrEmpty(whereClause))
            {
                q_CWH.Append("\r\n WHERE ", whereClause);
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                q_CWH.Append("\r\n ORDER BY ", orderByClause);
            }

            using (DbDataReader drBOs = dbConn.CreateCommand(q_CWH.ToString()).ExecuteReader())
            {
                while (drBOs.Read())
                {
                    SboBusinessObject bo = ConvertToBO(boInfo, drBOs);

                    coll.Add(bo);
                }
            }
        }

        /// <summary>
        /// Reads Business Objects matching the given where clause from the archive table of the Business Object.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="boInfo"></param>
        /// <param name="whereClause"></param>
        /// <param name="orderByClause"></param>
        /// <param name="coll"></param>
        internal static void GetArchivedBOsByWhereClause(ILog log, TordeniaDbConnection dbConn, BusinessObjectInfo boInfo, string whereClause, string orderByClause, IList coll)
        {
            DbQueryBuilder q_CWH = dbConn.DbTool.GetQueryBuilder(false);

            bool addIsNullColumns = !dbConn.ReturnsNullValues;
            // Never takes an update lock and never limits rows.
            AddSelectFromStatementGetBO(q_CWH, boInfo, false, 0, addIsNullColumns);

            if (!string.IsNullOrEmpty(whereClause))
            {
                q_CWH.Append(" WHERE ", whereClause);
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                q_CWH.Append(" ORDER BY ", orderByClause);
            }

            // Point the query to the archive table
            string archiveSql = q_CWH.ToString().Replace(q_CWH.AsIdentifier(boInfo.TableName), ArchivingInfo.GI.TablePrefix + q_CWH.AsIdentifier(boInfo.ArchiveTableName));

            // Before execution, every occurrence of the quoted table name in the text was replaced
            // by TablePrefix from ArchivingInfo.GI followed by the quoted archive table name. That
            // includes any occurrence inside the caller's where or order by text.
            using (DbDataReader drBOs = dbConn.CreateCommand(archiveSql).ExecuteReader())
            {
                while (drBOs.Read())
                {
                    // Rows map through the live type's BusinessObjectInfo, so the archive table
                    // must expose the same column names.
                    SboBusinessObject bo = ConvertToBO(boInfo, drBOs);

                    coll.Add(bo);
                }
            }
        }

        /// <summary>
        /// Acquires Business Object of given type and primary key from Archive database.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="log"></param>
        /// <param name="dbConn"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static T GetArchivedBOByKey<T>(ILog log, TordeniaDbConnection dbConn, params string[] keys) where T : SboBusinessObject, new()
        {
            DbQueryBuilder query = dbConn.DbTool.GetQueryBuilder(false);

            // SQL Server "Two-Part" Database.Schema.TableName
            // SQL Server "Three-Part" Database.Schema.TableName
            // Oracle DbOwner.TableName
            // HANA: 
            //          SchemaName.TABLENAME [Default DB for table]
            //          SchemaName.DatabaseName.TABLENAME [Two-Part name of table from current DB]
            //          ThreePartName (This type of naming is used when cross schema access is required. For example, "select * from SchemaName2.DatabaseName2.TABLE1" is a three-part name, which will allow table joins between tables in two Schemas, or in different databases within the same schema.)
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[typeof(T)];

            string koma = null;
            // keys are matched to PrimaryKeys by position. Fewer keys than key columns throws
            // IndexOutOfRangeException at keys[i], and extra keys are ignored.
            for (int i = 0; i < boInfo.PrimaryKeys.Count; i++)
            {
                var propInfo = boInfo.PrimaryKeys[i].PropertyInfo;

                Type keyType = propInfo.PropertyType;
                // Each key string is converted to its property's type, so "42" for an int key
                // becomes 42.
                object key = ConvertToType(keys[i], keyType);
                query.Append(koma, query.AsIdentifier(boInfo.PrimaryKeys[i].ColumnDefinition.ColumnName), " = ",
                    query.AsOwnType(key));
                // Conditions after the first are joined with AND.
                koma = " AND ";
            }

            CollectionWithDispose<SboBusinessObject> coll = new CollectionWithDispose<SboBusinessObject>();
            // Runs the archive SELECT with the key conditions and no ordering.
            GetArchivedBOsByWhereClause(log, dbConn, boInfo, query.ToString(), null, coll);

            // No match gives null, and exactly one gives that object.
            if (coll.Count == 0)
            {
                return null;
            }
            if (coll.Count == 1)
            {
                return (T)coll[0];
            }


            // Several matches are all disposed before the error is thrown.
            coll.ClearItemsWithDispose();
            throw
                new FensanixException(
                    FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(T).ToString(), coll.Count));
        }

        /// <summary>
        /// Converts the wished value (string, ...) to its non-nullable or nullable type.
        /// </summary>
        /// <param name="val">The value to convert to another type</param>
        /// <param name="type">The type to which the value should be converted - can be represented with Type Type = typeof(Int32); </param>
        /// <returns></returns>
        public static object ConvertToType(object val, Type type)
        {
            // Only Int16, Int32, Int64 and their nullable forms are supported; every other type
            // throws ArgumentException.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Int16:
                    // Convert parses strings with the current culture. "abc" throws
                    // FormatException, and values out of range throw OverflowException.
                    return Convert.ToInt16(val);
                case TypeCode.Int32:
                    return Convert.ToInt32(val);
                case TypeCode.Int64:
                    return Convert.ToInt64(val);
                case TypeCode.Object: //could be nullable type
                    // Nullable<T> reports TypeCode.Object and is recognized here by its generic
                    // type name.
                    if (type.IsGenericType && type.Name == "Nullable`1")//nullable type
                    {
                        // val must be a string or null here, or the cast throws
                        // InvalidCastException. Null or empty gives null; otherwise ("7", int?)
                        // recurses as ("7", int) and returns 7.
                        if (!String.IsNullOrEmpty((string)val))
                        {
                            return ConvertToType(val, type.GetGenericArguments()[0]);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    // Any other type with TypeCode.Object, such as a class or a non-nullable
                    // struct.
                    throw new System.ArgumentException("Unsupported type", "type");
                default:
                    // Remaining type codes, including String and Decimal.
                    throw new System.ArgumentException("Unsupported type", "type");
            }
        }
        #endregion
    }
}

/*
 * Records field-level change history for business objects. Each add, update or delete of a header
 * and of its lines becomes one TordeniaHistory row per configured column whose string value
 * changed. The public AddHistory_ methods all funnel into AddHistoryForBO. It opens a transaction
 * scope, resolves the object's BusinessObjectInfo, and compares old and new values for the columns
 * configured for that operation. It then does the same for lines, matched between old and new
 * objects by primary key. The per-operation column lists come from the table's
 * TordeniaHistoryConfig and are written onto the BusinessObjectInfo from
 * BusinessObjectsInfo.Instance, where later calls find them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class TordeniaHistoryProvider : TordeniaBOProviderInternalDb<TordeniaHistory>
	{
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    #region Constructors

	    public TordeniaHistoryProvider()
	    {
	    }

		public TordeniaHistoryProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

	    #endregion

        /// <summary>
        /// Types whose info does not allow history logging are skipped entirely, with a debug
        /// message instead of an error.
        /// </summary>
        private static bool IsLoggingAllowed(BusinessObjectInfo boInfo)
        {
            if (!boInfo.LogHistoryAllowed)
            {
                s_log.DebugFormat("Logging is not allowed for business object of type {0}", boInfo.ObjectType);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Fills the info's add, update and delete column lists from the config of its table. When
        /// no config or no config lines exist, all three lists are still assigned, but empty.
        /// Callers then see a count of zero and record nothing.
        /// </summary>
        private void SetHistoryConfigurationPropertiesOnBusinessObjectInfo(BusinessObjectInfo boInfo)
        {
            // If the lists are already set, the config query is skipped, so the database is read
            // only until the info reports them set.
            if (boInfo.HasHistoryLogPropertiesSet)
            {
                return;
            }
            Collection<BusinessObjectPropertyInfo> propertiesToLogWhenAdd = new Collection<BusinessObjectPropertyInfo>();
            Collection<BusinessObjectPropertyInfo> propertiesToLogWhenUpdate = new Collection<BusinessObjectPropertyInfo>();
            Collection<BusinessObjectPropertyInfo> propertiesToLogWhenDelete = new Collection<BusinessObjectPropertyInfo>();
            TordeniaHistoryConfigProvider p = new TordeniaHistoryConfigProvider(Connection);
            TordeniaHistoryConfig historyConfig = p.GetHistoryConfigForTableName(boInfo.TableName);
            if (historyConfig != null && historyConfig.Lines.Count > 0)
            {
                // Maps each property's column name to its property info. This lets config lines,
                // which store column names, be matched to the reflection data needed to read
                // values.
                TordeniaDictionary<string, BusinessObjectPropertyInfo> columnNameToPropertyInfo = new TordeniaDictionary<string, BusinessObjectPropertyInfo>();
                foreach (BusinessObjectPropertyInfo propertyInfo in boInfo.Properties)
                {
                    columnNameToPropertyInfo.Add(propertyInfo.ColumnDefinition.ColumnName, propertyInfo);
                }
                foreach (TordeniaHistoryConfigLine configLine in historyConfig.Lines)
                {
                    BusinessObjectPropertyInfo boPropertyInfo;
                    // Config lines naming a column with no matching property are logged as
                    // warnings and ignored rather than failing the save.
                    if (columnNameToPropertyInfo.TryGetValue(configLine.ColumnName, out boPropertyInfo))
                    {
                        // One column may appear in any combination of the three lists, depending
                        // on its three flags.
                        if (configLine.LogWhenAdd)
                        {
                            propertiesToLogWhenAdd.Add(boPropertyInfo);
                        }
                        if (configLine.LogWhenDelete)
                        {
                            propertiesToLogWhenDelete.Add(boPropertyInfo);
                        }
                        if (configLine.LogWhenUpdate)
                        {
                            propertiesToLogWhenUpdate.Add(boPropertyInfo);
                        }
                    }
                    else
                    {
                        s_log.WarnFormat("No property could be found in businessobject of type '{0}' for tablename '{1}' and column name '{2}'", boInfo.ObjectType, boInfo.TableName, configLine.ColumnName);
                    }
                }
            }
            boInfo.PropertiesToLogWhenAdd = propertiesToLogWhenAdd;
            boInfo.PropertiesToLogWhenDelete = propertiesToLogWhenDelete;
            boInfo.PropertiesToLogWhenUpdate = propertiesToLogWhenUpdate;
        }

	    private BusinessObjectInfo GetBusinessObjectInfo(SboBusinessObject bo)
	    {
	        Type boType = bo.GetType();
	        // Info is looked up by the object's runtime type, so a derived business object uses
	        // its own registered info, not its base type's.
	        BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];
	        if (!IsLoggingAllowed(boInfo))
	        {
	            return null;
	        }
	        // The column lists are loaded only after the logging check passes, so disallowed types
	        // never query their history config.
	        SetHistoryConfigurationPropertiesOnBusinessObjectInfo(boInfo);
	        return boInfo;
	    }

	    private static string GetPrimaryKeyAsString(BusinessObjectInfo boInfo, SboBusinessObject bo)
	    {
	        SystemObjectConvertor conv = new SystemObjectConvertor();
	        Collection<BusinessObjectPropertyInfo> primaryKeyProperties = boInfo.PrimaryKeys;
            // History rows store a single key string, so the type must have exactly one primary
            // key. Composite or missing keys throw rather than guessing which value identifies the
            // row.
            if (primaryKeyProperties.Count != 1)
            {
                throw new FensanixException(FensanixErrors.BusinessObjectDoesNotHasOnePrimaryKey(s_log, boInfo.BusinessObjectType.ToString()));
            }
	        // The key is read by reflection and turned into a string by SystemObjectConvertor. The
	        // same convertor is used for the logged values.
	        object primaryKeyValue = primaryKeyProperties[0].PropertyInfo.GetValue(bo, null);
	        return conv.ConvertObjectToString(primaryKeyValue);
	    }

	    public void AddHistory_Add(SboBusinessObject newBo)
	    {
            // An add has no previous state, so old is null and every configured column with a
            // non-null value produces a row.
            AddHistoryForBO(null, newBo, TordeniaOperationType.Add);
	    }

	    public void AddHistory_Delete(SboBusinessObject oldBo)
	    {
	        // A delete has no new state, so new is null and the logged values are the old ones.
	        AddHistoryForBO(oldBo, null, TordeniaOperationType.Delete);
	    }

	    public void AddHistory_Update(SboBusinessObject oldBo, SboBusinessObject newBo)
	    {
	        AddHistoryForBO(oldBo, newBo, TordeniaOperationType.Update);
	    }

        private void AddHistoryForBO(SboBusinessObject oldBo, SboBusinessObject newBo, TordeniaOperationType opType)
	    {
            // With neither object present there is nothing to compare, so no transaction is
            // opened.
            if (oldBo == null && newBo == null)
            {
                return;
            }
            // Header and line rows are written in one scope, so they are committed together or not
            // at all. The scope is completed even when nothing was logged.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                SboBusinessObject bo;
                BusinessObjectInfo boInfo;
                Collection<BusinessObjectPropertyInfo> propertyInfoCollection = GetBoPropertyInfo(opType, newBo, oldBo, out boInfo, out bo);
                // Lines are only examined when the header has columns configured for this
                // operation. A change made only in lines is not recorded if the header's list for
                // that operation is empty.
                if (boInfo != null && propertyInfoCollection.Count > 0)
                {
                    SystemObjectConvertor conv = new SystemObjectConvertor();
                    string primaryKeyAsString = GetPrimaryKeyAsString(boInfo, bo);
                    AddHistoryForChangedBOProperties(opType, boInfo, conv, primaryKeyAsString, oldBo, newBo);
                    AddHistoryForBOLines(oldBo, newBo, conv);
                }
                ts.Complete();
            }
	    }

        public bool DoesHistoryNeedToBeRecorded(SboBusinessObject bo, TordeniaOperationType opType)
        {
            SboBusinessObject notUsed;
            BusinessObjectInfo boInfo;
	        // The same object is passed as both old and new, so whichever one the operation picks
	        // is this object. No values are compared; only whether any column is configured is
	        // checked.
	        Collection<BusinessObjectPropertyInfo> propertyInfoCollection = GetBoPropertyInfo(opType, bo, bo, out boInfo, out notUsed);
            // An operation type outside the three cases leaves the collection null; the
            // null-conditional then makes the comparison false.
            return boInfo != null && propertyInfoCollection?.Count > 0;
        }

        /// <summary>
        /// Chooses the object whose type describes the change: the new one for add and update, the
        /// old one for delete. The column list returned matches that operation. Both out values
        /// stay null for any other operation type.
        /// </summary>
        private Collection<BusinessObjectPropertyInfo> GetBoPropertyInfo(TordeniaOperationType opType, SboBusinessObject newBo, SboBusinessObject oldBo, out BusinessObjectInfo boInfo, out SboBusinessObject bo)
        {
            Collection<BusinessObjectPropertyInfo> propertyInfoCollection = null;
            bo = null;
            boInfo = null;
            switch (opType)
            {
                case TordeniaOperationType.Add:
                    bo = newBo;
                    boInfo = GetBusinessObjectInfo(bo);
                    propertyInfoCollection = boInfo?.PropertiesToLogWhenAdd;
                    break;
                case TordeniaOperationType.Update:
                    bo = newBo;
                    boInfo = GetBusinessObjectInfo(bo);
                    propertyInfoCollection = boInfo?.PropertiesToLogWhenUpdate;
                    break;
                case TordeniaOperationType.Delete:
                    bo = oldBo;
                    boInfo = GetBusinessObjectInfo(bo);
                    propertyInfoCollection = boInfo?.PropertiesToLogWhenDelete;
                    break;
            }
            return propertyInfoCollection;
        }

        private void AddHistoryForBOLines(SboBusinessObject oldBo, SboBusinessObject newBo, SystemObjectConvertor conv)
        {
            // Both maps are keyed by each line's primary key string. A null object gives an empty
            // map, so an add has only new lines and a delete has only old ones.
            TordeniaDictionary<string, TordeniaBusinessObjectLine> oldLinesByPrimaryKey = GetBOLinesByPrimaryKey(oldBo);
            TordeniaDictionary<string, TordeniaBusinessObjectLine> newLinesByPrimaryKey = GetBOLinesByPrimaryKey(newBo);

            // Old lines found again in the new object are compared as updates. Old lines with no
            // match are logged as deletes with null new values.
            foreach (var t in oldLinesByPrimaryKey)
            {
                TordeniaBusinessObjectLine oldLine = t.Value;
                TordeniaBusinessObjectLine newLine;
                string primaryKeyAsString = t.Key;
                // Line types are marked as allowed before their info is fetched. Without this,
                // GetBusinessObjectInfo would return null for line types whose info does not allow
                // logging, and the history calls below would dereference it.
                BusinessObjectsInfo.Instance[oldLine.GetType()].LogHistoryAllowed = true;
                BusinessObjectInfo boInfo = GetBusinessObjectInfo(oldLine);
                
                if (newLinesByPrimaryKey.TryGetValue(primaryKeyAsString, out newLine))
                {
                    AddHistoryForChangedBOProperties(TordeniaOperationType.Update, boInfo, conv, primaryKeyAsString, oldLine,
                        newLine);
                }
                else
                {
                    AddHistoryForChangedBOProperties(TordeniaOperationType.Delete, boInfo, conv, primaryKeyAsString, oldLine,
                        null);
                }
            }

            // This second pass only handles lines whose key is absent from the old object, logging
            // them as adds. Matched lines were already handled as updates in the first pass.
            foreach (var t in newLinesByPrimaryKey)
            {
                TordeniaBusinessObjectLine oldLine;
                TordeniaBusinessObjectLine newLine = t.Value;
                string primaryKeyAsString = t.Key;
                BusinessObjectsInfo.Instance[newLine.GetType()].LogHistoryAllowed = true;
                BusinessObjectInfo boInfo = GetBusinessObjectInfo(newLine);

                if (!oldLinesByPrimaryKey.TryGetValue(primaryKeyAsString, out oldLine))
                {
                    AddHistoryForChangedBOProperties(TordeniaOperationType.Add, boInfo, conv, primaryKeyAsString, null,
                        newLine);
                }
            }
        }

        /// <summary>
        /// The column list configured for the given operation is used, so adds, deletes and updates
        /// each log their own configured columns.
        /// </summary>
        private void AddHistoryForChangedBOProperties(TordeniaOperationType opType, BusinessObjectInfo boInfo, SystemObjectConvertor conv, string primaryKeyAsString, SboBusinessObject oldBo, SboBusinessObject newBo)
        {
            // Values are compared as strings with an ordinal comparison. For example, old 5 and
            // new 5 both become "5" and write nothing, while "5" and "6" write one row. On add or
            // delete the missing side is null, so only non-null values are logged.
            foreach (var boPropertyInfo in opType == TordeniaOperationType.Add ? boInfo.PropertiesToLogWhenAdd : opType == TordeniaOperationType.Delete ? boInfo.PropertiesToLogWhenDelete : boInfo.PropertiesToLogWhenUpdate)
            {
                string oldValueAsString = oldBo == null ? null : conv.ConvertObjectToString(boPropertyInfo.PropertyInfo.GetValue(oldBo, null));
                string newValueAsString = newBo == null ? null : conv.ConvertObjectToString(boPropertyInfo.PropertyInfo.GetValue(newBo, null));
                if (string.CompareOrdinal(oldValueAsString, newValueAsString) != 0)
                {
                    AddHistoryBO(boInfo.TableName, primaryKeyAsString, boPropertyInfo.ColumnDefinition.ColumnName, oldValueAsString, newValueAsString, opType);
                }
            }
        }

        private void AddHistoryBO(string tableName, string primaryKeyAsString, string columnName, string oldValue, string newValue, TordeniaOperationType opType)
        {
            // Each changed column gets its own history record. The record carries the table, key,
            // column, both values, the operation, the database user from the connection string and
            // the machine name. It is added through the base AddBO, so it joins the ambient
            // transaction scope opened by AddHistoryForBO.
            TordeniaHistory history = GetNewBO();
            history.ColumnName = columnName;
            history.OperationType = opType;
            history.TableName = tableName;
            history.PrimaryKey = primaryKeyAsString;
            history.NewValue = newValue;
            history.OldValue = oldValue;
            history.DatabaseUserName = Connection.ConnectionStringObject.DbUserName;
            history.HostName = System.Environment.MachineName;
            AddBO(history);
        }

        private TordeniaDictionary<string, TordeniaBusinessObjectLine> GetBOLinesByPrimaryKey(SboBusinessObject bo)
        {
            TordeniaDictionary<string, TordeniaBusinessObjectLine> linesByPrimaryKey = new TordeniaDictionary<string, TordeniaBusinessObjectLine>();

            if (bo != null)
            {
                // Every property the info lists as a line property is read. Its value must be a
                // non-generic IList, because the as-cast yields null for anything else and that
                // case throws.
                foreach (var linesPropertyInfo in GetBusinessObjectInfo(bo).LineProperties)
                {
                    var lines = linesPropertyInfo.GetValue(bo, null) as System.Collections.IList;
                    if (lines == null)
                    {
                        throw new FensanixException(FensanixErrors.TordeniaLinesAttributeMustBeDefinedOnACollection(s_log, linesPropertyInfo.PropertyType.ToString()));
                    }
                    foreach (TordeniaBusinessObjectLine line in lines)
                    {
                        // Each line's key comes from the info of the line's own runtime type, so
                        // lines need exactly one primary key, just like headers.
                        var lineInfo = BusinessObjectsInfo.Instance[line.GetType()];
                        string primaryKeyAsString = GetPrimaryKeyAsString(lineInfo, line);
                        linesByPrimaryKey.Add(primaryKeyAsString, line);
                    }
                }
            }

            return linesByPrimaryKey;
        }

	    public string GetQueryGetHistory(string tableName, string columnName, DateTime? from, DateTime? to, string user)
	    {
	        // Only builds the SQL text, using the connection's culture for value formatting.
	        // Running it is left to the caller, and any null filter is passed through to
	        // SboCommands as given.
	        return SboCommands.GetQueryGetHistory(tableName, columnName, from, to, user, Connection.DbCultureInfo);
	    }
	}

}

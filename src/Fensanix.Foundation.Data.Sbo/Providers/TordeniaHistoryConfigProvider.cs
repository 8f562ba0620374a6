/*
 * Provider for TordeniaHistoryConfig records, each naming a table and carrying lines that say
 * which columns are logged on add, update and delete. It validates a config before saving: the
 * table name must be set, and each line needs a non-empty column name that no other line repeats.
 * Lookup methods find the single config for a table, list a table's column names, and load all
 * configs through a view query. The history provider uses GetHistoryConfigForTableName to decide
 * which columns get history rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class TordeniaHistoryConfigProvider : TordeniaDataInternalKeyProvider<TordeniaHistoryConfig>
	{
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    public TordeniaHistoryConfigProvider()
		{
		}

		public TordeniaHistoryConfigProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		public TordeniaHistoryConfigLine GetNewAddedHistoryConfigLine(TordeniaHistoryConfig historyConfig)
		{
			// The line is created through the base GetNewLineOfBO for this config and appended to
			// its Lines. The caller gets back a line that is already attached to the config.
			TordeniaHistoryConfigLine newTordeniaHistoryConfigLine = GetNewLineOfBO<TordeniaHistoryConfigLine>(historyConfig);
            historyConfig.Lines.Add(newTordeniaHistoryConfigLine);
			return newTordeniaHistoryConfigLine;
		}

	    protected override void CheckBO(Collection<FensanixError> errors, TordeniaHistoryConfig bo, bool baseDocumentIsClosing)
	    {
	        // Base checks run first, so their errors come before the table-name and column errors
	        // added here.
	        base.CheckBO(errors, bo, baseDocumentIsClosing);
	        if (string.IsNullOrEmpty(bo.TableName))
            {
                errors.Add(FensanixErrors.TableNameNotFilledIn(s_log));
            }
            // Tracks column names already seen so that a second line for the same column is
            // reported. Matching uses string equality and is case-sensitive, so "PRICE" and
            // "price" count as different columns.
            Collection<string> createdColumnDefinitions = new Collection<string>();
	        foreach (var line in bo.Lines)
	        {
	            // A repeated column name is reported once for each extra occurrence. Two lines
	            // with an empty name raise one duplicate error plus two empty-name errors.
	            if (createdColumnDefinitions.Contains(line.ColumnName))
	            {
                    errors.Add(FensanixErrors.AlreadyHistoryConfigLineForColumnName(s_log, bo.TableName, line.ColumnName));
	            }
	            else
	            {
	                createdColumnDefinitions.Add(line.ColumnName);
	            }
	            if (string.IsNullOrEmpty(line.ColumnName))
	            {
                    errors.Add(FensanixErrors.ColumnNameNotFilledIn(s_log));
	            }
	        }
	    }

        public TordeniaHistoryConfig GetHistoryConfigForTableName(string tableName)
	    {
            s_log.DebugFormat("Getting history configuration for table with name '{0}'", tableName);
	        string queryGetHistoryConfigByTableName = SboCommands.GetQueryGetHistoryConfigByTableName(tableName, Connection.DbCultureInfo);
	        using (var recordset = SboRecordsetHelper.RunQuery(s_log, queryGetHistoryConfigByTableName, Connection))
	        {
	            int recordCount = recordset.RecordCount;
	            // The table name must select at most one config. No row returns null, one row
	            // loads the full config by its InternalKey, and two or more throw a
	            // FensanixException carrying the count.
	            switch (recordCount)
	            {
	                case 0:
                        s_log.DebugFormat("No history configuration found for tableName '{0}'.", tableName);
	                    return null;
                    case 1:
	                    int value = recordset.GetTypedValue<int>("InternalKey");
                        s_log.DebugFormat("History configuration found with key '{0}' for tableName '{1}'", value, tableName);
	                    return GetBO(value);
	                default:
                        s_log.DebugFormat("'{0}' history configuration found for tableName '{1}'", recordCount, tableName);
	                    throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaHistoryConfig).ToString(), recordCount));
	            }
	        }
	    }

        public Collection<string> GetColumnNamesForTable(string tableName)
        {
            Collection<string> columnNames = new Collection<string>();
            // Unlike the other queries here, this one is built from the whole connection rather
            // than only its culture.
            string query = SboCommands.GetQueryGetColumnsForTable(tableName, Connection);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Each row contributes its COLUMN_NAME value in recordset order. An empty result
                // gives an empty collection, never null.
                while (!recordset.EoF)
                {
                    columnNames.Add(recordset.GetTypedValue<string>("COLUMN_NAME"));
                    recordset.MoveNext();
                }
            }
            return columnNames;
        }

	    public Collection<TordeniaHistoryConfig> GetAllHistoryConfigs()
	    {
	        Collection<TordeniaHistoryConfig> historyConfigs = new Collection<TordeniaHistoryConfig>();
	        using (var view = GetAllHistoryConfigsView())
	        {
	            // Every row of the view triggers a separate GetBO, so each config is returned
	            // fully loaded with its lines. This costs one load per config on top of the view
	            // query.
	            while (!view.EoF)
	            {
	                historyConfigs.Add(GetBO(view.InternalKey));
	                view.MoveNext();
	            }
	        }
	        return historyConfigs;
	    }

	    public TordeniaGetAllHistoryConfigsView GetAllHistoryConfigsView()
	    {
            s_log.DebugFormat("Getting all history configs");
	        TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
	        string query = SboCommands.GetQueryGetAllHistoryConfigs();
	        // The returned view is a cursor the caller must dispose, as GetAllHistoryConfigs does
	        // with its using block.
	        return provider.RunQuery<TordeniaGetAllHistoryConfigsView>(query);
        }

	    public TordeniaGetAllTableNamesForHistoryConfigsView GetAllTableNamesNames()
        {
            s_log.DebugFormat("Getting all history configs");
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryGetAllTableNamesForHistoryConfig();
            // Returns the view without iterating it, so the caller owns and disposes it.
            return provider.RunQuery<TordeniaGetAllTableNamesForHistoryConfigsView>(query);
        }
	}
}

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Convertors;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// This class provides access to TordeniaParameterValue data.
    /// </summary>
    public class TordeniaParameterValueProvider : TordeniaDataInternalKeyProvider<TordeniaParameterValue>
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The property parameter values by parameter code.
        /// </summary>
        private static readonly TordeniaDictionary<string, TordeniaDictionary<string, TordeniaParameterValue>> s_propertyParameterValuesByParameterCode = new TordeniaDictionary<string, TordeniaDictionary<string, TordeniaParameterValue>>();

        /// <summary>
        /// The parameter set.
        /// </summary>
        private static string s_parameterSet = "DEFAULT"; // $NON-NLS$

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaParameterValueProvider" /> class.
        /// </summary>
        public TordeniaParameterValueProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaParameterValueProvider" /> class.
        /// </summary>
        /// <param name="conn">Assigned TordeniaDbConnection.</param>
        public TordeniaParameterValueProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets the parameter values as dictionary.
        /// </summary>
        /// <param name="propertyCode">The property code.</param>
        /// <param name="fillParameterValueObject">If set to <see langword="true"/> the <see cref="TordeniaParameterValue.ParameterValueObject"/> will be filled.</param>
        /// <returns>The collection of property values.</returns>
        /// <exception cref="FensanixException">There is a BO with the same key in the collection already.</exception>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParameterValuesAsDictionary(string propertyCode, bool fillParameterValueObject)
        {
            return GetParameterValuesAsDictionary(propertyCode, fillParameterValueObject, generalParameterCodeAsKey: false);
        }

        /// <summary>
        /// Gets the parameter values as dictionary.
        /// </summary>
        /// <param name="propertyCode">The property code.</param>
        /// <param name="fillParameterValueObject">If set to <see langword="true"/> the <see cref="TordeniaParameterValue.ParameterValueObject"/> will be filled.</param>
        /// <param name="generalParameterCodeAsKey">If set to <see langword="true"/> the collection key is set to <see cref="TordeniaParameterValue.GeneralParameterCode"/> else parameter code is used.</param>
        /// <param name="fromCache">If set is <see langword="false"/> it forces to read value from DB.</param>
        /// <param name="useDefaultValueIfNeeded">If set is <see langword="false"/> it does not use Default if Current type is not set.</param>
        /// <returns>The collection of property values.</returns>
        /// <exception cref="FensanixException">There is a BO with the same key in the collection already.</exception>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParameterValuesAsDictionary(string propertyCode, bool fillParameterValueObject, bool generalParameterCodeAsKey, bool fromCache = true, bool useDefaultValueIfNeeded = true)
        {
            // The cache is keyed by property code and the options that shape the result, so each
            // combination is loaded and cached on its own; pass fromCache false to rebuild it.
            TordeniaDictionary<string, TordeniaParameterValue> propertyParameterOrderByParameterCode;
            string cacheKey = propertyCode + "|" + fillParameterValueObject + "|" + generalParameterCodeAsKey + "|" + useDefaultValueIfNeeded;

            // With fromCache false the database is always read and the fresh dictionary replaces
            // whatever was cached for this property.
            if (!fromCache || !s_propertyParameterValuesByParameterCode.TryGetValue(cacheKey, out propertyParameterOrderByParameterCode))
            {
                // Values are read for the current static ParameterSet, so the cache is valid only
                // while that set stays unchanged.
                Collection<TordeniaParameterValue> propertyParameterOrder = GetParameterValues(propertyCode, fillParameterValueObject, useDefaultValueIfNeeded);

                propertyParameterOrderByParameterCode = new TordeniaDictionary<string, TordeniaParameterValue>();
                foreach (TordeniaParameterValue bo in propertyParameterOrder)
                {
                    // Add throws on a duplicate key, for example two rows that share one general
                    // parameter code when generalParameterCodeAsKey is true.
                    propertyParameterOrderByParameterCode.Add(generalParameterCodeAsKey ? bo.GeneralParameterCode : bo.ParameterCode, bo);
                }

                // The cache is a static shared by all instances and connections, and nothing here
                // locks it.
                s_propertyParameterValuesByParameterCode[cacheKey] = propertyParameterOrderByParameterCode;
            }

            // The returned dictionary is the cached instance itself, so a caller that changes it
            // changes the cache for everyone.
            return propertyParameterOrderByParameterCode;
        }

        /// <summary>
        /// Gets or Sets the parameter set code.
        /// All property value operations will be executed with the parameters of this parameter set.
        /// </summary>
        public static string ParameterSet
        {
            get
            {
                return s_parameterSet;
            }

            set
            {
                // A null set falls back to DEFAULT; the cache is then cleared because its entries
                // were loaded for the previous set.
                s_parameterSet = value ?? "DEFAULT";
                ClearPropertyParameterValuesByParameterCodeCache();
            }
        }

        /// <summary>
        /// Clears the property parameter values by parameter code cache.
        /// </summary>
        public static void ClearPropertyParameterValuesByParameterCodeCache()
        {
            // Call this after parameter values change in the database, since cached dictionaries
            // are otherwise never refreshed.
            s_propertyParameterValuesByParameterCode.Clear();
        }

        /// <summary>
        /// Helper method for get the parameter value.
        /// </summary>
        /// <typeparam name="T">The type of the Parameter Value</typeparam>
        /// <param name="parameters">The parameters collection.</param>
        /// <param name="parameterCode">The parameter code.</param>
        /// <returns>The parameter value if it is found.</returns>
        public static T GetParameterValue<T>(IDictionary<string, TordeniaParameterValue> parameters, string parameterCode)
        {
            // No default is supplied, so a code that cannot be resolved throws instead of
            // returning default(T).
            return GetParameterValueInternal<T>(parameters, parameterCode);
        }

        /// <summary>
        /// Helper method for get the parameter value.
        /// </summary>
        /// <typeparam name="T">The type of the Parameter Value</typeparam>
        /// <param name="parameters">The parameters collection.</param>
        /// <param name="parameterCode">The parameter code.</param>
        /// <param name="defaultValue">The default value to use.</param>
        /// <returns>The parameter value if it is found otherwise the <c>defaultValue</c>.</returns>
        public static T GetParameterValue<T>(IDictionary<string, TordeniaParameterValue> parameters, string parameterCode, T defaultValue)
        {
            // Passing true makes a missing code return defaultValue instead of throwing.
            return GetParameterValueInternal(parameters, parameterCode, defaultValue, true);
        }

        /// <summary>
        /// Helper method for get the parameter value.
        /// </summary>
        /// <typeparam name="T">The type of the Parameter Value</typeparam>
        /// <param name="parameters">The parameters collection.</param>
        /// <param name="parameterCode">The parameter code.</param>
        /// <param name="defaultValue">The default value to use.</param>
        /// <param name="defaultValueDefined">If set to <see langword="true"/> the default value provided will be used, otherwise an exception may be thrown.</param>
        /// <returns>The parameter value if it is found otherwise the <c>defaultValue</c>.</returns>
        private static T GetParameterValueInternal<T>(IDictionary<string, TordeniaParameterValue> parameters, string parameterCode, T defaultValue = default(T), bool defaultValueDefined = false)
        {
            if (parameters != null)
            {
                TordeniaParameterValue parameterValue;

                // An exact key match wins over either suffix lookup below.
                if (parameters.TryGetValue(parameterCode, out parameterValue))
                {
                    // The cast fails unless the dictionary was built with fillParameterValueObject
                    // true and the stored object is of type T; a null object cast to a value type
                    // also throws.
                    return (T)parameterValue.ParameterValueObject;
                }

                // Despite the name, this is the first dot, so in "A.B.C" the code is cut to "B.C".
                int lastIndexOfDot = parameterCode.IndexOf('.');
                if (lastIndexOfDot >= 0)
                {
                    // full qualified parameter code (with extension)
                    if (parameterCode.Length > lastIndexOfDot + 1 && parameters.TryGetValue(parameterCode.Substring(lastIndexOfDot + 1), out parameterValue))
                    {
                        // For example "EXT.Code" falls back to the short key "Code" when the
                        // qualified key is absent.
                        return (T)parameterValue.ParameterValueObject;
                    }
                }
                else
                {
                    // short qualified parameter code (without extension)
                    string searchedEnding = "." + parameterCode;
                    // For a short code such as "Code" the first key ending in ".Code" is used;
                    // with several extensions sharing the name, the dictionary's enumeration order
                    // picks one.
                    string qualifyedParameterCode = parameters.Keys.FirstOrDefault(k => k.EndsWith(searchedEnding));

                    if (qualifyedParameterCode != null)
                    {
                        return (T)parameters[qualifyedParameterCode].ParameterValueObject;
                    }
                }
            }

            // ok, we did not find the parameter with or without the extension, try to return the default
            if (defaultValueDefined)
            {
                // A null dictionary lands here too and is treated like a missing parameter.
                return defaultValue;
            }

            // The exception is built with the logger, so the missing code is also logged.
            throw new FensanixException(FensanixErrors.ParameterValueMissingForExtension(s_log, parameterCode));
        }

        /// <summary>
        /// Gets all parameter values for all property codes.
        /// </summary>
        /// <returns>The collection of parameter values.</returns>
        public Collection<TordeniaParameterValue> GetAllParameterValues()
        {
            var parameterValues = new Collection<TordeniaParameterValue>();
            // A null where clause reads every row of every parameter set.
            GetBOsByWhereClause(typeof(TordeniaParameterValue), null, null, false, parameterValues);
            return parameterValues;
        }

        /// <summary>
        /// Gets the all parameter sets.
        /// </summary>
        /// <returns>A list of parameter sets.</returns>
        public List<string> GetAllParameterSets()
        {
            List<string> parameterSets = new List<string>();
            // Each row of this query is expected to carry a ParameterSet column.
            DbQueryBuilder commandText = SboCommands.GetAllParameterSets(Connection.DbTool);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, commandText, Connection))
            {
                while (!recordset.EoF)
                {
                    parameterSets.Add(recordset.GetTypedValue<string>("ParameterSet"));
                    recordset.MoveNext();
                }
            }

            return parameterSets;
        }

        /// <summary>
        /// Gets the parameter value by code.
        /// </summary>
        /// <param name="parameterCode">The parameter code.</param>
        /// <param name="parameterSet">The parameter set.</param>
        /// <returns>TordeniaParameterValue BO.</returns>
        public TordeniaParameterValue GetParameterValueByFilteringOnCodes(string parameterCode, string parameterSet = "DEFAULT")     // $NON-NLS-1$
        {
            var bosCollection = new Collection<TordeniaParameterValue>();

            DbQueryBuilder whereClauseBuilder = Connection.DbTool.GetQueryBuilder(false);
            whereClauseBuilder.EscColumnName("ParameterCode").Eq.String_(parameterCode).And // $NON-NLS$
                              .EscColumnName("ParameterSet").Eq.String_(parameterSet);      // $NON-NLS$

            // Only the first matching row is returned; any others are ignored.
            GetBOsByWhereClause(typeof(TordeniaParameterValue), whereClauseBuilder.ToString(), null, false, bosCollection);

            if (bosCollection.Count > 0)
            {
                return bosCollection[0];
            }

            // Null means no row matched this code in the given set.
            return null;
        }

        /// <summary>
        /// Gets the parameter value by code.
        /// </summary>
        /// <param name="parameterCode">The parameter code.</param>
        /// <returns>TordeniaParameterValue BO.</returns>
        public Collection<TordeniaParameterValue> GetParameterValuesByFilteringOnCodes(string parameterCode)
        {
            var parameterValueBOs = new Collection<TordeniaParameterValue>();
            DbQueryBuilder whereClause = Connection.DbTool.GetQueryBuilder(false);
            // No parameter set filter is applied, so one row per set can come back.
            whereClause.EscColumnName("ParameterCode").Eq.String_(parameterCode);
            GetBOsByWhereClause(typeof(TordeniaParameterValue), whereClause.ToString(), null, false, parameterValueBOs);

            return parameterValueBOs;
        }

        /// <summary>
        /// Gets the parameters by property code.
        /// </summary>
        /// <param name="propertyCode">The property code.</param>
        /// <param name="fillParameterValueObject">Fills the parameter value object with the _real_ value if its is <see langword="true"/>.</param>
        /// <param name="useDefaultValueIfNeeded">If set is <see langword="false"/> it does not use Default if Current type is not set.</param>
        /// <returns>A list of parameter values for the given property.</returns>
        public Collection<TordeniaParameterValue> GetParameterValues(string propertyCode, bool fillParameterValueObject, bool useDefaultValueIfNeeded = true)
        {
            DbQueryBuilder queryBuilder = SboCommands.GetQueryGetParameterValue(propertyCode, ParameterSet, useDefaultValueIfNeeded, Connection.DbTool);

            var commandProvider = new TordeniaCommandProviderInternal(Connection);
            var convertorProvider = new TordeniaConvertorProvider(Connection);
            var parameterValues = new Collection<TordeniaParameterValue>();
            using (ISboRecordset recordset = commandProvider.RunQuery(queryBuilder))
            {
                while (!recordset.EoF)
                {
                    TordeniaParameterValue tordeniaParameterValue = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<TordeniaParameterValue>(recordset);
                    // These columns are not part of the mapped business object and are copied from
                    // the joined query by name.
                    tordeniaParameterValue.ConvertorCode = recordset.GetTypedValue<string>("ConvertorCode");
                    tordeniaParameterValue.ParameterName = recordset.GetTypedValue<string>("Name");
                    tordeniaParameterValue.GeneralParameterCode = recordset.GetTypedValue<string>("GeneralParameterCode");
                    tordeniaParameterValue.ParameterSet = recordset.GetTypedValue<string>("ParameterSet");

                    if (fillParameterValueObject)
                    {
                        IConvertor convertor = convertorProvider.GetConvertor(tordeniaParameterValue.ConvertorCode);
                        // The string value is converted through the convertor named on the row, so
                        // an unknown convertor code fails here.
                        tordeniaParameterValue.ParameterValueObject = convertor.ConvertStringToObject(recordset.GetTypedValue<string>("ParameterValue"));
                    }

                    parameterValues.Add(tordeniaParameterValue);
                    recordset.MoveNext();
                }
            }

            return parameterValues;
        }

        /// <summary>
        /// Gets specific parameter value from Data without any validation or actions. Use it for fastest getting of the value.
        /// </summary>
        /// <param name="propertyCode">The property code.</param>
        /// <param name="parameterCode">The parameter code.</param>
        /// <param name="generalParameterCode">The general parameter code.</param>
        /// <returns> The TordeniaParameterValue value. </returns>
        public TordeniaParameterValue GetParameterValueFromData(string propertyCode, string parameterCode, string generalParameterCode)
        {
            // The current static ParameterSet is used, not a per-instance set.
            string query = SboCommands.GetQueryGetParameterValueFromData(propertyCode, parameterCode, generalParameterCode, ParameterSet, Connection.DbCultureInfo);
            var commandProvider = new TordeniaCommandProviderInternal(Connection);
            TordeniaParameterValue parameterValue = null;
            using (ISboRecordset recordSet = commandProvider.RunQuery(query))
            {
                if (!recordSet.EoF)
                {
                    // Only the key is read from the query; the object is loaded again via GetBO,
                    // which costs a second query.
                    parameterValue = GetBO(recordSet.GetTypedValue<int>("InternalKey"));
                }
            }

            return parameterValue;
        }

        /// <summary>
        /// Checks the the bo.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="bo">The bo.</param>
        /// <param name="baseDocumentIsClosing">This is used to validations if the transaction / data is closed.</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaParameterValue bo, bool baseDocumentIsClosing)
        {
            // Base checks run first so their errors come ahead of the general parameter check.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Validate data consistency, check if there is exists a General parameter code for the parameter value.
            
            // no parameter set needed here => if it would be there, the prior general parameter validation would be out of date
            string query = SboCommands.GetQueryGetGeneralParameterCode(bo.GeneralParameterCode, Connection.DbCultureInfo);
            
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                // if the generalParameterCode doesn't exist recordset will be empty.
                if (recordset.EoF)
                {
                    // The error is collected rather than thrown, so saving is blocked by the
                    // caller's handling of the collection.
                    errors.Add(FensanixErrors.GeneralParameterCodeNotFoundForParameterValue(s_log, bo.GeneralParameterCode));
                }
            }
        }

        /// <summary>
        /// Adds the business object.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <returns>
        /// New BO key.
        /// </returns>
        public override string AddBO(TordeniaParameterValue bo)
        {
            string key = base.AddBO(bo);
            // History is written only after the base add returns, so it records the values that
            // were saved.
            AddParameterValueHistory(bo);
            return key;
        }

        /// <summary>
        /// Adds the history of the parameter value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        private void AddParameterValueHistory(TordeniaParameterValue bo)
        {
            // TORDENIA Internal DB need to be filled after every action, for example before PG selection. But the main problem is here, in SET workflow. In _this_ case, when is used SPR000, the procedure tries to read value from History table
            // when the value is still a part of opened transaction, so insert action does not yet finished and then it fails. Temporary workaround is to hide all errors.
            try
            {
                // Any failure here is swallowed, so the main add or update stays successful even
                // when no history row gets written.
                var histProvider = new TordeniaParameterValueHistoryProvider(Connection);
                TordeniaParameterValueHistory parameterValueHistoryRecord = histProvider.GetNewBO();
                parameterValueHistoryRecord.Canceled = bo.Canceled;
                parameterValueHistoryRecord.ConvertorCode = bo.ConvertorCode;
                parameterValueHistoryRecord.GeneralParameterCode = bo.GeneralParameterCode;
                parameterValueHistoryRecord.ParameterCode = bo.ParameterCode;
                parameterValueHistoryRecord.ParameterName = bo.ParameterName;
                parameterValueHistoryRecord.ParameterSet = bo.ParameterSet;
                parameterValueHistoryRecord.ParameterValue = bo.ParameterValue;
                // The history record gets the same object reference, not a copy.
                parameterValueHistoryRecord.ParameterValueObject = bo.ParameterValueObject;
                parameterValueHistoryRecord.PropertyCode = bo.PropertyCode;

                histProvider.AddBO(parameterValueHistoryRecord);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates the business object.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <param name="onlyUpdateHeader">if set to <see langword="true" /> the base provider will try to only update header fields.</param>
        /// <param name="baseDocumentIsClosing">This is used to validations if the transaction / data is closed.</param>
        public override void UpdateBO(TordeniaParameterValue bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // Every update, including header-only ones, adds a new history row.
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
            AddParameterValueHistory(bo);
        }
    }
}

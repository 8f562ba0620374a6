/*
 * Creates, updates and deletes the configuration data and schema objects that the database updater
 * installs. Most helpers follow one upsert pattern: a provider is built on the current connection,
 * a business object is looked up by code or created with that code, fields are assigned, the
 * object is added or updated, and it is disposed in a finally block. Other methods register user
 * tables, user objects and user fields; create views, functions and procedures inside a
 * transaction scope on a separate direct connection; check that the transaction-notification hook
 * is installed; and refresh workflow script data from embedded resources. User interaction goes
 * through raised events, so the host decides how prompts and popups appear.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Handles the Database version related operations
    /// </summary>
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        #region Private Methods

        /// <summary>
        /// Removes every valid value stored under the qualified key "extensionCode.parameterCode"
        /// and then those under the bare parameterCode; for example, extension "WMS" and parameter
        /// "MODE" clear "WMS.MODE" first and then "MODE". A null or empty lookup result is skipped.
        /// </summary>
        private void DeleteParameterValidValues( string parameterCode, string extensionCode )
        {
            var parameterValidValuesProvider = new TordeniaParameterValidValuesProvider( this.Connection );
            Collection<TordeniaParameterValidValues> parameterValidValues = null;

            try
            {
                parameterValidValues = parameterValidValuesProvider.GetAllParameterValidValues( extensionCode + "." + parameterCode );

                if (parameterValidValues?.Count > 0)
                {
                    foreach (var parameterValidValue in parameterValidValues)
                        parameterValidValuesProvider.DeleteBO( parameterValidValue );
                }

                parameterValidValues = parameterValidValuesProvider.GetAllParameterValidValues( parameterCode );

                if (parameterValidValues?.Count > 0)
                {
                    foreach (var parameterValidValue in parameterValidValues)
                        parameterValidValuesProvider.DeleteBO( parameterValidValue );
                }
            }
            finally
            {
                // Only the collection held in the variable at this point is disposed, which is the
                // result of the most recent lookup that returned.
                if (parameterValidValues?.Count > 0)
                {
                    foreach (var parameterValidValue in parameterValidValues)
                        parameterValidValue?.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes a single valid value identified by parameter code and value; nothing happens
        /// when the lookup returns null.
        /// </summary>
        private void DeleteParameterValidValue( string parameterCode, string parameterValidValue )
        {
            var parameterValidValuesProvider = new TordeniaParameterValidValuesProvider( this.Connection );
            TordeniaParameterValidValues tordeniaParameterValidValue = null;

            try
            {
                tordeniaParameterValidValue = parameterValidValuesProvider.GetParameterValidValue( parameterCode, parameterValidValue );

                if (tordeniaParameterValidValue != null)
                    parameterValidValuesProvider.DeleteBO( tordeniaParameterValidValue );
            }
            finally
            {
                tordeniaParameterValidValue?.Dispose();
            }
        }

        /// <summary>
        /// Adds or updates the valid values for a parameter based on a static class
        /// </summary>
        /// <param name="parameterCode">Parameter code</param>
        /// <param name="staticClassType">Any static class type containing fields with constant strings and description attributes to these fields (e.g. OperationMode)</param>
        public void AddUpdateParameterValidValues( string parameterCode, Type staticClassType )
        {
            foreach (var field in staticClassType.GetFields())
            {
                foreach (var attr in field.GetCustomAttributes( typeof( System.ComponentModel.DescriptionAttribute ), false ))
                    AddUpdateParameterValidValue( parameterCode, (string)field.GetValue( null ), ((System.ComponentModel.DescriptionAttribute)attr).Description );
            }
        }

        /// <summary>
        /// Upserts an inventory lock status by code. Unlike the sibling helpers, it builds its
        /// provider on SboConnection rather than Connection.
        /// </summary>
        private void AddUpdateInventoryLockStatus( string code, string name )
        {
            var provider = new TordeniaInventoryLockingStatusProvider( this.SboConnection );
            TordeniaInventoryLockingStatus bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO( code );

                // A missing record is created here and receives its code once. Existing records
                // keep their code and only get a new Name.
                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;

                if (isNew)
                    provider.AddBO( bo );
                else
                    provider.UpdateBO( bo );
            }
            finally
            {
                bo?.Dispose();
            }
        }

        /// <summary>
        /// Shorthand overload that sets all four extra flags (replenish, production, pick location,
        /// quarantine shipping) to false.
        /// </summary>
        private void AddUpdateQualityStatus( string code, string name, bool canBeShipped, string[] qualityStatusTransitions )
        {
            AddUpdateQualityStatus(code, name, canBeShipped, false, false, false, false, qualityStatusTransitions);
        }

        /// <summary>
        /// Upserts a quality status and merges its allowed transitions. Transitions already on the
        /// record are never removed; only target codes that are not yet present are appended.
        /// </summary>
        private void AddUpdateQualityStatus( string code, string name, bool canBeShipped, bool canBePickedForReplenish, bool canBePickedForProduction, bool canBePutOnPickLocation, bool canBeShippedUnderQuarantine, string[] qualityStatusTransitions )
        {
            var provider = new TordeniaQualityStatusProvider( Connection );
            TordeniaQualityStatus bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO( code );

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;
                bo.CanBeShipped = canBeShipped;
                bo.CanBePickedForReplenish = canBePickedForReplenish;
                bo.CanBePickedForProduction = canBePickedForProduction;
                // CanBeUsedForProduction has no parameter of its own and is always given the same
                // value as canBePickedForProduction.
                bo.CanBeUsedForProduction = canBePickedForProduction;
                bo.CanBePutOnPickLocation = canBePutOnPickLocation;
                bo.CanBeShippedUnderQuarantine = canBeShippedUnderQuarantine;

                // A null transitions array leaves the transition list untouched, while the flags
                // and name are still written.
                if (qualityStatusTransitions != null)
                {
                    foreach (var qualityStatusTransition in qualityStatusTransitions)
                    {
                        bool isAlreadyAdded = false;

                        // Linear scan over the existing transitions, matched on the target status
                        // code with ordinal string equality.
                        foreach (var existingTransition in bo.QualityStatusTransitions)
                        {
                            if (existingTransition.GoToQualityStatusCode == qualityStatusTransition)
                            {
                                isAlreadyAdded = true;
                                break;
                            }
                        }

                        // Asks the provider for a new transition attached to this status, then
                        // sets its target code. The row is persisted together with the status by
                        // the AddBO or UpdateBO below.
                        if (isAlreadyAdded == false)
                            provider.GetNewAddedQualityStatusTransition( bo ).GoToQualityStatusCode = qualityStatusTransition;
                    }
                }

                if (isNew)
                    provider.AddBO( bo );
                else
                    provider.UpdateBO( bo );
            }
            finally
            {
                bo.Dispose();
            }
        }

        /// <summary>
        /// Upserts an application type by code, writing only its name.
        /// </summary>
        private void AddUpdateApplicationType( string code, string name )
        {
            var provider = new TordeniaApplicationTypeProvider( this.Connection );
            TordeniaApplicationType bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO( code );

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;

                if (isNew)
                    provider.AddBO( bo );
                else
                    provider.UpdateBO( bo );
            }
            finally
            {
                bo?.Dispose();
            }
        }

        /// <summary>
        /// Despite the name, this helper also updates an existing record. When a record with the
        /// code already exists, its name, item code and active flag are overwritten.
        /// </summary>
        private void AddThreePLInvoiceItemType(string code, string name, string itemCode, bool isActive)
        {
            var provider = new TordeniaThreePLInvoicingProvider(this.Connection);
            TordeniaThreePLInvoicingConfig bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO(code);

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;
                bo.ItemCode = itemCode;
                bo.IsActive = isActive;

                if (isNew)
                    provider.AddBO(bo);
                else
                    provider.UpdateBO(bo);
            }
            finally
            {
                bo?.Dispose();
            }
        }

        /// <summary>
        /// Upserts an interface type by code, writing only its name.
        /// </summary>
        private void AddUpdateInterfaceType(string code, string name)
        {
            var provider = new TordeniaInterfaceTypeProvider(this.Connection);
            TordeniaInterfaceType bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO(code);

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;

                if (isNew)
                    provider.AddBO(bo);
                else
                    provider.UpdateBO(bo);
            }
            finally
            {
                bo?.Dispose();
            }
        }

        /// <summary>
        /// Default overload that passes blockUpdate as true, so an existing configuration row is
        /// left as stored and only missing rows are inserted.
        /// </summary>
        private void AddUpdateTordeniaConfig( string code, string name, string convertorCode, bool isSystemConfig, string configValue )
        {
            AddUpdateTordeniaConfig(code, name, convertorCode, isSystemConfig, configValue, true);
        }

        /// <summary>
        /// Inserts a configuration entry when the code is missing. Existing entries are saved only
        /// when blockUpdate is false.
        /// </summary>
        private void AddUpdateTordeniaConfig( string code, string name, string convertorCode, bool isSystemConfig, string configValue, bool blockUpdate )
        {
            var provider = new TordeniaConfigProvider( this.Connection );
            TordeniaConfig bo = null;

            try
            {
                bool isNew = false;
                bo = provider.GetBO( code );

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                bo.Name = name;
                bo.ConvertorCode = convertorCode;
                bo.IsSystemConfig = isSystemConfig;
                bo.ConfigValue = configValue;

                // When blockUpdate is true and the record exists, the assignments above change
                // only the in-memory object. Because it is disposed without being saved, the
                // stored value is kept; for example, a value the customer set to "10" survives an
                // updater run that supplies "5".
                if (isNew)
                    provider.AddBO( bo );
                else
                {
                    if (!blockUpdate)
                        provider.UpdateBO( bo );
                }
            }
            finally
            {
                bo?.Dispose();
            }
        }

        #region Class Methods

        /// <summary>
        /// Check if Fensanix system objects (SPs) were installed on this SBO DB
        /// </summary>
        /// <param name="conn">Connection to use</param>
        public static bool IsStoredProcedureOfFensanixInstalled( TordeniaDbConnection conn )
        {
            // Returns true only when the transaction-notification procedure exists and answers the
            // test call with the expected marker value. Failures are logged through s_log and
            // return false rather than throwing.
            string command;

            // HANA keeps procedures in SYS.PROCEDURES with upper-case names scoped to the current
            // schema. Other servers are queried through sys.all_objects, where type 'P' marks a
            // stored procedure.
            if (conn.DbTool.DbServerType != Fensanix.Foundation.Data.DbClient.DbServerType.HANA)
            {
                command = @"SELECT COUNT(1) AS SP
					FROM       sys.all_objects AS sp 
					WHERE	   sp.type = N'P' AND sp.name = N'SBO_SP_TransactionNotification'";
            }
            else
            {
                command = @"SELECT COUNT(1) AS SP
					FROM SYS.PROCEDURES CNT
					WHERE SCHEMA_NAME = CURRENT_SCHEMA AND PROCEDURE_NAME = 'SBO_SP_TRANSACTIONNOTIFICATION'";
            }

            // The connection is enlisted in the ambient transaction created by the scope, so the
            // lookup and the probe call run inside it.
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                conn.EnlistTransaction( Transaction.Current );

                using (var rs = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery( s_log, command, conn ))
                {
                    // Only an empty recordset is treated as missing here. The probe below is the
                    // check that decides the final result.
                    if (rs.RecordCount == 0)
                    {
                        s_log.ErrorFormat( "The SBO_SP_TransactionNotification stored procedure could not be found!" );
                        return false;
                    }
                }

                // The probe calls the hook with object type "TORDENIA_TEST", transaction "T", one key
                // column "InternalKey" and value "0"; it counts as installed only when the first
                // cell of the first row is the int 666666, so a procedure that exists but returns
                // anything else, a non-int, or no rows fails the check.
                try
                {
                    // The first argument tells the tool whether the call goes through a direct
                    // connection rather than the SBO connection.
                    var ds = conn.DbTool.ExecuteStoredProc( conn is TordeniaDbConnectionDirect, conn.DbTool.SBO_SP_TransactionNotification, "TORDENIA_TEST", "T", "1", "InternalKey", "0" );
                    return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0] is int && (int)ds.Tables[0].Rows[0][0] == 666666);
                }
                catch
                {
                    // Any failure while calling the procedure or reading the result set is
                    // reported as "not installed" rather than propagated.
                    s_log.ErrorFormat( "The SBO_SP_TransactionNotification stored procedure could not be called!" );
                    return false;
                }
            }
        }

        /// <summary>
        /// Add/update the Fensanix user defined table to the B1 DB.
        /// </summary>
        /// <param name="type">Type of business object</param>
        public void AddUpdateUserDefinedTable( Type type )
        {
            // Delegates to the user table metadata provider, which adds or updates the table that
            // describes the given business object type.
            new SboUserTableMDProvider( this.SboConnection ).AddUpdateBO( type );
        }

        /// <summary>
        /// Add/update the Fensanix User defined object to the SBO DB
        /// </summary>
        /// <param name="type">Type of business object</param>
        public void AddUpdateUserDefinedObject( Type type )
        {
            // Registers the user object for the given type. When the first AddUpdateBO call
            // returns true, the same call is made a second time with the same type.
            var userMDP = new SboUserObjectMDProvider( this.SboConnection );

            if (userMDP.AddUpdateBO( type ))
                userMDP.AddUpdateBO( type );
        }

        /// <summary>
        /// Add/update the Fensanix user defined object data to the SBO DB.
        /// Faster way for adding master data without special logic and linked objects
        /// </summary>
        /// <param name="bo">BO with data</param>
        /// <param name="searchColumns">Columns to search</param>
        /// <param name="searchValues">Values for the columns</param>
        public void AddUpdateUserDefinedObjectData( object bo, string[] searchColumns = null, object[] searchValues = null )
        {
            // Writes one object's data through the user object metadata provider. The optional
            // column and value arrays are passed on unchanged as the search criteria used to find
            // an existing row.
            new SboUserObjectMDProvider( this.SboConnection ).AddUpdateData( bo, searchColumns, searchValues );
        }

        /// <summary>
        /// Add/update the Fensanix user defined fields.
        /// </summary>
        /// <param name="types">Type of business object, not inlcuding those, which edit is forbidden (system database)</param>
        private void AddUpdateUserFieldsNotInTransaction( params Type[] types )
        {
            // Before the fields for all types are written in a single call at the end, this loop
            // creates the user tables that those fields depend on. Several checks can match the
            // same type, and each match is handled in turn.
            SboUserFieldMDProvider userFieldMDP = new SboUserFieldMDProvider( this.SboConnection );

            foreach (var type in types)
            {
                if (type == typeof( TordeniaItem ))
                {
                    AddUpdateUserDefinedTable( typeof( TordeniaItemPickType ) );
                    AddUpdateUserDefinedTable( typeof( TordeniaItemSerialFormat ) );
                    AddUpdateUserDefinedTable( typeof( TordeniaItemStorageLocationType ) );
                }

                // For each of the two types, the table is created before the user object that is
                // registered for that same type.
                if (type == typeof( TordeniaSalesOrderLine ))
                {
                    AddUpdateUserDefinedTable( typeof( TordeniaApplicationIdentifier ) );
                    AddUpdateUserDefinedObject( typeof( TordeniaApplicationIdentifier ) );

                    AddUpdateUserDefinedTable( typeof( TordeniaBatchAttributeType ) );
                    AddUpdateUserDefinedObject( typeof( TordeniaBatchAttributeType ) );
                }

                // Any type that implements ISboDocument, not just one concrete class, needs the
                // pick list type table.
                if (typeof( ISboDocument ).IsAssignableFrom( type ))
                {
                    AddUpdateUserDefinedTable( typeof( TordeniaPickListType ) );
                }

                // Documents and business partners both need TordeniaPickListType; the table call is
                // add-or-update, so reaching it twice for one call is harmless.
                if (type == typeof( TordeniaBusinessPartner ))
                {
                    AddUpdateUserDefinedTable( typeof( TordeniaPickListType ) );
                }
            }

            // The field call receives the whole array, so the per-type loop above must finish
            // first.
            userFieldMDP.AddUpdateUserFields( types );
        }

        /// <summary>
        /// Wraps the text as the Format of a StringFormatEventArgs and raises the popup event; how
        /// it is shown depends on the subscriber.
        /// </summary>
        private void ShowPopupText( string text )
        {
            var args = new Logex.Data.Utilities.StringFormatEventArgs();

            args.Format = text;
            this.OnShowPopup( args );
        }

        /// <summary>
        /// Raises the input event with a caption and prompt, then returns whatever the handler
        /// placed in Result.
        /// </summary>
        private string GetInputText( string caption, string text )
        {
            var args = new Logex.Data.Utilities.GetInputEventArgs();

            args.Caption = caption;
            args.Text = text;
            this.OnGetInput( args );
            return args.Result;
        }

        /// <summary>
        /// Sets m_updateUDF. When m_parameters is supplied, its CreateUDFs flag decides and no
        /// question is raised; otherwise the question event is raised and the answer defaults to
        /// "Y" unless a handler changes it.
        /// </summary>
        private void AskUserToUpdateUDF()
        {
            var args = new Logex.Data.Utilities.AskQuestionEventArgs();

            args.Answer = "Y";
            args.Question = "Do you want the updater to create User Defined Fields (slow on large DB's) Y(es)/N(o)?";

            if (m_parameters != null)
            {
                args.Answer = m_parameters.CreateUDFs ? "Y" : "N";
            }
            else
            {
                OnAskQuestion( args );
            }

            // Case-insensitive prefix check, so "y", "Yes" and "YES" all enable automatic
            // creation, while "n", "No" or any other text disables it.
            if (args.Answer.StartsWith( "Y", true, CultureInfo.InvariantCulture ))
            {
                m_updateUDF = true;
            }
            else
            {
                // When automatic creation is declined, the after-question event asks the user to
                // create the fields manually in SBO and waits for Enter before the updater
                // continues.
                m_updateUDF = false;
                var afterAskArgs = new Logex.Data.Utilities.AfterAskQuestionEventArgs();
                afterAskArgs.WaitForInput = true;
                afterAskArgs.Message = "Create the required User Defined Fields with SBO and press <Enter>";
                this.OnAfterAskQuestion( afterAskArgs );
            }
        }

        /// <summary>
        /// Opens a separate direct connection from the current connection string and creates views,
        /// temporary tables, and functions and procedures, in that order, inside one transaction
        /// scope. If any step throws, ts.Complete is not reached and the scope is disposed without
        /// being committed.
        /// </summary>
        private void AddUpdateViewsFunctionsSP()
        {
            using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection( this.Connection.ConnectionStringObject ))
            {
                connection.Open();
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    connection.EnlistTransaction( Transaction.Current );

                    // AddUpdateViews receives no connection argument, unlike the two steps after
                    // it, which get the enlisted direct connection.
                    ConsoleWriteLine( "\tAdding views..." );
                    AddUpdateViews();

                    ConsoleWriteLine( "\tAdding temporary tables..." );
                    AddUpdateTemporaryTables( connection );

                    ConsoleWriteLine( "\tAdd functions and procedures..." );
                    AddUpdateFunctionsAndProcedures( connection );

                    ts.Complete();
                }
            }
        }

        /// <summary>
        /// Loads the default script text for every hook-flow workflow and stores it in the
        /// DefaultCode column of its script row. Rows without a matching embedded resource or file
        /// are skipped.
        /// </summary>
        private void UpdateHookFlowDefaultCode( TordeniaDbConnection connection )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Builds a query, with table and column names escaped by the helper, that returns the
            // Name and InternalKey of every workflow row of Type HOOK_FLOW that also has a
            // matching row in the script table.
            sb.Append( "SELECT " );
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_WOFL", "Name" );
            sb.Append( ", " );
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_WOFL", "InternalKey" );
            sb.Append( " FROM " );
            sb.Append( Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName( "TORDENIA_WOFL" ) );
            sb.Append( " JOIN " );
            sb.Append( Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName( "TORDENIA_WFSC" ) );
            sb.Append( " ON " );
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_WOFL", "InternalKey" );
            sb.Append( " = " );
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_WFSC", "InternalKey" );
            sb.Append( " WHERE " );
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_WOFL", "Type" );
            sb.Append( " = " );
            sb.Append( Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue( "HOOK_FLOW", CultureInfo.InvariantCulture ) );

            using (var reader = connection.CreateCommand( sb.ToString() ).ExecuteReader())
            {
                while (reader.Read())
                {
                    // The script name is derived from the workflow name; for example, the name
                    // "Pick" gives "WorkflowScript_Pick.cs". A null Name yields
                    // "WorkflowScript_.cs".
                    string workflowName = "WorkflowScript_" + ( reader["Name"]?.ToString() ) + ".cs";
                    int workflowId = (int)reader["InternalKey"];

                    // The script is taken into account when it exists either as a resource of the
                    // entry assembly under the workflow scripts location or as a file of that name
                    // relative to the working directory.
                    if (Foundation.Resources.ResourceHelper.IsResourceExists( Assembly.GetEntryAssembly(), TordeniaDbVersionUpdaterProvider.Definitions.LOCATION_WORKFLOW_SCRIPTS + workflowName ) || File.Exists( workflowName ))
                    {
                        string workflowText;

                        // A rooted path is read from disk; otherwise the text is read from the
                        // embedded resource.
                        if (Path.IsPathRooted( workflowName ))
                            workflowText = File.ReadAllText( workflowName );
                        else
                            workflowText = Foundation.Resources.ResourceHelper.ReadResourceContentAsString( Assembly.GetEntryAssembly(), TordeniaDbVersionUpdaterProvider.Definitions.LOCATION_WORKFLOW_SCRIPTS + workflowName );

                        System.Text.StringBuilder workflowUpdate = new System.Text.StringBuilder();

                        workflowUpdate.Append( "UPDATE " );
                        workflowUpdate.Append( Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName( "TORDENIA_WFSC" ) );
                        workflowUpdate.Append( " SET " );
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( workflowUpdate, "TORDENIA_WFSC", "DefaultCode" );
                        workflowUpdate.Append( " = " );
                        // The whole script text is escaped as a single SQL literal and written
                        // over the existing DefaultCode.
                        workflowUpdate.Append( Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue( workflowText, CultureInfo.InvariantCulture ) );
                        workflowUpdate.Append( " WHERE " );
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName( workflowUpdate, "TORDENIA_WFSC", "InternalKey" );
                        workflowUpdate.Append( " = " );
                        workflowUpdate.Append( Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnValue( workflowId ) );
                        // The update runs through this.Connection, while the reader stays open on
                        // the connection passed in.
                        this.Connection.CreateCommand( workflowUpdate.ToString() ).ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Deserializes the embedded workflow list and, for each entry, looks up the stored
        /// workflow by name in one transaction on a new direct connection. Workflows missing from
        /// the database are not created.
        /// </summary>
        private void UpdateWorkFlowScriptDataFromXml()
        {
            ConsoleWriteLine( "\tUpdating WorkFlowScript Data..." );
            System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer( typeof( Collection<TordeniaWorkflow> ) );

            using (Stream sr = LogexDataSboAssembly.GetManifestResourceStream( "Fensanix.Sbo.Logex.Data.Scripts.WorkFlowScriptList.xml" ))
            {
                Collection<TordeniaWorkflow> WorkFlowScripts = (Collection<TordeniaWorkflow>)deserializer.Deserialize( sr );

                using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection( this.Connection.ConnectionStringObject ))
                {
                    connection.Open();
                    using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        connection.EnlistTransaction( Transaction.Current );
                        TordeniaWorkflowProvider Provider = new TordeniaWorkflowProvider( connection );

                        foreach (TordeniaWorkflow WorkFlowScript in WorkFlowScripts)
                        {
                            var workFlowScriptSBO = Provider.GetWorkflowByName( WorkFlowScript.Name );

                            if (workFlowScriptSBO != null)
                            {
                                // A record is saved only when Objective, ProcessType or Details
                                // differ, so unchanged workflows cause no writes. When one field
                                // differs, all three are copied from the embedded list.
                                if (workFlowScriptSBO.Objective != WorkFlowScript.Objective || workFlowScriptSBO.ProcessType != WorkFlowScript.ProcessType || workFlowScriptSBO.Details != WorkFlowScript.Details)
                                {
                                    workFlowScriptSBO.Objective = WorkFlowScript.Objective;
                                    workFlowScriptSBO.ProcessType = WorkFlowScript.ProcessType;
                                    workFlowScriptSBO.Details = WorkFlowScript.Details;
                                    Provider.UpdateBO( workFlowScriptSBO );
                                }
                            }
                        }

                        // Commits all workflow updates together; an exception during the loop
                        // leaves the scope uncommitted.
                        ts.Complete();
                    }
                }
            }
        }

        #endregion Class Methods

        #endregion Private Methods
    }
}

/*
 * Defines numbered database upgrade steps, UpdateDbToVersion763 to UpdateDbToVersion794, plus a
 * few helpers for seeding data. Most steps follow one of three patterns. Some create or update
 * tables through CreateUpdateTableNotInTransaction, which first checks the type against
 * TordeniaTables. Some update user fields, gated by the shared nullable flag m_updateUDF, which is
 * asked for only while it is unset. Others register a controller or generator inside a new
 * TransactionScope, with Connection enlisted before the work and Complete called after it.
 * CloneParameterValues and AddFeedbackConfigurationLine each open their own scope and direct
 * connection and add only the rows that are missing.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using TableParts = Fensanix.Foundation.Data.DbClient.DbTool.TableParts;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {

        /// <summary>
        /// Registers the move controller atomically: if AddMoveController throws, Complete is never
        /// reached and disposing the scope rolls the work back.
        /// </summary>
        private void UpdateDbToVersion763()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Transaction.Current is the ambient transaction of the scope just opened, so
                // enlisting must happen inside the using block for Connection's commands to join
                // it.
                Connection.EnlistTransaction(Transaction.Current);

                AddMoveController();

                // Without this call, leaving the using block rolls back everything done on the
                // enlisted connection.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Updates item user fields only if the user agrees, then adds the purchase delivery
        /// generator in its own transaction.
        /// </summary>
        private void UpdateDbToVersion764()
        {
            // The answer is kept in m_updateUDF, so a later step such as 794 reuses it instead of
            // asking again. If AskUserToUpdateUDF leaves the flag null, reading .Value below
            // throws InvalidOperationException.
            if (!m_updateUDF.HasValue)
            {
                AskUserToUpdateUDF();
            }

            if (m_updateUDF.Value)
            {
                // Runs before the transaction scope is opened, so this user field update is not
                // part of the rollback that protects AddPurchaseDeliveryGenerator.
                AddUpdateUserFieldsNotInTransaction(typeof(TordeniaItem));
            }

            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddPurchaseDeliveryGenerator();

                transaction.Complete();
            }
        }

        private void UpdateDbToVersion765()
        {
            // Passes only the primary, CUD flag and log parts instead of the default
            // TableParts.All; the following table steps use the same three parts.
            CreateUpdateTableNotInTransaction(typeof(TordeniaOseCompanyTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        private void UpdateDbToVersion766()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaTempInventoryLockingTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        private void UpdateDbToVersion767()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaQualityLogTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }
        /// <summary>
        /// No schema or data change is made for this version, so calling it has no effect.
        /// </summary>
        private void UpdateDbToVersion768()
        {
        }        

        private void UpdateDbToVersion769()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaCustomizationLineTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Rewrites ScreenID values in TORDENIA_CUHE with two UPDATE statements and no transaction
        /// scope. Example: "TAB" becomes "TTTTAB" and then "PAB", and the second pass leaves it
        /// alone. "XYZ" becomes "TTTXYZ", which has no "TTTT", and the second pass turns it into
        /// "TXYZ".
        /// </summary>
        private void UpdateDbToVersion770()
        {
            DbQueryBuilder queryBuilder = Connection.DbTool.GetQueryBuilder(false);

            // The first pass puts "TTT" in front of every ScreenID and then replaces each "TTTT"
            // with "P"; the second pass turns any "TTT" still left into "T". Each pass runs over
            // the whole TORDENIA_CUHE table, so running this step twice changes the values again.
            string query = queryBuilder.Update.CRLF.
                EscTableName("TORDENIA_CUHE").Set.CRLF.
                EscColumnName("ScreenID").Eq.Append("REPLACE (").CRLF.
                AppendConstantValues("TTT").Append(queryBuilder.CONCAT_OPERATOR).
                EscColumnName("ScreenID").CRLF.Comma.
                AppendConstantValues(new List<string> { "TTTT", "P" }).Append(")").CRLF.
                ToString();

            // Executes the first UPDATE without reading any rows back; the second statement
            // depends on its result, so the order of the two calls matters.
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);

            queryBuilder = Connection.DbTool.GetQueryBuilder(false);

            query = queryBuilder.Update.CRLF.
                EscTableName("TORDENIA_CUHE").Set.CRLF.
                EscColumnName("ScreenID").Eq.Append("REPLACE (").CRLF.
                EscColumnName("ScreenID").CRLF.Comma.
                AppendConstantValues(new List<string> { "TTT", "T" }).Append(")").CRLF.
                ToString();

            SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
        }

        /// <summary>
        /// Adds the pick list proposal generator with the argument false inside its own
        /// transaction. Step 792 repeats the same call.
        /// </summary>
        private void UpdateDbToVersion771()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddPickListProposalGenerator(false);

                transaction.Complete();
            }
        }

        /// <summary>
        /// Creates both user feedback tables before CreateSurveyEntry runs. None of the three calls
        /// is wrapped in a transaction scope here.
        /// </summary>
        private void UpdateDbToVersion772()
        {           
            CreateUpdateTableNotInTransaction(typeof(TordeniaUserFeedbackLinkTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaUserFeedbackRecordTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateSurveyEntry();
        }

        /// <summary>
        /// Unlike steps 764 and 794, this user field update for TordeniaUser is not gated by
        /// m_updateUDF and always runs.
        /// </summary>
        private void UpdateDbToVersion773()
        {
            AddUpdateUserFieldsNotInTransaction(typeof(TordeniaUser));
        }

        private void UpdateDbToVersion774()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaParameterValueHistoryTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Steps 775 to 780 are empty and change nothing when called.
        /// </summary>
        private void UpdateDbToVersion775()
        {
        }

        private void UpdateDbToVersion776()
        {

        }

        private void UpdateDbToVersion777()
        {
        }

        private void UpdateDbToVersion778()
        {
        }

        private void UpdateDbToVersion779()
        {
        }

        private void UpdateDbToVersion780()
        {

        }

        /// <summary>
        /// Creates the cycle count log header and line tables; steps 785 and 786 call
        /// CreateUpdateTableNotInTransaction again for these same two types.
        /// </summary>
        private void UpdateDbToVersion781()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaCycleCountLogTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaCycleCountLogLineTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Creates the cycle count registration table with the same three table parts.
        /// </summary>
        private void UpdateDbToVersion782()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaCycleCountRegistrationTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }
        private void UpdateDbToVersion783()
        {
        }        

        private void UpdateDbToVersion784()
        {
        }

        /// <summary>
        /// Runs create/update again for TordeniaCycleCountLogTable, which step 781 already handled.
        /// </summary>
        private void UpdateDbToVersion785()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaCycleCountLogTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Runs create/update again for TordeniaCycleCountLogLineTable, which step 781 already
        /// handled.
        /// </summary>
        private void UpdateDbToVersion786()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaCycleCountLogLineTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Registers the cycle count controller inside its own transaction, so a failure leaves no
        /// partial registration.
        /// </summary>
        private void UpdateDbToVersion787()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddCycleCountController();

                transaction.Complete();
            }
        }
        /// <summary>
        /// Creates the link table between sales delivery note lines and pick list lines.
        /// </summary>
        private void UpdateDbToVersion788()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaLinkSalesDeliveryNoteLinePickListLineTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }
        /// <summary>
        /// Creates the item UDF availability table with the usual three parts.
        /// </summary>
        private void UpdateDbToVersion789()
        {
            CreateUpdateTableNotInTransaction(typeof(TordeniaItemUdfAvailabilityTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }

        /// <summary>
        /// Registers the invoice controller atomically, using the same enlist-then-Complete pattern
        /// as step 763.
        /// </summary>
        private void UpdateDbToVersion790()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddInvoiceController();

                transaction.Complete();
            }
        }
        /// <summary>
        /// Registers the route controller atomically, using the same enlist-then-Complete pattern.
        /// </summary>
        private void UpdateDbToVersion791()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddRouteController();

                transaction.Complete();
            }
        }
        /// <summary>
        /// Repeats step 771's call to AddPickListProposalGenerator(false) in a new transaction.
        /// </summary>
        private void UpdateDbToVersion792()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                AddPickListProposalGenerator(false);

                transaction.Complete();
            }
        }

        /// <summary>
        /// Runs create/update for eight tables, including TordeniaTempInventoryLockingTable from
        /// step 766. Each call is separate, so a failure partway through leaves the earlier tables
        /// already processed.
        /// </summary>
        private void UpdateDbToVersion793()
        {            
            CreateUpdateTableNotInTransaction(typeof(TordeniaAdvanceInventoryLockingTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaAdvanceShippingNoticeTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaInventoryDetailTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaInventoryLockingDetailTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaPickListProposalTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaPickListTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaPODTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
            CreateUpdateTableNotInTransaction(typeof(TordeniaTempInventoryLockingTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        }



        /// <summary>
        /// Uses the same m_updateUDF gate as step 764. If the user already answered there in this
        /// run, no second prompt appears, and all three user field updates either run or are
        /// skipped together.
        /// </summary>
        private void UpdateDbToVersion794()
        {
            if (!m_updateUDF.HasValue)
            {
                AskUserToUpdateUDF();
            }

            if (m_updateUDF.Value)
            {
                AddUpdateUserFieldsNotInTransaction(typeof(TordeniaItem));
                AddUpdateUserFieldsNotInTransaction(typeof(TordeniaPurchaseOrderLine));
                AddUpdateUserFieldsNotInTransaction(typeof(TordeniaSalesOrderLine));
            }
        }


        /// <summary>
        /// To create a new table in a new version of Logex we can call this method. As this method doesn't use transaction internally,
        /// the caller is responsible to create a transaction scope and call this method within the scope.
        /// Make sure the Connection is different from the transaction connection in this class:
        /// Connection.EnlistTransaction(Transaction.Current);
        /// Call TordeniaDbConnection.GetNewTransactionScope(); to create a Transaction Scope, and use that scope to create tables with this method:
        /// //Use it in this way, see existing examples:
        /// using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
        /// {
        ///     Connection.EnlistTransaction(Transaction.Current);
        ///
        ///     CreateUpdateTableNotInTransaction(typeof(TordeniaInboundPlanLogTable), TableParts.PrimaryTable | TableParts.CudFlagTable | TableParts.LogTable);
        ///     
        ///     transaction.Complete();
        /// }
        /// </summary>
        /// <param name="tableDefType">Type of the Table Definition</param>
        /// <param name="tableParts">Table Parts</param>
        private void CreateUpdateTableNotInTransaction(Type tableDefType, TableParts tableParts = TableParts.All)
        {
            // Every table created by a version step must also be listed in TordeniaTables; this
            // check stops an upgrade from adding a table that a fresh installation would not
            // create.
            if (!TordeniaTables.Contains(tableDefType)) { throw new FensanixException("Lazy developer! :P The TordeniaTables array doesn't contain the " + tableDefType.Name + " table, therefor it is not part of the fresh installation."); }
            // Only reached for types listed in TordeniaTables. Omitting tableParts creates every
            // part (TableParts.All), while the version steps above pass a narrower set.
            Connection.DbTool.CreateUpdateTableNotInTransaction(tableDefType, tableParts);
        }

        /// <summary>
        /// Ensures a feedback configuration row with code DEFAULT exists, on a direct connection
        /// opened inside a new transaction scope. If the row is already there, nothing is written.
        /// </summary>
        private void AddFeedbackConfigurationLine()
        {
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
            {
                TordeniaFeedbackConfigurationProvider provider = new TordeniaFeedbackConfigurationProvider(connection);

                string code = "DEFAULT";
                // A null result means no row with this code exists yet; only in that case is a new
                // row built.
                TordeniaFeedbackConfiguration feedbackConfiguration = provider.GetBO(code, true);
                if (feedbackConfiguration == null)
                {
                    feedbackConfiguration = provider.GetNewBO();
                    // Code and Name both get "DEFAULT", so the same lookup finds this row on any
                    // later call.
                    feedbackConfiguration.Code = feedbackConfiguration.Name = code;

                    // The defaults turn the usability program on, send all data rather than errors
                    // only, and leave both the schedule and the last sent time empty.
                    feedbackConfiguration.UsabilityImprovementProgram = true;
                    feedbackConfiguration.SendErrorsOnly = false;
                    feedbackConfiguration.ScheduledTimeToSendData = null;
                    feedbackConfiguration.LastTimeDataWasSent = null;

                    provider.AddBO(feedbackConfiguration);
                }

                // Completes even when nothing was added, which just commits an empty transaction.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Copies all parameters from originalParameterSetToDuplicate and create the same new parameters with with the new name provided in newParameterSet. <br/>
        /// If the new parameters exists will not modify them, only create the mission ones.
        /// </summary>
        /// <param name="newParameterSet">The parameter set name to create based on the parameters from originalParameterSetToDuplicate.</param>
        /// <param name="originalParameterSetToDuplicate">The parameter set name to copy parameters from.</param>
        public static void CloneParameterValues(string newParameterSet, string originalParameterSetToDuplicate = "DEFAULT")
        {
            // Public and static, so it can be called outside the upgrade steps. All clones are
            // committed together, and an exception before Complete discards every added row.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
                {
                    DbQueryBuilder queryBuilder = connection.DbTool.GetQueryBuilder(false);
                    // The builder holds only the condition ParameterSet =
                    // originalParameterSetToDuplicate, with no SELECT, because GetBOsByWhereClause
                    // takes the text as a WHERE clause.
                    queryBuilder.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").Eq.String_(originalParameterSetToDuplicate);

                    TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(connection);

                    // Declared as IList because GetBOsByWhereClause fills a non-generic list; the
                    // loop below casts each element back to TordeniaParameterValue.
                    IList parameterValues = new List<TordeniaParameterValue>();
                    parameterValueProvider.GetBOsByWhereClause(s_log, queryBuilder.ToString(), DbQueryBuilder.EscapeColumnName("ParameterCode"), 0, true, parameterValues, false);

                    // Rows whose code already exists in the target set are skipped. Example: the
                    // source has codes A, B and C and the target already has B, so only A and C
                    // are added. If newParameterSet equals the source, every lookup finds a row
                    // and nothing is added.
                    foreach (TordeniaParameterValue parameterValue in parameterValues)
                    {
                        CloneAndAddParameterValue(parameterValueProvider, newParameterSet, parameterValue);
                    }
                }

                // Reached only after every row has been processed, so a partial clone is never
                // committed.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Looks up the parameter code in the target set and adds a copy only when that lookup
        /// returns null; existing target values are never overwritten.
        /// </summary>
        private static void CloneAndAddParameterValue(TordeniaParameterValueProvider parameterValueProvider, string parameterSet, TordeniaParameterValue parameterValue)
        {
            if (parameterValueProvider.GetParameterValueByFilteringOnCodes(parameterValue.ParameterCode, parameterSet) == null)
            {
                TordeniaParameterValue newParamValue = parameterValueProvider.GetNewBO();

                // The target set name replaces the source set; the seven lines below copy the
                // other fields unchanged.
                newParamValue.ParameterSet = parameterSet;

                newParamValue.ConvertorCode = parameterValue.ConvertorCode;
                newParamValue.GeneralParameterCode = parameterValue.GeneralParameterCode;
                newParamValue.ParameterCode = parameterValue.ParameterCode;
                newParamValue.ParameterName = parameterValue.ParameterName;
                newParamValue.ParameterValue = parameterValue.ParameterValue;
                newParamValue.PropertyCode = parameterValue.PropertyCode;
                // Any field not assigned here keeps whatever value GetNewBO gave the new object.
                newParamValue.ParameterValueObject = parameterValue.ParameterValueObject;

                // Inserts through the same provider and connection, so the insert joins the
                // caller's transaction scope.
                parameterValueProvider.AddBO(newParamValue);
            }
        }


    }
}

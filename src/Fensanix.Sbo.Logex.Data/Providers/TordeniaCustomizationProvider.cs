/*
 * Reads and writes screen customizations, each keyed by workflow, screen and control id and
 * carrying lines per user group, user and user-query event type, and also loads user groups, group
 * memberships and the user queries of one named category. The static SaveCustomizationsToDatabase
 * walks the in-memory customizations from StartUpValues and, by state, inserts new records, edits,
 * adds or removes lines of existing ones, or deletes them, creating or renaming user queries as it
 * goes. The parameterless overload opens its own connection inside a transaction scope around that
 * work. Change-state resets are queued and run only after every customization has been written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaCustomizationProvider : TordeniaDataInternalKeyProvider<TordeniaCustomization>
    {
        /// <summary>
        /// Shared by all instances and passed to each query helper so queries log under this type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #region Constructor
        public TordeniaCustomizationProvider()
        {
        }

        public TordeniaCustomizationProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion Constructor


        /// <summary>
        /// Method deletes TordeniaCustomizationLine
        /// </summary>
        public void DeleteCustomizationLine(TordeniaCustomizationLine line)
        {
            // The transaction scope is completed only if DeleteLine returns without throwing.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                this.DeleteLine(line);
                ts.Complete();
            }
        }

        public void UpdateCustomizationLine(TordeniaCustomizationLine line)
        {
            // A null line is ignored and no transaction scope is opened.
            if (line != null)
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    this.UpdateLineOfBO(line);
                    ts.Complete();
                }
            }
        }

        /// <summary>
        /// Method gets single customization BO by unique combination of workFlowId + screenId + controlId.
        /// </summary>
        public TordeniaCustomization GetBO(string workFlowID, string screenID, string controlID)
        {
            Collection<TordeniaCustomization> list = new Collection<TordeniaCustomization>();
            // The filter is built from all three ids, and only the first row read is returned, or
            // null when nothing matches.
            string whereClause = SboCommands.GetWhereClauseGetCustiomization(workFlowID, screenID, controlID, this.Connection.DbTool);
            this.GetBOsByWhereClause(s_log, whereClause, null, -1, false, list, true);

            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }

        public Collection<TordeniaCustomization> GetCustomizationsByScreen(string workFlowID, string screenID)
        {
            Collection<TordeniaCustomization> list = new Collection<TordeniaCustomization>();
            // No control id is passed, so the filter covers every control of the given workflow
            // and screen.
            string whereClause = SboCommands.GetWhereClauseGetCustiomization(workFlowID, screenID, null, this.Connection.DbTool, true);
            this.GetBOsByWhereClause(s_log, whereClause, null, -1, false, list, true);

            return list;
        }

        public Collection<TordeniaCustomization> GetAllCustomizations()
        {
            Collection<TordeniaCustomization> list = new Collection<TordeniaCustomization>();
            // An empty where clause is used to read every customization.
            this.GetBOsByWhereClause(s_log, "", null, -1, false, list, true);
            return list;
        }

        public TordeniaCustomizationLine GetNewAddedTordeniaCustomizationLine(TordeniaCustomization customization)
        {
            // The line is created for this customization and added to its Lines, so it is written
            // when the customization is later added or updated.
            TordeniaCustomizationLine line = this.GetNewLineOfBO<TordeniaCustomizationLine>(customization);
            customization.Lines.Add(line);
            return line;
        }

        public TordeniaDictionary<int, string> GetUserGroups()
        {
            TordeniaDictionary<int, string> userGroups = new TordeniaDictionary<int, string>();
            // Key 0 is reserved for the all-users entry before the query runs, so a row whose
            // GroupId is 0 is skipped by the ContainsKey check below.
            userGroups.Add(0, "All Users");

            string query = SboCommands.GetQueryGetUserGroups(this.Connection.DbTool);
            using (ISboRecordset record = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (record != null)
                {
                    while (!record.EoF)
                    {
                        int groupID = record.GetTypedValue<int>("GroupId");
                        string groupName = record.GetTypedValue<string>("GroupName");

                        // Only the first name read for a group id is kept; later rows with the
                        // same id are ignored.
                        if (!userGroups.ContainsKey(groupID))
                        {
                            userGroups.Add(groupID, groupName);
                        }

                        record.MoveNext();
                    }
                }
            }

            return userGroups;
        }

        /// <summary>
        /// The query returns one row per user and group pair, so the same user can appear on
        /// several rows.
        /// </summary>
        public TordeniaDictionary<int, UserInfo> GetGroupUserAssociations()
        {
            TordeniaDictionary<int, UserInfo> groupUsers = new TordeniaDictionary<int, UserInfo>();
            string query = SboCommands.GetQueryGetGroupUserAssociation(this.Connection.DbTool);
            using (ISboRecordset record = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (record != null)
                {
                    while (!record.EoF)
                    {
                        int userID = record.GetTypedValue<int>("USERID");
                        string userCode = record.GetTypedValue<string>("USER_CODE");
                        string isSuperUser = record.GetTypedValue<string>("SUPERUSER");
                        int? groupID = record.GetTypedValue<int?>("GroupId");

                        // The user's entry is built from the first row seen for that user; later
                        // rows for the same user only add group ids.
                        if (!groupUsers.ContainsKey(userID))
                        {
                            UserInfo userInfo = new UserInfo();
                            userInfo.UserID = userID;
                            userInfo.UserCode = userCode;
                            // Any SUPERUSER value beginning with Y or y marks the user as super
                            // user.
                            userInfo.IsSuperUser = isSuperUser.StartsWith("Y", StringComparison.OrdinalIgnoreCase);
                            groupUsers.Add(userID, userInfo);
                        }

                        // A row with no GroupId still creates the user's entry but adds no group
                        // id, and repeated group ids are not added twice.
                        if (groupID.HasValue && !groupUsers[userID].UserGroupIDs.Contains(groupID.Value))
                        {
                            groupUsers[userID].UserGroupIDs.Add(groupID.Value);
                        }

                        record.MoveNext();
                    }
                }
            }
            return groupUsers;
        }

        /// <summary>
        /// Runs on the given connection and opens no transaction itself, so a failure part way
        /// leaves earlier writes to whatever scope the caller opened. It throws if an updated or
        /// deleted customization, or an updated or deleted line, cannot be found.
        /// </summary>
        public static void SaveCustomizationsToDatabase(TordeniaDbConnection conn)
        {
            TordeniaCustomizationProvider prov = new TordeniaCustomizationProvider(conn);
            SboUserQueryProvider uQuecProv = new SboUserQueryProvider(conn as SboConnection);

            // Every user query created or renamed below goes into this category.
            SboUserQueryCategory category = new SboUserQueryCategoryProvider(conn as SboConnection)
                .GetUserQueryCategoryByName("TORDENIA_CLIENT_CUSTOMIZATION_USER_QUERIES");

            // Maps each existing query's internal key to its name and is handed to every
            // AddUserQuery and UpdateUserQuery call below.
            TordeniaDictionary<int, string> existingQueries = new TordeniaDictionary<int, string>(prov.GetCustomizationQueries()
                .ToDictionary(
                kvp => kvp.Key,
                kvp => kvp.Value.Name));

            List<Customization> customizations = StartUpValues.GetStartUpValues(conn).Customizations;
            // The resets are collected here and run only at the end, so an exception leaves every
            // item's state as it was and the same changes can be saved again.
            List<Action> pendingResets = new List<Action>();
            for (int custIndex = 0; custIndex < customizations.Count; custIndex++)
            {
                Customization cust = customizations[custIndex];

                switch (cust.State)
                {
                    case CustomizationState.Inserted:
                        {
                            // State is reset only after all customizations are written, so if a later
                            // step throws, this customization stays marked as added in memory.
                            pendingResets.Add(() => cust.ResetState());
                            TordeniaCustomization bo = prov.GetNewBO();
                            bo.WorkflowID = cust.WorkflowId;
                            bo.ScreenID = cust.ScreenId;
                            bo.ControlID = cust.ControlId;

                            foreach (CustomizationItem custItem in cust.CustomizationItems)
                            {
                                pendingResets.Add(() => custItem.ResetState());
                                // Each item becomes one line of the new record, copying its fields
                                // one to one.
                                TordeniaCustomizationLine line = prov.GetNewAddedTordeniaCustomizationLine(bo);
                                line.UserGroupId = custItem.UserGroupId;
                                line.UserId = custItem.UserId;
                                line.Visible = custItem.Visible;
                                line.DefaultButtonID = custItem.DefaultButtonId;
                                line.Timeout = custItem.Timeout;
                                line.UserQueryEventType = custItem.UserQueryEventType;
                                line.UserQueryId = custItem.UserQueryId;
                                line.Active = custItem.Active;

                                // When the item carries a query name, a user query is created, and
                                // its id replaces the copied UserQueryId and is written back to
                                // the item.
                                if (!string.IsNullOrWhiteSpace(custItem.UserQueryName))
                                {
                                    line.UserQueryId = uQuecProv.AddUserQuery(existingQueries, category.Code, custItem.UserQueryName, custItem.UserQuery);
                                    custItem.UserQueryId = line.UserQueryId;
                                }
                            }

                            prov.AddBO(bo);
                        }
                        break;
                    case CustomizationState.Updated:
                        {
                            pendingResets.Add(() => cust.ResetState());
                            // Updates start from the stored record, which is looked up by the same
                            // three ids used to save it.
                            TordeniaCustomization originalBO = prov.GetBO(cust.WorkflowId, cust.ScreenId, cust.ControlId);

                            if (originalBO == null)
                            {
                                throw new Exception("Customization object not exist");
                            }
                            foreach (CustomizationItem custItem in cust.CustomizationItems)
                            {
                                switch (custItem.State)
                                {
                                    case CustomizationState.Inserted:
                                        {
                                            pendingResets.Add(() => custItem.ResetState());
                                            // A new line is added only when the item has no event
                                            // type or it names a query; otherwise no line is
                                            // added, but the item's state is still reset at the
                                            // end.
                                            if (string.IsNullOrWhiteSpace(custItem.UserQueryEventType) ||
                                                !string.IsNullOrWhiteSpace(custItem.UserQueryName))
                                            {
                                                TordeniaCustomizationLine line = prov.GetNewAddedTordeniaCustomizationLine(originalBO);
                                                line.UserGroupId = custItem.UserGroupId;
                                                line.UserId = custItem.UserId;
                                                line.Visible = custItem.Visible;
                                                line.DefaultButtonID = custItem.DefaultButtonId;
                                                line.Timeout = custItem.Timeout;
                                                line.UserQueryEventType = custItem.UserQueryEventType;
                                                line.UserQueryId = custItem.UserQueryId;
                                                line.Active = custItem.Active;

                                                if (!string.IsNullOrWhiteSpace(custItem.UserQueryName))
                                                {
                                                    line.UserQueryId = uQuecProv.AddUserQuery(existingQueries, category.Code, custItem.UserQueryName, custItem.UserQuery);
                                                    custItem.UserQueryId = line.UserQueryId;
                                                }
                                            }
                                        }
                                        break;
                                    case CustomizationState.Updated:
                                        {
                                            pendingResets.Add(() => custItem.ResetState());
                                            int index;
                                            // A line is matched on user group id, user id and
                                            // event type together, and the loop stops at the first
                                            // match.
                                            for (index = 0; index < originalBO.Lines.Count; index++)
                                            {
                                                if (originalBO.Lines[index].UserGroupId == custItem.UserGroupId &&
                                                    originalBO.Lines[index].UserId == custItem.UserId &&
                                                    originalBO.Lines[index].UserQueryEventType == custItem.UserQueryEventType)
                                                {
                                                    originalBO.Lines[index].Visible = custItem.Visible;
                                                    originalBO.Lines[index].DefaultButtonID = custItem.DefaultButtonId;
                                                    originalBO.Lines[index].Timeout = custItem.Timeout;
                                                    originalBO.Lines[index].UserQueryEventType = custItem.UserQueryEventType;
                                                    originalBO.Lines[index].UserQueryId = custItem.UserQueryId;
                                                    originalBO.Lines[index].Active = custItem.Active;
                                                    // The query is renamed only when the item already
                                                    // has a query id and its name changed.
                                                    if (custItem.UserQueryId != null && custItem.UserQueryNameHasChanged)
                                                    {
                                                        // Collects items from all customizations that
                                                        // started with the same query name. For example, if
                                                        // two items both started with query Q and one is
                                                        // renamed, the count is 2, so a new query is created
                                                        // for the renamed item and the other keeps Q; with a
                                                        // count of 1, Q itself is renamed.
                                                        List<CustomizationItem> items = StartUpValues
                                                            .GetStartUpValues(conn).Customizations
                                                            .SelectMany(x => x.CustomizationItems)
                                                            .Where(x => x.OriginalUserQueryName == custItem.OriginalUserQueryName)
                                                            .ToList();

                                                        if (items.Count() > 1)
                                                        {
                                                            originalBO.Lines[index].UserQueryId
                                                                = uQuecProv.AddUserQuery(existingQueries, category.Code, custItem.UserQueryName, custItem.UserQuery);
                                                            custItem.UserQueryId = originalBO.Lines[index].UserQueryId;
                                                        }
                                                        else
                                                        {
                                                            uQuecProv.UpdateUserQuery(existingQueries, category.Code, custItem.UserQueryId.Value, custItem.UserQueryName);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }

                                            // Index equals Lines.Count only when the loop ended
                                            // without a match.
                                            if (index >= originalBO.Lines.Count)
                                            {
                                                throw new Exception("Customization line object not exist");
                                            }
                                        }
                                        break;
                                    case CustomizationState.Deleted:
                                        {
                                            int index;
                                            for (index = 0; index < originalBO.Lines.Count; index++)
                                            {
                                                if (originalBO.Lines[index].UserGroupId == custItem.UserGroupId &&
                                                    originalBO.Lines[index].UserId == custItem.UserId &&
                                                    originalBO.Lines[index].UserQueryEventType == custItem.UserQueryEventType)
                                                {
                                                    originalBO.Lines.RemoveAt(index);
                                                    // RemoveAt shortens Lines, so when the last line is
                                                    // removed the index would equal the new count and
                                                    // trigger the throw below; setting it to -1 keeps
                                                    // the check true only for an item with no match.
                                                    index = -1;
                                                    break;
                                                }
                                            }

                                            if (index >= originalBO.Lines.Count)
                                            {
                                                throw new Exception("Customization line object not exist");
                                            }
                                        }
                                        break;
                                }
                            }

                            // Added, changed and removed lines are written in a single update of
                            // the record.
                            prov.UpdateBO(originalBO, false, false);
                        }
                        break;
                    case CustomizationState.Deleted:
                        {
                            // A deleted customization queues no reset, and it throws if no stored
                            // record matches its ids.
                            TordeniaCustomization bo = prov.GetBO(cust.WorkflowId, cust.ScreenId, cust.ControlId);

                            if (bo == null)
                            {
                                throw new Exception("Customization object not exist");
                            }
                            prov.DeleteBO(bo);
                        }
                        break;
                }
            }
            // Reached only when every customization was written without an exception.
            pendingResets.ForEach(r => r());
        }

        public static void SaveCustomizationsToDatabase()
        {
            // Nothing is opened or written when there is no customization list.
            if (StartUpValues.GetStartUpValuesForClient().Customizations != null)
            {
                // The scope covers the whole save. If an exception escapes, Complete is never
                // called, so the scope does not commit the writes.
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(SboHelper.SboUsername, SboHelper.SboPassword))
                    {
                        SaveCustomizationsToDatabase(conn);
                    }

                    ts.Complete();
                }
            }
        }

        /// <summary>
        /// Loads every user query in the customization category, keyed by its internal key, with
        /// the name and query text taken from each row.
        /// </summary>
        public TordeniaDictionary<int, UserQuery> GetCustomizationQueries()
        {
            TordeniaDictionary<int, UserQuery> userQueries = new TordeniaDictionary<int, UserQuery>();
            string query1 = SboCommands.GetQueriesForMobileCustomization(this.Connection.DbTool, "TORDENIA_CLIENT_CUSTOMIZATION_USER_QUERIES");
            using (ISboRecordset record = SboRecordsetHelper.RunQuery(s_log, query1, this.Connection))
            {
                while (!record.EoF)
                {
                    int internalKey = record.GetTypedValue<int>("IntrnalKey");
                    string uQuery = record.GetTypedValue<string>("QString");
                    string uQueryName = record.GetTypedValue<string>("QName");
                    userQueries.Add(internalKey, new UserQuery { Name = uQueryName, Query = uQuery });
                    record.MoveNext();
                }
            }
            return userQueries;
        }
    }
}

/*
 * Reads the codes of pick-list types flagged for the export zone or for the special operations
 * zone, and keeps each list in its own static field. The first call of each method queries through
 * the instance's Connection and fills the cache. Every later call, from any instance, returns that
 * same collection without querying again.
 */
namespace Fensanix.Sbo.Logex.BelriLor.Providers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using Foundation.Diagnostics;
    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Data.Sbo.Utilities;
    using SAPbobsCOM;

    public class TordeniaGeneralProviderSOLMEREX : SboProvider
    {
        public TordeniaGeneralProviderSOLMEREX() : base()
        { }

        public TordeniaGeneralProviderSOLMEREX(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public Collection<string> GetListOfPickListTypesForExport()
        {
            // A cached empty collection is not null, so a query that returned no rows is not run
            // again.
            if (s_listOfPickListTypesForExport == null)
            {
                // The collection is stored only after all rows are read. If the query throws, the
                // next call runs it again.
                var listOfPickListTypes = new Collection<string>();

                string sqlQuery = SboCommands.GetPickListTypesForExportZone(Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection, null))
                {
                    while (!rs.EoF)
                    {
                        string pickListType = rs.GetTypedValue<string>("Code");
                        // Drops repeated codes: rows A, B, A give the collection A, B, in
                        // first-seen order.
                        if (!listOfPickListTypes.Contains(pickListType))
                        {
                            listOfPickListTypes.Add(pickListType);
                        }
                        // Without MoveNext the loop would keep reading the same row forever.
                        rs.MoveNext();
                    }
                }
                s_listOfPickListTypesForExport = listOfPickListTypes;
            }
            // Callers get the cached instance itself, so adding to or removing from it changes
            // what every later call returns.
            return s_listOfPickListTypesForExport;
        }
        
        public Collection<string> GetListOfPickListTypesForSpecialOperations()
        {
            // Uses the same caching as the export list but in its own field, so the two lists are
            // filled independently.
            if (s_listOfPickListTypesForSpecialOperations == null)
            {
                var listOfPickListTypes = new Collection<string>();

                string sqlQuery = SboCommands.GetPickListTypesForSpecialOperationsZone(Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection, null))
                {
                    while (!rs.EoF)
                    {
                        string pickListType = rs.GetTypedValue<string>("Code");
                        if (!listOfPickListTypes.Contains(pickListType))
                        {
                            listOfPickListTypes.Add(pickListType);
                        }
                        rs.MoveNext();
                    }
                }
                s_listOfPickListTypesForSpecialOperations = listOfPickListTypes;
            }
            return s_listOfPickListTypesForSpecialOperations;
        }
        #region fields

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so it is shared by all instances whatever connection they use; nothing in this
        /// class clears it once it is filled.
        /// </summary>
        private static Collection<string> s_listOfPickListTypesForExport = null;

        private static Collection<string> s_listOfPickListTypesForSpecialOperations = null;
        #endregion
    }
}

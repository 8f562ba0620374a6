/*
 * Keeps at most one default scale per client code and user id in the TORDENIA_CUDS table, and
 * reads, sets, removes or bulk-adds those rows. Every write first finds the existing row through
 * GetDefaultScales, which builds an escaped SQL filter from the two keys. The provider's
 * Connection must be set before any call, because the filter values are formatted with its
 * DbCultureInfo.
 */
using Fensanix.Foundation.Data.Sbo;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using System.Collections.Generic;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Stores one default scale per client code and user id in TORDENIA_CUDS.
    /// </summary>
    public class TordeniaClientUserDefaultScaleProvider : TordeniaDataInternalKeyProvider<TordeniaClientUserDefaultScale>
    {
        /// <summary>
        /// One logger for the type, shared by all instances and passed to each query helper call.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaClientUserDefaultScaleProvider()
                : base() { }

        /// <summary>
        /// The base constructor leaves Connection unset, so this overload assigns it; instances
        /// made with the parameterless one need Connection set before use.
        /// </summary>
        public TordeniaClientUserDefaultScaleProvider(TordeniaDbConnection conn)
                    : base()
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Works as an upsert: if a row exists for the pair, only its DefaultScale is changed;
        /// otherwise a new row holding all three values is added.
        /// </summary>
        public void SetDefaultScale(string clientCode, short userId, string defaultScale)
        {
            List<TordeniaClientUserDefaultScale> list = GetDefaultScales(clientCode, userId);

            if (list.Count > 0)
            {
                TordeniaClientUserDefaultScale obj = list[0];
                obj.DefaultScale = defaultScale;
                this.UpdateBO(obj);
            }
            else
            {
                TordeniaClientUserDefaultScale obj = this.GetNewBO();
                obj.ClientCode = clientCode;
                obj.UserId = userId;
                obj.DefaultScale = defaultScale;
                this.AddBO(obj);
            }
        }

        /// <summary>
        /// Deletes only the first matching row, and does nothing when there is none.
        /// </summary>
        public void UnsetDefaultScale(string clientCode, short userId)
        {
            List<TordeniaClientUserDefaultScale> list = GetDefaultScales(clientCode, userId);

            if (list.Count > 0)
            {
                TordeniaClientUserDefaultScale obj = list[0];
                this.DeleteBO(obj);
            }
        }

        /// <summary>
        /// The result holds the matching rows for the pair, at most one in normal use, and is empty
        /// when the pair has no row.
        /// </summary>
        public List<TordeniaClientUserDefaultScale> GetDefaultScales(string clientCode, short userId)
        {
            // Column names and values are escaped by SqlCommandHelper, so clientCode goes into the
            // SQL text as a formatted literal and is not concatenated raw.
            string whereClause =
                string.Format("{0} = {1} AND {2} = {3}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_CUDS", "ClientCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(clientCode, this.Connection.DbCultureInfo),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_CUDS", "UserId"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(userId, this.Connection.DbCultureInfo));

            List<TordeniaClientUserDefaultScale> list = new List<TordeniaClientUserDefaultScale>();

            this.GetBOsByWhereClause(s_log, whereClause, null, 1, false, list, false);

            return list;
        }

        /// <summary>
        /// Removes every user's row for the client, one DeleteBO call per row read.
        /// </summary>
        public void DeleteDefaultScales(string clientCode)
        {
            string whereClause =
                string.Format("{0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_CUDS", "ClientCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(clientCode, this.Connection.DbCultureInfo));

            List<TordeniaClientUserDefaultScale> list = new List<TordeniaClientUserDefaultScale>();

            this.GetBOsByWhereClause(s_log, whereClause, null, 0, true, list, false);

            foreach (var obj in list)
            {
                this.DeleteBO(obj);
            }
        }

        /// <summary>
        /// Adds one new row per pair and never checks for rows that already exist, so replacing a
        /// client's whole set means calling DeleteDefaultScales before this.
        /// </summary>
        public void AddDefaultScales(string clientCode, IEnumerable<KeyValuePair<short, string>> defaultScalesByUsers)
        {
            foreach (KeyValuePair<short, string> kvp in defaultScalesByUsers)
            {
                TordeniaClientUserDefaultScale obj = this.GetNewBO();
                obj.ClientCode = clientCode;
                obj.UserId = kvp.Key;
                obj.DefaultScale = kvp.Value;
                this.AddBO(obj);
            }
        }
    }
}

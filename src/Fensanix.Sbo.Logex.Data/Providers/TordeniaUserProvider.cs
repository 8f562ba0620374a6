namespace Fensanix.Sbo.Logex.Data.Providers
{
    #region using block
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Reflection;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
    using Validate = Fensanix.Foundation.Data.Sbo.Validate;
    using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;
    #endregion
    /// <summary>
    /// Provides functionality for users.
    /// </summary>
    public class TordeniaUserProvider : SboUserProvider<TordeniaUser>
    {
        #region Private fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static Tuple<string, TordeniaDbConnection, SortedList<int, string>> s_visibleItemGroupsCache;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaUserProvider"/> class.
        /// </summary>
        public TordeniaUserProvider()
            : base()
            { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaUserProvider"/> class with specified database connection.
        /// </summary>
        /// <param name="conn">Sbo database connection.</param>
        public TordeniaUserProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Converts the SboObject to TordeniaUser.
        /// </summary>
        /// <param name="obj">
        /// SAP BO.
        /// </param>
        /// <returns>
        /// TordeniaUser if the type was convertible; otherwise null.
        /// </returns>
        protected override TordeniaUser ConvertSboObjectToBO(object obj)
        {
            // A null object yields null rather than an exception, so callers can pass a missing
            // lookup result straight through.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // Only an IUsers object can be converted; any other type fails validation here.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IUsers));
            return new TordeniaUser((SAPbobsCOM.IUsers)obj);
        }

        public int? GetUserLanguageCode(string userCode)
        {
            s_log.DebugFormat("Getting user with code '{0}'", userCode);
            string sqlStatement = SboCommands.GetQueryGetUserLanguageByUserCode(userCode);

            using (var record = SboRecordsetHelper.RunQuery(s_log, sqlStatement, Connection))
            {
                int recordCount = record.RecordCount;
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No user found with user code '{0}'", userCode);
                        return null;
                    case 1:
                        s_log.DebugFormat("User found with user code '{0}'", userCode);
                        // The add-on language column wins; the standard user language is used only
                        // when it is null, and null is returned when both are empty.
                        int? languageFromUserLanguage = record.GetTypedValue<int?>("U_TORDENIA_LANG");
                        return languageFromUserLanguage ?? record.GetTypedValue<int?>("Language");
                    default:
                        s_log.DebugFormat("'{0}' users found with code '{1}'", recordCount, userCode);
                        // More than one user with the same code is treated as an error rather than
                        // picking one.
                        throw new FensanixException(FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaUser).ToString(), recordCount));
                }
            }
        }

        public SortedList<int, string> GetVisibleItemGroups(string userName, TordeniaDbConnection dbConn)
        {
            if (dbConn == null)
            {
                dbConn = this.Connection;
            }

            // The list is shared by every instance and is reloaded whenever userName or dbConn
            // differs from the call that filled it.
            var cache = s_visibleItemGroupsCache;
            if (cache == null || cache.Item1 != userName || cache.Item2 != dbConn)
            {
                // The lock and the second check keep two threads from both running the query;
                // the list is assigned only after it is fully built, so no caller sees a partly
                // filled one.
                lock (s_log)
                {
                    cache = s_visibleItemGroupsCache;
                    if (cache == null || cache.Item1 != userName || cache.Item2 != dbConn)
                    {
                        SortedList<int, string> tmpVisibleItemGroups = new SortedList<int, string>();
                        using (var reader = dbConn.CreateCommand(SboCommands.GetUserItemGroups(userName)).ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // SortedList.Add throws on a duplicate key, so the query must
                                // return each item group code at most once.
                                tmpVisibleItemGroups.Add(Convert.ToInt32(reader["ItmsGrpCod"]), Convert.ToString(reader["ItmsGrpNam"]));
                            }
                        }
                        cache = Tuple.Create(userName, dbConn, tmpVisibleItemGroups);
                        s_visibleItemGroupsCache = cache;
                    }
                }
            }
            return cache.Item3;
        }

        private Tuple<string, int?, TordeniaDbConnection, TordeniaDictionary<string, TordeniaUserGroupAuthorizationCodes>> m_tordeniaGroupAuthorizationsCache;

        /// <summary>
        /// Gets all group authorizations of the user.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userSign">The user sign.</param>
        /// <param name="dbConn">The db conn.</param>
        /// <returns>The authorization codes by authorization code name.</returns>
        public TordeniaDictionary<string, TordeniaUserGroupAuthorizationCodes> GetAllTordeniaGroupAuthorizationsOfUser(string userName, int? userSign, TordeniaDbConnection dbConn)
        {
            if (dbConn == null)
            {
                dbConn = this.Connection;
            }

            // This cache is per instance, unlike the item groups, and is reloaded whenever
            // userName, userSign or dbConn differs from the call that filled it.
            var cache = m_tordeniaGroupAuthorizationsCache;
            if (cache == null || cache.Item1 != userName || cache.Item2 != userSign || cache.Item3 != dbConn)
            {
                lock (s_log)
                {
                    cache = m_tordeniaGroupAuthorizationsCache;
                    if (cache == null || cache.Item1 != userName || cache.Item2 != userSign || cache.Item3 != dbConn)
                    {
                        var tmpTordeniaGroupAuthorizations = new TordeniaDictionary<string, TordeniaUserGroupAuthorizationCodes>();
                        DbCommand command = dbConn.CreateCommand(SboCommands.GetAllTordeniaGroupAuthorizationsOfUser(userName, userSign, dbConn.DbCultureInfo));
                        var tordeniaUserGroupAuthorizationValueConvertor = new TordeniaUserGroupAuthorizationValueConvertor();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A duplicate Code in the result throws, because the dictionary is
                                // filled with Add.
                                tmpTordeniaGroupAuthorizations.Add(Convert.ToString(reader["Code"]), (TordeniaUserGroupAuthorizationCodes)tordeniaUserGroupAuthorizationValueConvertor.ConvertColumnToBOProperty(reader["U_Value"]));
                            }
                        }
                        cache = Tuple.Create(userName, userSign, dbConn, tmpTordeniaGroupAuthorizations);
                        m_tordeniaGroupAuthorizationsCache = cache;
                    }
                }
            }
            return cache.Item4;
        }

        public List<string> GetAllAssignedUsersOfDevice(string deviceID, TordeniaDbConnection dbConn)
        {
            if (dbConn == null)
            {
                dbConn = this.Connection;
            }

            // A fresh list is built on every call; an empty list, not null, comes back when no
            // user is assigned to the device.
            var userCodes = new List<string>();
            DbCommand command = dbConn.CreateCommand(SboCommands.GetAllAssignedUserOfDevice(deviceID, dbConn.DbTool));
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    userCodes.Add(Convert.ToString(reader["TordeniaUserCode"]));
                }
            }

            return userCodes;
        }
    }
}

namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Collections.Generic;
    using Fensanix.Foundation.Data.Sbo;

    /// <summary>
    /// User look-ups that need no user provider instance.
    /// </summary>
    public static class TordeniaUserProviderCommon
    {
        /// <summary>
        /// Returns the SBO warehouses (code, name) the user is authorized to access.
        /// </summary>
        /// <param name="userName">SAP user name</param>
        /// <param name="userSign">SAP user signature</param>
        /// <param name="dbConn">Open database connection</param>
        public static SortedList<string, string> GetVisibleSboWarehouses(string userName, int? userSign = null, TordeniaDbConnection dbConn = null)
        {
            SortedList<string, string> visibleSboWarehouses = new SortedList<string, string>();
            using (var reader = dbConn.CreateCommand(SboCommands.GetUserWarehouses(userName, userSign)).ExecuteReader())
            {
                while (reader.Read())
                {
                    visibleSboWarehouses[Convert.ToString(reader["WhsCode"])] = Convert.ToString(reader["WhsName"]);
                }
            }
            return visibleSboWarehouses;
        }
    }
}

using System;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the TordeniaExtraDb business object.
    /// </summary>
    [Obsolete]
    public class TordeniaExtraDbProvider : Generics.TordeniaDataInternalKeyProvider<TordeniaExtraDb>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The cache is static, so the first name read is shared by all instances and connections
        /// for the life of the process.
        /// </summary>
        private static string m_extraDBName;

        /// <summary>
        /// Create a new instance of a TordeniaExtraDbProvider.
        /// </summary>
        public TordeniaExtraDbProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a TordeniaExtraDbProvider.
        /// </summary>
        public TordeniaExtraDbProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Get the name of the TORDENIA_EXTRA database.
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public string GetExtraDBName()
        {
            // A null or empty name is read again on every call, so an empty ExtraDb value is never
            // cached.
            if (String.IsNullOrEmpty(m_extraDBName))
            {
                m_extraDBName = this.GetFirstBO().ExtraDb;
            }

            return m_extraDBName;
        }
    }
}

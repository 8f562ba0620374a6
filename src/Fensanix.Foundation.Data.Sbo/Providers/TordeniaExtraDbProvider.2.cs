namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System;
    using System.Reflection;

    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// This class provides access to TordeniaExtraDb data.
    /// </summary>
    [Obsolete]
    public class TordeniaExtraDbProvider : TordeniaDataInternalKeyProvider<TordeniaExtraDb>
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The extra DB name.
        /// </summary>
        private static string m_extraDBName;

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaExtraDbProvider"/> class.
        /// </summary>
        public TordeniaExtraDbProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaExtraDbProvider"/> class.
        /// </summary>
        /// <param name="conn">Asignned TordeniaDbConnection.</param>
        public TordeniaExtraDbProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets the name of the extra DB.
        /// If you query for the value then only the first row is considered. It is expected to be the place enough.
        /// </summary>
        /// <returns>The value.</returns>
        [Obsolete]
        public string GetExtraDBName()
        {
            // The value is cached in a static field for the process lifetime; an empty result is
            // read again on every call.
            if (string.IsNullOrEmpty(m_extraDBName))
            {
                // Only the first row counts, and an empty table makes GetFirstBO's result null
                // here if it returns null.
                m_extraDBName = GetFirstBO().ExtraDb;
            }

            return m_extraDBName;
        }
    }
}

using System.Reflection;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Class that provides the interface to work with the @TORDENIA_QLOG table (Extended).
    /// </summary>
    public class TordeniaQualityLogProvider : TordeniaDataInternalKeyProvider<TordeniaQualityLog>
    {
        #region STATIC FIELD

        private static readonly ILog s_log = LogProvider.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TordeniaQualityLogProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="conn">Conn<see cref="TordeniaDbConnection"/></param>
        public TordeniaQualityLogProvider(TordeniaDbConnection conn)
            : this()
        {
            // This chains to the parameterless constructor first, so the connection is set after
            // base initialisation has run.
            Connection = conn;
        }

        #endregion
    }
}

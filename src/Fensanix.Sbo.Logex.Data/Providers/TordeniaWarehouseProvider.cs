using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider class for warehouse.
    /// </summary>
    public class TordeniaWarehouseProvider : SboWarehouseProvider<TordeniaWarehouse>
    {
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaWarehouseProvider class.
        /// </summary>
        public TordeniaWarehouseProvider()
        {
        }

        /// <summary>
        /// Parameterized c-tor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaWarehouseProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Convert SboObject into wrapper
        /// </summary>
        /// <param name="obj">SboObject</param>
        /// <returns>wrapper</returns>
        protected override TordeniaWarehouse ConvertSboObjectToBO(object obj)
        {
            // A null object yields null rather than failing validation, so callers must handle a
            // missing warehouse.
            if (obj == null) return null;
            Validate.IsNotNull(obj, "SboObject");
            // Only DI API warehouse objects are accepted; anything else fails validation instead
            // of an invalid cast.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IWarehouses));
            return new TordeniaWarehouse((SAPbobsCOM.IWarehouses)obj);
        }
        #endregion

        #region Local logger

        /// <summary>
        /// Local trace object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}

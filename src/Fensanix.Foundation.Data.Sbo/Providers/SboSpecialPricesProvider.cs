/*
 * Turns SAPbobsCOM special price objects into SboSpecialPrices business objects for the generic
 * special prices provider. Conversion checks the input's type and wraps it.
 */
#region UsedNamespaces

using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboSpecialPrices BO.
    /// </summary>
    public class SboSpecialPricesProvider : Generics.SboSpecialPricesProvider<SboSpecialPrices>
    {
        #region logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboSpecialPricesProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboSpecialPrices object.</param>
        public SboSpecialPricesProvider(TordeniaDbConnection conn)
        {
            // The connection is stored for the generic base provider to use.
            this.Connection = conn;
        }
        #endregion

        #region methods
        protected override SboSpecialPrices ConvertSboObjectToBO(object obj)
        {
            // A null input yields a null business object before any validation runs.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // Only objects implementing ISpecialPrices are accepted, so a wrong object fails
            // validation instead of failing the cast below.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.ISpecialPrices));

            return new SboSpecialPrices((SAPbobsCOM.ISpecialPrices)obj);
        }
        #endregion
    }
}

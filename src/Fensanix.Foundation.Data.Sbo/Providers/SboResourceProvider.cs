#region UsedNamespaces

using System;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboResource BO.
    /// </summary>
    public class SboResourceProvider : Generics.SboResourceProvider<SboResource>
    {
        #region logging
        /// <summary>
        /// Binds the generic resource provider to SboResource.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboResourceProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboResource object.</param>
        public SboResourceProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the sbo object to BO.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>SboResource object.</returns>
        protected override SboResource ConvertSboObjectToBO(object obj)
        {
            // A null input gives a null BO instead of an exception.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // The object must be a DI API Resource before the cast below.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.Resource));

            // SboResource wraps the COM object passed in.
            return new SboResource((SAPbobsCOM.Resource)obj);
        }
        #endregion
    }
}

#region UsedNamespaces

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboUomGroup BO.
    /// </summary>
    public class SboUomGroupProvider : Generics.SboUomGroupProvider<SboUomGroup, SboUomGroupLine>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboUomGroupProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboUomGroup object.</param>
        public SboUomGroupProvider(TordeniaDbConnection conn)
        {
            // Binds the generic UoM group provider to its group and line types.
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the sbo object to BO.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="isNewDocument">if set to <c>true</c> document is newly created inside wizard.</param>
        /// <returns>SboUomGroup object.</returns>
        [CLSCompliant(false)]
        protected override SboUomGroup ConvertSboObjectToBO(SAPbobsCOM.UnitOfMeasurementGroup obj, bool isNewDocument)
        {
            // A null input gives null. isNewDocument marks a group created in the wizard and is
            // passed to the wrapper.
            if (obj == null)
            {
                return null;
            }
            return new SboUomGroup(obj, isNewDocument);
        }
        #endregion
    }
}

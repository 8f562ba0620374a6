using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>SboResourceProvider</b> is the repository handler implementation for the SAP Resource <see cref="SboResource"/>.
    /// </summary>
    public class SboResourceProvider : Generics.SboResourceProvider<SboResource>
    {
        /// <summary>
        /// Repository for SAP resources. The only override here is how a DI object is mapped to
        /// SboResource.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Populates a new instance of the <b>SboResourceProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public SboResourceProvider() : base() { }

        /// <summary>
        /// Populates a new instance of the <b>SboResourceProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public SboResourceProvider(TordeniaDbConnection conn) : base()
        {
            Connection = conn;
        }

        #region Private Methods

        /// <summary>
        /// Converts the <b>SAPbobsCOM.IResource</b> object instance <paramref name="obj"/> to the domain Business Object <see cref="SboResource"/> of the TORDENIA.
        /// </summary>
        /// <param name="obj">The SboObject can not be NULL.</param>
        /// <returns>Instance of Domain BO from <paramref name="obj"/> data.</returns>
        protected override SboResource ConvertSboObjectToBO(object obj)
        {
            // A null input gives null rather than throwing. Because of this, the not-null check
            // below never fails.
            if (obj is null)
            {
                return null;
            }
            else
            {
                Validate.IsNotNull(obj, "SboObject");
                // Rejects any DI object that is not a Resource before the cast, so a wrong type
                // fails with a validation error instead of an InvalidCastException.
                Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.Resource));

                return new SboResource((SAPbobsCOM.Resource)obj);
            }
        }

        #endregion
    }
}

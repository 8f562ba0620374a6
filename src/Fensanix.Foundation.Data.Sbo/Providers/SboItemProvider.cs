/*
 * Binds the generic item provider to the concrete SboItem type. It supplies only the conversion
 * from a raw DI API object to a business object, which the inherited data access uses. The
 * connection-taking constructor accepts only an SboConnection.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboItemProvider : SboItemProvider<SboItem>
    {
        // -----------------------------------------------------------------------

        #region - constructor -

        /// <summary>
        /// Default constructor.
        /// </summary> 
        public SboItemProvider()
        {
        }

        /// <summary>
        /// Sets Connection, so callers need no separate assignment.
        /// </summary>
        public SboItemProvider(SboConnection conn)
        {
            Connection = conn;
        }
        #endregion - constructor -

        // -----------------------------------------------------------------------

        #region - data -

        protected override SboItem ConvertSboObjectToBO(object obj)
        {
            // Null gives null; otherwise the object must implement IItems, or Validate rejects it
            // before the cast.
            if (obj == null)
                return null;
            Validate.IsOfType(obj, "SboObject", typeof(IItems));
            return new SboItem((IItems)obj);
        }
        #endregion - data -

        // -----------------------------------------------------------------------
        #region Private Methods & Fields

        /// <summary>
        /// Internal logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


        #endregion

        // -----------------------------------------------------------------------
    }
}

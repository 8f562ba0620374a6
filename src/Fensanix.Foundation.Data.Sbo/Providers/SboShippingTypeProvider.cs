using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the shipping types.
    /// </summary>
    public class SboShippingTypeProvider : Generics.SboShippingTypeProvider<SboShippingType>
    {
        /// <summary>
        /// The logger is keyed by the declaring type, so entries from this provider are grouped
        /// under its own name.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create a new instance of a SboShippingTypeProvider.
        /// </summary>
        public SboShippingTypeProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboShippingTypeProvider.
        /// </summary>
        public SboShippingTypeProvider(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Convert a native SAP shipping type business object to SboShippingType smart patch business object.
        /// </summary>
        /// <param name="obj">The object to be converted to a SboShippingType business object.</param>
        /// <returns>The converted SboShippingType business object, null if the original object param was null.</returns>
        protected override SboShippingType ConvertSboObjectToBO(object obj)
        {
            // A null native object converts to null rather than throwing.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // The object must implement IShippingTypes, so the type check runs before the cast
            // that follows.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IShippingTypes));
            return new SboShippingType((SAPbobsCOM.IShippingTypes)obj);
        }
    }
}

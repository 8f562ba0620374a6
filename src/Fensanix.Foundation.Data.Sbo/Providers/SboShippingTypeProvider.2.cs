namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System.Reflection;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Diagnostics;

    using SAPbobsCOM;

    /// <summary>
    /// This class provides access to SboShippingType data.
    /// </summary>
    public class SboShippingTypeProvider : SboShippingTypeProvider<Data.Sbo.BusinessObjects.SboShippingType>
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="SboShippingTypeProvider" /> class.
        /// </summary>
        public SboShippingTypeProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboShippingTypeProvider" /> class.
        /// </summary>
        /// <param name="conn">Assigned SboConnection.</param>
        public SboShippingTypeProvider(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Converts <paramref name="obj"/> to BO.
        /// </summary>
        /// <param name="obj">An object that holds data that are used to create BO.</param>
        /// <returns>Converted BO.</returns>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">The <paramref name="obj"/> must be of type <see cref="IShippingTypes"/>.</exception>
        protected override Data.Sbo.BusinessObjects.SboShippingType ConvertSboObjectToBO(object obj)
        {
            // A null DI object maps to a null BO instead of a validation error, so the later null
            // check never fails.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");      // $NON-NLS-1$
            // Any non-IShippingTypes object throws a ValidateException.
            Validate.IsOfType(obj, "SboObject", typeof(IShippingTypes));    // $NON-NLS-1$

            return new Data.Sbo.BusinessObjects.SboShippingType((IShippingTypes)obj);
        }
    }
}

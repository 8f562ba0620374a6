using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Binds the generic user language provider to SboUserLanguage and only supplies the conversion
    /// from the DI API object.
    /// </summary>
    public class SboUserLanguageProvider : SboUserLanguageProvider<SboUserLanguage>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor for pure Sbo library.
        /// </summary>
        public SboUserLanguageProvider()
            : base()
        {
        }

        /// <summary>
        /// Constructor for pure Sbo library to fill the connection to the database.
        /// </summary>
        /// <param name="conn"></param>
        public SboUserLanguageProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Method used to get a SboUserLanguage with a SAPbobsCOM.UserLanguages object.
        /// </summary>
        /// <param name="obj"></param>
        protected override SboUserLanguage ConvertSboObjectToBO(object obj)
        {
            // Null maps to null. A non-null object must implement IUserLanguages before it is
            // wrapped.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IUserLanguages));

            return new SboUserLanguage((SAPbobsCOM.IUserLanguages)obj);
        }
    }
}

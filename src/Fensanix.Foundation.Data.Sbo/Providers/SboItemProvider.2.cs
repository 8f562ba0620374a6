/*
 * Converts raw SAP Business One item COM objects into SboItem business objects for the generic
 * item provider.
 */
using System.Reflection;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Utilities;

using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboItemProvider :
    SboItemProvider<SboItem>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboItemProvider() : base()
        { }

        public SboItemProvider(SboConnection conn)
        {
            Connection = conn;
        }


        #region data converters

        /// <summary>
        /// Null passes through as null. Other objects must implement IItems, or Validate.IsOfType
        /// rejects them before the cast and wrapping.
        /// </summary>
        protected override SboItem ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
                return null;
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IItems));
            return new SboItem((SAPbobsCOM.IItems)obj);
        }

        #endregion
    }
}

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
    /// Type-specific provider class for SboBarcode BO.
    /// </summary>
    public class SboBarcodeProvider : Generics.SboBarcodeProvider<SboBarcode>
    {
        #region logging
        /// <summary>
        /// Binds the generic barcode provider to SboBarcode.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboBarcodeProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboBarcode object.</param>
        public SboBarcodeProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Converts the sbo object to BO.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>SboBarcode object.</returns>
        protected override SboBarcode ConvertSboObjectToBO(object obj)
        {
            // A null input gives a null BO.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // The object must be a DI API BarCode before the cast.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.BarCode));

            return new SboBarcode((SAPbobsCOM.BarCode)obj);
        }
        #endregion
    }
}

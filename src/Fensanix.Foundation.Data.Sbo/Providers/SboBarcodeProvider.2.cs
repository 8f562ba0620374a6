/*
 * Binds the generic barcode provider to the SboBarcode business object and supplies the step that
 * wraps a raw SAPbobsCOM BarCode in it. The connection constructor sets the inherited Connection
 * property after the base constructor has run.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboBarcodeProvider : SboBarcodeProvider<SboBarcode>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboBarcodeProvider()
            : base()
        {
        }

        public SboBarcodeProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// A null input returns null at once. Otherwise IsOfType checks that the object is a
        /// BarCode before the cast, so an object of the wrong type is caught there rather than at
        /// the cast.
        /// </summary>
        protected override SboBarcode ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                Validate.IsNotNull(obj, "SboObject");
                Validate.IsOfType(obj, "SboObject", typeof(global::SAPbobsCOM.BarCode));

                return new SboBarcode((global::SAPbobsCOM.BarCode)obj);
            }
        }
    }
}

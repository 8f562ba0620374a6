/*
 * Closes the generic stock transfer provider over SboStockTransfer and its line type. It supplies
 * the conversion from a SAPbobsCOM IStockTransfer and carries the isNewDocument flag into the
 * business object.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboStockTransferProvider : SboStockTransferProvider<SboStockTransfer, SboStockTransferLine>
    {
        public SboStockTransferProvider()
            : base()
        {
        }

        public SboStockTransferProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// The parameter is already typed as IStockTransfer, so no runtime type validation is done
        /// here. A null input returns null.
        /// </summary>
        [CLSCompliant(false)]
        protected override SboStockTransfer ConvertSboObjectToBO(IStockTransfer obj, bool isNewDocument)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                return new SboStockTransfer(obj, isNewDocument);
            }
        }
    }
}

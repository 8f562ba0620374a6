/*
 * Closes the generic unit-of-measure group provider over SboUomGroup and its line type. It
 * supplies the conversion from a SAPbobsCOM UnitOfMeasurementGroup, passing the isNewDocument flag
 * through.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboUomGroupProvider : SboUomGroupProvider<SboUomGroup, SboUomGroupLine>
    {
        public SboUomGroupProvider()
            : base()
        {
        }

        public SboUomGroupProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// The argument arrives already typed, so only null needs handling, and a null input
        /// returns null.
        /// </summary>
        [CLSCompliant(false)]
        protected override SboUomGroup ConvertSboObjectToBO(UnitOfMeasurementGroup obj, bool isNewDocument)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                return new SboUomGroup(obj, isNewDocument);
            }
        }
    }
}

/*
 * Declares listing invoices to generate for a date range and a set of customer codes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.ThreePLInvoicingController
{
    public interface IThreePLInvoicingController
    {
        TordeniaDbConnection Connection { set; }
        /// <summary>
        /// Returns an IList, so callers can count and index the result directly.
        /// </summary>
        IList<ThreePLInvoice> GetInvoicesToGenerate(DateTime fromDate, DateTime toDate, Collection<string> customerCodes);
    }
}

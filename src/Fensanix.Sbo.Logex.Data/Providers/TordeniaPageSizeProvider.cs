/*
 * Serves page-size records: a localized view query, a full unfiltered list, and a delete check.
 * The delete check refuses a page size whose code is still referenced by any printer or report.
 * The helper providers are built on this provider's own Connection, so it must be set before any
 * query or check runs.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaPageSizeProvider : TordeniaUserTableMasterDataProvider<TordeniaPageSize>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaPageSizeProvider()
        {
        }

        public TordeniaPageSizeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public TordeniaPageSizeView GetLocalizedPageSizes(CultureInfo cultureInfo)
        {
            var sQuery = SboCommands.GetQueryGetPageSizesLocalized();
            // Runs the command text as-is with this provider's logger and connection, shaping the
            // rows as the view type.
            return SboRecordsetHelper.RunQuery<TordeniaPageSizeView>(s_log, sQuery, Connection);
        }

        public Collection<TordeniaPageSize> GetAllPageSizes()
        {
            Collection<TordeniaPageSize> pagesizes = new Collection<TordeniaPageSize>();
            // The base call fills the supplied collection in place, so the collection must exist
            // first; it is returned as filled.
            GetBOsByWhereClause(s_log, null, null, false, pagesizes);
            return pagesizes;
        }

        public override Collection<Foundation.FensanixError> IsDeleteBOValid(TordeniaPageSize bo)
        {
            // Base errors are kept and the usage checks append to the same collection, so the
            // caller sees every reason together.
            var errMsgs = base.IsDeleteBOValid(bo);

            // Check if any printers use this page size
            TordeniaOsePrinterProvider oPrinterProv = new TordeniaOsePrinterProvider(Connection);
            var printerCodes = oPrinterProv.GetPrinterCodesForPageSize(bo.Code);
            // A null or empty result means no printer uses the code; three printers still add just
            // one error.
            if (printerCodes != null && printerCodes.Count > 0)
            {
                errMsgs.Add(FensanixErrors.CannotDeletePageSizeThatIsUsedByPrinter(s_log, bo.Code));
            }

            // Check if any reports use this page size
            TordeniaReportProvider oReportProv = new TordeniaReportProvider(Connection);
            var reportKeys = oReportProv.GetReportKeysByPageSize(bo.Code);
            // Reports are checked even after a printer hit, so both errors can appear.
            if (reportKeys != null && reportKeys.Count > 0)
            {
                errMsgs.Add(FensanixErrors.CannotDeletePageSizeThatIsUsedByReport(s_log, bo.Code));
            }

            return errMsgs;
        }
    }
}

/*
 * Stores and checks printer records in an organizational structure and works out which printer
 * serves a device or a location for a given page size. Adding or updating a printer clears its
 * default flag when it is inactive. Validation requires a page size code and a Windows printer
 * name. For lookups, GetPrintersForLocation runs four searches through GetPrinterCodesForLocation,
 * which queries child or parent elements and recurses into elements that have no matching printer.
 * The public GetPrinterForLocation overloads remove duplicate codes, can let the caller pick one,
 * and load the first remaining code as a business object.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaOsePrinterProvider : TordeniaOseBaseProvider<TordeniaOsePrinter>
    {
        /// <summary>
        /// One logger shared by all instances. It is passed to the query helper and to the error
        /// factories so their messages are logged under this type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaOsePrinterProvider()
            : base()
        {
        }

        public override TordeniaOsePrinter GetNewBO()
        {
            // New printers start active. An inactive printer would be forced out of default on its
            // first save.
            var bo = base.GetNewBO();
            bo.Active = true;
            return bo;
        }

        /// <summary>
        /// Binds the provider to the given connection. Every lookup reads Connection.DbCultureInfo
        /// to build its query, so a connection must be available before any search runs.
        /// </summary>
        public TordeniaOsePrinterProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        public override void UpdateBO(TordeniaOsePrinter bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // An inactive printer must not remain the default, so the flag is cleared before the
            // base update writes it. For example, Active false with Default true is saved with
            // Default false.
            if (!bo.Active)
            {
                bo.Default = false;
            }
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
        }

        public override string AddBO(TordeniaOsePrinter bo)
        {
            // Applies the same rule on insert as on update.
            if (!bo.Active)
            {
                bo.Default = false;
            }
            return base.AddBO(bo);
        }

        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOsePrinter bo, bool baseDocumentIsClosing)
        {
            // Base checks run first. Each missing field then adds its own error, with an empty
            // string treated as missing, so one printer can produce both errors.
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            if (string.IsNullOrEmpty(bo.PageSizeCode))
            {
                errors.Add(FensanixErrors.PageSizeCodeOfPrinterIsNotFilledIn(s_log, bo.Code));
            }
            if (string.IsNullOrEmpty(bo.WindowsPrinterName))
            {
                errors.Add(FensanixErrors.WindowsPrinterNameOfPrinterIsNotFilledIn(s_log, bo.Code));
            }
        }

        /// <summary>
        /// Retrieves all codes of printers with the given page size
        /// </summary>
        /// <param name="pageSizeCode">Page Size to check</param>
        /// <returns>All Codes of printers with the given page size</returns>
        public Collection<string> GetPrinterCodesForPageSize(string pageSizeCode)
        {
            s_log.DebugFormat("Getting Printers for pagesize '{0}'.", pageSizeCode);
            var codes = new Collection<string>();
            var query = SboCommands.GetQueryGetPrintersByPageSize(pageSizeCode, Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    // The as cast gives null for a value that is not a string, so the collection
                    // can contain null entries.
                    codes.Add(rs["Code"] as string);
                    rs.MoveNext();
                }
            }
            return codes;
        }

        /// <summary>
        /// Recursively collects printer codes for one direction. A row with a null IsActive is an
        /// element without a matching printer, so the search continues in its Code when searching
        /// below, or its ParentCode when searching above. A row with a value adds its Code, and
        /// every such row's code is kept in query order.
        /// </summary>
        private List<string> GetPrinterCodesForLocation(Boolean searchBelow, string locationCode, string pageSizeCode, Collection<string> listOfCheckedLocations)
        {
            var codes = new List<string>();
            var query = SboCommands.GetQueryGetOseChildElementsWithPrinterCode(searchBelow, locationCode, pageSizeCode, Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    var activecode = rs.GetTypedValue<string>("IsActive");
                    if (activecode == null)
                    {
                        var searchCode = (searchBelow ? (String)rs["Code"] : (String)rs["ParentCode"]);
                        s_log.DebugFormat("GetPrinterCodeForLocation-No printer found for pagesize '{2}' for location with code'{0}'. Searching in location '{1}'.", locationCode, searchCode, pageSizeCode);
                        // The element is recorded as checked only after its recursive search
                        // returns. Later rows, and later searches sharing this collection, then
                        // skip it.
                        if (!listOfCheckedLocations.Contains(searchCode))
                        {
                            var oseCodes = GetPrinterCodesForLocation(searchBelow, searchCode, pageSizeCode, listOfCheckedLocations);
                            listOfCheckedLocations.Add(searchCode);
                            codes.AddRange(oseCodes);
                        }
                    }
                    else
                    {
                        var printerCode = rs.GetTypedValue<string>("Code");
                        s_log.DebugFormat("GetPrinterCodeForLocation-Printer with code '{0}' found for location with code'{1}' and pagesize '{2}'. Taking the first one.", printerCode, locationCode, pageSizeCode);
                        codes.Add(printerCode);
                    }
                    rs.MoveNext();
                }
            }
            return codes;
        }



        public TordeniaOsePrinter GetPrinterForLocation(string currentLocationCode, string deviceID, TordeniaReport report, Func<List<string>, string, string> selectPrinter, Boolean askChoosePrinter)
        {
            // Distinct keeps the first occurrence of each code, so printers found from the device
            // stay ahead of those found from the location.
            var printers = GetPrintersForLocation(currentLocationCode, deviceID, report.PageSizeCode).Distinct().ToList();
            // The callback is asked only when more than one candidate exists. A non-null answer
            // becomes the only candidate. A null answer keeps the full list, so the first code is
            // used.
            if (askChoosePrinter && selectPrinter != null && printers.Count > 1)
            {
                string selectedPrinterCode = selectPrinter(printers, report.Name);
                if (selectedPrinterCode != null)
                {
                    printers = new List<string>() { selectedPrinterCode };
                }
            }
            return GetPrinterForLocation(currentLocationCode, deviceID, report.PageSizeCode, printers);
        }

        public TordeniaOsePrinter GetPrinterForLocation(string currentLocationCode, string deviceID, string pageSizeCode)
        {
            var printers = GetPrintersForLocation(currentLocationCode, deviceID, pageSizeCode).Distinct().ToList();
            return GetPrinterForLocation(currentLocationCode, deviceID, pageSizeCode, printers);
        }

        private TordeniaOsePrinter GetPrinterForLocation(string currentLocationCode, string deviceID, string pageSizeCode, List<string> printers)
        {
            // An empty list is logged as a warning and gives null instead of throwing.
            if (printers.Count == 0)
            {
                s_log.WarnFormat("GetPrinterForLocation-No printer found for device '{0}' and location '{1}' and papersize '{2}' in organizational structure.", deviceID, currentLocationCode, pageSizeCode);
                return null;
            }
            s_log.InfoFormat("GetPrinterForLocation-Printer '{3}' found for device '{0}' and location '{1}' and papersize '{2}' in organizational structure.", deviceID, currentLocationCode, pageSizeCode, printers[0]);
            // Only the first code is loaded. Candidate order therefore decides which printer wins.
            return GetBO(printers[0]);
        }

        /// <summary>
        /// The search order is below the device, above the device, below the location, then above
        /// the location. The two below searches share one checked collection and the two above
        /// searches share another, so elements already walked from the device are not walked again
        /// from the location. The list can still contain duplicates, which callers remove.
        /// </summary>
        public List<string> GetPrintersForLocation(string currentLocationCode, string deviceID, string pageSizeCode)
        {
            var printerCodes = new List<string>();

            s_log.DebugFormat("Getting Printer for location '{0}' and pagesize '{1}'.", currentLocationCode, pageSizeCode);
            List<string> codes;
            var checkedProviderBelow = new Collection<string>();
            var checkedProviderAbove = new Collection<string>();

            s_log.DebugFormat("GetPrinterForLocation-Searching for printer below device '{0}' with papersize '{1}' in organizational structure.", deviceID, pageSizeCode);
            codes = GetPrinterCodesForLocation(true, deviceID, pageSizeCode, checkedProviderBelow);
            printerCodes.AddRange(codes);

            s_log.DebugFormat("GetPrinterForLocation-Searching for printer above device '{0}' with papersize '{1}' in organizational structure.", deviceID, pageSizeCode);
            codes = GetPrinterCodesForLocation(false, deviceID, pageSizeCode, checkedProviderAbove);
            printerCodes.AddRange(codes);

            s_log.DebugFormat("GetPrinterForLocation-Searching for printer below location '{0}' with papersize '{1}' in organizational structure.", currentLocationCode, pageSizeCode);
            codes = GetPrinterCodesForLocation(true, currentLocationCode, pageSizeCode, checkedProviderBelow);
            printerCodes.AddRange(codes);

            s_log.DebugFormat("GetPrinterForLocation-Searching for printer above location '{0}' with papersize '{1}' in organizational structure.", currentLocationCode, pageSizeCode);
            codes = GetPrinterCodesForLocation(false, currentLocationCode, pageSizeCode, checkedProviderAbove);
            printerCodes.AddRange(codes);

            return printerCodes;
        }

        public override void Copy(TordeniaOsePrinter source, TordeniaOsePrinter destination)
        {
            // Base fields are copied first, then the four printer-specific fields.
            base.Copy(source, destination);

            destination.Default = source.Default;
            destination.Active = source.Active;
            destination.PageSizeCode = source.PageSizeCode;
            destination.WindowsPrinterName = source.WindowsPrinterName;
        }
    }
}

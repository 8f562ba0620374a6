using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Diagnostics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Report printing provider.
    /// </summary>
    public class TordeniaPrintReportProvider : SboProvider, ITordeniaPrintReportProvider
    {
        /// <summary>
        /// Logging class.
        /// </summary>
        private static readonly ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Report printing provider.
        /// </summary>
        public TordeniaPrintReportProvider()
        {
        }

        /// <summary>
        /// Report printing provider.
        /// </summary>
        /// <param name="conn">DBConnection - the connection with the database.</param>
        public TordeniaPrintReportProvider(TordeniaDbConnection conn)
        {
            // Every provider created by this class reuses this connection, including the filters
            // created for events.
            this.Connection = conn;
        }

        /// <summary>
        /// Get the printer for the report by the TordeniaOsePrinterProvider.GetPrinterForLocation function.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="report">The report.</param>
        /// <returns>The ose printer.</returns>
        public TordeniaOsePrinter GetPrinterForReport(string locationCode, string deviceID, TordeniaReport report)
        {
            TordeniaOsePrinterProvider provider = new TordeniaOsePrinterProvider(Connection);
            // This is the same lookup the print methods use: no selection callback and no prompt.
            // It can return null.
            return provider.GetPrinterForLocation(locationCode, deviceID, report, null, false);
        }

        /// <summary>
        /// Gets the printer for a report, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="reportParameters">The parameters which are sent to the report.</param>
        /// <param name="reportPath">The file path to the report which has to be printed.</param>
        /// <param name="numberOfCopies">The number of copies to print of the report.</param>
        /// <param name="deviceID">The device ID of the device printing.</param>
        /// <param name="locationCode">The code of the location of the device.</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintReport(Collection<ReportParameter> reportParameters, string reportPath, int numberOfCopies, string deviceID, string locationCode)
        {
            // This overload and the key-based one below always print asynchronously.
            return this.PrintReport(reportParameters, reportPath, numberOfCopies, deviceID, locationCode, true);
        }

        /// <summary>
        /// Gets the printer for a report, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="reportParameters">The parameters which are sent to the report.</param>
        /// <param name="reportPath">The file path to the report which has to be printed.</param>
        /// <param name="numberOfCopies">The number of copies to print of the report.</param>
        /// <param name="deviceID">The device ID of the device printing.</param>
        /// <param name="locationCode">The code of the location of the device.</param>
        /// <param name="aSync">Print the report asynchronously</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintReport(Collection<ReportParameter> reportParameters, string reportPath, int numberOfCopies, string deviceID,
            string locationCode, bool aSync)
        {
            TordeniaReportProvider reportProvider = new TordeniaReportProvider(this.Connection);

            // The report is disposed when PrintReport returns, including on the asynchronous path.
            using (TordeniaReport report = reportProvider.GetReportByPath(reportPath))
            {
                return this.PrintReport(reportParameters, report, numberOfCopies, deviceID, locationCode, aSync);
            }
        }

        /// <summary>
        /// Gets the printer for a report, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="reportParameters">The parameters which are sent to the report.</param>
        /// <param name="reportKey">The Luid of the report which has to be printed.</param>
        /// <param name="numberOfCopies">The number of copies to print of the report.</param>
        /// <param name="deviceID">The device ID of the device printing.</param>
        /// <param name="locationCode">The code of the location of the device.</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintReport(Collection<ReportParameter> reportParameters, int reportKey, int numberOfCopies, string deviceID, string locationCode)
        {
            // The report is looked up by its key instead of its path, and printed asynchronously.
            return this.PrintReport(reportParameters, reportKey, numberOfCopies, deviceID, locationCode, true);
        }

        /// <summary>
        /// Gets the printer for a report, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="reportParameters">The parameters which are sent to the report.</param>
        /// <param name="reportKey">The Luid of the report which has to be printed.</param>
        /// <param name="numberOfCopies">The number of copies to print of the report.</param>
        /// <param name="deviceID">The device ID of the device printing.</param>
        /// <param name="locationCode">The code of the location of the device.</param>
        /// <param name="aSync">Print the report asynchronously</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintReport(Collection<ReportParameter> reportParameters, int reportKey, int numberOfCopies, string deviceID,
            string locationCode, bool aSync)
        {
            TordeniaReportProvider reportProvider = new TordeniaReportProvider(this.Connection);

            using (TordeniaReport report = reportProvider.GetBO(reportKey))
            {
                return this.PrintReport(reportParameters, report, numberOfCopies, deviceID, locationCode, aSync);
            }
        }

        /// <summary>
        /// Gets the printer for a report, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="reportParameters">The parameters which are sent to the report.</param>
        /// <param name="report">The report which will be printed.</param>
        /// <param name="numberOfCopies">The number of copies to print of the report.</param>
        /// <param name="deviceID">The device ID of the device printing.</param>
        /// <param name="locationCode">The code of the location of the device.</param>
        /// <param name="aSync">Print the report asynchronously</param>
        /// <returns>The printer to which the job was sent.</returns>
        private TordeniaOsePrinter PrintReport(Collection<ReportParameter> reportParameters, TordeniaReport report, int numberOfCopies, string deviceID,
            string locationCode, bool aSync)
        {
            ReportPrinterDevice reportPrinterDevice = new ReportPrinterDevice(this.Connection);

            // This check throws when the path or key matched no report; the printer device created
            // above is then unused.
            Validate.IsNotNull(report, "Report");

            TordeniaOsePrinterProvider provider = new TordeniaOsePrinterProvider(this.Connection);
            // No selection callback is passed and prompting is off, so this lookup never shows a
            // dialog.
            TordeniaOsePrinter osePrinter = provider.GetPrinterForLocation(locationCode, deviceID, report, null, false);

            // When no printer is found, nothing is printed and the error is only logged; the
            // caller sees this through the null return value.
            if (osePrinter == null)
            {
                s_log.Error(new FensanixException(FensanixErrors.NoPrinterFoundForDeviceIDLocationCodePageSizeCode(s_log, deviceID, locationCode, report.PageSizeCode)));
            }
            else
            {
                s_log.DebugFormat("PrintReportsForEvent-Printing report '{0}' '{1}' times on printer '{2}'.", report.InternalKey, numberOfCopies, osePrinter.Code);

                // Only here does the aSync flag choose between queuing the job and printing it on
                // the calling thread.
                if (aSync)
                    reportPrinterDevice.PrintReportASync(report, osePrinter, null, numberOfCopies, null, reportParameters);
                else
                    reportPrinterDevice.PrintReport(report, osePrinter, null, numberOfCopies, null, reportParameters);
            }

            return osePrinter;
        }

        /// <summary>
        /// Gets the printer for the item label, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="itemCode">The item code for which a label is to be printed.</param>
        /// <param name="batchNumber">The batch/lot number for which the label is to be printed.</param>
        /// <param name="bestBeforeDate">The best before date as part of the label.</param>
        /// <param name="docType">The document type from which the label is printed </param>
        /// <param name="docEntry">The document entry No from which the label is printed.</param>
        /// <param name="lineNum">The row number from which the label is printed.</param>
        /// <param name="numberOfLabels">The number of labels to print.</param>
        /// <param name="enteredQuantity">The quantity for which the label has to be printed.</param>
        /// <param name="uom">The UoM of the quantity.</param>
        /// <param name="batchNumber2">The secon batch/lot number for which the label is to be printed.</param>
        /// <param name="deviceID">The device ID where the print was issued.</param>
        /// <param name="locationCode">The location code where the print was issued.</param>
        /// <param name="weight">The weight for which the label has to be printed.</param>
        /// <param name="weightUom">The weight UoM.</param>
        /// <param name="packagingTypeCode">The packaging type code on which the code has to be printed (could be null).</param>
        /// <param name="serialNumber">The serial number for which the label has to be printed. Can be null.</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintItemLabel(string itemCode, string batchNumber, string batchNumber2, DateTime? bestBeforeDate, string docType, int? docEntry,
            int? lineNum, int numberOfLabels, double enteredQuantity, string uom, string deviceID, string locationCode, double? weight, string weightUom, string packagingTypeCode, string serialNumber)
        {
            return this.PrintItemLabel(itemCode, batchNumber, batchNumber2, bestBeforeDate, new List<string> { serialNumber }, docType, docEntry, lineNum, numberOfLabels, enteredQuantity, uom, deviceID, locationCode, weight, weightUom, packagingTypeCode);
        }

        /// <summary>
        /// Gets the printer for the item label, and then calls PrintReport with the retrieved printer and the parameters.
        /// </summary>
        /// <param name="itemCode">The item code for which a label is to be printed.</param>
        /// <param name="batchNumber">The batch/lot number for which the label is to be printed.</param>
        /// <param name="bestBeforeDate">The best before date as part of the label.</param>
        /// <param name="docType">The document type from which the label is printed </param>
        /// <param name="docEntry">The document entry No from which the label is printed.</param>
        /// <param name="lineNum">The row number from which the label is printed.</param>
        /// <param name="numberOfLabels">The number of labels to print.</param>
        /// <param name="enteredQuantity">The quantity for which the label has to be printed.</param>
        /// <param name="uom">The UoM of the quantity.</param>
        /// <param name="batchNumber2">The secon batch/lot number for which the label is to be printed.</param>
        /// <param name="deviceID">The device ID where the print was issued.</param>
        /// <param name="locationCode">The location code where the print was issued.</param>
        /// <param name="weight">The weight for which the label has to be printed.</param>
        /// <param name="weightUom">The weight UoM.</param>
        /// <param name="packagingTypeCode">The packaging type code on which the code has to be printed (could be null).</param>
        /// <param name="serialNumbers">The list of serial numbers for which the label has to be printed.</param>
        /// <returns>The printer to which the job was sent.</returns>
        public TordeniaOsePrinter PrintItemLabel(string itemCode, string batchNumber, string batchNumber2, DateTime? bestBeforeDate, List<string> serialNumbers, string docType, int? docEntry,
            int? lineNum, int numberOfLabels, double enteredQuantity, string uom, string deviceID, string locationCode, double? weight, string weightUom, string packagingTypeCode)
        {
            // An empty packaging type code is turned into null so that it counts as "no packaging
            // type", both in the key lookup and in the parameters.
            if (packagingTypeCode == "")
            {
                packagingTypeCode = null;
            }

            // A null list is treated the same as an empty one.
            if (serialNumbers == null)
            {
                serialNumbers = new List<string>();
            }

            if (serialNumbers.Count == 0)
            {
                // A single null entry makes the loop below run once, so one print is still sent
                // when no serial numbers are given. The list passed in by the caller gains this
                // null entry.
                serialNumbers.Add(null);
            }

            int numberOfCopies;
            // The copy count comes from the same lookup that picks the report, so the two always
            // belong to the same item and packaging type.
            int? reportLuid = this.GetItemLabelReportKey(itemCode, packagingTypeCode, out numberOfCopies);

            // With no report configured anywhere, no printer is looked up and null is returned,
            // the same result as when no printer is found.
            if (!reportLuid.HasValue)
            {
                s_log.DebugFormat("PrintItemLabel - No reports will be printed because there are no reports found for item with code '{0}' and packaging type code '{1}'.", itemCode, packagingTypeCode);
                return null;
            }

            Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();

            // The two database types use different parameter names and null handling. On MsSql the
            // names take the P_ form and nulls are replaced by values: an empty string, -1, or the
            // fixed date below. Otherwise the @ names are used and nulls are passed through
            // unchanged.
            bool isMsSqlServerType = Connection.DbTool.DbServerType == DbServerType.MSSQL;
            if (isMsSqlServerType)
            {
                reportParameters.Add(new ReportParameter("P_ITEMCODE", itemCode ?? string.Empty));
                // A missing best-before date is sent as this fixed date, because on MsSql the
                // parameter is never left null.
                reportParameters.Add(new ReportParameter("P_BESTBEFOREDATE", bestBeforeDate ?? new DateTime(1899, 12, 31)));
                reportParameters.Add(new ReportParameter("P_DOCENTRY", docEntry ?? -1));
                reportParameters.Add(new ReportParameter("P_DOCTYPE", docType ?? string.Empty));
                reportParameters.Add(new ReportParameter("P_LINENUM", lineNum ?? -1));
                reportParameters.Add(new ReportParameter("P_BATCHNUMBER", batchNumber ?? string.Empty));
                reportParameters.Add(new ReportParameter("P_BATCHNUMBER2", batchNumber2 ?? string.Empty));
                reportParameters.Add(new ReportParameter("P_QUANTITY", enteredQuantity));
                reportParameters.Add(new ReportParameter("P_UOM", uom ?? string.Empty));
                // A missing weight is sent as -1, the same value used for a missing document entry
                // and line number.
                reportParameters.Add(new ReportParameter("P_WEIGHT", weight ?? -1));
                reportParameters.Add(new ReportParameter("P_WEIGHTUOM", weightUom ?? string.Empty));
                reportParameters.Add(new ReportParameter("P_PACKAGINGTYPECODE", packagingTypeCode ?? string.Empty));
            }
            else
            {
                reportParameters.Add(new ReportParameter("@itemCode", itemCode));
                reportParameters.Add(new ReportParameter("@bestBeforeDate", bestBeforeDate));
                reportParameters.Add(new ReportParameter("@docEntry", docEntry));
                reportParameters.Add(new ReportParameter("@docType", docType));
                reportParameters.Add(new ReportParameter("@lineNum", lineNum));
                reportParameters.Add(new ReportParameter("@batchNumber", batchNumber));
                reportParameters.Add(new ReportParameter("@batchNumber2", batchNumber2));
                reportParameters.Add(new ReportParameter("@quantity", enteredQuantity));
                reportParameters.Add(new ReportParameter("@uom", uom));
                reportParameters.Add(new ReportParameter("@weight", weight));
                reportParameters.Add(new ReportParameter("@weightUom", weightUom));
                reportParameters.Add(new ReportParameter("@packagingTypeCode", packagingTypeCode));
            }

            // The report is loaded only after the parameters are built. It is disposed when the
            // using block ends, after every print job for every serial number has been queued.
            ReportPrinterDevice reportPrinterDevice = new ReportPrinterDevice(Connection);

            TordeniaReportProvider reportProvider = new TordeniaReportProvider(this.Connection);
            using (TordeniaReport report = reportProvider.GetBO(reportLuid.Value))
            {
                TordeniaOsePrinterProvider osePrinterProvider = new TordeniaOsePrinterProvider(this.Connection);
                // One printer is chosen once and used for all serial numbers. No printer-selection
                // callback is passed, so no prompt can appear here.
                TordeniaOsePrinter osePrinter = osePrinterProvider.GetPrinterForLocation(locationCode, deviceID, report, null, false);

                if (osePrinter == null)
                {
                    s_log.Error(new FensanixException(FensanixErrors.NoPrinterFoundForDeviceIDLocationCodePageSizeCode(s_log, deviceID, locationCode, report.PageSizeCode)));
                    // The error is logged and null is returned; no exception reaches the caller.
                    return null;
                }

                // This is the copy count for each serial number, not the overall total. For
                // example, 3 labels with 2 copies per item gives 6 copies per job; with 4 serial
                // numbers that makes 4 jobs of 6, so 24 labels in all.
                int numberOfCopiesTimesNumberOfCopiesPerItem = numberOfLabels * numberOfCopies;

                s_log.DebugFormat("PrintReportsForEvent-Printing report '{0}' '{1}' times on printer '{2}'.", report.InternalKey, numberOfCopiesTimesNumberOfCopiesPerItem, osePrinter.Code);

                foreach (string serialNumber in serialNumbers)
                {
                    if (isMsSqlServerType)
                    {
                        // The previous serial parameter is removed before the new one is added, so
                        // each print job carries exactly one serial number parameter. On the first
                        // pass there is nothing to remove, FirstOrDefault yields null, and Remove
                        // simply returns false.
                        reportParameters.Remove(reportParameters.FirstOrDefault(x => x.Name == "P_SERIALNUMBER"));
                        reportParameters.Add(new ReportParameter("P_SERIALNUMBER", serialNumber ?? string.Empty));
                    }
                    else
                    {
                        reportParameters.Remove(reportParameters.FirstOrDefault(x => x.Name == "@serialNumber"));
                        reportParameters.Add(new ReportParameter("@serialNumber", serialNumber));
                    }

                    // Parameters are cloned in case the report provider removes them.
                    reportPrinterDevice.PrintReportASync(report, osePrinter, null, numberOfCopiesTimesNumberOfCopiesPerItem, null, RuntimeHelper.DeepCopy(reportParameters));
                }

                return osePrinter;
            }
        }

        /// <summary>
        /// Gets the report configurated for the item.
        /// </summary>
        /// <param name="itemCode">The item code for which to check the label report.</param>
        /// <param name="packagingTypeCode">The packaging type code for which to check the label report.</param>
        /// <param name="numberOfCopies">The number of copies of the particular report to print.</param>
        /// <returns>The Luid of the configurated report.</returns>
        public int? GetItemLabelReportKey(string itemCode, string packagingTypeCode, out int numberOfCopies)
        {
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(itemCode);

            // A stored copy count of 0 is treated as 1, so an unset item value still prints one
            // label.
            numberOfCopies = itemInfo.NumberOfCopiesItemLabel == 0 ? 1 : itemInfo.NumberOfCopiesItemLabel;

            // Check if the code is determined for the packaging type.
            if (!string.IsNullOrEmpty(packagingTypeCode))
            {
                foreach (TordeniaItemPackagingTypeInfo packagingTypeInfo in itemInfo.ListOfPackagingTypes)
                {
                    if (packagingTypeInfo.PackagingTypeCode == packagingTypeCode)
                    {
                        // When the packaging type matches, its copy count replaces the item count
                        // even if it has no report key of its own. In that case the item or
                        // company report is then printed with the packaging type's count. Unlike
                        // the item count, this value is not raised from 0 to 1.
                        numberOfCopies = packagingTypeInfo.ItemLabelNumberOfCopies;

                        // If it's determined return the packaging type label key.
                        if (packagingTypeInfo.ItemLabelReportKey.HasValue)
                        {
                            // The first packaging type with a matching code and a report key wins.
                            // A match without a key keeps looking at later entries.
                            return new int?(packagingTypeInfo.ItemLabelReportKey.Value);
                        }
                    }
                }
            }

            // If there is no packaging type label determined, check the item label.
            if (itemInfo.ItemLabelReportKey != null)
            {
                return itemInfo.ItemLabelReportKey.Value;
            }

            // Otherwise, use the company label.
            TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(Connection);
            TordeniaOseCompanyInfo company = companyProvider.GetCompanyInfo();

            // This is the last fallback. Whether it returns a value decides if PrintItemLabel
            // prints anything at all.
            return company.ItemLabelCode;
        }

        /// <summary>
        /// Prints the reports with the provided event type for the collection.
        /// </summary>
        /// <param name="printReportEventType">Event type.</param>
        /// <param name="locationCode">Location Code.</param>
        /// <param name="deviceID">Device ID.</param>
        /// <param name="list">List of collected IDs.</param>
        /// <param name="askReprint">Ask Reprint.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>Number of printed report for event.</returns>
        public int PrintReportsForEventCollection(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, Collection<int> list, out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            // This overload always prints asynchronously.
            return this.PrintReportsForEventCollection(printReportEventType, locationCode, deviceID, list, false, out askReprint, selectPrinter);
        }

        /// <summary>
        /// Prints the reports with the provided event type for the collection.
        /// </summary>
        /// <param name="printReportEventType">Event type.</param>
        /// <param name="locationCode">Location Code.</param>
        /// <param name="deviceID">Device ID.</param>
        /// <param name="list">List of collected IDs.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="askReprint">Ask Reprint.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>Number of printed report for event.</returns>
        public int PrintReportsForEventCollection(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, Collection<int> list, bool printInSync,
            out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            int totalNumberOfPrintJobs = 0;
            askReprint = false;

            // Each key runs the event query and its filters again; the totals are summed and the
            // reprint flag is OR-ed across keys.
            foreach (int key in list)
            {
                bool askReprintForKey;
                totalNumberOfPrintJobs += this.PrintReportsForEvent(printReportEventType, locationCode, deviceID, key, printInSync,
                    out askReprintForKey, selectPrinter);
                if (askReprintForKey)
                {
                    askReprint = true;
                }
            }

            return totalNumberOfPrintJobs;
        }

        /// <summary>
        /// Print Reports for the given event type. Multiple keys will be provided. Simple solution is to get the parameters for 
        /// input and out parameters with the given key type from the provided dictionary
        /// </summary>
        /// <param name="printReportEventType">Type of the print report event.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="list">The list.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="askReprint">if set to <c>true</c> [ask reprint].</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>
        /// Number of printed report for event.
        /// </returns>
        public int PrintReportsForEventWithParametersCollection(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, Collection<TordeniaDictionary<string, object>> list, bool printInSync,
            out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            int totalNumberOfPrintJobs = 0;
            askReprint = false;
            bool askReprintForKey = false;

            // Each dictionary is handled as a separate event call, with the same summing and
            // OR-ing of the reprint flag as the key-based overload.
            foreach (TordeniaDictionary<string, object> parameters in list)
            {
                totalNumberOfPrintJobs += this.PrintReportsForEventWithParameters(printReportEventType, locationCode, deviceID, parameters, printInSync,
                    out askReprintForKey, selectPrinter);

                if (askReprintForKey)
                {
                    askReprint = true;
                }
            }

            return totalNumberOfPrintJobs;
        }

        /// <summary>
        /// Prints the reports for warehouse move added event.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="docRef">The document reference.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="askReprint">if set to <c>true</c> [ask reprint].</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns></returns>
        public int PrintReportsForWarehouseMoveAddedEvent(string locationCode, string deviceID, DocumentRef docRef, bool printInSync, 
            out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            // Both entries are added under names that depend on the database type. Filters and the
            // report then receive them through PrintReportsForEventWithParameters.
            TordeniaDictionary<string, object> parameters = new TordeniaDictionary<string, object>();
            int? doEntry = null;

            string stockTransferDocEntry = "@stockTransferDocEntry";
            string moveDocEntry = "@moveDocEntry";

            if (Connection.DbTool.DbServerType == DbServerType.MSSQL)
            {
                doEntry = -1;
                stockTransferDocEntry = "P_STOCKTRANSFERDOCENTRY";
                moveDocEntry = "P_MOVEDOCENTRY";
            }

            // The document type is compared against the string form of 67. The matching entry goes
            // to the stock transfer parameter, and any other type goes to the move parameter. The
            // parameter not filled gets -1 on MsSql and null otherwise, so both names are always
            // present.
            if (docRef.DocType == SboObjectTypes.StockTransfer)
            {
                parameters.Add(stockTransferDocEntry, docRef.DocEntry);
                parameters.Add(moveDocEntry, doEntry);
            }
            else
            {
                parameters.Add(stockTransferDocEntry, doEntry);
                parameters.Add(moveDocEntry, docRef.DocEntry);
            }

            return this.PrintReportsForEventWithParameters(TordeniaPrintReportEventType.WarehouseMoveAdded, locationCode, deviceID, parameters, printInSync, out askReprint, selectPrinter);
        }

        /// <summary>
        /// Print Reports for the given event type. The provided dictionary will transfer a parameter to the query.
        /// </summary>
        /// <param name="printReportEventType">Type of the print report event.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="askReprint">Is the reprint needed option on the form.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>
        /// Number of printed report for event.
        /// </returns>
        public int PrintReportsForEventWithParameters(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, TordeniaDictionary<string, object> parameters, bool printInSync,
            out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            askReprint = false;
            TordeniaDictionary<int, int> reportCopies = new TordeniaDictionary<int, int>();
            bool askReprintForKey = false;
            TordeniaDictionary<int, bool> askReportChoosePrinters = new TordeniaDictionary<int, bool>();
            Collection<int> reportKeys = new Collection<int>();

            string query = SboCommands.GetQueryGetPrintReportEvents(printReportEventType, Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                s_log.DebugFormat("PrintReportsForEvent-Found {0} reports for the event {1}", rs.RecordCount, printReportEventType);

                while (!rs.EoF)
                {
                    //Getting data for event
                    int reportKey = rs.GetTypedValue<int>("ReportKey");
                    int numberOfCopies = rs.GetTypedValue<int>("NumberOfCopies");
                    string filterClass = rs.GetTypedValue<string>("Type");
                    string filterParamValue = rs.GetTypedValue<string>("FilterParamValue");
                    bool printReport = false;

                    // The reprint flag is taken from every event row, including rows whose filter
                    // later rejects the report. It only reaches the caller when at least one
                    // report was loaded.
                    if (rs.GetTypedValue<string>("AskReprint") == "Y")
                    {
                        askReprintForKey = true;
                    }

                    // A row with no filter class always prints. A row whose filter class cannot be
                    // resolved never prints.
                    if (filterClass != null)
                    {
                        s_log.DebugFormat("PrintReportsForEvent-Filter '{0}' found for event '{1}' and report '{2}'. Checking the filter", filterClass, printReportEventType, reportKey);
                        //Filter defined, Try to execute the filter
                        Type type = TypeResolver.GetType(filterClass, false);
                        if (type == null)
                        {
                            s_log.ErrorFormat("PrintReportsForEvent-The filter of type '{0}' for event '{1}' and report '{2}' can NOT be found. So the report will NOT be printed.", filterClass, printReportEventType, reportKey);
                            printReport = false;
                        }
                        else
                        {
                            IPrintReportFilter filter = (IPrintReportFilter)Activator.CreateInstance(type);
                            filter.Connection = this.Connection;
                            // The filter receives the whole parameter dictionary, not a single
                            // key.
                            printReport = filter.PrintReport(printReportEventType, parameters, filterParamValue);
                            s_log.DebugFormat("PrintReportsForEvent-The print report filter '{0}' returned '{1}' for event '{2}' and report '{3}'.", filterClass, printReport, printReportEventType, reportKey);
                        }
                    }
                    else
                    {
                        //No filter found, report will be printed
                        s_log.DebugFormat("PrintReportsForEvent-NO filter found for event '{1}' and report '{2}'. So the report will be printed.", filterClass, printReportEventType, reportKey);
                        printReport = true;
                    }

                    if (printReport)
                    {
                        // Several event rows can point to the same report; their copy counts are
                        // added together. For example, two rows for report 5 with 2 and 1 copies
                        // print report 5 once, as a single 3-copy job.
                        if (!reportCopies.ContainsKey(reportKey))
                        {
                            reportCopies.Add(reportKey, numberOfCopies);
                        }
                        else
                        {
                            reportCopies[reportKey] += numberOfCopies;
                        }

                        // A key is added once for each accepted row, so the same key can appear
                        // more than once in the collection passed to GetBOs.
                        reportKeys.Add(reportKey);

                        bool askChoosePrinter = rs.GetTypedValue<string>("AskChoosePrinter") == "Y";
                        // The printer prompt is a logical OR across all accepted rows for a
                        // report: once any row asks for it, a later "N" row cannot turn it off.
                        if (!askReportChoosePrinters.ContainsKey(reportKey))
                        {
                            askReportChoosePrinters.Add(reportKey, askChoosePrinter);
                        }
                        else if (!askReportChoosePrinters[reportKey])
                        {
                            if (askChoosePrinter)
                            {
                                askReportChoosePrinters[reportKey] = askChoosePrinter;
                            }
                        }
                    }

                    rs.MoveNext();
                }

            }

            // Returning here skips loading reports and leaves askReprint false.
            if (reportKeys.Count == 0)
            {
                s_log.DebugFormat("PrintReportsForEvent-No reports will be printed for event '{0}'.", printReportEventType);
                return 0;
            }

            TordeniaReportProvider reportProvider = new TordeniaReportProvider(Connection);
            Collection<TordeniaReport> reports = reportProvider.GetBOs(reportKeys);

            // Save the report parameters in a collection so we only have to create it once.
            Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();
            // A null dictionary means the reports are printed with no parameters.
            if (parameters != null)
            {
                foreach (string key in parameters.Keys)
                {
                    s_log.DebugFormat("PrintReportsForEvent-Adding report parameter with name '{0}' and value '{1}' to report parameter collection.", key,
                                    parameters[key]);
                    // Every report of the event gets the same parameter collection; it is built
                    // once and not copied per report.
                    reportParameters.Add(new ReportParameter(key, parameters[key]));
                }
            }

            ReportPrinterDevice reportPrinterDevice = new ReportPrinterDevice(Connection);

            foreach (TordeniaReport report in reports)
            {
                // The indexer assumes every loaded report's InternalKey was recorded above, which
                // holds because the reports are loaded from those same keys.
                TordeniaOsePrinter osePrinter = this.GetPrinter(locationCode, deviceID, report, selectPrinter, askReportChoosePrinters[report.InternalKey]);
                if (osePrinter == null)
                {
                    s_log.Error(new FensanixException(FensanixErrors.NoPrinterFoundForDeviceIDLocationCodePageSizeCode(s_log, deviceID, locationCode, report.PageSizeCode)));
                    // A report without a printer is skipped, but it still counts in the returned
                    // number.
                    continue;
                }

                int numberOfCopies = reportCopies[report.InternalKey];

                s_log.DebugFormat("PrintReportsForEvent-Printing report '{0}' '{1}' times on printer '{2}'.", report.InternalKey, numberOfCopies, osePrinter.Code);

                if (printInSync)
                    reportPrinterDevice.PrintReport(report, osePrinter, null, numberOfCopies, null, reportParameters);
                else
                    reportPrinterDevice.PrintReportASync(report, osePrinter, null, numberOfCopies, null, reportParameters);
            }

            // askReprint is only raised when something was loaded, so a caller never gets a
            // reprint prompt for an event that produced no reports.
            if (reports.Count > 0)
            {
                askReprint = askReprintForKey;
            }

            // This is the number of reports loaded, not the number of jobs sent, and not the copy
            // total.
            return reports.Count;
        }

        /// <summary>
        /// Print Reports for the given event type
        /// </summary>
        /// <param name="printReportEventType">Type of the print report event.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="key">The key.</param>
        /// <param name="askReprint"><c>true</c> if there should be an option to reprint the document. In that case non-saved report printers should have this option checked.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>
        /// Number of printed report for event.
        /// </returns>
        public int PrintReportsForEvent(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, int key, out bool askReprint,
            Func<List<string>, string, string> selectPrinter = null)
        {
            // This overload always prints asynchronously.
            return this.PrintReportsForEvent(printReportEventType, locationCode, deviceID, key, false, out askReprint, selectPrinter);
        }

        /// <summary>
        /// Print Reports for the given event type
        /// </summary>
        /// <param name="printReportEventType">Type of the print report event.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="key">The key.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="askReprint">Ask the reprint.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>
        /// Number of printed report for event.
        /// </returns>
        public int PrintReportsForEvent(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, int key, bool printInSync, out bool askReprint,
            Func<List<string>, string, string> selectPrinter)
        {
            // A null printer name means the configured printer for the location and device is
            // used.
            return PrintReportsForEvent(printReportEventType, locationCode, deviceID, key, printInSync, null, out askReprint, selectPrinter);
        }

        /// <summary>
        /// Print Reports for the given event type
        /// </summary>
        /// <param name="printReportEventType">Type of the print report event.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="key">The key.</param>
        /// <param name="printInSync">Determines whether the report should be printed in the same thread.</param>
        /// <param name="windowsPrinterName">Name of the windows printer to overwrite the one assigned to the user..</param>
        /// <param name="askReprint">Ask the reprint.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <returns>
        /// Number of printed report for event.
        /// </returns>
        public int PrintReportsForEvent(TordeniaPrintReportEventType printReportEventType, string locationCode, string deviceID, int key, bool printInSync, string windowsPrinterName,
            out bool askReprint, Func<List<string>, string, string> selectPrinter)
        {
            // The database type is read once and decides every parameter name built below.
            bool isMsSqlServerType = Connection.DbTool.DbServerType == DbServerType.MSSQL;

            askReprint = false;
            TordeniaDictionary<int, int> reportCopies = new TordeniaDictionary<int, int>();
            bool askReprintForKey = false;
            TordeniaDictionary<int, bool> askReportChoosePrinters = new TordeniaDictionary<int, bool>();
            Collection<int> reportKeys = new Collection<int>();

            string query = SboCommands.GetQueryGetPrintReportEvents(printReportEventType, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                s_log.DebugFormat("PrintReportsForEvent-Found {0} reports for the event {1}", rs.RecordCount, printReportEventType);

                while (!rs.EoF)
                {
                    //Getting data for event
                    int reportKey = rs.GetTypedValue<int>("ReportKey");
                    int numberOfCopies = rs.GetTypedValue<int>("NumberOfCopies");
                    string filterClass = rs.GetTypedValue<string>("Type");
                    string filterParamValue = rs.GetTypedValue<string>("FilterParamValue");
                    bool printReport = false;

                    if (rs.GetTypedValue<string>("AskReprint") == "Y")
                    {
                        askReprintForKey = true;
                    }

                    if (filterClass != null)
                    {
                        s_log.DebugFormat("PrintReportsForEvent-Filter '{0}' found for event '{1}' and report '{2}'. Checking the filter", filterClass, printReportEventType, reportKey);
                        //Filter defined, Try to execute the filter
                        Type type = TypeResolver.GetType(filterClass, false);
                        if (type == null)
                        {
                            s_log.ErrorFormat("PrintReportsForEvent-The filter of type '{0}' for event '{1}' and report '{2}' can NOT be found. So the report will NOT be printed.", filterClass, printReportEventType, reportKey);
                            printReport = false;
                        }
                        else
                        {
                            IPrintReportFilter filter = (IPrintReportFilter)Activator.CreateInstance(type);
                            filter.Connection = this.Connection;
                            // In this overload the filter gets the single integer key instead of a
                            // parameter dictionary.
                            printReport = filter.PrintReport(printReportEventType, key, filterParamValue);
                            s_log.DebugFormat("PrintReportsForEvent-The print report filter '{0}' returned '{1}' for event '{2}' and report '{3}'.", filterClass, printReport, printReportEventType, reportKey);
                        }
                    }
                    else
                    {
                        //No filter found, report will be printed
                        s_log.DebugFormat("PrintReportsForEvent-NO filter found for event '{1}' and report '{2}'. So the report will be printed.", filterClass, printReportEventType, reportKey);
                        printReport = true;
                    }

                    if (printReport)
                    {
                        if (!reportCopies.ContainsKey(reportKey))
                        {
                            reportCopies.Add(reportKey, numberOfCopies);
                        }
                        else
                        {
                            reportCopies[reportKey] += numberOfCopies;
                        }

                        reportKeys.Add(reportKey);

                        bool askChoosePrinter = rs.GetTypedValue<string>("AskChoosePrinter") == "Y";
                        if (!askReportChoosePrinters.ContainsKey(reportKey))
                        {
                            askReportChoosePrinters.Add(reportKey, askChoosePrinter);
                        }
                        else if (!askReportChoosePrinters[reportKey])
                        {
                            if (askChoosePrinter)
                            {
                                askReportChoosePrinters[reportKey] = askChoosePrinter;
                            }
                        }
                    }

                    rs.MoveNext();
                }

            }

            if (reportKeys.Count == 0)
            {
                s_log.DebugFormat("PrintReportsForEvent-No reports will be printed for event '{0}'.", printReportEventType);
                return 0;
            }

            ReportPrinterDevice reportPrinterDevice = new ReportPrinterDevice(Connection);

            TordeniaReportProvider reportProvider = new TordeniaReportProvider(Connection);

            Collection<TordeniaReport> reports = reportProvider.GetBOs(reportKeys);

            foreach (TordeniaReport report in reports)
            {
                ReportParameter secondReportParameter = null;
                Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();

                string parameter = null;
                // The event type decides the parameter name that carries the key, with MsSql and
                // other-database names for each case. Some events also set a fixed object id as a
                // second parameter. Event types not listed get no key parameter.
                switch (printReportEventType)
                {
                    case TordeniaPrintReportEventType.ReceptionPurchaseDeliveryNoteCreated:
                        // The object id is only added to the parameters for Crystal Reports by SAP, further
                        // down.
                        secondReportParameter = new ReportParameter(isMsSqlServerType ? "P_OBJECTID" : "ObjectId@", 20);
                        parameter = isMsSqlServerType ? "P_PURCHASEDELIVERYNOTEDOCENTRY" : "@purchaseDeliveryNoteDocEntry";
                        break;
                    case TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PickingNewLogisticUnitFull:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PickingForProductionNewLogisticUnitFull:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PickingAfterWavePacked:
                        parameter = isMsSqlServerType ? "P_WAVEKEY" : "@wavekey";
                        break;
                    case TordeniaPrintReportEventType.ShippingTordeniaSalesShippingCreated:
                        parameter = isMsSqlServerType ? "P_PMXSALESSHIPPINGDOCENTRY" : "@tordeniaSalesShippingDocEntry";
                        break;
                    case TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated:
                        secondReportParameter = new ReportParameter(isMsSqlServerType ? "P_OBJECTID" : "ObjectId@", 15);
                        parameter = isMsSqlServerType ? "P_SALESDELIVERYNOTEDOCENTRY" : "@salesDeliveryNoteDocEntry";
                        break;
                    case TordeniaPrintReportEventType.ShippingRouteShipped:
                        parameter = isMsSqlServerType ? "P_ROUTEDOCENTRY" : "@routeDocEntry";
                        break;
                    case TordeniaPrintReportEventType.ShippingPicklistShipped:
                        parameter = isMsSqlServerType ? "P_PICKLISTDOCENTRY" : "@pickListDocEntry";
                        break;
                    case TordeniaPrintReportEventType.ProductionLogisticUnitProduced:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PackingFinishedLogisticUnit:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PackingForProductionFinishedLogisticUnit:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.WarehouseMoveAdded:
                        parameter = isMsSqlServerType ? "P_STOCKTRANSFERDOCENTRY" : "@stockTransferDocEntry";
                        break;
                    case TordeniaPrintReportEventType.SalesOrderHasBeenAdded:
                        secondReportParameter = new ReportParameter(isMsSqlServerType ? "P_OBJECTID" : "ObjectId@", 17);
                        parameter = isMsSqlServerType ? "P_SALESORDERDOCENTRY" : "@salesOrderDocEntry";
                        break;
                    case TordeniaPrintReportEventType.WarehouseCreatedLogisticUnit:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.WarehouseCreatedMasterLogisticUnit:
                        parameter = isMsSqlServerType ? "P_MASTERLUID" : "@masterluid";
                        break;
                    case TordeniaPrintReportEventType.SalesInvoicesAdded:
                        secondReportParameter = new ReportParameter(isMsSqlServerType ? "P_OBJECTID" : "ObjectId@", 13);
                        parameter = isMsSqlServerType ? "P_DOCKEY" : "DocKey@";
                        break;
                    case TordeniaPrintReportEventType.AfterPickingForProduction:
                        secondReportParameter = new ReportParameter(isMsSqlServerType ? "P_OBJECTID" : "ObjectId@", 202);
                        parameter = isMsSqlServerType ? "P_DOCKEY" : "DocKey@";
                        break;
                    case TordeniaPrintReportEventType.CustomPrintReportEvent1:
                        parameter = isMsSqlServerType ? "P_KEY" : "@key";
                        break;
                    case TordeniaPrintReportEventType.SalesReprintLogisticsLabel:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                    case TordeniaPrintReportEventType.PickingPrepareCartNewSSCCCreated:
                        parameter = isMsSqlServerType ? "P_LUID" : "@luid";
                        break;
                }

                // The key is added as the first parameter, which the Crystal Reports by SAP step below relies on
                // when it renames index 0.
                if (parameter != null)
                {
                    s_log.DebugFormat("PrintReportsForEvent-Adding report parameter with name '{0}' and value '{1}' to report parameter collection.", parameter, key);
                    reportParameters.Add(new ReportParameter(parameter, key));
                }

                // For a warehouse move the move entry is always sent as well: -1 on MsSql and null
                // otherwise, matching PrintReportsForWarehouseMoveAddedEvent.
                if (printReportEventType == TordeniaPrintReportEventType.WarehouseMoveAdded)
                    reportParameters.Add(new ReportParameter(isMsSqlServerType ? "P_MOVEDOCENTRY" : "@moveDocEntry"
                               , isMsSqlServerType ? (int?)-1 : null));

                // Crystal Reports by SAP take the document key under the name DocKey@, whatever name the
                // event chose, plus the second parameter when only one is present. The renaming
                // changes the object already stored in the collection.
                if (report.ReportFormat == TordeniaReportFormat.CrystalReportsBySAP)
                {
                    // This check runs before the rename, so the count reflects only the key
                    // parameter and the optional move parameter.
                    if (reportParameters.Count < 2)
                    {
                        reportParameters.Add(secondReportParameter);
                    }

                    if (reportParameters.Count > 0)
                    {
                        reportParameters[0].Name = "DocKey@";
                    }
                }

                TordeniaOsePrinter osePrinter;
                if (!string.IsNullOrEmpty(windowsPrinterName))
                {
                    osePrinter = new TordeniaOsePrinter { Code = "DUMMY", WindowsPrinterName = windowsPrinterName };
                }
                else
                {
                    // The prompt flag is the OR of the AskChoosePrinter values over all rows for
                    // this report.
                    osePrinter = this.GetPrinter(locationCode, deviceID, report, selectPrinter, askReportChoosePrinters[report.InternalKey]);
                }

                if (osePrinter == null)
                {
                    s_log.Error(new FensanixException(FensanixErrors.NoPrinterFoundForDeviceIDLocationCodePageSizeCode(s_log, deviceID, locationCode, report.PageSizeCode)));
                    continue;
                }

                // This is the summed copy count from all accepted rows for the report.
                int numberOfCopies = reportCopies[report.InternalKey];

                s_log.DebugFormat("PrintReportsForEvent-Printing report '{0}' '{1}' times on printer '{2}'.", report.InternalKey, numberOfCopies, osePrinter.Code);

                // Determine the printing report logic.
                // This distinction has been made because the third-party reporting (Crystal Reports) needed to be able to print synchroniously and there are several places which rely on the synchroneous behavior.
                if (printInSync)
                    reportPrinterDevice.PrintReport(report, osePrinter, null, numberOfCopies, null, reportParameters);
                else
                    reportPrinterDevice.PrintReportASync(report, osePrinter, null, numberOfCopies, null, reportParameters);
            }

            // This has the same rule as the parameter-based overload: the reprint flag is only
            // passed on when at least one report was loaded.
            if (reports.Count > 0)
            {
                askReprint = askReprintForKey;
            }

            return reports.Count;
        }

        /// <summary>
        /// Get Printer based on report configuration.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <param name="report">The report.</param>
        /// <param name="selectPrinter">Printer selection handler to be used, if printer selection dialog is needed.
        /// Usually a Func to use Activator.CreateInstance with the expected parameter list.
        /// The creation of the appropriate form is left to the callbackimplementation. Null if not needed.</param>
        /// <param name="askChoosePrinter">if set to <c>true</c> [ask choose printer].</param>
        /// <returns></returns>
        private TordeniaOsePrinter GetPrinter(string locationCode, string deviceID, TordeniaReport report, Func<List<string>, string, string> selectPrinter, bool askChoosePrinter)
        {
            s_log.DebugFormat("GetPrinter-Getting printer for locationCode '{0}', deviceID '{1}' and pageSizeCode '{2}'", locationCode, deviceID, report.PageSizeCode);
            TordeniaOsePrinterProvider provider = new TordeniaOsePrinterProvider(Connection);
            // The selection callback and the prompt flag are passed through only here; the other
            // printer lookups in this class never prompt.
            TordeniaOsePrinter osePrinter = provider.GetPrinterForLocation(locationCode, deviceID, report, selectPrinter, askChoosePrinter);
            // Null is only logged and returned; each caller decides whether to skip the report or
            // stop.
            if (osePrinter == null)
            {
                s_log.ErrorFormat("GetPrinter-No printer found for locationCode '{0}', deviceID '{1}' and pageSizeCode '{2}'", locationCode, deviceID, report.PageSizeCode);
            }
            else
            {
                s_log.DebugFormat("GetPrinter-Printer '{3}' found for locationCode '{0}', deviceID '{1}' and pageSizeCode '{2}'", locationCode, deviceID, report.PageSizeCode, osePrinter.Code);
            }

            return osePrinter;
        }
    }
}

/*
 * Writes serial numbers onto existing serial number detail records through the SAPbobsCOM company
 * service. Each record's AbsEntry is paired with a new serial number by list position.
 * ValidateConnectionType adds an SboConnection type check on top of the base validation, and the
 * company service is obtained from SboConnection.Company. UpdateSerialNumbers fetches each record,
 * optionally guards it, sets the value and updates it in turn. It then releases the COM objects it
 * still holds and forces a garbage collection.
 */
using Fensanix.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSerialNumberDetailProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboSerialNumberDetailProvider(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Validates the connection of the provider. Overridden to support the custom connection.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();
            // This runs after the base validation, so a connection only passes if it is also an
            // SboConnection.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }

        public void UpdateSerialNumbers(
            List<int> serialNumberAbsEntryList,
            List<string> serialNumbersToCreate,
            bool onlyEmpty)
        {
            Validate.IsNotNull(serialNumberAbsEntryList, "serialNumberAbsEntryList");
            Validate.IsNotNull(serialNumbersToCreate, "serialNumbersToCreate");

            // The two lists are matched index by index, so differing counts are rejected before
            // any COM object is created. For example, three AbsEntries with two serial numbers
            // throws here, reporting counts 3 and 2.
            if (serialNumberAbsEntryList.Count != serialNumbersToCreate.Count)
            {
                throw new Exception(string.Format(
                "Cannot update serial numbers with different list sizes: absEntry count = {0}, serial numbers count = {1}",
                serialNumberAbsEntryList.Count,
                serialNumbersToCreate.Count));
            }

            // These are declared outside the try so the finally block can release whichever of
            // them were created, even if a later step throws.
            CompanyService companyService = null;
            SerialNumberDetailsService serialNumberDetailsService = null;
            SerialNumberDetailParams serialNumberDetailsParams = null;
            SerialNumberDetail serialNumberDetail = null;

            try
            {
                companyService = SboConnection.Company.GetCompanyService();
                serialNumberDetailsService = companyService.GetBusinessService(ServiceTypes.SerialNumberDetailsService) as SerialNumberDetailsService;
                serialNumberDetailsParams = serialNumberDetailsService
                    .GetDataInterface(SerialNumberDetailsServiceDataInterfaces.sndsSerialNumberDetailParams) as SerialNumberDetailParams;

                // Records are updated one at a time. An exception partway through leaves the
                // earlier records already updated, because nothing here rolls them back.
                for (int i = 0; i < serialNumberAbsEntryList.Count; i++)
                {
                    int serialNumberAbsEntry = serialNumberAbsEntryList[i];
                    string serialNumber = serialNumbersToCreate[i];
                    // The same params object is reused for every record, with only DocEntry
                    // switched to the current AbsEntry.
                    serialNumberDetailsParams.DocEntry = serialNumberAbsEntry;
                    serialNumberDetail = serialNumberDetailsService.Get(serialNumberDetailsParams);

                    // When onlyEmpty is set, a record that already holds a serial number stops the
                    // loop with an exception naming its AbsEntry and current value; a null or
                    // empty value passes. When onlyEmpty is false, existing values are
                    // overwritten.
                    if (onlyEmpty && !string.IsNullOrEmpty(serialNumberDetail.SerialNumber))
                    {
                        throw new Exception(string.Format(
                            "Cannot update non-empty serial number with absEntry {0} and serial number {1}",
                            serialNumberAbsEntry,
                            serialNumberDetail.SerialNumber));
                    }

                    serialNumberDetail.SerialNumber = serialNumber;

                    serialNumberDetailsService.Update(serialNumberDetail);
                }
            }
            finally
            {
                //It is necessary to cleanup by calling Release and setting the object to null
                if (companyService != null)
                {
                    // Each reference is released only if it was obtained, so a failure early in
                    // the try still reaches the cleanup without touching a null reference.
                    Marshal.ReleaseComObject(companyService);
                }
                if (serialNumberDetailsService != null)
                {
                    Marshal.ReleaseComObject(serialNumberDetailsService);
                }
                if (serialNumberDetailsParams != null)
                {
                    Marshal.ReleaseComObject(serialNumberDetailsParams);
                }
                if (serialNumberDetail != null)
                {
                    Marshal.ReleaseComObject(serialNumberDetail);
                }
                companyService = null;
                serialNumberDetailsService = null;
                serialNumberDetailsParams = null;
                serialNumberDetail = null;
                // A full collection is forced on every call, whether it succeeds or fails, so
                // calling this in a loop pays that cost each time.
                GC.Collect();
            }
        }
    }
}

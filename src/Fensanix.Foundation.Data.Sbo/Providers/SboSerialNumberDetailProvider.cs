/*
 * Writes serial number text onto existing serial number detail records, which are addressed by
 * their abs entries, through the company's serial number details service. The caller passes two
 * parallel lists, and the entry and the new serial number at the same index are applied together.
 * With onlyEmpty set, a record that already carries a serial number stops the whole run with an
 * exception. Records updated before that point stay updated. The COM service objects live for the
 * whole loop and are released in the finally block, followed by a forced garbage collection.
 */
#region UsedNamespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for downloading and uploading serial numbers details.
    /// </summary>
    public class SboSerialNumberDetailProvider : SboProvider, ISboSerialNumberDetailProvider
    {
        #region logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SboSerialNumberDetailProvider(ISboConnection conn)
        {
            // Any connection that is not a TordeniaDbConnection is stored as null.
            this.Connection = conn as TordeniaDbConnection;
        }
        #endregion

        #region methods
        /// <summary>
        /// Checks the type of the connection object.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            // The base checks run first, and then the stored connection must be an SboConnection
            // for the Company-based calls below to work.
            base.ValidateConnectionType();

            Validate.IsOfType(this.Connection, "Connection", typeof(SboConnection));
        }

        /// <summary>
        /// Updates the serial numbers.
        /// </summary>
        /// <param name="serialNumberAbsEntryList">The serial number abs entry list.</param>
        /// <param name="serialNumbersToCreate">The serial numbers to create.</param>
        /// <param name="onlyEmpty">if set to <c>true</c> update only those with serial number not set yet.</param>
        public void UpdateSerialNumbers(List<int> serialNumberAbsEntryList, List<string> serialNumbersToCreate, bool onlyEmpty)
        {
            // Both lists must be present. An empty pair of lists passes every check and updates
            // nothing.
            Validate.IsNotNull(serialNumberAbsEntryList, "serialNumberAbsEntryList");
            Validate.IsNotNull(serialNumbersToCreate, "serialNumbersToCreate");

            // The lists are matched by index, so their counts must be equal. For example, three
            // entries with two serial numbers would leave the third entry without a value, so the
            // call throws before any COM object is created.
            if (serialNumberAbsEntryList.Count != serialNumbersToCreate.Count)
            {
                throw new Exception(string.Format("Cannot update serial numbers with different list sizes: absEntry count = {0}, serial numbers count = {1}",
                                                  serialNumberAbsEntryList.Count, serialNumbersToCreate.Count));
            }

            CompanyService companyService = null;
            SAPbobsCOM.SerialNumberDetailsService seriadlNumberService = null;
            SAPbobsCOM.SerialNumberDetailParams serialNumberParams = null;
            SAPbobsCOM.SerialNumberDetail serialNumberDetails = null;

            try
            {
                // The company service hands out the serial number details service, and that
                // service creates the params object. One params object is reused for every record
                // in the loop.
                companyService = SboConnection.Company.GetCompanyService();
                seriadlNumberService =
                    companyService.GetBusinessService(ServiceTypes.SerialNumberDetailsService) as
                    SAPbobsCOM.SerialNumberDetailsService;
                serialNumberParams =
                    seriadlNumberService.GetDataInterface(
                        SerialNumberDetailsServiceDataInterfaces.snsSerialNumberDetailParams) as
                    SAPbobsCOM.SerialNumberDetailParams;

                // Index i pairs the entries with the serial numbers. For example, entries [101,
                // 102] with ["SN-A", "SN-B"] write SN-A onto record 101 and SN-B onto record 102.
                for (var i = 0; i < serialNumberAbsEntryList.Count; i++)
                {
                    int serialNumberAbsEntry = serialNumberAbsEntryList[i];
                    string serialNumberToCreate = serialNumbersToCreate[i];

                    serialNumberParams.DocEntry = serialNumberAbsEntry;
                    // Each Get replaces the detail object held in serialNumberDetails, and the
                    // finally block releases the one that variable holds when the method leaves.
                    serialNumberDetails = seriadlNumberService.Get(serialNumberParams);

                    // When onlyEmpty is set, a null or empty serial number may be overwritten, but
                    // any existing text aborts the loop with an exception naming the entry and its
                    // current value.
                    if (onlyEmpty && !String.IsNullOrEmpty(serialNumberDetails.SerialNumber))
                    {
                        throw new Exception(string.Format("Cannot update non-empty serial number with absEntry {0} and serial number {1}", serialNumberAbsEntry, serialNumberDetails.SerialNumber));
                    }

                    serialNumberDetails.SerialNumber = serialNumberToCreate;
                    // Each record is saved on its own as the loop reaches it, so an exception
                    // later in the loop does not undo earlier updates.
                    seriadlNumberService.Update(serialNumberDetails);
                }
            }
            finally
            {
                // Every COM object that was created is released, whether the loop finished or
                // threw part-way through. The null checks cover failures that happen before all
                // the objects exist.
                if (companyService != null)
                {
                    Marshal.ReleaseComObject(companyService);
                }
                if (seriadlNumberService != null)
                {
                    Marshal.ReleaseComObject(seriadlNumberService);
                }
                if (serialNumberParams != null)
                {
                    Marshal.ReleaseComObject(serialNumberParams);
                }
                if (serialNumberDetails != null)
                {
                    Marshal.ReleaseComObject(serialNumberDetails);
                }

                companyService = null;
                seriadlNumberService = null;
                serialNumberParams = null;
                serialNumberDetails = null;

                // The local references are cleared first, so the forced collection can reclaim the
                // released runtime wrappers straight away.
                GC.Collect();
            }
        }
        #endregion
    }
}

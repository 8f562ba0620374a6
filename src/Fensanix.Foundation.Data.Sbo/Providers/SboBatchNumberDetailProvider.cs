#region UsedNamespaces

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for downloading and uploading batch numbers details.
    /// </summary>
    public class SboBatchNumberDetailProvider : SboProvider
    {
        #region logging
        /// <summary>
        /// Updates batch details through the DI API BatchNumberDetailsService and checks whether a
        /// batch exists.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SboBatchNumberDetailProvider(SboConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Checks the type of the connection object.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();

            // The connection must be an SboConnection, because the company service is taken from
            // its Company.
            Validate.IsOfType(this.Connection, "Connection", typeof(SboConnection));
        }

        /// <summary>
        /// Blocks the batch number.
        /// </summary>
        /// <param name="batchNumberAbsEntry">The batch number abs entry.</param>
        /// <param name="blocked">TRUE if to be blocked.</param>
        public void BlockBatchNumber(int batchNumberAbsEntry, bool blocked)
        {
            // The expiration date is left unchanged.
            UpdateBatchNumber(batchNumberAbsEntry, blocked, null);
        }

        /// <summary>
        /// Updates the batch number expiration date.
        /// </summary>
        /// <param name="batchNumberAbsEntry">The batch number abs entry.</param>
        /// <param name="expirationDate">The expiration date.</param>
        public void UpdateBatchNumberExpirationDate(int batchNumberAbsEntry, DateTime expirationDate)
        {
            // The block status is left unchanged.
            UpdateBatchNumber(batchNumberAbsEntry, null, expirationDate);
        }

        /// <summary>
        /// Updates the batch number.
        /// </summary>
        /// <param name="batchNumberAbsEntry">The batch number abs entry.</param>
        /// <param name="blocked">True if to be blocked.</param>
        /// <param name="expirationDate">The expiration date.</param>
        public void UpdateBatchNumber(int batchNumberAbsEntry, bool? blocked, DateTime? expirationDate)
        {
            // A null argument leaves that field as stored. If both are null, Update still runs
            // with the values just read.
            CompanyService companyService = null;
            SAPbobsCOM.BatchNumberDetailsService batchNumberService = null;
            SAPbobsCOM.BatchNumberDetailParams batchNumberParams = null;
            SAPbobsCOM.BatchNumberDetail batchNumberDetails = null;

            try
            {
                companyService = SboConnection.Company.GetCompanyService();
                batchNumberService =
                    companyService.GetBusinessService(ServiceTypes.BatchNumberDetailsService) as
                    SAPbobsCOM.BatchNumberDetailsService;
                batchNumberParams =
                    batchNumberService.GetDataInterface(
                        BatchNumberDetailsServiceDataInterfaces.bndsBatchNumberDetailParams) as
                    SAPbobsCOM.BatchNumberDetailParams;

                // The params DocEntry takes the batch AbsEntry.
                batchNumberParams.DocEntry = batchNumberAbsEntry;
                batchNumberDetails = batchNumberService.Get(batchNumberParams);

                Validate.IsNotNull(batchNumberDetails, "batchNumberDetails");

                if (expirationDate != null)
                {
                    batchNumberDetails.ExpirationDate = (DateTime)expirationDate;
                }

                if (blocked != null)
                {
                    bool isBlocked = (bool)blocked;
                    // True sets the batch to locked and false to released.
                    batchNumberDetails.Status =
                        isBlocked ? BoDefaultBatchStatus.dbsLocked : BoDefaultBatchStatus.dbsReleased;
                }

                // A single Update writes both changes together.
                batchNumberService.Update(batchNumberDetails);
            }
            finally
            {
                // This runs on success and on failure. Each COM object is released and the
                // references dropped, and GC.Collect then reclaims the runtime callable wrappers.
                // The forced collection adds a cost to every call.
                if (companyService != null)
                {
                    Marshal.ReleaseComObject(companyService);
                }
                if (batchNumberService != null)
                {
                    Marshal.ReleaseComObject(batchNumberService);
                }
                if (batchNumberParams != null)
                {
                    Marshal.ReleaseComObject(batchNumberParams);
                }
                if (batchNumberDetails != null)
                {
                    Marshal.ReleaseComObject(batchNumberDetails);
                }

                companyService = null;
                batchNumberService = null;
                batchNumberParams = null;
                batchNumberDetails = null;

                GC.Collect();
            }
        }

        /// <summary>
        /// Tests, it the batch number already exists.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>True if combination of item/batch already exist..</returns>
        public bool IsBatchNumberExist(string itemCode, string batchNumber)
        {
            // The query returns a count in its first column. No row or a count of 0 means the
            // item/batch pair does not exist.
            var query = SboCommands.GetQueryGetCountForBatchNumberExistence(itemCode, batchNumber, this.Connection.DbTool);
            var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection);

            if (!recordSet.EoF && recordSet.GetTypedValue<int>(0) > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Changes batch status and expiry through the DI BatchNumberDetailsService, and counts batches
    /// by SQL query.
    /// </summary>
    public class SboBatchNumberDetailProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Populates a new instance of the <b>SboBatchNumberDetailProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public SboBatchNumberDetailProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }


        /// <summary>
        /// Operations here use DI company objects, so a plain database connection is rejected.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }

        /// <summary>
        /// Method which blocks of unblocks the batch number
        /// </summary>
        /// <param name="batchNumberAbsEntry"></param>
        /// <param name="blocked"></param>
        public void BlockBatchNumber(int batchNumberAbsEntry, bool blocked)
        {
            this.UpdateBatchNumber(batchNumberAbsEntry, blocked, null);
        }



        /// <summary>
        /// Method which updates the expiration date of the batch number
        /// </summary>
        /// <param name="batchNumberAbsEntry"></param>
        /// <param name="expirationDate"></param>
        public void UpdateBatchNumberExpirationDate(int batchNumberAbsEntry, System.DateTime expirationDate)
        {
            this.UpdateBatchNumber(batchNumberAbsEntry, null, expirationDate);
        }

        /// <summary>
        /// Updates a batch number by updating the expiration date or changing the status
        /// </summary>
        /// <param name="batchNumberAbsEntry"></param>
        /// <param name="blocked"></param>
        /// <param name="expirationDate"></param>
        public void UpdateBatchNumber(int batchNumberAbsEntry, bool? blocked, System.DateTime? expirationDate)
        {
            SAPbobsCOM.CompanyService companyService = null;
            SAPbobsCOM.BatchNumberDetailsService batchNumberDetailsService = null;
            SAPbobsCOM.BatchNumberDetailParams batchNumberDetailParams = null;
            SAPbobsCOM.BatchNumberDetail batchNumberDetails = null;
            try
            {
                companyService = this.SboConnection.Company.GetCompanyService();
                batchNumberDetailsService = companyService.GetBusinessService(SAPbobsCOM.ServiceTypes.BatchNumberDetailsService) as SAPbobsCOM.BatchNumberDetailsService;
                batchNumberDetailParams = batchNumberDetailsService.GetDataInterface(SAPbobsCOM.BatchNumberDetailsServiceDataInterfaces.bndsBatchNumberDetailParams) as SAPbobsCOM.BatchNumberDetailParams;

                batchNumberDetailParams.DocEntry = batchNumberAbsEntry;
                batchNumberDetails = batchNumberDetailsService.Get(batchNumberDetailParams);

                Validate.IsNotNull(batchNumberDetails, "batchNumberDetails");
                if (expirationDate != null)
                {
                    batchNumberDetails.ExpirationDate = expirationDate.Value;
                }

                if (blocked != null)
                {
                    batchNumberDetails.Status = blocked.Value ? SAPbobsCOM.BoDefaultBatchStatus.dbs_Locked : SAPbobsCOM.BoDefaultBatchStatus.dbs_Released;
                }

                batchNumberDetailsService.Update(batchNumberDetails);
            }
            finally
            {
                if (companyService != null) Marshal.ReleaseComObject(companyService);
                if (batchNumberDetailsService != null) Marshal.ReleaseComObject(batchNumberDetailsService);
                if (batchNumberDetailParams != null) Marshal.ReleaseComObject(batchNumberDetailParams);
                if (batchNumberDetails != null) Marshal.ReleaseComObject(batchNumberDetails);

                companyService = null;
                batchNumberDetailsService = null;
                batchNumberDetailParams = null;
                batchNumberDetails = null;
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Method to check if for a given itemcode and batch number the record is already in SAP
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="batchNumber"></param>
        /// <returns></returns>
        public bool IsBatchNumberExist(string itemCode, string batchNumber)
        {
            DbQueryBuilder queryGetCount = SboCommands.GetQueryGetCountForBatchNumberExistence(itemCode, batchNumber, this.Connection.DbTool);
            // The recordset here is not disposed.
            ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetCount, this.Connection);

            if (recordset.EoF)
            {
                return false;
            }
            else
            {
                int count = recordset.GetTypedValue<int>(0);
                return count > 0;
            }
        }
    }
}

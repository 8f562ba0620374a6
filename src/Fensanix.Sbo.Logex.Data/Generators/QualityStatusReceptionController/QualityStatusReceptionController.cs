/*
 * Decides which quality status code goes on received goods for an item from a business partner,
 * with two interchangeable implementations of IQualityStatusReceptionController. Both first look
 * for a status set for the item and business partner pair, then fall back to item settings and
 * then company settings. QualityStatusReceptionController ends on a quarantined status unless a
 * partner-specific one exists. QualityStatusReceptionBatchController picks a released candidate,
 * keeps it only when a query finds a matching batch, and otherwise falls back to quarantined
 * codes.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.QualityStatusReceptionController
{
    using Data.BusinessObjects;
    using Data.DataObjects;
    using Data.Providers;
    using Foundation;
    using Foundation.Collections;
    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Data.Sbo.Utilities;
    using Foundation.Diagnostics;
    using Validate = Fensanix.Foundation.Data.Sbo.Validate;

    public class QualityStatusReceptionController : SboProvider, IQualityStatusReceptionController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public QualityStatusReceptionController()
            : base()
        {
        }

        public QualityStatusReceptionController(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Precedence is the partner-specific status for itemInfo.ItemCode and cardCode, then the
        /// item's QuarantinedQualityStatusCodeReception, then the company's
        /// DefaultQuarantinedQualityStatusCodeReception. Each choice is logged at debug level with
        /// its source, and the company value is returned without an emptiness check.
        /// </summary>
        public string GetQualityStatusCodeForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, TordeniaItemInfo itemInfo, string batchNumber,  string cardCode)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            TordeniaItemBusinessPartnerQualityStatusProvider tordeniaItemBusinessPartnerQualityStatusProvider = new TordeniaItemBusinessPartnerQualityStatusProvider(Connection);
            string qualityStatus = tordeniaItemBusinessPartnerQualityStatusProvider.GetQualityStatusOfItemAndBusinessPartner(itemInfo.ItemCode, cardCode);

            if (string.IsNullOrEmpty(qualityStatus))
            {
                if (!string.IsNullOrEmpty(itemInfo.QuarantinedQualityStatusCodeReception))
                {
                    s_log.DebugFormat("Returning quality status for reception '{0}' for item with code '{1}'.", itemInfo.QuarantinedQualityStatusCodeReception,
                            itemInfo.ItemCode);

                    qualityStatus = itemInfo.QuarantinedQualityStatusCodeReception;
                }
                else
                {
                    TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                    TordeniaOseCompanyInfo companyInfo = tordeniaOseCompanyProvider.GetCompanyInfo();

                    s_log.DebugFormat("Returning quality status for reception '{0}' for item with code '{1}'. This is the default defined on company.",
                            companyInfo.DefaultQuarantinedQualityStatusCodeReception, itemInfo.ItemCode);

                    qualityStatus = companyInfo.DefaultQuarantinedQualityStatusCodeReception;
                }
            }
            else
            {
                s_log.DebugFormat("Returning quality status for reception '{0}' for item with code '{1}' and card code '{2}'.", qualityStatus,
                            itemInfo.ItemCode, cardCode);
            }

            return qualityStatus;
        }
    }

    public class QualityStatusReceptionBatchController : SboProvider, IQualityStatusReceptionController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public QualityStatusReceptionBatchController()
            : base()
        {
        }

        public QualityStatusReceptionBatchController(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// The candidate comes from the partner-specific status, then the item's released code,
        /// then the company's default released code. It is kept only if the released-batch query
        /// for batchNumber returns rows. Otherwise the item's quarantined code or, failing that,
        /// the company's default quarantined code is returned.
        /// </summary>
        public string GetQualityStatusCodeForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, TordeniaItemInfo itemInfo, string batchNumber, string cardCode)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            // Company info is loaded at most once per call: here only when the released fallback
            // needs it, and reused by the quarantined fallback below.
            TordeniaOseCompanyInfo tordeniaOseCompanyInfo = null;

            TordeniaItemBusinessPartnerQualityStatusProvider tordeniaItemBusinessPartnerQualityStatusProvider = new TordeniaItemBusinessPartnerQualityStatusProvider(Connection);
            string qualityStatus = tordeniaItemBusinessPartnerQualityStatusProvider.GetQualityStatusOfItemAndBusinessPartner(itemInfo.ItemCode, cardCode);

            if (string.IsNullOrEmpty(qualityStatus))
            {
                // Check if item defines Released status for reception
                if (!string.IsNullOrEmpty(itemInfo.ReleasedQualityStatusCodeReception))
                {
                    qualityStatus = itemInfo.ReleasedQualityStatusCodeReception;
                }
                else
                {
                    TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                    tordeniaOseCompanyInfo = tordeniaOseCompanyProvider.GetCompanyInfo();

                    qualityStatus = tordeniaOseCompanyInfo.DefaultReleasedQualityStatusCodeReception;
                }
            }

            // The query is built from the candidate status, batch number and item code, and any
            // returned row counts as a match.
            string queryGetReleasedBatch = SboCommands.GetQueryGetReleasedBatch(qualityStatus, batchNumber, itemInfo.ItemCode, Connection.DbCultureInfo);

            // The recordset is disposed on each of the three return paths.
            using (ISboRecordset batchInfoRS = SboRecordsetHelper.RunQuery(s_log, queryGetReleasedBatch, Connection))
            {
                if (batchInfoRS.RecordCount > 0)
                {
                    return qualityStatus;
                }
                // Check if item defines Locked status for reception
                if (!string.IsNullOrEmpty(itemInfo.QuarantinedQualityStatusCodeReception))
                {
                    return itemInfo.QuarantinedQualityStatusCodeReception;
                }

                if (tordeniaOseCompanyInfo == null)
                {
                    TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                    tordeniaOseCompanyInfo = tordeniaOseCompanyProvider.GetCompanyInfo();
                }

                return tordeniaOseCompanyInfo.DefaultQuarantinedQualityStatusCodeReception;
            }
        }
    }
}

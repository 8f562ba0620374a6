/*
 * Reads and caches company-wide settings: admin info, standard units, the date format pattern and
 * the time template. Most values come from the SAP Business One DI API company service, and the
 * date format also reads the OADM table. Results are kept in static fields, so once a value is
 * computed it is shared by every instance and every connection in the process. Each DI API call
 * reaches the company through SboConnection.Company, which is why ValidateConnectionType insists
 * on an SboConnection.
 */
using SAPbobsCOM;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using System;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboCompanyProvider : SboProvider
    {
        // -----------------------------------------------------------------------        
        #region Type Changes

        protected override void ValidateConnectionType()
        {
            // Base checks run first; then Connection must be an SboConnection, because the methods
            // below cast SboConnection.Company to ICompany.
            base.ValidateConnectionType();
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }

        #endregion
        // -----------------------------------------------------------------------

        #region Constructor

        public SboCompanyProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        public SboCompanyProvider()
        {
        }

        #endregion
        // -----------------------------------------------------------------------

        #region CompanyAdminInfo Public Methods

        private static SboCompanyAdminInfo s_sboCompanyAdminInfo = null;

        [Obsolete("Please do not use this method. Get values from query in StartUpProvider and store in StartUpValues")]
        public SboCompanyAdminInfo GetAdminInfo()
        {
            // Fills the static cache on the first call only; later calls return that same object
            // even if admin info has since changed, unless UpdateAdminInfo has replaced it.
            if (s_sboCompanyAdminInfo == null)
                s_sboCompanyAdminInfo = GetAdminInfoRealtime();
            return s_sboCompanyAdminInfo;
        }

        public SboCompanyAdminInfo GetAdminInfoRealtime()
        {
            // Asks the company service on every call and neither reads nor writes the static
            // cache.
            ICompanyService cs = (ICompanyService)((ICompany)SboConnection.Company).GetCompanyService();
            AdminInfo retVal = cs.GetAdminInfo();
            return new SboCompanyAdminInfo(retVal);
        }

        public void UpdateAdminInfo(SboCompanyAdminInfo adminInfo)
        {
            ICompanyService cs = (ICompanyService)((ICompany)SboConnection.Company).GetCompanyService();
            // The DI API update is sent before the cache is replaced with the same object, so if
            // the update throws, the cache keeps its old value.
            cs.UpdateAdminInfo(adminInfo.SboObject);
            s_sboCompanyAdminInfo = adminInfo;
        }

        #endregion

        // -----------------------------------------------------------------------

        
        #region CompanyAdminInfo Public Methods

        public int GetStandardUnitOfLengthCached()
        {
            // Reads from StartUpValues for this connection rather than from the DI API.
            return StartUpValues.GetStartUpValues(Connection).StandardUnitOfLength;
        }

        public int GetStandardUnitofWeightCached()
        {
            return StartUpValues.GetStartUpValues(Connection).StandardUnitOfWeight;
        }

        /// <summary>
        /// Internal logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static cache for GetDateFormat; it stays null until a pattern has been built.
        /// </summary>
        private static string m_dateFormat = null;
        
        public string GetDateFormat()
        {
            int dbDateFormat = -1;
            if (string.IsNullOrEmpty(m_dateFormat))
            {
                // The separator is read before the query so that both the year-first branch and
                // the template switch can use it.
                var dateSep = ((IAdminInfo) ((ICompanyService) ((ICompany)SboConnection.Company).GetCompanyService()).GetAdminInfo()).DateSeparator;
                try
                {
                    var qb = Connection.DbTool.GetQueryBuilder(false);
                    qb.Append("SELECT ", qb.AsIdentifier("DateFormat"), " FROM ", qb.AsIdentifier("OADM"));
                    using (var reader = Connection.CreateCommand((string)qb).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // If several rows come back the last one wins; with no rows the value
                            // stays -1.
                            dbDateFormat = Convert.ToInt32(reader[0]);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed query is only logged; dbDateFormat stays -1, and the DateTemplate
                    // switch decides the pattern.
                    s_log.Warn("Error in select dateformat.", e);
                }
                // A stored value of 6 overrides DateTemplate and puts a two-digit year first; with
                // separator "-" the pattern is "yy-MM-dd".
                if (dbDateFormat == 6)
                {
                    m_dateFormat = string.Format("yy{0}MM{0}dd", dateSep);
                    return m_dateFormat;
                }
                // Example: dt_DDMMCCYY with separator "." gives "dd.MM.yyyy". A template not
                // listed here leaves m_dateFormat null, so this call returns null and the next
                // call queries again.
                switch (((IAdminInfo)((ICompanyService)((ICompany)SboConnection.Company).GetCompanyService()).GetAdminInfo()).DateTemplate)
                {
                    case BoDateTemplate.dt_CCYYMMDD:
                        m_dateFormat = string.Format("yyyy{0}MM{0}dd", dateSep);
                        break;
                    case BoDateTemplate.dt_DDMMCCYY:
                        m_dateFormat = string.Format("dd{0}MM{0}yyyy", dateSep);
                        break;
                    case BoDateTemplate.dt_DDMMYY:
                        m_dateFormat = string.Format("dd{0}MM{0}yy", dateSep);
                        break;
                    case BoDateTemplate.dt_DDMonthYYYY:
                        m_dateFormat = string.Format("dd{0}MMM{0}yyyy", dateSep);
                        break;
                    case BoDateTemplate.dt_MMDDCCYY:
                        m_dateFormat = string.Format("MM{0}dd{0}yyyy", dateSep);
                        break;
                    case BoDateTemplate.dt_MMDDYY:
                        m_dateFormat = string.Format("MM{0}dd{0}yy", dateSep);
                        break;
                }
            }

            return m_dateFormat;
        }

        /// <summary>
        /// NotSet means the template has not been read yet. A template other than 24H or 12H leaves
        /// it NotSet, so that call returns NotSet and the next call reads it again.
        /// </summary>
        private static AMPMTypes m_timeTemplate = AMPMTypes.NotSet;

        public AMPMTypes GetTimeTemplate()
        {
            if (m_timeTemplate == AMPMTypes.NotSet)
            {
                switch (((IAdminInfo) ((ICompanyService) ((ICompany)SboConnection.Company).GetCompanyService()).GetAdminInfo()).TimeTemplate)
                {
                    case BoTimeTemplate.tt_24H:
                        m_timeTemplate = AMPMTypes.Format_24;
                        break;
                    case BoTimeTemplate.tt_12H:
                        m_timeTemplate = AMPMTypes.AM_PM;
                        break;
                }
            }

            return m_timeTemplate;
        }


        #endregion

        // -----------------------------------------------------------------------
    }
}

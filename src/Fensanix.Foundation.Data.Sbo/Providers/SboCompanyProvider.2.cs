/*
 * Reads and updates company-wide settings of the connected SAP Business One company through its
 * company service and the OADM table. Admin info, the date format string and the time template are
 * each cached in static fields, so the first successful read is shared by every instance, whatever
 * connection it holds. Units of length and weight come from StartUpValues for the current
 * connection instead. Every method casts Connection to SboConnection, and ValidateConnectionType
 * enforces that cast whenever Connection is set.
 */
using System.Data.Common;
using System.Reflection;
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Base;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Common;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboCompanyProvider : SboProvider
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs on each assignment of Connection. The SboProvider setter wraps a failed type check
        /// in a FensanixException that names this class.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }

        public SboCompanyProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public SboCompanyProvider()
        {
        }

        #region AdminInfo

        /// <summary>
        /// Static cache shared by GetAdminInfo and UpdateAdminInfo; null means it has not been
        /// loaded yet.
        /// </summary>
        static SboCompanyAdminInfo s_sboCompanyAdminInfo = null;
        private static string m_dateFormat;
        private static AMPMTypes m_timeTemplate;

        [Obsolete(@"Please do not use this method. Get values from query in StartUpProvider and store in StartUpValues", false)]
        public SboCompanyAdminInfo GetAdminInfo()
        {
            // Only the first call reaches the company service. Later calls return the same cached
            // object until UpdateAdminInfo replaces it.
            if (s_sboCompanyAdminInfo == null)
            {
                s_sboCompanyAdminInfo = GetAdminInfoRealtime();
            }

            return s_sboCompanyAdminInfo;
        }

        /// <summary>
        /// Always queries the company service, and neither reads nor refreshes the static cache.
        /// </summary>
        public SboCompanyAdminInfo GetAdminInfoRealtime()
        {
            IAdminInfo info = ((SboConnection)Connection).Company.GetCompanyService().GetAdminInfo();
            return new SboCompanyAdminInfo(info);
        }

        public void UpdateAdminInfo(SboCompanyAdminInfo adminInfo)
        {
            ((SboConnection)Connection).Company.GetCompanyService().UpdateAdminInfo(adminInfo.SboObject);
            // Runs only after the update call returns, so a failed update leaves the previous
            // cache in place and GetAdminInfo keeps matching what was last written.
            s_sboCompanyAdminInfo = adminInfo;
        }
        #endregion
        #region StartUpValues
        public int GetStandardUnitOfLengthCached()
        {
            return StartUpValues.GetStartUpValues(Connection).StandardUnitOfLength;
        }

        public int GetStandardUnitofWeightCached()
        {
            return StartUpValues.GetStartUpValues(Connection).StandardUnitOfWeight;
        }
        public string GetDateFormat()
        {
            int iDateFormat = -1;
            // A null or empty cached format triggers a rebuild. If no template case below matches,
            // the field stays null and the next call reads again.
            if (string.IsNullOrEmpty(m_dateFormat))
            {
                IAdminInfo adminInfo = ((SboConnection)Connection).Company.GetCompanyService().GetAdminInfo();
                string separator = adminInfo.DateSeparator;
                // A failed OADM query is logged as a warning and leaves iDateFormat at -1, so the
                // format falls back to the company's date template.
                try
                {
                    var queryBuilder = Connection.DbTool.GetQueryBuilder(false);
                    queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier("DateFormat"), " FROM ", queryBuilder.AsIdentifier("OADM"));
                    using (DbDataReader reader = Connection.CreateCommand(queryBuilder).ExecuteReader())
                    {
                        // If the query returns several rows, the last row's value wins.
                        while (reader.Read())
                        {
                            iDateFormat = Convert.ToInt32(reader[0]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    s_log.Warn("Error in select dateformat.", ex);
                }
                // The two-digit, year-first format from OADM overrides the template; with
                // separator "." it yields "yy.MM.dd".
                if (iDateFormat == (int)DateFormatTypes.yy_mm_dd)
                {
                    m_dateFormat = $"yy{separator}MM{separator}dd";
                }
                else
                {
                    // Each template maps to a .NET custom format string; for example, dt_DDMMCCYY
                    // with separator "/" gives "dd/MM/yyyy".
                    switch (adminInfo.DateTemplate)
                {
                    case BoDateTemplate.dt_CCYYMMDD:
                        m_dateFormat = $"yyyy{separator}MM{separator}dd";
                        break;
                    case BoDateTemplate.dt_DDMMCCYY:
                        m_dateFormat = $"dd{separator}MM{separator}yyyy";
                        break;
                    case BoDateTemplate.dt_DDMMYY:
                        m_dateFormat = $"dd{separator}MM{separator}yy";
                        break;
                    case BoDateTemplate.dt_DDMonthYYYY:
                        m_dateFormat = $"dd{separator}MMM{separator}yyyy";
                        break;
                    case BoDateTemplate.dt_MMDDCCYY:
                        m_dateFormat = $"MM{separator}dd{separator}yyyy";
                        break;
                    case BoDateTemplate.dt_MMDDYY:
                        m_dateFormat = $"MM{separator}dd{separator}yy";
                        break;
                }
            }
            }
           
            return m_dateFormat;
            
        }
        public AMPMTypes GetTimeTemplate()
        {
            // The enum's default value also serves as the not-loaded marker. A template that maps
            // to the default, or that the switch does not cover, is therefore read again on every
            // call.
            if(m_timeTemplate == default(AMPMTypes))
            {
                IAdminInfo adminInfo = ((SboConnection)Connection).Company.GetCompanyService().GetAdminInfo();
                switch (adminInfo.TimeTemplate)
                {
                    case BoTimeTemplate.tt_24H:
                        m_timeTemplate = AMPMTypes.H24;
                        break;
                    case BoTimeTemplate.tt_12H:
                        m_timeTemplate = AMPMTypes.AM_PM;
                        break;
                }
            }
            

            return m_timeTemplate;
            
        }

        #endregion
    }
}

/*
 * Writes TordeniaLogTime records with a recordset insert, but only when the company info has time
 * logging to table enabled.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Data.Common;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provides specific functionalities to the <see cref="TordeniaLogTime"/> business object.
    /// In BLL this class should be accessed typically through the <see cref="TordeniaBoProviderFacade"/>.
    /// </summary>
    public class TordeniaLogTimeProvider : SboProvider
    {

        #region logger
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region constructor

        public TordeniaLogTimeProvider() : base() { }

        public TordeniaLogTimeProvider(TordeniaDbConnection conn) : base()
        {
            this.Connection = conn;
        }
        #endregion

        #region AddBO, AddBOsWitTransaction, BO getters
        public TordeniaLogTime GetNewBO()
        {
            return new TordeniaLogTime();
        }

        /// <summary>
        /// When logging is disabled, the call returns without writing or signalling anything. The
        /// company setting is read again on every call through a new TordeniaOseCompanyProvider.
        /// </summary>
        public void AddBO(TordeniaLogTime bo)
        {
            if (new TordeniaOseCompanyProvider(this.Connection).GetCompanyInfo().EnableTimeLoggingToTable)
            {
                // Date is overwritten with the local clock at insert time, replacing any value the
                // caller set.
                bo.Date = System.DateTime.Now;
                TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, bo, this.Connection, true);
            }
        }
        #endregion
    }
}

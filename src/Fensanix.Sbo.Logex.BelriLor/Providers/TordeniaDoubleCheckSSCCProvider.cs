/*
 * Loads and creates TordeniaDoubleCheckSSCC records. GetNewBO starts each new record as not
 * shipped. GetBOForSSCCAndDocEntry queries for the record's internal key, then loads the full
 * record through a second provider on the same connection.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.BelriLor.Providers
{
    public class TordeniaDoubleCheckSSCCProvider : TordeniaDataInternalKeyProvider<TordeniaDoubleCheckSSCC>
    {
        #region constructor

        public TordeniaDoubleCheckSSCCProvider() 
            : base()
        {
        }

        /// <summary>
        /// The parameterless base constructor runs first, and then Connection is set to the given
        /// connection.
        /// </summary>
        public TordeniaDoubleCheckSSCCProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        public override TordeniaDoubleCheckSSCC GetNewBO()
        {
            var newBO = base.GetNewBO();            
            newBO.IsShipped = false;
           
            return newBO;
        }

        public TordeniaDoubleCheckSSCC GetBOForSSCCAndDocEntry(string SSCC, int docEntry)
        {
            int internalKey;
            TordeniaDoubleCheckSSCC doubleCheckRecord = null;
            string query = SboCommands.GetSSCCDoubleCheckInternalKeyForSsccAndDocNum(SSCC, docEntry, Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                // Only the first row is used. If the query returns no rows, the method returns
                // null, and any further rows are ignored.
                if (!rs.EoF)
                {
                    internalKey = rs.GetTypedValue<int>("InternalKey");
                    // The full record is loaded through a fresh provider bound to the same
                    // Connection, after the key has been read from the open recordset.
                    doubleCheckRecord = new TordeniaDoubleCheckSSCCProvider(Connection).GetBO(internalKey);
                }
            }
            return doubleCheckRecord;
        }
        
        #region fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}

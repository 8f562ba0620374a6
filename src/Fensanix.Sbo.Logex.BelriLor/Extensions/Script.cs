/*
 * Answers yes or no for a logistic unit key by querying for pick list lines with status 'P'.
 * PrintReport runs one query through SboRecordsetHelper with the class logger and the given
 * connection, disposes the recordset when done, and returns true only when no row comes back.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Reflection;

namespace Fensanix.Sbo.Logex.BelriLor.Extensions
{
    public class Script
    {

          #region Members

        /// <summary>
        /// The logger is named after Script, shared by all calls and passed to RunQuery.
        /// </summary>
        readonly static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion


        #region Methods

          public static bool PrintReport(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaPrintReportEventType eventType, int key, TordeniaDbConnection dbConn) 
        {
            // Joins moves to pick lists through TORDENIA_LPLM and keeps only lines with status 'P'
            // whose move destination is the unit with this key.
            string query = @" SELECT TORDENIA_PLLI.PickListLineStatus 
            FROM TORDENIA_LPLM INNER JOIN TORDENIA_MVLI ON TORDENIA_LPLM.MoveDocEntry = TORDENIA_MVLI.DocEntry
            INNER JOIN TORDENIA_PLLI ON TORDENIA_LPLM.PickListDocEntry = TORDENIA_PLLI.DocEntry
            WHERE PickListLineStatus = 'P' AND TORDENIA_MVLI.DestLogUnitIdentKey = " + key;
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConn, null))
            {
                // Any matching line gives false. For example, key 42 with two 'P' lines gives
                // RecordCount 2 and false; with none, RecordCount is 0 and the result is true.
                if(recordSet.RecordCount > 0)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion
    }
}

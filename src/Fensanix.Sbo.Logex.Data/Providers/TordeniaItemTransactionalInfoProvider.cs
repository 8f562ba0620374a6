/*
 * Changes the best-before date of a batch-tracked item transactional info record. The change is
 * refused when another batch with the same batch numbers, item and new date already exists. The
 * first original date is kept, and the matching SBO batch's expiration date can optionally be
 * updated through a separate SBO connection.
 */
using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaItemTransactionalInfoProvider : TordeniaItemTransactionalInfoProviderBase
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public TordeniaItemTransactionalInfoProvider()
        {
        }

        public TordeniaItemTransactionalInfoProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        public void ChangeBBDOnBatch(int itriKey, DateTime newBBD, bool changeExpDate = false)
        {
            TordeniaItemTransactionalInfo p = GetBO(itriKey);
            // The query looks for a batch with the same two batch numbers and item that already
            // carries the new date. Only the first row's InternalKey is compared.
            String s = SboCommands.GetItriOnBatchInternalBatchItemCode(p.BatchNumber1, p.BatchNumber2, newBBD, p.ItemCode);
            using (ISboRecordset items = SboRecordsetHelper.RunQuery(s_log, s, Connection))
            {
                if (items.RecordCount > 0)
                {
                    // A hit on this same record means the date is already set, so nothing is
                    // written. Any other key is a duplicate batch and raises the error with that
                    // key.
                    if (items.GetTypedValue<int>("InternalKey") == p.InternalKey)
                    {
                        // no change
                        return;
                    }
                    throw new FensanixException(FensanixErrors.BBDCannotBeChangedDuplicateBatchFound(s_log, items.GetTypedValue<int>("InternalKey").ToString()));
                }
            }

            // The original date is saved only the first time. Changing A to B and then B to C
            // still leaves A as the original.
            if (p.BestBeforeDateOrginal == null)
            {
                p.BestBeforeDateOrginal = p.BestBeforeDate;
            }

            p.BestBeforeDate = newBBD;

            UpdateBO(p, false, false);
            if (changeExpDate)
            {
                // AbsEntry stays 0 when the batch-and-item query finds no row, and then the
                // expiration update is skipped. The lookup uses BatchNumber1 and the item code
                // only.
                int absEntry = 0;
                DbQueryBuilder query = SboCommands.GetAbsEntrybyBatchAndItemCode(p.ItemCode, p.BatchNumber1, Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (rs.RecordCount > 0)
                    {
                        absEntry = rs.GetTypedValue<int>("AbsEntry");
                    }
                }
                if (absEntry != 0)
                {
                    // The SBO connection from the manager is disposed right after the expiration
                    // date is updated.
                    using (SboConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        new SboBatchNumberDetailProvider(conn).UpdateBatchNumberExpirationDate(absEntry, newBBD);
                    }
                }
            }
        }
    }
}

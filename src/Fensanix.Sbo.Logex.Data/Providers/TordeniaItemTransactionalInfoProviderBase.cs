using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Reads and writes the item transactional info: one record, and so one key, per combination
    /// of item, batch number, internal batch number and best-before date (the day only).
    /// </summary>
    public class TordeniaItemTransactionalInfoProviderBase : TordeniaDataInternalKeyProvider<TordeniaItemTransactionalInfo>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaItemTransactionalInfoProviderBase()
        {
        }

        public TordeniaItemTransactionalInfoProviderBase(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Returns the key of the record for exactly this item, batch numbers and best-before day,
        /// or null when there is none. An empty batch number or a missing date only matches a
        /// record without one.
        /// </summary>
        public int? GetItemTransactionalInfoKey(string itemCode, string batchNumber, string batchNumber2, DateTime? bestBeforeDate)
        {
            string query = SboCommands.GetQueryGetItemTransactionalInfoKey(itemCode, batchNumber, batchNumber2, bestBeforeDate, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (recordset.EoF)
                {
                    return null;
                }

                return recordset.GetTypedValue<int>("InternalKey");
            }
        }

        /// <summary>
        /// Returns the key of the record for this item, batch numbers and best-before day, adding
        /// the record first when there is none. The Beas item version the callers hand over is not
        /// part of the record, which has no column for it.
        /// </summary>
        public int GetCreateItemTransactionalInfoKey(string itemCode, string batchNumber, string batchNumber2, DateTime? bestBeforeDate, string beasItemVersion = null)
        {
            int? key = this.GetItemTransactionalInfoKey(itemCode, batchNumber, batchNumber2, bestBeforeDate);
            if (key.HasValue)
            {
                return key.Value;
            }

            using (TordeniaItemTransactionalInfo bo = this.GetNewBO())
            {
                bo.ItemCode = itemCode;
                bo.BatchNumber1 = string.IsNullOrEmpty(batchNumber) ? null : batchNumber;
                bo.BatchNumber2 = string.IsNullOrEmpty(batchNumber2) ? null : batchNumber2;
                bo.BestBeforeDate = bestBeforeDate?.Date;
                return Convert.ToInt32(this.AddBO(bo));
            }
        }

        /// <summary>
        /// Returns the item code of the record with this key, or null when there is none.
        /// </summary>
        public string GetItemCodeByItemTransactionalInfoKey(int itriKey)
        {
            string query = SboCommands.GetQueryGetItemCodeByItemTransactionalInfoKey(itriKey, this.Connection.DbTool, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                return recordset.EoF ? null : recordset.GetTypedValue<string>("ItemCode");
            }
        }

        /// <summary>
        /// Gives the record a new internal batch number. The first change keeps the number it had
        /// as the original; a number that would make the record equal to another one is refused.
        /// </summary>
        public void ChangeInternalBatchNumber(int itriKey, string newBatchNumber2)
        {
            TordeniaItemTransactionalInfo bo = this.GetBO(itriKey, true);
            int? existing = this.GetItemTransactionalInfoKey(bo.ItemCode, bo.BatchNumber1, newBatchNumber2, bo.BestBeforeDate);
            if (existing.HasValue)
            {
                if (existing.Value == bo.InternalKey)
                {
                    return;
                }

                throw new FensanixException(FensanixErrors.BBDCannotBeChangedDuplicateBatchFound(s_log, existing.Value.ToString()));
            }

            if (bo.BatchNumber2Original == null)
            {
                bo.BatchNumber2Original = bo.BatchNumber2;
            }

            bo.BatchNumber2 = string.IsNullOrEmpty(newBatchNumber2) ? null : newBatchNumber2;
            this.UpdateBO(bo, false, false);
        }
    }
}

/*
 * Extends the logistic unit ID provider with lookup and creation of LUIDs for IXVIVAN SSCCs stored
 * without a check digit. GetCreateLUIDWithoutCheckSum reuses the LUID already recorded for an SSCC
 * or creates one through NewLogisticUnitIDWithoutCheckSum, and GetCreateMasterSSCCWithoutCheckSum
 * resolves a master unit key from its SSCC. Each database step runs in its own transaction scope
 * from TordeniaDbConnection, on the connection given to the constructor.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.IXVIVAN.Providers
{
    public class TordeniaIXVIVANLogisticUnitIDProvider : TordeniaLogisticUnitIDProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaIXVIVANLogisticUnitIDProvider()
        {

        }

        /// <summary>
        /// The queries here run on this connection, so use this constructor, or set Connection,
        /// before calling them.
        /// </summary>
        public TordeniaIXVIVANLogisticUnitIDProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary> Creates a new logistic unit ID when the SSCC is valid. </summary>
        /// <param name="sscc">A valid SSCC where we need to create </param>
        /// <param name="supplierPalletNumber">The supplier pallet number if any provided</param>
        /// <returns>The new logisic unit ID </returns>
        public int NewLogisticUnitIDWithoutCheckSum(string sscc, string supplierPalletNumber)
        {
            // Throws instead of creating when CheckValidNewLuid rejects the SSCC; the check is
            // made with a null supplier pallet number. New units are marked as not generated and
            // as full pallets, and the returned key is the InternalKey read after AddBO.
            if (CheckValidNewLuid(sscc, null))
            {
                using (TordeniaLogisticUnitID newLogisticUnitId = GetNewBO())
                {
                    newLogisticUnitId.SSCC = sscc;
                    newLogisticUnitId.IsGenerated = false;
                    newLogisticUnitId.IsFullPallet = true;
                    newLogisticUnitId.SupplierLogisticUnitID = supplierPalletNumber;
                    this.AddBO(newLogisticUnitId);

                    return newLogisticUnitId.InternalKey;
                }
            }
            else
            {
                throw new FensanixException(string.Format("SSCC {0} is already in the system", sscc));
            }
        }

        public int GetCreateLUIDWithoutCheckSum(string sscc, string supplierPalletNumber)
        {
            int luid = 0;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // A result of 0 means no LUID exists for this SSCC, so one is created; a repeated
                // SSCC therefore returns the same LUID.
                luid = GetLUIDBySSCC(sscc);
                if (luid == 0)
                {
                    luid = NewLogisticUnitIDWithoutCheckSum(sscc, supplierPalletNumber);
                }
                scope.Complete();
            }
            return luid;
        }

        public int? GetCreateMasterSSCCWithoutCheckSum(string sscc, out string storLoc)
        {
            int? sscc_id = null;
            storLoc = null;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // An SSCC already present in inventory is rejected before any lookup or creation.
                string sqlquery = Data.SboCommands.GetSSCCInfo(sscc, this.Connection.DbCultureInfo);
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlquery, this.Connection))
                {
                    if (recordset.RecordCount > 0)
                    {
                        throw new FensanixException(string.Format("SSCC {0} is already in the inventory", sscc));
                    }
                }
                scope.Complete();
            }

            // For a master unit, CheckIsSSCCMasterLogisticUnit also supplies its key in sscc_id,
            // which is used to list its sub-LUIDs.
            if (CheckIsSSCCMasterLogisticUnit(sscc, out sscc_id))
            {
                Collection<int> luids = new Collection<int>();
                int? ikey = null;
                // The keys of the sub-LUID map are the LUIDs; qty holds a key, not a quantity.
                foreach (int? item in base.GetSubLuidsOnMasterLuid(sscc_id).Keys)
                {
                    int qty = item.Value;
                    luids.Add(qty);
                }
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // If any sub-LUID is already in inventory, the first returned row gives its
                    // storage location and its own LUID.
                    string sqlquery = Data.SboCommands.CheckIsLuidsInInventory(luids, this.Connection.DbCultureInfo);
                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlquery, this.Connection))
                    {
                        if (recordset.RecordCount > 0)
                        {
                            recordset.MoveFirst();
                            storLoc = recordset.GetTypedValue<string>("StorLocCode");
                            ikey = recordset.GetTypedValue<int?>("LogUnitIdentKey");
                        }
                    }
                    scope.Complete();
                }

                // When a sub-LUID was found, the result becomes the MasterLUID recorded for it and
                // storLoc keeps that location; if that lookup returns no rows, sscc_id keeps the
                // value from the master check.
                if (ikey.HasValue)
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        string sqlquery = Data.SboCommands.GetMasterLuidOnLuid(ikey, this.Connection.DbCultureInfo);
                        using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlquery, this.Connection))
                        {
                            if (recordset.RecordCount > 0)
                            {
                                recordset.MoveFirst();
                                sscc_id = recordset.GetTypedValue<int?>("MasterLUID");
                            }
                        }
                        scope.Complete();
                    }
                }
                else
                {
                    // With no sub-LUID in inventory, the master SSCC gets its own LUID, created if
                    // needed, and no location is reported.
                    sscc_id = GetCreateLUIDWithoutCheckSum(sscc, null);
                    storLoc = null;
                }
            }
            else
            {
                // An SSCC that is not a master unit gets its own LUID the same way, with no
                // location.
                sscc_id = GetCreateLUIDWithoutCheckSum(sscc, null);
                storLoc = null;
            }

            return sscc_id;
        }


    }
}

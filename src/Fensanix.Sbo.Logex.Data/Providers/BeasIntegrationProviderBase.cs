using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Everything the warehouse does with the production add-on's reservations and picking
    /// proposals: its tables are read through SQL, and what the add-on has to do itself is posted
    /// to it as a message in BEAS_COMMON_INPUT.
    /// </summary>
    public class BeasIntegrationProviderBase : SboProvider
    {
        /// <summary>
        /// The message types of a picking request. The order matters: each later value also does
        /// what the earlier ones do.
        /// </summary>
        public enum RequestType
        {
            Unknown,
            Create,
            CreateAndRelease,
            CreateComplete
        }

        /// <summary>
        /// Work-order positions of one request document, with the lines of each position.
        /// </summary>
        protected class BeasWOPositions
        {
            public int WO_DocEntry;
            public int WO_Position;
            public string ProductionLineCode;
            public string SboWhsCode;
            public Collection<DocumentRef> Position_Lines = new Collection<DocumentRef>();
        }

        private const string BeasWorkOrderBaseType = "2147483000";

        public BeasIntegrationProviderBase() { }

        public BeasIntegrationProviderBase(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        #region picking requests

        /// <summary>
        /// "PLP" creates the proposal, "PLP+PL" also the pick list, "PLP+PL+MR" also makes it
        /// ready; anything else is Unknown.
        /// </summary>
        protected RequestType ConvertRequestTypeStringToEnum(string msgType)
        {
            switch ((msgType ?? string.Empty).Trim())
            {
                case "PLP":
                    return RequestType.Create;
                case "PLP+PL":
                    return RequestType.CreateAndRelease;
                case "PLP+PL+MR":
                    return RequestType.CreateComplete;
                default:
                    return RequestType.Unknown;
            }
        }

        /// <summary>
        /// Groups the proposal lines of the request document by work-order position; lines whose
        /// production line has no location or warehouse are not returned by the query.
        /// </summary>
        protected Collection<BeasWOPositions> PrepareBeasProposalRequestLines(int beasDocEntry)
        {
            var positions = new Collection<BeasWOPositions>();
            string query = SboCommands.GetQueryGetProdLineAndWhsForBeasWOs(beasDocEntry, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
            {
                BeasWOPositions current = null;
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");
                    int position = rs.GetTypedValue<int>("WO_POS");
                    if (current == null || current.WO_DocEntry != docEntry || current.WO_Position != position)
                    {
                        current = new BeasWOPositions
                        {
                            WO_DocEntry = docEntry,
                            WO_Position = position,
                            ProductionLineCode = rs.GetTypedValue<string>("ProductionLine"),
                            SboWhsCode = rs.GetTypedValue<string>("SboWhsCode")
                        };
                        positions.Add(current);
                    }

                    current.Position_Lines.Add(new DocumentRef(BeasWorkOrderBaseType, rs.GetTypedValue<int>("LineNum")));
                    rs.MoveNext();
                }
            }
            return positions;
        }

        /// <summary>
        /// Writes one result line per proposal line read by GetQueryGetPickListProposal; nothing is
        /// done when there is no result object (not a Web API call).
        /// </summary>
        protected void FillRequestResultIfNeeded(BeasRequestResult res, string resultMessage, ISboRecordset rs, List<CheckProposalInfo> proposalInfo)
        {
            if (res == null)
            {
                return;
            }

            while (!rs.EoF)
            {
                var line = new BeasRequestResultLine
                {
                    BeasDocEntry = rs.GetTypedValue<int>("DocEntry"),
                    BeasLineNumber = rs.GetTypedValue<int>("LineNum"),
                    ItemCode = rs.GetTypedValue<string>("ItemCode"),
                    ResultInfo = resultMessage
                };
                if (Convert.ToInt32(rs[SqlCommandHelper.GetSpecialColumnNameForNullCheck("Quantity")]) == 0)
                {
                    line.Quantity = rs.GetTypedValue<double>("Quantity");
                }
                if (Convert.ToInt32(rs[SqlCommandHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")]) == 0)
                {
                    line.LUID = rs.GetTypedValue<int>("LogUnitIdentKey");
                }

                if (proposalInfo != null)
                {
                    foreach (CheckProposalInfo info in proposalInfo)
                    {
                        if (info.DocEntry == line.BeasDocEntry && info.LineNum == line.BeasLineNumber && !string.IsNullOrEmpty(info.FullStockStatus))
                        {
                            line.ResultInfo = info.FullStockStatus;
                        }
                    }
                }

                string destination = rs.GetTypedValue<string>("DestStorLocCode");
                if (!string.IsNullOrEmpty(destination))
                {
                    res.TargetLocationCode = destination;
                }
                res.Lines.Add(line);
                rs.MoveNext();
            }
        }

        /// <summary>
        /// Creates a pick list from each proposal; returns the keys of the pick lists created. The
        /// result gets the first one.
        /// </summary>
        protected List<int> CreatePickLists(BeasRequestResult res, List<int> pickListProposalDocEntries)
        {
            var pickListAbsEntries = new List<int>();
            var generator = new PickListProposalToPickListGenerator(this.Connection);
            foreach (int pickListProposalDocEntry in pickListProposalDocEntries)
            {
                int? pickListDocEntry = generator.GeneratePickList(pickListProposalDocEntry);
                if (pickListDocEntry.HasValue)
                {
                    pickListAbsEntries.Add(pickListDocEntry.Value);
                }
            }

            if (res != null && pickListAbsEntries.Count > 0)
            {
                res.PickListDocEntry = pickListAbsEntries[0];
            }
            return pickListAbsEntries;
        }

        /// <summary>
        /// Makes every pick list ready; the result says ready only when all of them became ready.
        /// </summary>
        protected void MakePickListReady(BeasRequestResult res, List<int> pickListAbsEntries)
        {
            var pickListProvider = new TordeniaPickListProvider(this.Connection);
            bool allReady = true;
            foreach (int pickListAbsEntry in pickListAbsEntries)
            {
                allReady &= pickListProvider.MakePicklistReadyFromDocEntry(pickListAbsEntry);
            }

            if (res != null)
            {
                res.IsPickListReady = allReady;
            }
        }

        #endregion

        #region reservations

        /// <summary>
        /// Reads the locks of a BEAS work order line (base type 2147483000) or of the customer into
        /// <paramref name="coll"/>, ordered by base type descending.
        /// </summary>
        public static void GetBOsFromInventoryLockingsByBeas(ILog log, TordeniaDbConnection dbConn, Type boType, string cardCode, string itemCode, int? baseEntry, int? baseLine, int? itriKey, bool updateLock, IList coll)
        {
            var qb = dbConn.DbTool.GetQueryBuilder(false);
            BusinessObjectInfo boInfo = BusinessObjectsInfo.Instance[boType];
            TordeniaInternalBusinessObjectHelper.AddSelectFromStatementGetBO(qb, boInfo, updateLock, 0, !dbConn.ReturnsNullValues);
            SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrBeasOrder(qb, cardCode, itemCode, BeasWorkOrderBaseType, baseEntry, baseLine, itriKey);

            using (DbDataReader dr = dbConn.CreateCommand(qb.ToString()).ExecuteReader())
            {
                while (dr.Read())
                {
                    coll.Add(TordeniaInternalBusinessObjectHelper.ConvertToBO(boInfo, dr));
                }
            }
        }

        /// <summary>
        /// The reservations on a location for a partial ad hoc move, read from the view the move
        /// controller names. Null when the move type is STANDARD (no moves of reservations).
        /// </summary>
        public DataSet GetBeasReservation(string locationCode, int? luid, string itemCode, int? itriKey, string qualityStatusCode)
        {
            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaMoveProviderBase(this.Connection).GetParametersMoveController();
            string moveType = TordeniaParameterValueProvider.GetParameterValue(parameters, "MC_PAHMT", "STANDARD");
            string viewName;
            if (moveType == "USE_DEFAULT_VIEW")
            {
                viewName = TordeniaBeasReservationsForPartialMoveViewDefinition.NAME;
            }
            else if (moveType == "USE_CUSTOM_VIEW")
            {
                viewName = TordeniaParameterValueProvider.GetParameterValue(parameters, "MC_CVWN", string.Empty);
            }
            else
            {
                return null;
            }

            if (string.IsNullOrEmpty(viewName))
            {
                return null;
            }

            string orderByClause = TordeniaParameterValueProvider.GetParameterValue(parameters, "MC_VWOB", string.Empty);
            string query = SboCommands.GetQueryGetBeasReservation(viewName, orderByClause, locationCode, luid, itemCode, itriKey, qualityStatusCode, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
            {
                return SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs);
            }
        }

        /// <summary>
        /// The reservations of the production add-on (locks not created by the WMS) on the given
        /// logistic units.
        /// </summary>
        public List<BeasReservation> GetBeasReservations(IList<int> luids)
        {
            return this.ReadBeasReservations(SboCommands.GetQueryGetInventoryLockingDetails(null, luids, null, null, null, null, this.Connection.DbTool));
        }

        /// <summary>
        /// The reservations of the production add-on on the given inventory records that are not
        /// on a logistic unit.
        /// </summary>
        public List<BeasReservation> GetBeasReservationsByInventoryKeys(IList<int> inventoryKeys)
        {
            return this.ReadBeasReservations(SboCommands.GetQueryGetInventoryLockingDetailsWithoutLuid(inventoryKeys, this.Connection.DbTool));
        }

        /// <summary>
        /// Moves every reservation on the logistic units to the destination location.
        /// </summary>
        public void MoveBeasReservationsOfLuids(IList<int> luids, string dstLocationCode)
        {
            foreach (BeasReservation reservation in this.GetBeasReservations(luids))
            {
                this.PostReservation(reservation, dstLocationCode, reservation.Quantity);
            }
        }

        /// <summary>
        /// Moves <paramref name="quantity"/> of the reservation with the given locking key to the
        /// destination location; a given <paramref name="distNumber"/> replaces the reservation's
        /// own one.
        /// </summary>
        public void MoveBeasReservationsOfLuids(IList<int> luids, string dstLocationCode, string srcLocationCode, string itemCode, string qualityStatusCode, int? itriKey, string distNumber, double quantity, int lockingKey)
        {
            foreach (BeasReservation reservation in this.ReadBeasReservations(SboCommands.GetQueryGetInventoryLockingDetails(lockingKey, luids, srcLocationCode, itemCode, qualityStatusCode, itriKey, this.Connection.DbTool)))
            {
                if (!string.IsNullOrEmpty(distNumber))
                {
                    reservation.DistNumber = distNumber;
                }
                this.PostReservation(reservation, dstLocationCode, quantity);
            }
        }

        /// <summary>
        /// Moves the given reservations (stock not on a logistic unit) to the destination location.
        /// </summary>
        public void MoveBeasReservationsWithoutLuids(List<BeasReservation> reservations, string dstLocationCode)
        {
            foreach (BeasReservation reservation in reservations)
            {
                this.PostReservation(reservation, dstLocationCode, reservation.Quantity);
            }
        }

        /// <summary>
        /// Takes <paramref name="quantity"/> off the reservation with the given locking key: the lock
        /// is deleted when nothing stays reserved, otherwise reduced; the add-on gets the quantity
        /// that stays reserved.
        /// </summary>
        public void RemoveOrReduceBeasReservation(int lockingKey, double quantity)
        {
            List<BeasReservation> reservations = this.ReadBeasReservations(SboCommands.GetQueryGetInventoryLockingDetails(lockingKey, null, null, null, null, null, this.Connection.DbTool));
            var lockingProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);
            using (TordeniaInventoryLockingDetail lockingDetail = lockingProvider.GetBO(lockingKey, true))
            {
                if (lockingDetail == null)
                {
                    return;
                }

                double remaining = lockingDetail.Quantity - quantity;
                if (remaining <= 0)
                {
                    remaining = 0;
                    lockingProvider.DeleteBO(lockingDetail);
                }
                else
                {
                    lockingDetail.Quantity = remaining;
                    lockingProvider.UpdateBO(lockingDetail, false, false);
                }

                foreach (BeasReservation reservation in reservations)
                {
                    this.PostReservation(reservation, reservation.StorLocCode, remaining);
                }
            }
        }

        /// <summary>
        /// Reads the rows of a locking-detail query; locks created by the WMS itself are skipped.
        /// </summary>
        private List<BeasReservation> ReadBeasReservations(string query)
        {
            var reservations = new List<BeasReservation>();
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    var reservation = new BeasReservation
                    {
                        InternalKey = rs.GetTypedValue<int>("InternalKey"),
                        BaseType = rs.GetTypedValue<string>("BaseType"),
                        BaseEntry = rs.GetTypedValue<int>("BaseEntry"),
                        BaseLine = rs.GetTypedValue<int?>("BASE_LINENUM") ?? 0,
                        BaseLine2 = rs.GetTypedValue<int?>("BASE_LINENUM2"),
                        LinkType = rs.GetTypedValue<string>("LINK_TYPE"),
                        LinkDocEntry = rs.GetTypedValue<int?>("LINK_DOCENTRY"),
                        LinkLineNum = rs.GetTypedValue<int?>("LINK_LINENUM"),
                        ItemCode = rs.GetTypedValue<string>("ItemCode"),
                        Quantity = rs.GetTypedValue<double>("Quantity"),
                        LogUnitIdentKey = rs.GetTypedValue<int?>("LogUnitIdentKey"),
                        StorLocCode = rs.GetTypedValue<string>("StorLocCode"),
                        InvLockLevel = rs.GetTypedValue<string>("InvLockLevel"),
                        ItemTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey"),
                        TordeniaWhsCode = rs.GetTypedValue<string>("TordeniaWhsCode"),
                        SboWhsCode = rs.GetTypedValue<string>("WhsCode"),
                        CreatedBy = rs.GetTypedValue<string>("CreatedBy"),
                        BatchNumber = rs.GetTypedValue<string>("BatchNum"),
                        DistNumber = rs.GetTypedValue<string>("DistNumber")
                    };
                    if (!string.Equals(reservation.CreatedBy, "WMS", StringComparison.Ordinal))
                    {
                        reservations.Add(reservation);
                    }
                    rs.MoveNext();
                }
            }
            return reservations;
        }

        /// <summary>
        /// Posts a "Reservation" message for the reservation at <paramref name="binCode"/> with
        /// <paramref name="quantity"/> to the add-on's input table.
        /// </summary>
        private void PostReservation(BeasReservation reservation, string binCode, double quantity)
        {
            var message = new BeasReservationMessage
            {
                LinkType = reservation.LinkType,
                LinkDocEntry = reservation.LinkDocEntry,
                LinkLineNumber = reservation.LinkLineNum,
                BaseType = reservation.BaseType,
                BaseDocEntry = reservation.BaseEntry,
                BaseLineNumber = reservation.BaseLine,
                BaseLineNumber2 = reservation.BaseLine2,
                ItemCode = reservation.ItemCode,
                WhsCode = reservation.SboWhsCode,
                DistNumber = string.IsNullOrEmpty(reservation.DistNumber) ? reservation.BatchNumber : reservation.DistNumber,
                RFID = reservation.LogUnitIdentKey.HasValue ? reservation.LogUnitIdentKey.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : null,
                BinCode = binCode,
                Quantity = quantity
            };

            var input = new BeasCommonInput
            {
                CommonType = "Reservation",
                TextParameter = message.GetMessage(),
                CreateDateTime = DateTime.Now,
                RequestId = Guid.NewGuid().ToString()
            };
            TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, input, this.Connection);
        }

        #endregion

        #region logger
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}

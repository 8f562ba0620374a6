/*
 * Turns a BEAS request for a work order document into pick list proposals and, depending on the
 * request type, pick lists. ProcessBeasRequest maps the message type to a RequestType and asks the
 * base class for the work order positions. For each position it checks for an existing proposal
 * and creates one through TordeniaPickListProposalProvider when none exists. It then rereads the
 * proposals inside a transaction and passes them to FillRequestResultIfNeeded. Higher request
 * types go on to CreatePickLists and MakePickListReady, while CreateProposalInfo builds the
 * per-line open quantities checked before the result is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class BeasIntegrationProvider : BeasIntegrationProviderBase
	{
        public BeasIntegrationProvider() { }

        public BeasIntegrationProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Processes the BEAS requests.
        /// Returns null if (!<paramref name="isWebApiCall"/>)
        /// </summary>
        /// <param name="msgType">Type of the MSG.</param>
        /// <param name="beasDocEntry">The Docentry</param>
        /// <param name="isWebApiCall">if set to <c>true</c> is called by a Web API.</param>
        /// <returns></returns>
        public BeasRequestResult ProcessBeasRequest(string msgType,int beasDocEntry, bool isWebApiCall)
        {
            // A result object exists only for Web API calls, and every later write to res is
            // guarded by a null check, so other callers always get null back, on success and on
            // error alike.
            BeasRequestResult res = null;
            if (isWebApiCall)
            {
                res = new BeasRequestResult();
            }
            string query;

            // An unknown message type stops processing before any query runs; the error is logged
            // and, for Web API calls, also put on the result.
            BeasIntegrationProviderBase.RequestType requestType = this.ConvertRequestTypeStringToEnum(msgType);
            if (requestType == BeasIntegrationProviderBase.RequestType.Unknown)
            {
                s_log.Error("'" + (this.GetType().FullName) + "' - unknown request type: " + msgType);
                if(res != null)
                {
                    res.ErrorMessage = "Unknown request type: " + msgType;
                }
                return res;
            }

            // An empty list means the DocEntry matched no usable positions, and the method returns
            // before anything is created or deleted.
            var beasWOPositions = this.PrepareBeasProposalRequestLines(beasDocEntry);

            if (beasWOPositions.Count == 0)
            {
                s_log.Error("'" + (this.GetType().FullName) + "' - the given Line Numbers in the notification message were not valid");
                if (res != null)
                {
                    res.ErrorMessage = string.Format("The given DocEntry number is not valid: {0}", beasDocEntry);
                }
                return res;
            }
            // All positions share the same res, so a later position overwrites an ErrorMessage or
            // PickListProposalDocEntry written by an earlier one, and the caller sees the last
            // write of each.
            foreach (BeasWOPositions beasWOPosition in beasWOPositions)
            {
                bool hasExisting = false;
                // Any returned row means a proposal already exists for this work order and these
                // position lines, and creation is skipped for this position.
                query = SboCommands.GetQueryCheckExistingPickListProposal(beasWOPosition.WO_DocEntry, beasWOPosition.Position_Lines, this.Connection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
                {
                    hasExisting = !rs.EoF;
                }
                List<int> pickListProposalDocEntries = null;
                // resultMessage is the text later handed to FillRequestResultIfNeeded; it starts
                // as the already-exists message and is replaced only on the creation path.
                string resultMessage = "The PickList Proposal already exists";
                if (!hasExisting)
                {
                    // The query from GetQueryDeleteOldRubbishLocks runs here before creation and
                    // again inside the transaction below.
                    query = SboCommands.GetQueryDeleteOldRubbishLocks(beasDocEntry, this.Connection.DbTool);
                    SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, this.Connection);

                    try
                    {
                        // The proposal is requested for exactly one document reference, the work
                        // order of this position, in the position's warehouse and production line.
                        Collection<DocumentRef> documentRefs = new Collection<DocumentRef>();
                        var sboObjectType = SboObjectType.BeasWorkOrder;
                        TordeniaPickListProposalProvider tordeniaPickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
                        documentRefs.Add(new DocumentRef(sboObjectType, beasWOPosition.WO_DocEntry));
                        pickListProposalDocEntries = tordeniaPickListProposalProvider.CreatePicklistProposalForProductionOrders(beasWOPosition.SboWhsCode, beasWOPosition.ProductionLineCode, documentRefs);
                        // The text is set after the call so that it becomes the error when no
                        // entries come back; when entries do come back, only the first one is
                        // reported on the result.
                        resultMessage = "PickList Proposal cannot be created";
                        if (res != null)
                        {
                            if (pickListProposalDocEntries != null && pickListProposalDocEntries.Count > 0)
                            {
                                res.PickListProposalDocEntry = pickListProposalDocEntries[0];
                            }
                            else
                            {
                                res.ErrorMessage = resultMessage;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure of the creation call is logged and recorded but not rethrown;
                        // pickListProposalDocEntries then stays null, so no proposal info is
                        // built, no pick lists are created for this position, and the loop goes
                        // on.
                        s_log.Error("'" + (this.GetType().FullName) + "' - " + ex.Message);
                        resultMessage = "PickList Proposal creation error - " + ex.Message;
                        if(res != null)
                        {
                            res.ErrorMessage = resultMessage;
                        }
                    }
                }
                else
                {
                    if(res != null)
                    {
                        res.ErrorMessage = resultMessage;
                    }
                }

                // The proposal read, FillRequestResultIfNeeded and the lock cleanup run in one
                // transaction scope with the connection enlisted in it, and they are committed
                // only if Complete is reached.
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                    query = SboCommands.GetQueryGetPickListProposal(beasDocEntry, Connection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
                    {
                        List<CheckProposalInfo> proposalInfo = null;
                        // Proposal info is built only when the creation call returned a list,
                        // possibly an empty one; this is not the case when a proposal already
                        // existed or when creation threw.
                        if (pickListProposalDocEntries != null)
                        {
                            if (!rs.EoF)
                            {
                                proposalInfo = CreateProposalInfo(rs, proposalInfo);
                            }
                        }

                        this.FillRequestResultIfNeeded(res, resultMessage, rs, proposalInfo);
                    }

                    // Runs with beasDocEntry inside the same transaction as the proposal read.
                    query = SboCommands.GetQueryDeleteOldRubbishLocks(beasDocEntry, this.Connection.DbTool);
                    SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, this.Connection);
                    ts.Complete();
                }

                // The comparison follows the declaration order of RequestType, so every type at or
                // after CreateAndRelease also creates pick lists. Pick lists are attempted only
                // when at least one proposal entry was returned.
                if (requestType >= BeasIntegrationProviderBase.RequestType.CreateAndRelease && pickListProposalDocEntries != null && pickListProposalDocEntries.Count > 0)
                {
                    try
                    {
                        // CreatePickLists receives res and returns the AbsEntries of the new pick
                        // lists; an empty list skips MakePickListReady.
                        List<Int32> pickListAbsEntries = this.CreatePickLists(res, pickListProposalDocEntries);

                        if (requestType >= BeasIntegrationProviderBase.RequestType.CreateComplete && pickListAbsEntries.Count > 0) //tripartit comparison!
                        {
                            this.MakePickListReady(res,pickListAbsEntries);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while creating pick lists or making them ready is logged and
                        // recorded on the result, and the loop moves on to the next position.
                        s_log.Error("'" + (this.GetType().FullName) + "' - " + ex.Message);
                        if (res != null)
                        {
                            res.ErrorMessage = "PickList creation error: " + ex.Message;
                        }
                        continue;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Reads every row of the proposal recordset into CheckProposalInfo entries for the
        /// production order, keeps those with a positive open quantity and passes them to
        /// PickListProposalHelper.CheckProposalInfos. When no row qualifies, the proposalInfo
        /// argument is returned unchanged, so a null argument gives null. The recordset is rewound
        /// with MoveFirst before returning, because the caller passes the same recordset on to
        /// FillRequestResultIfNeeded.
        /// </summary>
        protected List<CheckProposalInfo> CreateProposalInfo(ISboRecordset rs, List<CheckProposalInfo> proposalInfo)
        {
            TordeniaOseWarehouseProvider tordeniaOseWarehouseProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var checkProposalInfoForProductionOrder = new List<CheckProposalInfo>();
            while (!rs.EoF)
            {
                CheckProposalInfo dl = new CheckProposalInfo();
                dl.DocEntry = Convert.ToInt32(rs["DocEntry"]);
                dl.LineNum = Convert.ToInt32(rs["LineNum"]);
                dl.ObjectType = SboObjectTypes.BeasProductionOrder;
                // The open quantity is NotLockedQty minus Quantity, and the subtraction happens
                // only when the column named by GetSpecialColumnNameForNullCheck for Quantity
                // reads 0. For example, NotLockedQty 10 with Quantity 4 gives 6; with Quantity 10
                // it gives 0, and the line is dropped by the check below.
                int isQuantityNull = Convert.ToInt32(rs[SqlCommandHelper.GetSpecialColumnNameForNullCheck("Quantity")]);
                dl.Quantity = rs.GetTypedValue<double>("NotLockedQty");
                if (isQuantityNull == 0)
                {
                    dl.Quantity -= rs.GetTypedValue<double>("Quantity");
                }
                dl.QuantityOnProposal = 0;
                dl.ItemCode = rs.GetTypedValue<string>("ItemCode");
                dl.CardCode = rs.GetTypedValue<string>("CardCode");
                dl.WarehouseCode = rs.GetTypedValue<string>("SboWhsCode");
                // Each row makes its own warehouse-code lookup through the provider created once
                // before the loop.
                dl.TordeniaWarehouseCode = tordeniaOseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(dl.WarehouseCode, true);
                dl.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                dl.VisOrder = dl.LineNum.Value; //no birka for production order
                dl.FullStockStatus = rs.GetTypedValue<string>("FullStockStatus");
                if (dl.Quantity > 0)
                {
                    checkProposalInfoForProductionOrder.Add(dl);
                }
                
                rs.MoveNext();
            }

            rs.MoveFirst();

            if (checkProposalInfoForProductionOrder.Count > 0)
            {
                Generators.PickListProposalGenerators.PickListProposalHelper pickListProposalHelper =
                    new Generators.PickListProposalGenerators.PickListProposalHelper(this.Connection);

                proposalInfo = pickListProposalHelper.CheckProposalInfos(checkProposalInfoForProductionOrder);
            }
            return proposalInfo;
        }

        #region logger
        /// <summary>
        /// The logger is keyed to BeasIntegrationProvider itself; the messages above add
        /// this.GetType().FullName so that the runtime type still shows in the text.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}

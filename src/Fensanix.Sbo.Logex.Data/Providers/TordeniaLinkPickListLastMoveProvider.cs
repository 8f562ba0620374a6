/*
 * Keeps link records that tie a pick list line (document entry plus optional line number) to a
 * move line (document entry plus line number), together with the quantity and second-unit quantity
 * carried by that move. Lookups build an SBO query through SboCommands and run it on the view
 * provider. They either hand back the raw recordset or load the single matching record by its
 * InternalKey column. AddLink creates the first link for a move line based on a pick list, while
 * UpdateLink passes part or all of a link's quantity on to a follow-up move line, shrinking or
 * deleting the old link. Every query reads the culture of Connection, so Connection must be set
 * before any method is called.
 */
using System;
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaLinkPickListLastMoveProvider : TordeniaDataInternalKeyProvider<TordeniaLinkPickListLastMove>
    {
        /// <summary>
        /// Leaves Connection unset, so it must be assigned before any query method runs, since each
        /// one reads Connection.DbCultureInfo.
        /// </summary>
        public TordeniaLinkPickListLastMoveProvider() { }

        public TordeniaLinkPickListLastMoveProvider(TordeniaDbConnection conn) : base()
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Returns the recordset open, so the caller owns it and must dispose it; the move filters
        /// are left null, and the query is built exactly as in GetBODocumentByPickList.
        /// </summary>
        public ISboRecordset GetBOByPickList(int pickListDocEntry, int? pickListLineNum)
        {
            var queryStr = SboCommands.GetQueryGetLinkPickListMove(pickListDocEntry: pickListDocEntry, pickListLineNum: pickListLineNum, moveLineNum: null, moveDocEntry: null, forceNULLForPickListLineNum: true, cultureDatabase: this.Connection.DbCultureInfo);
            return this.GetViewProvider().RunQuery(queryStr);
        }

        /// <summary>
        /// Returns null when no link matches, the loaded link when exactly one matches, and throws
        /// a FensanixException when more than one matches; pickListLineNum defaults to null.
        /// </summary>
        public TordeniaLinkPickListLastMove GetBODocumentByPickList(int pickListDocEntry, int? pickListLineNum = null)
        {  
            var queryStr = SboCommands.GetQueryGetLinkPickListMove(pickListDocEntry: pickListDocEntry, pickListLineNum: pickListLineNum, moveLineNum: null, moveDocEntry: null, forceNULLForPickListLineNum: true, cultureDatabase: this.Connection.DbCultureInfo);
            using (var recordset = this.GetViewProvider().RunQuery(queryStr))
            {
                switch (recordset.RecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No TordeniaLinkPickListLastMove found for picklist with docEntry '{0}' and lineNum '{1}'", pickListDocEntry, pickListLineNum);
                        return null;
                    case 1:
                        s_log.DebugFormat("TordeniaLinkPickListLastMove found for picklist with docEntry '{0}' and lineNum '{1}'", pickListDocEntry, pickListLineNum);
                        // The query row only supplies the key, and GetBO then loads the full
                        // record; the key is parsed with the invariant culture so the conversion
                        // does not depend on the thread culture.
                        return this.GetBO(Convert.ToInt32(recordset["InternalKey"], CultureInfo.InvariantCulture));
                    default:
                        s_log.DebugFormat("'{2}' TordeniaLinkPickListLastMoves found for picklist with docEntry '{0}' and lineNum '{1}'.", pickListDocEntry, pickListLineNum, recordset.RecordCount);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaLinkPickListLastMove).ToString(), recordset.RecordCount));
                }
            }
        }

        /// <summary>
        /// Finds the link currently pointing at a given move line, with both pick list filters null
        /// and forceNULLForPickListLineNum false; the zero, one and many cases are handled as in
        /// GetBODocumentByPickList.
        /// </summary>
        public TordeniaLinkPickListLastMove GetBOByLastMove(int? moveDocEntry, int? moveLineNum)
        {
            var queryStr = SboCommands.GetQueryGetLinkPickListMove(null, null, moveDocEntry, moveLineNum, false, this.Connection.DbCultureInfo);
            using (var recordset = this.GetViewProvider().RunQuery(queryStr))
            {
                switch (recordset.RecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No TordeniaLinkPickListLastMove found for move with docEntry '{0}' and lineNum '{1}'", moveDocEntry, moveLineNum);
                        return null;
                    case 1:
                        s_log.DebugFormat("TordeniaLinkPickListLastMove found for move with docEntry '{0}' and lineNum '{1}'", moveDocEntry, moveLineNum);
                        return this.GetBO(Convert.ToInt32(recordset["InternalKey"], CultureInfo.InvariantCulture));
                    default:
                        s_log.DebugFormat("'{2}' TordeniaLinkPickListLastMoves found for move with docEntry '{0}' and lineNum '{1}'.", moveDocEntry, moveLineNum, recordset.RecordCount);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaLinkPickListLastMove).ToString(), recordset.RecordCount));
                }
            }
        }

        public void AddLink(TordeniaMoveLine moveLine)
        {
            // Complete is reached whether or not a link was added, so move lines that don't
            // qualify end the scope without error.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            { 
                using (var linkPickListLastMoveBO = this.GetNewBO())
                {
                    // Only move lines whose base document is of the "TORDENIA_PLHE" object type
                    // get a link, and BaseEntry, LineNum and DocEntry must all have values; any
                    // other case adds nothing.
                    if (SboHelper.IsSameObjectType("TORDENIA_PLHE", moveLine.BaseType))
                    {
                        if (moveLine.BaseEntry.HasValue && moveLine.LineNum.HasValue && moveLine.DocEntry.HasValue)
                        {
                            linkPickListLastMoveBO.PickListDocEntry = moveLine.BaseEntry.Value;
                            // Without a base line, PickLineLineNum keeps whatever value a new
                            // business object starts with.
                            if (moveLine.BaseLine.HasValue)
                            {
                                linkPickListLastMoveBO.PickLineLineNum = moveLine.BaseLine.Value;
                            }
                            linkPickListLastMoveBO.MoveLineNum = moveLine.LineNum.Value;
                            linkPickListLastMoveBO.MoveDocEntry = moveLine.DocEntry.Value;
                            linkPickListLastMoveBO.Quantity = moveLine.Quantity;
                            linkPickListLastMoveBO.QuantityUom2 = moveLine.QuantityUom2;
                            this.AddBO(linkPickListLastMoveBO);
                        }
                    }
                }
                transactionScope.Complete();
            }
        }

        public void UpdateLink(TordeniaMoveLine moveLine)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            { 
                // Only move lines based on a "TORDENIA_MVHE" document qualify, and BaseEntry,
                // BaseLine, LineNum and DocEntry must all have values; otherwise the scope
                // completes with no change.
                if (SboHelper.IsSameObjectType("TORDENIA_MVHE", moveLine.BaseType))
                {
                    if (moveLine.BaseEntry.HasValue && moveLine.BaseLine.HasValue && moveLine.LineNum.HasValue && moveLine.DocEntry.HasValue)
                    {
                        // The link is looked up by the base move line, the move this line
                        // continues from; if no link exists for it, nothing is written.
                        using (var linkPickListLastMove = GetBOByLastMove(moveLine.BaseEntry, moveLine.BaseLine))
                        {
                            var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

                            TordeniaItemInfo itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(moveLine.ItemCode);

                            if (linkPickListLastMove != null)
                            { 
                                using (var newLinkPickListLastMove = this.GetNewBO())
                                {
                                    // The new link keeps the pick list document and line of the
                                    // old one but points at the new move line and carries the
                                    // moved quantity.
                                    newLinkPickListLastMove.PickListDocEntry = linkPickListLastMove.PickListDocEntry;
                                    newLinkPickListLastMove.PickLineLineNum = linkPickListLastMove.PickLineLineNum;
                                    newLinkPickListLastMove.MoveLineNum = moveLine.LineNum.Value;
                                    newLinkPickListLastMove.MoveDocEntry = moveLine.DocEntry.Value;
                                    newLinkPickListLastMove.Quantity = moveLine.Quantity;
                                    newLinkPickListLastMove.QuantityUom2 = moveLine.QuantityUom2;
                                    this.AddBO(newLinkPickListLastMove);
                                }
                                // Example: old link quantity 10, moved 4, gives a new link of 4
                                // and an old link updated to 6. Moving 10 leaves 0 and deletes the
                                // old link, while moving 12 leaves -2 and throws.
                                linkPickListLastMove.Quantity -= moveLine.Quantity;
                                // The second-unit quantity is reduced only for catch-weight items,
                                // and the move line's QuantityUom2 must then have a value because
                                // .Value is read.
                                if (itemInfo.IsCatchWeightItem)
                                    linkPickListLastMove.QuantityUom2 -= moveLine.QuantityUom2.Value;
                                // The band of plus or minus 0.0000005 treats tiny floating-point
                                // leftovers from the subtraction as zero, so a fully consumed link
                                // is deleted instead of kept or reported as negative.
                                if (linkPickListLastMove.Quantity > -0.0000005 && linkPickListLastMove.Quantity < 0.0000005)
                                {
                                    this.DeleteBO(linkPickListLastMove);
                                }
                                else if (linkPickListLastMove.Quantity < 0)
                                {
                                    // Logs both quantities with 20 decimals before throwing, and
                                    // the throw leaves the transaction scope without calling
                                    // Complete.
                                    s_log.ErrorFormat("*** Exception reference data : linkQty-moveQty = {0:F20} moveQty = {1:F20}", linkPickListLastMove.Quantity, moveLine.Quantity);
                                    throw new FensanixException(FensanixErrors.LinkPickListLastMoveQuantityBelowZero(s_log, linkPickListLastMove.PickListDocEntry, linkPickListLastMove.PickLineLineNum, linkPickListLastMove.MoveDocEntry, linkPickListLastMove.MoveLineNum));
                                }
                                else
                                {
                                    this.UpdateBO(linkPickListLastMove, false, false);
                                }
                            }
                        }
                    }
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Runs the delete query straight on the connection for the given pick list document and
        /// line, with no transaction scope of its own and no result.
        /// </summary>
        public void DeleteLink(int pickListDocEntry, int pickListLineNum)
        {
            string query = SboCommands.GetQueryDeleteLinkPickListLastMove(pickListDocEntry: pickListDocEntry, pickListLineNum: pickListLineNum, cultureInfo: this.Connection.DbCultureInfo);
            SboRecordsetHelper.RunQueryNoReturn(s_log, query, this.Connection);
        }

        /// <summary>
        /// One logger is shared by all instances, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}

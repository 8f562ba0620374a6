using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Class that provides the interface to work with the @TORDENIA_PIOP table: one row per
    /// pick, pack or print operation a user executed on a pick list.
    /// </summary>
    public class TordeniaPickOperationProvider : TordeniaDataInternalKeyProvider<TordeniaPickOperation>
    {
        #region STATIC FIELD

        private static readonly ILog s_log = LogProvider.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TordeniaPickOperationProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="conn">Conn<see cref="TordeniaDbConnection"/></param>
        public TordeniaPickOperationProvider(TordeniaDbConnection conn)
            : this()
        {
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Logs that the user picked the given pick list line.
        /// </summary>
        public void AddPickOperation(int pickListDocEntry, int pickListLineNum, int executedByUser)
        {
            using (TordeniaPickOperation pickOperation = GetNewBO())
            {
                pickOperation.PickListDocEntry = pickListDocEntry;
                pickOperation.PickListLineNum = pickListLineNum;
                pickOperation.PickOperationType = TordeniaPickOperationType.Pick;
                pickOperation.ExecutedByUser = executedByUser;

                AddBO(pickOperation);
            }
        }

        /// <summary>
        /// Logs that the user packed the goods of the given move: one row for every pick list line
        /// the move lines are linked to (TORDENIA_LPLM), with the move line it was packed on.
        /// </summary>
        public void AddPackOperation(int moveDocEntry, int executedByUser)
        {
            string query = SboCommands.GetQueryGetLinkPickListMove(null, null, moveDocEntry, null, false, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    using (TordeniaPickOperation pickOperation = GetNewBO())
                    {
                        pickOperation.PickListDocEntry = rs.GetTypedValue<int>("PickListDocEntry");
                        pickOperation.PickListLineNum = rs.GetTypedValue<int?>("PickListLineNum");
                        pickOperation.MoveDocEntry = rs.GetTypedValue<int>("MoveDocEntry");
                        pickOperation.MoveLineNum = rs.GetTypedValue<int?>("MoveLineNum");
                        pickOperation.PickOperationType = TordeniaPickOperationType.Pack;
                        pickOperation.ExecutedByUser = executedByUser;

                        AddBO(pickOperation);
                    }

                    rs.MoveNext();
                }
            }
        }
    }
}

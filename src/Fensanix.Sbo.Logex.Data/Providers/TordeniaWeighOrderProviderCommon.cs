/*
 * Finds the weigh orders generated from a production order and loads each one whole. It queries
 * TORDENIA_WOHE for the DocEntry values with BaseType 202 and the given BaseEntry, then builds
 * each document through the inherited GetBO. The connection must be set first, either by the
 * constructor that takes one or by assigning Connection.
 */
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Reads and writes weigh orders (TORDENIA_WOHE with its lines); generating them from a
    /// production order is in TordeniaWeighOrderProvider.
    /// </summary>
    public class TordeniaWeighOrderProviderCommon : TordeniaDocumentProvider<TordeniaWeighOrder, TordeniaWeighOrderLine>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaWeighOrderProviderCommon()
            : base()
        {
        }

        public TordeniaWeighOrderProviderCommon(TordeniaDbConnection conn)
            : base()
        {
            // Sets the inherited Connection after base() has run, so queries can run without a
            // separate assignment.
            Connection = conn;
        }

        /// <summary>
        /// The weigh orders generated for a production order (base type 202), with their lines;
        /// closed ones are left out when <paramref name="onlyOpenWeighOrders"/> is set.
        /// </summary>
        public List<TordeniaWeighOrder> GetBOByProductionOrderDocEntry(int productionOrderDocEntry, bool onlyOpenWeighOrders)
        {
            DbQueryBuilder qryBuilder = Connection.DbTool.GetQueryBuilder(false);
            qryBuilder.Select.EscColumnName("DocEntry")
                .CRLF.From.EscTableName("TORDENIA_WOHE")
                .CRLF.Where.EscColumnName("BaseType").Eq.ParameterWithValue("202")
                .CRLF.And.EscColumnName("BaseEntry").Eq.ParameterWithValue(productionOrderDocEntry);
            if (onlyOpenWeighOrders)
            {
                // Must be appended before the ORDER BY clause below, because the builder writes
                // clauses in the order they are called.
                qryBuilder.CRLF.And.EscColumnName("DocStatus").Eq.ParameterWithValue("O");
            }
            qryBuilder.CRLF.OrderBy.EscColumnName("DocEntry");

            // Keys are collected first, so the recordset is disposed before GetBO is called for
            // any of them.
            var docEntries = new List<int>();
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, qryBuilder, Connection))
            {
                while (!rs.EoF)
                {
                    docEntries.Add(rs.GetTypedValue<int>("DocEntry"));
                    // Without this advance, EoF never becomes true and the loop never ends.
                    rs.MoveNext();
                }
            }

            var weighOrders = new List<TordeniaWeighOrder>();
            foreach (int docEntry in docEntries)
            {
                weighOrders.Add(this.GetBO(docEntry));
            }
            // Empty when nothing matches; otherwise the orders are in ascending DocEntry order, as
            // the query sorts them.
            return weighOrders;
        }
    }
}

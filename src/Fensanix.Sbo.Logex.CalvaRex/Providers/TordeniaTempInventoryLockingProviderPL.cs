/*
 * Adapts the temporary inventory locking provider to pick list proposal documents by forwarding a
 * document's entry and object type to the base reset routine.
 */
using Fensanix.Foundation;
using Microsoft.SqlServer.Server;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.Providers {
    public class TordeniaTempInventoryLockingProviderPL : TordeniaTempInventoryLockingProvider {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaTempInventoryLockingProviderPL() : base () {

        }
        /// <summary>
        /// Stores the supplied connection in the inherited Connection property so that base
        /// operations run against it.
        /// </summary>
        public TordeniaTempInventoryLockingProviderPL(TordeniaDbConnection conn) {
            Connection = conn;
        }

        /// <summary>
        /// Unpacks the document into its DocEntry value and ObjType and passes keepLUID through
        /// unchanged.
        /// </summary>
        public void ResetTempLockingToLocking(TordeniaPickListProposalPL document, bool keepLUID) {
            base.ResetTempLockingToLocking(document.DocEntry.Value, document.ObjType, keepLUID);
        }
    }
}

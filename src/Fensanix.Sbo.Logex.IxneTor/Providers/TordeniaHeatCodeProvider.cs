/*
 * Records heat-code links. Each AddDocumentLinkToHeatCode call builds one new
 * TordeniaLinkPicklistLineHeatCodes row and uses a fresh GUID string as both its Code and Name.
 * The row is passed to SboUserObjectMDProvider.AddUpdateData inside a transaction scope of its
 * own. A missing line number or supervisor is stored as -1, and a null or empty object type as an
 * empty string.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.IxneTor.BusinessObjects;

namespace Fensanix.Sbo.Logex.IxneTor.Providers
{
    public class TordeniaHeatCodeProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaHeatCodeProvider()
        {
        }

        public TordeniaHeatCodeProvider(SboConnection conn)
        {
            this.Connection = conn;
        }

        public void AddDocumentLinkToHeatCode(string heatCode, string objType, int docEntry, int? lineNum,
            int? superVisor)
        {

            // Nothing is committed unless AddUpdateData returns and Complete runs; if it throws,
            // the scope is left uncompleted.
            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                SboUserObjectMDProvider objectMDProvider = new SboUserObjectMDProvider(this.SboConnection);
                TordeniaLinkPicklistLineHeatCodes newTordeniaLinkPicklistLineHeatCodes = new TordeniaLinkPicklistLineHeatCodes()
                {
                    Code = Guid.NewGuid().ToString(),
                };
                newTordeniaLinkPicklistLineHeatCodes.Name = newTordeniaLinkPicklistLineHeatCodes.Code;
                newTordeniaLinkPicklistLineHeatCodes.PicklistDocEntry = docEntry;
                // Stored as -1 when no line number is given, because the column holds an int.
                newTordeniaLinkPicklistLineHeatCodes.LineNum = lineNum ?? -1;
                newTordeniaLinkPicklistLineHeatCodes.Object = string.IsNullOrEmpty(objType) ? "" : objType;
                newTordeniaLinkPicklistLineHeatCodes.HeatCode = heatCode;
                newTordeniaLinkPicklistLineHeatCodes.SuperVisor = superVisor ?? -1;
                objectMDProvider.AddUpdateData(newTordeniaLinkPicklistLineHeatCodes);
                tran.Complete();
            }
        }
    }
}

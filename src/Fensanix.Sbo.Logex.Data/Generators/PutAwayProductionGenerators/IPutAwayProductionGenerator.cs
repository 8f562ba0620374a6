/*
 * Contract for creating put-away orders from a production receipt, taking the same priority, due
 * date, check and location arguments.
 */
using System;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayProductionGenerators
{
    public interface IPutAwayProductionGenerator
    {
        void GeneratePutAwayOrdersUsingProductionReceipt(int productionReceiptDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation);
        TordeniaDbConnection Connection { set; }
    }
}

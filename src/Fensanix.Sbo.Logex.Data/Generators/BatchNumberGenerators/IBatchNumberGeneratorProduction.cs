/*
 * Contract for producing a batch number for a production order, identified by its document entry.
 * An out flag reports whether the user may change the result, and GetGeneratorParameters adds
 * flags for changes during production and for saving on the order. Connection is set-only, so
 * callers cannot read it back.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators
{
    public interface IBatchNumberGeneratorProduction
    {
        string GenerateBatchNumberForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange);
        
        bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction,out bool saveOnProductionOrder);
        TordeniaDbConnection Connection { set; }
    }
}

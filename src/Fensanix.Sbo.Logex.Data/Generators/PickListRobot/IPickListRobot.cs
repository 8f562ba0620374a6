/*
 * Contract for an automatic pick-list run for one warehouse code and card code, driven by
 * parameters. Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListRobot
{
    public interface IPickListRobot
    {       
        TordeniaDbConnection Connection { set; }
        void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters);
    }
}

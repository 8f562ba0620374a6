/*
 * Contract for logistic units: GenerateNewLogisticUnitSSCC returns a new SSCC result, and
 * PrintLUID works from PrintLUIDParams.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaLogisticUnitIDProvider
    {
        GenerateNewLogisticUnitSSCCResult GenerateNewLogisticUnitSSCC(ConnectionParams connectionParams);

        void PrintLUID(ConnectionParams connectionParams, PrintLUIDParams printLUIDParams);
    }
}

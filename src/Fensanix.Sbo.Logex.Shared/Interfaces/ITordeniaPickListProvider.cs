/*
 * Contract for pick lists: generating a single list or a wave, making a list ready, picking by
 * line or by item code, skipping a line, reading and setting header and line info, and closing.
 * Only the generate and get methods return results; the rest return void.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaPickListProvider
    {
        void ClosePickList(ConnectionParams connectionParams, ClosePickListParams closePickListParams);

        /// <summary>
        /// CloseAllPickLists takes no parameters object, unlike ClosePickList, which names a single
        /// list.
        /// </summary>
        void CloseAllPickLists(ConnectionParams connectionParams);

        GeneratePickListResult GeneratePickList(ConnectionParams connectionParams, GeneratePickListParams generatePickListParams);

        GeneratePickListWaveResult GeneratePickListWave(ConnectionParams connectionParams, GeneratePickListWaveParams generatePickListWaveParams);

        void MakePickListReady(ConnectionParams connectionParams, MakePickListReadyParams makePickListReadyParams);

        void SetPickListHeaderInfo(ConnectionParams connectionParams, SetPickListHeaderInfoParams setPickListHeaderInfoParams);

        void PickByPickListLine(ConnectionParams connectionParams, PickByPickListLineParams pickByPickListLineParams);

        void PickByItemCode(ConnectionParams connectionParams, PickByItemCodeParams pickByItemCodeParams);

        void SkipPickingByPickListLine(ConnectionParams connectionParams, SkipPickingByPickListLineParams skipPickingByPickListLineParams);

        void SetPickListLineInfo(ConnectionParams connectionParams, SetPickListLineInfoParams setPickListLineInfoParams);

        /// <summary>
        /// The get methods pair with SetPickListHeaderInfo and SetPickListLineInfo and return
        /// header and line info as result objects.
        /// </summary>
        GetPickListHeaderInfoResult GetPickListHeaderInfo(ConnectionParams connectionParams, GetPickListHeaderInfoParams getPickListHeaderInfoParams);

        GetPickListLineInfoResult GetPickListLineInfo(ConnectionParams connectionParams, GetPickListLineInfoParams getPickListLineInfoParams);
    }
}

/*
 * Contract for cycle counting warehouse locations, both as a task of its own and during other
 * operations. The three during-other-operation members share the location code and operation type
 * arguments: one asks whether counting is needed, one skips the count with a reason, and one
 * records counted items with a device ID. Further members select locations to count, build a
 * differences view, post those differences and run a robot pass, and Connection is set-only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.CycleCountController
{
    public interface ICycleCountController
    {      
        TordeniaDbConnection Connection { set; }
        
        bool DoesLocationNeedToBeCountedDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, string locationCode,
            TordeniaOtherOperationForCycleCountType otherOperationType);

        void SkipCountDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, string locationCode,
            TordeniaOtherOperationForCycleCountType otherOperationType, ReasonInfo reasonInfo);

        void PerformCountDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate,
            string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string deviceID);

        /// <summary>
        /// Unlike PerformCountDuringOtherOperation, this variant takes no operation type.
        /// </summary>
        void PerformCountDuringCycleCount(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode,
            string deviceID);
               
        /// <summary>
        /// jobName is optional and is null when omitted.
        /// </summary>
        void SelectLocationsToCount(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            CycleCountSelectLocationInfo info,
            string jobName = null);

        /// <summary>
        /// Takes item group numbers and an open-lines flag alongside the warehouse code.
        /// </summary>
        TordeniaCycleCountProcessView GetDifferences(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode,
            IList<int> itemGroups, bool onlyOpenLines);

        /// <summary>
        /// Takes separate account codes for receipts and issues, plus comments and a posting date,
        /// for the items in list.
        /// </summary>
        void ProcessDifferences(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> list,
            string accountCodeReceipt, string accountCodeIssue, string comments,
            string tordeniaWarehouseCode, DateTime postingDate);

        void PerformCycleCountRobot(TordeniaDictionary<string, TordeniaParameterValue> parameters);
    }
}

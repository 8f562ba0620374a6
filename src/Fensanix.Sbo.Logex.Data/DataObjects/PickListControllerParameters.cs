/*
 * Reads pick list controller settings from a dictionary of TordeniaParameterValue keyed by
 * parameter code, keeping a sorted copy of the whole dictionary and turning chosen keys into typed
 * properties. Values are read from the dictionary only in the constructor; the properties stay
 * settable afterwards and do not write back into List.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class PickListControllerParameters
    {
        public bool CanPickFullLUFromBulk { get; set; }
        public bool ForcePickFullPallet { get; set; }
        public bool MustFirstPickFullLUFromBulk { get; set; }
        public bool CanPickBulkQtyFromBulk { get; set; }
        public bool OnlyPickFromItemUnderDock { get; set; }
        public string OrderBy { get; set; }
        public string CustomStockOrderBy { get; set; }
        public bool CopyBatchNumber { get; set; }
        public bool CanPickFromBulkForAdHocPicking { get; set; }
        public Boolean CanPickAlternateStockFromBulk { get; set; }

        /// <summary>
        /// Only the constructor sets it; being a new SortedList built from the input, it is ordered
        /// by key and does not follow later changes to the input dictionary.
        /// </summary>
        public SortedList<String, TordeniaParameterValue> List { get; private set; }
        /// <summary>
        /// Stores reference to stored procedure that is supposed to be used for sorting items.
        /// </summary>
        public String PickItemsOrderBySP { get; set; }

        /// <summary>
        /// The SortedList constructor throws ArgumentNullException when values is null, before any
        /// setting is read.
        /// </summary>
        public PickListControllerParameters(IDictionary<String, TordeniaParameterValue> values)
        {
            List = new SortedList<string, TordeniaParameterValue>(values);

            // Each call passes the dictionary, one key and a fallback; among the bool settings,
            // CanPickFullLUFromBulk, ForcePickFullPallet, MustFirstPickFullLUFromBulk and
            // CanPickAlternateStockFromBulk pass true, the rest false.
            CanPickBulkQtyFromBulk = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-CABQ", false);
            CanPickFullLUFromBulk = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-CABU", true);
            ForcePickFullPallet = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-FPFL", true);
            MustFirstPickFullLUFromBulk = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-BULK", true);
            OnlyPickFromItemUnderDock = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-OIUD", false);
            // OrderBy and CustomStockOrderBy stay plain strings, so nothing here ties them to a
            // fixed set of values.
            OrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(values, @"PC-PIOB", "FullLocationNoPick");
            CustomStockOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(values, @"PC-SOB", "*DEFAULT*");
            CopyBatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PLC-CBAT", false);
            CanPickFromBulkForAdHocPicking = TordeniaParameterValueProvider.GetParameterValue<bool>(values, "PC_PBAH", false);
            PickItemsOrderBySP = TordeniaParameterValueProvider.GetParameterValue<String>(values, @"PC-PIOBS", "TORDENIA_SP_PickItemsOrderByLineNum");
            CanPickAlternateStockFromBulk = TordeniaParameterValueProvider.GetParameterValue<bool>(values, @"PC-AASPB", true);
        }
    }
}

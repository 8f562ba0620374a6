/*
 * Holds one production order line in public fields, defaulting to LineNum -1, empty ItemCode, zero
 * quantities and the DueDateAndShelfLife best-before option.
 */
using System;

using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class BeasProductionOrderLineInfo
    {
        public int LineNum = -1;
        public String ItemCode = String.Empty;
        public TordeniaPickProdBestBeforeDateOption BestBeforeDateOption = TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife;
        public double PlannedQuantity = 0;
        public double QuantityAtInput = 0;
    }
}

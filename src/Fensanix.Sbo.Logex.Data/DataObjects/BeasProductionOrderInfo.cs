/*
 * Plain field container for one production order: its customer, production line and warehouse
 * codes, doc entry, int-keyed line infos, and optional due date and shelf life. Both index fields
 * start at -1 and every string starts empty.
 */
using System;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class BeasProductionOrderInfo
    {
        public int WorkOrderPosition = -1;
        public string ProdItemCode = string.Empty;
        public string CardCode = string.Empty;
        public string CustomerCountry = string.Empty;
        public string ProductionLineCode = string.Empty;
        public string TordeniaWarehouseCode = string.Empty;
        public int ProductionOrderDocEntry;
        public int SelectedProductionOrderLineNum = -1;
        public TordeniaDictionary<int, BeasProductionOrderLineInfo> Lines = new TordeniaDictionary<int, BeasProductionOrderLineInfo>();
        public DateTime? DueDate;
        public double? ShelfLifeInDays;
    }
}

/*
 * Names the TORDENIA_CYCLE_COUNT_PROCESS view and its columns as NAME constants under Columns. The
 * columns span the counted stock line (item, batch, LUID, SSCC, location, quality status), current
 * stock against counted inventory, cost and new price figures, and the cycle count log header and
 * line. A mismatch between these strings and the view's columns shows up only at run time, so
 * callers should use the constants rather than literals.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaCycleCountProcessViewDefinition
    {
        public const string NAME = "TORDENIA_CYCLE_COUNT_PROCESS";

        public static class Columns
        {
            /// <summary>
            /// AbsoluteDifference is a separate column from StockDifference and
            /// StockDifferenceUom2. The constants say nothing about how the view derives any of
            /// them.
            /// </summary>
            public static class AbsoluteDifference
            {
                public const string NAME = "AbsoluteDifference";
            }

            /// <summary>
            /// As in the add sales delivery note view, batches appear as BatchNumber1 and
            /// BatchNumber2.
            /// </summary>
            public static class BatchNumber1
            {
                public const string NAME = "BatchNumber1";
            }

            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class CodeBars
            {
                public const string NAME = "CodeBars";
            }

            /// <summary>
            /// CurrentStock, CurrentStockUom2 and InventoryQuantity are three separate quantity
            /// columns. InventoryQuantity has no Uom2 variant here.
            /// </summary>
            public static class CurrentStock
            {
                public const string NAME = "CurrentStock";
            }

            public static class CurrentStockUom2
            {
                public const string NAME = "CurrentStockUom2";
            }

            public static class InventoryQuantity
            {
                public const string NAME = "InventoryQuantity";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// Cost comes in three columns, ItemCost, TotalItemCost and TotalItemCostByItem. They
            /// sit alongside the price columns NewPrice, NewPriceByWeight, PriceByWeight and
            /// TotalNewPrice.
            /// </summary>
            public static class ItemCost
            {
                public const string NAME = "ItemCost";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
            }

            /// <summary>
            /// JobName shares its name with the job name handled by the cycle count log provider's
            /// GetJobName, which takes a user name and a job name.
            /// </summary>
            public static class JobName
            {
                public const string NAME = "JobName";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            /// <summary>
            /// LineStatus and LogLineStatus are distinct columns. LogLineStatus goes with
            /// LogHeaderDocEntry and LogLineKey, which by name refer to the cycle count log header
            /// and line.
            /// </summary>
            public static class LineStatus
            {
                public const string NAME = "LineStatus";
            }

            public static class LogHeaderDocEntry
            {
                public const string NAME = "LogHeaderDocEntry";
            }

            public static class LogLineKey
            {
                public const string NAME = "LogLineKey";
            }

            public static class LogLineStatus
            {
                public const string NAME = "LogLineStatus";
            }

            public static class NewPrice
            {
                public const string NAME = "NewPrice";
            }

            public static class NewPriceByWeight
            {
                public const string NAME = "NewPriceByWeight";
            }

            /// <summary>
            /// ParentCountKey and RegistrationKey are further key columns beside
            /// ItemTransactionalInfoKey.
            /// </summary>
            public static class ParentCountKey
            {
                public const string NAME = "ParentCountKey";
            }

            public static class PriceByWeight
            {
                public const string NAME = "PriceByWeight";
            }

            public static class QualityStatus
            {
                public const string NAME = "QualityStatus";
            }

            public static class RegistrationKey
            {
                public const string NAME = "RegistrationKey";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            public static class StockDifference
            {
                public const string NAME = "StockDifference";
            }

            public static class StockDifferenceUom2
            {
                public const string NAME = "StockDifferenceUom2";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class TotalItemCost
            {
                public const string NAME = "TotalItemCost";
            }

            public static class TotalItemCostByItem
            {
                public const string NAME = "TotalItemCostByItem";
            }

            public static class TotalNewPrice
            {
                public const string NAME = "TotalNewPrice";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }

            public static class Uom2
            {
                public const string NAME = "Uom2";
            }

            /// <summary>
            /// WithTask has the same name as the withTask flag the cycle count log provider
            /// receives when adding logs for locations.
            /// </summary>
            public static class WithTask
            {
                public const string NAME = "WithTask";
            }
        }
    }
}

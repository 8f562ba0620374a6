/*
 * Declares how the stock allocation screen chooses its data source for a grouping option. Order-by
 * text, a view name and a localization key are each returned as a string, given the parameter
 * dictionary and a StockAllocationScreenGroupingOptions value. Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController
{
    public interface IStockAllocationScreenController
    {
        TordeniaDbConnection Connection { set; }
        string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption);
        string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption);
        string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption);
    }

    /// <summary>
    /// Values 0 and 1 are explicit, so integers stored or passed for a grouping map to SalesOrder
    /// and Customer.
    /// </summary>
    public enum StockAllocationScreenGroupingOptions
    {
        SalesOrder = 0,
        Customer = 1
    }
}

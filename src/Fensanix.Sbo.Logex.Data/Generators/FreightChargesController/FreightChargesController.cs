using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.FreightChargesController
{
  /// <summary>
  /// Controller of freight charges custom coded extension. Freight charges script is in Sales Orders / Freight Charges screen
  /// and at the same time in Deliveries / Fright Charges screen.
  /// </summary>
  [Serializable]
  [GenerateExtension(IDs.ExtCode, ConfigParams = new[] { IDs.ExtParamViewName, IDs.ExtParamDocumentPriceReference })]
  public class FreightChargesController : SboProvider, IFreightChargesController
  {
    /// <summary>
    /// The log
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public static class Grouping
    {
      public const string General = "General";
    }
    public static class IDs
    {
      public const string ExtCode = "FGCONTR";
      public const string ExtParamViewName = "FGCONTR.FC-VN";
      public const string ExtParamDocumentPriceReference = "FGCONTR.FC-DPR";
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public FreightChargesController()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="conn">The connection</param>
    public FreightChargesController(TordeniaDbConnection conn)
    {
      Connection = conn;
    }

    /// <summary>
    /// Returns freight charges calculated for the document defined by the params
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="cardCode">Customer code</param>
    /// <param name="shippingType">Shipping type</param>
    /// <param name="countryCode">Country code</param>
    /// <param name="documentPrice">Price of the document (used as reference price for calculation of charge percentages)</param>
    /// <returns></returns>
    public Collection<FreightChargesInfo> GetFreightCharges(TordeniaDictionary<string, TordeniaParameterValue> parameters, string cardCode, int shippingType, string countryCode, double documentPrice)
    {
      Collection<FreightChargesInfo> ret = new Collection<FreightChargesInfo>();

      // When the view is not configured, the default freight charges view is used.
      string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "FC-VN", "TORDENIA_FREIGHT_CHARGES");

      string query = SboCommands.GetFreightCharges(viewName, cardCode, shippingType, countryCode, documentPrice, Connection.DbCultureInfo);

      // -1 is the starting value, so the first row is always taken. Rows for one freight code must
      // be adjacent, because only the code of the previous row is remembered.
      int freightCode = -1;
      using (ISboRecordset rsFreightCharges = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
      {
        while (!rsFreightCharges.EoF)
        {
          var newFreightCode = rsFreightCharges.GetTypedValue<int>("FreightCode");

          // check if this charge wasn't already computed (or is 0), because if there is tax relevant, there will be 2 rows for this charge (without tax and with tax)
          if (newFreightCode != freightCode)
          {
            freightCode = newFreightCode;

            // A zero or negative cost still marks the code as seen, so its second row is skipped
            // and the charge is not returned.
            if (rsFreightCharges.GetTypedValue<double>("FreightCost") > 0)
            {
              FreightChargesInfo info = new FreightChargesInfo();
              info.FreightCode = freightCode;
              info.FreightCost = rsFreightCharges.GetTypedValue<double>("FreightCost");
              info.TaxCode = rsFreightCharges.GetTypedValue<string>("TaxCode");

              ret.Add(info);
            }
          }

          rsFreightCharges.MoveNext();
        } 
      }

      return ret;
    }
  }
}

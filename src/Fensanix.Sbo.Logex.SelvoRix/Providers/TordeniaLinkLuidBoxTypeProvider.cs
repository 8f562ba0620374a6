/*
 * Provider for TordeniaLinkLuidBoxType rows. It adds no logic to the generic internal-key
 * provider, only a constructor that stores a connection and a GetNewBO override that returns the
 * base result.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.SelvoRix.BusinessObjects;

namespace Fensanix.Sbo.Logex.SelvoRix.Providers
{
  /// <summary>
  /// Provider for TordeniaLinkLuidBoxType rows on an internal-key table.
  /// </summary>
  public class TordeniaLinkLuidBoxTypeProvider : TordeniaDataInternalKeyProvider<TordeniaLinkLuidBoxType>
  {
    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public TordeniaLinkLuidBoxTypeProvider()
      : base()
    {
    }

    /// <summary>
    /// The parameterless constructor runs first, so Connection is assigned only after base
    /// construction has finished.
    /// </summary>
    public TordeniaLinkLuidBoxTypeProvider(TordeniaDbConnection conn)
      : this()
    {
      this.Connection = conn;
    }

    public override Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.TordeniaLinkLuidBoxType GetNewBO()
    {
      return base.GetNewBO();
    }
  }
}

/*
 * Serves serial number pool records through the inherited user table master data provider. The
 * class itself adds only a logger and two constructors.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using JetBrains.Annotations;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   /// <summary>
   /// Master data provider for serial number pools held in a user table.
   /// </summary>
   public class TordeniaSerialNumberPoolProvider : TordeniaUserTableMasterDataProvider<TordeniaSerialNumberPool>
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Creates the provider with Connection left unset.
      /// </summary>
      public TordeniaSerialNumberPoolProvider()
      {
      }

      /// <summary>
      /// Takes the module's own connection type and stores it as the provider's Connection.
      /// </summary>
      public TordeniaSerialNumberPoolProvider(
         TordeniaDbConnection conn)
      {
         Connection = conn;
      }
   }
}

/*
 * Provider for weight detail records that adds nothing of its own; all behaviour comes from
 * TordeniaDataInternalKeyProvider.
 */
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;


using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Shared;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaWeightDetailProvider : TordeniaDataInternalKeyProvider<TordeniaWeightDetail>
   {
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public TordeniaWeightDetailProvider()
      {
      }

      /// <summary>
      /// Use this constructor, or set Connection after the parameterless one, before calling
      /// inherited members that need a connection.
      /// </summary>
      public TordeniaWeightDetailProvider(TordeniaDbConnection conn)
      {
         this.Connection = conn;
      }
   }
}

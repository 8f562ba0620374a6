/*
 * Binds the generic sales return request provider to this module's request and line types. The
 * class itself adds only a logger and two constructors, so any loading and saving it does is
 * inherited.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using JetBrains.Annotations;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   /// <summary>
   /// Sales return request provider bound to this module's document and line types.
   /// </summary>
   public class TordeniaSalesReturnRequestProvider :
      SboSalesReturnRequestProvider
         <
            TordeniaSalesReturnRequest,
            TordeniaSalesReturnRequestLine
         >
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Creates the provider with Connection left unset.
      /// </summary>
      public TordeniaSalesReturnRequestProvider()
      {
      }

      /// <summary>
      /// Accepts any SboConnection, not only the module's own connection type used by sibling
      /// providers.
      /// </summary>
      public TordeniaSalesReturnRequestProvider(SboConnection conn)
      {
         Connection = conn;
      }
   }
}

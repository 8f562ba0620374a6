/*
 * Builds the controller that creates deliveries. The controller's type name comes from the
 * extension linked to the "CDCCTRL" property. That name is stored in a static field shared by
 * every provider instance. On each call the name is resolved and a new controller is created with
 * this provider's connection attached. Parameters for the same "CDCCTRL" code are read separately
 * through GetParametersCreateDeliveryController.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Fensanix.Foundation;
using JetBrains.Annotations;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider : SboProvider
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      /// <summary>
      /// Shared across all instances and connections. It stays null until a lookup finds an
      /// extension, so if no extension exists the property and extension are queried again on the
      /// next call.
      /// </summary>
      private static string s_createDeliveryControllerTypeName = null;

      public TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider(
      [NotNull] TordeniaDbConnection conn)
      {
         Connection = conn;
      }

      protected override void ValidateConnectionType()
      {
         base.ValidateConnectionType();
         // On top of the base checks, Connection must be an SboConnection.
         Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
      }


      public ICreateSAPDeliveryFromTORDENIADeliveryController GetCreateDeliveryController()
      {
         // check if type has been determined
         if (s_createDeliveryControllerTypeName == null)
         {
            // determine in a thread-safe way
            lock (this)
            {
               // Checked again inside the lock because another thread may have stored the name
               // while this one waited. Once a name is found, the database lookup does not run
               // again.
               if (s_createDeliveryControllerTypeName == null)
               {
                  TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);
                  TordeniaProperty tordeniaProperty = propertyProvider.GetBO("CDCCTRL");

                  TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(Connection);
                  // The property's ExtensionCode selects the extension row, and that row's Type
                  // holds the controller's type name. The extension is disposed once the name has
                  // been copied out.
                  using (TordeniaExtension tordeniaExtension = extensionProvider.GetBO(tordeniaProperty.ExtensionCode))
                  {
                     if (tordeniaExtension != null)
                     {
                        s_createDeliveryControllerTypeName = tordeniaExtension.Type;
                     }
                  }
               }
            }
         }

         // Resolve type
         Type covControllerType = TypeResolver.GetType(s_createDeliveryControllerTypeName, false);

         // An unresolvable or null type name is only logged, and the method then returns null, so
         // callers must check the result.
         if (covControllerType == null)
         {
            s_log.ErrorFormat("DeliveryController - The DeliveryController of type '{0}' can NOT be found.", s_createDeliveryControllerTypeName);
         }
         else
         {
            // Create the instance
            ICreateSAPDeliveryFromTORDENIADeliveryController deliveryController = Activator.CreateInstance(covControllerType) as ICreateSAPDeliveryFromTORDENIADeliveryController;

            // Set Pmxdbconnection
            deliveryController.Connection = Connection;

            // A new controller is created on every call; only the type name is cached.
            return deliveryController;
         }

         return null;
      }

      public TordeniaDictionary<string, TordeniaParameterValue> GetParametersCreateDeliveryController()
      {
         // Read fresh on every call; unlike the controller type name, nothing is cached here.
         return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("CDCCTRL", true);
      }
   }
}

/*
 * Creates the packing controller configured for the system. The controller's type name comes from
 * the extension named by the "PCTRL" property and is cached in a static field shared by every
 * provider instance. The type is resolved and instantiated on each request, with this provider's
 * connection attached. Parameters for "PCTRL" are loaded on every request and returned through the
 * out overload.
 */
using System;
using System.Reflection;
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
using Fensanix.Sbo.Logex.Data.Generators.PackingController;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaPackingProvider : SboProvider
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      /// <summary>
      /// Stays null until an extension is found, so if none exists the property and extension are
      /// queried again on later calls.
      /// </summary>
      private static string s_packingControllerTypeName = null;

      public TordeniaPackingProvider()
      {
      }

      public TordeniaPackingProvider(
         TordeniaDbConnection conn)
      {
         Connection = conn;
      }

      public IPackingController GetPackingController()
      {
         TordeniaDictionary<string, TordeniaParameterValue> paramDict;
         // The parameters are discarded here, but they are still read from the database.
         return GetPackingController(out paramDict);
      }

      private string GetPackingControllerTypeName()
      {
         string typeName = null;

         TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);
         TordeniaProperty tordeniaProperty = propertyProvider.GetBO("PCTRL");

         TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(Connection);
         // The property's ExtensionCode selects the extension. If no extension matches, the method
         // returns null.
         using (TordeniaExtension tordeniaExtension = extensionProvider.GetBO(tordeniaProperty.ExtensionCode))
         {
            if (tordeniaExtension != null)
            {
               typeName = tordeniaExtension.Type;
            }
         }

         return typeName;
      }

      public IPackingController GetPackingController(out TordeniaDictionary<string, TordeniaParameterValue> parameters)
      {
         // Parameters are loaded before the controller is resolved, so the out value is set even
         // when the method returns null.
         parameters = GetParametersPackingController();

         // check if type has been determined
         if (s_packingControllerTypeName == null)
         {
            // determine in a thread-safe way
            lock (this)
            {
               // Checked again inside the lock so that concurrent first calls do not both query
               // the database.
               if (s_packingControllerTypeName == null)
               {
                  s_packingControllerTypeName = GetPackingControllerTypeName();
               }
            }
         }

         // Resolve type
         Type packingControllerType = TypeResolver.GetType(s_packingControllerTypeName, false);

         // A missing type is only logged, and the caller receives null.
         if (packingControllerType == null)
         {
            s_log.ErrorFormat("PackingController - The PackingController of type '{0}' can NOT be found.", s_packingControllerTypeName);
         }
         else
         {
            // Create the instance
            IPackingController packingController = Activator.CreateInstance(packingControllerType) as IPackingController;

            // Set Pmxdbconnection
            packingController.Connection = Connection;

            // A new controller is created on every call, bound to this provider's Connection.
            return packingController;
         }

         return null;
      }

      public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPackingController()
      {
         // Passes one more true flag than the delivery controller's parameter lookup. What that
         // flag does is decided inside TordeniaParameterValueProvider.
         return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("PCTRL", true, true);
      }
   }
}

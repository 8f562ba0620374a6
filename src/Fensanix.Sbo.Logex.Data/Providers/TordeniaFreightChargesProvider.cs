/*
 * Finds a freight charges controller type through a stored property and extension record, creates
 * an instance of it for each call, and hands it the FCCTRL parameter values to compute freight
 * charges. The resolved type is cached in a static field shared by every provider instance. If
 * resolution fails, the field stays null and the next call repeats the lookups. GetFreightCharges
 * needs both a controller and a parameter set, and it returns null when either one is missing.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.FreightChargesController;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaFreightChargesProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only after TypeResolver returns a type, and never cleared afterwards.
        /// </summary>
        private static Type s_freightChargesControllerType;

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaFreightChargesProvider()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn">Connection parameter</param>
        public TordeniaFreightChargesProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets the freight charges controller.
        /// </summary>
        public IFreightChargesController GetFreightChargesController()
        {
            if (s_freightChargesControllerType == null)
            {
                lock (this)
                {
                    // This check is repeated inside the lock so that a caller who waited on the
                    // lock does not repeat the database lookups after the type has been cached.
                    if (s_freightChargesControllerType == null)
                    {
                        TordeniaProperty property = new TordeniaPropertyProvider(Connection).GetBO(@"FCCTRL");

                        // A missing FCCTRL property produces a null extension, which leads to the
                        // error branch below. A found extension is disposed when the block ends.
                        using (TordeniaExtension extension = property == null ? null : new TordeniaExtensionProvider(Connection).GetBO(property.ExtensionCode))
                        {
                            if (extension == null)
                            {
                                s_log.ErrorFormat("Controller - No freight charges controller is set.");
                            }
                            else
                            {
                                string controllerType = extension.Type;
                                s_freightChargesControllerType = TypeResolver.GetType(controllerType, false);

                                // A null result leaves the cache empty, so the next call runs both
                                // lookups again.
                                if (s_freightChargesControllerType == null)
                                {
                                    s_log.ErrorFormat("Freight charges controller - The freight charges controller of type '{0}' can NOT be found.", controllerType);
                                }
                            }
                        }
                    }
                }
            }

            if (s_freightChargesControllerType != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor. If the type
                // does not implement IFreightChargesController, the cast throws
                // InvalidCastException. Each call creates a fresh controller that is bound to this
                // provider's Connection.
                IFreightChargesController controller = (IFreightChargesController)Activator.CreateInstance(s_freightChargesControllerType);
                controller.Connection = Connection;
                return controller;
            }

            return null;
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersFreightChargesController()
        {
            // These are read from the same FCCTRL code that names the controller, so the
            // controller choice and its settings are stored together.
            return new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary(@"FCCTRL", true, true, true, true);
        }

        public Collection<FreightChargesInfo> GetFreightCharges(string cardCode, int shippingType, string countryCode, double documentPrice)
        {
            IFreightChargesController freightChargesController = GetFreightChargesController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersFreightChargesController();

            // Returns null rather than throwing when no controller resolves or no parameter set is
            // returned.
            if (freightChargesController != null && parameters != null)
            {
                return freightChargesController.GetFreightCharges(parameters, cardCode, shippingType, countryCode, documentPrice);
            }

            return null;
        }

        public string GetDocumentPriceReference()
        {
            // Fetches the FCCTRL parameter set again and reads FC-DPR from it.
            return TordeniaParameterValueProvider.GetParameterValue<string>(GetParametersFreightChargesController(),
                                                                       "FC-DPR", "DocumentTotal");
        }
    }
}

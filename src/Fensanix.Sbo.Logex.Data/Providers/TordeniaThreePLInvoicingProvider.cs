using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using System.Linq;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.ThreePLInvoicingController;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Business provider for three PL Invoicing master data
    /// </summary>
    public class TordeniaThreePLInvoicingProvider : TordeniaUserTableMasterDataProvider<TordeniaThreePLInvoicingConfig>
    {
        #region Private fields

        /// <summary>
        /// Resolved once per process and then reused by all instances; changing the configured
        /// extension needs a restart to take effect.
        /// </summary>
        private static Type s_threePLInvoicingControllerType;

        #endregion Private fields

        #region Public methods
        #region R-TORS

        /// <summary>
        ///     Initializes a new instance of the TordeniaThreePLInvoicingProvider class.
        /// </summary>
        public TordeniaThreePLInvoicingProvider()
            : base()
        {
            //Empty r-tor to avoid CRAP
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaThreePLInvoicingProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Gets all Three PL Invoicing master data items on from the database
        /// </summary>
        /// <returns>A collection of available Three PL Invoicing items</returns>
        public Collection<TordeniaThreePLInvoicingConfig> GetAllThreePLInvoicingItems()
        {
            Collection<TordeniaThreePLInvoicingConfig> lst = new Collection<TordeniaThreePLInvoicingConfig>();
            base.GetBOsByWhereClause(s_log, null, null, false, lst);

            return lst;
        }

        /// <summary>
        /// Gets an instance of the set 3PL generator
        /// </summary>
        /// <returns></returns>
        public IThreePLInvoicingController GetThreePLInvoicingController()
        {
            // Double-checked so the property and extension lookups normally run only once. The
            // lock is on the instance, so two different provider instances do not exclude each
            // other.
            if (s_threePLInvoicingControllerType == null)
            {
                lock (this)
                {
                    if (s_threePLInvoicingControllerType == null)
                    {
                        TordeniaPropertyProvider tordeniaPropertyProvider = new TordeniaPropertyProvider(Connection);
                        // Reads the extension code from the 3PLCTRL property.
                        TordeniaProperty threePLInvoicingCntrlPropValue = tordeniaPropertyProvider.GetBO("3PLCTRL");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(Connection);

                        using (TordeniaExtension extThreePLInvoicingController = extProvider.GetBO(threePLInvoicingCntrlPropValue.ExtensionCode))
                        {
                            if (extThreePLInvoicingController != null)
                            {
                                string typeName = extThreePLInvoicingController.Type;

                                // If the type cannot be resolved the field stays null, so the
                                // lookup is retried on the next call.
                                s_threePLInvoicingControllerType = TypeResolver.GetType(typeName, false);

                                if (s_threePLInvoicingControllerType == null)
                                {
                                    s_log.ErrorFormat(
                                        "3PL Invoicing controller - The 3PL invoicing controller of type '{0}' can NOT be found.",
                                        typeName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("3PL Invoicing controller - No 3PL invoicing controller is set.");
                            }
                        }
                    }
                }
            }

            if (s_threePLInvoicingControllerType != null)
            {
                // A new controller is created on every call and bound to this provider's
                // connection; the type needs a public parameterless constructor and must implement
                // IThreePLInvoicingController.
                IThreePLInvoicingController threePLInvoicingController = (IThreePLInvoicingController)Activator.CreateInstance(s_threePLInvoicingControllerType);

                threePLInvoicingController.Connection = Connection;

                return threePLInvoicingController;
            }

            // Null means no controller is configured or its type could not be found; the reason
            // was already logged above.
            return null;
        }

        /// <summary>
        /// Gets query to fetch customer codes which have deliveries and are required to be 3PL invoiced
        /// </summary>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>Query</returns>
        public string GetCustomersRequiring3PLInvoicingQuery(DateTime fromDate, DateTime toDate)
        {
            // Only builds the query text; nothing is executed here.
            return SboCommands.GetQueryCustomersRequiring3PLInvoicing(fromDate, toDate,
                                                                      Connection.DbCultureInfo);
        }

        /// <summary>
        /// Gets all 3PL invoicing parameter values
        /// </summary>
        /// <returns>A dictionary containing parameter values and their keys</returns>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersThreePLInvoicingController()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(this.Connection);

            // Parameters are read under the same 3PLCTRL code used for the controller property.
            return provider.GetParameterValuesAsDictionary("3PLCTRL",
                                                           true,
                                                           true, true, true);
        }

        /// <summary>
        /// Gets invoices to be generated
        /// </summary>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <param name="customerCodes">Customer codes</param>
        /// <returns>List of 3PL invoices to generate</returns>
        public IList<ThreePLInvoice> GetInvoicesToGenerate(DateTime fromDate, DateTime toDate, Collection<string> customerCodes)
        {
            // Calls the controller directly, so a null result from GetThreePLInvoicingController
            // surfaces here as a NullReferenceException.
            return GetThreePLInvoicingController().GetInvoicesToGenerate(fromDate, toDate, customerCodes);
        }
        #endregion Public methods

        #region Private fields

        /// <summary>
        /// Local logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}

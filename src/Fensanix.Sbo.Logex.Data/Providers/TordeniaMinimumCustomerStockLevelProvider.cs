/*
 * Reads minimum customer stock level records and runs a controller whose type is configured in the
 * database rather than fixed in code. The controller type is looked up once through the property
 * "MCSLCTRL" and its linked extension. It is then cached in a static field that every provider
 * instance shares. Each request still creates a fresh controller bound to this provider's
 * connection. PerformMinimumCustomerStockLevelRobot pairs that controller with the parameter
 * values stored under the same code. Connection must be set, either through the constructor or the
 * property, before any member is called.
 */
using System;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.MinimumCustomerStockLevelController;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaMinimumCustomerStockLevelProvider : TordeniaDataInternalKeyProvider<TordeniaMinimumCustomerStockLevel>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared by all instances and stays null until a lookup resolves a type, so a missing or
        /// unknown controller is looked up again on the next call instead of being cached as a
        /// failure.
        /// </summary>
        private static Type s_minimumCustomerStockLevelControllerType = null;

        #region ctor

        public TordeniaMinimumCustomerStockLevelProvider() : base() { }

        public TordeniaMinimumCustomerStockLevelProvider(TordeniaDbConnection conn) : base()
        {
            Connection = conn;
        }

        #endregion

        #region Commands

        /*************************  SQL commands *************************/

        public string GetQueryGetMinimumStockLevelForItem(string itemCode)
        {
            // Only builds the query text for the connection's DbTool; nothing is executed here.
            return SboCommands.GetQueryGetMinimumStockLevelForItem(itemCode, Connection.DbTool);
        }

        public IMinimumCustomerStockLevelController GetMinimumCustomerStockLevelController()
        {
            // Double-checked test: the outer check skips locking once a type is cached, and the
            // inner check stops a waiting caller from repeating a lookup another caller just
            // finished.
            if (s_minimumCustomerStockLevelControllerType == null)
            {
                lock (this)
                {
                    if (s_minimumCustomerStockLevelControllerType == null)
                    {
                        // Lookup chain: property MCSLCTRL gives an ExtensionCode, that extension
                        // record gives a type name string, and TypeResolver turns the name into a
                        // Type.
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);

                        TordeniaProperty propMinimumCustomerStockLevelController = propertyProvider.GetBO("MCSLCTRL");
                        using (TordeniaExtension extensionMinimumCustomerStockLevelController = new TordeniaExtensionProvider(Connection).GetBO(propMinimumCustomerStockLevelController.ExtensionCode))
                        {
                            if (extensionMinimumCustomerStockLevelController != null)
                            {
                                string minimumCustomerStockLevelControllerType = extensionMinimumCustomerStockLevelController.Type;
                                s_minimumCustomerStockLevelControllerType = TypeResolver.GetType(minimumCustomerStockLevelControllerType, false);

                                // The field stays null here, so the error is logged and the next
                                // call retries the lookup.
                                if (s_minimumCustomerStockLevelControllerType == null)
                                {
                                    s_log.ErrorFormat("Minimum Customer Stock Level Controller - The type '{0}' can NOT be found.", minimumCustomerStockLevelControllerType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Minimum Customer Stock Level Controller - No controller is set.");
                            }
                        }
                    }
                }
            }

            if (s_minimumCustomerStockLevelControllerType != null)
            {
                // A new instance is created on every call, so the configured type must implement
                // the interface and have a public parameterless constructor, or this line throws.
                IMinimumCustomerStockLevelController controller = (IMinimumCustomerStockLevelController)Activator.CreateInstance(s_minimumCustomerStockLevelControllerType);
                controller.Connection = Connection;

                return controller;
            }

            // Null means no controller is configured or its type could not be resolved; callers
            // must check for it.
            return null;
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersMinimumCustomerStockLevelController()
        {
            TordeniaParameterValueProvider pvProvider = new TordeniaParameterValueProvider(Connection);
            // Uses the same MCSLCTRL code as the controller lookup, so the controller receives the
            // parameter values configured alongside it.
            return pvProvider.GetParameterValuesAsDictionary("MCSLCTRL", true, true, true, true);
        }

        public void PerformMinimumCustomerStockLevelRobot()
        {
            IMinimumCustomerStockLevelController controller = GetMinimumCustomerStockLevelController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersMinimumCustomerStockLevelController();

            // If either part is missing the run is silently skipped; a missing controller has
            // already been logged during the lookup.
            if (controller != null && parameters != null)
            {
                controller.PerformMinimumCustomerStockLevelController(parameters);
            }
        }

        public Collection<TordeniaMinimumCustomerStockLevel> GetAllMinimumCustomerStockLevels()
        {
            Collection<TordeniaMinimumCustomerStockLevel> ret = new Collection<TordeniaMinimumCustomerStockLevel>();
            // Results are written into ret by the base method rather than returned, and no where
            // clause is passed.
            GetBOsByWhereClause(typeof(TordeniaMinimumCustomerStockLevel), null, null, false, ret);

            return ret;
        }

        public void RemoveItemQualityLevelLockingsBeforeMinimumStockReserve()
        {
            DbQueryBuilder queryRemovingLockingsBeforeReserve = SboCommands.RemoveItemQualityLevelLockingsBeforeMinimumStockReserve(Connection.DbCultureInfo, Connection.DbTool);

            SboRecordsetHelper.RunQueryNoReturn(s_log, queryRemovingLockingsBeforeReserve, Connection);
        }

        #endregion
    }
}

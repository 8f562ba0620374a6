using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for zone types, with a delete check that protects items and zones that still use a
    /// type.
    /// </summary>
    public class TordeniaZoneTypeProvider : TordeniaUserTableMasterDataProvider<TordeniaZoneType>
    {
        #region Logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Class Embedded Components
        #endregion

        #region Constructors

        public TordeniaZoneTypeProvider()
        {
        }

        public TordeniaZoneTypeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns list of localized zone types from TORDENIA_OZTY where localization happens in TORDENIA_OTLZ.
        /// </summary>
        /// <returns>List of localized zone types</returns>
        public TordeniaGetAllZoneTypesView GetLocalizedZoneTypes(CultureInfo cultureInfo)
        {
            // The culture is only logged; the query built below does not take it as an argument.
            s_log.DebugFormat("Getting all localized zone types for culture {0}", new object[]{cultureInfo});

            var cmd = new TordeniaCommandProviderInternal(Connection);
            var command = SboCommands.GetQueryGetAllZoneTypesLocalized();
            return cmd.RunQuery<TordeniaGetAllZoneTypesView>(command);
        }

        /// <summary>
        /// Returns list of all the zone types
        /// </summary>
        /// <returns>The list of all the zone types</returns>
        public Collection<TordeniaZoneType> GetAllZoneTypes()
        {
            var result = new Collection<TordeniaZoneType>();
            // Passing no filter loads every zone type.
            GetBOsByWhereClause(s_log, null, null, false, result);
            return result;
        }

        /// <summary>
        /// Checks if given object can be deleted
        /// </summary>
        /// <param name="bo">BO to be deleted</param>
        /// <returns>Collection of FensanixError messages if the zone type cannot be deleted</returns>
        public override Collection<FensanixError> IsDeleteBOValid(TordeniaZoneType bo)
        {
            // The base checks are kept and the usage errors are added to them, so a single call
            // reports every reason the delete is blocked.
            var retCol = base.IsDeleteBOValid(bo);
            var prov = new TordeniaItemZoneTypeProvider(Connection);
            var items = prov.GetItemsForZoneType(bo.Code);
            if (items != null && items.Count > 0)
            {
                // A type assigned to any item cannot be deleted.
                retCol.Add(FensanixErrors.CannotDeleteZoneTypeThatIsUsedByItem(s_log, bo.Code));
            }

            var zoneProv = new TordeniaOseZoneProvider(Connection);
            // Zones are checked even when items already block the delete, so that both errors are
            // reported.
            var zones = zoneProv.GetZonesForZoneType(bo.Code);
            if (zones != null && zones.Count > 0)
            {
                // A type referenced by any zone cannot be deleted.
                retCol.Add(FensanixErrors.CannotDeleteZoneTypeThatIsUsedByZone(s_log, bo.Code));
            }
            return retCol;
        }
        #endregion
    }
}

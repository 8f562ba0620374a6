/*
 * Loads and validates route templates, master data whose lines are stops. The read methods build
 * SQL text through SboCommands, using the connection's database tool or culture, and run it
 * through an internal command provider that returns view objects. SearchBO instead resolves a
 * single code and then loads the full template. CheckBO extends the base validation with four
 * checks that append errors to a shared collection instead of throwing, so all failures are
 * gathered in one pass. They cover duplicate partner and address pairs, ship-to codes unknown for
 * the partner, a standard dock that is not an active picking destination, and a dock not flagged
 * as a loading dock.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System.Collections.Generic;

    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.ViewObjects;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.ViewObjects;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

    public class TordeniaRouteTemplateProvider : TordeniaUserTableMasterDataProvider<TordeniaRouteTemplate>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaRouteTemplateProvider()
            : base()
        {
        }

        /// <summary>
        /// The query and validation methods all read this.Connection, so it must be set before any
        /// of them are called.
        /// </summary>
        public TordeniaRouteTemplateProvider(TordeniaDbConnection conn)
            : this()
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Delegates to the generic master data line creation, typed as a route template stop.
        /// </summary>
        public TordeniaRouteTemplateLine GetNewStop(TordeniaRouteTemplate template)
        {
            return this.GetNewMasterDataLine<TordeniaRouteTemplateLine>(template);
        }

        /// <summary>
        /// The template code and the connection's DbTool go into the generated query; the result is
        /// returned as a view.
        /// </summary>
        public TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressView GetAllRouteTemplateStopsWithCardNameAndAddress(string routeTemplateCode)
        {
            s_log.DebugFormat("Getting all route template stops with card name and address for template code '{0}'.", routeTemplateCode);
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(this.Connection);
            string query = SboCommands.GetQueryGetAllRouteTemplateStopsWithCardNameAndAddress(routeTemplateCode, this.Connection.DbTool);
            return commandProvider.RunQuery<TordeniaGetAllRouteTemplateStopsWithCardNameAndAddressView>(query);
        }

        public TordeniaGetAllRouteTemplatesView GetAllRouteTemplates()
        {
            s_log.Debug("Getting all route templates");
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(this.Connection);
            string query = SboCommands.GetQueryGetAllRouteTemplates(this.Connection.DbCultureInfo);
            return commandProvider.RunQuery<TordeniaGetAllRouteTemplatesView>(query);
        }

        /// <summary>
        /// The order of these calls sets the order of the errors in the collection; no check stops
        /// the ones after it.
        /// </summary>
        protected override void CheckBO(System.Collections.ObjectModel.Collection<Foundation.FensanixError> errors, Sbo.Logex.Data.BusinessObjects.TordeniaRouteTemplate bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            CheckBusinessPartnerWithAddressAlreadyAdded(bo, errors);
            CheckInvalidAddressCodeForBusinessPartner(bo, errors);
            CheckIfDestinationExists(bo, errors);
            CheckIfDockIsLoadingDock(bo, errors);
        }

        private void CheckIfDestinationExists(TordeniaRouteTemplate bo, System.Collections.ObjectModel.Collection<Foundation.FensanixError> errors)
        {
            // An error is added when the standard loading dock fails the picking-destination,
            // existence or active test.
            if (!new TordeniaOseGeneralProvider(this.Connection).CheckOseIsDestinationForPickingAndExistsAndIsActive(bo.StandardLoadingDock))
            {
                errors.Add(FensanixErrors.StandardDockNotDestinationForPickingOrDoesNotExists(s_log, bo.Code, bo.StandardLoadingDock));
            }
        }

        private void CheckIfDockIsLoadingDock(TordeniaRouteTemplate bo, System.Collections.ObjectModel.Collection<Foundation.FensanixError> errors)
        {
            // GetBO may return null; using skips disposal for null, and no error is added here for
            // a missing dock.
            using (TordeniaOseDock oseDock = new TordeniaOseDockProvider(this.Connection).GetBO(bo.StandardLoadingDock))
            {
                if (oseDock != null && !oseDock.IsLoadingDock)
                {
                    errors.Add(FensanixErrors.StandardLoadingDockIsNotALoadingDock(s_log, bo.Code, bo.StandardLoadingDock));
                }
            }
        }

        private void CheckInvalidAddressCodeForBusinessPartner(TordeniaRouteTemplate bo, System.Collections.ObjectModel.Collection<Foundation.FensanixError> errors)
        {
            // This lookup uses SboConnection, unlike the other lookups in this class, which use
            // Connection.
            var businessPartnerProvider = new SboBusinessPartnerProvider(this.SboConnection);
            foreach (var stop in bo.Stops)
            {
                // Stops without a ship-to code are not checked against the partner's addresses.
                if (stop.ShipToCode is null)
                {
                    continue;
                }

                // Runs one address query per stop; the view is a cursor walked with EoF and
                // MoveNext until a match is found.
                using (SboGetShipToAddressesView shipToAddressView = businessPartnerProvider.GetShipToAddresses(stop.CardCode))
                {
                    if (shipToAddressView.RecordCount > 0)
                    {
                        bool found = false;
                        while (!shipToAddressView.EoF)
                        {
                            // String == compares ordinally, so codes that differ only in case do
                            // not match.
                            if (stop.ShipToCode == shipToAddressView.Code)
                            {
                                found = true;
                                break;
                            }

                            shipToAddressView.MoveNext();
                        }

                        if (!found)
                        {
                            errors.Add(FensanixErrors.InvalidAddressCodeForBusinessPartner(s_log, stop.CardCode, stop.ShipToCode));
                        }
                    }
                    else
                    {
                        // A partner with no ship-to addresses at all gets the same error as an
                        // unmatched code.
                        errors.Add(FensanixErrors.InvalidAddressCodeForBusinessPartner(s_log, stop.CardCode, stop.ShipToCode));
                    }
                }
            }
        }

        /// <summary>
        /// The key joins card code and ship-to code with a separator, and a null ship-to code
        /// interpolates as empty. Example: stops (C1,A), (C1,B), (C1,A) add one error, for the
        /// third stop; a fourth (C1,A) would add another.
        /// </summary>
        private static void CheckBusinessPartnerWithAddressAlreadyAdded(TordeniaRouteTemplate bo, System.Collections.ObjectModel.Collection<Foundation.FensanixError> errors)
        {
            List<string> idList = new List<string>();
            foreach (var stop in bo.Stops)
            {
                var key = $"{stop.CardCode}*|*{stop.ShipToCode}";
                if (idList.Contains(key))
                {
                    errors.Add(FensanixErrors.BusinessPartnerWithAddressAlreadyAddedToRoute(s_log, stop.CardCode, stop.ShipToCode, bo.Code));
                }
                else
                {
                    idList.Add(key);
                }
            }
        }

        /// <summary>
        /// The current template code is passed to the query along with partner, address and
        /// weekday; a null weekday is passed through as it stands.
        /// </summary>
        public TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayView CheckIfBusinessPartnerIsAlreadyAddedToTemplateWithTheSameWeekdayNumber(string cardCode, string shipToCode, int? weekday, string currentTemplateCode)
        {
            s_log.DebugFormat("Getting route templates for business partner '{0}', ship to address '{1}' and weekday number '{2}' for template '{3}'", cardCode, shipToCode, weekday, currentTemplateCode);
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(this.Connection);
            string query = SboCommands.GetQueryGetRouteTemplatesForCardCodeShipToCodeAndWeekday(cardCode, shipToCode, weekday, currentTemplateCode, this.Connection.DbCultureInfo);
            return commandProvider.RunQuery<TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayView>(query);
        }

        /// <inheritdoc />
        public TordeniaRouteTemplate SearchBO(string code, string name)
        {
            s_log.DebugFormat("Searching route templates with code '{0}', name '{1}'", code, name);
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(this.Connection);
            string query = SboCommands.GetQuerySearchRouteTemplatesWithCodeAndName(code, name, this.Connection.DbCultureInfo);

            // Only the Code field of the response is read. A null or empty code yields null;
            // otherwise the template is loaded in full through GetBO.
            var response = commandProvider.RunQuery(query);
            var retCode = (string)response["Code"];

            return string.IsNullOrEmpty(retCode)
                       ? null
                       : this.GetBO(retCode);
        }
    }
}

/*
 * Holds a route template header with its weekday and standard loading dock, plus a collection of
 * stop lines that the template owns. The collection is created in the constructor, and its items
 * are cleared with disposal when the template is disposed.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Collections;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA Route Template class.
    /// </summary>
    [SboObjectType("TORDENIA_RTTH")]
    [SboTableDefinition("TORDENIA_RTTH")]
    [SboBusinessObjectAttribute(typeof(Providers.TordeniaRouteTemplateProvider), true)]
    public class TordeniaRouteTemplate : TordeniaUserTableMasterData
    {
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so Stops is never null and
        /// callers add or remove lines instead of replacing the collection.
        /// </summary>
        private CollectionWithDispose<TordeniaRouteTemplateLine> m_stops;

        /// <summary>
        /// Null means that no weekday is set for the template.
        /// </summary>
        private Nullable<short> m_weekDay;

        private string m_standardLoadingDock;

        /// <summary>
        /// Initialize new instance of TORDENIA Route Template.
        /// </summary>
        public TordeniaRouteTemplate()
        {
            this.m_stops = new CollectionWithDispose<TordeniaRouteTemplateLine>();
        }

        /// <summary>
        /// Gets collect of the stops.
        /// </summary>
        [Description("The route stops collection."), TordeniaLinesAttribute()]
        public CollectionWithDispose<TordeniaRouteTemplateLine> Stops
        {
            get { return m_stops; }
        }

        [SboColumnDefinitionAttribute("WeekDay")]
        public Nullable<short> Weekday
        {
            get { return m_weekDay; }
            set { m_weekDay = value; }
        }
        
        [SboColumnDefinitionAttribute("StandardLoadingDock")]
        public string StandardLoadingDock
        {
            get { return m_standardLoadingDock; }
            set { m_standardLoadingDock = value; }
        }


        protected override void Dispose(bool disposing)
        {
            try
            {
                // Runs before the base dispose; the finally block makes sure base.Dispose still
                // runs even if clearing a stop throws.
                this.m_stops.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}

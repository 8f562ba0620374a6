/*
 * Holds GUI-wide data for the add-on in one shared instance: the add-on object passed to
 * Initialize, plus the item groups and warehouses visible to the current SBO user. Each list is
 * loaded from the database on its first read and then cached for the life of the instance. Each
 * load opens a default connection, queries through a provider and disposes the connection.
 */
using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui
{
    public class LogexGuiData
    {
        /// <summary>
        /// Shared instance; SboAddOn stays null until Initialize is called on it.
        /// </summary>
        public static readonly LogexGuiData GI = new LogexGuiData();

        public SboAddOn SboAddOn { get; private set; }

        private SortedList<int, string> m_visibleItemGroups;
        public SortedList<int, string> VisibleItemGroups
        {
            get
            {
                // Loaded once, so later reads return the cached list even if the user's visibility
                // changes; there is no locking, so concurrent first reads may each query.
                if (m_visibleItemGroups == null)
                {
                    // The connection is disposed when the block ends, after the list has been
                    // filled.
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                    {
                        TordeniaUserProvider provider = new TordeniaUserProvider();
                        m_visibleItemGroups = provider.GetVisibleItemGroups(SboHelper.SboUsername, dbConnection);
                    }
                }
                return m_visibleItemGroups;
            }
        }

        private SortedList<string, string> m_visibleSboWarehouses;
        public SortedList<string, string> VisibleSboWarehouses
        {
            get
            {
                if (m_visibleSboWarehouses == null)
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                    {
                        m_visibleSboWarehouses = TordeniaUserProviderCommon.GetVisibleSboWarehouses(SboHelper.SboUsername, null, dbConnection);
                    }
                }
                return m_visibleSboWarehouses;
            }
        }

        public void Initialize(SboAddOn sboAddOn)
        {
            this.SboAddOn = sboAddOn;
        }
    }
}

using System.Reflection;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Priorities are kept in static fields, so one load serves every instance and connection for
    /// the life of the process.
    /// </summary>
    public class TordeniaPriorityProvider : SboProvider
    {
        #region STATIC FIELD

        private static readonly ILog s_log = LogProvider.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        private static Collection<TordeniaPriority> m_priorities;
        private static TordeniaPriority m_defaultPriority;
        private static TordeniaPriority m_highestPriority;
        private static TordeniaPriority m_lowestPriority;
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TordeniaPriorityProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="conn">Conn<see cref="TordeniaDbConnection"/></param>
        public TordeniaPriorityProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }
        #endregion



        #region Methods
        /// <summary>
        /// Gets the all priorities.
        /// </summary>
        /// <returns>
        /// Priorities <see cref="Collection&lt;TordeniaPriority&gt;"/> containing priorities ordered by sequence.
        /// </returns>
        public Collection<TordeniaPriority> GetAllPriorities()
        {
            // An empty result counts as not loaded, so with no priority rows the query runs again
            // on every call.
            if (m_priorities == null || m_priorities.Count == 0)
            {
                // The new collection is assigned before it is filled, so another thread calling at
                // the same time may see it part-filled.
                m_priorities = new Collection<TordeniaPriority>();

                string strSQL = SboCommands.GetPriorities();
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, strSQL, this.Connection, null))
                {
                    while (!recordset.EoF)
                    {
                        TordeniaPriority priority = new TordeniaPriority();
                        priority.Code = recordset.GetTypedValue<string>("Code");
                        priority.Name = recordset.GetTypedValue<string>("Name");
                        priority.Sequence = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");
                        // Only the exact value "Y" marks the default. If several rows are flagged,
                        // the first one read wins.
                        priority.IsDefault = recordset.GetTypedValue<string>("U_TORDENIA_IDEF") == "Y";
                        if (m_defaultPriority == null && priority.IsDefault)
                        {
                            m_defaultPriority = priority;
                        }

                        m_priorities.Add(priority);
                        recordset.MoveNext();
                    }
                }
            }
            return m_priorities;
        }

        /// <summary>
        /// Gets the default priority.
        /// </summary>
        /// <returns>
        /// Default priority <see cref="TordeniaPriority"/> or NULL if there is no default proirity set.
        /// </returns>
        public TordeniaPriority GetDefaultPriority()
        {
            // A null default stays null when no row is flagged, and then the scan repeats on every
            // call.
            if (m_defaultPriority == null)
            {
                foreach (TordeniaPriority priority in GetAllPriorities())
                {
                    if (priority.IsDefault)
                    {
                        m_defaultPriority = priority;
                        break;
                    }
                }
            }
            return m_defaultPriority;
        }
        /// <summary>
        /// Gets the lowest priority.
        /// </summary>
        /// <returns>
        /// Lowest priority <see cref="TordeniaPriority"/> or NULL if there is no priority available.
        /// </returns>
        public TordeniaPriority GetLowestPriority()
        {
            if (m_lowestPriority == null)
            {
                // The lowest priority has the largest sequence number, e.g. sequences 1, 5 and 9
                // give the row with 9. When equal sequences appear, the strict comparison keeps
                // the first one read.
                int lowestSequence = int.MinValue;
                foreach (TordeniaPriority priority in GetAllPriorities())
                {
                    if (priority.Sequence > lowestSequence)
                    {
                        m_lowestPriority = priority;
                        lowestSequence = priority.Sequence;
                    }
                }
            }
            return m_lowestPriority;
        }

        /// <summary>
        /// Gets the highest priority.
        /// </summary>
        /// <returns>
        /// Highest priority <see cref="TordeniaPriority"/> or NULL if there is no priority available.
        /// </returns>
        public TordeniaPriority GetHighestPriority()
        {
            if (m_highestPriority == null)
            {
                // The highest priority has the smallest sequence number, e.g. sequences 1, 5 and 9
                // give the row with 1. A sequence equal to int.MaxValue is never picked.
                int highestSequence = int.MaxValue;
                foreach (TordeniaPriority priority in GetAllPriorities())
                {
                    if (priority.Sequence < highestSequence)
                    {
                        m_highestPriority = priority;
                        highestSequence = priority.Sequence;
                    }
                }
            }
            return m_highestPriority;
        }
        #endregion
    }
}

using System.Collections.Generic;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Feedback.Model
{
    /// <summary>
    /// A named group of feedback entries (e.g. the general data of the WMS), gathered in memory
    /// by <see cref="Controller"/> until it is written into a feedback record.
    /// </summary>
    public class FeedbackModule
    {
        private readonly List<ModuleEntry> m_entries = new List<ModuleEntry>();

        public FeedbackModule(string code, string name)
        {
            Validate.IsNotNullOrEmpty(code, "code");

            Code = code;
            Name = name;
        }

        public string Code { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// A copy of the entries, in the order they were added.
        /// </summary>
        internal List<ModuleEntry> Entries
        {
            get
            {
                lock (m_entries)
                {
                    return new List<ModuleEntry>(m_entries);
                }
            }
        }

        /// <summary>
        /// Adds the entry. With <see cref="Operation.Overwrite"/> it takes the place of the
        /// entries already held under its key; with <see cref="Operation.Append"/> they stay.
        /// </summary>
        public void AddEntry(ModuleEntry entry)
        {
            Validate.IsNotNull(entry, "entry");

            lock (m_entries)
            {
                if (entry.Operation == Operation.Overwrite)
                {
                    m_entries.RemoveAll(e => e.Key == entry.Key);
                }
                m_entries.Add(entry);
            }
        }

        /// <summary>
        /// Writes each entry to the log (at info level).
        /// </summary>
        public void LogEntries(ILog log)
        {
            Validate.IsNotNull(log, "log");

            foreach (ModuleEntry entry in Entries)
            {
                log.InfoFormat("Feedback module {0}: {1} = {2} ({3})", Code, entry.Key, entry.ValueText, entry.Operation);
            }
        }
    }
}

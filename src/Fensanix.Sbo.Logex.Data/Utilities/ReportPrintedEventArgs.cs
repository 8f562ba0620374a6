using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    /// <summary>
    /// Passes the printed report's documents to event handlers.
    /// </summary>
    public class ReportPrintedEventArgs : EventArgs {
        /// <summary>
        /// Keys of the documents the report was printed for.
        /// </summary>
        public IList<int> DocEntries { get; set; }

        /// <summary>
        /// Set when the caller should not reload its data after the print.
        /// </summary>
        public bool BlockRefresh { get; set; }

        /// <summary>
        /// The selected report type (as int).
        /// </summary>
        public int ReportType { get; set; }
    }
}

using System;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.SboGui.Forms
{
    /// <summary>
    /// Asks for the user form of an object type to be shown for a document; the handler that
    /// opens it puts the form in NewForm.
    /// </summary>
    public class SboShowUserFormEventArgs : EventArgs
    {
        public SboShowUserFormEventArgs(string tordeniaObjectType, int docEntry)
        {
            TordeniaObjectType = tordeniaObjectType;
            DocEntry = docEntry;
        }

        public string TordeniaObjectType { get; private set; }

        public int DocEntry { get; private set; }

        /// <summary>
        /// Which tables the opened form reads the document from.
        /// </summary>
        public ArchiveUse ArchiveUse { get; set; }

        public SboForm NewForm { get; set; }
    }
}

/*
 * Tracks one client session: a new GUID per instance, the last sequence number, sequence-check
 * errors, last activity time, licenses held keyed by type, and requester identity.
 */
using System;
using System.Collections.Generic;


namespace Fensanix.Foundation.Licensing.Data
{
    public class Session
    {
        public Session()
        {
            SessionId = Guid.NewGuid();
            Licenses = new SortedList<string, License>(10);
        }

        public Guid SessionId { get; private set; }

        public int LastSeqNr { get; set; }

        public int SeqNrCheckErrors { get; set; }

        public DateTime LastActivityTs { get; set; }

        public SortedList<string, License> Licenses
        {
            get;
            private set;
        }

        public string AssignedName { get; set; }
        public string RequesterIdent { get; set; }
    }
}

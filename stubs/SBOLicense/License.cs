// Stand-in for SBOLicense.License of the outside licence library SBOLicense (no registry serves it).
// It only holds the fields the callers read; the stand-in's LicenseController never produces one.
using System;
using System.Collections.Generic;

namespace SBOLicense
{
    public class License
    {
        public string CustomerIdentifier { get; set; }

        public string ProductIdentifier { get; set; }

        public int NumberOfUsers { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        public Version Version { get; set; }

        /// <summary>
        /// Licensed modules of the product, keyed by their product identifier.
        /// </summary>
        public Dictionary<string, License> Components { get; } = new Dictionary<string, License>();
    }
}

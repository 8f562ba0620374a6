/*
 * One license entry: its type, validity window, seat count, whether seats are bound to an assigned
 * name, usage count and highest supported version.
 */
using System;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Data
{
    public class License
    {
        public string Type { get; set; }

        public DateTime ValidTill { get; set; }

        public DateTime ValidFrom { get; set; }

        public int Count { get; set; }

        public bool UseAssignedName { get; set; }

        public int InUseCount { get; set; }

        public Version MaxSupportedVersion { get; set; }
    }
}

/*
 * Holds a location code with its output, input and input-with-box codes; the constructor sets
 * nothing.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class WALocationInfo
    {
        public WALocationInfo()
        {
        }

        public String Code { get; set; }
        public String OutputCode { get; set; }
        public String InputCode { get; set; }
        public String InputWithBoxCode { get; set; }
    }
}

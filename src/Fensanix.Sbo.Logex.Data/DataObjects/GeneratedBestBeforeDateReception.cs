/*
 * Returns a generated best-before date, null when none, and whether the user may change it.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class GeneratedBestBeforeDateReception
    {
        public DateTime? GeneratedDateTime { get; set; }
        public Boolean CanUserChangeGeneratedBBD { get; set; }
    }
}

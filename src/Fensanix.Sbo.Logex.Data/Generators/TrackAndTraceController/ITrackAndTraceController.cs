/*
 * Defines serial number status strings and a contract that decommissions serial numbers for a
 * goods issue, returning a bool.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.TrackAndTraceController
{
    /// <summary>
    /// Each value equals its constant's name, and string equality in C# is case-sensitive.
    /// </summary>
    public static class SerailNumberStatus
    {
        public const string NotUsed = "NotUsed";
        public const string Decommissioned = "Decommissioned";
        public const string Commissioned = "Commissioned";
    };
    public interface ITrackAndTraceController
    {
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Takes its own connection argument besides the Connection property.
        /// </summary>
        bool DecommisionSerialNumbers(TordeniaDictionary<string, TordeniaParameterValue> parameters, int goodsIssueDocEntry, TordeniaDbConnection conn);
    }
}

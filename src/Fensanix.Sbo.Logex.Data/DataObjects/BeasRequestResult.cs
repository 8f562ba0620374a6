/*
 * Holds the outcome of a request as header values (target location, error, pick list entries and
 * readiness) plus result lines. Mapper.SharedBeasResult copies it field by field into the shared
 * ProcessBeasRequestResult.
 */
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Contains servers response after request from warehousemanager.
    /// </summary>
    public class BeasRequestResult
    {
        public string TargetLocationCode { get; set; }

        public string ErrorMessage { get; set; }

        public int? PickListProposalDocEntry { get; set; }

        public int? PickListDocEntry { get; set; }

        public bool IsPickListReady { get; set; }

        public Collection<BeasRequestResultLine> Lines { get; set; } = new Collection<BeasRequestResultLine>();
    }

    public class BeasRequestResultLine
    {
        public int BeasDocEntry { get; set; }
        public int BeasLineNumber { get; set; }
        public string ItemCode { get; set; }
        public double? Quantity { get; set; }
        /// <summary>
        /// Mapper.SharedBeasResult passes this value on as the shared line's RFID.
        /// </summary>
        public int? LUID { get; set; }

        public string ResultInfo { get; set; }
    }
}

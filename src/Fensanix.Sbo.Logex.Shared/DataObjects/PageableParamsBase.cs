/*
 * Base for queries that page their results through an optional Offset and Limit, with a check that
 * the pair is either absent or valid.
 */
using System;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public abstract class PageableParamsBase : ParamsBase
    {
        public int? Offset { get; set; }
        public int? Limit { get; set; }

        /// <summary>
        /// If both are null there is no paging. Otherwise Offset must be 0 or more and Limit above
        /// 0: Offset 20 with Limit 10 passes, while Offset 0 with Limit null throws the Limit
        /// message. Offset is checked first, so Offset -1 with Limit 0 throws only the Offset
        /// message.
        /// </summary>
        public void ValidatePagingParameters()
        {
            if (this.Offset == null && this.Limit == null)
            {
                return;
            }
            if (this.Offset == null || this.Offset < 0)
            {
                throw new Exception("Offset should be non-negative integer.");
            }
            if (this.Limit == null || this.Limit <= 0)
            {
                throw new Exception("Limit should be positive integer.");
            }
        }
    }
}

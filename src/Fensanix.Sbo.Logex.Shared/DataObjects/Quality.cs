/*
 * Request and result shapes for changing quality status: a partial change on one inventory line, a
 * variant whose item info adds a required SAP base document line plus an optional
 * BeasLockInternalKey, and a bulk change of several inventory keys to one new status.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ChangeQualityPartialStockLineParams : ParamsBase
    {
        [Required]
        public int InventoryKey { get; set; }

        [Required]
        public MoveItemInfoForChangeQualityPartialStockLine MoveItemInfoForChangeQualityPartialStockLine { get; set; }
    }

    [JsonObject]
    public class ChangeQualityPartialStockLineResult : ResultBase
    {
        /// <summary>
        /// <see cref="DocumentRef"/> object containing Fensanix SAP Business One document reference.
        /// </summary>
        public DocumentRef Document { get; set; }
    }

    [JsonObject]
    public class ChangeQualityPartialStockLineWithBaseDocParams : ParamsBase
    {
        [Required]
        public int InventoryKey { get; set; }

        [Required]
        public MoveItemInfoForChangeQualityPartialStockLineWithBaseDoc MoveItemInfoForChangeQualityPartialStockLineWithBaseDoc { get; set; }

        /// <summary>
        /// Nullable and not Required, so it may be omitted.
        /// </summary>
        public int? BeasLockInternalKey { get; set; }
    }

    [JsonObject]
    public class ChangeQualityStatusParams : ParamsBase
    {
        /// <summary>
        /// Required only rejects a null list, so an empty list passes validation.
        /// </summary>
        [Required]
        public List<int> InventoryKeyCollection { get; set; }

        [Required]
        public string NewQualityStatusCode { get; set; }

        public ReasonInfo ReasonInfo { get; set; }
    }
}

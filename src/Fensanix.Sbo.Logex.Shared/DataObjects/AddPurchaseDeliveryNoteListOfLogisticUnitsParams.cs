/*
 * Request body for adding purchase delivery notes from a set of received logistic units, read and
 * written as JSON through Json.NET, with the storage location code and the units marked Required
 * for DataAnnotations validation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddPurchaseDeliveryNoteListOfLogisticUnitsParams : ParamsBase
    {
        public string CardCode { get; set; }

        public FolioNumbering FolioNumbering { get; set; }

        [Required]
        public string StorageLocationCode { get; set; }

        [Required]
        public Collection<LogisticUnitGoodsReceipt> LogisticUnits { get; set; }

        public string SupplierRef { get; set; }

        /// <summary>
        /// Nullable, so a JSON body without a container reference leaves null here instead of 0.
        /// </summary>
        public int? ContainerDocEntry { get; set; }

        public List<QualityValueInfosByMomentOfCapture> ListOfQualityValueInfos { get; set; }

        public bool ReserveInvoicesAreAllowed { get; set; }
    }
}

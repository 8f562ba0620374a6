/*
 * Request to generate pick list proposals for sales orders: required document references and
 * warehouse, plus an optional line selection, loading dock, and a collection of sales documents in
 * error.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListProposalsForSalesOrdersParams : ParamsBase
    {
        [Required]
        public Collection<DocumentRef> SalesOrderDocEntries { get; set; }
        public List<DocumentLineRef> SalesOrderDocLines { get; set; }
        [Required]
        public string Warehouse { get; set; }
        public string LoadingDock { get; set; }
        public Collection<DocumentRef> SalesDocumentsInError { get; set; }
    }
}

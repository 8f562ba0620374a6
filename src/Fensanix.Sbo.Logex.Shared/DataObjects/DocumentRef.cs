using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Points at a single line of an SAP Business One document, for example DocType with DocEntry
    /// 15 and LineNum 0 for the first line.
    /// </summary>
    [JsonObject]
    public class DocumentLineRef
    {
        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        [Required]
        public string DocType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        [Required]
        public int DocEntry { get; set; }

        /// <summary>
        /// SAP Business One document line number of the line referred.
        /// </summary>
        [Required]
        public int LineNum { get; set; }

        /// <summary>
        /// Inventory quantity for which the respective transaction was executed (Optional).
        /// </summary>
        public double? InventoryQuantity { get; set; }
    }

    /// <summary>
    /// Reference to a whole document returned by move and quality operations. IsDraft tells whether
    /// DocEntry refers to a draft or a posted document.
    /// </summary>
    [JsonObject]
    public class DocumentRef
    {
        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        [Required]
        public string DocType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        [Required]
        public int DocEntry { get; set; }

        /// <summary>
        /// Draft flag of the document.
        /// </summary>
        [Required]
        public bool IsDraft { get; set; }
    }
}

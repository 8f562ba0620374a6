using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The POD document line
    /// </summary>
    [SboTableDefinitionAttribute("TORDENIA_PDLI", TableDefType = typeof(TordeniaPODLineTable))]
    public class TordeniaPODLine : TordeniaDocumentLine
    {
        private TordeniaPODStatus m_podStatus;

        /// <summary>
        /// A public parameterless constructor lets the framework create lines when reading TORDENIA_PDLI
        /// rows.
        /// </summary>
        public TordeniaPODLine()
        {
        }

        [SboColumnDefinitionAttribute("PickListDocEntry")]
        public int PickListDocEntry { get; set; }

        /// <summary>
        /// Pick list line is nullable, so a POD line may point to a pick list without naming one of
        /// its lines.
        /// </summary>
        [SboColumnDefinitionAttribute("PickListLineNum")]
        public int? PickListLineNum { get; set; }

        [SboColumnDefinitionAttribute("ExpectedQuantity")]
        public double ExpectedQuantity { get; set; }

        [SboColumnDefinitionAttribute("DeliveredQuantity")]
        public double DeliveredQuantity { get; set; }

        [SboColumnDefinitionAttribute("ErrorDescription")]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Status is stored through TordeniaPODStatusConvertor, and outside code can read it but only
        /// this assembly can set it.
        /// </summary>
        [SboColumnDefinitionAttribute("Status", SboBOColumnConverterType = typeof(TordeniaPODStatusConvertor))]
        public TordeniaPODStatus Status
        {
            get { return m_podStatus; }
            protected internal set { m_podStatus = value; }
        }

        [SboColumnDefinitionAttribute("BatchNumber")]
        public string BatchNumber { get; set; }

        [SboColumnDefinitionAttribute("SSCC")]
        public string SSCC { get; set; }


        /// <summary>
        /// Hides the base description to bind it to the Dscription column and to keep setting it
        /// inside this assembly.
        /// </summary>
        [SboColumnDefinitionAttribute("Dscription")]
        public new string ItemDescription
        {
            // Reads and writes go through the base property, so both views always hold the same
            // value.
            get { return base.ItemDescription; }
            protected internal set { base.ItemDescription = value; }
        }
    }

    /// <summary>
    /// The types of POD lines
    /// </summary>
    internal class TordeniaPODLineRef
    {
        /// <summary>
        /// The route type of line
        /// </summary>
        public const string ROUTE = "R";
        /// <summary>
        /// The picture type of line
        /// </summary>
        public const string PICTURE = "P";
        /// <summary>
        /// The item type of line
        /// </summary>
        public const string ITEM = "I";
        /// <summary>
        /// The signature type of line
        /// </summary>
        public const string SIGNATURE = "S";
        /// <summary>
        /// The SSCC type of line
        /// </summary>
        public const string SSCC = "S";
        /// <summary>
        /// The detail type of line
        /// </summary>
        public const string DETAIL = "D";
    }
}

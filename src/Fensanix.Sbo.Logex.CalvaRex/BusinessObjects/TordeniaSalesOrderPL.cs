using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Convertors;
using PDataConvertors = Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects
{
    /// <summary>
    /// Adds three user-defined sales order fields, each read and written through the document's
    /// field indexer.
    /// </summary>
    public class TordeniaSalesOrderPL : TordeniaSalesOrder
    {
        /// <summary>
        /// The constructor body is empty, so doc and isNewDocument are not used here.
        /// </summary>
        [CLSCompliant( false )]
        protected internal TordeniaSalesOrderPL( SAPbobsCOM.IDocuments doc, bool isNewDocument )
        {
        }

        #region Additional user defined fields

        /// <summary>
        /// Gets or sets the order type for the sales order.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PL_ORTY", "The Order Type", SboFieldType.Alpha, 15, SboFieldSubType.None, SboBOColumnConverterType = typeof(TordeniaOrderTypePLConvertor))]
        public TordeniaOrderTypePL OrderType {
            get {
                // A new convertor is created on every get and set; the stored text is converted to
                // and from TordeniaOrderTypePL.
                TordeniaOrderTypePLConvertor convertor = new TordeniaOrderTypePLConvertor();
                return (TordeniaOrderTypePL)convertor.ConvertColumnToBOProperty(this["U_TORDENIA_PL_ORTY"]);
            } set {
                TordeniaOrderTypePLConvertor convertor = new TordeniaOrderTypePLConvertor();
                this["U_TORDENIA_PL_ORTY"] = Convert.ToString(convertor.ConvertBOPropertyToColumn(value));
            }
        }

        /// <summary>
        /// Gets or sets indicator whether the item labels should be printed or not.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PL_PITL", "Print item labels?", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N", SboBOColumnConverterType = typeof(PDataConvertors.SboBooleanConvertor), IsMandatory = true)]
        public bool PrintItemLabels {
            get {
                // Only an exact "Y" means true; "N", an empty value or anything else reads as
                // false.
                return ("Y".Equals(this["U_TORDENIA_PL_PITL"]) ? true : false);
            }
            set {
                this["U_TORDENIA_PL_PITL"] = (value ? "Y" : "N");
            }
        }

        /// <summary>
        /// Gets or sets the sales purchase remark for picklist
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PL_EPME", "Extra pick message", SboFieldType.Memo)]
        public string SalesPurchaseRemark {
            get {
                // Convert.ToString turns a null field value into an empty string.
                return Convert.ToString(this["U_TORDENIA_PL_EPME"]);
            }
            set {
                this["U_TORDENIA_PL_EPME"] = value;
            }
        }
        #endregion
    }
}
